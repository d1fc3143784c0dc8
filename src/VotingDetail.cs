/*
 * Runs a voting screen where the player rates images one at a time with hearts, collects the
 * ratings into one string and posts it to a server for a coin reward. Start reads the event's XML
 * records and name from GameDatas, sets the background and shows the first image. The field
 * counter indexes GameDatas.instance.onlineVoting and the XML records side by side, while
 * currentModel and modelImageCount drive the "n/total" label. onVoteScoreClick must set noOfHeart
 * before showNextImage records a vote, and after the last image showNextImage starts the sendVote
 * coroutine. The other public methods handle navigation by setting static flags and then unloading
 * or changing scenes.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Prime31;


public class VotingDetail : MonoBehaviour {
	

	public Image inGameBG;
	public GameObject VotingTutorialPanel;
	public GameObject voteImgPrefab;
	public GameObject winnerContentHolder;
	public GameObject voteEndScreen;
	public GameObject alsoPlay;
	public Text eventName, imageVoted, rewardCoinsText;
	/// <summary>
	/// Filled from GameDatas in Start; its entries line up with onlineVoting, so index counter - 1
	/// is the record of the image on screen.
	/// </summary>
	public XmlNodeList xmls;
	/// <summary>
	/// counter is the next onlineVoting index to try, noOfHeart the chosen score (0 means none),
	/// modelImageCount the number of non-null sprites, and currentModel the 1-based position of the
	/// shown image.
	/// </summary>
	public int counter, noOfHeart, modelImageCount, currentModel;
	/// <summary>
	/// onVoteScoreClick switches on the first score entries, so a score must not exceed this list's
	/// Count.
	/// </summary>
	public List<Image> voteSelectedState;
	public int currentPage = 1;
	/// <summary>
	/// Gets "image_id,&lt;id&gt;,vote,&lt;hearts&gt;," per image, so two images scored 3 and 5 give
	/// "image_id,a,vote,3,image_id,b,vote,5,", keeping the trailing comma.
	/// </summary>
	public string voteList = string.Empty;
	/// <summary>
	/// Highest currentModel already added to voteList, so a repeated tap on the final image does
	/// not add it twice.
	/// </summary>
	private int lastVotedModel;
	public static VotingDetail instance;

	void Start () 
	{	
		RALVENIXGameConstants.ShowLog("INSIDE VOTING&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&&");

        instance = this;

        xmls = GameDatas.instance.xmls;
        print(GameDatas.instance.eventName);
        eventName.text = GameDatas.instance.eventName;

        GAHelper.LogFireBaseEvent("screen", "start_screen", "vote");
        GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
        GAHelper.LogFireBaseEvent("start_vote", "position_no", GameDatas.instance.contestId);

		putbg ();
        resetVoteButton();
        showTutorial();
        GameMethods.unloadAdditive ("Loading");
    }




    public void showTutorial()
	{
		// The flag is static, so the tutorial opens once per run unless other code clears it.
		if(!RALVENIXGameConstants.votingTutorialShown)
		{
			RALVENIXGameConstants.votingTutorialShown = true;
			VotingTutorialPanel.SetActive(true);	
		}	
	}


	public void removeTutorial()
	{
		VotingTutorialPanel.SetActive(false);
	}



	public void resetVoteButton()
	{
		for (int i = 0; i < voteSelectedState.Count; i++) 
		{
			voteSelectedState[i].gameObject.SetActive(false);
		}
	}

    void putbg()
    {
        // Offline contests use a bundled background keyed by contestId, and online contests read
        // an image file from a path.
        if (!GameDatas.instance.onlineContest)
        {
            inGameBG.sprite = ResourceLoader.Load("BGS/backgrounds_"+GameDatas.instance.contestId);
        }
        else
        {

            // A read or decode exception leaves the old sprite, while a missing file makes LoadPNG
            // return null and clears the sprite without an exception.
            try
            {
               
                inGameBG.sprite = LoadPNG(GameDatas.instance.onlineInGameBG);

                
            }catch
            {
                RALVENIXGameConstants.ShowLog("UNABLE TO LOAD");
            }
        }

        // Only non-null sprites are counted, because loadModelImage skips null entries, so the
        // total shown matches the images the player sees.
        for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++) 
		{
			if (GameDatas.instance.onlineVoting [i] != null)
			{
				modelImageCount++;
			}
		}

		// With no images the popup opens and no image is loaded.
		if (modelImageCount<=0)
		{
			GameMethods.loadAdditive ("PopUp", "NoImageToVotePanel");
			return;
		}
		// loadModelImage leaves counter one past the shown index, and currentModel becomes 1, so
		// with four images the label reads "1/4".
		loadModelImage ();
		currentModel++;
		imageVoted.text = currentModel+"/"+modelImageCount;
	}

	public void loadModelImage()
	{
		// Destroy takes effect at the end of the frame, so the old image and the new one coexist
		// until then.
		foreach (Transform child in winnerContentHolder.transform)
		{
			Destroy(child.gameObject);
		}

		GameObject voteImg = Instantiate (voteImgPrefab, winnerContentHolder.transform);

		// A null entry is skipped by recursing with the next index. With sprites [A, null, B] the
		// first call shows A and sets counter to 1, and the next call skips index 1, shows B and
		// sets counter to 3. showNextImage calls this only while currentModel < modelImageCount,
		// so a non-null entry remains ahead.
		if (GameDatas.instance.onlineVoting [counter] != null) 
		{
			voteImg.GetComponent<Image> ().sprite = GameDatas.instance.onlineVoting [counter];
			voteImg.GetComponent<Image> ().SetNativeSize ();
			float posX = 768 * (counter + 1) - 384;
            voteImg.transform.localPosition = new Vector3(0f, 0f, 0f);
            counter++;
		} 
		else 
		{
			counter ++;
			loadModelImage ();
		}
	}

    public void onVoteScoreClick(int score)
	{
		resetVoteButton ();
		noOfHeart = score;

		// score maps onto indices from 0, so a score of 3 switches on entries 0 to 2.
		for (int i = 0; i < score; i++) 
		{
			voteSelectedState [i].gameObject.SetActive (true);
		}
	}

	public void showNextImage()
	{
		if (noOfHeart <= 0) 
		{
			RALVENIXGameConstants.ShowLog ("ALERT FOR SELECT VOTE");
			GameMethods.loadAdditive ("PopUp", "voteAlertPanel");
		} 
		else 
		{
			
			GAHelper.LogEvent ("VFD - Votes", "Tap");


			XmlNodeList xmls = GameDatas.instance.xmls;
			// counter - 1 is the index of the image on screen even after null entries were
			// skipped, and child 2 of its record supplies the image id.
			XmlNodeList model = xmls [counter - 1].ChildNodes;

			string str = model.Item (2).InnerText.Trim ();
			print("str::::::::::" + str);
			// On the final image currentModel does not advance, so without this check a second tap
			// would add the same image again.
			if (currentModel > lastVotedModel)
			{
				voteList = voteList + "image_id," + str + ",vote," + noOfHeart + ",";
				lastVotedModel = currentModel;
			}
			print("voteList:::::::::::" + voteList);

			GAHelper.LogFireBaseEvent("start_vote", "event_name", GameDatas.instance.eventName);
			GAHelper.LogFireBaseEvent("start_vote", "vote", noOfHeart);
			GAHelper.LogFireBaseEvent("start_vote", "image_id", str.ToString());
			
			print((counter+1)+"GameDatas.instance.onlineVoting.Count:::::"+ GameDatas.instance.onlineVoting.Count);

			// The last image sends the votes and loads nothing more, so another tap after a failed
			// upload sends the same voteList again.
			if (currentModel >= modelImageCount) 
			{
				StartCoroutine (sendVote ());
			} 
			else 
			{
				resetVoteButton ();
				// Clearing the score means the next image needs a new heart choice before it can
				// be recorded.
				noOfHeart = 0;
				loadModelImage ();
				currentModel++;
				// Counts images moved past here, which leaves out the last image because that
				// branch sends votes instead.
				RALVENIXGameConstants.ImagesVotedOn++;
                GAHelper.UserProperty("number_of_votes", RALVENIXGameConstants.ImagesVotedOn);
				imageVoted.text = currentModel+"/"+modelImageCount;
			}
		}
	}

	public void goBack()
	{
		RALVENIXGameConstants.showVoteWinPanel = false;
		// The first back press only shows a warning popup, and the static flag makes later presses
		// leave the screen.
		if(RALVENIXGameConstants.voteBackAlertShown)
		{
			BackButtonScript.instance.backButtonPressed();
		}
		else
		{
			RALVENIXGameConstants.voteBackAlertShown = true;
			GameMethods.loadAdditive ("PopUp", "voteBackAlertPanel");
		}

	}

	IEnumerator sendVote()
	{
		// When no network is reported the coroutine ends without sending anything.
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {

			string loadingTextHeader="Please Wait...";
			string loadingTextDescription="Submitting your creation!\u200B"; ;

			// Loading text is picked by language index, and any unmatched index falls back to the
			// English text.
			if (RALVENIXGameConstants.currentLanguage == 1) {
				loadingTextHeader = "S'il vous plaît, attendez...";
				loadingTextDescription = "Envoi de votre vote!\u200B";
			} else if (RALVENIXGameConstants.currentLanguage == 0) {
				loadingTextHeader = "Please Wait...";
				loadingTextDescription = "Submitting your vote!\u200B\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5) {
				loadingTextHeader = "Bitte warte...";
				loadingTextDescription = "Gib deine Stimme ab!\u200B\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2) {
				loadingTextHeader = "Attendi prego...";
				loadingTextDescription = "Stiamo inviando il tuo voto!";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3) {
				loadingTextHeader = "Por favor, espera...";
				loadingTextDescription = "¡Envía tu voto!\u200B";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4) {
				loadingTextHeader = "Por favor, espere...";
				loadingTextDescription = "Enviando seu voto!";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6) {
				loadingTextHeader = "Mohon tunggu...";
				loadingTextDescription = "Vote-mu sedang dikirim!";
			}
			else {
				loadingTextHeader = "Please Wait...";
				loadingTextDescription = "Submitting your vote!\u200B";
			}
			// The dialog is hidden before it is shown so two dialogs never stack.
			EtceteraAndroid.hideProgressDialog();
			EtceteraAndroid.showProgressDialog (loadingTextHeader, loadingTextDescription);




			string url = RALVENIXGameConstants.BASE_URL + "/uploads/vote";
			WWWForm form = new WWWForm();
			form.AddField("votes", voteList);
			form.AddField("game_id", RALVENIXGameConstants._gameId);
			form.AddField("user_id", RALVENIXGameConstants.googlePlayerId);
			byte[] rawData = form.data; 
			WWW www = new WWW(url,rawData);
			yield return www;
			if (www.error == null)
			{
				EtceteraAndroid.hideProgressDialog();

                voteEndScreen.SetActive (true);
				RALVENIXAdHelper.CheckForInterstitial (string.Empty);

				// The reward is per image, so a votingRewardCoin of 5 with 4 images gives 20
				// coins.
				int coinAmount = RALVENIXGameConstants.votingRewardCoin * modelImageCount;

                GAHelper.LogFireBaseEvent("screen", "end_screen", "vote");
                GAHelper.LogFireBaseEvent("end_vote", "event_name", GameDatas.instance.eventName);
                GAHelper.LogFireBaseEvent("end_vote", "coins_earned", coinAmount);
                GAHelper.LogFireBaseEvent("end_vote", "position_no", GameDatas.instance.contestId);

                RALVENIXGameConstants.coinBalance += coinAmount;
				RALVENIXGameConstants.coinsEarnedOverall += coinAmount;
				RALVENIXGameConstants.EarnedCoin += coinAmount;
                GAHelper.LogFireBaseEvent("total_coins_earned", "vote", coinAmount);
                GAHelper.UserProperty("total_coins_earned", coinAmount);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
                rewardCoinsText.text = coinAmount.ToString();
				RALVENIXGameConstants.votedImageCounter+=modelImageCount;
                GAHelper.LogEvent("VFD - End", "Coins Earned", (coinAmount).ToString(), 1);
                RALVENIXGameConstants.ShowLog("Message from server : "+www.text );
			}
			else
			{
				RALVENIXGameConstants.ShowLog("Error Uploading");
			}
			// The dialog is closed on both paths, and on error nothing is retried or rewarded.
			EtceteraAndroid.hideProgressDialog();
		}
	}

	/// <summary>
	/// Unlike loadModelImage, this lays out every entry side by side, null ones included, at x =
	/// 768*(i+1) - 384, which gives 384, 1152 and so on, 768 apart at y -700.
	/// </summary>
	public void loadVotingImg ()
	{
		XmlNodeList xmls = GameDatas.instance.xmls;

		foreach (Transform child in winnerContentHolder.transform)
		{
			Destroy(child.gameObject);
		}

		for (int i = 0; i < GameDatas.instance.onlineVoting.Count; i++) 
		{
			GameObject voteImg = Instantiate (voteImgPrefab, winnerContentHolder.transform);
			RALVENIXGameConstants.ShowLog("go:::::::"+voteImg);
			print(GameDatas.instance.onlineVoting [i]);
			voteImg.GetComponent<Image> ().sprite = GameDatas.instance.onlineVoting [i];
			float posX = 768 * (i + 1) - 384;
			voteImg.transform.localPosition = new Vector3 (posX, -700f, 0f);
		}
	}

    /// <summary>
    /// LoadImage resizes the 2x2 placeholder texture to the decoded image size, and the sprite
    /// covers the whole texture with its pivot at the centre. A missing file leaves tex null and
    /// the method returns null.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {

        Texture2D tex = null;
        byte[] fileData;

        if (File.Exists(filePath))
        {
            fileData = File.ReadAllBytes(filePath);
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        if (tex)
        {
            
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        return null;
    }

        public void keepVoting()
	{
		// Setting the menu screen number before unloading lets the main menu reopen on that
		// screen, and the next call asks for a new set of voting images.
		MainMenuScript.MainMenuScreenNum = 3;
        GAHelper.LogEvent ("VFD - Keep Voting", "Tap");
        GameMethods.unloadAdditive ("Voting");
		OnlineAPIHelper.instance.getVotingImage ();
	}

	public void loadMainMenu()
	{
		// All open-section flags are cleared so the main menu opens on its default screen.
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		RALVENIXGameConstants.clickedOnStyleEvent=false;
		RALVENIXGameConstants.clickedOnStyleDiary=false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
        RALVENIXGameConstants.clickedOnWinners = false;

        GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		RALVENIXAdHelper.CheckForInterstitial (string.Empty);

	}

	public void voteOtherEvents()
	{
		MainMenuScript.MainMenuScreenNum = 3;
        GAHelper.LogEvent ("VFD - VFME", "Tap");
		GameMethods.unloadAdditive ("Voting");
		RALVENIXGameConstants.clickedOnVoteOtherEvent = true;
        RALVENIXGameConstants.showVoteWinPanel = false;
		RALVENIXGameConstants.clickedOnVoteOtherEvent=false;
		OnlineEventsListsManager.screenNumber=2;
		GameMethods.loadAdditive ("Loading", string.Empty);
		RALVENIXAdHelper.CheckForInterstitial (string.Empty);
	}

	public void voteNEXTEvents()
	{

		MainMenuScript.MainMenuScreenNum = 3;
		// GameDatas.instance.xmls is rebuilt from the event list before the scan, so the local
		// xmls is read after that call.
		OnlineEventsListsManager.instance.makeOnlineXml("VotingDetails.txt");
        XmlNodeList xmls = GameDatas.instance.xmls;

		RALVENIXGameConstants.ShowLog ("list;::::::::::::::::::::::::::::::" + xmls.Count);
        if (xmls.Count > 0) {
			for (int i = 0; i < xmls.Count; i++) {
				XmlNodeList eventFields = xmls [i].ChildNodes;
            
				// Child 0 holds the contest id, 1 the name and 6 the background path. int.Parse
				// throws on an id that is not numeric.
				int contestID = int.Parse (eventFields.Item (0).InnerText.Trim ());
				if (GameDatas.instance.contestId == contestID) {
					// When the current contest is last in the list this acts as a back press, and
					// when it is not found at all nothing happens.
					if (i < xmls.Count - 1) {
						XmlNodeList nextEventFields = xmls [i + 1].ChildNodes;
						GameDatas.instance.contestId = int.Parse (nextEventFields.Item (0).InnerText.Trim ());
						GameDatas.instance.onlineInGameBG = nextEventFields.Item (6).InnerText.Trim ();
						GameDatas.instance.eventName = nextEventFields.Item (1).InnerText.Trim ();
                        RALVENIXGameConstants.ShowLog ("<color=yellow>GameDatas.instance.eventName::::::::::::::::::</color>" + GameDatas.instance.contestId+"DLDKLD:::"+GameDatas.instance.eventName +GameDatas.instance.onlineInGameBG);
                        // The page number goes back to 1 so the next event's images are fetched
                        // from the start.
                        RALVENIXGameConstants.pageNum = 1;
                        GameMethods.unloadAdditive ("Voting");
						OnlineAPIHelper.instance.getVotingImage ();
					} else {
                        BackButtonScript.instance.backButtonPressed ();
                    }
					break;
				}
			}

		} 
        else
        {
           GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
        }

    }

	public void styleEvents()
	{
		GameMethods.unloadAdditive ("Voting");
		RALVENIXGameConstants.clickedOnStyleEvent=true;
		GameMethods.changeScene ("MainMenu", "Intro", "Scene");
	}

	public void styleDiary()
	{
		GameMethods.unloadAdditive ("Voting");
		RALVENIXGameConstants.clickedOnStyleDiary=true;
		GameMethods.changeScene ("MainMenu", "Intro", "Scene");
	}

    void Update ()
    {
		
    }
}
