// Community scenes: the vote and winners lists (OnlineEventsLists), Voting, Winner, and the PopUp's won-events list.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void RegisterCommunity()
	{
		// Ties the three community scene names to their builders.
		EngineHost.RegisterScene("OnlineEventsLists", OnlineEventsLists);
		EngineHost.RegisterScene("Voting", Voting);
		EngineHost.RegisterScene("Winner", Winner);
	}

	private static void OnlineEventsLists()
	{
		MainCamera();
		// Both list rows come with a Button, so a tap with .onClick on a row can press it.
		GameObject vote = Row<VoteButtonUtility>("VoteButton");
		GameObject past = Row<WinnerButtonUtility>("WinnerButton");
		OnlineEventsListsManager manager = Add<OnlineEventsListsManager>("OnlineEventsListsManager");
		Transform t = manager.transform;
		// The scroller sits at the scene root, not under the manager.
		manager.scroll = Add<ScrollerClass>("Scroller");
		manager.styleButtonPrefab = StyleEventRow();
		manager.voteButtonPrefab = vote;
		manager.winnerButtonPrefab = past;
		manager.headTxtWinner = Localized("headTxtWinner", t);
		manager.onlinePlayPanel = Panel("StyleEvents", t);
		// Each content holder is an active plain object inside an inactive panel, so rows added to
		// it show only once the panel opens.
		manager.contentHolderStyleEvent = new GameObject("contentHolderStyleEvent");
		manager.contentHolderStyleEvent.transform.SetParent(manager.onlinePlayPanel.transform, false);
		manager.voteWinnersPanel = Panel("Vote_Winners", t);
		manager.contentHolderWinner = new GameObject("contentHolderWinner");
		manager.contentHolderWinner.transform.SetParent(manager.voteWinnersPanel.transform, false);
		manager.oopsPanel = Panel("OopsPanel", t);
	}

	private static void Voting()
	{
		MainCamera();
		VotingDetail voting = Add<VotingDetail>("Voting");
		Transform t = voting.transform;
		// A list of five null entries, so the code can index 0 to 4.
		voting.voteSelectedState = new List<Image> { null, null, null, null, null };
		voting.VotingTutorialPanel = Panel("VotingTutorialPanel", t);
		voting.voteEndScreen = Panel("voteEndScreen", t);
		voting.rewardCoinsText = Add<Text>("rewardCoinsText", voting.voteEndScreen.transform);
	}

	private static void Winner()
	{
		MainCamera();
		// The winner row is built without a Button.
		GameObject row = Row<WinnerBuilder>("WinnerRow", false);
		WinnerDetail winner = Add<WinnerDetail>("Winner");
		winner.winnerImagePrefab = row;
		// Ten null slots, so indexes 0 to 9 are valid.
		winner.toggleButton = new List<GameObject>(new GameObject[10]);
	}

	// A list row prefab with its script (and a Button).
	private static GameObject Row<T>(string name, bool button = true) where T : Component
	{
		// Adds T first, then a Button unless button is false.
		GameObject row = EngineHost.Prefab(name);
		row.AddComponent<T>();
		if (button)
		{
			row.AddComponent<Button>();
		}
		return row;
	}

	// The PopUp's won-events list (winnersList): rows of ResultButtonUtility in the winnerList panel.
	private static void CommunityPopUp(PopUp popup)
	{
		// Needs popup.winnerList, which PopUpScene's panel loop sets before this is called.
		popup.resultPrefab = Row<ResultButtonUtility>("ResultRow");
		popup.resultHolder = new GameObject("resultHolder");
		popup.resultHolder.transform.SetParent(popup.winnerList.transform, false);
	}
}
