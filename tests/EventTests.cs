// Style Events: the event list, the opponent search, the timed round, the compare screen, buying the opponent's look.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[Collection("game")]
public class EventTests
{
	// Main menu -> Style Events unlocked with the starting coins -> the event list.
	static string OpenList(GameSession game)
	{
		// Unlocking takes all 500 starting coins, so every session that opens this list continues
		// from a balance of 0.
		return game.Run("wait 10", "tap MainMenuScript.onClickOnlineEvents", "tap PopUp.onClickUnlockStyleEvent", "wait 2", "show");
	}

	// Event k of the list -> the opponent search -> the round.
	static string Play(GameSession game, int k)
	{
		OpenList(game);
		// k is the event button index. The returned dump is the round's first screen.
		return game.Run("tap StyleEventUtility#" + k + ".clickedButton", "wait 2", "tap SearchOpponent.CallGameplayScene", "wait 2", "show");
	}

	// The bot look the search picked wears one of these items.
	static bool BotWears(GameSession game, params string[] items) => ((IEnumerable)Datas(game).BotLook[0]).Cast<dynamic>().Any(t => items.Contains((string)t.label));

	[Fact]
	public void TheEventListShowsTheEventsALockedOneTheOopsPanelAndWithoutTheNetworkAnAlert()
	{
		using (GameSession offline = new GameSession())
		{
			// Without a server, the tap keeps the main menu up and raises the no-connection alert.
			string menu = offline.Run("wait 10", "tap MainMenuScript.onClickOnlineEvents", "wait 2", "show");
			Assert.Contains("scenes: MainMenu (active", menu);
			Assert.Contains("last alert: NO INTERNET CONNECTION", menu);
		}
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		string list = OpenList(game);
		Assert.Contains("scenes: OnlineEventsLists", list);
		Assert.Contains("StyleEventButton(Clone)/levelNo: 04", list);
		Assert.DoesNotContain("levelNo: 05", list);
		Assert.Contains("StyleEventButton(Clone)/txtEvent: Pool Party", list);
		Assert.Contains("StyleEventButton(Clone)/txtDescription: Style Grace for the red carpet.", list);
		// Event 04 is listed but 05 is not, and three cards carry the locked panel. Event 1 is
		// locked and opens the Oops panel.
		Assert.Equal(3, list.Split("inActivePanel").Length - 1);
		Assert.Contains("OnlineEventsListsManager/OopsPanel", game.Run("tap StyleEventUtility#1.clickedButton", "show"));
	}

