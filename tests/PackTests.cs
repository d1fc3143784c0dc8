// Content packs: download on start, the pack items in the shop, a pack that fails or is missing.
using System;
using System.IO;
using System.Linq;
using Xunit;

[Collection("game")]
public class PackTests
{
	/// <summary>
	/// Checks that the first online start fetches both packs and records status 2 for each in
	/// prefs.json. The second start reuses the same data folder, so the deleted thumbnail staying
	/// absent shows that nothing was fetched again, while assetsDownloaded still reads true.
	/// </summary>
	[Fact]
	public void FirstOnlineStartDownloadsThePacksAndTheSecondDownloadsNothing()
	{
		using StandInServer server = Server();
		string thumb, data;
		using (GameSession first = new GameSession(server.Url))
		{
			first.Run("wait 8");
			data = first.DataDir;
			thumb = Path.Combine(data, "persistent", "DownloadedAssets", "dress_thumb", "dress_thumb_8.png.bytes");
			Assert.True(File.Exists(thumb));
			Assert.True((bool)first.Static("AssetDownloadHelper", "assetsDownloaded"));
			// Whitespace is stripped from prefs.json so the Contains checks below match however
			// the file is indented.
			string prefs = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(data, "prefs.json")), @"\s", "");
			Assert.Contains("\"allAssets_v1_status\":{\"int\":2}", prefs);
			Assert.Contains("\"allAssets_v2_status\":{\"int\":2}", prefs);
		}
		// Deleting one downloaded file between the runs is the probe: any new download of the
		// first pack would write it back.
		File.Delete(thumb);
		using GameSession second = new GameSession(server.Url, data);
		second.Run("wait 8");
		Assert.False(File.Exists(thumb));
		Assert.True((bool)second.Static("AssetDownloadHelper", "assetsDownloaded"));
	}

	[Fact]
	public void AnEarlierPackThatFailsStaysNotDownloadedAndIsFetchedOnTheNextStart()
	{
		// This folder serves as the broken server's content, where only the first pack exists and
		// is not a zip archive.
		string content = TempDir();
		Directory.CreateDirectory(Path.Combine(content, "content"));
		File.WriteAllText(Path.Combine(content, "content", "allAssets_v1.zip"), "not a zip");
		string data;
		using (StandInServer broken = new StandInServer(Program.FreePort(), content, Path.Combine(content, "state")))
		using (GameSession first = new GameSession(broken.Url))
		{
			first.Run("wait 8");
			data = first.DataDir;
			// The malformed first pack must stay at status 0 while the second pack reaches 2.
			Assert.Equal(0, PackStatus(first, 1));
			Assert.Equal(2, PackStatus(first, 2));
		}
		using StandInServer server = Server(Path.Combine(content, "good"));
		using GameSession second = new GameSession(server.Url, data);
		second.Run("wait 8");
		Assert.Equal(2, PackStatus(second, 1));
		Assert.True(File.Exists(Path.Combine(data, "persistent", "DownloadedAssets", "top", "top_7.png.bytes")));
		Assert.True((bool)second.Static("AssetDownloadHelper", "assetsDownloaded"));
	}

	[Fact]
	public void TheShopListsThePackItemsWithTheirDownloadedThumbnails()
	{
		// Offline, the shop shows the download button and lacks pack items such as swim_thumb_7.
		using (GameSession offline = new GameSession())
		{
			OpenDiary(offline, 0);
			Assert.NotNull(offline.Call("UnityEngine.GameObject", "Find", "downloadButton(Clone)"));
			Assert.DoesNotContain("swim_thumb_7", Thumbs(offline));
		}
		using StandInServer server = Server();
		using GameSession game = new GameSession(server.Url);
		OpenDiary(game, 0);
		// Thumbs sorts the names, so the three pack thumbnails show up together in this order once
		// they are in the shop.
		Assert.Contains("swim_thumb_4,swim_thumb_7,swim_thumb_8", Thumbs(game));
		Assert.Null(game.Call("UnityEngine.GameObject", "Find", "downloadButton(Clone)"));
	}

	[Fact]
	public void TheGamesDownloadButtonDownloadsThePacksWithProgressAndReturnsToTheGameWithTheNewItems()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession();
		OpenDiary(game, 0);
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		PressDownload(game);
		// Two frames after the press, the progress text reports the first of two packs.
		Assert.Contains("Loading...1/2", game.Run("frames 2", "show"));
		Assert.DoesNotContain("PopUp", game.Run("wait 1", "show"));
		Assert.Contains("swim_thumb_4,swim_thumb_7,swim_thumb_8", Thumbs(game));
		Assert.Null(game.Call("UnityEngine.GameObject", "Find", "downloadButton(Clone)"));
	}

	[Fact]
	public void AServerThatStopsMidwayGivesTheTimeoutPopupWithTipsMeanwhileAndThePackStaysNotDownloaded()
	{
		// This server is not in a using block because the test stops it by hand midway through the
		// download.
		StandInServer server = Server();
		using GameSession game = new GameSession();
		OpenDiary(game, 0);
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		PressDownload(game);
		game.Run("frames 3");
		// Three frames after the press, the server stops. Per the asserts below, the first pack
		// has completed by then and the second is cut off.
		server.Dispose();
		string waiting = game.Run("wait 5", "show");
		Assert.Contains("Loading...2/2", waiting);
		Assert.Matches(@"LoadingAssetsTextDisplay/tip: Tip: \w", waiting);
		Assert.DoesNotContain("PopUp/downloadTimeout", waiting);
		// The timeout popup is absent after 5 seconds but present after 16 more, while the loading
		// text and a tip stay up in between.
		Assert.Contains("PopUp/downloadTimeout", game.Run("wait 16", "show"));
		Assert.Equal((2, 0), (PackStatus(game, 1), PackStatus(game, 2)));
		Assert.False((bool)game.Static("AssetDownloadHelper", "assetsDownloaded"));
	}

	[Fact]
	public void APackMissingOnTheServerGivesTheTimeoutPopupAndStaysNotDownloaded()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession();
		OpenDiary(game, 0);
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		// An address where the server has no pack: the pack's name goes into the query, not the path.
		Set(game, "RALVENIXGameConstants", "DownloadableContentURL", "https://cdn.stylegame.example/content/none?pack=");
		PressDownload(game);
		Assert.Contains("PopUp/downloadTimeout", game.Run("wait 1", "show"));
		// A status of 0 covers both a missing key and a stored 0, as PackStatus returns 0 when the
		// key is absent.
		Assert.Equal((0, 0), (PackStatus(game, 1), PackStatus(game, 2)));
		Assert.False((bool)game.Static("AssetDownloadHelper", "assetsDownloaded"));
	}

	[Fact]
	public void TooLittleFreeSpaceShowsNotEnoughSpaceKeepsThePacksNotDownloadedAndALaterStartWithRoomFetchesThem()
	{
		using StandInServer server = Server();
		string data;
		using (GameSession game = new GameSession(server.Url))
		{
			data = game.DataDir;
			// The free space is set before any wait, so the download started at boot already sees
			// it.
			game.Call("SimpleDiskUtils.DiskUtils", "SetFreeSpaceForTest", 23);
			// Only log lines written from here on are captured. The missing "Asset Bundle |
			// Complete" line shows that no bundle finished.
			StringWriter log = Log(game);
			Assert.Contains("PopUp/NotEnoughSpace", game.Run("wait 3", "show"));
			// PackStatus parses only digits, so a sum of 0 means both statuses are 0.
			Assert.Equal(0, PackStatus(game, 1) + PackStatus(game, 2));
			Assert.False(Directory.Exists(Path.Combine(game.DataDir, "persistent", "DownloadedAssets", "top")));
			Assert.False((bool)game.Static("AssetDownloadHelper", "assetsDownloaded"));
			Assert.DoesNotContain("Asset Bundle | Complete", log.ToString());
		}
		using GameSession later = new GameSession(server.Url, data);
		later.Run("wait 8");
		Assert.Equal((2, 2), (PackStatus(later, 1), PackStatus(later, 2)));
		Assert.True((bool)later.Static("AssetDownloadHelper", "assetsDownloaded"));
	}

	// Presses the download button the shop shows without the packs.
	private static void PressDownload(GameSession game) => Press(game, game.Call("UnityEngine.GameObject", "Find", "downloadButton(Clone)"), 0);

	/// <summary>
	/// Sprites may be null, giving null names. Sorting makes the joined string independent of the
	/// shuffled list order.
	/// </summary>
	private static string Thumbs(GameSession game) => string.Join(",", All(game, "ThumbnailScript").Select(c => (string)c.image.sprite?.name).OrderBy(n => n));

	/// <summary>
	/// Reads prefs.json from disk on each call, finds the pack's status key, then takes the first
	/// "int": number after it. For example, {"allAssets_v2_status":{"int":2}} with pack 2 gives 2.
	/// A key that is not in the file gives 0.
	/// </summary>
	private static int PackStatus(GameSession game, int pack)
	{
		string prefs = File.ReadAllText(Path.Combine(game.DataDir, "prefs.json"));
		int at = prefs.IndexOf("\"allAssets_v" + pack + "_status\"");
		return at < 0 ? 0 : int.Parse(System.Text.RegularExpressions.Regex.Match(prefs.Substring(at), @"""int"":\s*(\d+)").Groups[1].Value);
	}
}
