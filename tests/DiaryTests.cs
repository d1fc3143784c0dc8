// Style Diary: the level list, dressing the model, buying a locked item, submitting the look, the end screen.
using System.IO;
using System.Linq;
using Xunit;

[Collection("game")]
public class DiaryTests
{
	// The thumbnails shown, by sprite, sorted.
	static string Shown(GameSession game)
	{
		// Sprite names are sorted before joining, so comparisons don't depend on thumbnail order.
		return string.Join(",", All(game, "ThumbnailScript").Select(t => (string)t.image.sprite.name).OrderBy(n => n));
	}

	[Fact]
	public void LevelListShowsTheCardsAndALockedCardOpensTheOopsPanel()
	{
		using GameSession game = new GameSession();
		// No server is set, so the list comes from bundled data.
		string list = game.Run("wait 8", "tap MainMenuScript.onClickStyleDiary", "wait 1", "show");
		Assert.Contains("scenes: OfflineEventsLists", list);
		Assert.Contains("levelNo: 05", list);
		Assert.Contains("txtEvent: Beach Party", list);
		Assert.Contains("txtDescription: Style Mia for the beach party.", list);
		// Splitting on inActivePanel and subtracting 1 counts its occurrences: two locked cards.
		Assert.Equal(2, list.Split("inActivePanel").Length - 1);
		Assert.DoesNotContain("OopsPanel", list);
		// Card 3 is locked, so tapping it opens the Oops panel.
		Assert.Contains("OfflineEventsListsManager/OopsPanel", game.Run("tap EventButtonUtility#3.clickedButton", "show"));
	}

	[Fact]
	public void OfflinePastGracePlayACardOpensTheGracePlayPopup()
	{
		using GameSession game = new GameSession();
		game.Run("wait 8");
		// set_LevelsPlayed is the property setter. With 3 levels played, the locked card opens the
		// grace-play popup instead of the Oops panel.
		game.Call("RALVENIXGameConstants", "set_LevelsPlayed", 3);
		string shown = game.Run("tap MainMenuScript.onClickStyleDiary", "wait 1", "tap EventButtonUtility#3.clickedButton", "wait 1", "show");
		Assert.Contains("scenes: OfflineEventsLists, PopUp", shown);
		Assert.Contains("PopUp/gracePlayPanel", shown);
	}

	[Fact]
	public void ATappedThumbnailDressesTheModel()
	{
		using GameSession game = new GameSession();
		Assert.Contains("txtEventName: Gala Night", OpenDiary(game, 2));
		TapThumbnail(game, "dress_thumb_1");
		Assert.Equal("dress_1", Active(game, "InGameScript", 0).dressSprite.sprite.name);
	}

	[Fact]
	public void BuyingALockedItemTakesItsCoinsAndUnlocksIt()
	{
		using GameSession game = new GameSession();
		OpenDiary(game, 2);
		TapThumbnail(game, "dress_thumb_2");
		// The second dress is locked at 100 coins. Unlocking it takes 500 - 100 = 400 coins and
		// stores dress_2 first in unlockedOutfits.
		Assert.Contains("lockedText: You need 100 coins to buy this item.", game.Run("show"));
		Assert.Contains("totalCoinText: 400", game.Run("tap InGameScript.unlockSpecificItem", "show"));
		Assert.Equal("dress_2", ((string[])game.Static("RALVENIXGameConstants", "unlockedOutfits"))[0]);
	}

	[Fact]
	public void SubmittingTheLookScoresItAndTheEndScreenPaysCoins()
	{
		using GameSession game = new GameSession();
		string end = EndScreen(game);
		Assert.Contains("scenes: ScoreScene", end);
		// The level pays 12 coins: 500 + 12 = 512, and LevelsPlayed then reads 3.
		Assert.Contains("coinsEarned: 12", end);
		Assert.Contains("totalCoin: 512", end);
		Assert.Equal(3, game.Static("RALVENIXGameConstants", "LevelsPlayed"));
		// The look is saved as a photo under the single-player profile folder.
		Assert.True(File.Exists(Path.Combine(game.DataDir, "persistent", "Profile", "SinglePlayer", "ITFS_2_4_1.png.bytes")));
		// Next opens the grace-play popup, matching the 3-levels case above. Replay reopens Gala
		// Night.
		Assert.Contains("PopUp/gracePlayPanel", game.Run("tap ScoreHandlerScript.onClickNext", "wait 1", "show"));
		Assert.Contains("txtEventName: Gala Night", game.Run("tap ScoreHandlerScript.onClickReplay", "wait 2", "show"));
	}

