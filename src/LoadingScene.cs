using System.Collections;
using UnityEngine;

// The Loading scene's controller. Scripts load Loading additively after setting where to go:
// openProfile opens the Profile page over the current scene (ProfilePage unloads Loading), else
// OnlineEventsListsManager.screenNumber opens that tab of OnlineEventsLists (1 events, 2 vote,
// 3 winners). It waits a frame first: when Loading only covers the main menu's loading
// (BackButtonScript) it is unloaded before then, and routes nothing.
public class LoadingScene : MonoBehaviour
{
	void Start()
	{
		this.StartCoroutine(this.route());
	}

	private IEnumerator route()
	{
		yield return null;
		if (RALVENIXGameConstants.openProfile)
		{
			RALVENIXGameConstants.openProfile = false;
			GameMethods.loadAdditive("Profile", string.Empty);
		}
		else
		{
			GameMethods.changeScene("OnlineEventsLists", "MainMenu", "Scene");
		}
	}
}
