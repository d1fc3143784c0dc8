using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

// Client of the online-contest server, kept from the Preloader. It fetches the contest lists,
// the looks to vote on, leaderboards and the player's results, saves each answer under
// persistentDataPath as the file the screens read, downloads the images those name, and opens
// the screen that asked.
//
// Requests, under RALVENIXGameConstants.BASE_URL (q = ?game_id=<_gameId>&user_id=<googlePlayerId>;
// votes are POSTed by VotingDetail to /uploads/vote):
//   POST /users/register                        form user_id, user_name, avatar_url, game_id
//   GET  /contests/voting q                     -> VotingDetails.txt
//   GET  /contests/winners q                    -> WinnerDetails.txt
//   GET  /contests/images q&contest_id=&page=   -> VotingImgDetails.txt (looks to vote on)
//   GET  /contests/leaderboard q&contest_id=    -> LeaderBoardDetails.txt
//   GET  /users/wins q                          -> WonEvents.txt (contests the player won)
//   GET  /users/looks q                         -> MultiPlayerProfile.txt (the player's looks)
//   GET  each image named in those answers (a server path such as /online_images/bg/x.png, or a
//        full URL), and the player's avatar URL.
// Each GET answers an XML document <data><event>...</event>...</data>; the children of an event
// are read by position (tag names are free, unused ones may be empty):
//   voting:      0 contest id, 1 name, 2 seconds left, 3-5 unused, 6 background image,
//                7 header image, 8 number of looks, 9 reward coins a look voted, 10 description
//   winners:     0 contest id, 1 name, 2-4 unused, 5 the player's rank or "--",
//                6 background image, 7 header image
//   images:      0 contest id, 1 owner's user id, 2 image id (sent with the vote), 3 look image
//   leaderboard: 0 image id, 1 rank, 2 look image, 3 player name, 4 user id, 5 contest id,
//                6 score, 7 country code ("" for none)
//   wins:        0 contest id, 1 name, 2 rank, 3 score, 4 reward coins
//   looks:       0 score, 1 contest id, 2 image id, 3 event name, 4 text,
//                5 look image named "ITFS_<event index>_<score>_<n>.png", 6 "true" when it won
// Images are saved by the file name of their path, and their children rewritten to the local
// file: backgrounds in online_images/bg/, headers in online_images/promo/, looks in
// online_images/looks/, the player's looks in Profile/MultiPlayer/.
public class OnlineAPIHelper : MonoBehaviour
{
	public static OnlineAPIHelper instance;

	// Progress (0 to 100) of the asset download, which AssetDownloadHelper shows in the PopUp.
	public static float progressVal;

