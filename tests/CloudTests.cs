// Sign-in, achievements, cloud save and reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

/// <summary>
/// This class shares the "game" collection with BootTests, so its sessions never run alongside
/// those.
/// </summary>
[Collection("game")]
public class CloudTests
{
	// What the stand-in's cloud holds: the game values of snapshot INTFS under a data folder.
	private static Dictionary<string, object> Snapshot(string dataDir)
	{
		using FileStream file = File.OpenRead(Path.Combine(dataDir, "cloud", "INTFS"));
#pragma warning disable SYSLIB0011
		// BinaryFormatter is obsolete, so its warning is silenced only around this call. The cast
		// throws if the file holds anything other than a GameSaveData.
		return ((GameSaveData)new BinaryFormatter().Deserialize(file)).gameValues;
#pragma warning restore SYSLIB0011
	}

	// A played game saved to the cloud: 3 levels, 100500 coins, dress_2 bought.
	private static string PlayedCloud()
	{
		using GameSession game = new GameSession();
		// The cheat raises coins to 100500. The level count and the dress_2 unlock are set
		// directly, and then SaveAll writes them to cloud/INTFS.
		game.Run("wait 20", "tap MainMenuScript.CheatCoins");
		Set(game, "RALVENIXGameConstants", "LevelsPlayed", 3);
		game.Call("RALVENIXGameConstants", "UpdateItemOnCloud", "dress_2");
		game.Run("tap GameSave.SaveAll");
		// The folder must outlive the disposed session, because callers read its cloud file
		// afterwards.
		return game.DataDir;
	}

	// A new start on a fresh data folder that shares the cloud of another.
	private static GameSession FreshWithCloud(string from)
	{
		string dir = TempDir();
		Directory.CreateDirectory(Path.Combine(dir, "cloud"));
		// Only the cloud file is copied, so local progress starts new. This is why local shows
		// Levels 1 and Coins 500 against the cloud's 3 and 100500.
		File.Copy(Path.Combine(from, "cloud", "INTFS"), Path.Combine(dir, "cloud", "INTFS"));
		return new GameSession(dataDir: dir);
	}

	private static bool Unlocked(GameSession game, string item)
	{
		IEnumerable dresses = (IEnumerable)Member(Datas(game), "dresses");
		// First throws if no dress has that scoreMap, so a wrong item name fails the test instead
		// of returning false.
		return dresses.Cast<dynamic>().First(d => d.scoreMap == item).lockState == "unlocked";
	}

	private static bool SignedIn(GameSession game)
	{
		return (bool)game.Call("Prime31.PlayGameServices", "isSignedIn");
	}

	[Fact]
	public void SignInFromSettingsKeepsThePlayer()
	{
		using StandInServer server = Server();
		using GameSession game = SignedOut(server.Url);
		game.Run("wait 20");
		Assert.False(SignedIn(game));
		game.Run("tap MainMenuScript.onClickSettingBtn", "tap Settings.SignIn");
		Assert.True(SignedIn(game));
		Assert.Equal("player1", game.Static("RALVENIXGameConstants", "googlePlayerId"));
		Assert.Equal("Local Player", game.Static("RALVENIXGameConstants", "googlePlayerName"));
		Assert.EndsWith("player1.png", (string)game.Static("RALVENIXGameConstants", "googlePlayerAvatarUrl"));
	}

	[Fact]
	public void SubmittingALookRecordsAnAchievement()
	{
		using GameSession game = new GameSession();
		Assert.Contains("scenes: ScoreScene", EndScreen(game));
		// Getting to the score screen includes submitting a look, and that is what records the
		// first-vote achievement.
		Assert.Contains("achievement_vote_first_time", (IEnumerable<string>)game.Static("Prime31.PlayGameServices", "UnlockedAchievements"));
	}

	[Fact]
	public void SaveAfterALevelIsFoundOnAFreshStart()
	{
		using GameSession played = new GameSession();
		Assert.Contains("totalCoin: 512", EndScreen(played));
		Dictionary<string, object> cloud = Snapshot(played.DataDir);
		Assert.Equal(3, cloud["LevelsPlayed"]);
		// The cloud snapshot holds the same 512 coins that the end screen shows.
		Assert.Equal(512, cloud["coinBalance"]);
		using GameSession fresh = FreshWithCloud(played.DataDir);
		fresh.Run("wait 20");
		object save = fresh.Static("GameSave", "instance");
		dynamic found = Member(save, "dataFromCloud");
		// The fresh start has only the cloud file, so the three levels seen here prove it
		// downloaded the save.
		Assert.Equal(3, found.gameValues["LevelsPlayed"]);
	}

	[Fact]
	public void AchievementDashboardShowsSignsInOrToastsOffline()
	{
		using (GameSession offline = new GameSession())
		{
			// With no server, the dashboard does not open and the game shows the no-connection
			// toast instead.
			Assert.Contains("last toast: No Internet Connection", offline.Run("wait 20", "tap MainMenuScript.showAchievements", "show"));
		}
		using StandInServer server = Server();
		using GameSession game = SignedOut(server.Url);
		game.Run("wait 20");
		Assert.False(SignedIn(game));
		// While signed out, the first tap only signs in; the second tap reaches the dashboard and
		// leaves "(none)" as its notice.
		game.Run("tap MainMenuScript.showAchievements");
		Assert.True(SignedIn(game));
		game.Run("tap MainMenuScript.showAchievements");
		Assert.Equal("(none)", ((IDictionary)game.Static("UnityEngine.EngineHost", "LastNotices"))["achievements"]);
	}

