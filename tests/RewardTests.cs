// Free gift box and rewarded videos on the end screen (issue 10).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[Collection("game")]
public class RewardTests
{
	// Plays Style Diary level 2 to the end screen, dressed in dress_1 (as DiaryTests does); returns what `show` printed.
	static string EndScreen(GameSession game)
	{
		game.Run("wait 8", "tap MainMenuScript.onClickStyleDiary", "wait 1", "tap EventButtonUtility#2.clickedButton", "wait 2");
		MethodInfo get = game.FindType("UnityEngine.GameObject").GetMethod("GetComponent", Type.EmptyTypes);
		dynamic thumb = ((IEnumerable)game.Call("UnityEngine.EngineHost", "SceneObjects")).Cast<dynamic>().Where(go => go.activeInHierarchy)
			.Select(go => (dynamic)get.MakeGenericMethod(game.FindType("ThumbnailScript")).Invoke(go, null)).First(c => c != null && c.image.sprite.name == "dress_thumb_1");
		((dynamic)get.MakeGenericMethod(game.FindType("UnityEngine.UI.Button")).Invoke(thumb.gameObject, null)).onClick.Invoke();
		return game.Run("frames 5", "tap InGameScript.onClickPreviewButton", "tap InGameScript.SendToClient", "wait 3", "show");
	}

	// The first active component of a type.
	static dynamic Active(GameSession game, string type)
	{
		MethodInfo get = game.FindType("UnityEngine.GameObject").GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(game.FindType(type));
		return ((IEnumerable)game.Call("UnityEngine.EngineHost", "SceneObjects")).Cast<dynamic>().Where(go => go.activeInHierarchy)
			.Select(go => (dynamic)get.Invoke(go, null)).First(c => c != null);
	}

	static StandInServer Server()
	{
		return new StandInServer(Program.FreePort(), StandInServer.DefaultContentDir(), Path.Combine(Path.GetTempPath(), "srv-" + Guid.NewGuid().ToString("N")));
	}

	[Fact]
	public void DoublingTheLevelsCoinsWithAVideoAddsTheDoubleCoinReward()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		Assert.Contains("totalCoin: 512", EndScreen(game));
		int reward = ((dynamic)game.Static("ScoreHandlerScript", "instance")).doubleCoinReward;
		string shown = game.Run("tap ScoreHandlerScript.doubleCoins", "show");
		Assert.Contains("totalCoin: " + (512 + reward), shown);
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
		dynamic button = Active(game, "RewardButton");
		Assert.True(button.blip.gameObject.activeSelf);
		Assert.False(button.timer.gameObject.activeSelf);
		int balance = (int)game.Static("RALVENIXGameConstants", "coinBalance");
		dynamic box = OpenABox(game);
		string won = game.Run("show");
		Assert.Contains("scenes: ScoreScene, PopUp, Rewards", won);
		Assert.Contains("CoinsWonPanel/CoinsWon: " + box.coins, won);
		Assert.Equal(balance + (int)box.coins, game.Static("RALVENIXGameConstants", "coinBalance"));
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
		game.Run("wait 1", "tap RewardButton.OpenRewardScreen", "wait 2");
		dynamic box = ((dynamic)game.Static("RewardInterface", "instance")).Rboxes[0];
		box.BoxButton.onClick.Invoke();
		game.Run("wait 1");
		return box;
	}

	[Fact]
	public void AVideoDoublesTheBoxsCoinsAndTheScreenClosesAfterItsDelay()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game);
		int coins = OpenABox(game).coins;
		int balance = (int)game.Static("RALVENIXGameConstants", "coinBalance");
		Assert.Contains("CoinsWonPanel/CoinsWon: " + (2 * coins), game.Run("tap RewardInterface.WatchVideoToDoubleCoins", "show"));
		Assert.Equal(balance + coins, game.Static("RALVENIXGameConstants", "coinBalance"));
		Assert.DoesNotContain("CoinsWonPanel", game.Run("wait 6", "show"));
	}

	[Fact]
	public void WhileWaitingAVideoOpensTheBoxesForPicking()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		EndScreen(game);
		dynamic box = OpenABox(game);
		Assert.Contains("TimeRemainingPanel/TimerText: 23:59:", game.Run("tap RewardInterface.CloseCoinsWonPanel", "show"));
		Assert.DoesNotContain("TimeRemainingPanel", game.Run("tap RewardInterface.WatchVideoToResetRewardTimer", "show"));
		Assert.True((bool)box.BoxButton.interactable);
	}

	[Fact]
	public void AnInterstitialShowsOnceItsTimerHasPassedAndNotWhenAdsAreRemoved()
	{
		using GameSession game = new GameSession();
		game.Run("wait 8");
		FieldInfo timer = game.FindType("RALVENIXAdHelper").GetField("interstitialTimer");
		game.Call("RALVENIXAdHelper", "CheckForInterstitial", "");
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
		Assert.Contains("DailyReward", game.Run("tap ScoreHandlerScript.openDailyRewards", "wait 1", "show").Split('\n')[0]);
		dynamic daily = Active(game, "NiobiumStudios.DailyRewardsInterface");
		Assert.True(daily.canvas.gameObject.activeSelf);
		game.Run("key Escape", "frames 2");
		Assert.False(daily.canvas.gameObject.activeSelf);
	}
}
