using UnityEngine;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using SQLite4Unity3d;
using SQLite;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text;
#if UNITY_ANDROID
using UnionAssets.FLE;
#endif
using Prime31;
using SimpleJSON;

public class GameDatas : MonoBehaviour {
	public static GameDatas instance;
	public static bool HEADERNOTLOADED = false;
	public TextAsset dbFile;
	public SQLiteConnection conn;
	public CanvasOptions sideCanvasSelected;
	public CanvasCategory lowerCanvasSelected;
	public int contestId;
	public int SinglePlayerEventID;
	public int MultiPlayerEventID;
	public string eventName;
	public string eventDescription;
	public bool onlineContest = false;
	public string onlineInGameBG;
	public XmlNodeList xmls;
	public XmlNodeList OnlineXML;
	public XmlNodeList OfflineXML;
	public XmlNodeList resultXML;
	public XmlNodeList progressXML;
	public List<Table>[] BotLook;
	public List<Table>[] purchasableItems;
	public float myCurrentScore;
	public float botScore;
	public JSONNode AlsoPlayData;
	public JSONNode bot_score_controller;
	public JSONNode multiplayer_eventheader_map;
	public JSONNode offlineScoreJson;
	public JSONNode onlineScoreJson;
	public JSONNode multiplayer_event_header_urls;
	public JSONNode multiplayer_bg_map;
	public JSONNode singleplayer_bg_map;
	public JSONNode singleplayer_levelOrder;
	public JSONNode multiplayer_levelOrder; 
	public JSONNode dressCords;
	public JSONNode itemCoinage;
	public JSONNode coinMultiplier;
	public JSONNode multiplayerCoinMultiplier;
	public JSONNode offlineOutFitCategory;
	public JSONNode multiplayerOutFitCategory;
	public JSONNode specialEventData;
	public JSONNode scoreMultiplier;
	public JSONNode multiplayerScoreMultiplier;
	public JSONNode multiplayerOfflineScoreMap;
	public JSONNode StoreOrder;
	public JSONNode feedbackButton;
	public JSONNode feedbackPopup;

	public TextAsset bot_score_controller_text;
	public TextAsset multiplayer_eventheader_map_text;
	public TextAsset offlineScore_JSONFile;
	public TextAsset onlineScore_JSONFile;
	public TextAsset multiplayer_event_header_urls_text;
	public TextAsset multiplayer_bg_map_text;
	public TextAsset singleplayer_bg_map_text;
	public TextAsset singleplayer_levelOrder_text;
	public TextAsset multiplayer_levelOrder_text;	
	public TextAsset dressCoordsText;
	public TextAsset itemLayerText;
	public TextAsset itemCoinageText;
	public TextAsset coinMultiplierText;
	public TextAsset multiplayerCoinMultiplierText;
	public TextAsset offlineOutFitCategoryText;
	public TextAsset multiplayerOutFitCategoryText;
	public TextAsset specialEventDataText;
	public TextAsset scoreMultiplierText;
	public TextAsset multiplayerScoreMultiplierText;
	public TextAsset multiplayerOfflineScoreMapText;
	public static TextAsset itemMainLayer;
	public static TextAsset offlineScore_text;
	public static TextAsset onlineScore_text;
	public static XMLNode LayerXML;
	public string EventCount = "0";
	public string flashPath;
	public string flashDBPath;
	public int MultiplayerOfflineScoreMapId;
	public int MultiplayerIndex;
	public Sprite[] OnlinelevelHeaderImageArr = new Sprite[100];
	public Sprite[] OfflinelevelHeaderImageArr = new Sprite[150];
	public int timeSpent;
	public string isSpecialEvent;
	public string[] recommended;
	public string[] mustHave;
	private AudioListener audioList;

	public Dictionary<string,Image> profileImageMapping;
	public Dictionary<string,Image> onlineImageMapping;
	public Dictionary<int,string> playedEventSort;
	public Dictionary<int,Sprite> onlineWinner;
	public Dictionary<int,Sprite> onlineVoting;


	//Store
	public SQLiteConnection connection;
	public IEnumerable<DressTable> dresses;
	public IEnumerable<AccTable> accessories;
	public IEnumerable<BagTable> bags;
	public IEnumerable<BeachTable> beachwears;
	public IEnumerable<HairTable> hairs;
	public IEnumerable<JewelleryTable> jewelleries;
	public IEnumerable<PantTable> pants;
	public IEnumerable<ShoeTable> shoes;
	public IEnumerable<TopTable> tops;
	public IEnumerable<PropTable> prop;
	public List<string> pastUnlockedItemArr;
	//Store End

