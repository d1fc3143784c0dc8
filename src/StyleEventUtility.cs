/*
 * Drives one entry in the list of online style-event levels. initObject fills the entry's level
 * number, localized labels, completion state, score and header image from GameDatas tables for a
 * zero-based index. clickedButton then writes the chosen level into shared GameDatas and
 * RALVENIXGameConstants state and opens the opponent search scene. Both methods keep the index in
 * id, and isActive decides from id, the played-level counter and the saved score whether the entry
 * can be played. clickedButton relies on initObject having run first, because it reads id,
 * levelID, the event title text and the header sprite that initObject set; any exception in either
 * method is swallowed, leaving the entry partly set up.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class StyleEventUtility : MonoBehaviour {
	
	private Button button;
	public Image mySprite;
	public GameObject levelCompletedImage;
	public GameObject inActivePanel;
	public GameObject loadingAnim;
	public GameObject scorePatch;
	public Text txtEvent;
	public Text txtDescription;
	public Text loadingText;
	public Text txtScore;
	private MainMenuScript parentScript;
	private int id;
	private int levelID;
	public Text levelNo;
	/// <summary>
	/// Start path for an active entry: one-time first-tap and first-start analytics flags, a
	/// network gate for levels past GracePlay, then contest id, event id, outfit lists, background
	/// and a bot look are written into shared state before OpponentSearch loads. Inactive entries
	/// open the oops panel instead.
	/// </summary>
	public void clickedButton() {

		try {
			if (isActive ()) {
  			    if (RALVENIXGameConstants.ftue_tap_level != 1) {
				    GAHelper.LogFireBaseEvent ("ftue_tap_level", "level", (id + 1), false);
				    RALVENIXGameConstants.ftue_tap_level = 1;
				}
				
				// Levels numbered above GracePlay need a connection; with GracePlay 3, index 3
				// (level 4) offline opens the grace-play popup and returns before the contest
				// state is written.
				if (id + 1 > RALVENIXGameConstants.GracePlay) {
					if (!EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK")) {
						GameMethods.loadAdditive ("PopUp", "gracePlayPanel");
						return;
					}
				}

				GAHelper.LogFireBaseEvent ("screen", "start_screen", "style_events", false);
				if (RALVENIXGameConstants.ftue_start_level != 1) {

					GAHelper.LogFireBaseEvent ("ftue_start_level", "level", (id + 1), false);
					RALVENIXGameConstants.ftue_start_level = 1;
				}

				RALVENIXGameConstants.GamePlayCount++;
				GameDatas.instance.contestId = id;

				GameDatas.instance.EventCount = id.ToString();
				// The level order table is keyed by the one-based level number as text and holds a
				// one-based event number, stored zero-based: id 4 reads key "5", and event_no 7
				// gives MultiPlayerEventID 6.
				int eventid = (int)GameDatas.instance.multiplayer_levelOrder[(id + 1).ToString()]["event_no"];
				GameDatas.instance.MultiPlayerEventID = eventid - 1;
				RALVENIXGameConstants.LAST_PLAYED_LEVEL = id + 1;
				// Outfit categories use one-based event keys; "Hot" becomes the recommended list
				// and "Perfect" the must-have list, each split on commas with empty pieces kept.
				if(GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()] != null)
				{
					string outfitCategory = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Hot"];
					string[] myArr = outfitCategory.Split(new string[]{","},StringSplitOptions.None);
					GameDatas.instance.recommended=myArr;
					RALVENIXGameConstants.ShowLog(myArr.Length+"GameDatas.instance.mustHave:"+GameDatas.instance.recommended.Length);
					outfitCategory = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Perfect"];
					string[] myArr1 = outfitCategory.Split(new string[]{","},StringSplitOptions.None);
					GameDatas.instance.mustHave=myArr1;
					RALVENIXGameConstants.ShowLog(myArr1.Length+"GameDatas.instance.mustHave:"+GameDatas.instance.mustHave.Length);
				}

				string bgPath="BGS/backgrounds_"+(string)GameDatas.instance.multiplayer_bg_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["bg_no"]+".jpg";
				RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bgPath);

				XmlNodeList l_items = GameDatas.instance.xmls;
				RALVENIXGameConstants.ShowLog ("xmls.Count;;;;" + l_items.Count);
				// Looks for the event node whose first child holds this zero-based event id, then
				// takes one random bot outfit from its look list and stops at the first match.
				for(int i = 0; i < l_items.Count; i++)
				{
					string str = l_items[i].ChildNodes.Item(0).InnerText.Trim();
					RALVENIXGameConstants.ShowLog("GameDatas.instance.MultiPlayerEventID:::::::::::::::::" + GameDatas.instance.MultiPlayerEventID + ":" + int.Parse(str));
					if(GameDatas.instance.MultiPlayerEventID == int.Parse(str))
					{
						XmlNodeList myNodes;
						string lStrPath = Application .persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName; 
						bool isDir = Directory.Exists(lStrPath);
						int rand = new System.Random().Next(0, 4);
						// Child 11 supplies the looks when the download folder is missing or the
						// asset pack is not marked downloaded, picking among its first four
						// entries; otherwise child 10 is used with nine choices, since Next
						// excludes its upper bound.
						if (!isDir || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED) {
							myNodes = l_items[i].ChildNodes.Item(11).ChildNodes;
							rand = new System.Random().Next(0, 4);
						} else {
							myNodes = l_items[i].ChildNodes.Item(10).ChildNodes;
							rand = new System.Random().Next(0, 9);
						}
						// BotLook is rebuilt as a single fresh list, so looks from an earlier
						// level do not carry over.
						GameDatas.instance.BotLook = new List<Table>[1];
						GameDatas.instance.BotLook[0] = new List<Table>();

						RALVENIXGameConstants.ShowLog("randNum:::::" + rand);
						// One look is a '|' separated list of items; each becomes a Table with its
						// paths set, and Contains skips any equal to one already added.
						string[] arr = myNodes.Item(rand).InnerText.Split(new char[] { '|' });
						foreach (string newdata in arr)
						{
							Table lTableNew = new Table(newdata);
							lTableNew.setPaths();
							if (!GameDatas.instance.BotLook[0].Contains(lTableNew))
							{
								GameDatas.instance.BotLook[0].Add(lTableNew);
							}
						}
						break;
					}
				}
				Resources.UnloadUnusedAssets ();
				GAHelper.LogFireBaseEvent ("select_se_level", "event_name", txtEvent.text.ToString (), false);
				GAHelper.LogFireBaseEvent ("select_se_level", "position", GameDatas.instance.MultiPlayerEventID + 1, true);

				RALVENIXGameConstants.LEVELSTARTSOURCE="level_select";
				GAHelper.LogEvent("SE Start - Event "+ (GameDatas.instance.MultiPlayerEventID +1), "Tap");
				// The avatar file name is the part of the avatar URL after its last '/', looked up
				// in persistentDataPath.
				string avatarFileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring (RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf ('/') + 1);
				Sprite playerAvatrSpt = ResourceLoader.loadProfile (Application.persistentDataPath + "/" + avatarFileName);
				SearchOpponent.SetPlayerDetails (playerAvatrSpt, RALVENIXGameConstants.googlePlayerName);
				SearchOpponent.SetEventDetails (GameDatas.instance.MultiPlayerEventID.ToString (), GameDatas.instance.MultiPlayerEventID.ToString (), txtEvent.text, txtEvent.text, mySprite.sprite);
				GameDatas.mainEventHeaderSprite = mySprite.sprite;

				// Second network check, this time with a prompt; offline, all state above stays
				// set but the search scene is not loaded.
				if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK")) {
					Resources.UnloadUnusedAssets ();
					GameMethods.loadAdditive ("OpponentSearch", string.Empty);
				}
			} else {
				OnlineEventsListsManager.instance.displayOopsPanel();
			}
		} catch{
		}
	}
	/// <summary>
	/// Binds this entry to zero-based index indexNum and shows a two-digit one-based level number:
	/// index 0 shows "01", index 9 shows "10". The index maps to a zero-based levelID through the
	/// level order table, which keys the localization for name and description.
	/// </summary>
	public void initObject(int indexNum){
		try {

			GameDatas.instance.isSpecialEvent = "no";
			id = indexNum;
			GameDatas.instance.EventCount = indexNum.ToString();

			if (indexNum < 9)
				levelNo.text = "0" + (indexNum + 1).ToString ();
			else {
				levelNo.text = (indexNum + 1).ToString();
			}

			int eventid = (int)GameDatas.instance.multiplayer_levelOrder[(indexNum + 1).ToString()]["event_no"];
			levelID = eventid - 1;
			txtEvent.text = string.Empty;
			txtDescription.text = string.Empty;
			txtEvent.GetComponent<TextLocalize> ().key = "mp_eventname_" + levelID;
			txtDescription.GetComponent<TextLocalize> ().key = "mp_eventdescription_" + levelID;

			txtEvent.gameObject.SetActive(false);
			txtDescription.gameObject.SetActive (false);
			txtEvent.gameObject.SetActive(true);
			txtDescription.gameObject.SetActive(true);


			EventInfo mpEvent = new EventInfo(MyGame.EventCategory.OnlineContest, levelID);
			// Entries below the default unlocked count that are not yet cracked are marked
			// complete with score 0 and counted as played; with Default_MP_LevelsUnlocked 3,
			// indexes 0 and 1 qualify.
			if(id < RALVENIXGameConstants.Default_MP_LevelsUnlocked-1 && !mpEvent.isCracked)
			{
				RALVENIXGameConstants.MultiPlayerLevelsPlayed+=1;
				mpEvent.levelComplete(0);
			}
			
			// The completed image and score appear only for cracked events with a positive score;
			// scorePatch stays hidden in every branch.
			if (!mpEvent.isCracked)
			{
				levelCompletedImage.SetActive(false);
				scorePatch.SetActive(false);
			}
			else
			{
				scorePatch.SetActive(false);

				if (mpEvent.score <= 0)
				{
					levelCompletedImage.SetActive(false);
					scorePatch.SetActive(false);
				}
				else
				{	
					txtScore.text = mpEvent.score.ToString ();
					levelCompletedImage.SetActive(true);
				}
				
			}
			// The inactive overlay hides when isActive passes or the event already has a score.
			if (isActive() || mpEvent.score > 0)
			{
				inActivePanel.SetActive(false);
			}
			else
			{
				inActivePanel.SetActive(true);
			}

			// The header image index comes from the header map, keyed by the one-based event
			// number and parsed from a string.
			mySprite.sprite = OnlineEventsListsManager.instance.OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(levelID + 1).ToString()]["header_no"])];
			mySprite.SetNativeSize ();

		} catch {
		}
	}
	
	
	
	/// <summary>
	/// Gives the event a Model_No when it is 0: 3 for the first entry, otherwise 1 to 4, as
	/// Random.Range's int upper bound is exclusive. The entry is active if id is at most
	/// MultiPlayerLevelsPlayed, below Default_MP_LevelsUnlocked, or its event has a positive score.
	/// </summary>
	private bool isActive()
	{
		EventInfo mpEvent = new EventInfo(MyGame.EventCategory.OnlineContest, levelID);
		
		if(mpEvent.Model_No == 0)
		{
			if(id == 0)
			{
				mpEvent.Model_No = 3;
			}
			else
			{
				mpEvent.Model_No = UnityEngine.Random.Range(1,5);
			}
		}
		if(id <= RALVENIXGameConstants.MultiPlayerLevelsPlayed || id < RALVENIXGameConstants.Default_MP_LevelsUnlocked || mpEvent.score>0)
			return true;
		return false;
	}
	
	
	public void StartDownloadingEventHeader(int Index)
	{
	}
	
	public Sprite LoadPNG(string filePath) {
		return SpriteXT.CreateSprite(filePath, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
	}
	
	/// <summary>
	/// Returns false only when Unity reports no reachability, showing a fixed Android alert when
	/// showPrompt is set.
	/// </summary>
	public static bool NetworkAvailable(bool showPrompt = true, string message = "Please connect to the network and try again.", string buttonName = "OK") {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			if(showPrompt)
			{
				EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
			}
			return false;
		}
		return true;
	}
}
