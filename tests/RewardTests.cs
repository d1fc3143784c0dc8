// Free gift box and rewarded videos on the end screen.
using System.Reflection;
using Xunit;

[Collection("game")]
public class RewardTests
{
	[Fact]
	public void DoublingTheLevelsCoinsWithAVideoAddsTheDoubleCoinReward()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		// The end screen's total must be 512. The doubling reward is read from the live instance
		// rather than fixed here.
		string end = EndScreen(game);
		Assert.Contains("totalCoin: 512", end);
		int reward = ((dynamic)game.Static("ScoreHandlerScript", "instance")).doubleCoinReward;
		Assert.Contains("ScoreHandler/doubleCoinSingle: " + reward, end);
		string shown = game.Run("tap ScoreHandlerScript.doubleCoins", "show");
		Assert.Contains("totalCoin: " + (512 + reward), shown);
		// The trailing colon matches only the doubleCoin entry, not doubleCoinSingle, so this
		// checks that the doubling offer is gone.
		Assert.DoesNotContain("ScoreHandler/doubleCoin:", shown);
		Assert.Equal(512 + reward, game.Static("RALVENIXGameConstants", "coinBalance"));
	}

	[Fact]
	public void TheGiftBoxPaysItsCoinsAndRestartsTheTimer()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game);
		game.Run("wait 1");
		// Before a box is opened, the reward button shows its blip and hides its timer.
		dynamic button = Active(game, "RewardButton");
		Assert.True(button.blip.gameObject.activeSelf);
		Assert.False(button.timer.gameObject.activeSelf);
		int balance = Coins(game);
		dynamic box = OpenABox(game);
		string won = game.Run("show");
		Assert.Contains("scenes: ScoreScene, PopUp, Rewards", won);
		Assert.Contains("CoinsWonPanel/CoinsWon: " + box.coins, won);
		Assert.Equal(balance + (int)box.coins, game.Static("RALVENIXGameConstants", "coinBalance"));
		// After collecting, the button counts down from just under 24 hours, and the box can no
		// longer be tapped.
		string locked = game.Run("tap RewardInterface.CloseCoinsWonPanel", "wait 1", "show");
		Assert.Matches(@"RewardButton/timer: 23:59:\d\d", locked);
		Assert.False((bool)box.BoxButton.interactable);
	}

	[Fact]
	public void OfflineTheGiftButtonShowsTheNetworkAlert()
	{
		using GameSession game = new GameSession();
		EndScreen(game);
		Assert.Contains("last alert: NO INTERNET CONNECTION.", game.Run("tap RewardButton.OpenRewardScreen", "show"));
	}

	// From the online end screen: Rewards, the first box tapped; returns the box.
	static dynamic OpenABox(GameSession game)
	{
		// OpenABox opens the rewards screen and taps the first box, then lets 20 frames pass so
		// the box can open and pay out.
		game.Run("wait 1", "tap RewardButton.OpenRewardScreen", "wait 2");
		dynamic box = ((dynamic)game.Static("RewardInterface", "instance")).Rboxes[0];
		Press(game, box.BoxButton, 20);
		return box;
	}

	[Fact]
	public void AVideoDoublesTheBoxsCoinsAndTheScreenClosesAfterItsDelay()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game);
		int coins = OpenABox(game).coins;
		dynamic gift = game.Static("RewardInterface", "instance");
		// The opened box shows the first open-box sprite.
		Assert.Same(gift.BoxOpen[0], gift.BoxWon.sprite);
		// The balance is read after the box has paid. The video then adds the box's coins once
		// more, so the panel shows double while the balance rises by one box's worth.
		int balance = Coins(game);
		Assert.Contains("CoinsWonPanel/CoinsWon: " + (2 * coins), game.Run("tap RewardInterface.WatchVideoToDoubleCoins", "show"));
		Assert.Equal(balance + coins, game.Static("RALVENIXGameConstants", "coinBalance"));
		// After 6 seconds, the won panel has closed by itself, and no exception was recorded along
		// the way.
		Assert.DoesNotContain("CoinsWonPanel", game.Run("wait 6", "show"));
		Assert.Empty((System.Collections.IEnumerable)game.Static("UnityEngine.EngineHost", "Exceptions"));
	}

	[Fact]
	public void WhileWaitingAVideoOpensTheBoxesForPicking()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game);
		dynamic box = OpenABox(game);
		// Closing the won panel shows the waiting panel. Watching the reset video hides it and
		// makes the box tappable again.
		Assert.Contains("TimeRemainingPanel/TimerText: 23:59:", game.Run("tap RewardInterface.CloseCoinsWonPanel", "show"));
		Assert.DoesNotContain("TimeRemainingPanel", game.Run("tap RewardInterface.WatchVideoToResetRewardTimer", "show"));
		Assert.True((bool)box.BoxButton.interactable);
	}

	[Fact]
	public void AnInterstitialShowsOnceItsTimerHasPassedAndNotWhenAdsAreRemoved()
	{
		using GameSession game = new GameSession();
		game.Run("wait 8");
		// The interstitial timer is read and written directly through its static field.
		FieldInfo timer = game.FindType("RALVENIXAdHelper").GetField("interstitialTimer");
		game.Call("RALVENIXAdHelper", "CheckForInterstitial", "");
		// With the timer at 10, the check leaves it unchanged. At 30 with removeAds set, it stays
		// 30. At 30 with removeAds cleared, an interstitial shows and the timer resets to 0.
		timer.SetValue(null, 10f);
		game.Call("RALVENIXAdHelper", "CheckForInterstitial", "");
		Assert.Equal(10f, timer.GetValue(null));
		timer.SetValue(null, 30f);
		game.Call("RALVENIXGameConstants", "set_removeAds", true);
		game.Call("RALVENIXAdHelper", "CheckForInterstitial", "");
		Assert.Equal(30f, timer.GetValue(null));
		game.Call("RALVENIXGameConstants", "set_removeAds", false);
		game.Call("RALVENIXAdHelper", "CheckForInterstitial", "");
		Assert.Equal(0f, timer.GetValue(null));
	}

	[Fact]
	public void TheDailyRewardOpensFromTheEndScreenAndTheBackKeyClosesIt()
	{
		using GameSession game = new GameSession();
		EndScreen(game);
		// The daily reward scene must be listed on the first line of show, which names the loaded
		// scenes.
		Assert.Contains("DailyReward", game.Run("tap ScoreHandlerScript.openDailyRewards", "wait 1", "show").Split('\n')[0]);
		dynamic daily = Active(game, "NiobiumStudios.DailyRewardsInterface");
		Assert.True(daily.canvas.gameObject.activeSelf);
		// Two frames after the Escape key, the daily reward canvas is inactive.
		game.Run("key Escape", "frames 2");
		Assert.False(daily.canvas.gameObject.activeSelf);
	}
}
