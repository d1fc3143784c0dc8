/*
 * Drives the game's main menu scene: it decides which mode buttons are shown as locked or
 * unlocked, where they sit, and where a tap on each one leads. Awake first loads the event lists
 * bundled with the game. It then applies free unlocks and any navigation request left in static
 * flags by another scene, and shows popups for promotions, location permission and consent. Mode
 * taps go through the same gate: no network, not yet bought, too few coins, or open. An open mode
 * then picks an event list into GameDatas and loads a scene. Other XML event lists are rebuilt on
 * demand from text files in persistent storage, and their node count is kept in xmlNodeCount.
 */
using Prime31;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	public ModeSceneImageHandler modeSceneImageHandler;

	/// <summary>
	/// Pending navigation requests read once in Awake; each branch there clears all of them so they
	/// do not fire again on the next visit.
	/// </summary>
	public static bool doOpenStyleDiary;

	public static bool doOpenStyleEvent;

	public static bool doOpenVoting;

	public static bool doOpenWinner;

	/// <summary>
	/// Set by a caller before onClickStyleDiary to skip its analytics for one entry; the method
	/// resets it.
	/// </summary>
	public static bool fromIngame;

	public GameObject IAPUpsellYOYO;

	public GameObject offlinePlayPanel;

	public GameObject mainMenuPanel;

	public GameObject permissionPopup;

	public GameObject offlinePlayTutorialPanel;

	public GameObject firstTimePopUp;

	public GameObject contentHolderStyleDiary;

	public GameObject eventButtonPrefab;

	public GameObject styleButtonPrefab;

	public GameObject voteButtonPrefab;

	public GameObject winnerButtonPrefab;

	public GameObject leftArrowSD;

	public GameObject rightArrowSD;

	public GameObject updatePanel;

	public GameObject oopsPanel;

	/// <summary>
	/// Shared handle used by other code and by showVotingScene and ShowWonEventList; Awake sets it
	/// only while it is null.
	/// </summary>
	public static MainMenuScript instance;

	public Text totalCoinMainMenu;

	public Text totalCoinsEvents;

	public Text headTxt;

	/// <summary>
	/// Screen chosen before the Loading scene runs: 3 for voting and 4 for winners, set together
	/// with OnlineEventsListsManager.screenNumber 2 and 3.
	/// </summary>
	public static int MainMenuScreenNum = 1;

	public TextAsset offlineEventXML;

	public TextAsset onlineEventXML;

	public int totalReward;

	public int currentStyleDiaryPage;

	public GameObject btnOffline;

	public GameObject btnOnline;

	public GameObject btnVote;

	public GameObject btnWinner;

	public GameObject offlineLockpatch;

	public GameObject offlineUnlockpatch;

	public GameObject onlineLockpatch;

	public GameObject onlineUnlockpatch;

	public GameObject voteLockPatch;

	public GameObject voteUnlockPatch;

	public GameObject winLockPatch;

	public GameObject winUnlockPatch;

	/// <summary>
	/// Count of event elements from the last makeResultXml or makeOnlineXml call; the list screens
	/// test it for zero before showing anything.
	/// </summary>
	public int xmlNodeCount;

	public bool HasAskedForPermission;

	/// <summary>
	/// Price of the mode the player last tried to open, stored before the unlock and
	/// not-enough-coin popups load.
	/// </summary>
	public static int coinAmount;

	/// <summary>
	/// Records which mode led to the not-enough-coin popup: onClickStyleDiary sets
	/// styleDiaryClicked, onClickOnlineEvents sets styleEventClicked, and vote and winner taps
	/// clear styleEventClicked.
	/// </summary>
	public static bool styleDiaryClicked;

	public static bool styleEventClicked;

	/// <summary>
	/// Header text from handleHeaderText; getWinners asks the server for wins only while it is
	/// still empty.
	/// </summary>
	public string myText = string.Empty;

	public Image playServicesButton;

	public Sprite androidPlayServicesSprite;

	public Sprite androidPlayServicesSpriteSettings;

	public Sprite iosGameCenterSprite;

	public RawImage upsellYOYORawImage;

	public Image googlePlayerImage;

	public Image googlePlayerDiaryImage;

	public PrivacyPolicyScript privacyPolicy;

	public CloudSaveAlerts cloudSaveAlerts;

	private float tempPosition;

	private Vector2 newOffsetMin;

	private Vector2 newOffsetMax;

	private string locationPermission = "android.permission.ACCESS_COARSE_LOCATION";

	/// <summary>
	/// Vote buttons in grid order; ModifyVoteEventList walks the first ScrollerClass.itemCount
	/// entries of it, so the two must stay in step.
	/// </summary>
	public List<GameObject> eventsList = new List<GameObject>();

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		// Must run before processTheXml, which copies one of the two lists parsed here into
		// GameDatas.instance.xmls.
		convertTexttoXML();
		// The mode listed first in MainmenuPosition gets position 1; both numbers are sent as
		// position_no in the select_content analytics events.
		if (G2WGameConstants.MainmenuPosition[0] == "multiplayer")
		{
			G2WGameConstants.MultiPlayerPos = 1;
			G2WGameConstants.SinglePlayerPos = 2;
		}
		else
		{
			G2WGameConstants.MultiPlayerPos = 2;
			G2WGameConstants.SinglePlayerPos = 1;
		}
		showPlayerImage();
		if (G2WGameConstants.GracePlay <= 0)
		{
			G2WGameConstants.GracePlay = 3;
		}
		// On the first launch only, the coin balance starts at IngameCoin.
		if (UserPrefs.isFirstRun())
		{
			UserPrefs.setFirstRunFalse();
			G2WGameConstants.coinBalance = G2WGameConstants.IngameCoin;
			checkForTutorial();
		}
		totalCoinsEvents.text = (totalCoinMainMenu.text = G2WGameConstants.coinBalance.ToString());
		// An unlock price of 0 makes a mode free. Winners follow multiplayer when
		// WinnerUnlockViaMultiplayer is 1, and otherwise become free only when winnerUnlock is
		// also 0.
		if (G2WGameConstants.multiplayerUnlock == 0)
		{
			G2WGameConstants.multiPlayer_Unlocked = 1;
			if (G2WGameConstants.WinnerUnlockViaMultiplayer == 1)
			{
				G2WGameConstants.winnerUnlocked = true;
			}
		}
		if (G2WGameConstants.SinglePlayeUnlock == 0)
		{
			G2WGameConstants.singlePlayer_Unlocked = 1;
		}
		if (G2WGameConstants.votingUnlock == 0)
		{
			G2WGameConstants.votingUnlocked = true;
		}
		if (G2WGameConstants.winnerUnlock == 0 && G2WGameConstants.WinnerUnlockViaMultiplayer == 0)
		{
			G2WGameConstants.winnerUnlocked = true;
		}
		if (G2WGameConstants.isShowingLocationPermission)
		{
			AskLocationPermission();
			G2WGameConstants.isShowingLocationPermission = false;
		}
		checkModePosition();
		checkForUnlock();
		// Auto-shows the upsell popup at most once, because showUpsellPopUp is set to true inside.
		// The `!` on the privacy popup GameObject uses Unity's object-to-bool test, so that half
		// is true when the object is missing or destroyed. The popup also needs a session after
		// the first, an offer flag of 1, a running offer and a cached upsell.
		if (!PromotionsManager.showUpsellPopUp && (!permissionPopup.activeSelf || !privacyPolicy.ralvenixPrivacyPopup) && G2WGameConstants.sessionCount > 1 && PromotionsManager.FirebaseShowUpsellYOYO == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded)
		{
			PromotionsManager.showUpsellPopUp = true;
			GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "auto", sendTrigger: false);
			PromotionsManager.isUpsellPopup = true;
			GameMethods.loadAdditive("PromotionPopUp", string.Empty);
		}
		if (G2WGameConstants.clickedOnVoteOtherEvent)
		{
			MainMenuScreenNum = 3;
			OnlineEventsListsManager.screenNumber = 2;
			// Every flag in the chain is set to false, so a pending request is honoured once; the
			// voting and winners branches load Loading directly, while the two mode branches go
			// through their click handlers and gates.
			doOpenWinner = (doOpenVoting = (doOpenStyleEvent = (doOpenStyleDiary = (G2WGameConstants.clickedOnStyleEvent = (G2WGameConstants.clickedOnStyleDiary = (G2WGameConstants.clickedOnVoteOtherEvent = (G2WGameConstants.clickedOnWinners = false)))))));
			G2WGameConstants.showVoteWinPanel = false;
			GameMethods.loadAdditive("Loading", string.Empty);
		}
		else if (G2WGameConstants.clickedOnWinners)
		{
			MainMenuScreenNum = 4;
			OnlineEventsListsManager.screenNumber = 3;
			G2WGameConstants.showVoteWinPanel = false;
			GameMethods.loadAdditive("Loading", string.Empty);
			doOpenWinner = (doOpenVoting = (doOpenStyleEvent = (doOpenStyleDiary = (G2WGameConstants.clickedOnStyleEvent = (G2WGameConstants.clickedOnStyleDiary = (G2WGameConstants.clickedOnVoteOtherEvent = (G2WGameConstants.clickedOnWinners = false)))))));
		}
		else if (G2WGameConstants.clickedOnStyleEvent || doOpenStyleEvent)
		{
			G2WGameConstants.showVoteWinPanel = false;
			doOpenWinner = (doOpenVoting = (doOpenStyleEvent = (doOpenStyleDiary = (G2WGameConstants.clickedOnStyleEvent = (G2WGameConstants.clickedOnStyleDiary = (G2WGameConstants.clickedOnVoteOtherEvent = (G2WGameConstants.clickedOnWinners = false)))))));
			onClickOnlineEvents();
		}
		else if (G2WGameConstants.clickedOnStyleDiary || doOpenStyleDiary)
		{
			doOpenWinner = (doOpenVoting = (doOpenStyleEvent = (doOpenStyleDiary = (G2WGameConstants.clickedOnStyleEvent = (G2WGameConstants.clickedOnStyleDiary = (G2WGameConstants.clickedOnVoteOtherEvent = (G2WGameConstants.clickedOnWinners = false)))))));
			G2WGameConstants.clickedOnStyleDiary = false;
			onClickStyleDiary();
		}
		else if (!permissionPopup.activeSelf)
		{
			checkAssetAvailable();
		}
		ChangePlayServicesImage();
		// Offers the multiplayer unlock every PopupSessionCount + 1 sessions. For example, with
		// PopupSessionCount 2 it fires on sessions 3, 6 and 9, and only if multiplayer is still
		// locked but affordable.
		if (G2WGameConstants.sessionCount % (G2WGameConstants.PopupSessionCount + 1) == 0 && G2WGameConstants.showUnlockPopup == 1 && G2WGameConstants.multiPlayer_Unlocked != 1 && G2WGameConstants.coinBalance >= G2WGameConstants.multiplayerUnlock)
		{
			GameMethods.loadAdditive("PopUp", "fireabasePromotion");
		}
		handleUpsellPopup();
		if (G2WGameConstants.showNoContestAlertForUpdate)
		{
			G2WGameConstants.showNoContestAlertForUpdate = false;
			GameMethods.loadAdditive("PopUp", "needNetwork");
		}
		// Lets a paused download queue run again once the menu is up, when the helper exists.
		if (AssetDownloadHelper.instance != null)
		{
			AssetDownloadHelper.instance.PauseQueue(false);
		}
	}

	public void checkModePosition()
	{
		// Whichever mode is first is marked unlocked here. It also moves to sibling index 0 and
		// the y = 82 slot, while the other mode takes y = -251. Both buttons take the x of
		// btnOnline, so they stay in one column.
		if (G2WGameConstants.MainmenuPosition[0] == "multiplayer")
		{
			G2WGameConstants.multiPlayer_Unlocked = 1;
			btnOnline.transform.SetSiblingIndex(0);
			btnOffline.transform.SetSiblingIndex(1);
			btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 82f);
			btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, -251f);
			modeSceneImageHandler.FlipImage(isChanged: true);
		}
		else
		{
			G2WGameConstants.singlePlayer_Unlocked = 1;
			btnOnline.transform.SetSiblingIndex(1);
			btnOffline.transform.SetSiblingIndex(0);
			btnOnline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, -251f);
			btnOffline.GetComponent<RectTransform>().anchoredPosition = new Vector2(btnOnline.GetComponent<RectTransform>().localPosition.x, 82f);
			modeSceneImageHandler.FlipImage(isChanged: false);
		}
	}

	public void handleUpsellPopup()
	{
		// With no network the floating upsell button is hidden at once, without a prompt.
		if (!EventButtonUtility.NetworkAvailable(showPrompt: false))
		{
			IAPUpsellYOYO.SetActive(false);
			return;
		}
		if (PromotionsManager.FirebaseShowUpsellYOYO == 1 && PromotionsManager.runningOffer > 0 && PromoCaching.upsellLoaded)
		{
			IAPUpsellYOYO.SetActive(true);
			string path = Application.persistentDataPath + "/upsellYoYoImg_1.upsell";
			try
			{
				if (File.Exists(path))
				{
					byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/upsellYoYoImg_1.upsell");
					// LoadImage replaces the 1x1 placeholder with the decoded image's size, and
					// SetNativeSize then sizes the RawImage to match. Any exception while reading
					// or decoding hides the button.
					Texture2D texture2D = new Texture2D(1, 1, TextureFormat.RGBA32, mipChain: false);
					texture2D.LoadImage(data);
					upsellYOYORawImage.texture = texture2D;
					upsellYOYORawImage.SetNativeSize();
					IAPUpsellYOYO.SetActive(true);
				}
				else
				{
					IAPUpsellYOYO.SetActive(false);
				}
			}
			catch
			{
				IAPUpsellYOYO.SetActive(false);
			}
		}
		else
		{
			IAPUpsellYOYO.SetActive(false);
		}
	}

	public void openUpsellPopup()
	{
		// The "float_button" source tells this path apart from the "auto" one in Awake; isFloating
		// marks the popup as opened from the button.
		GAHelper.LogFireBaseEvent("upsell_popup_shown", "source", "float_button", sendTrigger: false);
		PromotionsManager.isUpsellPopup = true;
		G2WGameConstants.isFloating = true;
		GameMethods.loadAdditive("PromotionPopUp", string.Empty);
	}

	private void Start()
	{
		// Start runs after Awake, so unlock states already changed there are shown again by
		// checkForUnlock. The update alert and the winners request wait while the permission popup
		// is open.
		OnlineAPIHelper.instance.getVoteWinnerListData();
		totalCoinsEvents.text = (totalCoinMainMenu.text = G2WGameConstants.coinBalance.ToString());
		SoundManager.Instance.GetComponent<AudioSource>().loop = true;
		SoundManager.PlaySound(GameSounds.title);
		checkForUnlock();
		if (!permissionPopup.activeSelf)
		{
			checkUpdateAlert();
			getWinners();
		}
		GAHelper.LogFireBaseEvent("screen", "chapter_select_screen", "tap", sendTrigger: false);
	}

	private void ChangePlayServicesImage()
	{
		playServicesButton.sprite = androidPlayServicesSprite;
	}

	public void checkForTutorial()
	{
	}

	public void getWinners()
	{
		if (myText == string.Empty)
		{
			OnlineAPIHelper.instance.getWins();
		}
	}

	public void showSetting()
	{
	}

	/// <summary>
	/// Opens the list only when WonEvents.txt holds at least one event element. A missing file
	/// makes makeResultXml throw before the check. A popup already open (the unlock promotion) is
	/// closed first, since the list's handlers unload "PopUp" by name.
	/// </summary>
	public void ShowWonEventList()
	{
		instance.makeResultXml("WonEvents.txt");
		if (GameDatas.instance.resultXML.Count > 0)
		{
			GameMethods.unloadAdditive("PopUp");
			GameMethods.loadAdditive("PopUp", "winnersList");
		}
	}

	public void showAchievements()
	{
		GAHelper.LogEvent("Achievements", "Tap");
		GooglePlus.AchievementDashboard();
	}

	public void checkForUnlock()
	{
		// Unlock-all clears the online, vote and winner locks but not the offline one, which
		// follows singlePlayer_Unlocked alone. Nothing here puts a lock back, so the patches only
		// move toward unlocked.
		if (G2WGameConstants.unlockAllMode)
		{
			onlineLockpatch.SetActive(false);
			voteLockPatch.SetActive(false);
			winLockPatch.SetActive(false);
			onlineUnlockpatch.SetActive(true);
			voteUnlockPatch.SetActive(true);
			winUnlockPatch.SetActive(true);
		}
		if (G2WGameConstants.multiPlayer_Unlocked == 1)
		{
			onlineLockpatch.SetActive(false);
			onlineUnlockpatch.SetActive(true);
		}
		if (G2WGameConstants.singlePlayer_Unlocked == 1)
		{
			offlineLockpatch.SetActive(false);
			offlineUnlockpatch.SetActive(true);
		}
		if (G2WGameConstants.votingUnlocked)
		{
			voteLockPatch.SetActive(false);
			voteUnlockPatch.SetActive(true);
		}
		if (G2WGameConstants.winnerUnlocked)
		{
			winLockPatch.SetActive(false);
			winUnlockPatch.SetActive(true);
		}
		// Only the events screen's coin label is refreshed here.
		totalCoinsEvents.text = G2WGameConstants.coinBalance.ToString();
	}

	public void onClickSettingBtn()
	{
		GAHelper.LogEvent("Open Settings", "Tap");
		GAHelper.LogFireBaseEvent("open_setting", "1", "1", sendTrigger: false);
		GameMethods.loadAdditive("Settings", string.Empty);
	}

	public void openProfile()
	{
		// Read by the Loading scene to open the profile; the event source depends on whether the
		// offline level select panel is showing.
		G2WGameConstants.openProfile = true;
		if (offlinePlayPanel.activeSelf)
		{
			GAHelper.LogFireBaseEvent("open_profile", "source", "sd_levelselect_screen", sendTrigger: false);
		}
		else
		{
			GAHelper.LogFireBaseEvent("open_profile", "source", "home_ screen", sendTrigger: false);
		}
		GameMethods.loadAdditive("Loading", string.Empty);
	}

	public void checkUpdateAlert()
	{
		// Shows the alert at most once while UpdateAlertShown stays set, and at most three times
		// in a row before an up-to-date check resets the count.
		if (!G2WGameConstants.UpdateAlertShown && G2WGameConstants.UpdateAlertCount < 3)
		{
			G2WGameConstants.UpdateAlertShown = true;
			float result = 2.8f;
			// Parsed with the invariant culture, so "2.9" gives 2.9 on any device locale. A
			// version such as "2.9.1" does not parse and is treated as 2.8.
			bool flag = float.TryParse(Application.version, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
			float num = 2.8f;
			if (flag)
			{
				num = result;
			}
			if (num < G2WGameConstants.latest_version)
			{
				G2WGameConstants.UpdateAlertCount++;
				updatePanel.SetActive(true);
				GAHelper.LogEvent("Update popup - Shown", "Tap");
			}
			else
			{
				G2WGameConstants.UpdateAlertCount = 0;
			}
		}
	}

	public void checkAssetAvailable()
	{
	}

	public void onUpdateButtonClick()
	{
		GAHelper.LogEvent("Update popup - Update", "Tap");
		if (EventButtonUtility.NetworkAvailable())
		{
			Application.OpenURL(G2WGameConstants.UpdateUrl);
		}
	}

	public void hideSettingsMenu()
	{
	}

	public void hideUpdateAlert()
	{
		GAHelper.LogEvent("Update popup - Close", "Tap");
	}

	public void hideVoteWinList()
	{
	}

	private void addButtonToOnlineContest()
	{
	}

	private void addButtonToStyleDiary()
	{
		// Lays the style diary buttons out in contentHolderStyleDiary; 100 and "styleDiary" are
		// passed straight to ScrollerClass.
		ScrollerClass.instance.alignButtons(contentHolderStyleDiary, eventButtonPrefab, 100, "styleDiary");
	}

	private void Update()
	{
	}

	public void onClickStyleDiary()
	{
		try
		{
			// The first-time chapter event is logged once, then the flag is set to 1 to keep it
			// from repeating.
			if (G2WGameConstants.ftue_chapter_name_sd != 1)
			{
				GAHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "style_diary", sendTrigger: false);
				G2WGameConstants.ftue_chapter_name_sd = 1;
			}
			Resources.UnloadUnusedAssets();
			checkForUnlock();
			// The tap goes to one of three outcomes. An unlocked mode picks the offline event list
			// and changes scene. A locked mode the player can afford opens the unlock popup.
			// Otherwise any open "PopUp" is unloaded first, so the not-enough-coin panel replaces
			// it. An exception in any branch ends the method without a message.
			if (G2WGameConstants.unlockAllMode || G2WGameConstants.singlePlayer_Unlocked == 1)
			{
				// onlineContest must be set before processTheXml, which reads it to choose the
				// list.
				GameDatas.instance.onlineContest = false;
				processTheXml();
				if (!fromIngame)
				{
					GAHelper.LogEvent("Select - SD", "Tap");
					GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.SinglePlayerPos, sendTrigger: true);
				}
				else
				{
					fromIngame = false;
				}
				GameMethods.changeScene("OfflineEventsLists", "MainMenu", "Scene");
			}
			else if (G2WGameConstants.coinBalance >= G2WGameConstants.SinglePlayeUnlock)
			{
				coinAmount = G2WGameConstants.SinglePlayeUnlock;
				GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.SinglePlayerPos, sendTrigger: true);
				GAHelper.LogEvent("Select - SD Locked", "Tap");
				GameMethods.loadAdditive("PopUp", "unlockStyleDiary");
			}
			else
			{
				GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.SinglePlayerPos, sendTrigger: true);
				coinAmount = G2WGameConstants.SinglePlayeUnlock;
				styleDiaryClicked = true;
				GameMethods.unloadAdditive("PopUp");
				GameMethods.loadAdditive("PopUp", "notEnoughCoin");
			}
		}
		catch
		{
		}
	}

	public void displayOopsPanel()
	{
		oopsPanel.SetActive(true);
	}

	public void hideOopsPanel()
	{
		oopsPanel.SetActive(false);
		addButtonToStyleDiary();
	}

	public void onClickVote()
	{
		Resources.UnloadUnusedAssets();
		// Voting always starts from page 1.
		G2WGameConstants.pageNum = 1;
		// Network is checked silently first; when it fails, the call in the else branch uses its
		// default arguments, unlike this silent check.
		if (EventButtonUtility.NetworkAvailable(showPrompt: false))
		{
			if (G2WGameConstants.unlockAllMode || G2WGameConstants.votingUnlocked)
			{
				MainMenuScreenNum = 3;
				OnlineEventsListsManager.screenNumber = 2;
				GameMethods.loadAdditive("Loading", string.Empty);
			}
			else if (G2WGameConstants.coinBalance >= G2WGameConstants.votingUnlock)
			{
				GAHelper.LogEvent("Select - VFD Locked", "Tap");
				GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "vote", sendTrigger: false);
				GameMethods.loadAdditive("PopUp", "unlockVote");
			}
			else
			{
				coinAmount = G2WGameConstants.votingUnlock;
				styleEventClicked = false;
				GameMethods.unloadAdditive("PopUp");
				GameMethods.loadAdditive("PopUp", "notEnoughCoin");
			}
		}
		else
		{
			EventButtonUtility.NetworkAvailable();
			GAHelper.LogEvent("Select - VFD", "Property", "No Internet Connection Pop", 1L);
			GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet", sendTrigger: false);
			GAHelper.LogFireBaseEvent("select_content", "item_id", "vote", sendTrigger: false);
		}
	}

	public void handleHeaderText(string val)
	{
		myText = val;
	}

	public void onClickWin()
	{
		Resources.UnloadUnusedAssets();
		if (EventButtonUtility.NetworkAvailable(showPrompt: false))
		{
			if (G2WGameConstants.unlockAllMode || G2WGameConstants.winnerUnlocked)
			{
				MainMenuScreenNum = 4;
				OnlineEventsListsManager.screenNumber = 3;
				GameMethods.loadAdditive("Loading", string.Empty);
			}
			else if (G2WGameConstants.coinBalance >= G2WGameConstants.winnerUnlock)
			{
				GAHelper.LogEvent("Select - SW Locked", "Tap");
				GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "winner", sendTrigger: false);
				GameMethods.loadAdditive("PopUp", "unlockWinner");
			}
			else
			{
				coinAmount = G2WGameConstants.winnerUnlock;
				styleEventClicked = false;
				GameMethods.unloadAdditive("PopUp");
				GameMethods.loadAdditive("PopUp", "notEnoughCoin");
			}
		}
		else
		{
			EventButtonUtility.NetworkAvailable();
			GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet", sendTrigger: false);
			GAHelper.LogFireBaseEvent("select_content", "item_id", "winner", sendTrigger: false);
			GAHelper.LogEvent("Select - SW", "Property", "No Internet Connection Pop", 1L);
		}
	}

	public void showVoteEventList()
	{
		// Replaces GameDatas.instance.xmls with the voting list. A missing file throws from the
		// StreamReader before the count is tested.
		makeOnlineXml("VotingDetails.txt");
		if (xmlNodeCount > 0)
		{
			addVoteEvents();
		}
		else
		{
			GameMethods.loadAdditive("PopUp", "NoContestPanel");
		}
	}

	public void showVotingScene()
	{
		// Goes through instance, so the count checked is the one on that shared object; it is the
		// same object when this menu is the one registered.
		instance.makeOnlineXml("VotingImgDetails.txt");
		if (xmlNodeCount > 0)
		{
			GameMethods.changeScene("Voting", "MainMenu", "Scene");
		}
		else
		{
			GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
		}
	}

	public void showLeaderBoard()
	{
		GameMethods.changeScene("Winner", "MainMenu", "Scene");
	}

	public void addVoteEvents()
	{
	}

	public void showPastEventList()
	{
		makeOnlineXml("WinnerDetails.txt");
		if (xmlNodeCount > 0)
		{
			addPastEvents();
		}
		else
		{
			GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
		}
	}

	public void addPastEvents()
	{
	}

	public void onClickOnlineEvents()
	{
		try
		{
			if (G2WGameConstants.ftue_chapter_name_se != 1)
			{
				GAHelper.LogFireBaseEvent("ftue_chapter_name", "chapter_name", "style_events", sendTrigger: false);
				G2WGameConstants.ftue_chapter_name_se = 1;
			}
			Resources.UnloadUnusedAssets();
			checkForUnlock();
			// Recommended and must-have lists are emptied before an online event list is chosen.
			GameDatas.instance.recommended = (GameDatas.instance.mustHave = new string[0]);
			if (EventButtonUtility.NetworkAvailable(showPrompt: false))
			{
				if (G2WGameConstants.unlockAllMode || G2WGameConstants.multiPlayer_Unlocked == 1)
				{
					GameDatas.instance.onlineContest = true;
					processTheXml();
					OnlineEventsListsManager.screenNumber = 1;
					// DontTriggerEvent suppresses the analytics for one entry and is cleared right
					// after.
					if (!G2WGameConstants.DontTriggerEvent)
					{
						GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", sendTrigger: false);
						GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", sendTrigger: false);
						GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.MultiPlayerPos, sendTrigger: true);
					}
					G2WGameConstants.DontTriggerEvent = false;
					GameMethods.loadAdditive("Loading", string.Empty);
				}
				else if (G2WGameConstants.coinBalance >= G2WGameConstants.multiplayerUnlock)
				{
					GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.MultiPlayerPos, sendTrigger: true);
					GAHelper.LogEvent("Select - SE Locked", "Tap");
					coinAmount = G2WGameConstants.multiplayerUnlock;
					GameMethods.loadAdditive("PopUp", "unlockStyleEvent");
				}
				else
				{
					GAHelper.LogFireBaseEvent("select_content", "content_type", "locked", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", sendTrigger: false);
					GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.MultiPlayerPos, sendTrigger: false);
					coinAmount = G2WGameConstants.multiplayerUnlock;
					styleEventClicked = true;
					GameMethods.unloadAdditive("PopUp");
					GameMethods.loadAdditive("PopUp", "notEnoughCoin");
				}
			}
			else
			{
				GAHelper.LogFireBaseEvent("select_content", "content_type", "no_internet", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "item_id", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("select_content", "position_no", G2WGameConstants.MultiPlayerPos, sendTrigger: true);
				EventButtonUtility.NetworkAvailable();
				GAHelper.LogEvent("Select - SE", "Property", "No Internet Connection Pop", 1L);
			}
		}
		catch
		{
		}
	}

	public void onbackPressed()
	{
		BackButtonScript.instance.backButtonPressed();
	}

	public void getToMainMenuFromOfflinePlay()
	{
		offlinePlayPanel.SetActive(false);
		mainMenuPanel.SetActive(true);
	}

	public void getToMainMenuFromOnlinePlay()
	{
		mainMenuPanel.SetActive(true);
	}

	public void removeOfflinePLayTutorial()
	{
		offlinePlayTutorialPanel.SetActive(false);
		offlinePlayPanel.SetActive(true);
	}

	public void changePageStyleDiary(bool toRight)
	{
	}

	public void processTheXml()
	{
		// Chooses between the two lists parsed in convertTexttoXML; the result is whatever list
		// GameDatas.xmls held last, until makeOnlineXml overwrites it.
		if (GameDatas.instance.onlineContest)
		{
			GameDatas.instance.xmls = GameDatas.instance.OnlineXML;
		}
		else
		{
			GameDatas.instance.xmls = GameDatas.instance.OfflineXML;
		}
	}

	public void convertTexttoXML()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(onlineEventXML.text);
		// Only elements named "event" are kept, at any depth in the document.
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("event");
		GameDatas.instance.OnlineXML = elementsByTagName;
		xmlDocument = new XmlDocument();
		xmlDocument.LoadXml(offlineEventXML.text);
		elementsByTagName = xmlDocument.GetElementsByTagName("event");
		GameDatas.instance.OfflineXML = elementsByTagName;
	}

	public void makeResultXml(string fileName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// The count is reset before reading, so if the file is missing or LoadXml throws, the
		// count is left at 0.
		xmlNodeCount = 0;
		TextReader textReader = new StreamReader(Application.persistentDataPath + "/" + fileName);
		string text;
		string text2 = string.Empty;
		// Lines are joined with no separator, so "<a>" and "<b/>" on two lines become "<a><b/>".
		// Text that spans lines loses its line breaks.
		while ((text = textReader.ReadLine()) != null)
		{
			text2 += text;
		}
		xmlDocument.LoadXml(text2);
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("event");
		// The result goes to resultXML. makeOnlineXml is the same except that it writes xmls.
		GameDatas.instance.resultXML = elementsByTagName;
		xmlNodeCount = elementsByTagName.Count;
		textReader.Close();
	}

	public void makeOnlineXml(string fileName)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlNodeCount = 0;
		TextReader textReader = new StreamReader(Application.persistentDataPath + "/" + fileName);
		string text;
		string text2 = string.Empty;
		while ((text = textReader.ReadLine()) != null)
		{
			text2 += text;
		}
		xmlDocument.LoadXml(text2);
		XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName("event");
		GameDatas.instance.xmls = elementsByTagName;
		xmlNodeCount = elementsByTagName.Count;
		textReader.Close();
	}

	public void openPrivacy()
	{
		// External links open only when the network check passes; the same pattern guards the
		// update, more-games and rate links.
		if (EventButtonUtility.NetworkAvailable())
		{
			Application.OpenURL(G2WGameConstants.PrivacyPolicyUrl);
		}
	}

	public void openStore()
	{
		G2WGameConstants.storeAccessed = "MainMenu";
		GameMethods.loadAdditive("Store", string.Empty);
	}

	public void openFeedBack()
	{
		GAHelper.LogEvent("Open Feedback", "Setting Screen");
		GameMethods.loadAdditive("PopUp", "feedBack");
	}

	public void AskLocationPermission()
	{
		G2WGameConstants.ShowLog("Inside AskLocationPermission");
		string[] permissions = new string[1]
		{
			"android.permission.ACCESS_COARSE_LOCATION"
		};
		// When the permission is not granted, never asked and needs no rationale, a first-time
		// player sees the privacy popup. If that consent popup was already shown, the system
		// request opens after 1 second. The next three branches all take that delayed path.
		if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && !PlayerPrefs.HasKey("LocationPermissionAsked") && !EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
		{
			if (G2WGameConstants.MopubGDPRPopupShown)
			{
				// Invoke looks the method up by its string name, so renaming OpenNativePopup would
				// silently stop this call.
				Invoke("OpenNativePopup", 1f);
			}
			else
			{
				privacyPolicy.showPopup();
			}
		}
		else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && HasAskedForPermission && !EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
		{
			// A denied permission with the PlayerPrefs key set but HasAskedForPermission false and
			// no rationale matches none of these branches and falls through to the consent check.
			Invoke("OpenNativePopup", 1f);
		}
		else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && HasAskedForPermission && EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
		{
			Invoke("OpenNativePopup", 1f);
		}
		else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && !HasAskedForPermission && EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
		{
			Invoke("OpenNativePopup", 1f);
		}
		else if (MoPubAndroid.CurrentConsentStatus == MoPub.Consent.Status.Unknown)
		{
			privacyPolicy.showMoPubConsent();
		}
	}

	public void OpenNativePopup()
	{
		RequestPermission();
		privacyPolicy.showMoPubConsent();
	}

	public void RequestPermission()
	{
		// Overlays are hidden first so that none of them stays on screen over the system dialog.
		cloudSaveAlerts.cloudLoadAcknowledgement.SetActive(false);
		cloudSaveAlerts.loadingPopup.SetActive(false);
		privacyPolicy.ralvenixPrivacyPopup.SetActive(false);
		permissionPopup.SetActive(false);
		ShowNativePermissionPopup();
	}

	public void ShowNativePermissionPopup()
	{
		// The system request is made only while the coarse location permission is not granted;
		// 575757 is passed as its request code.
		if (!EtceteraAndroid.checkSelfPermission(locationPermission))
		{
			EtceteraAndroid.requestPermissions(new string[1]
			{
				"android.permission.ACCESS_COARSE_LOCATION"
			}, 575757);
		}
		else if (!EtceteraAndroid.checkSelfPermission(locationPermission))
		{
			EtceteraAndroid.requestPermissions(new string[1]
			{
				"android.permission.ACCESS_COARSE_LOCATION"
			}, 575757);
		}
	}

	public void onPermissionPopupClosed()
	{
		onbackPressed();
		checkForTutorial();
	}

	public void onMoreGamesClick()
	{
		GAHelper.LogEvent("More Games", "Tap");
		if (EventButtonUtility.NetworkAvailable())
		{
			Application.OpenURL(G2WGameConstants.MoreGamesURL);
		}
	}

	public void onRateUsClick()
	{
		GAHelper.LogEvent("Rate Us", "Tap");
		if (EventButtonUtility.NetworkAvailable())
		{
			Application.OpenURL(G2WGameConstants.AppRateURL);
		}
	}

	public void ModifyVoteEventList(GameObject GOB)
	{
		if (!(GOB != null))
		{
			return;
		}
		// Destroy takes effect at the end of the frame, but the object is removed from eventsList
		// and the item count right away, so the layout below skips it.
		Destroy(GOB);
		eventsList.Remove(GOB);
		ScrollerClass.instance.itemCount--;
		ScrollerClass.instance.rowRectTransform = voteButtonPrefab.GetComponent<RectTransform>();
		// Column width is the container width divided by columnCount, and the row height used is
		// 600. With 5 items in 2 columns, 5 / 2 gives 2 rows, the odd count adds one to make 3,
		// and the height is 1800. The container then spans y -900 to 900.
		float num = ScrollerClass.instance.containerRectTransform.rect.width / (float)ScrollerClass.instance.columnCount;
		float num2 = num / ScrollerClass.instance.rowRectTransform.rect.width;
		float num3 = ScrollerClass.instance.rowRectTransform.rect.height * num2;
		num3 = 600f;
		int num4 = ScrollerClass.instance.itemCount / ScrollerClass.instance.columnCount;
		if (ScrollerClass.instance.itemCount % 2 == 1)
		{
			num4++;
		}
		float num5 = num3 * (float)num4;
		ScrollerClass.instance.containerRectTransform.offsetMin = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, (0f - num5) / 2f);
		ScrollerClass.instance.containerRectTransform.offsetMax = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMax.x, num5 / 2f);
		ScrollerClass.instance.containerRectTransform.anchoredPosition = new Vector2(ScrollerClass.instance.containerRectTransform.offsetMin.x, -637f);
		int num6 = 0;
		// Null entries are skipped. A row counter advances at each column-0 index, and each button
		// spans one column width and one row, measured down from the container's top edge. For
		// example, index 1 in 2 columns gets x = -width/2 + columnWidth and the same row as index
		// 0.
		for (int i = 0; i < ScrollerClass.instance.itemCount; i++)
		{
			if (!(eventsList[i] != null))
			{
				continue;
			}
			if (i % ScrollerClass.instance.columnCount == 0)
			{
				num6++;
			}
			RectTransform component = eventsList[i].GetComponent<RectTransform>();
			float x = 0f - ScrollerClass.instance.containerRectTransform.rect.width / 2f + num * (float)(i % ScrollerClass.instance.columnCount);
			float y = ScrollerClass.instance.containerRectTransform.rect.height / 2f - num3 * (float)num6;
			component.offsetMin = new Vector2(x, y);
			x = component.offsetMin.x + num;
			y = component.offsetMin.y + num3;
			component.offsetMax = new Vector2(x, y);
		}
	}

	public void CheatCoins()
	{
		// Adds 100000 coins and refreshes the main menu label only; the events label keeps its old
		// value until checkForUnlock runs.
		G2WGameConstants.coinBalance += 100000;
		totalCoinMainMenu.text = G2WGameConstants.coinBalance.ToString();
	}

	public void CloudSave()
	{
		// directCloudLoad is set before GameSave.LoadAll runs.
		G2WGameConstants.directCloudLoad = true;
		GameSave.instance.LoadAll();
	}

	public void showPlayerImage()
	{
		// The cached file name is the part of the avatar URL after the last '/', so
		// ".../a/pic.png" gives "pic.png". A URL with no '/' is used whole, because LastIndexOf
		// returns -1.
		string fileName = G2WGameConstants.googlePlayerAvatarUrl.Substring(G2WGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
		if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName) != null)
		{
			Image image = googlePlayerDiaryImage;
			// The same loaded sprite is assigned to both the menu avatar and the diary avatar.
			Sprite sprite = googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName);
			image.sprite = sprite;
		}
	}

	public void LoadMainMenu()
	{
		GameSave.instance.LoadMainMenu();
	}
}
