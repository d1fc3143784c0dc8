// Voting, winners, won events and registration against the stand-in server.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[Collection("game")]
public class CommunityTests
{
	// Main menu -> unlock voting with coins -> vote list -> first event -> three looks voted.
	static string OpenVoteEvent(GameSession game, int row)
	{
		// Unlocking voting is paid from the starting coins. The list's first winner entry must be
		// Sunset before a row is tapped.
		string list = game.Run("wait 10", "tap MainMenuScript.onClickVote", "tap PopUp.onClickUnlockVote", "wait 1", "show");
		Assert.Contains("contentHolderWinner item at (0,1)/eventText: Sunset", list);
		// row picks which vote button is tapped. Row 1 is the event with no looks, as the sign-in
		// test shows.
		game.Run("tap VoteButtonUtility#" + row + ".onClick", "wait 1");
		return game.Run("show");
	}

	[Fact]
	public void VoteSendsEveryLookToTheServerAndPaysTheReward()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		string voting = OpenVoteEvent(game, 0);
		Assert.Contains("scenes: Voting", voting);
		Assert.Contains("Voting/imageVoted: 1/3", voting);
		int before = Coins(game);
		// Scores 4, 2 and 5 go to the three looks in turn. The reward of 60 is paid after the
		// third, and the balance rises by exactly that.
		game.Run("tap VotingDetail.onVoteScoreClick 4", "tap VotingDetail.showNextImage", "tap VotingDetail.onVoteScoreClick 2", "tap VotingDetail.showNextImage");
		string end = game.Run("tap VotingDetail.onVoteScoreClick 5", "tap VotingDetail.showNextImage", "show");
		Assert.Contains("voteEndScreen/rewardCoinsText: 60", end);
		Assert.Equal(before + 60, Coins(game));
		// server.Votes maps a look id to the score it received, so this pins both which looks
		// reached the server and their scores.
		Assert.Equal(new[] { 4, 2, 5 }, new[] { "2001", "2002", "2003" }.Select(server.Votes));
	}

	[Fact]
	public void AVoteSentAgainAfterTheNetworkWasLostCountsOnce()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OpenVoteEvent(game, 0);
		game.Run("tap VotingDetail.onVoteScoreClick 4", "tap VotingDetail.showNextImage", "tap VotingDetail.onVoteScoreClick 2", "tap VotingDetail.showNextImage", "tap VotingDetail.onVoteScoreClick 5");
		// Clearing GAME_SERVER cuts off the running session, since sessions read it from the
		// process environment. The step after the third score fails; once the variable is
		// restored, the same step is repeated.
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		game.Run("tap VotingDetail.showNextImage");
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		game.Run("tap VotingDetail.showNextImage", "wait 1");
		// The server still holds exactly one score per look, so the resent vote counted once.
		Assert.Equal(new[] { 4, 2, 5 }, new[] { "2001", "2002", "2003" }.Select(server.Votes));
	}

	[Fact]
	public void WinnersListTheLeaderboardFromTheServerAndGoBackToTheList()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		string list = game.Run("wait 10", "tap MainMenuScript.onClickWin", "tap PopUp.onClickUnlockWinner", "wait 1", "show");
		Assert.Contains("item at (0,1)/eventNameText: Garden", list);
		// The list shows rank 2 for Garden. The board lists Amelia with 48, and the local player
		// appears as well.
		Assert.Contains("item at (0,1)/rankText: Your Rank:2", list);
		game.Run("tap WinnerButtonUtility.onClick", "wait 1");
		string board = game.Run("show");
		Assert.Contains("scenes: Winner", board);
		Assert.Contains("WinnerRow(Clone)/playerName: Amelia\n  Winner/winnerContentHolder/WinnerRow(Clone)/playerScore: 48", board);
		Assert.Contains("WinnerRow(Clone)/playerName: Local Player", board);
		Assert.Contains("scenes: OnlineEventsLists", game.Run("tap WinnerDetail.goBack", "wait 8", "show"));
	}

	[Fact]
	public void AWonEventIsListedAndCreditedOnce()
	{
		using StandInServer server = Server();
		string data;
		int credited;
		using (GameSession game = new GameSession(server: server.Url))
		{
			string menu = game.Run("wait 10", "show");
			// Assert.Single over the dump's lines makes sure Garden appears exactly once in the
			// won list.
			Assert.Single(menu.Split('\n'), line => line.EndsWith("winnerList/resultHolder/resultHolder item at (0,1)/eventNameText: Garden"));
			Assert.Contains("item at (0,1)/coinText: 150", menu);
			int before = Coins(game);
			// Claiming pays 150. The session then waits 2 seconds before its data directory is
			// reused.
			game.Run("tap PopUp.getReward");
			credited = Coins(game);
			Assert.Equal(before + 150, credited);
			game.Run("wait 2");
			data = game.DataDir;
		}
		using GameSession again = new GameSession(server: server.Url, dataDir: data);
		// A new session on the same data and server shows no popup and keeps the credited balance,
		// so the win is paid only once.
		Assert.DoesNotContain("PopUp", again.Run("wait 10", "show"));
		Assert.Equal(credited, Coins(again));
	}

	[Fact]
	public void OnTheFourthStartTheWonEventsCloseTheUnlockPromotionAndPayOnce()
	{
		using StandInServer server = Server();
		string data = TempDir();
		// Three starts with no server share one data directory. The fourth start, online, must
		// show the won events with the popup active.
		for (int i = 0; i < 3; i++)
		{
			using GameSession start = new GameSession(dataDir: data);
			start.Run("wait 3");
		}
		using GameSession game = new GameSession(server: server.Url, dataDir: data);
		string menu = game.Run("wait 10", "show");
		Assert.Contains("scenes: MainMenu, PopUp (active", menu);
		Assert.Single(Regex.Matches(menu, "eventNameText: Garden"));
		int before = Coins(game);
		// Claiming closes the popup, leaving the main menu active, and adds 150.
		Assert.Contains("scenes: MainMenu (active", game.Run("tap PopUp.getReward", "show"));
		Assert.Equal(before + 150, Coins(game));
	}

	[Fact]
	public void SigningInRegistersThePlayerWithTheServer()
	{
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		game.Run("wait 10", "tap GooglePlus.SignIn", "wait 1");
		// Form parses the body of the last request the server kept under "register".
		var registered = StandInServer.Form(server.Kept("register").Last());
		Assert.Equal("player1", registered["user_id"]);
		Assert.Equal("Local Player", registered["user_name"]);
		Assert.True(File.Exists(Path.Combine(game.DataDir, "persistent", "player1.png")));
	}

	[Fact]
	public void NotSignedInOpensTheSignInPopupAndAnEventWithoutLooksTheNoImagePanel()
	{
		using StandInServer server = Server();
		using (GameSession game = new GameSession(server: server.Url))
		{
			// Row 1's event has no looks, so the no-image panel opens.
			Assert.Contains("PopUp/NoImageToVotePanel", OpenVoteEvent(game, 1));
		}
		using GameSession declined = SignedOut(server.Url);
		// In the signed-out session, voting opens the sign-in panel over the event list.
		string popup = OpenVoteEvent(declined, 0);
		Assert.Contains("PopUp/SignInPanel", popup);
		Assert.Contains("scenes: OnlineEventsLists, PopUp", popup);
	}

	[Fact]
	public void WithoutTheNetworkVoteAndWinnersAlertAndNothingIsSent()
	{
		using (GameSession offline = new GameSession())
		{
			offline.Run("wait 10");
			Assert.Contains("last alert: NO INTERNET CONNECTION", offline.Run("tap MainMenuScript.onClickVote", "show"));
			// The last alert is reset to "-", so the next check only sees the alert raised by the
			// winners button.
			offline.Call("UnityEngine.EngineHost", "Notice", "alert", "-");
			Assert.Contains("last alert: NO INTERNET CONNECTION", offline.Run("tap MainMenuScript.onClickWin", "show"));
			Assert.Contains("scenes: MainMenu (active", offline.Run("show"));
		}
		using StandInServer server = Server();
		using GameSession game = new GameSession(server: server.Url);
		OpenVoteEvent(game, 0);
		int before = Coins(game);
		// Two looks are scored 4 before the server is removed.
		game.Run("tap VotingDetail.onVoteScoreClick 4", "tap VotingDetail.showNextImage", "tap VotingDetail.onVoteScoreClick 4", "tap VotingDetail.showNextImage");
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		// The third score can't be sent, so an alert shows. The server kept no votes at all, so
		// the first two were not sent on their own, and no reward is paid.
		Assert.Contains("last alert: NO INTERNET CONNECTION", game.Run("tap VotingDetail.onVoteScoreClick 4", "tap VotingDetail.showNextImage", "show"));
		Assert.Empty(server.Kept("votes"));
		Assert.Equal(before, Coins(game));
	}
}