	void Awake()
	{
		if (OnlineAPIHelper.instance != null && OnlineAPIHelper.instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		OnlineAPIHelper.instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	// Tells the server who the signed-in player is, and caches the player's avatar where the
	// screens read it (persistentDataPath + the last segment of its URL).
	public void registerUser()
	{
		if (EventButtonUtility.NetworkAvailable(false) && !string.IsNullOrEmpty(RALVENIXGameConstants.googlePlayerId))
		{
			this.StartCoroutine(this.doRegisterUser());
		}
	}

	private IEnumerator doRegisterUser()
	{
		WWWForm form = new WWWForm();
		form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);
		form.AddField("user_name", RALVENIXGameConstants.googlePlayerName);
		form.AddField("avatar_url", RALVENIXGameConstants.googlePlayerAvatarUrl);
		form.AddField("game_id", RALVENIXGameConstants._gameId);
		WWW www = new WWW(RALVENIXGameConstants.BASE_URL + "/users/register", form);
		yield return www;
		RALVENIXGameConstants.ShowLog("registerUser: " + (www.error ?? www.text));

		string avatarUrl = RALVENIXGameConstants.googlePlayerAvatarUrl;
		if (!string.IsNullOrEmpty(avatarUrl))
		{
			string avatarFile = Application.persistentDataPath + "/" + avatarUrl.Substring(avatarUrl.LastIndexOf('/') + 1);
			if (!File.Exists(avatarFile))
			{
				yield return this.StartCoroutine(this.downloadImage(avatarUrl, avatarFile));
			}
		}
	}

	// Refreshes the vote and winners lists (VotingDetails.txt, WinnerDetails.txt) and their
	// images; the main menu's buttons then open them.
	public void getVoteWinnerListData()
	{
		if (EventButtonUtility.NetworkAvailable(false))
		{
			this.StartCoroutine(this.doGetVoteWinnerListData());
		}
	}

	private IEnumerator doGetVoteWinnerListData()
	{
		yield return this.StartCoroutine(this.fetchList("/contests/voting" + this.query(), "VotingDetails.txt", this.contestImages, null));
		yield return this.StartCoroutine(this.fetchList("/contests/winners" + this.query(), "WinnerDetails.txt", this.contestImages, null));
	}

	// Fetches again any background or header image of the saved contest lists that is not on
	// the device (a download that failed earlier).
	public void getPastBGS()
	{
		if (EventButtonUtility.NetworkAvailable(false))
		{
			this.StartCoroutine(this.doGetPastBGS());
		}
	}

	private IEnumerator doGetPastBGS()
	{
		foreach (string fileName in new string[] { "VotingDetails.txt", "WinnerDetails.txt" })
		{
			XmlDocument doc = this.readSaved(fileName);
			if (doc == null)
			{
				continue;
			}
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				foreach (int child in new int[] { 6, 7 })
				{
					XmlNode image = node.ChildNodes.Item(child);
					if (image != null)
					{
						yield return this.StartCoroutine(this.fetchMissing(image.InnerText.Trim()));
					}
				}
			}
		}
	}

	// Fetches the looks of the contest GameDatas.contestId (page pageNum) for voting: fills
	// GameDatas.onlineVoting (0, 1, ... in the file's order; looks whose image could not be had
	// are left out of both) and opens the Voting scene, or the no-image popup.
	public void getVotingImage()
	{
		if (EventButtonUtility.NetworkAvailable(true))
		{
			this.StartCoroutine(this.doGetVotingImage());
		}
	}

