// Profile: stats, closet, saved looks, full view and share, replay, the five best designs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("game")]
public class ProfileTests
{
	// Style Diary level 3 (Gala Night): buys dress_2 for 100 coins, wears dress_1, submits (score 4, 12 coins), goes home.
	static void PlayDiary(GameSession game)
	{
		OpenDiary(game, 2);
		// Selecting dress_2 and then unlocking it is the purchase that puts the item and its
		// 100-coin price into the closet.
		TapThumbnail(game, "dress_thumb_2");
		game.Run("tap InGameScript.unlockSpecificItem");
		TapThumbnail(game, "dress_thumb_1");
		// The look is sent after the preview. Home plus an 8-second wait leaves the game on the
		// main menu, where the other tests continue.
		game.Run("tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3", "tap ScoreHandlerScript.onClickHome", "wait 8");
	}

	// Style Event 1 (Wedding Guest) from the main menu, against the stand-in server: a free dress, submitted, the compare screen's next; ends on the end screen.
	static void PlayStyleEvent(GameSession game)
	{
		// The event list, the first event card, then the opponent search that loads the gameplay
		// scene. Each step waits 2 seconds for its scene.
		game.Run("tap MainMenuScript.onClickOnlineEvents", "wait 2", "tap StyleEventUtility#0.clickedButton", "wait 2", "tap SearchOpponent.CallGameplayScene", "wait 2");
		DressFree(game, "dress_thumb");
		// SendToClient and then onClickSendToClient submit the look. The 9-second wait comes
		// before the compare screen's next is tapped.
		game.Run("tap InGameScript.SendToClient", "tap InGameScript.onClickSendToClient", "wait 9", "tap CompareScreen.ShowEndScreen", "wait 3");
	}

	// A saved look image, as the dressing room writes it (Profile/<mode>/ITFS_<level>_<score>_<n>.png.bytes), minutes after now.
	static void SaveLook(GameSession game, string mode, string name, int minutes)
	{
		// For example, mode SinglePlayer and name ITFS_0_5_2 give
		// DataDir/persistent/Profile/SinglePlayer/ITFS_0_5_2.png.bytes.
		string path = Path.Combine(game.DataDir, "persistent", "Profile", mode, name + ".png.bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, StandInServer.BlankPng);
		// Setting the write time ahead of now by the given minutes makes a larger value a newer
		// look. The list test relies on this for its newest-first order.
		File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(minutes));
	}

	/// <summary>
	/// The commands in before run first, in the same batch. Run clears its output only at the start
	/// of a batch, so the returned text covers them as well.
	/// </summary>
	static string OpenProfile(GameSession game, params string[] before) => game.Run(before.Concat(new[] { "tap MainMenuScript.openProfile", "wait 1", "show" }).ToArray());

	/// <summary>
	/// Each match is a numbered slot's object named Score under that tab. The group takes its text,
	/// e.g. "Score: 8" from "ParentOutfitHolderStyleDiary/0/Score: Score: 8", in printed order.
	/// </summary>
	static string[] Scores(string shown, string tab) => Regex.Matches(shown, tab + @"/\d+/Score: (.*)").Select(m => m.Groups[1].Value).ToArray();

