// Boot to the main menu: Preloader, Intro, MainMenu.
using System.IO;
using Xunit;

[Collection("game")]
public class BootTests
{
	[Fact]
	public void OfflineBootReachesTheMainMenuWithTheStartingBalance()
	{
		using GameSession game = new GameSession();
		// After five frames the listing still shows the Preloader scene, together with the
		// GameDatas object it creates.
		string preloader = game.Run("frames 5", "show");
		Assert.Contains("Preloader: ", preloader);
		Assert.Contains("GameDatas[GameDatas]", preloader);
		Assert.Contains("scenes: Intro", game.Run("wait 2", "show"));
		// By the time Intro is up, the database file has been written under the session's
		// persistent folder.
		Assert.True(File.Exists(Path.Combine(game.DataDir, "persistent", "starFD.db")));
		string menu = game.Run("wait 10", "show");
		Assert.Contains("scenes: MainMenu", menu);
		// The expected balance is read from the game's own IngameCoin constant, so a new starting
		// amount does not break the test.
		Assert.Contains("totalCoinMainMenu: " + game.Static("RALVENIXGameConstants", "IngameCoin"), menu);
	}

	[Fact]
	public void OnlineBootFetchesTheClockAndTuningKeptForTheNextOfflineStart()
	{
		// The content is copied to a fresh folder, so editing the tuning leaves the default server
		// content alone for other tests.
		string content = TempDir();
		CopyFolder(StandInServer.DefaultContentDir(), content);
		string tuning = Path.Combine(content, "data", "locked_item_coin.json");
		// Replace only matches the exact text, so the file's version goes from 2 to 5 and the
		// dress_2 price from 100 to 150. If the file's formatting differs, nothing changes and the
		// asserts below fail.
		File.WriteAllText(tuning, File.ReadAllText(tuning).Replace("\"version\": 2", "\"version\": 5").Replace("\"dress_2\": {\"coins\": \"100\"}", "\"dress_2\": {\"coins\": \"150\"}"));
		string data;
		// The session is disposed before the server, and the data folder is kept for the offline
		// start that follows.
		using (StandInServer server = new StandInServer(Program.FreePort(), content, Path.Combine(content, "state")))
		using (GameSession online = new GameSession(server.Url))
		{
			Assert.Contains("scenes: Intro", online.Run("wait 2", "show"));
			Assert.False((bool)Member(online.Static("DateMaster", "instance"), "isErrorConnect"));
			// Version 5 can only come from the edited server file, which proves the tuning was
			// fetched online.
			Assert.Equal(5f, online.Static("RALVENIXGameConstants", "LockItemCoinDataVersion"));
			Assert.Equal(1, online.Static("RALVENIXGameConstants", "sessionCount"));
			data = online.DataDir;
		}
		using GameSession offline = new GameSession(dataDir: data);
		offline.Run("wait 2");
		Assert.Equal(2, offline.Static("RALVENIXGameConstants", "sessionCount"));
		// For text such as dress_2":{"coins":"150"}, splitting on dress_2 and then on ':' leaves
		// "150"} in piece 2, and cutting at '}' leaves "150" with its quotes.
		Assert.Equal("\"150\"", Member(offline.Static("GameDatas", "instance"), "itemCoinage").ToString().Split("dress_2")[1].Split(':')[2].Split('}')[0]);
	}

	[Fact]
	public void TappingTheIntroOpensTheMainMenuAtOnce()
	{
		using GameSession game = new GameSession();
		game.Run("wait 2");
		// Without tapping, the menu only appears after the longer wait used in the first test.
		Assert.Contains("scenes: MainMenu", game.Run("tap IntroScript.onTapped", "show"));
	}

	[Fact]
	public void BackKeyOpensAndClosesTheExitPanelAndYesEnds()
	{
		using GameSession game = new GameSession();
		game.Run("wait 2");
		// Each back key flips the panel: the first opens it, the second closes it, and the third
		// reopens it so that "no" can close it.
		Assert.Contains("Intro/exitPanel", game.Run("key Escape", "show"));
		Assert.DoesNotContain("Intro/exitPanel", game.Run("key Escape", "show"));
		game.Run("key Escape");
		Press(game, game.Call("UnityEngine.GameObject", "Find", "noExit"));
		Assert.DoesNotContain("Intro/exitPanel", game.Run("show"));
		// The next back key flips the panel open again; yes there ends the game.
		game.Run("key Escape");
		Press(game, game.Call("UnityEngine.GameObject", "Find", "yesExit"));
		Assert.True((bool)game.Static("UnityEngine.EngineHost", "QuitRequested"));
	}

	private static void CopyFolder(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			// Each file keeps its path relative to the source root. CreateDirectory does nothing
			// for a folder that already exists, and File.Copy throws if the target file exists.
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
	}

	[Fact]
	public void CheatCoinsAddsOneHundredThousand()
	{
		using GameSession game = new GameSession();
		game.Run("wait 20");
		// 100500 is the starting 500 plus the cheat's 100000.
		Assert.Contains("totalCoinMainMenu: 100500", game.Run("tap MainMenuScript.CheatCoins", "show"));
	}
}