	[Fact]
	public void SampleRoundTripsItsValues()
	{
		using GameSession game = new GameSession(scene: "AndroidCloudSaveDemo");
		// Input fields are picked by index, with #0 holding the integer and #2 the string.
		game.Run("frames 3", "tap InputField#0.set_text 42", "tap InputField#2.set_text hello");
		game.Run("tap AndroidCloudSaveDemoScript.SetInt01", "tap AndroidCloudSaveDemoScript.SetString01", "tap AndroidCloudSaveDemoScript.Save");
		Assert.True(File.Exists(Path.Combine(game.DataDir, "cloud", "INTFS")));
		// The fields are overwritten first, so the 42 and "hello" checked below can only come back
		// through Load.
		game.Run("tap InputField#0.set_text 0", "tap InputField#2.set_text x");
		string shown = game.Run("tap AndroidCloudSaveDemoScript.Load", "show");
		Assert.Contains("input_Int01 [input]: 42", shown);
		Assert.Contains("input_String01 [input]: hello", shown);
	}

	[Fact]
	public void CloudAndLocalDifferThenRestoringTheCloudWritesItsValues()
	{
		string played = PlayedCloud();
		using GameSession game = FreshWithCloud(played);
		string menu = game.Run("wait 20", "tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2", "show");
		// The warning compares the fresh local start (1 level, 500 coins) with the played cloud
		// save (3 levels, 100500 coins).
		Assert.Contains("CloudWarning/localData_Text: Levels: 1\nCoins: 500", menu);
		Assert.Contains("CloudWarning/CloudData_Text: Levels: 3\nCoins: 100500", menu);
		// Choosing the cloud copy and confirming writes all three cloud values back, and then the
		// acknowledgement object appears.
		game.Run("tap CloudSaveAlerts.onClickCloudSave", "tap CloudSaveAlerts.perfomAction");
		Assert.Equal(100500, game.Static("RALVENIXGameConstants", "coinBalance"));
		Assert.Equal(3, game.Static("RALVENIXGameConstants", "LevelsPlayed"));
		Assert.True(Unlocked(game, "dress_2"));
		Assert.NotNull(game.Call("UnityEngine.GameObject", "Find", "CloudLoadAcknowledgement"));
	}

	[Fact]
	public void ARestartOnItsOwnUnchangedCloudAsksNothing()
	{
		string played = PlayedCloud();
		using GameSession game = new GameSession(dataDir: played);
		string menu = game.Run("wait 20", "tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2", "show");
		Assert.Contains("scenes: MainMenu", menu);
		Assert.DoesNotContain("cloudLoadWarning", menu);
		// The session reuses the folder that wrote the cloud save, so local and cloud agree and
		// the played 100500 coins stay without a prompt.
		Assert.Equal(100500, Coins(game));
	}

	[Fact]
	public void KeepingLocalSavesItToTheCloud()
	{
		using GameSession game = FreshWithCloud(PlayedCloud());
		// Keeping local and confirming, followed by ten seconds of waiting, uploads the 500-coin
		// local state over the 100500 in the cloud.
		game.Run("wait 20", "tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2", "tap CloudSaveAlerts.onClickLocalSave", "tap CloudSaveAlerts.perfomAction", "wait 10");
		Assert.Equal(500, game.Static("RALVENIXGameConstants", "coinBalance"));
		Assert.Equal(500, Snapshot(game.DataDir)["coinBalance"]);
	}

	[Fact]
	public void NewGameResetsProgressAndUploadsTheEmptySave()
	{
		using GameSession game = FreshWithCloud(PlayedCloud());
		// The cloud save is restored first, so the new game really has progress to throw away.
		game.Run("wait 20", "tap PrivacyPolicyScript.AcceptRALVENIXPrivayPolicy", "wait 2", "tap CloudSaveAlerts.onClickCloudSave", "tap CloudSaveAlerts.perfomAction");
		// The profile folder is made here so the test can check that a new game deletes it.
		Directory.CreateDirectory(Path.Combine(game.DataDir, "persistent", "Profile", "SinglePlayer"));
		game.Run("tap CloudSaveAlerts.onClickNewSave", "tap CloudSaveAlerts.perfomAction", "wait 10");
		Assert.Contains("scenes: MainMenu", game.Run("show"));
		Assert.Equal(0, game.Static("RALVENIXGameConstants", "LevelsPlayed"));
		Assert.Equal(500, game.Static("RALVENIXGameConstants", "coinBalance"));
		Assert.False(Unlocked(game, "dress_2"));
		Assert.False(Directory.Exists(Path.Combine(game.DataDir, "persistent", "Profile", "SinglePlayer")));
		// GetValueOrDefault treats a save without LevelsPlayed as 0, so an emptied save passes the
		// same as one that says 0.
		Assert.NotEqual(3, Snapshot(game.DataDir).GetValueOrDefault("LevelsPlayed", 0));
	}

	[Fact]
	public void EndScreenPromptsSignInAtMilestonesOnlyWhenSignedOut()
	{
		using GameSession game = SignedOut();
		Assert.Contains("scenes: ScoreScene", EndScreen(game));
		// At the contest reached by the end screen, no alert is shown.
		Assert.DoesNotContain("SignInAlert", game.Run("show"));
		dynamic datas = Datas(game);
		// contestId is set directly to 4, a contest for which the sign-in alert is shown while
		// signed out.
		datas.contestId = 4;
		Assert.Contains("SignInAlert/cloudText: Sign in with Google Play Games", game.Run("tap googleCloudAlert.showSignInAlert", "show"));
		game.Run("tap googleCloudAlert.CloseAlert");
		datas.contestId = 9;
		game.Call("GooglePlus", "SignIn");
		// A few frames let the sign-in finish, so the alert at contest 9 is checked with the
		// player signed in.
		game.Run("frames 3");
		Assert.DoesNotContain("SignInAlert", game.Run("tap googleCloudAlert.showSignInAlert", "show"));
	}
}
