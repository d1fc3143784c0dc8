/*
 * Drives one entry in the voting event list. initVoteEvents reads the event's XML child nodes into
 * labels, reward and a countdown and wires the click. Update counts down each frame, and
 * showVoteEvent stores the event in GameDatas and asks OnlineAPIHelper for the voting image once
 * the player is signed in. When the countdown reaches zero, the entry reports itself to
 * MainMenuScript once, guarded by listModified.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using System.Xml;
using System.IO;

public class VoteButtonUtility : MonoBehaviour {

	private Button button;
	public Image eventHeader;
	public GameObject imagepatch;
	public GameObject inActivePanel;
	public Text eventText;
	public Text timeText;
	public Text imageAvailable;
	public Text loadingText;
	public Text txtDescription;
	public float votingEndTime;
	private MainMenuScript parentScript;
	private int id;
	public bool listModified;
	public int rewardCoin = 20;
	
	void Start () {
		
	}
	
	/// <summary>
	/// Shows whole days when at least one day remains ("1 Day", "3 Days"), otherwise hh:mm:ss; 3725
	/// seconds shows 01:02:05.
	/// </summary>
	void Update () {
		if(!listModified)
		{
			votingEndTime -= Time.deltaTime;
			
			TimeSpan t = TimeSpan.FromSeconds(votingEndTime);
			double totsec = t.TotalSeconds;
			
			t = TimeSpan.FromSeconds(totsec);
			string answer = string.Empty;
			if(t.Days > 0)
			{
				if(t.Days == 1)
				{
					answer = t.Days+ " Day";
				}
				else 
				{
					answer = t.Days + " Days";
				}
			}
			else
			{
				answer = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds); 
			}
			timeText.text = answer;

			// Setting listModified stops the countdown, so the list change happens only once.
			if (totsec <= 0) {
				timeText.text = "00:00:00";
				listModified = true;
				MainMenuScript.instance.ModifyVoteEventList(this.gameObject);
			}
		}

	}
	
	/// <summary>
	/// Without Google sign-in, only the sign-in popup opens; the win-panel flag is set in both
	/// cases.
	/// </summary>
	public void showVoteEvent(string onlineImg, int id, string eventName)
	{
		RALVENIXGameConstants.showVoteWinPanel = true;
		if (GooglePlus.IsSignedIn())
		{
			GameDatas.instance.contestId = id;
			GameDatas.instance.eventName = eventName;
			GameDatas.instance.onlineInGameBG  = onlineImg;
			RALVENIXGameConstants.votingRewardCoin = rewardCoin;
			OnlineAPIHelper.instance.getVotingImage();
		}	
		else
		{
			GameMethods.loadAdditive("PopUp", "SignInPanel");
		}
	}
	
	/// <summary>
	/// Child positions carry meaning: 0 id, 1 name, 2 remaining seconds, 6 the in-game background
	/// passed to showVoteEvent, 7 a local header image path, 8 image-available text, 9 reward
	/// coins, 10 description.
	/// </summary>
	public void initVoteEvents(XmlNodeList node)
	{
		id = int.Parse(node.Item(0).InnerText);
		string str = node.Item(1).InnerText.Trim();
		eventText.text = str;

		str = node.Item(10).InnerText.Trim();
		print ("str::::::::::::::::::::::::" + str+":::::this.id::::"+id);
		txtDescription.text = str;

		string time = node.Item(2).InnerText.Trim();
		rewardCoin=System.Convert.ToInt32(node.Item(9).InnerText.Trim());
		RALVENIXGameConstants.ShowLog("rewardCoin:::"+rewardCoin);
		votingEndTime = System.Convert.ToInt32(time);
		
		TimeSpan t = TimeSpan.FromSeconds(votingEndTime);
		// The first display always uses hh:mm:ss; the day format appears from the first Update.
		string answer = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
		timeText.text = answer;
		
		RALVENIXGameConstants.ShowLog("<color=yellow>node.Item (8).InnerText.Trim ();:::::</color>" + node.Item (8).InnerText.Trim ());
		
		RALVENIXGameConstants.ShowLog("str:::::::" + str);
		RALVENIXGameConstants.ShowLog("str:::::::" + node.Item(6).InnerText.Trim());
		RALVENIXGameConstants.ShowLog("str:::::::" + LoadPNG(node.Item(7).InnerText.Trim()));
		
		imageAvailable.text =  node.Item(8).InnerText.Trim();
		
		button = GetComponent <Button>();
		button.onClick.AddListener(()=>{
			showVoteEvent(node.Item(6).InnerText.Trim(), id, node.Item(1).InnerText.Trim());
		});
		
		// When the header file is missing or unreadable, the loading text shows instead.
		if(LoadPNG(node.Item(7).InnerText.Trim()) != null)
		{
			eventHeader.sprite = LoadPNG(node.Item(7).InnerText.Trim());
			eventHeader.SetNativeSize();
		}
		else
		{
			loadingText.gameObject.SetActive(true);
		}
		// Registers the header Image under the event id plus "-promo" in onlineImageMapping.
		GameDatas.instance.onlineImageMapping[node.Item(0).InnerText + "-promo"] = eventHeader;
	}
	
	/// <summary>
	/// Returns null when the file is missing or reading it throws; otherwise LoadImage resizes the
	/// 2x2 texture to the decoded image before the sprite is made with a centered pivot.
	/// </summary>
	public Sprite LoadPNG(string filePath)
	{
		Texture2D tex = null;
		
		if (File.Exists(filePath))     {
			try{
				byte[] fileData = File.ReadAllBytes(filePath);
				tex = new Texture2D(2, 2, TextureFormat.RGB24, false);
				if (fileData != null)
					tex.LoadImage(fileData);
			}catch(Exception e)
			{
				RALVENIXGameConstants.ShowLog("Error Reading PNG Bytes: "+e);
			}
			
		}	
		if (tex) {
			return Sprite.Create(tex,new Rect(0.0f,0.0f,tex.width,tex.height), new Vector2(0.5f, 0.5f));
		}
		else
			return null;
	}
	
}
