// The shell around the game: language, sound, feedback, links, tutorial, privacy consent, back key, notifications, rate prompt.
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// xUnit runs the tests of one named collection one after another, never in parallel, so these
/// sessions do not overlap with other tests in the "game" collection.
/// </summary>
[Collection("game")]
public class ShellTests
{
	/// <summary>
	/// Most tests run this step first, so that later taps find the main menu already up.
	/// </summary>
	private const string Menu = "wait 10";

	[Fact]
	public void FrenchChosenInSettingsReloadsTheMenuInFrenchAndIsKept()
	{
		string data;
		using (GameSession game = new GameSession())
		{
			// The privacy popup is closed first here and in most tests below, so it does not cover
			// the menu buttons being tapped.
			game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn");
			// Dropdown value 1 is the French entry: the next assertions expect currentLanguage 1
			// and French labels once the menu scene has reloaded.
			string menu = game.Run("tap Dropdown.set_value 1", "wait 1", "show");
			Assert.Equal(1, game.Static("RALVENIXGameConstants", "currentLanguage"));
			Assert.Contains("scenes: MainMenu (active: MainMenu)", menu);
			Assert.Contains("MainMenu/btnOnline/Label: ÉVÉNEMENTS MODE", menu);
			Assert.Contains("SettingsPanel/languageSelected/Label: Français", game.Run("tap MainMenuScript.onClickSettingBtn", "show"));
			data = game.DataDir;
		}
		using GameSession again = new GameSession(dataDir: data);
		Assert.Contains("MainMenu/btnWinner/Label: GAGNANTES", again.Run(Menu, "show"));
	}

	[Fact]
	public void SoundToggleMutesKeepsItOnTheNextStartAndUnmutes()
	{
		string data;
		using (GameSession game = new GameSession())
		{
			game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap SoundScript.toggleSound");
			Assert.False((bool)game.Static("RALVENIXGameConstants", "isSoundOn"));
			// Muting is checked on the audio source itself: its volume must be 0, not only the
			// isSoundOn flag.
			Assert.Equal(0f, Member(game.Static("SoundManager", "source01"), "volume"));
			data = game.DataDir;
		}
		using GameSession again = new GameSession(dataDir: data);
		again.Run(Menu);
		// After a restart on the saved data, the source is still silent with no further tap, so
		// the muted state was read back at start-up.
		Assert.Equal(0f, Member(again.Static("SoundManager", "source01"), "volume"));
		again.Run("tap MainMenuScript.onClickSettingBtn", "tap SoundScript.toggleSound");
		Assert.True((bool)again.Static("RALVENIXGameConstants", "isSoundOn"));
		// A second toggle turns sound back on and restores the source to full volume, 1.
		Assert.Equal(1f, Member(again.Static("SoundManager", "source01"), "volume"));
	}

