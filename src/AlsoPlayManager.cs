/*
 * Chooses what an end-screen slot shows and opens the linked page when it is tapped. The slot
 * shows either a cross-promotion image read from a file that PromoCaching cached, or an in-app
 * purchase offer. Start uses the static EndScreenCounter to pick an entry from
 * RALVENIXGameConstants.AlsoPlaySeq, and showAlsoPlay steps AlsoPlayCounter through the also-play
 * data entries. showAlsoPlay advances the counter after using it, so openPromotedApp reads the
 * entry that is on screen. A counter of -1 marks the offline fallback, for which a fixed URL is
 * opened.
 */
using UnityEngine;
using System.IO;
public class AlsoPlayManager : MonoBehaviour {

	public string imageURL;
	public string campaign;

	public const string ALSOPLAY_PROMOTION = "alsoplay";
	public const string IAP_PROMOTION = "iap";

	public static AlsoPlayManager instance = null;

	public UnityEngine.UI.RawImage AlsoPlayRawImage_SinglePlayer,AlsoPlayRawImage_MultiPlayer;
	/// <summary>
	/// Static, so the rotation continues across scene loads. The value -1 marks the offline
	/// fallback, and openPromotedApp and showAlsoPlay both check for it.
	/// </summary>
	public static int AlsoPlayCounter = 0;


	/// <summary>
	/// Position in AlsoPlaySeq for the next end screen. It is static, so the sequence carries on
	/// across scene loads.
	/// </summary>
	public static int EndScreenCounter = 0;


	public GameObject more_game_offline;
	public GameObject more_game_online;

	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {

		// Wraps after five end screens, so only sequence positions 0 to 4 are ever read.
		if(EndScreenCounter >= 5)
		{
			EndScreenCounter = 0;
		}
		if(EventButtonUtility.NetworkAvailable() && PromoCaching.alsoplayLoaded)
		{
			switch(RALVENIXGameConstants.AlsoPlaySeq[EndScreenCounter])
			{
			case ALSOPLAY_PROMOTION:
				more_game_offline.SetActive(true);
				more_game_online.SetActive(true);
				AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(true);
				AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(true);

				showAlsoPlay(); 
				break;
			case IAP_PROMOTION:
				more_game_offline.SetActive(false);
				more_game_online.SetActive(false);
				AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(false);
				AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(false);
				EndScreenOffer.instance.SelectOfferSequence ();
				break;
			}
			// The counter advances only in this branch, so end screens shown offline or before
			// caching finishes don't move the sequence.
			EndScreenCounter++;
		}
		else
		{
			AlsoPlayRawImage_SinglePlayer.gameObject.SetActive(true);
			AlsoPlayRawImage_MultiPlayer.gameObject.SetActive(true);
			// -1 makes openPromotedApp use the fixed URL, and it makes the next showAlsoPlay
			// restart at entry "1".
			AlsoPlayCounter = -1;
			campaign = "fd_in_intfs_android_offline";
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","action","shown");
			GAHelper.LogFireBaseEvent("alsoplay_endscreen",ALSOPLAY_PROMOTION,campaign);


			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_events");
				// EventCount is stored as a string, so it is parsed before 1 is added to give the
				// level.
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",int.Parse(GameDatas.instance.EventCount) + 1);
			}
			else
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_diary");
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",GameDatas.instance.contestId + 1,true);
			}
		}

	
	}
	public void showAlsoPlay()
	{
		if(PromoCaching.alsoplayLoaded)
		{
			// Keeps the data key in the range "1" to "3". A counter of 3 or -1 resets to 0, so key
			// "1" is shown next.
			if(AlsoPlayCounter >= 3 || AlsoPlayCounter == -1)
			{
				AlsoPlayCounter  = 0;
			}



			imageURL = (string)GameDatas.instance.AlsoPlayData[(AlsoPlayCounter+1).ToString()]["image_url"];
			campaign = (string)GameDatas.instance.AlsoPlayData[(AlsoPlayCounter+1).ToString()]["campaign"];

			string[] paths =  imageURL.Split(new string[] {"/"}, System.StringSplitOptions.None);

			// Same path that PromoCaching.FetchAlsoPlay writes this entry's PNG bytes to.
			string alsoplay = Application.persistentDataPath + "/alsoplay_"+(AlsoPlayCounter+1 )+".alsoplay";
	
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","action","shown");
			GAHelper.LogFireBaseEvent("alsoplay_endscreen",ALSOPLAY_PROMOTION,campaign);
			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_events");
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",int.Parse(GameDatas.instance.EventCount) + 1);
			}
			else
			{
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_diary");
				GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",GameDatas.instance.contestId + 1,true);
			}

			if(File.Exists(alsoplay))
			{
				byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/alsoplay_"+(AlsoPlayCounter+1 )+".alsoplay");
				// The 1x1 size is only a starting point: LoadImage resizes the texture to the
				// decoded image, and SetNativeSize then sizes the RawImage to match.
				Texture2D texture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				texture.LoadImage(bytes);
			

				if(GameDatas.instance.onlineContest)
				{
					AlsoPlayRawImage_MultiPlayer.texture = texture;
					AlsoPlayRawImage_MultiPlayer.SetNativeSize();	
				}	else{
					AlsoPlayRawImage_SinglePlayer.texture = texture;
					AlsoPlayRawImage_SinglePlayer.SetNativeSize();
				}
			}
		}
		// Runs even when nothing was loaded. Example: a counter of 0 shows key "1" and leaves the
		// counter at 1, which openPromotedApp then uses as the key of the entry on screen.
		AlsoPlayCounter++;
	}
	public void openPromotedApp()
	{
		string Url = string.Empty;

		if(AlsoPlayCounter == -1)
		{
			Url = RALVENIXGameConstants.HARDCODED_ALSOPLAY_URL;
		}
		else
		{
			Url =(string)GameDatas.instance.AlsoPlayData[AlsoPlayCounter.ToString()]["click_url"];
		}
		GAHelper.LogFireBaseEvent("alsoplay_endscreen","action","tap");
		GAHelper.LogFireBaseEvent("alsoplay_endscreen",ALSOPLAY_PROMOTION,campaign);

		if(GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_events");
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",int.Parse(GameDatas.instance.EventCount) + 1);
		}
		else
		{
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","chapter_name","style_diary");
			GAHelper.LogFireBaseEvent("alsoplay_endscreen","level",GameDatas.instance.contestId + 1,true);
		}
		// The tap is logged before this check, so taps made without a network are still counted.
		if(EventButtonUtility.NetworkAvailable(true))
		{
			Application.OpenURL(Url);
		}
	}
}
