/*
 * Routes the device back button to whichever overlay or screen is on top. A single persistent
 * instance polls for the key each frame and calls backButtonPressed. That method walks a long
 * priority chain of GameObject.Find and scene checks, and only the first match acts. The match
 * closes a popup, unloads an additive scene or returns to the main menu or intro. Several branches
 * change scene and then start a coroutine on this surviving object, which waits for
 * MainMenuScript.instance and opens a given main-menu section.
 */
using System.Collections;
using PelderixScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the device back button.
/// </summary>
public class BackButtonScript : MonoBehaviour
{
    /// <summary>
    /// Holds the first instance that woke. Other scripts reach the handler through it.
    /// </summary>
    public static BackButtonScript instance = null;

    /// <summary>
    /// Init this instance.
    /// </summary>
    void Awake()
    {
        // Only the first instance is kept. Any later copy, for example one in a scene that is
        // loaded again, destroys its own GameObject so one handler answers each press.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Don destroy on load.
    /// </summary>
    void Start()
    {
        // Keeps this object alive across scene loads. That lets coroutines started here keep
        // running after changeScene swaps the scene.
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Updates this instance.
    /// </summary>
    void Update()
    {
        // Unity reports the Android back button as KeyCode.Escape, so this one check covers both
        // the back button and the keyboard key.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            backButtonPressed();
        }
    }

    /// <summary>
    /// Backs the button pressed function call
    /// </summary>
    public void backButtonPressed()
    {
        // Checks run from the most specific overlay down to whole screens, and the first match
        // wins. Reordering branches changes which layer a press closes. GameObject.Find sees only
        // active objects, so a panel hidden by SetActive(false) drops out of the chain on the next
        // press.
        try
        {
            // While the consent popup is present, the press is consumed and nothing else runs.
            if (GameObject.Find("consentPopup") != null)
            {
            }
            else if (GameObject.Find("CloudLoadAcknowledgement") != null)
            {
                MainMenuScript.instance.LoadMainMenu();
            }
            else if (GameObject.Find("CloudLoadConfirmation") != null)
            {
                MainMenuScript.instance.cloudSaveAlerts.cloudLoadConfirmationPopup.SetActive(false);
            }
            else if (GameObject.Find("CloudWarning") != null)
            {

            }
            else if (GameObject.Find("downloadTimeout") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (SceneManager.GetSceneByName("OpponentSearch").isLoaded)
            {
                // Leaving opponent search from the end screen also drops the score scene. It then
                // sets flags for the main menu: an offline result panel reopens the style diary,
                // and anything else reopens style events.
                SceneManager.UnloadSceneAsync("OpponentSearch");
                if(PromotionsManager.isEndScreen)
                {
                    
                    SceneManager.UnloadSceneAsync("ScoreScene");
                       
                    if (GameObject.Find("ResultPanel") != null && !GameDatas.instance.onlineContest)
                    {
                        MainMenuScript.doOpenStyleDiary = true;
                        MainMenuScript.doOpenStyleEvent = false;
                    }
                    else
                    {
                        MainMenuScript.doOpenStyleEvent = true;
                        G2WGameConstants.clickedOnStyleEvent = false;
                    }
                    GameMethods.changeScene("MainMenu", "Intro", "Scene");
                }
            }
            else if (GameObject.Find("RewardScreenPanel") != null || GameObject.Find("CoinsWonPanel") != null)
            {
                RewardInterface.instance.Goback();
            }
            else if (GameObject.Find("needNetwork") != null)
            {
                GameMethods.unloadAdditive("PopUp");
            }
            else if (GameObject.Find("EnoughCoinAlert") != null)
            {
                AssetPurchase.instance.enoughCoinPopup.SetActive(false);
            }
			else if (GameObject.Find("CompareExit") != null)
			{
				CompareScreen.instance.onClickNo ();
			}
            else if (GameObject.Find("PurchaseBotLook") != null)
            {
                GameMethods.unloadAdditive("AssetPurchase");
            }
            else if (SceneManager.GetSceneByName("MoreDesigns").isLoaded)
            {
                SceneManager.UnloadSceneAsync("MoreDesigns");

            }
            else if (FindObjectOfType<NiobiumStudios.DailyRewardsInterface>() != null && G2WGameConstants.ShowingDailyRewardsFromFreeGift)
            {
                G2WGameConstants.ShowingDailyRewardsFromFreeGift = false;
                FindObjectOfType<NiobiumStudios.DailyRewardsInterface>().canvas.gameObject.SetActive(false);

            }
            else if (GameObject.Find("UpSell") != null || GameObject.Find("IAP") != null || GameObject.Find("AlsoPlay") != null || GameObject.Find("MultipleUpsellOffers") != null)
            {
                GameMethods.unloadAdditive("PromotionPopUp");
				G2WGameConstants.isFloating = false;
            }

            else if (GameObject.Find("PurchasePanel") != null)
			{
				GameMethods.unloadAdditive("Store");
				// After the store closes during play, a pending time-up loss is shown. A purchase
				// that was interrupting the end screen therefore does not skip it.
				if (InGameScript.instance != null && G2WGameConstants.showTimeUpLoseScreen) {
					TimeKeeper.instance.ShowEndScreen ();
				}
			}
			else
			{
				// None of the overlay checks above matched, so this chain handles ordinary popups,
				// tutorials and screen-level navigation in the same first-match order.
				if (SceneManager.GetActiveScene().name == "CompareScreen")
				{
                    CompareScreen.instance.onBackClick();
				}
				else if (GameObject.Find("ProfileTutorial") != null)
				{
					ScoreHandlerScript.instance.removeProfileTutorial();
				}
				else if (GameObject.Find("PurchasePanel") != null)
				{
					GameMethods.unloadAdditive("Store");
				}
				else if (GameObject.Find("ProfileSharePanel") != null)
				{
					ProfilePage.instance.closeSharePanel();
				}
				else if (GameObject.Find("ProfilePanel") != null)
				{
					MainMenuScript.instance.processTheXml();
					GameMethods.unloadAdditive("Profile");
				}
				else if (GameObject.Find("VoteAlertPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("SignInPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("NoContestPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("NoImageToVotePanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("gracePlayPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("voteBackAlertPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("VotingTutorialPanel") != null)
				{
					VotingDetail.instance.removeTutorial();
				}
				else if (GameObject.Find("NoImageToWinPanel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("unlockStyleDiary") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("unlockStyleEvent") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("unlockVote") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("unlockWinner") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("notEnoughCoin") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("feedBack") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
                else if (GameObject.Find("levelBonus") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("NotEnoughSpace") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("newContentAlert") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("showCaseBrand") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("HijabAlertJewel") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("HijabAlertHair") != null)
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (SceneManager.GetActiveScene().name == "PopUp")
				{
					GameMethods.unloadAdditive("PopUp");
				}
				else if (GameObject.Find("Loading") != null)
				{
					GameMethods.unloadAdditive("Loading");
				}
				else if (SceneManager.GetActiveScene().name == "Winner")
				{
					// The Winner scene is unloaded before the menu reload. The flags stop the menu
					// from triggering an event and mark that the user came from winners.
					SceneManager.UnloadScene("Winner");
					G2WGameConstants.DontTriggerEvent = true;
					G2WGameConstants.clickedOnWinners = true;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (SceneManager.GetActiveScene().name == "Voting")
				{
					SceneManager.UnloadScene("Voting");
					G2WGameConstants.DontTriggerEvent = true;
					G2WGameConstants.clickedOnVoteOtherEvent = false;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
					// The coroutine runs on this persistent object. It can therefore wait through
					// the scene change and then open the vote section once the main menu exists.
					StartCoroutine(enumClickOnVote());
				}
				else if (GameObject.Find("Vote_Winners") != null)
				{
					MainMenuScript.MainMenuScreenNum = 1;
					G2WGameConstants.clickedOnVoteOtherEvent = false;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (GameObject.Find("Winner") != null)
				{
					G2WGameConstants.showVoteWinPanel = false;
					GameMethods.unloadAdditive("Winner");
				}
				else if (GameObject.Find("TutorialPanel") != null || GameObject.Find("ReadyForMorePanel") != null)
				{
					GameMethods.unloadAdditive("Tutorial");
					MainMenuScript.instance.mainMenuPanel.SetActive(true);
					G2WGameConstants.tutorialVisible = false;
				}
				else if (GameObject.Find("SettingsPanel") != null)
				{
					GameMethods.unloadAdditive("Settings");
				}
				else if (GameObject.Find("FirstTimePopUp") != null)
				{
					GameObject.Find("FirstTimePopUp").SetActive(false);
				}
				else if (GameObject.Find("TutorialPanel_offline") != null)
				{
					GameObject.Find("TutorialPanel_offline").SetActive(false);
				}
				else if (GameObject.Find("OopsPanel") != null)
				{
					GameObject.Find("OopsPanel").SetActive(false);
				}
				else if (GameObject.Find("StyleEvents") != null)
				{
					MainMenuScript.MainMenuScreenNum = 1;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (GameObject.Find("StyleDiary") != null)
				{
					MainMenuScript.MainMenuScreenNum = 1;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (GameObject.Find("UpdateAlertPopUp") != null)
				{
					GameObject.Find("UpdateAlertPopUp").SetActive(false);
				}
                else if (GameObject.Find("PermissionPoup") != null)
                {
                }
				else if (GameObject.Find("MainMenu") != null)
				{
					// Backing out of the main menu returns to Intro and hides the banner ad.
					GameMethods.changeScene("Intro", string.Empty, "Scene");
					RALVENIXAdHelper.ToggleBanner(false);
				}
				else if (GameObject.Find("TimeNoCoinPopup"))
				{
					// This branch and the ones below (timer, leave, share, lock, preview and tip
					// panels) assume InGameScript.instance exists.
					InGameScript.instance.PurchaseCoinPopup.SetActive(false);
				}
				else if (GameObject.Find("TimerRestyleAlert"))
				{
					InGameScript.instance.timeRestylePanel.SetActive(false);
				}
				else if (GameObject.Find("LeaveGamePopup"))
				{
					TimeKeeper.instance.leavePopup.SetActive(false);
					// Closing the leave popup resets leaveState to None, so a later press does not
					// act on the earlier GoBack request.
					TimeKeeper.instance.leaveState = EventLeavingState.None;
				}
				else if (GameObject.Find("Permission_Write_Poup"))
				{
					InGameScript.instance.onPermissionPopupClosed();
				}
				else if (GameObject.Find("SharePanel"))
				{
					InGameScript.instance.hideSharePanel();
				}
				else if (GameObject.Find("PerfectSnapPanel"))
				{
					InGameScript.instance.onClickPerfectSnapBtn();
				}
				else if (GameObject.Find("LockedPanel"))
				{
					GameObject.Find("LockedPanel").SetActive(false);
					InGameScript.instance.hideLockScreen();
				}
				else if (GameObject.Find("LockedPanelShoes"))
				{
					GameObject.Find("LockedPanelShoes").SetActive(false);
					InGameScript.instance.hideLockScreen();
				}
				else if (GameObject.Find("otherCategoryaPanel"))
				{
					GameObject.Find("otherCategoryaPanel").SetActive(false);
				}
				else if (GameObject.Find("LowerPanel"))
				{
					InGameScript.instance.hidePreviewPanel();
				}
				else if (GameObject.Find("FinishStylingPanel"))
				{
					InGameScript.instance.hidePreviewPanel();
				}
				else if (GameObject.Find("TipPanel"))
				{
					GameObject.Find("TipPanel").SetActive(false);
					InGameScript.instance.tipBachPatch.SetActive(false);
					InGameScript.instance.handleLOGO();
				}
				else if (SceneManager.GetActiveScene().name == "Store")
				{
					GameMethods.unloadAdditive("Store");
				}
				else if (GameObject.Find("Ingame_UIPanel") != null && !GameDatas.instance.onlineContest)
				{
					// The locked item is reset before Ingame is unloaded, because removelockedItem
					// reads InGameScript.instance and needs it to still exist. In offline play the
					// user leaves straight to the style diary.
					removelockedItem();
					SceneManager.UnloadScene("Ingame");
					MainMenuScript.fromIngame = true;
					MainMenuScript.doOpenStyleDiary = true;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (GameObject.Find("Ingame_UIPanel") != null && GameDatas.instance.onlineContest)
				{
					// In an online contest the user is not taken out directly. The leave popup is
					// shown, and GoBack is recorded as the pending action.
					TimeKeeper.instance.leavePopup.SetActive(true);
					TimeKeeper.instance.leaveState = EventLeavingState.GoBack;
				}
				else if (GameObject.Find("SignInAlert") != null)
				{
					googleCloudAlert.instance.CloseAlert();
				}
				else if (GameObject.Find("AppRateBox") != null)
				{
					ScoreHandlerScript.instance.hideAppRater();
				}
				else if (GameObject.Find("BestScorePanel") != null)
				{
					ScoreHandlerScript.instance.hideBestScorePanel();
				}
				else if (GameObject.Find("ResultPanel") != null && !GameDatas.instance.onlineContest)
				{
					// Offline results return to the style diary, while online results in the next
					// branch return to style events.
					SceneManager.UnloadSceneAsync("ScoreScene");
					MainMenuScript.doOpenStyleDiary = true;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
				else if (GameObject.Find("ResultPanel") != null && GameDatas.instance.onlineContest)
				{
					SceneManager.UnloadSceneAsync("ScoreScene");
					MainMenuScript.doOpenStyleEvent = true;
					G2WGameConstants.clickedOnStyleEvent = false;
					GameMethods.changeScene("MainMenu", "Intro", "Scene");
				}
			}
		}
		catch {}
	}

	public void showStyleEvents ()
	{
		// The PopUp scene is closed first, then the main menu is loaded. The coroutine then opens
		// online events once MainMenuScript.instance is set.
		GameMethods.unloadAdditive ("PopUp");
		MainMenuScript.doOpenStyleEvent = false;
		GameMethods.changeScene("MainMenu", "Intro", "Scene");
		StartCoroutine (enumClickOnlineContest ());
	}
			
	public void removelockedItem ()
	{
		// Only acts when the grey preview button is showing and a locked item is applied. It then
		// calls setValues for the current category with -1 and "none".
		if (InGameScript.instance.PreviewButtonGrey.gameObject.activeSelf && InGameScript.instance.lockedItemApplied) {
			InGameScript.instance.myEvent.setValues (InGameScript.instance.currentCategory, -1, "none");
		}
	}

	public IEnumerator enumClickOnlineContest ()
	{
		// The screen number is set before loading so the menu knows the intended section. A
		// Loading overlay covers the wait, which polls once per frame with no time limit until
		// MainMenuScript.instance is non-null. The overlay is then removed and the online events
		// section is opened.
		MainMenuScript.MainMenuScreenNum = 2;
		GameMethods.loadAdditive ("Loading", string.Empty);
		while (true) {
			if (MainMenuScript.instance != null) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		GameMethods.unloadAdditive ("Loading");
		MainMenuScript.instance.onClickOnlineEvents ();
		yield break;
	}

	public IEnumerator enumClickOnWinner ()
	{
		// Same wait pattern as enumClickOnlineContest, using screen number 4 and ending with
		// onClickWin.
		MainMenuScript.MainMenuScreenNum = 4;
		GameMethods.loadAdditive ("Loading", string.Empty);
		while (true) {
			if (MainMenuScript.instance != null) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		GameMethods.unloadAdditive ("Loading");
		MainMenuScript.instance.onClickWin ();
		yield break;
	}

	public IEnumerator enumClickOnVote ()
	{
		// Same wait pattern, using screen number 3 and ending with onClickVote. The Voting branch
		// of backButtonPressed starts this one.
		MainMenuScript.MainMenuScreenNum = 3;
		GameMethods.loadAdditive ("Loading", string.Empty);
		while (true) {
			if (MainMenuScript.instance != null) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		GameMethods.unloadAdditive ("Loading");
		MainMenuScript.instance.onClickVote ();
		yield break;
	}

	public IEnumerator enumClickStyleDiary ()
	{
		// Same wait pattern, using screen number 1 and ending with onClickStyleDiary.
		MainMenuScript.MainMenuScreenNum = 1;
		GameMethods.loadAdditive ("Loading", string.Empty);
		while (true) {
			if (MainMenuScript.instance != null) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		GameMethods.unloadAdditive ("Loading");
		MainMenuScript.instance.onClickStyleDiary ();
		yield break;
	}

	/// <summary>
	/// Handles the name of the previous screen.
	/// </summary>
	/// <returns>string.</returns>
	public string handlePreviousScreen()
	{
		// Returns "Intro" only when the previous scene is exactly "MainMenu". Any other value,
		// including null, gives an empty string.
		if (G2WGameConstants.PreviousScene == "MainMenu")
		{
			return "Intro";
		}

		return string.Empty;
	}
}
