// Style Diary scenes: the level list, the dressing room, the end screen, and the PopUp scene.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Ties the four Style Diary scene names to their builders.
	/// </summary>
	static void RegisterDiary()
	{
		EngineHost.RegisterScene("OfflineEventsLists", OfflineEventsLists);
		EngineHost.RegisterScene("Ingame", Ingame);
		EngineHost.RegisterScene("ScoreScene", ScoreScene);
		EngineHost.RegisterScene("PopUp", PopUpScene);
	}

	// An inactive child: a panel the code opens later (its empty Text makes `show` list it once open).
	private static GameObject Panel(string name, Transform parent)
	{
		// Being a Text, the panel shows up in show, but only after the code activates it, because
		// ActiveComponents skips inactive objects.
		GameObject go = Add<Text>(name, parent).gameObject;
		go.SetActive(false);
		return go;
	}

	// A Text with the TextLocalize the code gets from it.
	private static Text Localized(string name, Transform parent)
	{
		Text text = Add<Text>(name, parent);
		// The TextLocalize goes on the Text's own object, where the code looks for it.
		text.gameObject.AddComponent<TextLocalize>();
		return text;
	}

	private static void OfflineEventsLists()
	{
		MainCamera();
		// The level card carries its script and a Button, so a tapped card can be pressed with
		// .onClick.
		GameObject card = EngineHost.Prefab("OfflineLevelCard");
		EventButtonUtility button = card.AddComponent<EventButtonUtility>();
		card.AddComponent<Button>();
		button.inActivePanel = Add<Text>("inActivePanel", card.transform).gameObject;
		button.txtEvent = Localized("txtEvent", card.transform);
		button.txtDescription = Localized("txtDescription", card.transform);
		// The manager sits under a root slot named StyleDiary.
		OfflineEventsListsManager manager = Add<OfflineEventsListsManager>("OfflineEventsListsManager", Slot("StyleDiary", null));
		manager.offlineLevelPrefab = card;
		manager.scroll = Add<ScrollerClass>("Scroller");
		manager.oopsPanel = Panel("OopsPanel", manager.transform);
		manager.loadingPopup = Panel("loadingPopup", manager.transform);
		Add<HandleOfflinePage>("HandleOfflinePage");
	}

	private static void Ingame()
	{
		MainCamera();
		// Side tabs, lower tabs and thumbnails each get their script and a Button, so taps on them
		// can go through the Button when the script's listeners are private.
		GameObject side = EngineHost.Prefab("SideTab");
		side.AddComponent<CanvasOptions>();
		side.AddComponent<Button>();
		GameObject lower = EngineHost.Prefab("LowerTab");
		lower.AddComponent<CanvasCategory>().myText = Localized("myText", lower.transform);
		lower.AddComponent<Button>();
		GameObject thumb = EngineHost.Prefab("Thumbnail");
		thumb.AddComponent<ThumbnailScript>();
		thumb.AddComponent<Button>();
		// EventsTimeKeeper, in the events part of this class, fills in the clock and popups of
		// this TimeKeeper.
		EventsTimeKeeper(Add<TimeKeeper>("TimeKeeper"));
		Add<ScoreCalculator>("ScoreCalculator");
		GameObject pack = EngineHost.Prefab("IngameCoinPack");
		pack.AddComponent<CoinPackHandler>();
		Add<IngameCoinStore>("IngameCoinStore").coinPackPrefab = pack;
		Add<TogglePreviewLockedPopup>("TogglePreviewLockedPopup");
		BrandingLogo brand = Add<BrandingLogo>("BrandingLogo");
		// Three sprites for three logo holders; both arrays start with null entries.
		brand.brandLogo = Sprites(3);
		brand.logoHolder = new Image[3];
		brand.GOBLogoArr = new GameObject[3];
		InGameScript game = Add<InGameScript>("InGame");
		Transform t = game.transform;
		game.sideButtonPrefab = side;
		game.lowerTabPrefab = lower;
		game.lowerThumbPrefab = thumb;
		// Eight flags, all starting false.
		game.otherCategoryItemApplied = new bool[8];
		game.shareText = Localized("shareText", t);
		game.noItem = Localized("noItem", t);
		game.txtEventName = Localized("txtEventName", t);
		game.txtDetails = Localized("txtDetails", t);
		game.txtEventNameOnline = Localized("txtEventNameOnline", t);
		game.txtDetailsOnline = Localized("txtDetailsOnline", t);
		// The UI panel is a plain slot, so unlike the panels below it is active from the start.
		game.uiPanel = Slot("Ingame_UIPanel", t).gameObject;
		// The tip panel is an active plain object with the Animator on a child named tipAnimation.
		game.inGameTipPanel = new GameObject("TipPanel");
		game.inGameTipPanel.transform.SetParent(t, false);
		Add<Animator>("tipAnimation", game.inGameTipPanel.transform);
		game.previewPanel = Panel("LowerPanel", t);
		game.sharePanel = Panel("SharePanel", t);
		game.perfectSnapPanel = Panel("PerfectSnapPanel", t);
		game.timeRestylePanel = Panel("TimerRestyleAlert", t);
		game.multiColorPanel = Panel("multiColorPanel", t);
		game.finishStylingPopUp = Panel("FinishStylingPanel", t);
		game.permissionPopup = Panel("Permission_Write_Poup", t);
		game.otherCategoryPanel = Panel("otherCategoryaPanel", t);
		game.PurchaseCoinPopup = Panel("TimeNoCoinPopup", t);
		game.lockedPopUpPanel = Panel("LockedPanel", t);
		game.lockedPopUpShoePanel = Panel("LockedPanelShoes", t);
	}

	private static void ScoreScene()
	{
		MainCamera();
		ScoreHandlerScript score = Add<ScoreHandlerScript>("ScoreHandler");
		// The sign-in prompt comes from CloudSignInAlert in the cloud part of this class and
		// starts hidden.
		score.gcAlert = CloudSignInAlert(score.transform);
		score.eventName = Localized("eventName", score.transform);
		score.scoreLine = Localized("scoreLine", score.transform);
		score.appRater = Panel("AppRateBox", score.transform);
		// The rater script sits on the inactive AppRateBox panel, so it stays out of
		// ActiveComponents until that panel opens.
		score.appRater.AddComponent<AppRaterHelper>();
		score.loadingPopup = Panel("loadingPopup", score.transform);
		score.mainPanel = Slot("ResultPanel", score.transform).gameObject;
		score.bestScorePanel = Panel("BestScorePanel", score.transform);
		// RewardButton shares its object with a Button.
		Add<Button>("RewardButton", score.transform).gameObject.AddComponent<RewardButton>();
		// The coin parts of the end screen are added at the scene root after the score handler.
		CoinsScoreScene();
	}

	private static void PopUpScene()
	{
		PopUp popup = Add<PopUp>("PopUp");
		foreach (string panel in new[] { "downloadTimeout", "assignmentPending", "needNetwork", "NotEnoughSpace", "HijabAlertHair", "HijabAlertAccessory",
			"HijabAlertJewel", "cancelDownload", "showCaseBrand", "firebasePromotion", "newContentAlert", "signInPanel", "gracePlayPanel", "voteAlertPanel",
			"voteBackAlertPanel", "VotingTutorialPanel", "NoContestPanel", "NoImageToVotePanel", "NoImageToWinPanel", "unlockStyleEvent", "unlockVote",
			"unlockWinner", "notEnoughCoin", "feedBack", "levelBonus", "winnerList" })
		{
			// Each name must be the exact name of a public PopUp field, since GetField looks the
			// field up by that name and the new inactive panel is written into it.
			typeof(PopUp).GetField(panel).SetValue(popup, Panel(panel, popup.transform));
		}
		// Only these two objects are renamed; the fields still point at the same panels, so show
		// prints the new names in their paths.
		popup.signInPanel.name = "SignInPanel";
		popup.voteAlertPanel.name = "VoteAlertPanel";
		// The download panel: the bar with its fill, the "Loading...n/total" line, the buttons, and the tips (English in every language).
		Transform alert = popup.newContentAlert.transform;
		popup.progressBar = Add<Slider>("progressBar", alert);
		// With a maximum of 100, the bar's value reads as a percentage.
		popup.progressBar.maxValue = 100;
		popup.fillingArea = Add<Image>("Fill Area", popup.progressBar.transform).gameObject;
		popup.loadingText = Add<Text>("loadingText", alert);
		popup.downloadButton = Add<Button>("downloadButton", alert);
		popup.cancelbutton = Add<Button>("cancelbutton", alert);
		LoadingAssetsTextDisplay tips = Add<LoadingAssetsTextDisplay>("LoadingAssetsTextDisplay", alert);
		tips.textBox = Add<Text>("tip", tips.transform);
		string[] english = { "Tip: tap an item to try it on.", "Tip: try a look from every category.", "Tip: new outfits come with every update." };
		foreach (System.Reflection.FieldInfo texts in typeof(LoadingAssetsTextDisplay).GetFields())
		{
			if (texts.FieldType == typeof(string[]))
			{
				// Every public string[] field of the tips script gets this same array instance, so
				// every language shows the English tips.
				texts.SetValue(tips, english);
			}
		}
		// These three run after the panel loop because they read panels it set, such as winnerList
		// and unlockStyleEvent.
		ShellPopUp(popup);
		CommunityPopUp(popup);
		CoinsPopUp(popup);
	}
}
