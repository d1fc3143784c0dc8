/*
 * Runs the end-of-level results screen. Start turns the raw score into a tenths-based score, works
 * out coin rewards along either the online contest path or the offline path, and credits the
 * shared balance in RALVENIXGameConstants. It then logs analytics, raises unlock, level-bonus and
 * rating popups, and saves. Button handlers move on to replay, the next offline or online level,
 * home, voting, the store or the profile, and a rewarded-video double-coin offer whose payout
 * RewardDoubleCoins applies. An outfit viewer paints one of five stored looks in bestOutFits:
 * removeAssets resets the layered renderers, then loadImageFromTable repaints them, and
 * currentBest picks the look. Static counters survive between visits and rotate the text keys and
 * the double-coin variant.
 */
using NiobiumStudios;
using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Scene component for the results screen. Other scripts reach it through the static instance,
/// which Awake sets.
/// </summary>
public class ScoreHandlerScript : MonoBehaviour {
	#region Fields
	/// <summary>
	/// Assigned in Awake, so it refers to whichever results screen was created last.
	/// </summary>
	public static ScoreHandlerScript instance;

	public googleCloudAlert gcAlert;

	public Sprite[] StarState_0, StarState_1;
	private string[] titleTexts = new string[] { "Awesome!", "Wow!", "Superb!", "Congrats!" };
	private string[] textOption1 = new string[] { "Wow, the client loved it!", "We received a fab response!", "Superb, she loved the look!" };
	private string[] textOption2 = new string[] { "That was good! Keep going!", "Nice styling!", "Good work! Let's keep it up!" };
	private string[] textOption3 = new string[] { "The client is not too pleased!", "Let’s try styling better!", "It was okay, let’s try again!" };

	/// <summary>
	/// Default promo link. LoadYoYo replaces it with the stored per-image link when one exists, and
	/// Yoyo opens and logs whatever value it holds at click time.
	/// </summary>
	public string yoyoClickURL = "https://play.google.com/store/apps/details?id=air.com.ralnovan.starfashiondesigner&referrer=utm_source%3Dyoyo%26utm_campaign%3DSFD_in_INT FS";
	/// <summary>
	/// Header sprites for upcoming levels. onClickNext indexes it by event number and
	/// onClickNextOnline by the mapped header number, so both values must stay below the array
	/// length of 150.
	/// </summary>
	public Sprite[] OfflinelevelHeaderImageArr = new Sprite[150];

	public Text doubleCoinSingle, doubleCoinMultiplayer;
	public Text mainScore, currentScore, multiplayerCurrentScore, scoreLine, styleTip, coinsEarned, multiplayerCoinsEarned, totalCoin, multiplayerBonusCoin;
	public GameObject loadingPopup, timerLoseTextPatch, coinEarnedPatch, winningBonusPatch, profileTutorial, unlockPanel, mainPanel, bestScorePanel, appRater, leftArrow, rightArrow, alsoPlay, onlinePanel, offlinePanel, multiplayerDoubleCoin, doubleCoin, dailyRewardBtn,dailyRewardBlip,dailyRewardBlip2,GOByoyo,backButton,coinAnim,model, eventPatch;
	public Text unlockTitleText, unlockContentText, eventName, winloseText;


	public Image googlePlayerImage, googlePlayerTutorial;

	public GameObject reward_Available, reward_Available_online;
	public GameObject reward_Unavailable, reward_Unavailable_offline;

	public GameObject buyButtonExpanded;
	public GameObject buyButtonLock;

	public GameObject doubleCoinAdFreeOnline;
	public GameObject doubleCoinAdFreeOffline;
	public GameObject offline_coinDoubled;
	public GameObject online_coinDouble;
	public Text doubleCoinAdFreeText1;
	public Text doubleCoinAdFreeText2;
	public Text time1;
	public Text time2;

	public Image unlockImage;
	public RawImage yoyoRawImage;


	public List<RawImage> bestScorePatchArr;
	private bool isButtonExpanded = true;

	public SpriteRenderer propSprite, model_face, model_body, inGameBG, dressSprite, topSprite, pantSprite, pantSkirtSprite, shoesSprite, longshoesSprite, bagSprite, hairSprite, accessorySprite, accessoryBodySprite, accessoryFaceSprite, beachSprite, jewellerySprite, inner_top, inner_bottom, default_shoe, default_hair;
	public List<Sprite> unlockedSprites;

	/// <summary>
	/// Set to true whenever showAppRator opens the rating popup on this screen.
	/// </summary>
	public bool showingApprater;

	/// <summary>
	/// Five outfit lists, indexed by currentBest from 0 to 4. Start allocates the array only on the
	/// offline path, and loadHigherModels fills each slot from the event XML. loadimages throws if
	/// it reads a slot that is still null.
	/// </summary>
	private List<Table>[] bestOutFits;
	/// <summary>
	/// Index of the outfit shown in the viewer. The arrow handlers keep it between 0 and 4.
	/// </summary>
	public int currentBest;

	/// <summary>
	/// Online base coins: the ceiling of the score over ten, multiplied by the per-level
	/// multiplier. It also feeds the online double-coin amount.
	/// </summary>
	public int multiplayerCoinsRewarded = 0;
	/// <summary>
	/// Total credited this visit. Online it is the base plus the winning bonus; offline it is the
	/// score coins.
	/// </summary>
	public int coinsRewarded;
	public int coinMultiplier;
	/// <summary>
	/// Extra coins for beating the bot online. It stays zero on a loss or a time-up.
	/// </summary>
	public int winningBonusCoin;
	/// <summary>
	/// Payout for the rewarded-video offer. Start derives it from the base coins and a random
	/// multiplier, and both handleDoubleCoinText and RewardDoubleCoins read it.
	/// </summary>
	public int doubleCoinReward;
	/// <summary>
	/// Static, so it survives scene reloads. handleDoubleCoinText increments it every visit and
	/// Start resets it to 1 once it reaches 3, so the value runs 1, 2, 1, 2 and the ad-free offer
	/// can appear on every other visit.
	/// </summary>
	public static int EndScreenRewardCounter = 1;

	public string layerCategory;
	public TextAsset xmlFile;
	public TextAsset OnlinexmlFile;
	/// <summary>
	/// Days since the last daily-reward claim, computed in CalculateCurrentDate.
	/// </summary>
	private double timeDiff;
	/// <summary>
	/// Time from the network fetch, or the local time once every retry has failed. openDailyRewards
	/// stores it as the claim time.
	/// </summary>
	private DateTime now;
	/// <summary>
	/// Counts failed time fetches on this screen instance. CalculateCurrentDate stops retrying
	/// after three.
	/// </summary>
	private int connectrionRetries = 0;
	public GameObject scorePatch;
	/// <summary>
	/// Static counter that cycles 1, 2, 3. It is appended to localization keys so consecutive
	/// results screens show different lines of text.
	/// </summary>
	public static int EndscreenTextCounter;
	/// <summary>
	/// Header sprite chosen for the next level. It is passed on through GameDatas and
	/// SearchOpponent.
	/// </summary>
	private Sprite mySprite;

	#endregion

	#region Start-Awake
	/// <summary>
	/// Runs before Start, so the singleton and the end-screen promotion flag are set before any
	/// other script's Start can read them.
	/// </summary>
	void Awake() {
		instance = this;
		PromotionsManager.isEndScreen = true;
	}

	/// <summary>
	/// Does all the results work in a single frame. Steps that share state must keep their order:
	/// doubleCoinReward has to be set before handleDoubleCoinText, and showTimeUpLoseScreen is read
	/// before it is cleared near the end.
	/// </summary>
	void Start() {
		// Stamps the end time. time_score is the seconds since the level started and is sent as
		// level_time.
		RALVENIXGameConstants.levelOverTime = System.DateTime.Now;
		float time_score = (float) (RALVENIXGameConstants.levelOverTime - RALVENIXGameConstants.levelStartTime).TotalSeconds;


		// Keeps the double-coin counter in the 1–2 cycle before handleDoubleCoinText reads it.
		if (EndScreenRewardCounter >= 3) {
			EndScreenRewardCounter = 1;
		}

		// Moves the text variant to the next of 1, 2 or 3. Because it is static, the first visit
		// goes from 0 to 1.
		EndscreenTextCounter++;
		if (EndscreenTextCounter > 3) {
			EndscreenTextCounter = 1;
		}
		showPlayerImage();

		// Online code later calls int.Parse on EventCount, which throws on an empty string, so an
		// empty value is replaced with "0".
		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty) {
			GameDatas.instance.EventCount = "0";
		}
		dailyRewardBtn.SetActive(false);
		GAHelper.LogEvent("End Screen", "Tap");
		GAHelper.LogRichEvent("End Screen");

		RALVENIXAdHelper.CheckForInterstitial(string.Empty);
		EtceteraAndroid.hideProgressDialog();

