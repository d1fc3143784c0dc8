using UnityEngine;
using UnityEngine.UI;
using System.Xml;
using System;

public class WinnerBuilder : MonoBehaviour {

	public  Text playerName;
	public Text playerScore;
	public Image rank;
	public Image userIcon;
	public Image countryFlag;
	public Image creation;
	// Use this for initialization
	void Start () {
	
	}
	/// <summary>
	/// Reads child nodes by position: 1 is the rank, 3 the player name and 6 the score. The list
	/// needs at least seven items.
	/// </summary>
	public void  initWinnerDetails (XmlNodeList node, int index) { 
		string str = node.Item (1).InnerText.Trim ();
		print ("str*************" + str + "node:::" + node.Count + ":::playerName:::::::" + node.Item(3).InnerText.Trim()+":::playerScore:::::::"+node.Item(6).InnerText.Trim());
	playerName.text =  node.Item(3).InnerText.Trim();
	playerScore.text = node.Item(6).InnerText.Trim();
		// int.Parse throws if child 1 is not an integer. The parsed value is not used after this
		// line.
		int rankId = int.Parse (node.Item (1).InnerText.Trim ());
		// onlineWinner is keyed from 1 (WinnerDetail.loadWinner passes i - 1 for key i), so row index reads key index + 1.
		creation.sprite = GameDatas.instance.onlineWinner [index + 1];
		creation.SetNativeSize ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