	public static bool isSetting;
	public int OnlineEventPlayedCount;
	//Store
	public static int unlockCost;
	public static string currentItem;

	public static Sprite mainEventHeaderSprite;

	private void Awake()
	{
		if (instance == null)
		
			instance = this;
		
		else
		{
			Destroy(gameObject);
		}
	}
	
	
	JSONNode dynamic_Coin_Data;
    string json_item_coinage;
    void Start () {

		DontDestroyOnLoad (this);
		TextAsset fileContent1 = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
		this.json_item_coinage = fileContent1.text;
		this.dynamic_Coin_Data = JSON.Parse(this.json_item_coinage);
		this.itemCoinage = this.dynamic_Coin_Data;
        TextLocalization.Init();
		if(!RALVENIXGameConstants.changedLanguage){
			//English
			if(Application.systemLanguage == SystemLanguage.English){
				TextLocalization.SelectLanguage("English");
				RALVENIXGameConstants.GameLanguage = "en";
				GAHelper.LogEvent("Default Language","Language", "English",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "English", false);
	
			}
			//French
			else if(Application.systemLanguage == SystemLanguage.French){
				TextLocalization.SelectLanguage("French");
				RALVENIXGameConstants.GameLanguage = "fr";
				GAHelper.LogEvent("Default Language","Language", "Francais",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Francais", false);
				RALVENIXGameConstants.currentLanguage = 1;
			}
			//German
			else if(Application.systemLanguage == SystemLanguage.German){
				TextLocalization.SelectLanguage("German");
				RALVENIXGameConstants.GameLanguage="de";
				RALVENIXGameConstants.currentLanguage = 5;
				GAHelper.LogEvent("Default Language","Language", "Deutsche",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Deutsche", false);
			} 

			//Italian
			else if(Application.systemLanguage == SystemLanguage.Italian){
				TextLocalization.SelectLanguage("Italian");
				RALVENIXGameConstants.currentLanguage = 2;
				RALVENIXGameConstants.GameLanguage="it";
				GAHelper.LogEvent("Default Language","Language",  "Italiano",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Italiano", false);
			} 
			//Spanish
			else if(Application.systemLanguage == SystemLanguage.Spanish){
				TextLocalization.SelectLanguage("Spanish");
				RALVENIXGameConstants.GameLanguage="es";
				RALVENIXGameConstants.currentLanguage = 3;
				GAHelper.LogEvent("Default Language","Language",  "Espanol",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Espanol", false);
			} 
			//Portuguese
			else if(Application.systemLanguage == SystemLanguage.Portuguese){
				TextLocalization.SelectLanguage("Portuguese");
				RALVENIXGameConstants.GameLanguage="pt";
				RALVENIXGameConstants.currentLanguage = 4;
				GAHelper.LogEvent("Default Language","Language",  "Portugues",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Portugues", false);
			}

			//Indonesian
			else if(Application.systemLanguage == SystemLanguage.Indonesian){
				TextLocalization.SelectLanguage("Indonesian");
				RALVENIXGameConstants.GameLanguage="id";
				RALVENIXGameConstants.currentLanguage = 6;
				GAHelper.LogEvent("Default Language","Language",  "Indonesian",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Indonesian", false);
			}

			//Russian
			else if(Application.systemLanguage == SystemLanguage.Russian){
				TextLocalization.SelectLanguage("Russian");
				RALVENIXGameConstants.GameLanguage="ru";
				RALVENIXGameConstants.currentLanguage = 7;
				GAHelper.LogEvent("Default Language","Language",  "Russian",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Russian", false);
			}

			//Turkey
			else if(Application.systemLanguage == SystemLanguage.Turkish){
				TextLocalization.SelectLanguage("Turkish");
				RALVENIXGameConstants.GameLanguage="tr";
				RALVENIXGameConstants.currentLanguage = 8;
				GAHelper.LogEvent("Default Language","Language",  "Turkish",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Turkish", false);
			}

			//Japanese
			else if(Application.systemLanguage == SystemLanguage.Japanese){
				TextLocalization.SelectLanguage("Japanese");
				RALVENIXGameConstants.GameLanguage="ja";
				RALVENIXGameConstants.currentLanguage = 9;
				GAHelper.LogEvent("Default Language","Language",  "Japanese",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Japanese", false);
			}

			//Chinese
			else if(Application.systemLanguage == SystemLanguage.ChineseSimplified){
				TextLocalization.SelectLanguage("Mandarin");
				RALVENIXGameConstants.GameLanguage="zh";
				RALVENIXGameConstants.currentLanguage = 10;
				GAHelper.LogEvent("Default Language","Language",  "Mandarin",1);
				GAHelper.LogFireBaseEvent("language", "default_language", "Mandarin", false);
			}

			else {
				TextLocalization.SelectLanguage("English");
				RALVENIXGameConstants.GameLanguage = "en";
				RALVENIXGameConstants.currentLanguage = 0;
				GAHelper.LogEvent ("Default Language", "Language", "English", 1);
				GAHelper.LogFireBaseEvent("language", "default_language", "English", false);
			}
		} else {

			//English
			if (RALVENIXGameConstants.currentLanguage == 0) {
				TextLocalization.SelectLanguage ("English");
				RALVENIXGameConstants.GameLanguage = "en";
			}
			//French
			else if (RALVENIXGameConstants.currentLanguage == 1) {
				TextLocalization.SelectLanguage ("French");
				RALVENIXGameConstants.GameLanguage = "fr";
			}
			//Italian
			else if (RALVENIXGameConstants.currentLanguage == 2) {
				TextLocalization.SelectLanguage ("Italian");
				RALVENIXGameConstants.GameLanguage = "it";
			} 
			//Spanish
			else if (RALVENIXGameConstants.currentLanguage == 3) {
				TextLocalization.SelectLanguage ("Spanish");
				RALVENIXGameConstants.GameLanguage = "es";
			} 
			//Portuguese
			else if (RALVENIXGameConstants.currentLanguage == 4) {
				TextLocalization.SelectLanguage ("Portuguese");
				RALVENIXGameConstants.GameLanguage = "pt";
			} 
			//German
			else if (RALVENIXGameConstants.currentLanguage == 5) {
				TextLocalization.SelectLanguage ("German");
				RALVENIXGameConstants.GameLanguage = "de";
			} 
			//Indonesian
			else if (RALVENIXGameConstants.currentLanguage == 6) {
				TextLocalization.SelectLanguage ("Indonesian");
				RALVENIXGameConstants.GameLanguage = "id";
			}
			//Russian
			else if (RALVENIXGameConstants.currentLanguage == 7) {
				TextLocalization.SelectLanguage ("Russian");
				RALVENIXGameConstants.GameLanguage = "ru";
			}
			//Turkey
			else if (RALVENIXGameConstants.currentLanguage == 8) {
				TextLocalization.SelectLanguage ("Turkish");
				RALVENIXGameConstants.GameLanguage = "tr";
			}
			//Japanese
			else if (RALVENIXGameConstants.currentLanguage == 9) {
				TextLocalization.SelectLanguage ("Japanese");
				RALVENIXGameConstants.GameLanguage = "ja";
			}
			//Chinese
			else if (RALVENIXGameConstants.currentLanguage == 10) {
				TextLocalization.SelectLanguage ("Mandarin");
				RALVENIXGameConstants.GameLanguage = "zh";
			}

			else {
				TextLocalization.SelectLanguage ("English");
				RALVENIXGameConstants.GameLanguage = "en";
			}
		}
        audioList = GetComponent<AudioListener>();
        onlineImageMapping = new Dictionary<string, Image> ();
        profileImageMapping = new Dictionary<string, Image> ();
		dressCords = JSON.Parse(dressCoordsText.text);
		multiplayer_event_header_urls = JSON.Parse(multiplayer_event_header_urls_text.text);
		feedbackButton = JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
		feedbackPopup = JSON.Parse(RALVENIXGameConstants.feedbackPopupText);

		if(PlayerPrefs.GetString("json_special_event_data") != string.Empty){
			specialEventData = JSON.Parse(PlayerPrefs.GetString("json_special_event_data").ToString());
		}
		
		if(PlayerPrefs.GetString("json_outfit_category") != string.Empty){
			offlineOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_outfit_category").ToString());
		}else{
			offlineOutFitCategory = JSON.Parse(offlineOutFitCategoryText.text);
		}

		if(PlayerPrefs.GetString("json_multiplayer_outfit_category") != string.Empty){
			multiplayerOutFitCategory = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_outfit_category").ToString());
		}else{
			multiplayerOutFitCategory = JSON.Parse(multiplayerOutFitCategoryText.text);
		}
	
		if(PlayerPrefs.GetString("json_coin_multiplier") != string.Empty){
			coinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_coin_multiplier").ToString());
		}else{
			coinMultiplier = JSON.Parse(coinMultiplierText.text);
		}

		if(PlayerPrefs.GetString("json_multiplayer_coin_multiplier") != string.Empty){
			multiplayerCoinMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_coin_multiplier").ToString());
		}else{
			multiplayerCoinMultiplier = JSON.Parse(multiplayerCoinMultiplierText.text);
		}

		if(PlayerPrefs.GetString("json_score_multiplier") != string.Empty){
			scoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_score_multiplier").ToString());
		}else{
			scoreMultiplier = JSON.Parse(scoreMultiplierText.text);
		}

		if(PlayerPrefs.GetString("json_item_coinage") != string.Empty){
			itemCoinage = JSON.Parse(PlayerPrefs.GetString("json_item_coinage").ToString());
		}else{
			itemCoinage = JSON.Parse(itemCoinageText.text);
		}


		if(PlayerPrefs.GetString("json_multiplayer_score_map_data") != string.Empty){
			multiplayerOfflineScoreMap = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_map_data").ToString());
		}

		if(PlayerPrefs.GetString("json_multiplayer_score_multiplier") != string.Empty){
			multiplayerScoreMultiplier = JSON.Parse(PlayerPrefs.GetString("json_multiplayer_score_multiplier").ToString());
		}else{
			multiplayerScoreMultiplier = JSON.Parse(multiplayerScoreMultiplierText.text);
		}


		itemMainLayer = itemLayerText;
		XMLParser _xmlParser = new XMLParser ();
		LayerXML = _xmlParser.Parse (itemMainLayer.text);
		singleplayer_levelOrder = JSON.Parse (singleplayer_levelOrder_text.text);
		singleplayer_bg_map = JSON.Parse (singleplayer_bg_map_text.text);
		multiplayer_levelOrder = JSON.Parse (multiplayer_levelOrder_text.text);
		multiplayer_bg_map = JSON.Parse (multiplayer_bg_map_text.text);
		multiplayer_eventheader_map = JSON.Parse(multiplayer_eventheader_map_text.text);

		offlineScore_text = offlineScore_JSONFile;
		offlineScoreJson = JSON.Parse(offlineScore_text.text);

		onlineScore_text = onlineScore_JSONFile;
		onlineScoreJson = JSON.Parse(onlineScore_text.text);

		bot_score_controller = JSON.Parse (bot_score_controller_text.text);
    }

	public void handleFlashUpdateScenario(){

		try{
			if(RALVENIXGameConstants.V1_3_ContentUpdated==false)
			{
				flashPath = "/data/user/0/air.com.ralnovan.internationalfashionstylist/com.ralnovan.internationalfashionstylist/Local Store/#SharedObjects/International_Fashion_Stylist.swf";
				flashPath = "/data/user/0/air.com.ralnovan.internationalfashionstylist/com.ralnovan.internationalfashionstylist/Local Store/#SharedObjects/In#/ternational_Fashion_Stylist.swf/";
				flashDBPath = "/data/user/0/air.com.ralnovan.internationalfashionstylist/com.ralnovan.internationalfashionstylist/Local Store/";
				DirectoryInfo dir = new DirectoryInfo(flashPath);
				FileInfo[] info = dir.GetFiles("international_fashion.sol");
					foreach (FileInfo f in info)
						print("Location of shared object:" + f.FullName);
				string fileLocation = string.Empty;
				checkItemsUnlocked(flashDBPath+"starFD.db");
				fileLocation = flashPath +"/international_fashion.sol" ;
				SolDecoder.Decoder decoder = new SolDecoder.Decoder();
				string decodedSol = decoder.Decode(fileLocation, true);
			}
				
		}
		catch
		{
			RALVENIXGameConstants.V1_3_ContentUpdated = true;
			//NEW USERS
			if (PlayerPrefs.GetInt("NEWUSER") == 0) {
				RALVENIXGameConstants.INSTALLED_VERSION = RALVENIXGameConstants.latest_version;
				GAHelper.LogEvent ("New Users", "Tap");
				PlayerPrefs.SetInt("NEWUSER",1);

				// For Install day fb event
				if (!PlayerPrefs.HasKey ("InstallDate" + Application.version)) {
					PlayerPrefs.SetInt ("InstallDate" + Application.version, 1);
					GAHelper.LogFireBaseEvent ("install_day", "day_count", DateTime.Now.Date.ToString (), false);
					GAHelper.LogEvent ("Install Date", "New User", DateTime.Now.Date.ToString (), 1);
				}

				PlayerPrefs.SetString ("installDay", DateTime.Now.ToBinary().ToString());
			} else {
				
				// For Install Date fb event
				if (!PlayerPrefs.HasKey ("InstallDate" + Application.version)) {
					PlayerPrefs.SetInt ("InstallDate" + Application.version, 1);
					GAHelper.LogFireBaseEvent ("install_day", "day_count", DateTime.Now.Date.ToString (), false);
					GAHelper.LogEvent ("Install Date", "Updated User", DateTime.Now.Date.ToString (), 1);
				}

				GAHelper.LogEvent ("Updated Users", "Tap");
			}

			#if UNITY_EDITOR
			print("RALVENIXGameConstants.sessionCount::::"+RALVENIXGameConstants.sessionCount);
			#endif
		}
		//FIRST TIME INSTALLED USERS
		if (RALVENIXGameConstants.INSTALLED_VERSION > 0.0f && RALVENIXGameConstants.INSTALLED_VERSION < 1.9f){
			RALVENIXGameConstants.V1_3_ContentUpdated = true;
			UserPrefs.setFirstRunFalse();
		}

		if (RALVENIXGameConstants.V1_3_ContentUpdated == true && !UserPrefs.isFirstRun())
		{
			float app_version = float.Parse (Application.version, System.Globalization.CultureInfo.InvariantCulture);

			//need to copy color and items database here && populate closet from the 1.2 items
			if (RALVENIXGameConstants.INSTALLED_VERSION < app_version) {
				if(RALVENIXGameConstants.INSTALLED_VERSION <= 2.4f) {
					RALVENIXGameConstants.SinglePlayerUnlocked= true;
					RALVENIXGameConstants.singlePlayer_Unlocked = 1;
				}
				if (RALVENIXGameConstants.INSTALLED_VERSION <= 2.8f){
					RALVENIXGameConstants.singlePlayer_Unlocked = 1;
					if(RALVENIXGameConstants.multiPlayerUnlocked){
						RALVENIXGameConstants.multiPlayer_Unlocked = 1;
					}
					if(RALVENIXGameConstants.removeAds) {
						RALVENIXGameConstants.remove_Ads = 1;
					}

				}

				if (RALVENIXGameConstants.remove_Ads == 1) {
					MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubBannerPhoneID:RALVENIXGameConstants.mopubBannerTabID);
					MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubExitAdPhoneID:RALVENIXGameConstants.mopubExitAdTabID);
				}

				if(RALVENIXGameConstants.LevelsPlayed >= 3) {
					UserPrefs.setFirstRunFalse();
					UserPrefs.setFirstStyleDiaryFalse();
				}

				handleDatabase_V1_5();
				RALVENIXGameConstants.ShowLog("UDPATE:::::::::: RALVENIXGameConstants.totalMultiplayerScoreLLLLLD:SL:DJIDHGD" + RALVENIXGameConstants.totalMultiplayerScore +":::"+RALVENIXGameConstants.MultiPlayerLevelsPlayed);
				if (RALVENIXGameConstants.INSTALLED_VERSION < 2.9f) {
					syncUpdateScenario();
					if(RALVENIXGameConstants.multiPlayer_Unlocked == 1) {
						RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
						RALVENIXGameConstants.TotalMultiplayerWin = 0;
					}
				}
				RALVENIXGameConstants.INSTALLED_VERSION = app_version;
				
			} else if (RALVENIXGameConstants.sessionCount == 1) {

				if (RALVENIXGameConstants.remove_Ads == 1) {
					MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubBannerPhoneID:RALVENIXGameConstants.mopubBannerTabID);
					MoPubAndroid.DestroyBanner(DeviceSize.isPhone()?RALVENIXGameConstants.mopubExitAdPhoneID:RALVENIXGameConstants.mopubExitAdTabID);
				}

				//Proper Check
				if(RALVENIXGameConstants.LevelsPlayed >= 3) {
					UserPrefs.setFirstRunFalse();
					UserPrefs.setFirstStyleDiaryFalse();
				}

				string db_filename = Application.persistentDataPath + "/starFD.db";
				bool exists = Directory.Exists (Application.persistentDataPath);
				if (!exists) {
					Directory.CreateDirectory (Application.persistentDataPath);
				} else {
					File.Delete(db_filename);
				}

				try{
					File.WriteAllBytes (db_filename, dbFile.bytes);
					UserPrefs.setFirstDatabaseFalse();
				}catch(Exception e){
				}

				ManageCloset(db_filename);
			}
		}
	}	


	/// <summary>
	/// Syncs all the preferences properly from PlayerPrefs to Prime31Prefs
	/// </summary>
	public void syncUpdateScenario(){

				//for Coins
		Prime31.P31Prefs.setInt("coinBalance",PlayerPrefs.GetInt("coinBalance"));

				// for Style Diary
		Prime31.P31Prefs.setInt("LevelsPlayed",PlayerPrefs.GetInt("LevelsPlayed"));
		if (PlayerPrefsX.GetBool("removeAds")) {
			Prime31.P31Prefs.setInt("removeAds",1);
			MoPubAndroid.DestroyBanner(DeviceSize.isPhone()? RALVENIXGameConstants.mopubBannerPhoneID: RALVENIXGameConstants.mopubBannerTabID);
			MoPubAndroid.DestroyBanner(DeviceSize.isPhone()? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
		}
		Prime31.P31Prefs.setInt("GracePlay",PlayerPrefs.GetInt("GracePlay"));


		// for Multiplayer
		if (PlayerPrefsX.GetBool ("multiPlayerUnlocked")) {
			Prime31.P31Prefs.setInt ("multiPlayerUnlocked", 1);
			//Already unlocked no need to check further
		} 


		// for Single Player info
		if (PlayerPrefsX.GetBool ("SinglePlayerUnlocked")) {
			Prime31.P31Prefs.setInt ("singlePlayer_Unlocked", 1);
			// Already Unlocked no need for singlePlayerUnlocked
		} 
		EventInfo _data = new EventInfo(MyGame.EventCategory.StyleDiary, RALVENIXGameConstants.LevelsPlayed + 1);
		// For total levels handled in Levels played

		//To sync how many levels cracked and respective scores
		for(int i=0;i<=149;i++){
			EventInfo _data_1 = new EventInfo(MyGame.EventCategory.StyleDiary,i);
			if(PlayerPrefs.GetInt("isCracked-StyleDiary-"+i,0) == 0){
				_data_1.isCracked = false;
			}else{
				_data_1.isCracked = true;
			}
			Prime31.P31Prefs.setInt("isCracked-StyleDiary-"+i,PlayerPrefs.GetInt("isCracked-StyleDiary-"+i,0));
			Prime31.P31Prefs.setInt("Score-StyleDiary-"+i,(int)(PlayerPrefs.GetFloat("Score-StyleDiary-"+i,0.0f)*10));
			_data_1.score = Prime31.P31Prefs.getInt("Score-StyleDiary-" + i, 0);
		}


		try{
			
			String directory = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
			bool exists = Directory.Exists (directory);
			if (exists) {
				Directory.Delete (directory,true);
			}
		}
		catch{
		}
	}


	//Store
	public void unlockItem(string itemName){
		var heirs = RALVENIXGameConstants.unlockedOutfits;
		bool isNewItem = false;
		
		if(heirs[RALVENIXGameConstants.outfitUnlockCount] == string.Empty)
			isNewItem = true;
		else
			isNewItem = false;
		
		if(isNewItem){	
			heirs[RALVENIXGameConstants.outfitUnlockCount] = itemName;
			
			//Total coin value of closet
			try{
				RALVENIXGameConstants.totalClosetValue +=int.Parse((string)instance.itemCoinage[itemName]["coins"]);
			}catch{
			}
			
			RALVENIXGameConstants.outfitUnlockCount++;
			RALVENIXGameConstants.unlockedOutfits = heirs;
		}
	}
	
	
	//For installed users before V2.0.9 old store backup
	public void handleDatabase_V1_5(){
		string db_filename = Application.persistentDataPath + "/starFD.db";
		bool exists = Directory.Exists (Application.persistentDataPath);
		if (!exists) {
			Directory.CreateDirectory (Application.persistentDataPath);
		} else {
			try{
				File.Delete(db_filename);
			}catch{
			}
		}
		
		try{
			File.WriteAllBytes (db_filename, dbFile.bytes);
			UserPrefs.setFirstDatabaseFalse();
		}catch(Exception e){
		}
		//Inventory Related
		RALVENIXGameConstants.totalClosetValue = 0;
		RALVENIXGameConstants.outfitUnlockCount = 0;
		RALVENIXGameConstants.unlockedOutfits = new string[0];

		ManageCloset(db_filename);
	}
	
	public void ManageCloset(string flashDBPath){

		try{
			if(File.Exists(flashDBPath) && (connection == null)) {
				connection = new SQLiteConnection (flashDBPath, SQLiteOpenFlags.ReadWrite, false);
			}
		}catch{
		}
		
		accessories = connection.Table<AccTable>();
		bags = connection.Table<BagTable>();
		beachwears = connection.Table<BeachTable>();
		dresses = connection.Table<DressTable>();
		hairs = connection.Table<HairTable>();
		jewelleries = connection.Table<JewelleryTable>();
		pants = connection.Table<PantTable>();
		shoes = connection.Table<ShoeTable>();
		tops = connection.Table<TopTable>();
		prop = connection.Table<PropTable>();
		
		string jewelleryCastId;
		string jewelryCastId = string.Empty;
		
		foreach (PropTable item in prop) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		
		foreach (DressTable item in dresses) {
			
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		foreach (TopTable item in tops) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		
		foreach (PantTable item in pants) {
			var pantSplit = item.scoreMap.ToString().Split(new string[]{"_"}, StringSplitOptions.None);
			
			//top_004:bottom_001
			jewelleryCastId = "bottom_"+pantSplit[1];
			jewelryCastId = "bottoms_"+pantSplit[1];
			
			if(UserPrefs.isItemUnlockedByCoin(jewelleryCastId) || UserPrefs.isItemUnlockedByCoin(jewelryCastId)){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		
		foreach (JewelleryTable item in jewelleries) {
			var jewelSplit = item.scoreMap.ToString().Split(new string[]{"_"}, StringSplitOptions.None);
			
			//top_004:jewelry_001
			jewelleryCastId = "jewellery_"+jewelSplit[1];
			jewelryCastId = "jewelry_"+jewelSplit[1];
			
			if(UserPrefs.isItemUnlockedByCoin(jewelleryCastId) || UserPrefs.isItemUnlockedByCoin(jewelryCastId)){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		foreach (ShoeTable item in  shoes) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		foreach (BagTable item in bags) {
			
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		foreach (AccTable item in  accessories) {
			
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		
		foreach (BeachTable item in beachwears) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				unlockItem(item.scoreMap.ToString());
				RALVENIXGameConstants.UpdateItemOnCloud(item.scoreMap.ToString());
				connection.Update(item);
			}
		}
		connection = null;
	}

	public void handleDatabase_V1_3(){
		string db_filename = Application.persistentDataPath + "/starFD.db";
		if (File.Exists(db_filename)) {
			if(connection == null) {
				connection = new SQLiteConnection (db_filename, SQLiteOpenFlags.ReadWrite, false);
			}
		}else{
			checkItemsUnlocked(db_filename);
		}
		
	}

	public void checkItemsUnlocked(string _databaseFileName){
		#if UNITY_EDITOR
		print("File Creation NOT PROPER");
		#endif
		bool exists = Directory.Exists (Application.persistentDataPath);
		

		if (!exists) {
			Directory.CreateDirectory (Application.persistentDataPath);
		} else {
			File.Delete(_databaseFileName);
		}
		if (!File.Exists (_databaseFileName)) 
		{
			#if UNITY_EDITOR
			print ("[GameDatas] - file not present in persistent data folder");
			#endif
		}
		File.WriteAllBytes (_databaseFileName, dbFile.bytes);
		UserPrefs.setFirstDatabaseFalse();
		if (File.Exists (_databaseFileName)) {
			if(connection == null) {
				connection = new SQLiteConnection (_databaseFileName, SQLiteOpenFlags.ReadWrite, false);
			}	
		}else{
				
			#if UNITY_EDITOR
			print("File not exists");
			#endif
		}
		accessories = connection.Table<AccTable>();
		bags = connection.Table<BagTable>();
		beachwears = connection.Table<BeachTable>();
		dresses = connection.Table<DressTable>();
		hairs = connection.Table<HairTable>();
		jewelleries = connection.Table<JewelleryTable>();
		pants = connection.Table<PantTable>();
		shoes = connection.Table<ShoeTable>();
		tops = connection.Table<TopTable>();
		prop = connection.Table<PropTable>();
			
		foreach (var item in dresses) {
				
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);// items which app 1.2 version had unlocked	
			}
		}
		foreach (var item in tops) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}
		foreach (var item in pants) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}

		foreach (var item in jewelleries) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}
		foreach (var item in shoes) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}
		foreach (var item in bags) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}
		foreach (var item in accessories) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);	
			}
		}
		foreach (var item in beachwears) {
			if(UserPrefs.isItemUnlockedByCoin(item.scoreMap.ToString())){
				item.lockState = "unlocked";
				connection.Update(item);
				pastUnlockedItemArr.Add(item.scoreMap);
			}
		}
		connection = null;
	}
	public void insertNewItems_V1_3(){
		DressTable database_structure1 = new DressTable(){
			label = "DRES_091",
		};

		connection.Insert(database_structure1);
	
	}
	//Store End
	public bool isListenerActive(){
		if (audioList.enabled) 
			return true;
		else
			return false;
	}

	public void setListenerToggle(){
	
		if (isListenerActive ())
			audioList.enabled = false;
		else
			audioList.enabled = true;
	}

	public void initializeDB(){
		//Store
		try {
			string db_filename = Application.persistentDataPath + "/starFD.db";

			if (UserPrefs.isFirstDatabase ()) {
				bool exists = Directory.Exists (Application.persistentDataPath);
				if (!exists) {
					Directory.CreateDirectory (Application.persistentDataPath);
				} 


				File.WriteAllBytes (db_filename, dbFile.bytes);
				UserPrefs.setFirstDatabaseFalse();
				
				
			} else if (!UserPrefs.isFirstDatabase () && !File.Exists (db_filename)) {
				instance.handleDatabase_V1_5 ();
			}



			
			if (File.Exists (db_filename)) {
				if (instance.connection == null) {
					conn = new SQLiteConnection (db_filename, SQLiteOpenFlags.ReadWrite, false);
					instance.connection = conn;
				} else {
					conn = instance.connection;
				}
			} else {
				instance.handleDatabase_V1_5 ();
				if (instance.connection == null) {
					conn = new SQLiteConnection (db_filename, SQLiteOpenFlags.ReadWrite, false);
					instance.connection = conn;
				} else {
					conn = instance.connection;
				}
			}
			
			
			instance.accessories = conn.Table<AccTable> ();
			instance.bags = conn.Table<BagTable> ();
			instance.beachwears = conn.Table<BeachTable> ();
			instance.dresses = conn.Table<DressTable> ();
			instance.hairs = conn.Table<HairTable> ();
			instance.jewelleries = conn.Table<JewelleryTable> ();
			instance.pants = conn.Table<PantTable> ();
			instance.shoes = conn.Table<ShoeTable> ();
			instance.tops = conn.Table<TopTable> ();
			instance.prop = conn.Table<PropTable> ();
			
		} catch (System.Exception e) {
		}
		//Store End
	}
	//Store

	public int GetSDKLevel() {
		IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");
		IntPtr sdkFieldId = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
		int sdkLevel = AndroidJNI.GetStaticIntField(versionClass, sdkFieldId);
		return sdkLevel;
	}

	public string StrikeThrough(string s)  
	{ 
		string strikethrough = "";  
		foreach (char c in s)  
		{  
			strikethrough = strikethrough + c + '\u0336';  
		}  
		return strikethrough;  
	} 


	public string actualPrizeToDisplay(string iap_id){
		string actual_price_display = string.Empty;
		switch (iap_id) {
		case "com.ralnovan.itfs.unlockall":
		case "com.ralnovan.fdus.unlockall":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [0];
			break;
		case "com.ralnovan.itfs.coinpack1":
		case "com.ralnovan.fdus.coinpack1":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [1];
			break;
		case "com.ralnovan.itfs.coinpack2":
		case "com.ralnovan.fdus.coinpack2":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [2];
			break;
		case "com.ralnovan.itfs.coinpack3":
		case "com.ralnovan.fdus.coinpack3":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [3];
			break;
		case "com.ralnovan.itfs.coinpack4":
		case "com.ralnovan.fdus.coinpack4":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [4];
			break;
		case "com.ralnovan.itfs.coinpack5":
		case "com.ralnovan.fdus.coinpack5":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [5];
			break;
		case "com.ralnovan.itfs.removeads":
		case "com.ralnovan.fduds.removeads":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [6];
			break;
		case "com.ralnovan.itfs.unlockmode":
		case "com.ralnovan.fdus.unlockmode":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [7];
			break;
		case "com.ralnovan.itfs.coinpack6":
		case "com.ralnovan.fdus.coinpack6":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [8];
			break;
		case "com.ralnovan.itfs.coinpack7":
		case "com.ralnovan.fdus.coinpack7":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [9];
			break;
		case "com.ralnovan.itfs.offers":
		case "com.ralnovan.fdus.offers":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [10];
			break;
		case "com.ralnovan.itfs.offers2":
		case "com.ralnovan.fdus.offers2":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [11];
			break;
		case "com.ralnovan.itfs.offers3":
		case "com.ralnovan.fdus.offers3":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [12];
			break;
		case "com.ralnovan.itfs.offers4":
		case "com.ralnovan.fdus.offers4":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [13];
			break;
		case "com.ralnovan.itfs.offers5":
		case "com.ralnovan.fdus.offers5":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [14];
			break;
		case "com.ralnovan.itfs.offers6":
		case "com.ralnovan.fdus.offers6":
			actual_price_display = RALVENIXGameConstants.DynamicPrices [15];
			break;
		}
		return actual_price_display;
	}
	//Store End

	public static string _selectedLang = string.Empty;
}