		// Online contest path. It shows the online panel and scores against the bot.
		if (GameDatas.instance.onlineContest) {
			onlinePanel.SetActive(true);
			offlinePanel.SetActive(false);

			// Time ran out: every reward and bonus element is hidden and the winning bonus is
			// zeroed. The score still shows to one decimal, so a raw score of 73 reads 7.3.
			if (RALVENIXGameConstants.showTimeUpLoseScreen) {
				coinEarnedPatch.SetActive(false);
				winloseText.text = "Don't give up!";
				coinsRewarded = 0;
				winloseText.text = string.Empty;
				winningBonusCoin = 0;
				multiplayerDoubleCoin.SetActive(false);
				winningBonusPatch.SetActive(false);
				timerLoseTextPatch.SetActive(true);

				scorePatch.SetActive(false);
				online_coinDouble.SetActive(false);
				multiplayerCurrentScore.text = Math.Round(GameDatas.instance.myCurrentScore / 10.0f, 1).ToString();
				multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString();

				GAHelper.LogFireBaseEvent("submit_level", "result", "lose");
				GAHelper.LogFireBaseEvent("submit_level", "reason", "time_up");
			} else {
				// Normal finish. The total gains the rounded-up score, so 73 adds 8, while the
				// label shows 7.3.
				scorePatch.SetActive(true);
				timerLoseTextPatch.SetActive(false);
				RALVENIXGameConstants.multiplayerTotalScore += Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f);
				multiplayerCurrentScore.text = Math.Round(GameDatas.instance.myCurrentScore / 10.0f, 1).ToString();

				// The multiplier table uses 1-based keys. With EventCount "4" it reads entry "5",
				// and a zero or negative multiplier becomes 1 so the reward is never cancelled
				// out.
				int ind = int.Parse(GameDatas.instance.EventCount) + 1;
				coinMultiplier = (GameDatas.instance.multiplayerCoinMultiplier[ind.ToString()])["coin_multiplier_per_level"].AsInt;
				if (coinMultiplier <= 0) {
					coinMultiplier = 1;
				}
				// Base coins are the rounded-up score times the multiplier. For example, 73 with a
				// multiplier of 3 gives 8 × 3 = 24.
				multiplayerCoinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) * coinMultiplier;
				multiplayerCoinsEarned.text = multiplayerCoinsRewarded.ToString();
				// Only a strictly higher score wins, so a tie with the bot takes the losing path.
				// The result text is set by adding a TextLocalize component whose key ends in the
				// rotating 1–3 counter.
				if (GameDatas.instance.myCurrentScore > GameDatas.instance.botScore) {
					winningBonusCoin = multiplayerCoinsRewarded * RALVENIXGameConstants.BonusMultiplier;
					winloseText.gameObject.AddComponent<TextLocalize>().key = "you_won_" + EndscreenTextCounter;

					GAHelper.LogFireBaseEvent("submit_level", "result", "win");
					// From the tenth win onward the achievement call and the flag assignment
					// repeat on every win, because no check guards them.
					RALVENIXGameConstants.Multiplayer_Win_Counter++;
					if (RALVENIXGameConstants.Multiplayer_Win_Counter >= 10) {
						GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_10_DESIGNS);
						RALVENIXGameConstants.voteTenDesign = true;
					}
				} else {
					winloseText.gameObject.AddComponent<TextLocalize>().key = "you_lose_" + EndscreenTextCounter;
					winningBonusCoin = 0;
					GAHelper.LogFireBaseEvent("submit_level", "result", "lose");
					winningBonusPatch.SetActive(false);
				}

			}
			RALVENIXGameConstants.lastPlayedLevel = "SE - Level" + (int.Parse(GameDatas.instance.EventCount) + 1);
			GAHelper.LogEvent("End Screen - SE", "Tap");
			// The bonus is added to the credited total. The double-coin payout below is based on
			// the base coins alone, so it never includes the bonus.
			coinsRewarded = multiplayerCoinsRewarded + winningBonusCoin;
			// Random.Next with an exclusive upper bound can pick any element of
			// RewardCoinMultiplier. The result is rounded up, so 24 × 1.5 gives 36.
			doubleCoinReward = Mathf.CeilToInt(multiplayerCoinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);
			multiplayerBonusCoin.text = winningBonusCoin.ToString() + " Winning Bonus!";
			styleTip.text = string.Empty;
			// The same amount goes to the spendable balance and to both lifetime counters.
			RALVENIXGameConstants.coinBalance += coinsRewarded;
			RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
			RALVENIXGameConstants.EarnedCoin += coinsRewarded;
			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
			GAHelper.LogFireBaseEvent("submit_level", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("submit_level", "level", (int.Parse(GameDatas.instance.EventCount) + 1));
			GAHelper.LogFireBaseEvent("submit_level", "assest_id", RALVENIXGameConstants.outfitID);
			GAHelper.LogFireBaseEvent("submit_level", "time_spent", GameDatas.instance.timeSpent);
			GAHelper.LogFireBaseEvent("submit_level", "coin_earned", coinsRewarded);
			GAHelper.LogFireBaseEvent("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("submit_level", "score", Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f));
			GAHelper.LogFireBaseEvent("submit_level", "bot_score", Mathf.CeilToInt(GameDatas.instance.botScore / 10.0f));
			GAHelper.LogFireBaseEvent("submit_level", "level_time", time_score);
			GAHelper.LogFireBaseEvent("submit_level", "event_name", InGameScript.instance.EventName.ToString(), true);
			GAHelper.LogFireBaseEvent("total_coins_earned", "levels", coinsRewarded);
			GAHelper.UserProperty("total_coins_earned", coinsRewarded);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
		} else {
			RALVENIXGameConstants.lastPlayedLevel = "SD - Level" + (GameDatas.instance.contestId + 1);
			GAHelper.LogEvent("End Screen - SD", "Tap");
			onlinePanel.SetActive(false);
			offlinePanel.SetActive(true);
			// The count-up coroutine uses the same rounded-up score that the total and the coin
			// reward use.
			StartCoroutine(showScore(Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f)));
			RALVENIXGameConstants.totalScore += Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f);
			// Picks the feedback band from the rounded-up score: 8 or more is the top band, 5 to 7
			// the middle, anything lower the bottom. Raw 73 gives 8 (top) and raw 41 gives 5
			// (middle).
			if (Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) >= 8) {
				// The high-score achievement is reported only once, guarded by the persistent
				// scoredAboveEight flag.
				if (!RALVENIXGameConstants.scoredAboveEight) {
					GooglePlus.Achievement(RALVENIXGameConstants.IFS_SCORE_ABOVE_8);
					RALVENIXGameConstants.scoredAboveEight = true;
				}
				scoreLine.GetComponent<TextLocalize>().key = "scoregreaterthan7_" + EndscreenTextCounter;
			} else if (Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) >= 5 && Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) < 8) {
				scoreLine.GetComponent<TextLocalize>().key = "scoregreaterthan4_" + EndscreenTextCounter;
			} else {
				scoreLine.GetComponent<TextLocalize>().key = "scorelessthan4_" + EndscreenTextCounter;
			}
			// Offline multipliers use 1-based level keys (contestId + 1). A zero or negative value
			// is treated as 1, as on the online path.
			coinMultiplier = (GameDatas.instance.coinMultiplier[(GameDatas.instance.contestId + 1).ToString()])["coin_multiplier_per_level"].AsInt;
			if (coinMultiplier <= 0) {
				coinMultiplier = 1;
			}
			coinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f) * coinMultiplier;
			coinsEarned.text = coinsRewarded.ToString();
			styleTip.text = string.Empty;
			RALVENIXGameConstants.coinBalance += coinsRewarded;
			RALVENIXGameConstants.coinsEarnedOverall += coinsRewarded;
			RALVENIXGameConstants.EarnedCoin += coinsRewarded;
			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
			GAHelper.LogEvent("SD Submit - Level " + (GameDatas.instance.contestId + 1), "Tap");
			GAHelper.LogFireBaseEvent("submit_level", "coin_earned", coinsRewarded);
			GAHelper.LogFireBaseEvent("submit_level", "closing_coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("submit_level", "score", Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10.0f));
			GAHelper.LogFireBaseEvent("submit_level", "level_time", time_score);
			GAHelper.LogFireBaseEvent("submit_level", "event_name", InGameScript.instance.EventName.ToString(), true);
			GAHelper.LogFireBaseEvent("total_coins_earned", "levels", coinsRewarded);
			GAHelper.UserProperty("total_coins_earned", coinsRewarded);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			// The first-time-experience event is logged once, after which the stored flag is 1.
			if (RALVENIXGameConstants.ftue_end_level != 1) {
				GAHelper.LogFireBaseEvent("ftue_end_level", "level", GameDatas.instance.contestId + 1);
				RALVENIXGameConstants.ftue_end_level = 1;
			}
			// Creates five empty slots. loadHigherModels must fill them before the outfit viewer
			// or manageBestOutfitButton reads them.
			bestOutFits = new List<Table>[5];
			if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent("screen", "end_screen", "style_events");
			} else {
				GAHelper.LogFireBaseEvent("screen", "end_screen", "style_diary");
			}
			// Offline double-coin payout: the rounded-up coins times a randomly picked multiplier.
			doubleCoinReward = Mathf.CeilToInt(coinsRewarded * RALVENIXGameConstants.RewardCoinMultiplier[new System.Random().Next(0, RALVENIXGameConstants.RewardCoinMultiplier.Length)]);


			coinAnim.SetActive(true);
			coinAnim.GetComponent<ParticleSystem>().Play();
			eventName.GetComponent<TextLocalize>().key = InGameScript.instance.Event_Name_Key;
		}
		// Must run after doubleCoinReward is set and before showTimeUpLoseScreen is cleared,
		// because it reads both.
		handleDoubleCoinText();
		handleRewardButtonDisplay();
		mainScore.text = RALVENIXGameConstants.coinBalance.ToString();



		// Counts a level finished while the network check reports no connection.
		if (!EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
			RALVENIXGameConstants.offlineLevelPlayedCount++;

		if (GameDatas.instance.onlineContest) {
			RALVENIXGameConstants.FBOnlinePlayedLevelCount++;
			GAHelper.UserProperty("events_played", RALVENIXGameConstants.FBOnlinePlayedLevelCount);
			GOByoyo.SetActive(false);
		} else {
			RALVENIXGameConstants.FBOfflinePlayedLevelCount++;
			GAHelper.UserProperty("style_diary_played", RALVENIXGameConstants.FBOfflinePlayedLevelCount);
			GOByoyo.SetActive(false);
		}

		showAppRator();

		// Shows the level bonus at most once per stored key: offline only, with a non-zero bonus,
		// fewer than 150 levels played and a level count divisible by 5. The key is built by
		// string concatenation, so contestId 12 gives "Bonus_121". The flag is written before the
		// popup loads.
		if (!GameDatas.instance.onlineContest && RALVENIXGameConstants.LevelBonus != 0 && RALVENIXGameConstants.LevelsPlayed < 150 && RALVENIXGameConstants.LevelsPlayed % 5 == 0 && !PlayerPrefsX.GetBool("Bonus_" + GameDatas.instance.contestId + 1)) {
			PlayerPrefsX.SetBool("Bonus_" + GameDatas.instance.contestId + 1, true);
			coinAnim.SetActive(false);
			GameMethods.loadAdditive("PopUp", "levelBonus");
		}

		// Unlocks style events after enough offline levels, if the unlock is configured (non-zero)
		// and not done yet. The winner screen unlocks along with it when
		// WinnerUnlockViaMultiplayer is 1.
		if (RALVENIXGameConstants.multiPlayer_Unlocked != 1 && RALVENIXGameConstants.multiplayerUnlockViaLevel != 0 && !GameDatas.instance.onlineContest && RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.multiplayerUnlockViaLevel) {
			GAHelper.LogEvent("Unlock - SE", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
			GAHelper.LogEvent("Unlock - SE", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
			GAHelper.LogEvent("Unlock - SE", "Unlock Through", "Levels", 1);
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId + 1));
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "levels", true);
			RALVENIXGameConstants.multiPlayer_Unlocked = 1;
			if (RALVENIXGameConstants.WinnerUnlockViaMultiplayer == 1) {
				RALVENIXGameConstants.winnerUnlocked = true;
			}
			GameMethods.loadAdditive("PopUp", "unlockStyleEvent");
		}

		// The mirror rule: the style diary unlocks after enough online levels, if configured and
		// not done yet.
		if (RALVENIXGameConstants.singlePlayer_Unlocked != 1 && RALVENIXGameConstants.SinglePlayeUnlockViaLevel != 0 && GameDatas.instance.onlineContest && RALVENIXGameConstants.MultiPlayerLevelsPlayed >= RALVENIXGameConstants.SinglePlayeUnlockViaLevel) {
			GAHelper.LogEvent("Unlock - SD", "Last Played level ", RALVENIXGameConstants.lastPlayedLevel, 1);
			GAHelper.LogEvent("Unlock - SD", "GamePlay ", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
			GAHelper.LogEvent("Unlock - SD", "Unlock Through", "Levels", 1);
			GAHelper.LogFireBaseEvent("unlock_chapter", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("unlock_chapter", "last_played_level", (GameDatas.instance.contestId + 1));
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("unlock_chapter", "coin_source", "levels", true);
			RALVENIXGameConstants.singlePlayer_Unlocked = 1;
			GameMethods.loadAdditive("PopUp", "unlockStyleDiary");
		}

		if (!RALVENIXGameConstants.ProfileTutorialShown) {
			RALVENIXGameConstants.ProfileTutorialShown = true;
		}

		// Tries to enable push notifications once four levels are played and they are not yet
		// active. Any exception is swallowed so the results screen still loads.
		if (RALVENIXGameConstants.LevelsPlayed >= 4 && PNSManager.PNSActivated == 0) {
			try {

				PNSManager.instance.EnablePNSScript();
			} catch {

			}
		}
		// Cleared only after every reader this frame has run, so the next level starts without the
		// time-up state.
		RALVENIXGameConstants.showTimeUpLoseScreen = false;
		// On devices that are not phones the gameplay background is scaled up by 10%.
		if (!DeviceSize.isPhone()) {
			inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}

		// If the stored preference is 1 and the player is not signed in, a silent sign-in is
		// attempted. Otherwise the sign-in alert is shown.
		if (PlayerPrefs.GetInt("googlesingout") == 1) {
			if (!GooglePlus.IsSignedIn()) {
				PlayGameServices.attemptSilentAuthentication();
			}

		} else {
			gcAlert.showSignInAlert();
		}
		// Writes preferences and then all game data, so the coins credited above are kept if the
		// app closes on this screen.
		PlayerPrefs.Save();

		GameSave.instance.SaveAll();
	}

	#endregion

	#region Other
	/// <summary>
	/// Writes the payout into all four double-coin labels, then chooses between the ad-free variant
	/// and the plain button. The ad-free variant appears only when the counter is 1 and the remote
	/// switch ShowDoubleCoinAdFree is 1; the counter is incremented either way.
	/// </summary>
	public void handleDoubleCoinText() {
		doubleCoinSingle.text = doubleCoinReward.ToString();
		doubleCoinMultiplayer.text = doubleCoinReward.ToString();
		doubleCoinAdFreeText1.text = doubleCoinReward.ToString();
		doubleCoinAdFreeText2.text = doubleCoinReward.ToString();
		time1.text = time2.text = "+ Ad free for " + RALVENIXGameConstants.InterstitialTimer + " sec";

		if (EndScreenRewardCounter == 1 && RALVENIXGameConstants.ShowDoubleCoinAdFree ==1) {
			EndScreenRewardCounter++;
			if (GameDatas.instance.onlineContest) {
				multiplayerDoubleCoin.SetActive(false);
				// After a time-up loss online, the ad-free offer stays hidden even on its turn.
				if (RALVENIXGameConstants.showTimeUpLoseScreen) {
					doubleCoinAdFreeOnline.SetActive(false);
				} else {
					doubleCoinAdFreeOnline.SetActive(true);
				}

			} else {
				doubleCoinAdFreeOffline.SetActive(true);
				doubleCoin.SetActive(false);
			}
		} else {
			EndScreenRewardCounter++;
			if (GameDatas.instance.onlineContest) {
				doubleCoinAdFreeOnline.SetActive(false);
				multiplayerDoubleCoin.SetActive(true);

			} else {
				doubleCoinAdFreeOffline.SetActive(false);
				doubleCoin.SetActive(true);
			}
		}
	}

	public void removeProfileTutorial() {
		profileTutorial.SetActive(false);
	}

	/// <summary>
	/// Builds the face and body sprite paths from the current event's model number.
	/// </summary>
	public void loadModel() {
		Transform folder = model_face.gameObject.transform.parent;
		model_face.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_face");
		model_body.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_body");
	}

	/// <summary>
	/// Renders each of the five looks off screen and saves it as a PNG, then shows each PNG as a
	/// thumbnail in bestScorePatchArr, which needs at least five entries. At the end it restores
	/// the main panel and resets currentBest to 0.
	/// </summary>
	public void manageBestOutfitButton() {
		model.SetActive(true);
		inGameBG.gameObject.SetActive(true);
		bestScorePanel.SetActive(true);
		putbg();
		mainPanel.SetActive(false);

		for (int i = 0; i < 5; i++) {
			currentBest = i;
			// Paints look i onto the model without clearing the layers first, so layers from the
			// previous look stay unless this look replaces them.
			loadimages();

			string filePath = Application.persistentDataPath + "/" + "BESTSCORE" + "/" + "BestScore_" + GameDatas.instance.contestId + "_" + i + ".png";

			bool exists = System.IO.Directory.Exists(filePath);

			// The arrows and back button are hidden before every render.
			leftArrow.SetActive(false);
			rightArrow.SetActive(false);
			backButton.SetActive(false);

			byte[] screenshotContent;

			// Renders the main camera into a 500×800 texture. RenderTexture.active must point at
			// it for ReadPixels to copy from it, and both targets are reset to null so the camera
			// draws to the screen again.
			RenderTexture rt = new RenderTexture(500, 800, 24);
			Camera.main.targetTexture = rt;
			Texture2D screenShot = new Texture2D(500, 800, TextureFormat.RGB24, false);
			Camera.main.Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, 500, 800), 0, 0);
			Camera.main.targetTexture = null;
			RenderTexture.active = null;
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			string filename = ScreenShotName(500, 800, i);
			// Writes to the path from ScreenShotName, which creates the BESTSCORE folder if
			// needed, then reads the same file back for the thumbnail.
			System.IO.File.WriteAllBytes(filename, bytes);
			screenshotContent = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/" + "BESTSCORE" + "/" + "BestScore_" + GameDatas.instance.contestId + "_" + i + ".png");

			// Starts as a 2×2 texture; LoadImage resizes it to the PNG's real size.
			Texture2D bestScoreTex = new Texture2D(2, 2, TextureFormat.RGBA32, false);
			bestScoreTex.LoadImage(screenshotContent);
			bestScorePatchArr[i].texture = bestScoreTex;

		}

		// After the loop currentBest is 4, so only the left arrow is enabled here. currentBest is
		// reset to 0 below.
		if (currentBest == 0) {
			leftArrow.SetActive(false);
			rightArrow.SetActive(true);
		} else if (currentBest == 4) {
			leftArrow.SetActive(true);
			rightArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
			rightArrow.SetActive(true);
		}

		backButton.SetActive(true);



		bestScorePanel.SetActive(false);

		mainPanel.SetActive(true);


		currentBest = 0;
		model.SetActive(false);
		inGameBG.gameObject.SetActive(false);
		coinAnim.SetActive(true);
		coinAnim.GetComponent<ParticleSystem>().Play();
		eventName.GetComponent<TextLocalize>().key = InGameScript.instance.Event_Name_Key;
	}

	/// <summary>
	/// Coroutine that gets the current time from the network and updates the daily-reward markers.
	/// It yields every frame until the request finishes.
	/// </summary>
	private IEnumerator CalculateCurrentDate() {

		WWW www = new WWW("http://s01.timefeed.example/feeds/utcnow");

		while (!www.isDone) {
			yield return null;
		}
		int maxRetries = 3;
		string errorMessage = string.Empty;
		string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
		// On an error it retries by running itself as a nested coroutine and waiting for it, up to
		// three times per screen instance. After that it falls back to the local clock without
		// touching the markers.
		if (!string.IsNullOrEmpty(www.error)) {
			if (connectrionRetries < maxRetries) {
			 	connectrionRetries++;
				yield return StartCoroutine(CalculateCurrentDate());
			}
			else {
			  bool isErrorConnect = true;
			  errorMessage = www.error;
			  now = System.DateTime.Now;
			}
		}
			
		else {
			string jsonString = www.text;
			// Parses the reply into a WorldClock, reads its currentDateTime, and adds the local
			// clock's seconds (0–59) to the parsed time.
			NiobiumStudios.WorldClock wClock = JsonUtility.FromJson<NiobiumStudios.WorldClock>(jsonString);
			string time = wClock.currentDateTime;
			now = DateTime.Parse(time);
			now = now.AddSeconds(System.DateTime.Now.Second);

			// Days since the stored claim time. For example, a claim at noon yesterday and a fetch
			// at 1 pm today gives about 1.04.
			timeDiff = (now - RALVENIXGameConstants.RewardStoredDate).TotalDays;

			// Shows both markers once at least a full day has passed and the stored currentDay
			// preference is below 30. Otherwise both are hidden.
			if (timeDiff >= 1 && PlayerPrefs.GetInt("currentDay") < 30) {
				dailyRewardBlip.SetActive(true);
				dailyRewardBlip2.SetActive(true);
			} else {
				dailyRewardBlip.SetActive(false);
				dailyRewardBlip2.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Records the time held in now as the new claim time and hides the markers. It then either
	/// loads the daily-reward scene on top or reactivates the interface that is already loaded.
	/// </summary>
	public void openDailyRewards() {
		RALVENIXGameConstants.RewardStoredDate = now;
		dailyRewardBlip.SetActive(false);
		dailyRewardBlip2.SetActive(false);
		GAHelper.LogEvent("Select Daily Reward", "Tap");
		GAHelper.LogEvent("Select Daily Reward", "Source", "Reward Button", 1);
		GAHelper.LogFireBaseEvent("select_daily_rewards", "source", "end_screen");
		RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;

		if (FindObjectOfType<DailyRewardsInterface>() == null) {

			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
			SceneManager.LoadScene("DailyReward", LoadSceneMode.Additive);
		} else {
			FindObjectOfType<DailyRewardsInterface>().canvas.gameObject.SetActive(true);
			RALVENIXGameConstants.ShowingDailyRewardsFromFreeGift = true;
		}
	}

	/// <summary>
	/// Starts the rewarded video for the double-coin offer. Coins are credited separately, in
	/// RewardDoubleCoins.
	/// </summary>
	public void doubleCoins() {
		RALVENIXGameConstants.DoubleCoinCounter++;
		GAHelper.UserProperty("double_coin", RALVENIXGameConstants.DoubleCoinCounter);
		RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.DoubleBonus_ID);
	}
	/// <summary>
	/// Adds the double-coin payout to the balance and both lifetime counters, hides all four offer
	/// buttons and shows the doubled markers in both modes. Any exception is swallowed, which can
	/// leave only part of these steps done.
	/// </summary>
	public void RewardDoubleCoins() {
		try {
			RALVENIXGameConstants.coinBalance += doubleCoinReward;
			RALVENIXGameConstants.coinsEarnedOverall += doubleCoinReward;
			RALVENIXGameConstants.EarnedCoin += doubleCoinReward;
			GAHelper.LogFireBaseEvent("double_coins", "get_coins", doubleCoinReward,true);
			GAHelper.LogFireBaseEvent("total_coins_earned", "video", doubleCoinReward);
			GAHelper.UserProperty("total_coins_earned", doubleCoinReward);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
			doubleCoin.SetActive(false);
			multiplayerDoubleCoin.SetActive(false);
			doubleCoinAdFreeOnline.SetActive(false);
			doubleCoinAdFreeOffline.SetActive(false);

			online_coinDouble.SetActive(true);
			offline_coinDoubled.SetActive(true);
		} catch {

		}
	}
	/// <summary>
	/// Makes the same rewarded-video call as doubleCoins, so both buttons go through the same
	/// payout.
	/// </summary>
	public void GoAdfree() {
		RALVENIXGameConstants.DoubleCoinCounter++;
		GAHelper.UserProperty("double_coin", RALVENIXGameConstants.DoubleCoinCounter);
		RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.DoubleBonus_ID);
	}

	

	public void hideUnlockPanel() {
		unlockPanel.SetActive(false);
	}
	public void hideBestScorePanel() {
		bestScorePanel.SetActive(false);
		inGameBG.gameObject.SetActive(false);
		mainPanel.SetActive(true);
		model.SetActive(false);
	}

	/// <summary>
	/// Opens the rating page only when the network check passes. RateUsDone stops showAppRator from
	/// showing the popup again.
	/// </summary>
	public void onRateClick() {
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK")) {
			RALVENIXGameConstants.RateUsDone = true;
			Application.OpenURL(RALVENIXGameConstants.AppRateURL);
			appRater.SetActive(false);
			mainPanel.SetActive(true);
		}
	}

	public void onRemindLaterClick() {
		appRater.SetActive(false);
		mainPanel.SetActive(true);
	}

	public void hideAppRater() {
		mainPanel.SetActive(true);
		appRater.SetActive(false);
	}

	/// <summary>
	/// Finds the XML event whose first child holds SinglePlayerEventID and splits its first five
	/// outfit strings on '|' into Table lists in bestOutFits. It reads child 10 when online with a
	/// current downloaded pack, and child 11 otherwise. It needs bestOutFits allocated and at least
	/// five outfit children.
	/// </summary>
	void loadHigherModels() {
		XmlNodeList xmls = GameDatas.instance.xmls;
		for (int i = 0; i < xmls.Count; i++) {
			string currentXmlEventID = xmls[i].ChildNodes.Item(0).InnerText.Trim();
			if (GameDatas.instance.SinglePlayerEventID == int.Parse(currentXmlEventID)) {

				XmlNodeList outfitPath;
				if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK") && AssetDownloadHelper.assetsDownloaded && AssetDownloadHelper.CurrentPackVersion >= RALVENIXGameConstants.AssetUploadedVersion) {
					outfitPath = xmls[i].ChildNodes.Item(10).ChildNodes;
				} else {
					outfitPath = xmls[i].ChildNodes.Item(11).ChildNodes;
				}

				int k = 0;
				for (int j = 0; j < 5; j++) {

					bestOutFits[j] = new List<Table>();
					string[] str = outfitPath.Item(k).InnerText.Split('|');

					foreach (string temp in str) {
						Table a = new Table(temp);
						a.setPaths();
						bestOutFits[j].Add(a);
					}
					k++;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Offline it uses the already-loaded background sprite. Online it loads the background PNG
	/// from the stored path, which gives null if the file is missing.
	/// </summary>
	void putbg() {
		if (!GameDatas.instance.onlineContest) {

			inGameBG.sprite = RALVENIXGameConstants.bgSpt;
		} else {

			inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);
		}
	}

	/// <summary>
	/// Returns null when the file is missing. Otherwise it decodes the bytes into a texture that
	/// LoadImage resizes, and wraps the whole texture in a sprite pivoted at its center.
	/// </summary>
	public Sprite LoadPNG(string filePath) {       

		Texture2D tex = null;
		if (File.Exists(filePath)) {
			var fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData);
		}
		if (tex) {

			return Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}

		return null;
	}

	/// <summary>
	/// Puts one outfit item onto its layer. The file name after the last '/' is split on '_', and
	/// its second part is the item number; for a name like top_12 the number is 12. Numbers up to
	/// the category count load from bundled resources, higher ones from persistent storage.
	/// Position and scale come from dressCords keyed by the file name. Each case swallows its own
	/// exceptions, so a bad entry leaves that layer as it was.
	/// </summary>
	void loadImageFromTable(Table t) {
		switch (t.getCategory()) {
		case MyGame.Category.Accessory:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					// The layer name from InGameScript.Item decides which of the three accessory
					// renderers is enabled. The other two are disabled so only one accessory
					// shows.
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (layerCategory == "headaccessory") {
						accessoryFaceSprite.enabled = true;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.accessoryCount) {
							accessoryFaceSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, accessoryFaceSprite);
						}
					} else if (layerCategory == "bodyaccessory") {
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = true;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.accessoryCount) {
							accessoryBodySprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, accessoryBodySprite);
						}
					} else {
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = true;
						accessoryBodySprite.enabled = false;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.accessoryCount) {
							accessorySprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							accessorySprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, accessorySprite);
						}
					}
					// The same coordinates are applied to all three accessory renderers, so
					// whichever one is enabled sits in place.
					if (GameDatas.instance.dressCords[imageName] != null) {
						accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						accessoryFaceSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						accessorySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						accessoryBodySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Bag:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.bagCount) {
						bagSprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						bagSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, bagSprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						bagSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Beach:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.beachCount) {
						beachSprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						beachSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, beachSprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						beachSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					// A beach item covers the inner top and bottom, so both are hidden once a
					// sprite is set. The dress case below does the same.
					if (beachSprite.sprite != null) {
						inner_top.enabled = false;
						inner_bottom.enabled = false;
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Dress:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.dressCount) {
						dressSprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						dressSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, dressSprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						dressSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (dressSprite.sprite != null) {
						inner_top.enabled = false;
						inner_bottom.enabled = false;
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Hair:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.hairCount) {
						hairSprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						hairSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, hairSprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						hairSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					// A hair item always hides the default hair layer, even when the sprite failed
					// to load.
					default_hair.enabled = false;
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Jewellery:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.jewelleryCount) {
						jewellerySprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						jewellerySprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, jewellerySprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Pant:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					// The "bottom" layer name goes to the pant renderer and any other name to the
					// skirt renderer. The inner bottom is hidden only when the enabled renderer
					// has a sprite.
					if (layerCategory == "bottom") {
						pantSprite.enabled = true;
						pantSkirtSprite.enabled = false;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.pantCount) {
							pantSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							pantSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, pantSprite);
						}
					} else {
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.pantCount) {
							pantSkirtSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, pantSkirtSprite);
						}
						pantSprite.enabled = false;
						pantSkirtSprite.enabled = true;
					}
					if (GameDatas.instance.dressCords[imageName] != null) {
						pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						pantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						pantSkirtSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (pantSprite.sprite != null && pantSprite.enabled) {
						inner_bottom.enabled = false;
					}
					if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled) {
						inner_bottom.enabled = false;
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Shoes:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					// "longshoes" uses the long-shoe renderer and any other layer uses the regular
					// shoe renderer. The default shoe is hidden only when the enabled renderer has
					// a sprite.
					if (layerCategory == "longshoes") {
						longshoesSprite.enabled = true;
						shoesSprite.enabled = false;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.shoesCount) {
							longshoesSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							longshoesSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, longshoesSprite);
						}
					} else {
						longshoesSprite.enabled = false;
						shoesSprite.enabled = true;
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.shoesCount) {
							shoesSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							shoesSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, shoesSprite);
						}
					}
					if (GameDatas.instance.dressCords[imageName] != null) {
						shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						shoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);

						longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						longshoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					if (shoesSprite.sprite != null && shoesSprite.enabled) {
						default_shoe.enabled = false;
					}
					if (longshoesSprite.sprite != null && longshoesSprite.enabled) {
						default_shoe.enabled = false;
					}
				}
			} catch {
				
			}
			break;
		case MyGame.Category.Top:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.topCount) {
						topSprite.sprite = ResourceLoader.Load(currentImagePathDress);
					} else {
						topSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, topSprite);
					}
					layerCategory = InGameScript.instance.Item(int.Parse(splittedName[1]), splittedName[0].ToLower());
					if (GameDatas.instance.dressCords[imageName] != null) {
						topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
						topSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
					}
					// A top hides only the inner top; the inner bottom stays visible.
					if (topSprite.sprite != null) {
						inner_top.enabled = false;
					}
				}
			} catch {

			}
			break;
		case MyGame.Category.Prop:
			try {
				string currentImagePathDress = t.getImagePath();

				if (currentImagePathDress != null) {
					string imageName = currentImagePathDress.Substring(currentImagePathDress.LastIndexOf("/") + 1);
					string[] splittedName = imageName.Split(new string[] { "_" }, StringSplitOptions.None);
					// Item number 0 means no prop, so nothing is loaded or moved and the prop
					// layer keeps its current sprite.
					if (!int.Parse(splittedName[1]).Equals(0)) {
						if (int.Parse(splittedName[1]) <= RALVENIXGameConstants.propCount) {
							propSprite.sprite = ResourceLoader.Load(currentImagePathDress);
						} else {
							propSprite.sprite = ResourceLoader.loadPersistantFile(currentImagePathDress, propSprite);
						}
						if (GameDatas.instance.dressCords[imageName] != null) {
							propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[imageName]["x_pos"].AsFloat, GameDatas.instance.dressCords[imageName]["y_pos"].AsFloat, 0);
							propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[imageName]["scale"].AsFloat, GameDatas.instance.dressCords[imageName]["scale"].AsFloat, 1);
						}
					}
				}
			} catch {
				
			}
			break;
		}
	}

	/// <summary>
	/// Counts the label up from 0 to cScore inclusive, one step every 0.03 s. A score of 8 takes
	/// nine steps, about 0.27 s. Formatting with "#" turns zero into an empty string, so the first
	/// frame is blank.
	/// </summary>
	IEnumerator showScore(int cScore) {
		int tScore = 0;
		while (tScore <= cScore) {
			currentScore.text = string.Empty + tScore.ToString("#");
			tScore++;
			yield return new WaitForSeconds(.03f);
		}
	}

	/// <summary>
	/// Each frame, once the loading popup is visible and the assets have finished downloading, it
	/// switches to the gameplay scene.
	/// </summary>
	void Update() {
		if (loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded) {
			GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
		}
	}
	#endregion

	#region Replay and NextLevel
	/// <summary>
	/// Sets up the same level again and opens the gameplay scene. Online it reloads the event XML
	/// and picks a new bot look; offline it only selects the offline XML list.
	/// </summary>
	public void onClickReplay() {
		#region Online
		if (GameDatas.instance.onlineContest) {
			makeOnlineXml();
			GAHelper.LogEvent("SE Start - Event " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
			GAHelper.LogFireBaseEvent("select_se_level", "position", (int.Parse(GameDatas.instance.EventCount) + 1));
			GAHelper.LogFireBaseEvent("select_se_level", "event_name", InGameScript.instance.EventName.ToString(), true);
			RALVENIXGameConstants.LEVELSTARTSOURCE = "replay";
			// Regular events pick one of the first nine looks (Random.Next(0, 9) gives 0 to 8)
			// from child 10 of the event whose id is MultiplayerOfflineScoreMapId − 1. Duplicates
			// are skipped with List.Contains, which relies on Table's equality.
			if (GameDatas.instance.isSpecialEvent == "no") {


				XmlNodeList xmls = GameDatas.instance.OnlineXML;
				for (int i = 0; i < xmls.Count; i++) {
					string currentXmlEventID = xmls[i].ChildNodes.Item(0).InnerText.Trim();
					if (GameDatas.instance.MultiplayerOfflineScoreMapId - 1 == int.Parse(currentXmlEventID)) {

						XmlNodeList outfitPath = xmls[i].ChildNodes.Item(10).ChildNodes;
						int randNum = new System.Random().Next(0, 9);
						GameDatas.instance.BotLook = new List<Table>[1];

						GameDatas.instance.BotLook[0] = new List<Table>();
						string[] str = outfitPath.Item(randNum).InnerText.Split('|');
						foreach (string temp in str) {
							Table a = new Table(temp);
							a.setPaths();
							if (!GameDatas.instance.BotLook[0].Contains(a)) {
								GameDatas.instance.BotLook[0].Add(a);
							}

						}
						break;
					}
				}
			} else {
				// Special events take look keys "1" to "9" from the special-event data for the
				// current contestId.
				int randNum = new System.Random().Next(1, 10);

				String look = (string) GameDatas.instance.specialEventData[(GameDatas.instance.contestId).ToString()]["BotLook"][randNum.ToString()];

				GameDatas.instance.BotLook = new List<Table>[1];

				GameDatas.instance.BotLook[0] = new List<Table>();
				string[] str = look.Split('|');
				foreach (string temp in str) {
					Table a = new Table(temp);
					a.setPaths();
					if (!GameDatas.instance.BotLook[0].Contains(a)) {
						GameDatas.instance.BotLook[0].Add(a);
					}

				}
			}
		}
		#endregion
		#region Offline
		else {
			processTheXml();
			GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("start_level", "level", (GameDatas.instance.contestId + 1));
			GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("start_level", "source", "replay", true);
			GAHelper.LogEvent("SD Replay - Level" + (GameDatas.instance.contestId + 1), "Tap");
			GAHelper.LogEvent("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");
		}
		#endregion
		GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
	}

	/// <summary>
	/// Points GameDatas.xmls at the online or offline event list, based on the current mode flag.
	/// </summary>
	private void processTheXml() {
		if (GameDatas.instance.onlineContest) {
			GameDatas.instance.xmls = GameDatas.instance.OnlineXML;
		} else {
			GameDatas.instance.xmls = GameDatas.instance.OfflineXML;
		}
	}

	/// <summary>
	/// Advances to the next offline level. Offline play stops with the grace popup once the next
	/// level number reaches GracePlay; for example, with GracePlay 10 and contestId 9, 10 ≥ 10
	/// shows the popup. Past contestId 148 it goes back instead, so level 150 is the last.
	/// </summary>
	public void onClickNext() {
		processTheXml();
		if (GameDatas.instance.contestId + 1 >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK")) {
			GameMethods.loadAdditive("PopUp", "gracePlayPanel");
			return;
		}

		if (GameDatas.instance.contestId < 149) {
			GameDatas.instance.contestId++;
			// The level order maps the new 1-based level number to an event number. That event
			// number then indexes the header array, the recommendation tables (key + 1) and the
			// XML list.
			int eventID = (int) GameDatas.instance.singleplayer_levelOrder[(GameDatas.instance.contestId + 1).ToString()]["event_no"];

			GameDatas.instance.SinglePlayerEventID = eventID;
			String eventHeaderPath = "EventHeaders/" + "event_header_" + eventID + ".jpg";
			mySprite = OfflinelevelHeaderImageArr[eventID];
			GameDatas.mainEventHeaderSprite = mySprite;
			if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null) {

				// "Hot" and "Perfect" are comma-separated lists that become the recommended and
				// must-have item names for the next level.
				String recom = (string) GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
				string[] recomSpl = recom.Split(new string[] { "," }, StringSplitOptions.None);
				GameDatas.instance.recommended = recomSpl;

				recom = (string) GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
				string[] mustHaveSpl = recom.Split(new string[] { "," }, StringSplitOptions.None);
				GameDatas.instance.mustHave = mustHaveSpl;
			}
			GAHelper.LogEvent("SD Start - Level " + (GameDatas.instance.contestId + 1), "Tap");
			GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("start_level", "level", (GameDatas.instance.contestId + 1));
			GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("start_level", "source", "end_screen");
			GAHelper.LogFireBaseEvent("start_level", "event_name", GameDatas.instance.xmls[(GameDatas.instance.SinglePlayerEventID)].ChildNodes.Item(2).InnerText.Trim().ToString(), true);
			string bgName = "BGS/" + "backgrounds_" + (string) GameDatas.instance.singleplayer_bg_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
			RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgName);

			string downloadPath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;
			bool exists = System.IO.Directory.Exists(downloadPath);
			GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
		} else {
			onBackPressed();
		}
	}

	/// <summary>
	/// Reads the saved online event file line by line and joins the lines without separators. It
	/// parses the result as XML and stores every "event" element in GameDatas.xmls. Any failure,
	/// such as a missing file or bad XML, is swallowed and leaves xmls as it was.
	/// </summary>
	public void makeOnlineXml() {
		try {
			int count = 0;
			XmlDocument xmlDoc = new XmlDocument();
			// A null XmlResolver stops the parser from fetching external resources named in the
			// document.
			xmlDoc.XmlResolver = null;
			count = 0;

			XmlNodeList xmls;
			int lenth = 0;
			String EventiD = null;

			TextReader tr = new StreamReader(Application.persistentDataPath + "/onlineDetails.txt");

			string inputLine;

			string sw = string.Empty;
			while ((inputLine = tr.ReadLine()) != null) {
				sw += inputLine;

			}
			xmlDoc.LoadXml(sw);
			xmls = xmlDoc.GetElementsByTagName("event");

			GameDatas.instance.xmls = xmls;
			count = xmls.Count;

			tr.Close();
		} catch {

		}
	}

	/// <summary>
	/// Advances to the next online level, up to contestId 98, so 100 levels in all. contestId, both
	/// event ids and EventCount are updated before the network check at the end. Without a
	/// connection the opponent search does not open, but the state has already advanced.
	/// </summary>
	public void onClickNextOnline() {
		processTheXml();
		RALVENIXGameConstants.ShowLog("GameDatas.instance.contestId::::::::::::"+GameDatas.instance.contestId);
		if (GameDatas.instance.contestId < 99) {
			GameDatas.instance.contestId++;
			int eventID = (int) GameDatas.instance.multiplayer_levelOrder[(GameDatas.instance.contestId + 1).ToString()]["event_no"];
			// The level order gives 1-based event numbers. Both ids are stored 0-based, and the
			// map lookups below add 1 back.
			GameDatas.instance.SinglePlayerEventID = GameDatas.instance.MultiPlayerEventID = eventID - 1;
			// EventCount is kept as a string and incremented through int.Parse, so "4" becomes
			// "5".
			GameDatas.instance.EventCount = (int.Parse(GameDatas.instance.EventCount) + 1).ToString();
			mySprite = OfflinelevelHeaderImageArr[int.Parse((string) GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["header_no"])];
			GameDatas.mainEventHeaderSprite = OfflinelevelHeaderImageArr[int.Parse((string) GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["header_no"])];
			if (GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null) {

				String recom = (string) GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
				string[] recomSpl = recom.Split(new string[] { "," }, StringSplitOptions.None);
				GameDatas.instance.recommended = recomSpl;

				recom = (string) GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
				string[] mustHaveSpl = recom.Split(new string[] { "," }, StringSplitOptions.None);
				GameDatas.instance.mustHave = mustHaveSpl;
			}


			XmlNodeList xmls = GameDatas.instance.xmls;
		RALVENIXGameConstants.ShowLog("xmls.Count;;;;"+xmls.Count);
			for (int i = 0; i < xmls.Count; i++) {
				string currentXmlEventID = xmls[i].ChildNodes.Item(0).InnerText.Trim();
				RALVENIXGameConstants.ShowLog("GameDatas.instance.MultiPlayerEventID:::::::::::::::::"+GameDatas.instance.MultiPlayerEventID+":"+int.Parse(currentXmlEventID));
				if (GameDatas.instance.MultiPlayerEventID == int.Parse(currentXmlEventID)) {

					XmlNodeList outfitPath;
					string downloadPath = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;
					bool exists = System.IO.Directory.Exists(downloadPath);
					int randNum = new System.Random().Next(0, 4);

					// Without a downloaded pack at the current version, the bot look is one of the
					// first four entries of child 11. With one, it is one of the first nine
					// entries of child 10.
					if (!exists || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED) {
						outfitPath = xmls[i].ChildNodes.Item(11).ChildNodes;
						randNum = new System.Random().Next(0, 4);

					} else {

						outfitPath = xmls[i].ChildNodes.Item(10).ChildNodes;
						randNum = new System.Random().Next(0, 9);
					}
					GameDatas.instance.BotLook = new List<Table>[1];

					

					GameDatas.instance.BotLook[0] = new List<Table>();
					RALVENIXGameConstants.ShowLog("randNum:::::"+randNum);
					string[] str = outfitPath.Item(randNum).InnerText.Split('|');
					foreach (string temp in str) {
						Table a = new Table(temp);
						a.setPaths();
						if (!GameDatas.instance.BotLook[0].Contains(a)) {
							GameDatas.instance.BotLook[0].Add(a);
						}

					}
					break;
				}
			}

			string bgName = "BGS/" + "backgrounds_" + (string) GameDatas.instance.multiplayer_bg_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
			RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgName);
			SearchOpponent.SetEventDetails(GameDatas.instance.SinglePlayerEventID.ToString(), GameDatas.instance.SinglePlayerEventID.ToString(), "0", GameDatas.instance.eventName, mySprite);
			// Clears every menu routing flag and then sets only the style-event ones, so the main
			// menu opens the right screen when play returns there.
			MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
			MainMenuScript.fromIngame = true;
			GameDatas.instance.onlineContest = true;
			RALVENIXGameConstants.clickedOnStyleEvent = true;


			if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK")) {
				GameMethods.loadAdditive("OpponentSearch", string.Empty);
			}


		} else {
			onBackPressed();
		}
	}
	#endregion

	#region CTA Button
	/// <summary>
	/// Logs which mode the player is leaving, clears the routing flags, switches to offline mode
	/// and goes back to the main menu.
	/// </summary>
	public void onClickHome() {
		GAHelper.LogFireBaseEvent("home_level", "select", "home");
		if (GameDatas.instance.onlineContest) {
			GAHelper.LogFireBaseEvent("home_level", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("home_level", "level", (int.Parse(GameDatas.instance.EventCount) + 1));
		} else {
			GAHelper.LogFireBaseEvent("home_level", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("home_level", "level", (GameDatas.instance.contestId + 1));
		}
		MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
		GAHelper.LogEvent("Select Home", "Tap");
		GameDatas.instance.onlineContest = false;
		SceneManager.UnloadSceneAsync("ScoreScene");
		SceneManager.LoadScene("MainMenu");
		RALVENIXAdHelper.CheckForInterstitial(string.Empty);
	}

	/// <summary>
	/// onlineContest was just set to false, so the check always passes and the back handler runs
	/// with the diary flag set.
	/// </summary>
	public void onClickStyleDiary() {

		GAHelper.LogFireBaseEvent("home_level", "select_level", 1);
		GAHelper.LogEvent("Select Level", "Tap");
		GameDatas.instance.onlineContest = false;
		MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
		RALVENIXGameConstants.clickedOnStyleDiary = true;
		MainMenuScript.fromIngame = true;
		if (!GameDatas.instance.onlineContest) {
			onBackPressed();
		}
		RALVENIXAdHelper.CheckForInterstitial(string.Empty);
	}

	/// <summary>
	/// Delegates to the shared back-button handler, which decides where to go based on the routing
	/// flags set beforehand.
	/// </summary>
	public void onBackPressed() {
		BackButtonScript.instance.backButtonPressed();
	}

	public void onClickStyleEvent() {

		GAHelper.LogFireBaseEvent("home_level", "select_level", 1);
		GAHelper.LogEvent("Select Level", "Tap");
		MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = RALVENIXGameConstants.clickedOnStyleEvent = RALVENIXGameConstants.clickedOnStyleDiary = RALVENIXGameConstants.clickedOnVoteOtherEvent = RALVENIXGameConstants.clickedOnWinners = false;
		MainMenuScript.fromIngame = true;
		GameDatas.instance.onlineContest = true;
		RALVENIXGameConstants.clickedOnStyleEvent = true;
		onBackPressed();
		RALVENIXAdHelper.CheckForInterstitial(string.Empty);
	}
	#endregion
	#region SeeMoreOutfits

	/// <summary>
	/// Puts the model back to its base look. loadImageFromTable only replaces categories present in
	/// the next outfit, so without this reset, layers from the previous outfit would stay on
	/// screen.
	/// </summary>
	public void removeAssets() {
		accessorySprite.sprite = null;
		accessoryBodySprite.sprite = null;
		accessoryFaceSprite.sprite = null;
		bagSprite.sprite = null;
		beachSprite.sprite = null;
		inner_top.enabled = true;
		inner_bottom.enabled = true;
		dressSprite.sprite = null;
		hairSprite.sprite = ResourceLoader.Load("Hair/Hair_1");
		default_hair.enabled = true;
		jewellerySprite.sprite = null;
		pantSprite.sprite = null;
		pantSkirtSprite.sprite = null;
		shoesSprite.sprite = null;
		longshoesSprite.sprite = null;
		default_shoe.enabled = true;
		topSprite.sprite = null;
		propSprite.sprite = null;
	}

	/// <summary>
	/// Opens the outfit viewer at the chosen index, which is expected to be 0 to 4, and paints that
	/// look on the matching background.
	/// </summary>
	public void onClickSeeMoreOutfits(int currentIndex) {
		coinAnim.SetActive(false);
		GAHelper.LogEvent("Select OTPB", "Last Played level", (GameDatas.instance.contestId + 1).ToString(), 1);
		GAHelper.LogFireBaseEvent("select_sop", "level", (GameDatas.instance.contestId + 1));
		GAHelper.LogFireBaseEvent("select_sop", "source", "end_screen", true);
		bestScorePanel.SetActive(true);
		model.SetActive(true);
		eventPatch.SetActive(true);
		buyButtonExpanded.SetActive(true);
		buyButtonLock.SetActive(true);
		inGameBG.gameObject.SetActive(true);
		mainPanel.SetActive(false);
		currentBest = currentIndex;
		removeAssets();
		loadimages();
		putbg();
	}

	/// <summary>
	/// Shows only the right arrow at index 0, only the left at 4, and both in between. It then
	/// paints every item of the selected look.
	/// </summary>
	void loadimages() {
		if (currentBest == 0) {
			leftArrow.SetActive(false);
			rightArrow.SetActive(true);
		} else if (currentBest == 4) {
			leftArrow.SetActive(true);
			rightArrow.SetActive(false);
		} else {
			leftArrow.SetActive(true);
			rightArrow.SetActive(true);
		}
		foreach (Table t in bestOutFits[currentBest]) {
			loadImageFromTable(t);
		}
	}

	/// <summary>
	/// Creates the BESTSCORE folder if it is missing. It returns the path keyed by contestId and
	/// outfit index that manageBestOutfitButton later reads back.
	/// </summary>
	private static string ScreenShotName(int width, int height, int id) {
		string strPath = string.Format("{0}/BESTSCORE/", Application.persistentDataPath);
		bool exists = System.IO.Directory.Exists(strPath);
		if (!exists)
			System.IO.Directory.CreateDirectory(strPath);
		return string.Format("{0}/BESTSCORE/BestScore_{1}_{2}.png", Application.persistentDataPath, GameDatas.instance.contestId, id.ToString());
		
	}

	/// <summary>
	/// The arrow handlers stay within 0 to 4 and reset the layers before repainting.
	/// </summary>
	public void onClickLeftArrow() {
		if (currentBest > 0) {
			currentBest--;
			removeAssets();
			loadimages();
		}
	}

	public void onClickRightArrow() {
		if (currentBest < 4) {
			currentBest++;
			removeAssets();
			loadimages();
		}
	}
	#endregion

	#region Yo
	/// <summary>
	/// With no network it shows an alert and opens nothing. Otherwise it logs the click, with the
	/// chapter and level, and opens the current promo link.
	/// </summary>
	public void Yoyo() {
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GAHelper.LogEvent("Promo Clicked", "Image URL", yoyoClickURL, 1);
			GAHelper.LogRichEvent("Promo Clicked");
			GAHelper.LogFireBaseEvent("promo_clicked", "image_url", yoyoClickURL);
			GAHelper.LogFireBaseEvent("promo_clicked", "session", RALVENIXGameConstants.sessionCount);
			GAHelper.LogFireBaseEvent("promo_clicked", "days_since_install", DateMaster.instance.returnDays().ToString());
			if (VotingDetail.instance != null) {
				GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "vote");

			} else if (GameDatas.instance.onlineContest) {
				GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "style_events");
				GAHelper.LogFireBaseEvent("promo_clicked", "last_played_level", (int.Parse(GameDatas.instance.EventCount) + 1));

			} else {
				GAHelper.LogFireBaseEvent("promo_clicked", "last_played_chapter", "style_diary");
				GAHelper.LogFireBaseEvent("promo_clicked", "last_played_level", (GameDatas.instance.contestId + 1));
			}
			Application.OpenURL(yoyoClickURL);
		} else {
			Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
		}
	}

	/// <summary>
	/// Rotates through the cached promo images. The stored index wraps to 0 once it passes
	/// yoyoCount − 1; with a yoyoCount of 3 and a stored index of 3, image 0 is shown. The index
	/// advances only when the image file exists.
	/// </summary>
	public void LoadYoYo() {
		if (RALVENIXYoYocaching.yoyoLoaded) {
			int currentYoYo = PlayerPrefs.GetInt("currentyoyocount", 0);

			if (currentYoYo > PlayerPrefs.GetInt("yoyoCount", 0) - 1) {
				currentYoYo = 0;
			}


			string filePath = Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString() + ".yoyo";
			if (System.IO.File.Exists(filePath)) {
				var imageContent = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/yoyoImg_" + currentYoYo.ToString() + ".yoyo");




				Texture2D yoyoTex = new Texture2D(1, 1, TextureFormat.RGBA32, false);

				yoyoTex.LoadImage(imageContent);


				yoyoRawImage.texture = yoyoTex;

				print("currentYoYo0;;;;;;;;:::::::::::::::::::::" + currentYoYo);
				// An empty stored link keeps the current link.
				if (PlayerPrefs.GetString("yoyo_click_url" + currentYoYo.ToString()) != string.Empty) {
					yoyoClickURL = PlayerPrefs.GetString("yoyo_click_url" + currentYoYo.ToString());
				}
				print("yoyoClickURL:::::::::::::::::::::::::::" + yoyoClickURL);





				currentYoYo++;
				PlayerPrefs.SetInt("currentyoyocount", currentYoYo);



			}

		}
	}
	#endregion

	#region IAPs

	public void openStore() {
		RALVENIXGameConstants.storeAccessed = "End Screen";
		GameMethods.loadAdditive("Store", string.Empty);
	}

	public void openSpecialOffer() {
		PromotionsManager.isUpsellPopup = true;
		GameMethods.loadAdditive("PromotionPopUp", string.Empty);
	}

	public void openFeedBack() {
		GAHelper.LogEvent("Open Feedback", "Submit popup");
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK")) {
			GameMethods.loadAdditive("PopUp", "feedBack");
		}

	}

	/// <summary>
	/// Voting opens directly when it is unlocked. Otherwise the unlock popup shows if the balance
	/// covers the price, and the not-enough-coins popup if it does not. With no network it repeats
	/// the check with true and logs the case.
	/// </summary>
	public void onClickVote() {
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK")) {
			if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.votingUnlocked) {
				MainMenuScript.MainMenuScreenNum = 3;
				GAHelper.LogEvent("SE - Select Vote for Designs", "Tap");
				RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
				OnlineEventsListsManager.screenNumber = 2;
				GameMethods.loadAdditive("Loading", string.Empty);
			} else if (RALVENIXGameConstants.coinBalance >= RALVENIXGameConstants.votingUnlock) {
				MainMenuScript.MainMenuScreenNum = 3;
				GAHelper.LogEvent("Select - VFD Locked", "Tap");
				GameMethods.loadAdditive("PopUp", "unlockVote");
			} else {
				MainMenuScript.MainMenuScreenNum = 3;
				MainMenuScript.coinAmount = RALVENIXGameConstants.votingUnlock;
				GameMethods.unloadAdditive("PopUp");
				GameMethods.loadAdditive("PopUp", "notEnoughCoin");
			}
		} else {
			EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
			GAHelper.LogEvent("Select - VFD", "Property", "No Internet Connection Pop", 1);
		}
	}

	public void openProfile() {
		removeProfileTutorial();
		RALVENIXGameConstants.openProfile = true;
		if (GameDatas.instance.onlineContest) {
			GAHelper.LogFireBaseEvent("open_profile", "source", "se_end_screen");
		} else {
			GAHelper.LogFireBaseEvent("open_profile", "source", "sd_end_screen");
		}
		GameMethods.loadAdditive("Loading", string.Empty);
	}
	#endregion

	#region BuyThisOutfit
	public void ToggleBuyButton() {
	}

	/// <summary>
	/// Hands the outfit shown in the viewer to the purchase scene as a one-element array.
	/// </summary>
	public void buyOpponentAssets() {
		GameDatas.instance.purchasableItems = new List<Table>[1];
		GameDatas.instance.purchasableItems[0] = bestOutFits[currentBest];
		RALVENIXGameConstants.BotLookAccessed = "sd_end";
		GameMethods.loadAdditive("AssetPurchase", string.Empty);
	}
	#endregion

	#region Google

	/// <summary>
	/// The cached avatar file is named after the part of the avatar URL after the last '/'. Both
	/// avatar images are set only when that file loads.
	/// </summary>
	public void showPlayerImage() {
		string googlePlayerImageName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
		if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + googlePlayerImageName) != null) {
			Sprite spt = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + googlePlayerImageName);
			googlePlayerImage.sprite = spt;
			googlePlayerTutorial.sprite = spt;
		}
	}
	#endregion

	#region Rewards
	public void openBonus() {
		GameMethods.loadAdditive("Rewards", string.Empty);
	}

	#endregion

	#region AppRater
	/// <summary>
	/// Adds to the counter for install days 1, 2 and 3; other days change nothing. On each of those
	/// days the popup opens once, on the third results screen or later, unless the player has
	/// rated, while RateUsPopupCount is 3 or less. On day 2, the third visit brings the count to 3
	/// and opens it.
	/// </summary>
	public void showAppRator() {
		switch ((int) DateMaster.instance.returnDays()) {
		case 1:
			RALVENIXGameConstants.RateUs_CountDay_1++;

			break;
		case 2:
			RALVENIXGameConstants.RateUs_CountDay_2++;

			break;
		case 3:
			RALVENIXGameConstants.RateUs_CountDay_3++;

			break;
		}

		if (RALVENIXGameConstants.RateUsPopupCount <= 3) {
			switch ((int) DateMaster.instance.returnDays()) {
			case 1:
				if ((RALVENIXGameConstants.RateUs_CountDay_1 >= 3) && (!RALVENIXGameConstants.RateUs_PopupShownDay_1) && (!RALVENIXGameConstants.RateUsDone)) {
					coinAnim.SetActive(false);
					appRater.SetActive(true);
					showingApprater = true;
					RALVENIXGameConstants.RateUs_PopupShownDay_1 = true;
					RALVENIXGameConstants.RateUsPopupCount++;

				}
				break;
			case 2:
				if ((RALVENIXGameConstants.RateUs_CountDay_2 >= 3) && (!RALVENIXGameConstants.RateUs_PopupShownDay_2) && (!RALVENIXGameConstants.RateUsDone)) {
					coinAnim.SetActive(false);
					appRater.SetActive(true);
					showingApprater = true;
					RALVENIXGameConstants.RateUs_PopupShownDay_2 = true;
					RALVENIXGameConstants.RateUsPopupCount++;

				}
				break;
			case 3:
			
				if ((RALVENIXGameConstants.RateUs_CountDay_3 >= 3) && (!RALVENIXGameConstants.RateUs_PopupShownDay_3) && (!RALVENIXGameConstants.RateUsDone)) {
					coinAnim.SetActive(false);
					appRater.SetActive(true);
					showingApprater = true;
					RALVENIXGameConstants.RateUs_PopupShownDay_3 = true;
					RALVENIXGameConstants.RateUsPopupCount++;
				}
				break;
			}
		}
	}
	#endregion

	#region Reward Button Controll
	public void handleRewardButtonDisplay() {
	}

	/// <summary>
	/// Shows the available button for the current mode when any reward, including one earned by
	/// video, is ready, and hides both unavailable buttons. With no network it shows the available
	/// state whatever the reward status is.
	/// </summary>
	public void handleRewardButton() {
		if (RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo) {
			if (GameDatas.instance.onlineContest) {
				reward_Available_online.SetActive(true);
			} else {
				reward_Available.SetActive(true);
			}
			reward_Unavailable.SetActive(false);
			reward_Unavailable_offline.SetActive(false);
		} else {
			if (GameDatas.instance.onlineContest) {
				reward_Available_online.SetActive(false);
			} else {
				reward_Available.SetActive(false);
			}
			reward_Unavailable.SetActive(true);
			reward_Unavailable_offline.SetActive(true);
		}
		if (!EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK")) {
			if (GameDatas.instance.onlineContest) {
				reward_Available_online.SetActive(true);
			} else {
				reward_Available.SetActive(true);
			}
			reward_Unavailable.SetActive(false);
			reward_Unavailable_offline.SetActive(false);
		}
	}

	public void handleRewardCollected() {
	}
	#endregion
}
