/*
 * Fills one result row from an XML node list and makes the attached button unload the PopUp scene
 * when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml;

public class ResultButtonUtility : MonoBehaviour {
	
	private Button btn;
	public Text eventNameText;
	public Text coinText;

	MainMenuScript parentScript;
	private int id;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Child 0 is the id, child 1 the event name and child 4 the reward. A reward that parses is
	/// added to MainMenuScript.instance.totalReward and shown; otherwise the coin text is left
	/// unchanged.
	/// </summary>
	public void initWinner(XmlNodeList node){
		id = int.Parse (node.Item (0).InnerText);
		string eventName = node.Item (1).InnerText.Trim ();
		eventNameText.text = eventName;
		var reward = 0;
		bool success = int.TryParse (((object)node.Item (4).InnerText).ToString (), out reward);
		if (success) {
			 MainMenuScript.instance.totalReward += reward;
			coinText.text = reward.ToString ();

		}
		btn = GetComponent<Button> ();
		btn.onClick.AddListener(delegate { removePopup(); });
	}

	public void removePopup(){
		GameMethods.unloadAdditive("PopUp");
	}
}
