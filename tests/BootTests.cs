// Boot to the main menu: Preloader, Intro, MainMenu (issue "Boot to the main menu").
using System;
using System.IO;
using Xunit;

[Collection("game")]
public class BootTests
{
	[Fact]
	public void OfflineBootReachesTheMainMenuWithTheStartingBalance()
	{
		using GameSession game = new GameSession();
		string preloader = game.Run("frames 5", "show");
		Assert.Contains("Preloader: ", preloader);
		Assert.Contains("GameDatas[GameDatas]", preloader);
		Assert.Contains("scenes: Intro", game.Run("wait 2", "show"));
		Assert.True(File.Exists(Path.Combine(game.DataDir, "persistent", "starFD.db")));
		string menu = game.Run("wait 10", "show");
		Assert.Contains("scenes: MainMenu", menu);
		Assert.Contains("totalCoinMainMenu: " + game.Static("RALVENIXGameConstants", "IngameCoin"), menu);
	}

	[Fact]
	public void BackKeyOpensAndClosesTheExitPanelAndYesEnds()
	{
		using GameSession game = new GameSession();
		game.Run("wait 2");
		Assert.Equal("Intro", game.Run("show").Split(' ')[1]);
		game.Run("key Escape");
		Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "exitPanel"));
		game.Run("key Escape");
		Assert.Null(game.Call("UnityEngine.GameObject", "Find", "exitPanel"));
		game.Run("tap IntroScript.yesExit");
		Assert.True((bool)game.Static("UnityEngine.EngineHost", "QuitRequested"));
	}

	[Fact]
	public void CheatCoinsAddsOneHundredThousand()
	{
		using GameSession game = new GameSession();
		game.Run("wait 20");
		Assert.Contains("totalCoinMainMenu: 100500", game.Run("tap MainMenuScript.CheatCoins", "show"));
	}
}
