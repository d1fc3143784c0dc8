// Coins: unlocking modes, the coin store, in-game coin packs, offers, cross-promotion, level bonus.
using System;
using System.IO;
using System.Linq;
using Xunit;

[Collection("game")]
public class CoinTests
{
	// $4.99 struck through (coin pack 3's price, shown beside the offer's).
	const string Struck = "$\u0336" + "4\u0336.\u03369\u03369\u0336";

	/// <summary>
	/// Asks the purchasing module to accept the next purchase; without it every buy here is
	/// expected to fail with PaymentDeclined. One approval covers one purchase: after pack 3 is
	/// bought, buying pack 1 with no new approval leaves the balance at 30500, and the no-ads test
	/// approves again before its second buy.
	/// </summary>
	static void Approve(GameSession game) => game.Call("UnityEngine.Purchasing.StandardPurchasingModule", "ApproveNextPurchaseForTest");

	// Boots, then opens and closes the store: the offer's timer comes from the world clock, which answers a frame after the
	// store asks, so only a later screen of the session shows the running offer (as Store.Start says).
	static void OfferTimed(GameSession game) => game.Run("wait 10", "tap MainMenuScript.openStore", "wait 1", "tap Store.closeStore", "wait 1");

	/// <summary>
	/// A new session starts with 500 coins, as the popup text shows, and unlocking Style Events
	/// costs all of it: 500 - 500 = 0. The unlock is then stored as multiPlayer_Unlocked = 1.
	/// </summary>
	[Fact]
	public void UnlockingStyleEventsTakesTheCostOnceAndRecordsIt()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		string popup = game.Run("wait 10", "tap MainMenuScript.onClickOnlineEvents", "show");
		Assert.Contains("PopUp/unlockStyleEvent/styleEventUnlockCoin: You've 500 coins.\nYou need 500 coins to unlock Style Events!", popup);
		Assert.Contains("scenes: OnlineEventsLists", game.Run("tap PopUp.onClickUnlockStyleEvent", "wait 2", "show"));
		Assert.Equal(0, Coins(game));
		Assert.Equal(1, game.Static("RALVENIXGameConstants", "multiPlayer_Unlocked"));
		game.Run("tap OnlineEventsListsManager.Back", "wait 8");
		// With the balance raised to 700, the mode is opened a second time. Because the unlock was
		// recorded, the list opens with no popup and the 700 is left untouched.
		Set(game, "RALVENIXGameConstants", "coinBalance", 700);
		string again = game.Run("tap MainMenuScript.onClickOnlineEvents", "wait 2", "show");
		Assert.Contains("scenes: OnlineEventsLists", again);
		Assert.DoesNotContain("PopUp", again);
		Assert.Equal(700, Coins(game));
	}

	[Fact]
	public void TooFewCoinsShowTheAmountAndTakeNothing()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10");
		// 200 is below the 500 price, so the not-enough popup opens instead of the unlock popup.
		Set(game, "RALVENIXGameConstants", "coinBalance", 200);
		string popup = game.Run("tap MainMenuScript.onClickOnlineEvents", "show");
		Assert.Contains("PopUp/notEnoughCoin/notEnoughCoinText: You've 200 coins.\nYou need 500 coins to unlock this mode.", popup);
		// Tapping unlock anyway leaves the not-enough text up, takes no coins, and keeps the flag
		// at 0.
		Assert.Contains("PopUp/notEnoughCoin/notEnoughCoinText", game.Run("tap PopUp.onClickUnlockStyleEvent", "wait 1", "show"));
		Assert.Equal(200, Coins(game));
		Assert.Equal(0, game.Static("RALVENIXGameConstants", "multiPlayer_Unlocked"));
	}

	[Fact]
	public void StoreListsThePacksInOrderWithTheRunningOfferAndBillingDeclines()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OfferTimed(game);
		// StoreOrderData is a comma-separated list of slot names. A slot left out of it, bargain
		// here, is not shown, and the listed slots are laid out in the list's order.
		Set(game, "RALVENIXGameConstants", "StoreOrderData", "store_steal,store_budget,store_noads");
		string store = game.Run("tap MainMenuScript.openStore", "wait 1", "show");
		// Carriage returns are stripped so this two-line match holds whatever line ending the dump
		// uses.
		Assert.Contains("otherPacks/slot_steal/coins: 30,000\n  StoreShuffle/MainHolder/otherPacks/slot_steal/price: $4.99", store.Replace("\r", ""));
		Assert.Contains("otherPacks/slot_budget/coins: 5,000", store);
		Assert.DoesNotContain("slot_bargain", store);
		Assert.Contains("Store/removeAd/LocalizedPrizeRemoveAd: $2.99", store);
		Assert.Contains("special_offer/specialPack: 30000", store);
		Assert.Contains("special_offer/offer_price: $1.99", store);
		Assert.Contains("special_offer/actual_price: " + Struck, store);
		Assert.Matches(@"special_offer/timerText: \d+ Days", store);
		dynamic shuffle = game.Static("StoreShuffle", "instance");
		// Slot positions follow StoreOrderData: the first listed slot sits at y 0 and the second
		// 200 units below it.
		Assert.Equal(0f, shuffle.slot_steal.anchoredPosition.y);
		Assert.Equal(-200f, shuffle.slot_budget.anchoredPosition.y);
		// The log writer is taken before the taps so it captures their failure lines.
		StringWriter log = Log(game);
		// Neither buy is approved, so both are declined. The log names the offers product, and the
		// coin label and the balance stay at 500.
		Assert.Contains("Store/coinText: 500", game.Run("tap Store.buyProduct 3", "tap Store.buyProduct 10", "show"));
		Assert.Contains("purchase of com.ralnovan.itfs.offers failed: PaymentDeclined", log.ToString());
		Assert.Equal(500, Coins(game));
	}

	[Fact]
	public void TheFetchedRemoteConfigIsKeptForAnOfflineStart()
	{
		string data;
		using (StandInServer server = Server())
		using (GameSession online = new GameSession(server: server.Url))
		{
			online.Run("wait 5");
			data = online.DataDir;
		}
		using GameSession game = new GameSession(dataDir: data);
		game.Run("wait 5");
		// After the offline start, step "1" of the upsell sequence must promote coin pack 3.
		Assert.Equal("com.ralnovan.itfs.coinpack3", (string)((dynamic)game.Static("PromotionsManager", "UpsellSequence"))["1"]["promoted_iap_id"]);
	}

	[Fact]
	public void ADeclinedPurchaseChangesNothing()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10", "tap MainMenuScript.openStore", "wait 1");
		StringWriter log = Log(game);
		// The coin pack and remove-ads are both tried without approval.
		game.Run("tap Store.buyProduct 1", "tap Store.BuyNoAds");
		Assert.Contains("purchase of com.ralnovan.itfs.coinpack1 failed: PaymentDeclined", log.ToString());
		Assert.Contains("purchase of com.ralnovan.itfs.removeads failed: PaymentDeclined", log.ToString());
		Assert.Equal(500, Coins(game));
		// Besides the balance, the purchase counter, the pending-coins value and the remove-ads
		// flag must all stay at their starting values. The button keeps showing its $2.99 price.
		Assert.Equal(0, game.Static("RALVENIXGameConstants", "BUYCOUNTER"));
		Assert.Equal(0, game.Static("RALVENIXGameConstants", "IAP_COIN_TO_BE_ADDED"));
		Assert.False((bool)game.Static("RALVENIXGameConstants", "removeAds"));
		Assert.Contains("Store/removeAd/LocalizedPrizeRemoveAd: $2.99", game.Run("show"));
	}

	[Fact]
	public void AnApprovedPurchaseAddsTheCoinsAndRemovesAdsOnce()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10", "tap MainMenuScript.openStore", "wait 1");
		Approve(game);
		// Pack 3 grants 30000 coins, so the balance becomes 500 + 30000 = 30500. The same purchase
		// turns on removeAds, so the remove-ads button shows Purchased, and it sets GracePlay to
		// 1000.
		string store = game.Run("tap Store.buyProduct 3", "show");
		Assert.Contains("Store/coinText: 30500", store);
		Assert.Contains("Store/removeAd/LocalizedPrizeRemoveAd: Purchased", store);
		Assert.True((bool)game.Static("RALVENIXGameConstants", "removeAds"));
		Assert.Equal(1000, game.Static("RALVENIXGameConstants", "GracePlay"));
		// This buy has no approval of its own, so the balance is expected to stay at 30500.
		game.Run("tap Store.buyProduct 1");
		Assert.Equal(30500, Coins(game));
	}

	[Fact]
	public void PaidNoAdsAndUnlockAllGrantWhatTheyAreFor()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10", "tap MainMenuScript.openStore", "wait 1");
		Approve(game);
		// Buying remove-ads on its own sets the same removeAds flag and the same GracePlay of 1000
		// that pack 3 does.
		Assert.Contains("Store/removeAd/LocalizedPrizeRemoveAd: Purchased", game.Run("tap Store.BuyNoAds", "show"));
		Assert.True((bool)game.Static("RALVENIXGameConstants", "removeAds"));
		Assert.Equal(1000, game.Static("RALVENIXGameConstants", "GracePlay"));
		Approve(game);
		// Product 0 unlocks all outfits instead of adding coins, so the balance stays at 500.
		game.Run("tap Store.buyProduct 0");
		Assert.True((bool)game.Static("RALVENIXGameConstants", "unlockAllOutfits"));
		Assert.Equal(500, Coins(game));
	}

	[Fact]
	public void TheInGameTrayListsItsPacksAndBuysThroughBilling()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// The first dress goes on, then the balance is cut to 50. That is below the second dress's
		// 100-coin price, so tapping the second dress opens the in-game coin tray.
		OpenDiary(game, 2, 10);
		TapThumbnail(game, "dress_thumb_1");
		Set(game, "RALVENIXGameConstants", "coinBalance", 50);
		TapThumbnail(game, "dress_thumb_2");
		string tray = game.Run("show");
		// Each pack label's position in the dump is found. Requiring at[0] > 0 also fails when the
		// first label is missing, since IndexOf then gives -1, and the chain requires budget,
		// bargain, steal and hot deal in that order.
		int[] at = new[] { "store_budget/coinPack: 5,000", "store_bargain/coinPack: 12,000", "store_steal/coinPack: 30,000", "store_hotdeal/coinPack: 100,000" }.Select(p => tray.IndexOf(p)).ToArray();
		Assert.True(at[0] > 0 && at[0] < at[1] && at[1] < at[2] && at[2] < at[3], tray);
		Assert.Contains("store_bargain/LocalizedCoinPackPrize: $1.99", tray);
		// CoinPackHandler#1 is the second tray pack, bargain at 12,000 coins. Tapped without
		// approval, it leaves the 50.
		game.Run("tap CoinPackHandler#1.buyProduct");
		Assert.Equal(50, Coins(game));
		Approve(game);
		// Approved, the same tap gives 50 + 12000 = 12050.
		Assert.Contains("InGame/totalCoinText: 12050", game.Run("tap CoinPackHandler#1.buyProduct", "show"));
	}

	[Fact]
	public void ThePromotionPopupShowsTheRunningOfferAndBuysThroughBilling()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OfferTimed(game);
		string popup = game.Run("tap MainMenuScript.openUpsellPopup", "wait 1", "show");
		Assert.Contains("MultipleUpsellOffers/offer1/offer_price: $1.99", popup);
		Assert.Contains("MultipleUpsellOffers/offer1/actual_price: " + Struck, popup);
		Assert.Matches(@"MultipleUpsellOffers/offer1/time: \d+ Days", popup);
		dynamic promo = game.Static("PromotionsManager", "instance");
		StringWriter log = Log(game);
		// The buy handler is called directly, with the first offer image's game object as its
		// argument. The first call is declined; the second comes after an approval.
		promo.BuySpecialOffer(promo.multipleOfferImage[0].gameObject);
		Assert.Contains("purchase of com.ralnovan.itfs.offers failed: PaymentDeclined", log.ToString());
		Assert.Equal(500, Coins(game));
		Approve(game);
		promo.BuySpecialOffer(promo.multipleOfferImage[0].gameObject);
		// Two frames run before the dump, which must show 500 + 30000 = 30500 on the main menu.
		Assert.Contains("MainMenu/totalCoinMainMenu: 30500", game.Run("frames 2", "show"));
		Assert.Equal(1000, game.Static("RALVENIXGameConstants", "GracePlay"));
		// The single approval was used by the offer, so the upsell buy of pack 3 is declined.
		game.Run("tap PromotionsManager.BuyUpsellOffer");
		Assert.Contains("purchase of com.ralnovan.itfs.coinpack3 failed: PaymentDeclined", log.ToString());
	}

	[Fact]
	public void TheEndScreenOffersInRotationAndPromotesAfterTheImpressions()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// EndScreenCounter is set to 1 before the level is played; the end screen is then expected
		// to show the coin offer.
		Set(game, "AlsoPlayManager", "EndScreenCounter", 1);
		string end = EndScreen(game, 10);
		Assert.Contains("offerSinglePlayer/offline_offer_price: $1.99", end);
		Assert.Contains("offerSinglePlayer/offline_actual_price: " + Struck, end);
		Assert.Matches(@"offerSinglePlayer/timerTextOffline: \d+ Days", end);
		StringWriter log = Log(game);
		game.Run("tap EndScreenOffer.buyProduct");
		Assert.Contains("purchase of com.ralnovan.itfs.offers failed: PaymentDeclined", log.ToString());
		// 512 is the 500 start plus the 12 coins the level pays. The declined offer adds nothing.
		Assert.Equal(512, Coins(game));
		// With the impression counter at 4, one more increment brings up the promotion for pack 6:
		// 1,000,000 coins at $49.99.
		Set(game, "PromotionsManager", "IngameImpressionCounter", 4);
		game.Call("PromoCaching", "incrementPromoCounter");
		string promo = game.Run("wait 1", "show");
		Assert.Contains("PromotionsManager/IAP/IAPCOIN: 1000000", promo);
		Assert.Contains("PromotionsManager/IAP/IAPPRIZE: $49.99", promo);
		game.Run("tap PromotionsManager.BuyPromotionOffer");
		Assert.Contains("purchase of com.ralnovan.itfs.coinpack6 failed: PaymentDeclined", log.ToString());
		Assert.Equal(512, Coins(game));
	}

	[Fact]
	public void LaterEndScreensRotateTheServedOffersAndTheCrossPromotion()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game, 10);
		StringWriter log = Log(game);
		// Replays 2, 3 and 4 give the end screens at indexes 0 to 2. The second end screen shows
		// the $1.99 offer and the fourth the $2.99 one. In between, the second cross-promotion is
		// logged as shown.
		string[] ends = Enumerable.Range(2, 3).Select(_ => Replay(game)).ToArray();
		Assert.Contains("offerSinglePlayer/offline_offer_price: $1.99", ends[0]);
		Assert.Contains("alsoplay_endscreen{action=shown, alsoplay=alsoplay_2", log.ToString());
		Assert.Contains("offerSinglePlayer/offline_offer_price: $2.99", ends[2]);
		// No exception may appear in the log across the three replays.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void CrossPromotionShowsTheCachedBannerAndOpensItsStoreUrl()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game, 10);
		dynamic also = game.Static("AlsoPlayManager", "instance");
		// The server's banner loads as a 64-pixel-wide texture and is cached as
		// alsoplay_1.alsoplay in the persistent folder.
		Assert.Equal(64, also.AlsoPlayRawImage_SinglePlayer.texture.width);
		Assert.True(File.Exists(Path.Combine(game.DataDir, "persistent", "alsoplay_1.alsoplay")));
		Assert.Contains("last url: https://www.stylegame.example/games/1", game.Run("tap AlsoPlayManager.openPromotedApp", "show"));
	}

	[Fact]
	public void OfflineTheEndScreenShowsTheBundledBanner()
	{
		using GameSession game = new GameSession();
		// No server is given, so the end screen uses the bundled offline campaign and
		// AlsoPlayCounter reads -1.
		EndScreen(game, 10);
		dynamic also = game.Static("AlsoPlayManager", "instance");
		Assert.Equal("fd_in_intfs_android_offline", also.campaign);
		Assert.Equal(-1, game.Static("AlsoPlayManager", "AlsoPlayCounter"));
	}

	[Fact]
	public void TheLevelBonusAddsItsCoinsAndRaisesTheNextBonus()
	{
		using GameSession game = new GameSession();
		Set(game, "RALVENIXGameConstants", "multiPlayer_Unlocked", 1);
		OpenDiary(game, 2, 10);
		TapThumbnail(game, "dress_thumb_1");
		// LevelsPlayed is set to 4 before the look is sent, and this end screen then offers a
		// 50-coin level bonus.
		Set(game, "RALVENIXGameConstants", "LevelsPlayed", 4);
		string end = game.Run("tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3", "show");
		Assert.Matches(@"PopUp/levelBonus/BonusCoinText: [^\n]*\n[^\n]* 50 coins", end);
		// Taking the bonus gives 500 + 12 + 50 = 562 and raises the next bonus from 50 to 60.
		Assert.Contains("ScoreHandler/totalCoin: 562", game.Run("tap PopUp.getBonus", "wait 1", "show"));
		Assert.Equal(60, game.Static("RALVENIXGameConstants", "LevelBonus"));
	}
}