	[Fact]
	public void FeedbackFormsPostToTheServerAndClose()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// Two feedback forms end up open at once: the PopUp one reached after getReward, and the
		// Settings one opened from the settings panel.
		game.Run(Menu, "tap PopUp.getReward", "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap Settings.openFeedBack");
		// "#n" picks among several components of one type. Here InputField#0 and Dropdowns #1 and
		// #2 belong to the PopUp form, as the labels checked next show.
		string chosen = game.Run("tap InputField#0.set_text Lovely", "tap Dropdown#1.set_value 2", "tap Dropdown#2.set_value 3", "show");
		Assert.Contains("PopUp/feedBack/gender/Label: Boy", chosen);
		Assert.Contains("PopUp/feedBack/age/Label: 17-20", chosen);
		game.Run("tap InputField#1.set_text Great");
		Press(game, Active(game, "Feedback").submitButton);
		// The Settings form is sent first, and its dropdowns were never touched, so it posts
		// age_group NONE and gender X. It also carries its own game_id and v, unlike the PopUp
		// form.
		Assert.Equal("game_id=ifs_android&feedback=Great&age_group=NONE&gender=X&v=2.4&device=Stand-in%20Phone", Assert.Single(server.Kept("feedback")));
		Press(game, Member(game.Static("PopUp", "instance"), "submitButton"));
		string shown = game.Run("show");
		// The PopUp form's post is the second one kept. Dropdown value 2, shown as Boy, is sent as
		// gender=M, and value 3 is sent as age_group=17-20.
		Assert.Equal("game_id=stylegame&feedback=Lovely&gender=M&age_group=17-20&v=3.0&device=Stand-in%20Phone", server.Kept("feedback")[1]);
		Assert.Contains("last toast: Your Feedback was submitted.", shown);
		// Closing the forms leaves the Settings scene loaded on top of MainMenu.
		Assert.Contains("scenes: MainMenu, Settings (active", shown);
	}

	[Fact]
	public void FeedbackIsRefusedWhenEmptyAndNotSentOffline()
	{
		using GameSession game = new GameSession();
		game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.openFeedBack");
		object submit = Member(game.Static("PopUp", "instance"), "submitButton");
		// An empty form is refused quietly: the press raises no toast at all.
		Press(game, submit);
		Assert.DoesNotContain("last toast", game.Run("show"));
		game.Run("tap InputField.set_text ok");
		// With text but no server URL, sending is not tried; the player gets the offline toast and
		// the text stays in the field.
		Press(game, submit);
		string shown = game.Run("show");
		Assert.Contains("last toast: No Internet Connection", shown);
		Assert.Contains("feedBack/feedbackText [input]: ok", shown);
	}

	[Fact]
	public void FeedbackThatCannotBeSentIsKeptAndThePlayerIsTold()
	{
		// This server is not disposed by a using statement, because it has to be shut down partway
		// through the test so that the post fails.
		StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run(Menu, "tap PopUp.getReward", "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.openFeedBack", "tap InputField.set_text ok");
		server.Dispose();
		Press(game, Member(game.Static("PopUp", "instance"), "submitButton"));
		string shown = game.Run("show");
		// A failed post keeps the typed text and shows a retry message instead of closing the
		// form.
		Assert.Contains("last toast: Your Feedback could not be sent. Please try again.", shown);
		Assert.Contains("feedBack/feedbackText [input]: ok", shown);
		// feedbackLaterClick dismisses the PopUp form. The Settings form is then tried against the
		// same dead server and must keep "Great" too.
		game.Run("tap PopUp.feedbackLaterClick", "tap MainMenuScript.onClickSettingBtn", "tap Settings.openFeedBack", "tap InputField#1.set_text Great");
		Press(game, Active(game, "Feedback").submitButton);
		Assert.Contains("FeedbackForm/feedbackText [input]: Great", game.Run("show"));
	}

	[Fact]
	public void LinksOpenOnlyWithTheNetwork()
	{
		using (GameSession offline = new GameSession())
		{
			// With no server, Rate Us opens nothing: no "last url" line appears.
			string shown = offline.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap Settings.onRateUsClick", "show");
			Assert.DoesNotContain("last url", shown);
		}
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// The terms link works while the privacy popup is still open, before it is closed on the
		// next line.
		Assert.Contains("last url: http://www.publisher.example/corporate/terms-of-service.asp", game.Run(Menu, "tap PrivacyPolicyScript.openTermsOfServiceURL", "show"));
		game.Run("tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn");
		// Expected URLs are read from the game's own constants, so these checks keep passing if
		// the addresses change.
		Assert.Contains("last url: " + game.Static("RALVENIXGameConstants", "AppRateURL"), game.Run("tap Settings.onRateUsClick", "show"));
		Assert.Contains("last url: " + game.Static("RALVENIXGameConstants", "BRANND_GARAGE_URL"), game.Run("tap Settings.onBrandingLogoClick garage", "show"));
	}

	[Fact]
	public void TutorialAdvancesToTheFinalScreenAndRestoresTheMenu()
	{
		using GameSession game = new GameSession();
		game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap Settings.onClickStartTutorial");
		Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "panel1"));
		// The tutorial panels are tapped in their order, including 3_1 between 3 and 4, until the
		// last screen is reached.
		game.Run("tap TutorialHandler.panel1Tapped", "tap TutorialHandler.panel2Tapped", "tap TutorialHandler.panel3Tapped",
			"tap TutorialHandler.panel3_1Tapped", "tap TutorialHandler.panel4Tapped", "tap TutorialHandler.panel5Tapped");
		// Pressing the final panel ends the tutorial and unloads its scene, leaving MainMenu and
		// Settings.
		Press(game, game.Call("UnityEngine.GameObject", "Find", "ReadyForMorePanel"));
		Assert.Contains("scenes: MainMenu, Settings (active", game.Run("show"));
		Assert.Contains("scenes: MainMenu, Settings, Tutorial (active", game.Run("tap Settings.onClickStartTutorial", "show"));
		// Skipping a restarted tutorial unloads the Tutorial scene the same way finishing it does.
		game.Run("tap TutorialHandler.skipPressed");
		Assert.Contains("scenes: MainMenu, Settings (active", game.Run("show"));
	}

	[Fact]
	public void PrivacyPopupShowsOnFirstRunAcceptRecordsAndIsNotShownAgain()
	{
		string data;
		using (GameSession game = new GameSession())
		{
			game.Run(Menu);
			Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "ralvenixPrivacyPopup"));
			// The wait lets the popup's removal take effect before the Find below.
			game.Run("tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2");
			Assert.Null(game.Call("UnityEngine.GameObject", "Find", "ralvenixPrivacyPopup"));
			Assert.True((bool)game.Static("RALVENIXGameConstants", "MopubGDPRPopupShown"));
			// Accepting also records the ad permission as 1.
			Assert.Equal(1, game.Static("RALVENIXGameConstants", "ftue_ad_permission"));
			data = game.DataDir;
		}
		using GameSession again = new GameSession(dataDir: data);
		again.Run(Menu);
		// On the second start, the saved shown flag keeps the popup away.
		Assert.Null(again.Call("UnityEngine.GameObject", "Find", "ralvenixPrivacyPopup"));
	}

	[Fact]
	public void AcceptingThePrivacyPopupOnlineAsksMoPubConsentAndRecordsIt()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		StringWriter log = Log(game);
		// Only an online session asks for MoPub consent; the log shows the dialog opened while the
		// status was still Unknown.
		game.Run(Menu, "tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2");
		Assert.Contains("[consent] MoPub consent dialog shown (status Unknown)", log.ToString());
		Assert.Contains("ironSource: consent True", log.ToString());
		// After the dialog, the SDK status reads Consented, and the game's own done flag is set to
		// match.
		Assert.Equal("Consented", game.Static("MoPubAndroid", "CurrentConsentStatus").ToString());
		Assert.True((bool)game.Static("RALVENIXGameConstants", "MopubGDPRConsentDone"));
	}

	[Fact]
	public void ClosingThePrivacyPopupRefusesIronSourceConsent()
	{
		using GameSession game = new GameSession();
		StringWriter log = Log(game);
		game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup");
		// Closing instead of accepting passes false to ironSource.
		Assert.Contains("ironSource: consent False", log.ToString());
		Assert.Null(game.Call("UnityEngine.GameObject", "Find", "ralvenixPrivacyPopup"));
		// Closing still marks the popup as shown, just as accepting does.
		Assert.True((bool)game.Static("RALVENIXGameConstants", "MopubGDPRPopupShown"));
	}

	[Fact]
	public void BackKeyClosesALevelsPanelsThenGoesToTheLevelListTheMenuAndTheIntro()
	{
		using GameSession game = new GameSession();
		OpenDiary(game, 2);
		// The first Escape closes the tip panel that opens with the level. Preview mode is then
		// entered, and the next Escape must leave it.
		game.Run("key Escape", "tap InGameScript.onClickPreviewButton");
		Assert.Null(game.Call("UnityEngine.GameObject", "Find", "TipPanel"));
		Assert.Contains("scenes: Ingame (active", game.Run("key Escape", "show"));
		Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "Ingame_UIPanel"));
		// Each Escape from here on loads a different scene, so a wait follows it before the active
		// scene is read.
		Assert.Contains("scenes: OfflineEventsLists (active", game.Run("key Escape", "wait 2", "show"));
		Assert.Contains("scenes: MainMenu (active", game.Run("key Escape", "wait 2", "show"));
		Assert.Contains("scenes: Intro (active", game.Run("key Escape", "wait 2", "show"));
	}

	[Fact]
	public void BackKeyClosesAPopupFirstAndFromAStyleEventsEndScreenGoesToTheEventList()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// Escape with the store popup open closes only the popup; MainMenu stays active.
		Assert.Contains("scenes: MainMenu (active", game.Run(Menu, "tap PopUp.getReward", "tap MainMenuScript.openStore", "wait 1", "key Escape", "show"));
		game.Run("tap MainMenuScript.onClickOnlineEvents", "tap PopUp.onClickUnlockStyleEvent", "wait 2", "tap StyleEventUtility#0.clickedButton", "wait 2", "tap SearchOpponent.CallGameplayScene", "wait 2");
		DressFree(game, "dress_thumb");
		game.Run("tap InGameScript.SendToClient", "tap InGameScript.onClickSendToClient", "wait 9", "tap CompareScreen.ShowEndScreen", "wait 3");
		// From a style event's end screen, Escape goes to the online events list, not the offline
		// list used for diary levels.
		Assert.Contains("scenes: OnlineEventsLists (active", game.Run("key Escape", "wait 2", "show"));
		Assert.Contains("scenes: MainMenu (active", game.Run("key Escape", "wait 2", "show"));
	}

	[Fact]
	public void BackKeyClosesTheTopmostLayerThenLeavesTheMenu()
	{
		using GameSession game = new GameSession();
		game.Run(Menu, "tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap Settings.onClickStartTutorial");
		// Escape unloads only the topmost additive scene, Tutorial, and then Settings. With no
		// scene left on top, it leaves the menu for Intro.
		Assert.Contains("scenes: MainMenu, Settings (active", game.Run("key Escape", "show"));
		Assert.Contains("scenes: MainMenu (active", game.Run("key Escape", "show"));
		Assert.Contains("scenes: Intro (active", game.Run("key Escape", "show"));
	}

	[Fact]
	public void ByteBufferSampleCreatesOneSpritePerSampleImage()
	{
		// No script loads the sample scene; it is opened first, as Unity's editor would.
		using GameSession game = new GameSession(scene: "ByteBufferSample");
		// Two frames let the sample scene start before its GUI buttons are pressed by label, in
		// the order the buffer needs: size, init, then sprites.
		game.Run("frames 2", "gui Set Buffer size", "gui Init Buffer", "gui Create Sprites");
		Assert.True((bool)game.Static("ByteBuffer", "_isInited"));
		object holder = game.Call("UnityEngine.GameObject", "Find", "Sprites");
		// The sample makes two sprites, so the holder object gets two children.
		Assert.Equal(2, Member(Member(holder, "transform"), "childCount"));
		Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "sample1"));
	}

	[Fact]
	public void RemindersFollowTheLanguageAnOpenedOneReachesThePreloaderAndTheFourthLevelEnablesPush()
	{
		string data;
		using (GameSession game = new GameSession())
		{
			game.Run(Menu);
			// The first run schedules a reminder in English.
			Assert.Equal("Go be the Stylist!", ((dynamic)game.Static("Prime31.EtceteraAndroid", "ScheduledNotifications"))[0].subtitle);
			game.Run("tap PrivacyPolicyScript.closePrivacyPopup", "tap MainMenuScript.onClickSettingBtn", "tap Dropdown.set_value 1");
			data = game.DataDir;
		}
		// The player opens the first reminder: the device starts the game from it.
		File.WriteAllText(Path.Combine(data, "launch-notification.txt"), "dataForGA1");
		using GameSession again = new GameSession(dataDir: data);
		StringWriter log = Log(again);
		// Frames are stepped instead of Menu, so the launch notification is handled during
		// start-up.
		again.Run("frames 5");
		dynamic scheduled = again.Static("Prime31.EtceteraAndroid", "ScheduledNotifications");
		// Reminders were scheduled again in French, the language saved by the first session.
		Assert.Equal("Va être la styliste !", scheduled[0].subtitle);
		Assert.Equal("Les gagnants sont déclarés. Es-tu l'élue ?", scheduled[1].tickerText);
		// The text in the launch file reaches the registered handler as the notification payload.
		Assert.Contains("notificationReceivedEvent(dataForGA1) to 1 handler(s)", log.ToString());
		// LevelsPlayed 1; the list marks the two default-unlocked levels played (+2), so this level is the fourth.
		again.Call("RALVENIXGameConstants", "set_LevelsPlayed", 1);
		OpenDiary(again, 2);
		TapThumbnail(again, "dress_thumb_1");
		// Before the fourth level is finished, push is neither flagged nor enabled.
		Assert.Equal(0, again.Static("PNSManager", "PNSActivated"));
		Assert.False((bool)Member(again.Static("PNS", "instance"), "enabled"));
		again.Run("tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3");
		// The count is 1 set above, plus 2 for the default-unlocked levels, plus 1 for this level:
		// 4.
		Assert.Equal(4, again.Static("RALVENIXGameConstants", "LevelsPlayed"));
		Assert.Equal(1, again.Static("PNSManager", "PNSActivated"));
		Assert.True((bool)Member(again.Static("PNS", "instance"), "enabled"));
	}

	[Fact]
	public void RatePromptShowsFromTheThirdEndScreenOfTheDayOnceAndRateOpensTheStore()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OpenDiary(game, 2);
		string[] ends = new string[4];
		// Four end screens are reached in one day. Replay runs after the first three, so each pass
		// starts in a fresh level.
		for (int i = 0; i < 4; i++)
		{
			TapThumbnail(game, "dress_thumb_1");
			ends[i] = game.Run("tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3", "show");
			if (i == 2)
			{
				// On the third screen the prompt is there; remind later must close it before the
				// replay.
				Assert.DoesNotContain("AppRateBox", game.Run("tap AppRaterHelper.onRemindLaterClick", "show"));
			}
			if (i < 3)
			{
				game.Run("tap ScoreHandlerScript.onClickReplay", "wait 2");
			}
		}
		// The prompt shows on the third end screen only; on the fourth it stays hidden.
		Assert.Equal(new[] { false, false, true, false }, ends.Select(end => end.Contains("ScoreHandler/AppRateBox")));
		Assert.Contains("last url: " + game.Static("RALVENIXGameConstants", "AppRateURL"), game.Run("tap ScoreHandlerScript.onRateClick", "show"));
		// Rating opens the store link and records that it was done.
		Assert.True((bool)game.Static("RALVENIXGameConstants", "RateUsDone"));
	}

	[Fact]
	public void WithoutTheTimeServerTheDayIsCountedFromTheDeviceClock()
	{
		using GameSession game = new GameSession();
		EndScreen(game);
		Replay(game);
		// The third end screen comes from one EndScreen and two Replays. The string returned by
		// the last Replay must show the prompt even without a time server.
		Assert.Contains("ScoreHandler/AppRateBox", Replay(game));
	}

	[Fact]
	public void APressOnAButtonNotInteractableDoesNothingAndAListenersExceptionIsLoggedAndTheGameGoesOn()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run(Menu, "tap MainMenuScript.onClickOnlineEvents");
		dynamic unlock = ((dynamic)game.Static("PopUp", "instance")).unlockNowButton;
		unlock.interactable = false;
		// A press on a non-interactable unlock button has no effect: the coin balance is still
		// 500.
		Press(game, unlock);
		Assert.Equal(500, Coins(game));
		// The log is captured only from here on, so the exception found below comes from the
		// CanvasCategory tap.
		StringWriter log = Log(game);
		// The tap's listener throws, yet the game keeps running: show still answers, and the
		// unlock popup is still listed.
		Assert.Contains("PopUp/unlockStyleEvent", game.Run("tap CanvasCategory.onClick", "show"));
		Assert.Contains("NullReferenceException", log.ToString());
	}
}
