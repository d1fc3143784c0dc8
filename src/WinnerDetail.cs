/*
 * Shows the winners of an online contest. Start sets the static instance and reads
 * LeaderBoardDetails.txt from persistentDataPath into GameDatas.instance.xmls. It then sets the
 * background, builds one winner prefab per online winner and turns on the matching toggle buttons.
 * makeOnlineXml must run before loadWinner, because loadWinner reads the parsed nodes. setDetails
 * fills the header texts and images from one winner's XML children, chosen by position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Xml;

public class WinnerDetail : MonoBehaviour {

	public Image inGameBG;

	public GameObject winnerImagePrefab;
	public GameObject winnerContentHolder;

	public Button btnNext,btnPrev;
	public Text eventName;
	public Text playerName;
	public Text playerScore;
	public Image rank;
	public Image userIcon;
	public Image countryFlag;
	public static WinnerDetail instance;
	public List<GameObject> toggleButton;
	public int currentPage = 1;
	static public int counter = 1;
	float nextpos;
	void Start() {

		instance = this;
			
		eventName.text = GameDatas.instance.eventName;


		// Must come before loadWinner, which indexes into the node list stored here.
		makeOnlineXml ("LeaderBoardDetails.txt");

		putbg ();

		loadWinner ();
		currentPage = 1;

		for(int i = 0; i < GameDatas.instance.onlineWinner.Count; i++){
			
			// Expects toggleButton to hold at least as many entries as there are online winners.
			// Fewer entries would throw here.
			toggleButton [i].gameObject.SetActive (true);

		}
		counter = 1;
		RALVENIXGameConstants.ShowLog ("COUNTER:::::::::::::::::"+counter);
	}
		
	void putbg()
	{
		if (!GameDatas.instance .onlineContest) {
			
			// An offline contest uses a bundled background chosen by contestId, while an online
			// one loads a PNG file from disk.
			inGameBG.sprite = ResourceLoader.Load ("BGS/backgrounds_" + GameDatas.instance.contestId);

		} else {
			inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);
		}


	}
		
	public Sprite LoadPNG(string filePath) {

		Texture2D tex = null;
		byte[] fileData;

		// A missing file leaves tex null, so the method returns null. LoadImage resizes the 2x2
		// placeholder texture to the image's real size.
		if (File.Exists (filePath)) {
			fileData = File.ReadAllBytes (filePath);
			tex = new Texture2D (2, 2); // Create new empty texture.
			tex.LoadImage (fileData);   // Load texture data into it.
		}
		if (tex) 
		{
			return Sprite.Create (tex, new Rect (0f, 0f, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		} 
		else 
		{
			return null;
		}
	}



	public void loadWinner()
	{

		
		XmlNodeList Xmls =   GameDatas.instance.xmls;
		// Clears winners from any earlier load so entries are not duplicated.
		foreach(Transform child in winnerContentHolder.transform ) {
			Destroy(child.gameObject);
		}


		for (int i = 1; i <= GameDatas.instance.onlineWinner.Count; i++) 
		{
			// instantiate prefab here
			GameObject go = Instantiate(winnerImagePrefab, winnerContentHolder.transform);


			RALVENIXGameConstants.ShowLog("go:::::::"+go);
			WinnerBuilder builder = go.GetComponent<WinnerBuilder>();
			// The loop runs from 1, so i-1 is the zero-based node index. xmls needs at least
			// onlineWinner.Count entries.
			builder.initWinnerDetails(GameDatas.instance.xmls [i-1].ChildNodes, i-1);

		}

		btnPrev.interactable = true;
		btnNext.interactable = true;
	}

	public void setDetails(XmlNodeList node)
	{
		// userName, UserPoint, country_code, rank

		playerName.text = node.Item (3).InnerText.Trim();
		playerScore.text = node.Item (6).InnerText.Trim();
		// Child 7 holds a country code such as the one in "C_<code>". An empty code falls back to
		// the generic flag sprite.
		string	rankFlag = node.Item (7).InnerText.Trim().ToString ();

		if (rankFlag != string.Empty) {



			countryFlag.sprite = Resources.Load<Sprite> ("LeaderBoard/C_" + rankFlag);
		} else {
			countryFlag.sprite = Resources.Load<Sprite> ("LeaderBoard/flag");
		}

		// int.Parse throws if the text is not an integer. Ranks up to 3 show the rank_<n> sprite,
		// and any higher rank hides the image.
		int rankPosition = int.Parse(node.Item (1).InnerText.Trim());
				if (rankPosition <= 3) 
				{
					rank.sprite = Resources.Load<Sprite>("LeaderBoard/rank_"+rankPosition.ToString());
					rank.gameObject.SetActive(true);
				}
				else
				{
					rank.gameObject.SetActive(false);
		}
	
	}



	void Update()
	{



	}

	public void initWinners()
	{
		
	}

	public void savePageNo()
	{
		print ("save&&&&&&&&&&&&&&&&&&&&&");
	}

	public void goBack()
	{
		RALVENIXGameConstants.showVoteWinPanel = false;
		RALVENIXAdHelper.CheckForInterstitial (string.Empty);

		BackButtonScript.instance.backButtonPressed (  );
	}



	void makeOnlineXml(string fileName)
	{
		XmlDocument xmlDoc = new XmlDocument();
		{
			TextReader tr = new StreamReader(Application.persistentDataPath + "/" + fileName);
			string line;

			string dispatcher = string.Empty;

			// Joins all lines with no separator before parsing, so the XML must not depend on line
			// breaks.
			while ((line=tr.ReadLine()) != null)
			{
				dispatcher = dispatcher + line;
			}

			RALVENIXGameConstants.ShowLog(dispatcher);
			xmlDoc.LoadXml(dispatcher);
			// Each "event" element becomes one winner entry used by loadWinner.
			XmlNodeList Xmls =   xmlDoc.GetElementsByTagName("event");
			GameDatas.instance.xmls = Xmls;
			tr.Close();

			RALVENIXGameConstants.ShowLog("Total XML Size : "+Xmls.Count);
		}
	}
}