	[Fact]
	public void AnOpenEventFindsABotOpponentAndStartsTheTimedRoundOrGoesBack()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OpenList(game);
		string search = game.Run("tap StyleEventUtility#0.clickedButton", "wait 2", "show");
		Assert.Contains("scenes: OnlineEventsLists, OpponentSearch", search);
		// The bot's name is one of five, and its picked look has 5 items.
		Assert.Matches(@"SearchOpponent/userName: (Amelia|Sofia|Maya|Isla|Chloe)\n", search);
		Assert.Contains("SearchOpponent/eventName: Wedding Guest", search);
		Assert.Equal(5, (int)Datas(game).BotLook[0].Count);
		// Cancelling returns to the list, and the search can then be run again.
		Assert.StartsWith("scenes: OnlineEventsLists (active", game.Run("tap SearchOpponent.CancelFindingOpponent", "wait 1", "show"));
		string round = game.Run("tap StyleEventUtility#0.clickedButton", "wait 2", "tap SearchOpponent.CallGameplayScene", "wait 2", "show");
		Assert.Contains("scenes: Ingame", round);
		Assert.Contains("InGame/txtEventNameOnline: Wedding Guest", round);
		Assert.Matches(@"TimeKeeper/parentObject/timer: 02:5\d", round);
	}

	[Fact]
	public void TheTimerRunsOutAndBuysMoreTimeForCoinsOrShowsTheCoinPopupAndLeavingScoresZero()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// The timer reads 02:57 at the start and 02:52 five seconds later. 174 more seconds run it
		// out, since 172 remained.
		Assert.Contains("timer: 02:57", Play(game, 0));
		Assert.Contains("timer: 02:52", game.Run("wait 5", "show"));
		string timeUp = game.Run("wait 174", "show");
		Assert.Contains("TimeKeeper/timeOutPopup/timeUpGOB/timeUpText: Get 30 seconds more for 50 Coins!", timeUp);
		// The balance is 0 after the unlock, so buying 30 seconds fails and shows the price. At
		// 100 coins the purchase succeeds and leaves 100 - 50 = 50.
		Assert.Contains("This item costs 50 coins.", game.Run("tap TimeKeeper.BuyTime", "show"));
		game.Call("RALVENIXGameConstants", "set_coinBalance", 100);
		Assert.Contains("TimeKeeper/purchaseSuccessPopup", game.Run("tap TimeKeeper.BuyTime", "show"));
		Assert.Equal(50, Coins(game));
		// After buying, the timer shows 00:2x. 27 more seconds run it out again, and this time the
		// popup offers no more time, only the missing-outfit text.
		Assert.Matches(@"TimeKeeper/parentObject/timer: 00:2\d", game.Run("tap TimeKeeper.removePurchaseSuccess", "wait 5", "show"));
		string final = game.Run("wait 27", "show");
		Assert.Contains("TimeKeeper/timeOutPopup/missingOutfitText", final);
		Assert.DoesNotContain("timeUpText", final);
		string end = game.Run("tap TimeKeeper.LeaveGame", "wait 2", "show");
		Assert.Contains("scenes: ScoreScene", end);
		// Leaving earns 0 coins, so the balance stays at 50.
		Assert.Contains("ScoreHandler/multiplayerCoinsEarned: 0", end);
		Assert.Equal(50, Coins(game));
	}

	// Submits the look: the online confirmation, then the compare screen.
	static string Submit(GameSession game)
	{
		// The first tap opens the online confirmation and the second sends the look.
		return game.Run("tap InGameScript.SendToClient", "wait 1", "tap InGameScript.onClickSendToClient", "wait 1", "show");
	}

	[Fact]
	public void SubmittingComparesWithTheBotThenRecordsTheResultAndPaysTheCoins()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		Play(game, 0);
		DressFree(game, "dress_thumb");
		string compare = Submit(game);
		Assert.Contains("scenes: CompareScreen", compare);
		Assert.Contains("CompareScreen/timerAlert/timer: Time remaining: 02:5", compare);
		// Exactly one photo is saved in the multiplayer profile folder.
		Assert.Single(Directory.GetFiles(Path.Combine(game.DataDir, "persistent", "Profile", "MultiPlayer")));
		float mine = Datas(game).myCurrentScore, bot = Datas(game).botScore;
		Assert.True(mine > 0 && bot > 0);
		// The scores show once the round's 180 seconds are over, each as score / 10 rounded to one
		// place: 72 shows as 7.2/10.
		string scores = game.Run("wait 180", "show");
		Assert.Contains("CompareScreen/playerScore: Score: " + Math.Round(mine / 10, 1) + "/10", scores);
		Assert.Contains("CompareScreen/botScore: Score: " + Math.Round(bot / 10, 1) + "/10", scores);
		Assert.Contains("CompareScreen/winPatch/confettiAnim", scores);
		Assert.Contains("CompareScreen/nextButton", scores);
		// The effect sits at x 41.2 when the player's score is at least the bot's and at 430
		// otherwise, compared to one decimal place.
		Assert.Equal(mine >= bot ? 41.2f : 430f, (float)Active(game, "CompareScreen").effectParent.transform.anchoredPosition.x, 1);
		string end = game.Run("wait 6", "show");
		Assert.Contains("scenes: ScoreScene", end);
		// Earned coins are ceil(mine / 10) * 3, and a bonus of twice that is paid only for a
		// strictly higher score. For mine 72 and bot 60: ceil(7.2) = 8, 8 * 3 = 24, plus a 48
		// bonus. A tie still counts in TotalMultiplayerWin but earns no bonus.
		int earned = (int)Math.Ceiling(mine / 10) * 3, bonus = mine > bot ? earned * 2 : 0;
		Assert.Contains("ScoreHandler/multiplayerCoinsEarned: " + earned, end);
		Assert.Contains("ScoreHandler/multiplayerBonusCoin: " + bonus + " Winning Bonus!", end);
		// The balance was 0 after the unlock, so it equals earned plus bonus.
		Assert.Equal(earned + bonus, Coins(game));
		Assert.Equal(1, game.Static("RALVENIXGameConstants", "MultiPlayerLevelsPlayed"));
		Assert.Equal(mine >= bot ? 1 : 0, game.Static("RALVENIXGameConstants", "TotalMultiplayerWin"));
		Assert.Equal(mine / 10, Convert.ToSingle(game.Static("RALVENIXGameConstants", "totalMultiplayerScore")), 1);
	}

	[Fact]
	public void BuyingTheBotsLookUnlocksAPantsItemForCoinsOrShowsTheCoinPacks()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10");
		// Two played rounds are recorded before the list is built. Event 2's round is then
		// expected to be Shopping Spree.
		game.Call("RALVENIXGameConstants", "set_MultiPlayerLevelsPlayed", 2);
		OpenList(game);
		// Searches again until the bot wears a priced pants item (the bot's look is picked at random).
		game.Run("tap StyleEventUtility#2.clickedButton", "wait 2");
		// The search is repeated up to 30 times until the bot wears bottom_7 or bottom_2.
		for (int i = 0; i < 30 && !BotWears(game, "bottom_7", "bottom_2"); i++)
		{
			game.Run("tap SearchOpponent.CancelFindingOpponent", "wait 1", "tap StyleEventUtility#2.clickedButton", "wait 2");
		}
		Assert.Contains("InGame/txtEventNameOnline: Shopping Spree", game.Run("tap SearchOpponent.CallGameplayScene", "wait 2", "show"));
		// A free top goes on, then the Pant tab is pressed and a free bottom goes on, so the look
		// can be sent.
		DressFree(game, "top_thumb");
		Press(game, All(game, "CanvasOptions").First(c => c.getCategory().ToString() == "Pant"));
		DressFree(game, "bottom_thumb");
		Assert.Contains("scenes: CompareScreen", Submit(game));
		// The buy button shows when the round's time is over (the scores show then).
		for (int i = 0; i < 200 && !game.Run("wait 1", "show").Contains("CompareScreen/playerScore"); i++)
		{
		}
		string shop = game.Run("tap CompareScreen.buyOpponentAssets", "wait 1", "show");
		Assert.Contains("scenes: CompareScreen, AssetPurchase", shop);
		Assert.Matches(@"AssetPurchase/itemContainer/BotLookThumbnail\(Clone\)/coins: \d+\n", shop);
		// The pants entry is found by a sprite name starting with "bottom", and its price is read
		// from its coin label.
		dynamic pants = All(game, "BuyBotLook").First(b => ((string)b.itemImage.sprite.name).StartsWith("bottom"));
		int price = int.Parse(pants.coins.text);
		Press(game, pants);
		// With 0 coins, pressing the pants shows the buy-more alert along with the coin packs.
		Assert.Contains("AssetPurchase/EnoughCoinAlert/coinBalanceText: This item costs " + price + " coins. Buy more?", game.Run("show"));
		Assert.NotEmpty(All(game, "CoinPackHandler"));
		game.Call("RALVENIXGameConstants", "set_coinBalance", 1000);
		Press(game, pants);
		// At 1000 coins, pressing the pants shows the price. Unlocking then leaves 1000 - price.
		Assert.Contains("coinRequiredText: You need " + price + " coins to buy this item.", game.Run("show"));
		game.Run("tap AssetPurchase.unlockSpecificItem");
		Assert.Equal(1000 - price, Coins(game));
		dynamic db = Datas(game).connection;
		// ExecuteScalar is generic, so it is closed over string by reflection and invoked with the
		// query and its argument array. The current item's PantTable row must then read unlocked.
		MethodInfo scalar = ((Type)db.GetType()).GetMethod("ExecuteScalar").MakeGenericMethod(typeof(string));
		string item = (string)game.Static("GameDatas", "currentItem");
		Assert.StartsWith("bottom_", item);
		Assert.Equal("unlocked", scalar.Invoke(db, new object[] { "select lockState from PantTable where scoreMap = ?", new object[] { item } }));
		Assert.StartsWith("scenes: CompareScreen (active", game.Run("tap AssetPurchase.onCloseClick", "wait 1", "show"));
	}
}
