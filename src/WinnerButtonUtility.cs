/*
 * Fills one past-event entry of a menu list from an XML node list, read by position: 0 is the id,
 * 1 the name, 5 the rank, 6 the background, 7 a local header image path. initPastEvents sets the
 * texts, shows or hides the rank badge, loads the header through LoadPNG and adds the click
 * listener. The listener calls showWinners, which stores the contest id, name and background in
 * GameDatas, logs analytics and requests leaderboard details.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using Prime31;
using System.IO;

public class WinnerButtonUtility : MonoBehaviour
{
	Button button;
	public Image eventHeader;
	public GameObject inActivePanel;
	public GameObject rankPatch;
	public Text eventNameText;
	public Text rankText;
	public Text loadingText;
	MainMenuScript parentScript;
	
	/// <summary>
	/// Set by initPastEvents; the click listener reads this field when the button is pressed.
	/// </summary>
	private int id;
	
	void Start ()
	{

	}

	public void showWinners (string onlineImg, int id, string eventName)
	{
		G2WGameConstants.showVoteWinPanel = true;
		GameDatas.instance.contestId = id;
		GameDatas.instance.eventName = eventName;
		GAHelper.LogFireBaseEvent ("screen", "start_screen", "winner", false);
		GAHelper.LogFireBaseEvent ("select_winners", "event_name", GameDatas.instance.eventName,false);
		OnlineAPIHelper.instance.getLeaderBoardDetail();
		GAHelper.LogEvent("SW - See Winners","Tap");
		GameDatas.instance.onlineInGameBG = onlineImg;
	}
	
	void onClickShowUnlockNotice()
	{
		MainMenuScript.instance.displayOopsPanel ();
	}
	
	public void initPastEvents (XmlNodeList node)
	{
		//***Starts Past Event Element
		id = int.Parse (node.Item (0).InnerText);
		string itemEventName = node.Item (1).InnerText.Trim ();
		G2WGameConstants.ShowLog ("str::::::::::::::::::::::::::" + itemEventName);
		eventNameText.text = itemEventName;

		int rankTest;
			
		// "--" or empty text means the player has no rank, so the badge is hidden.
		if(node.Item(5).InnerText == "--" || node.Item(5).InnerText == string.Empty){
			rankPatch.SetActive(false);

		}else{
			// Only ranks 1 to 10 get a badge: "3" shows "Your Rank:3" in English, while "12" hides
			// it; text that is not a number makes int.Parse throw here.
			if (int.Parse (node.Item (5).InnerText) <= 10) {
				bool parsedRank = int.TryParse (node.Item (5).InnerText.ToString (), out rankTest);
				if (parsedRank) {
					// Language codes follow the case comments, and any other code falls back to
					// English.
					switch(G2WGameConstants.currentLanguage){
					case 1: // French
						rankText.text = "Ton rang:" + rankTest;
						break;
					case 0: // English
						rankText.text = "Your Rank:" + rankTest;
						break;
					case 5: // German
						rankText.text = "Deine Platzierung:" + rankTest;
						break;
					case 2: // Italian
						rankText.text = "Il tuo punteggio:" + rankTest;
						break;
					case 3: // Spanish
						rankText.text = "Tu puntuación:" + rankTest;
						break;
					case 4: // Portuguese
						rankText.text = "Sua classificação:" + rankTest;
						break;
					case 6: // Indonesian
						rankText.text = "Ranking Kamu:" + rankTest;
						break;
						default:
						rankText.text = "Your Rank:" + rankTest;
						break;
					}
				}
			} else {
				rankPatch.SetActive(false);
			}
		}

		button = GetComponent<Button> ();
		// The lambda captures the node, so the background text is read when the button is pressed.
		button.onClick.AddListener (() => {
			showWinners (node.Item(6).InnerText.Trim(), id, itemEventName);
		});
		
		G2WGameConstants.ShowLog ("Event_Header/event_header_" + id.ToString ("0000"));
		// The header and hidden loading text only change when the file loads; otherwise the
		// loading text stays visible.
		if (LoadPNG(node.Item(7).InnerText.Trim()) != null) {
			eventHeader.sprite = LoadPNG(node.Item(7).InnerText.Trim());
			eventHeader.SetNativeSize ();
			loadingText.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Returns null when the file is missing or cannot be read. LoadImage resizes the 2x2 texture
	/// to the image, and the sprite covers the whole texture with a centered pivot.
	/// </summary>
	public Sprite LoadPNG(string filePath) {
		Texture2D tex = null;
		
		G2WGameConstants.ShowLog ("JJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJJ");
		if (File.Exists(filePath))
		{
			G2WGameConstants.ShowLog ("Entering LoadPNG File Exists");
			try{
				byte[] fileData = File.ReadAllBytes(filePath);
				G2WGameConstants.ShowLog("File Data: " + fileData);
				tex = new Texture2D(2, 2, TextureFormat.RGB24, false);       // Create new "empty" texture
				G2WGameConstants.ShowLog("Tex Created");
				if( fileData != null){
					tex.LoadImage(fileData);
				}
			}catch(System.Exception x){
				G2WGameConstants.ShowLog("Error Reading PNG Bytes: " + x);
			}
			
			G2WGameConstants.ShowLog ("Exiting LoadPNG File Exists");
		}
		
		if (tex) {
			G2WGameConstants.ShowLog ("REturning Texture");
			return Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		} else {
			G2WGameConstants.ShowLog ("Returning Texture As Null");
			return null;
		}
	}

	/// <summary>
	/// Returns false only when the device reports no reachability, showing a fixed Android alert if
	/// showPrompt is true.
	/// </summary>
	public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK")
	{
		
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (showPrompt)
				Prime31.EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			return false;
		}else{
			return true;
		}
		
	}
}
