/*
 * Runs the countdown for an online contest round and the time-out flow that follows it. StartTimer
 * shows the timer only for online contests and then starts a once-a-second PlayTimer through
 * CallTimer. When timeTick drops below zero, PlayTimer stops itself, opens the time-out popup and
 * starts StartResponseTimer, which ends the round through ShowEndScreen when its own countdown
 * runs out. After the first time-out, coins can buy more time through BuyTime and
 * removePurchaseSuccess; after the second, only submitting or leaving is offered. LeaveGame acts
 * on the leaveState set by PlayTimer or DontBuyTime.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeKeeper : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later TimeKeeper removes its own component, so this keeps
	/// pointing at the first one.
	/// </summary>
	public static TimeKeeper instance = null;
	public Text timer;
	public Text responseTimer;
	public int startTimeInSeconds;
	public GameObject timeOutPopup;
	public GameObject submitButton;
	public GameObject leavePopup;
	public GameObject purchaseSuccessPopup;
	/// <summary>
	/// Seconds left in the round; PlayTimer lowers it by one per tick, OnApplicationFocus by the
	/// time spent away, so it can go negative.
	/// </summary>
	private int timeTick;
	public EventLeavingState leaveState;
	public Image clockTicker;
	public Sprite[] clockTickSprites;
	public GameObject timeObject;
	public GameObject timeUpGOB;
	public GameObject blinkTimer;
	public GameObject parentObject;
	public Text timeUpText;
	public Text submitText;
	public Text submitText2;
	public Text missingOutfitText;
	public Text orText;
	/// <summary>
	/// Counts time-outs: 0 before any, 1 after the first, 2 after the second; PlayTimer picks its
	/// branch from it and LeaveGame its analytics event.
	/// </summary>
	public int timePurchaseCount;
	public static bool isTimerOn;

	/// <summary>
	/// Seconds left to react to the time-out popup; reset from ResponseTimeForMultiplayer at each
	/// time-out.
	/// </summary>
	private int responseTime = 5;
	private bool isTimeVisible = true;


	// Use this for initialization
	void Awake() {
		//Check if instance already exists
		if (instance == null)

			//if not, set instance to this
			instance = this;

		//If instance already exists:
		else

			//Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
			Destroy(this);
		
		// Read here so StartTimer uses the configured length; PlayTimer also divides by this value
		// for the clock fill.
		startTimeInSeconds = RALVENIXGameConstants.multiplayerTimer;
	}

	public void StartTimer () {
		parentObject.SetActive (GameDatas.instance.onlineContest);
		timer.gameObject.SetActive (GameDatas.instance.onlineContest);
		leaveState = EventLeavingState.None;
		if (GameDatas.instance.onlineContest) {
			CallTimer (startTimeInSeconds);

		}
	}
	/// <summary>
	/// The first tick comes after 0.1 s, then one every second.
	/// </summary>
	void CallTimer(int timeToCall) {
		isTimerOn = true;
		timeTick = timeToCall;
		InvokeRepeating ("PlayTimer", 0.1f, 1f);

	}

	private void StartResponseTimer(){

		// While either named object exists or a submission is running, the tick is skipped and no
		// time is lost.
		if (GameObject.Find ("newContentAlert") != null || GameObject.Find ("cancelDownload") != null || InGameScript.instance.IsSubmitting)
			return; 

		responseTime--;
		// The repeating call is cancelled either way, but the end screen only opens when no
		// PurchasePanel object is found.
		if (responseTime < 0) {
			CancelInvoke ("StartResponseTimer");
			RALVENIXGameConstants.showTimeUpLoseScreen = true;

			if (GameObject.Find ("PurchasePanel") == null) {
				ShowEndScreen ();
				return;
			}
		}
		// Integer division makes Floor a no-op here; for example 75 gives "01:15".
		string minutes1 = Mathf.Floor (responseTime / 60).ToString ("00");
		string seconds1 = (responseTime % 60).ToString ("00");
		responseTimer.text = string.Format ("{0}:{1}", minutes1, seconds1);
	}

	/// <summary>
	/// Uses integer division for the score, so 95 adds 9 to the total; the levels-played counter is
	/// held at 100 at most.
	/// </summary>
	public void ShowEndScreen(){
		if(!InGameScript.instance.myEvent.isCracked){
			RALVENIXGameConstants.EventsParticipated++;
		}

		InGameScript.instance.myEvent.levelComplete(0);

		RALVENIXGameConstants.totalMultiplayerScore += GameDatas.instance.myCurrentScore / 10;

		RALVENIXGameConstants.MultiPlayerLevelsPlayed++;

		if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100)
			RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;	

		InGameScript.instance.myEvent.setBackToDefault ();

		InGameScript.instance.botEvent.setBackToDefault ();
		GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");		
	}

	public DateTime deviceTime;

	/// <summary>
	/// Losing focus stamps the time; regaining it subtracts the rounded seconds away, for example
	/// 12.6 s becomes 13, and the next PlayTimer tick reacts if timeTick went negative.
	/// </summary>
	void OnApplicationFocus(bool hasFocus) {
		if(!hasFocus) {
			deviceTime = DateTime.Now;
		} else {
			TimeSpan span = DateTime.Now.Subtract(deviceTime);
			double totalSeconds = span.TotalSeconds;

			timeTick -= Mathf.RoundToInt((float)totalSeconds);
			GameDatas.instance.timeSpent += Mathf.RoundToInt((float)totalSeconds);

			// The response countdown is only charged while the time-out popup is open.
			if (timeOutPopup.activeSelf) {
				responseTime -= Mathf.RoundToInt((float)totalSeconds);
			}
		}
	}

	void PlayTimer(){

		if (GameObject.Find ("newContentAlert") != null || GameObject.Find ("cancelDownload") != null || InGameScript.instance.IsSubmitting)
			return; 

		timeTick--;
		GameDatas.instance.timeSpent++;
		// First time-out: timePurchaseCount is not 1 here, which is 0 unless this branch has
		// already run twice.
		if (timePurchaseCount != 1 && timeTick < 0) {

			GAHelper.LogFireBaseEvent ("buy_time_seen", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("buy_time_seen", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);
			CancelInvoke ("PlayTimer");
			leaveState = EventLeavingState.Abandon;
			checkForSubmission ();

			// Offer text built from the configured extra seconds and coin cost.
			timeUpText.text = "Get "+RALVENIXGameConstants.additionalMultiplayerSeconds +" seconds more for "+ RALVENIXGameConstants.additionalMultiplayerTimeCost+ " Coins!";
			submitText.gameObject.SetActive (false);
			timeOutPopup.SetActive (true);
			isTimerOn = false;
			timePurchaseCount++;

			// The player now has this many seconds to buy time, submit or leave before
			// StartResponseTimer ends the round.
			responseTime = RALVENIXGameConstants.ResponseTimeForMultiplayer;
			InvokeRepeating ("StartResponseTimer", 0.1f, 1f);

		} else if (timePurchaseCount == 1 && timeTick < 0) {

			// Second time-out: the buy-time part is hidden, so only submitting or leaving remains.
			timePurchaseCount++;
			GAHelper.LogFireBaseEvent ("time_up_shown", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("time_up_shown", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);
			CancelInvoke ("PlayTimer");

			leaveState = EventLeavingState.Abandon;
			submitText.gameObject.SetActive (true);
			checkForSubmission ();

			timeUpGOB.gameObject.SetActive (false);
			timeOutPopup.SetActive (true);

			// Moves the submit button to this fixed position once the buy-time part is hidden.
			submitButton.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -95);
			isTimerOn = false;
			responseTime = RALVENIXGameConstants.ResponseTimeForMultiplayer;
			InvokeRepeating ("StartResponseTimer", 0.1f, 1f);

		} else {
			// For example, 125 seconds shows as "02:05".
			string minutes1 = Mathf.Floor (timeTick / 60).ToString ("00");
			string seconds1 = (timeTick % 60).ToString ("00");
			timer.text = string.Format ("{0}:{1}", minutes1, seconds1);
			InGameScript.instance.tipPanelTimeDetails.text = "You have "+ string.Format ("{0}:{1}", minutes1, seconds1)+ " seconds to complete this challenge" ;
			// Elapsed fraction of the full round; with multiplayerTimer 120 and timeTick 30 this
			// is 0.75.
			clockTicker.fillAmount = ((float)RALVENIXGameConstants.multiplayerTimer - timeTick) / RALVENIXGameConstants.multiplayerTimer;

			// The sprite moves through four stages at 0.4, 0.6 and 0.75; past 0.75 the blink
			// object is switched on and is not switched off here.
			if (clockTicker.fillAmount <= 0.4f) {
				clockTicker.sprite = clockTickSprites [0];
			} else if (clockTicker.fillAmount > 0.4f && clockTicker.fillAmount <= 0.6f) {
				clockTicker.sprite = clockTickSprites [1];
			} else if (clockTicker.fillAmount > 0.6f && clockTicker.fillAmount <= 0.75f) {
				clockTicker.sprite = clockTickSprites [2];
			} else {
				clockTicker.sprite = clockTickSprites [3];
				if (blinkTimer.gameObject.activeSelf == false) { 
					blinkTimer.gameObject.SetActive (true);
				}

			}

		}

	}

	/// <summary>
	/// Enables the submit button only when a creation can be submitted and no locked-item state or
	/// popup is active; otherwise only the missing-outfit text shows.
	/// </summary>
	public void checkForSubmission(){
		InGameScript.instance.checkForMissingOutfit ();

		if (!InGameScript.instance.submitCreation || InGameScript.instance.lockedItemApplied || InGameScript.instance.lockedPopUpPanel.activeSelf || InGameScript.instance.lockedPopUpShoePanel.activeSelf) {
			submitButton.GetComponent<Button> ().interactable = false;
			submitText2.gameObject.SetActive(false);
			submitText.gameObject.SetActive(false);
			missingOutfitText.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
		} else {
			submitButton.GetComponent<Button> ().interactable = true;
			missingOutfitText.gameObject.SetActive(false);
			submitText.gameObject.SetActive(true);
			submitText2.gameObject.SetActive(true);
			// The "or" text only shows while buying time is still offered, before any time-out has
			// been counted.
			if (timePurchaseCount >= 1) {
				orText.gameObject.SetActive(false);
			} else {
				orText.gameObject.SetActive(true);
			}
		}
	}
		
	/// <summary>
	/// Restarts the countdown with the given seconds without charging coins.
	/// </summary>
	public void BuyTime(int timeToCall) {
		CallTimer (timeToCall);
	}
	/// <summary>
	/// The response countdown is cancelled first so the round cannot end while a purchase is in
	/// progress; if coins are short it stays cancelled while the coin purchase popup opens.
	/// </summary>
	public void BuyTime(){ 

		CancelInvoke ("StartResponseTimer");

		if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.additionalMultiplayerTimeCost) {


			GAHelper.LogFireBaseEvent ("buy_time_bought", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("buy_time_bought", "coins_spent", RALVENIXGameConstants.additionalMultiplayerTimeCost, false);
			GAHelper.LogFireBaseEvent ("buy_time_bought", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);
			GAHelper.spendVirtualCurrency (RALVENIXGameConstants.additionalMultiplayerTimeCost, "buy_time");
			// Coins are taken here, but play resumes only when removePurchaseSuccess closes the
			// success popup.
			RALVENIXGameConstants.coinBalance -= RALVENIXGameConstants.additionalMultiplayerTimeCost;
			InGameScript.instance.totalCoinText.text = "" + RALVENIXGameConstants.coinBalance;
			timeOutPopup.SetActive (false);
			purchaseSuccessPopup.SetActive (true);

		} else {
			MainMenuScript.coinAmount = RALVENIXGameConstants.additionalMultiplayerTimeCost;
			GameMethods.unloadAdditive ("PopUp");
			InGameScript.instance.showPurchaseCoinPopup ();
		}
	}
	public void removePurchaseSuccess(){
		purchaseSuccessPopup.SetActive (false);
		// Records the bought seconds and restarts PlayTimer with them.
		RALVENIXGameConstants.purchasedTime = RALVENIXGameConstants.additionalMultiplayerSeconds;
		CallTimer (RALVENIXGameConstants.additionalMultiplayerSeconds);

	}

	public void DontBuyTime(){
		
		leavePopup.SetActive (true);
		GAHelper.LogFireBaseEvent ("abondon_level", "event_name", InGameScript.instance.EventName, false);
		GAHelper.LogFireBaseEvent ("abondon_level", "level", int.Parse (GameDatas.instance.EventCount) + 1, false);
		GAHelper.LogFireBaseEvent ("abondon_level", "action", "ingame_back_button", true);
		// Overrides any Abandon state set by a time-out, so LeaveGame takes the back-to-menu path.
		leaveState = EventLeavingState.GoBack;
	}
	public void LeaveGame(){
		switch(leaveState){
		case EventLeavingState.Abandon:
			// Abandoning scores zero for the player and one for the bot before the score scene
			// loads.
			GameDatas.instance.myCurrentScore  = 0;
			InGameScript.instance.myEvent.levelComplete (GameDatas.instance.myCurrentScore);
			GameDatas.instance.botScore = 1;

			GameMethods.changeScene ("ScoreScene", "MaineMenu", "Scene");
			leaveState = EventLeavingState.None;
			break;
		case EventLeavingState.GoBack:

			BackButtonScript.instance.removelockedItem ();
			SceneManager.UnloadSceneAsync("Ingame");
			MainMenuScript.fromIngame = true;
			MainMenuScript.doOpenStyleEvent = true;
				
			GAHelper.LogFireBaseEvent ("abondon_level", "event_name", InGameScript.instance.EventName, false);
			GAHelper.LogFireBaseEvent ("abondon_level", "level", int.Parse (GameDatas.instance.EventCount) + 1 , false);
			GAHelper.LogFireBaseEvent ("abondon_level", "action", "yes_button", true);

			// timePurchaseCount 2 means the second time-out was showing; otherwise the quit came
			// from the buy-time offer.
			if (instance.timeOutPopup.activeSelf) {
				if (timePurchaseCount == 2) {
					GAHelper.LogFireBaseEvent ("time_up_quit", "event_name", InGameScript.instance.EventName, false);
					GAHelper.LogFireBaseEvent ("time_up_quit", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);
				}else{				
					GAHelper.LogFireBaseEvent ("buy_time_quit", "event_name", InGameScript.instance.EventName, false);
					GAHelper.LogFireBaseEvent ("buy_time_quit", "position_no", int.Parse (GameDatas.instance.EventCount) + 1, true);
				}
			}

			RALVENIXGameConstants.DontTriggerEvent = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene"); 
			leaveState = EventLeavingState.None;
			break;
		default:
			// With no leave state set, nothing happens apart from resetting it.
			leaveState = EventLeavingState.None;

			break;
		}
	}
	/// <summary>
	/// May be negative after a time-out or after time spent away.
	/// </summary>
	public int GetTimeRemaining () {
		return timeTick;
	}

	/// <summary>
	/// Only shows or hides the clock object; the countdown keeps running.
	/// </summary>
	public void ToggleTime(){
		isTimeVisible = !isTimeVisible;
		timeObject.SetActive (isTimeVisible);
	}
}