	[Fact]
	public void TooFewCoinsForALockedItemShowsTheCoinPacks()
	{
		using GameSession game = new GameSession();
		OpenDiary(game, 2);
		// 50 coins is below the dress's 100-coin price, so tapping it shows the in-game store
		// patch.
		game.Call("RALVENIXGameConstants", "set_coinBalance", 50);
		TapThumbnail(game, "dress_thumb_2");
		Assert.True(Active(game, "IngameCoinStore", 0).ingameStorePatch.activeSelf);
	}

	[Fact]
	public void SubmittingWithoutTheRequiredDressShowsTheFinishStylingAlert()
	{
		using GameSession game = new GameSession();
		OpenDiary(game, 2);
		// No dress is on, so sending stays in Ingame and shows the finish-styling panel. Share is
		// refused with its own text.
		string shown = game.Run("tap InGameScript.SendToClient", "wait 3", "show");
		Assert.Contains("scenes: Ingame", shown);
		Assert.Contains("InGame/FinishStylingPanel", shown);
		Assert.Contains("InGame/shareText: Your look isn't complete yet! Add the missing outfit first.", shown);
		Assert.Contains("InGame/shareText: Complete your look before you share it", game.Run("tap InGameScript.Share", "wait 3", "show"));
	}

	[Fact]
	public void ThePhotoGoesToTheGalleryOnceStorageIsAllowedAndOnLaterStarts()
	{
		string data;
		using (GameSession game = new GameSession())
		{
			OpenDiary(game, 2);
			// The first camera tap asks for write permission. Granting it and tapping again saves
			// to the gallery, whose path is the last "gallery" notice.
			Assert.Contains("InGame/Permission_Write_Poup", game.Run("tap InGameScript.onclickCameraBtn", "show"));
			game.Run("tap InGameScript.ShowNativePermissionPopup", "tap InGameScript.onclickCameraBtn", "wait 1");
			Assert.Matches(@"ITFS_Gallery/ITFS_[-\d_]+\.png$", Gallery(game));
			data = game.DataDir;
		}
		using GameSession again = new GameSession(dataDir: data);
		Assert.Contains("scenes: Ingame", OpenDiary(again, 1));
		// A later start on the same data directory does not ask for permission again.
		Assert.DoesNotContain("Permission_Write_Poup", again.Run("tap InGameScript.onclickCameraBtn", "wait 1", "show"));
		Assert.Matches(@"ITFS_Gallery/ITFS_[-\d_]+\.png$", Gallery(again));
	}

	static string Gallery(GameSession game) => ((System.Collections.Generic.IReadOnlyDictionary<string, string>)game.Static("UnityEngine.EngineHost", "LastNotices"))["gallery"];

	[Fact]
	public void CategoryTabsShowTheShopAndClosetItemsAndClearAndRefuseTakeThemOff()
	{
		using GameSession game = new GameSession();
		// dress_5 is set in PlayerPrefs before the level opens, and the closet tab then lists it.
		game.Call("UnityEngine.PlayerPrefs", "SetInt", "dress_5", 1);
		OpenDiary(game, 2);
		Assert.Equal("dress_thumb_1,dress_thumb_2", Shown(game));
		game.Run("tap CanvasCategory#2.clickedButton");
		Assert.Equal("dress_thumb_5", Shown(game));
		TapThumbnail(game, "dress_thumb_5");
		dynamic ingame = Active(game, "InGameScript", 0);
		// Dress 5 opens the other-category panel. Answering NO leaves the dress slot empty.
		Assert.True(ingame.otherCategoryPanel.activeSelf);
		game.Run("tap InGameScript.onClickOtherCategoryNO");
		Assert.Null(ingame.dressSprite.sprite);
		// Options tab 3 lists jewellery 3 and 4. ClearAccessory takes the jewellery back off.
		game.Run("tap CanvasOptions#3.clickedButton");
		Assert.Equal("jewellery_thumb_3,jewellery_thumb_4", Shown(game));
		TapThumbnail(game, "jewellery_thumb_3");
		Assert.Equal("jewellery_3", ingame.jewellerySprite.sprite.name);
		game.Run("tap InGameScript.ClearAccessory");
		Assert.Null(ingame.jewellerySprite.sprite);
	}

	[Fact]
	public void HomeOnTheEndScreenGoesBackToTheMainMenu()
	{
		using GameSession game = new GameSession();
		Assert.Contains("scenes: ScoreScene", EndScreen(game));
		Assert.Contains("scenes: MainMenu (active: MainMenu)", game.Run("tap ScoreHandlerScript.onClickHome", "wait 2", "show"));
	}
}