	[Fact]
	public void StatsAreComputedFromTheSavedScores()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		PlayDiary(game);
		PlayStyleEvent(game);
		// The profile is opened from the main menu, so the style event's end screen is left with
		// home first.
		string shown = OpenProfile(game, "tap ScoreHandlerScript.onClickHome", "wait 8");
		// The stored event rating is read back. The profile must show it divided by ten, e.g. 65
		// as "6.5", and show 1/1 events only if a multiplayer win was counted.
		int rate = (int)game.Call("Prime31.P31Prefs", "getInt", "Score-OnlineContest-0", 0);
		int won = (int)game.Static("RALVENIXGameConstants", "TotalMultiplayerWin");
		Assert.True(rate > 0);
		Assert.Contains("scenes: MainMenu, Profile (active", shown);
		Assert.Contains("ProfilePage/averageRate: " + (rate / 10f), shown);
		Assert.Contains("ProfilePage/eventParticipated: " + (won > 0 ? "1/1" : "-"), shown);
		Assert.Contains("ProfilePage/levelsPlayed: 1", shown);
		// Only the one diary play counts here: its score of 4 is both the level count's source and
		// the average.
		Assert.Contains("ProfilePage/averageScore: 4", shown);
		Assert.Contains("ProfilePage/coinBalance: " + game.Static("RALVENIXGameConstants", "coinBalance"), shown);
		Assert.Contains("ProfilePage/coinsEarned: " + game.Static("RALVENIXGameConstants", "coinsEarnedOverall"), shown);
	}

	[Fact]
	public void TheClosetListsTheBoughtItemWithItsPrice()
	{
		using GameSession game = new GameSession();
		PlayDiary(game);
		string shown = OpenProfile(game);
		Assert.Contains("unlockItemContent/UnlockedItem(Clone)/coins: 100", shown);
		Assert.Contains("ProfilePage/closetValue: 100", shown);
		Assert.DoesNotContain("itemAlert", shown);
		// The first active closet entry shows the bought dress_2, not the worn dress_1.
		Assert.Equal("dress_thumb_2", Active(game, "UnlockOutfitScript").itemImage.sprite.name);
	}

	[Fact]
	public void MyLooksListNewestFirstFourAtATime()
	{
		using GameSession game = new GameSession();
		PlayDiary(game);
		// Four looks are saved with i from 1 to 4. i = 1 gives ITFS_0_5_2 one minute ahead, and i
		// = 4 gives ITFS_3_8_5 four minutes ahead. Together with the played score-4 look, that is
		// five looks, one more than a page.
		for (int i = 1; i <= 4; i++)
		{
			SaveLook(game, "SinglePlayer", "ITFS_" + (i - 1) + "_" + (i + 4) + "_" + (i + 1), i);
		}
		OpenProfile(game);
		string page = game.Run("tap ProfilePage.openLooks", "wait 3", "show");
		// The newest-first order puts scores 8, 7, 6, 5 on the first page, leaving the older
		// played look for the next.
		Assert.Equal(new[] { "Score: 8", "Score: 7", "Score: 6", "Score: 5" }, Scores(page, "ParentOutfitHolderStyleDiary"));
		Assert.Contains("ProfilePanel/btnLoadMore/Label: Load More", page);
		Assert.Contains("ParentOutfitHolderStyleDiary/3/EventName_Text: Morning Jog", page);
		string more = game.Run("tap ProfilePage.LoadMoreEvents", "wait 3", "show");
		// Load More appends the fifth look, the played one with score 4. No looks remain, so the
		// button goes away.
		Assert.Equal("Score: 4", Scores(more, "ParentOutfitHolderStyleDiary").Last());
		Assert.Contains("ParentOutfitHolderStyleDiary/2/EventName_Text: Gala Night", more);
		Assert.DoesNotContain("Load More", more);
	}

	[Fact]
	public void FullViewShowsTheLookWithItsScoreAndShareWritesTheScreenshot()
	{
		using GameSession game = new GameSession();
		PlayDiary(game);
		OpenProfile(game);
		// The full view of the only look, the played Gala Night one, shows its score out of 10 and
		// its level name.
		string full = game.Run("tap ProfilePage.openLooks", "wait 3", "tap CreationScript.openFullScreenView", "show");
		Assert.Contains("ProfileSharePanel/styleDiarySharePanelScore: Score: 4/10", full);
		Assert.Contains("ProfileSharePanel/styleDiaryName: Gala Night", full);
		Assert.Contains("shareImageDisplay/2(Clone)/EventName_Header: Gala Night", full);
		// The native share path only raises this alert.
		Assert.Contains("last alert: Sorry! | This feature is currently not available for your device.", game.Run("tap ProfilePage.ShowNativeShare", "show"));
		game.Run("tap ProfilePage.SocialShareFacebook");
		// The share notice has the form "Share Image | <path>". The path after the prefix must
		// name a file that was written.
		string share = ((IReadOnlyDictionary<string, string>)game.Static("UnityEngine.EngineHost", "LastNotices"))["share"];
		Assert.Matches(@"^Share Image \| .*/ITFS_Gallery/ITFS_[-\d_]+\.png$", share);
		Assert.True(File.Exists(share.Substring("Share Image | ".Length)));
	}

	[Fact]
	public void ReplayLoadsTheLookLevel()
	{
		using GameSession game = new GameSession();
		PlayDiary(game);
		OpenProfile(game);
		// Replay from the full view goes straight to the in-game scene for the look's level.
		string replay = game.Run("tap ProfilePage.openLooks", "wait 3", "tap CreationScript.openFullScreenView", "tap ProfilePage.ReplayStyleDiary", "wait 2", "show");
		Assert.Contains("scenes: Ingame (active: Ingame)", replay);
		Assert.Contains("InGame/txtEventName: Gala Night", replay);
	}

	[Fact]
	public void FiveBestDesignsStepThroughTheLevelOutfitsAndBuyOne()
	{
		using GameSession game = new GameSession();
		PlayDiary(game);
		OpenProfile(game);
		// The designs screen opens on top of the main menu and profile, starting with no left
		// arrow.
		string designs = game.Run("tap ProfilePage.openLooks", "wait 3", "tap CreationScript.openFullScreenView", "tap ProfilePage.MoreDesigns", "wait 1", "show");
		Assert.Contains("scenes: MainMenu, Profile, MoreDesigns", designs);
		Assert.Contains("MoreDesigns/eventName: Gala Night", designs);
		Assert.Contains("MoreDesigns/rightArrow", designs);
		Assert.DoesNotContain("MoreDesigns/leftArrow", designs);
		// The first design is dress_2. Stepping right shows dress_1 and brings up the left arrow.
		Assert.Equal("dress_2", Active(game, "ProfilePageMoreDesigns").dressSprite.sprite.name);
		Assert.Contains("MoreDesigns/leftArrow", game.Run("tap ProfilePageMoreDesigns.onClickRightArrow", "show"));
		Assert.Equal("dress_1", Active(game, "ProfilePageMoreDesigns").dressSprite.sprite.name);
		Assert.Contains("AssetPurchase", game.Run("tap ProfilePageMoreDesigns.buyOpponentAssets", "wait 1", "show"));
		// Buying the opponent's outfit leaves a five-entry list whose first entry is dress_1.
		dynamic outfit = Datas(game).purchasableItems[0];
		Assert.Equal("dress_1", outfit[0].label);
		Assert.Equal(5, outfit.Count);
		// The first line of show lists the scenes. After Back, MoreDesigns must no longer be among
		// them.
		Assert.DoesNotContain("MoreDesigns", game.Run("tap ProfilePageMoreDesigns.Back", "wait 1", "show").Split('\n')[0]);
	}

	[Fact]
	public void AnEmptyProfileShowsTheEmptyClosetAndTabTexts()
	{
		using GameSession game = new GameSession();
		// Booting with nothing played leaves the closet and both look tabs empty.
		game.Run("wait 8");
		Assert.Contains("closetScroller/itemAlert: Nothing in the closet yet!", OpenProfile(game));
		Assert.Contains("styleDiaryLooksPanel/lookAlertStyleDiary: No Style Diary looks yet!", game.Run("tap ProfilePage.openLooks", "wait 3", "show"));
		string events = game.Run("tap ProfilePage.openStyleEvent", "wait 3", "show");
		Assert.Contains("styleEventLooksPanel/lookAlertStyleEvent: No Style Event looks yet!", events);
		Assert.DoesNotContain("Load More", events);
	}

	[Fact]
	public void FourLooksFillOnePageWithoutLoadMore()
	{
		using GameSession game = new GameSession();
		// One play plus three replays gives four looks, exactly one page of four, so no Load More
		// appears.
		EndScreen(game);
		for (int i = 1; i < 4; i++)
		{
			Replay(game);
		}
		OpenProfile(game, "tap ScoreHandlerScript.onClickHome", "wait 8");
		string page = game.Run("tap ProfilePage.openLooks", "wait 3", "show");
		Assert.Equal(4, Scores(page, "ParentOutfitHolderStyleDiary").Length);
		Assert.DoesNotContain("Load More", page);
	}

	[Fact]
	public void AfterAStyleEventTheEndScreenProfileShowsItsLookAndTheDiaryLevelsBestDesigns()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		PlayDiary(game);
		PlayStyleEvent(game);
		// The profile is opened from the event's end screen, so the score scene stays loaded
		// beneath it.
		string events = game.Run("tap ScoreHandlerScript.openProfile", "wait 1", "tap ProfilePage.openStyleEvent", "wait 3", "show");
		Assert.Contains("scenes: ScoreScene, Profile (active", events);
		Assert.Contains("ParentOutfitHolderStyleEvent/0/EventName_Text: Wedding Guest", events);
		// Single also asserts that the event produced exactly one look.
		string score = Scores(events, "ParentOutfitHolderStyleEvent").Single();
		string full = game.Run("tap CreationScript.openFullScreenView", "show");
		Assert.Contains("ProfileSharePanel/styleDiarySharePanelScore: " + score + "/10", full);
		Assert.Contains("ProfileSharePanel/styleEventName: Wedding Guest", full);
		// An event look offers no replay. Closing the share panel and switching to the diary tab
		// then reaches the diary level's designs.
		Assert.False(Active(game, "ProfilePage").btnReplay.activeSelf);
		string designs = game.Run("tap ProfilePage.closeSharePanel", "tap ProfilePage.openLooks", "wait 3", "tap CreationScript.openFullScreenView", "tap ProfilePage.MoreDesigns", "wait 1", "show");
		Assert.Contains("MoreDesigns/eventName: Gala Night", designs);
		Assert.Equal("dress_2", Active(game, "ProfilePageMoreDesigns").dressSprite.sprite.name);
	}
}
