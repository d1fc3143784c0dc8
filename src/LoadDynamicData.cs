/*
 * Loads ten JSON configuration texts, parses them with SimpleJSON and hands most of the parsed
 * nodes to GameDatas.instance, with a single instance kept alive across scenes. Each text first
 * comes from PlayerPrefs, or from a bundled Resources TextAsset when nothing is saved, so the game
 * has data at once. When the device reports network access, a coroutine then downloads fresh
 * copies, saves each one, and uses the bundled file for any that fail. Both paths end in
 * populateValues, which parses the saved strings, raises the recorded data versions in
 * RALVENIXGameConstants and copies the nodes to GameDatas. Only the download pass sets
 * RALVENIXGameConstants.isCoinageDataLoaded, and once it is true Start and updateMethod do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using SimpleJSON;

public class LoadDynamicData : MonoBehaviour
{
	/// <summary>
	/// Singleton reference, set by the first instance to wake; Awake destroys any later copy.
	/// </summary>
	public static LoadDynamicData dynamicData;
	public JSONNode dynamic_bot_score_controller_Data;
	/// <summary>
	/// This node and the parsed nodes that follow are reassigned on every populateValues call;
	/// loadTargetsCoinage copies the references, not the data, into GameDatas.
	/// </summary>
	public JSONNode dynamic_Coin_Data;
	public JSONNode root_values;
	public JSONNode dynamic_coinMultiplier_Data;
	public JSONNode dynamic_multiplayercoinMultiplier_Data;
	public JSONNode dynamic_scoreMultiplier_Data;
	public JSONNode dynamic_multiplayer_scoreMultiplier_Data;
	public JSONNode dynamic_outfit_category_Data;
	public JSONNode dynamic_multiplayer_outfit_category_Data;
	public JSONNode dynamic_special_event_Data;
	public JSONNode dynamic_bot_score_controller;
	public JSONNode dynamic_multiplayer_score_mapping;
	/// <summary>
	/// Parsed and version-checked by populateValues, but held only on this component;
	/// loadTargetsCoinage does not pass it on.
	/// </summary>
	public JSONNode dynamic_singleplayer_levelOrder;
	private string rootjsonstring;
	#region JSON string variables
	/// <summary>
	/// Each property below wraps a PlayerPrefs key of the same name: the getter yields an empty
	/// string when the key is absent, and every set writes straight to PlayerPrefs, so any
	/// assignment becomes the saved copy that LoadValuesOffline reads on later runs.
	/// </summary>
	public static string json_bot_score_controller
	{
		get { return PlayerPrefs.GetString("json_bot_score_controller", string.Empty); }
		set { PlayerPrefs.SetString("json_bot_score_controller", value); }
	}
	public static string json_single_player_level_order
	{
		get { return PlayerPrefs.GetString("json_single_player_level_order", string.Empty); }
		set { PlayerPrefs.SetString("json_single_player_level_order", value); }
	}
	public static string json_multiplayer_score_map_data
	{
		get { return PlayerPrefs.GetString("json_multiplayer_score_map_data", string.Empty); }
		set { PlayerPrefs.SetString("json_multiplayer_score_map_data", value); }
	}
	public static string json_special_event_data
	{
		get { return PlayerPrefs.GetString("json_special_event_data", string.Empty); }
		set { PlayerPrefs.SetString("json_special_event_data", value); }
	}
	public static string json_outfit_category
	{
		get { return PlayerPrefs.GetString("json_outfit_category", string.Empty); }
		set { PlayerPrefs.SetString("json_outfit_category", value); }
	}
	public static string json_multiplayer_outfit_category
	{
		get { return PlayerPrefs.GetString("json_multiplayer_outfit_category", string.Empty); }
		set { PlayerPrefs.SetString("json_multiplayer_outfit_category", value); }
	}
	public static string json_multiplayer_coin_multiplier
	{
		get { return PlayerPrefs.GetString("json_multiplayer_coin_multiplier", string.Empty); }
		set { PlayerPrefs.SetString("json_multiplayer_coin_multiplier", value); }
	}
	public static string json_coin_multiplier
	{
		get { return PlayerPrefs.GetString("json_coin_multiplier", string.Empty); }
		set { PlayerPrefs.SetString("json_coin_multiplier", value); }
	}
	public static string json_item_coinage
	{
		get { return PlayerPrefs.GetString("json_item_coinage", string.Empty); }
		set { PlayerPrefs.SetString("json_item_coinage", value); }
	}
	public static string json_score_multiplier
	{
		get { return PlayerPrefs.GetString("json_score_multiplier", string.Empty); }
		set { PlayerPrefs.SetString("json_score_multiplier", value); }
	}
	public static string json_multiplayer_score_multiplier
	{
		get { return PlayerPrefs.GetString("json_multiplayer_score_multiplier", string.Empty); }
		set { PlayerPrefs.SetString("json_multiplayer_score_multiplier", value); }
	}
	#endregion
	/// <summary>
	/// Public entry point for the same load sequence as Start, with log lines added; it does
	/// nothing once isCoinageDataLoaded is true. Because only a completed download pass sets that
	/// flag, calling it after an offline start tries the download again, and a call made while a
	/// pass is still running starts another pass.
	/// </summary>
	public void updateMethod(){
		RALVENIXGameConstants.ShowLog ("RALVENIXGameConstants.isCoinageDataLoaded::::" + RALVENIXGameConstants.isCoinageDataLoaded);
		if (!RALVENIXGameConstants.isCoinageDataLoaded) {
			RALVENIXGameConstants.ShowLog ("LoadValuesOnline");
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				LoadValuesOffline ();
				StartCoroutine ("LoadValuesOnline");
			} else {
				LoadValuesOffline ();
			}
		}
	}
	/// <summary>
	/// Keeps one instance: the first to wake is marked DontDestroyOnLoad and stored in dynamicData,
	/// and any other instance that wakes later destroys its own GameObject.
	/// </summary>
	void Awake()
	{
		if (dynamicData == null)
		{
			DontDestroyOnLoad(gameObject);
			dynamicData = this;
		}
		else if (dynamicData != this)
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start ()
	{
		RALVENIXGameConstants.isShowingLocationPermission = RALVENIXGameConstants.isShowingWritePermission = true;
		if (!RALVENIXGameConstants.isCoinageDataLoaded) {
			// Saved or bundled data is loaded synchronously first, so GameDatas is filled before
			// any download finishes; reachability is only a hint, and a request that still fails
			// falls back to the bundled file inside the coroutine.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				LoadValuesOffline ();
				StartCoroutine ("LoadValuesOnline");
			} else {
				LoadValuesOffline ();
			}
		}
	}
 /// <summary>
 /// Creates all ten requests before the first yield, so they download in parallel, then waits for
 /// each in a fixed order, finishing after the slowest one. For each request, success saves the
 /// response text through its PlayerPrefs property. Failure logs the error, loads the bundled
 /// TextAsset for the same data, stores it on GameDatas.instance and saves its text, which replaces
 /// any copy downloaded on an earlier run.
 /// </summary>
 IEnumerator LoadValuesOnline()
 {
		WWW www_CD = new WWW(RALVENIXGameConstants.LockedItemCoinDataURL);
		WWW www_CM = new WWW(RALVENIXGameConstants.CoinMultiplierDataURL);
		WWW www_SM = new WWW (RALVENIXGameConstants.ScoreMultiplierDataURL);
		WWW www_MSCM = new WWW (RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL);
		WWW www_OC = new WWW (RALVENIXGameConstants.OutfitCategoryDataURL);
		WWW www_MC = new WWW (RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL);
        WWW www_SE = new WWW(RALVENIXGameConstants.SpecialEventDataURL);
		WWW www_MCM = new WWW (RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL);
		WWW www_MSM = new WWW (RALVENIXGameConstants.MultiplayerScoreMappingDataURL);
		WWW www_SLO = new WWW (RALVENIXGameConstants.SinglePlayerLevelOrderDataURL);

        #region Load all Config files from server
		yield return www_CD;
		// After yield return on a WWW the request has finished, so error decides the branch: null
		// means the text is the server response.
		if ((www_CD.isDone) && www_CD.error == null)
		{
			json_item_coinage = www_CD.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_CD.error);
			// Resources.Load returns null when no TextAsset of that name is bundled, so each
			// fallback needs its file in a Resources folder. Otherwise .text throws, the coroutine
			// stops, and isCoinageDataLoaded stays false.
			TextAsset JSONMapFile = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
			GameDatas.instance.itemCoinageText = JSONMapFile;
			json_item_coinage = JSONMapFile.text;
		}
		yield return www_CM;
		if ((www_CM.isDone) && www_CM.error == null)
		{
			json_coin_multiplier = www_CM.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_CM.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
			GameDatas.instance.coinMultiplierText = JSONMapFile;
			json_coin_multiplier = JSONMapFile.text;
		}

		// The wait order differs from the order the requests were created in; since all of them
		// are already running, it only changes when each result is saved.
		yield return www_MCM;
		if ((www_MCM.isDone) && www_MCM.error == null)
		{
			json_multiplayer_coin_multiplier = www_MCM.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_MCM.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
			GameDatas.instance.multiplayerCoinMultiplierText = JSONMapFile;
			json_multiplayer_coin_multiplier = JSONMapFile.text;
		}

		yield return www_SM;
		if ((www_SM.isDone) && www_SM.error == null)
		{
			json_score_multiplier = www_SM.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_SM.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
			GameDatas.instance.scoreMultiplierText = JSONMapFile;
			json_score_multiplier = JSONMapFile.text;
		}

		yield return www_MSCM;
		if ((www_MSCM.isDone) && www_MSCM.error == null)
		{
			json_multiplayer_score_multiplier = www_MSCM.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_MSCM.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
			GameDatas.instance.multiplayerScoreMultiplierText = JSONMapFile;
			json_multiplayer_score_multiplier = JSONMapFile.text;
		}

		yield return www_OC;
		if ((www_OC.isDone) && www_OC.error == null)
		{
			json_outfit_category = www_OC.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_OC.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
			GameDatas.instance.offlineOutFitCategoryText = JSONMapFile;
			json_outfit_category = JSONMapFile.text;
		}

		yield return www_MC;
		if ((www_MC.isDone) && www_MC.error == null)
		{
			json_multiplayer_outfit_category = www_MC.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("ERROR: " + www_MC.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
			GameDatas.instance.multiplayerOutFitCategoryText = JSONMapFile;
			json_multiplayer_outfit_category = JSONMapFile.text;
		}

        // The special event data is downloaded and saved here, and populateValues parses it
        // into dynamic_special_event_Data.
        yield return www_SE;
        if ((www_SE.isDone) && www_SE.error == null)
        {
            json_special_event_data = www_SE.text;
        }
        else
        {
            RALVENIXGameConstants.ShowLog("ERROR: " + www_SE.error);
            TextAsset JSONMapFile = (TextAsset)Resources.Load("SpecialEventScoring", typeof(TextAsset));
            GameDatas.instance.specialEventDataText = JSONMapFile;
            json_special_event_data = JSONMapFile.text;
        }

		yield return www_MSM;
		if ((www_MSM.isDone) && www_MSM.error == null)
		{
			json_multiplayer_score_map_data = www_MSM.text;
		}
		else
		{
			TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
			GameDatas.instance.multiplayerOfflineScoreMapText = JSONMapFile;
			json_multiplayer_score_map_data = JSONMapFile.text;
		}

		yield return www_SLO;
		if ((www_SLO.isDone) && www_SLO.error == null)
		{
			json_single_player_level_order = www_SLO.text;
		}
		else
		{
			RALVENIXGameConstants.ShowLog("json_single_player_level_order: " + www_SLO.error);
			TextAsset JSONMapFile = (TextAsset)Resources.Load("single_player_level_order", typeof(TextAsset));
			GameDatas.instance.singleplayer_levelOrder_text = JSONMapFile;
			json_single_player_level_order = JSONMapFile.text;
		}
		#endregion

		// Parsing runs only after all ten texts are saved, and the flag is set last. A true flag
		// therefore means the pass reached its end, whether each file came from the server or from
		// the bundle.
		populateValues ();
		RALVENIXGameConstants.isCoinageDataLoaded = true;
 }
	/// <summary>
	/// Parses the ten saved strings in turn. For all but the special event data it compares the
	/// node's version with the matching RALVENIXGameConstants value and only ever raises it: with 2
	/// stored, a parsed 3 gives 3 and a parsed 1 leaves 2. The strings are read back through the
	/// PlayerPrefs properties, so what gets parsed is whatever was saved last.
	/// </summary>
	void populateValues(){
		try
        {
			dynamic_Coin_Data = JSON.Parse (json_item_coinage);
			if (dynamic_Coin_Data ["version"].AsFloat > RALVENIXGameConstants.LockItemCoinDataVersion) {
				RALVENIXGameConstants.LockItemCoinDataVersion = dynamic_Coin_Data["version"].AsFloat;
			}
			dynamic_coinMultiplier_Data = JSON.Parse (json_coin_multiplier);
			if (dynamic_coinMultiplier_Data ["version"].AsFloat > RALVENIXGameConstants.CoinMultiplierDataVersion) {
				RALVENIXGameConstants.CoinMultiplierDataVersion = dynamic_coinMultiplier_Data ["version"].AsFloat;
			}
			dynamic_multiplayercoinMultiplier_Data = JSON.Parse (json_multiplayer_coin_multiplier);
			if (dynamic_multiplayercoinMultiplier_Data ["version"].AsFloat > RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion) {
				RALVENIXGameConstants.MultiplayerCoinMultiplierDataVersion = dynamic_multiplayercoinMultiplier_Data ["version"].AsFloat;
			}
			dynamic_scoreMultiplier_Data = JSON.Parse (json_score_multiplier);
			if (dynamic_scoreMultiplier_Data ["version"].AsFloat > RALVENIXGameConstants.ScoreMultiplierDataVersion) {
				RALVENIXGameConstants.ScoreMultiplierDataVersion = dynamic_scoreMultiplier_Data ["version"].AsFloat;
			}
			dynamic_multiplayer_scoreMultiplier_Data = JSON.Parse (json_multiplayer_score_multiplier);
			if (dynamic_multiplayer_scoreMultiplier_Data ["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion) {
				RALVENIXGameConstants.MultiplayerScoreMultiplierDataVersion = dynamic_multiplayer_scoreMultiplier_Data ["version"].AsFloat;
			}
			dynamic_outfit_category_Data = JSON.Parse (json_outfit_category);
			if (dynamic_outfit_category_Data ["version"].AsFloat > RALVENIXGameConstants.OutfitCategoryDataVersion) {
				RALVENIXGameConstants.OutfitCategoryDataVersion = dynamic_outfit_category_Data ["version"].AsFloat;
			}
			dynamic_multiplayer_outfit_category_Data = JSON.Parse (json_multiplayer_outfit_category);
			if (dynamic_multiplayer_outfit_category_Data ["version"].AsFloat > RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion) {
				RALVENIXGameConstants.MultiplayerOutfitCategoryDataVersion = dynamic_multiplayer_outfit_category_Data ["version"].AsFloat;
			}
			dynamic_multiplayer_score_mapping = JSON.Parse (json_multiplayer_score_map_data);
			if (dynamic_multiplayer_score_mapping ["version"].AsFloat > RALVENIXGameConstants.MultiplayerScoreMappingDataVersion) {
				RALVENIXGameConstants.MultiplayerScoreMappingDataVersion = dynamic_multiplayer_score_mapping ["version"].AsFloat;
			}
			dynamic_singleplayer_levelOrder = JSON.Parse (json_single_player_level_order);
			if (dynamic_singleplayer_levelOrder ["version"].AsFloat > RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion) {
				RALVENIXGameConstants.SinglePlayerLevelOrderDataVersion = dynamic_singleplayer_levelOrder ["version"].AsFloat;
			}
			dynamic_special_event_Data = JSON.Parse (json_special_event_data);
		}
		catch { }
        // Sits outside the try, so GameDatas receives the current references even when a parse
        // failed and left some nodes unchanged or null.
        loadTargetsCoinage();
	}
	/// <summary>
	/// Copies nine parsed node references into GameDatas.instance. Both load paths end here, so
	/// GameDatas.instance must exist before either one completes.
	/// </summary>
	void loadTargetsCoinage()
	{
		GameDatas.instance.itemCoinage = dynamic_Coin_Data;
		GameDatas.instance.coinMultiplier = dynamic_coinMultiplier_Data;
		GameDatas.instance.scoreMultiplier = dynamic_scoreMultiplier_Data;
		GameDatas.instance.multiplayerScoreMultiplier = dynamic_multiplayer_scoreMultiplier_Data;
		GameDatas.instance.offlineOutFitCategory = dynamic_outfit_category_Data;
		GameDatas.instance.multiplayerOutFitCategory = dynamic_multiplayer_outfit_category_Data;
		GameDatas.instance.multiplayerCoinMultiplier = dynamic_multiplayercoinMultiplier_Data;
		// dynamic_special_event_Data is set by populateValues from the saved or downloaded
		// special event text.
		GameDatas.instance.specialEventData = dynamic_special_event_Data;
        GameDatas.instance.multiplayerOfflineScoreMap = dynamic_multiplayer_score_mapping;
    }
    /// <summary>
    /// Fills every string property without the network. For each key except the special event one,
    /// an empty or missing PlayerPrefs value is replaced by the bundled Resources text, which the
    /// property setter also saves, so later runs take the else branch. The special event text is
    /// read from PlayerPrefs as is, and the method ends by parsing and publishing through
    /// populateValues.
    /// </summary>
    void LoadValuesOffline()
	{
        #region Load Coin datas
        if (PlayerPrefs.GetString("json_item_coinage") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("LockedItemCoin", typeof(TextAsset));
            json_item_coinage = JSONMapFile.text;
        }
        else
        {
            json_item_coinage = PlayerPrefs.GetString("json_item_coinage");
        }
        if (PlayerPrefs.GetString("json_coin_multiplier") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("CoinMultiplier", typeof(TextAsset));
            json_coin_multiplier = JSONMapFile.text;
        }
        else
        {
            json_coin_multiplier = PlayerPrefs.GetString("json_coin_multiplier");
        }
        if (PlayerPrefs.GetString("json_score_multiplier") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("ScoreMultiplier", typeof(TextAsset));
            json_score_multiplier = JSONMapFile.text;
        }
        else
        {
            json_score_multiplier = PlayerPrefs.GetString("json_score_multiplier");
        }
        if (PlayerPrefs.GetString("json_multiplayer_score_multiplier") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("multiplayer_score_multiplier", typeof(TextAsset));
            json_multiplayer_score_multiplier = JSONMapFile.text;
        }
        else
        {
            json_multiplayer_score_multiplier = PlayerPrefs.GetString("json_multiplayer_score_multiplier");
        }
        if (PlayerPrefs.GetString("json_outfit_category") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("OutFitCategory", typeof(TextAsset));
            json_outfit_category = JSONMapFile.text;
        }
        else
        {
            json_outfit_category = PlayerPrefs.GetString("json_outfit_category");
        }
        if (PlayerPrefs.GetString("json_multiplayer_outfit_category") == string.Empty)
        {
            TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerOutfitCategory", typeof(TextAsset));
            json_multiplayer_outfit_category = JSONMapFile.text;
        }
        else
        {
            json_multiplayer_outfit_category = PlayerPrefs.GetString("json_multiplayer_outfit_category");
        }

        json_special_event_data = PlayerPrefs.GetString("json_special_event_data");
		if (PlayerPrefs.GetString("json_multiplayer_coin_multiplier") == string.Empty)
		{
			TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerCoinMultiplier", typeof(TextAsset));
			json_multiplayer_coin_multiplier = JSONMapFile.text;
		}
		else
		{
			json_multiplayer_coin_multiplier = PlayerPrefs.GetString("json_multiplayer_coin_multiplier");
		}
		if (PlayerPrefs.GetString("json_multiplayer_score_map_data") == string.Empty)
		{
			TextAsset JSONMapFile = (TextAsset)Resources.Load("MultiplayerOfflineScoreMapping", typeof(TextAsset));
			json_multiplayer_score_map_data = JSONMapFile.text;
		}
		else
		{
			json_multiplayer_score_map_data = PlayerPrefs.GetString("json_multiplayer_score_map_data");
		}
		if (PlayerPrefs.GetString("json_single_player_level_order") == string.Empty)
		{
			TextAsset JSONMapFile = (TextAsset)Resources.Load("single_player_level_order", typeof(TextAsset));
			json_single_player_level_order = JSONMapFile.text;
		}
		else
		{
			json_single_player_level_order = PlayerPrefs.GetString("json_single_player_level_order");
		}
		#endregion
		populateValues ();
	}
}