	private IEnumerator doGetVotingImage()
	{
		string path = "/contests/images" + this.query() + "&contest_id=" + GameDatas.instance.contestId + "&page=" + RALVENIXGameConstants.pageNum;
		List<string> looks = null;
		yield return this.StartCoroutine(this.fetchList(path, "VotingImgDetails.txt", (doc, downloads) =>
		{
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				this.localise(node, 3, "/online_images/looks/", downloads);
			}
		}, (doc) =>
		{
			looks = new List<string>();
			List<XmlNode> missing = new List<XmlNode>();
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				XmlNode look = node.ChildNodes.Item(3);
				if (look != null && File.Exists(look.InnerText))
				{
					looks.Add(look.InnerText);
				}
				else
				{
					missing.Add(node);
				}
			}
			foreach (XmlNode node in missing)
			{
				node.ParentNode.RemoveChild(node);
			}
		}));
		if (looks == null)
		{
			yield break;
		}
		GameDatas.instance.onlineVoting = new Dictionary<int, Sprite>();
		for (int i = 0; i < looks.Count; i++)
		{
			GameDatas.instance.onlineVoting[i] = ResourceLoader.loadProfile(looks[i]);
		}
		yield return this.StartCoroutine(this.fetchMissing(GameDatas.instance.onlineInGameBG));
		this.openScreen(true);
	}

	// Fetches the leaderboard of the contest GameDatas.contestId: fills GameDatas.onlineWinner
	// (1, 2, ... in the file's order) with the looks and opens the Winner scene.
	public void getLeaderBoardDetail()
	{
		if (EventButtonUtility.NetworkAvailable(true))
		{
			this.StartCoroutine(this.doGetLeaderBoardDetail());
		}
	}

	private IEnumerator doGetLeaderBoardDetail()
	{
		string path = "/contests/leaderboard" + this.query() + "&contest_id=" + GameDatas.instance.contestId;
		List<string> looks = null;
		yield return this.StartCoroutine(this.fetchList(path, "LeaderBoardDetails.txt", (doc, downloads) =>
		{
			looks = new List<string>();
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				looks.Add(this.localise(node, 2, "/online_images/looks/", downloads));
			}
		}, null));
		if (looks == null)
		{
			yield break;
		}
		GameDatas.instance.onlineWinner = new Dictionary<int, Sprite>();
		for (int i = 0; i < looks.Count; i++)
		{
			GameDatas.instance.onlineWinner[i + 1] = looks[i] != null ? ResourceLoader.loadProfile(looks[i]) : null;
		}
		yield return this.StartCoroutine(this.fetchMissing(GameDatas.instance.onlineInGameBG));
		this.openScreen(false);
	}

	// Voting or Winner, through the screen that lists the contests: the open one of the event
	// lists and the main menu, else the one left behind (from the Voting scene, next contest).
	private void openScreen(bool voting)
	{
		OnlineEventsListsManager list = OnlineEventsListsManager.instance;
		MainMenuScript menu = MainMenuScript.instance;
		if (list == null && menu != null)
		{
			if (voting)
			{
				menu.showVotingScene();
			}
			else
			{
				menu.showLeaderBoard();
			}
		}
		else if (!object.ReferenceEquals(list, null))
		{
			if (voting)
			{
				list.showVotingScene();
			}
			else
			{
				list.showLeaderBoard();
			}
		}
		else if (!object.ReferenceEquals(menu, null))
		{
			if (voting)
			{
				menu.showVotingScene();
			}
			else
			{
				menu.showLeaderBoard();
			}
		}
	}

	// Fetches the contests the player won and the player's contest looks. Won contests not shown
	// before (their ids are kept in PlayerPrefs "WonEventsShown") go to WonEvents.txt and the main
	// menu's results popup, which pays their rewards; each is listed once.
	public void getWins()
	{
		if (EventButtonUtility.NetworkAvailable(false) && !string.IsNullOrEmpty(RALVENIXGameConstants.googlePlayerId))
		{
			this.StartCoroutine(this.doGetWins());
		}
	}

	private IEnumerator doGetWins()
	{
		int newWins = 0;
		yield return this.StartCoroutine(this.fetchList("/users/wins" + this.query(), "WonEvents.txt", (doc, downloads) =>
		{
			List<string> shown = new List<string>(PlayerPrefs.GetString("WonEventsShown", string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			List<XmlNode> old = new List<XmlNode>();
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				string id = node.ChildNodes.Count > 0 ? node.ChildNodes.Item(0).InnerText.Trim() : string.Empty;
				if (shown.Contains(id))
				{
					old.Add(node);
				}
				else
				{
					shown.Add(id);
					newWins++;
				}
			}
			foreach (XmlNode node in old)
			{
				node.ParentNode.RemoveChild(node);
			}
			PlayerPrefs.SetString("WonEventsShown", string.Join(",", shown.ToArray()));
			PlayerPrefs.Save();
		}, null));
		if (newWins > 0 && MainMenuScript.instance != null)
		{
			MainMenuScript.instance.ShowWonEventList();
		}

		yield return this.StartCoroutine(this.fetchList("/users/looks" + this.query(), "MultiPlayerProfile.txt", (doc, downloads) =>
		{
			foreach (XmlNode node in doc.GetElementsByTagName("event"))
			{
				this.localise(node, 5, "/Profile/MultiPlayer/", downloads);
			}
		}, null));
	}

	private string query()
	{
		return "?game_id=" + Uri.EscapeDataString(RALVENIXGameConstants._gameId ?? string.Empty) + "&user_id=" + Uri.EscapeDataString(RALVENIXGameConstants.googlePlayerId ?? string.Empty);
	}

	// A contest's background (child 6) and header (child 7).
	private void contestImages(XmlDocument doc, Dictionary<string, string> downloads)
	{
		foreach (XmlNode node in doc.GetElementsByTagName("event"))
		{
			this.localise(node, 6, "/online_images/bg/", downloads);
			this.localise(node, 7, "/online_images/promo/", downloads);
		}
	}

	// Points the image child of node at its local file (folder under persistentDataPath, the
	// file name of the server path) and queues its download (local file -> URL). Gives the local
	// file, or null when the child is missing or empty.
	private string localise(XmlNode node, int child, string folder, Dictionary<string, string> downloads)
	{
		XmlNode image = node.ChildNodes.Item(child);
		if (image == null || image.InnerText.Trim() == string.Empty)
		{
			return null;
		}
		string url = image.InnerText.Trim();
		string name = url.Substring(url.LastIndexOf('/') + 1);
		int query = name.IndexOf('?');
		if (query >= 0)
		{
			name = name.Substring(0, query);
		}
		string local = Application.persistentDataPath + folder + name;
		image.InnerText = local;
		downloads[local] = url;
		return local;
	}

	// GETs a list, lets prepare rewrite it and name its images, downloads those not on the
	// device, lets finish (if any) adjust it, and saves it as fileName. An error or an answer that
	// is not XML leaves the saved file as it was, and neither is called.
	private IEnumerator fetchList(string path, string fileName, Action<XmlDocument, Dictionary<string, string>> prepare, Action<XmlDocument> finish)
	{
		WWW www = new WWW(RALVENIXGameConstants.BASE_URL + path);
		yield return www;
		if (www.error != null)
		{
			RALVENIXGameConstants.ShowLog("OnlineAPIHelper " + path + ": " + www.error);
			yield break;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try
		{
			doc.LoadXml(www.text);
		}
		catch (XmlException e)
		{
			RALVENIXGameConstants.ShowLog("OnlineAPIHelper " + path + ": not XML: " + e.Message);
			yield break;
		}
		Dictionary<string, string> downloads = new Dictionary<string, string>();
		prepare(doc, downloads);
		foreach (KeyValuePair<string, string> download in downloads)
		{
			if (!File.Exists(download.Key))
			{
				yield return this.StartCoroutine(this.downloadImage(download.Value, download.Key));
			}
		}
		if (finish != null)
		{
			finish(doc);
		}
		File.WriteAllText(Application.persistentDataPath + "/" + fileName, doc.OuterXml);
	}

	// Downloads a saved image that is missing, from the server path its local file stands for
	// (persistentDataPath/online_images/bg/x.png from BASE_URL/online_images/bg/x.png).
	private IEnumerator fetchMissing(string local)
	{
		if (string.IsNullOrEmpty(local) || File.Exists(local) || !local.StartsWith(Application.persistentDataPath + "/online_images/"))
		{
			yield break;
		}
		yield return this.StartCoroutine(this.downloadImage(local.Substring(Application.persistentDataPath.Length), local));
	}

	// url is a full URL or a path on the server (BASE_URL + path).
	private IEnumerator downloadImage(string url, string local)
	{
		if (!url.StartsWith("http://") && !url.StartsWith("https://"))
		{
			url = RALVENIXGameConstants.BASE_URL + (url.StartsWith("/") ? string.Empty : "/") + url;
		}
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null && www.bytes != null && www.bytes.Length > 0)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(local));
			File.WriteAllBytes(local, www.bytes);
		}
		else
		{
			RALVENIXGameConstants.ShowLog("OnlineAPIHelper: no image " + url + ": " + www.error);
		}
	}

	private XmlDocument readSaved(string fileName)
	{
		string path = Application.persistentDataPath + "/" + fileName;
		if (!File.Exists(path))
		{
			return null;
		}
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		try
		{
			doc.LoadXml(File.ReadAllText(path));
			return doc;
		}
		catch (XmlException)
		{
			return null;
		}
	}
}
