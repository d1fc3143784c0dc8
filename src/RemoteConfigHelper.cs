/*
 * Loads game tuning values from Firebase Remote Config into static fields on
 * RALVENIXGameConstants, PromotionsManager and GameDatas. A single persistent instance starts a
 * Firebase dependency check in Awake, then polls every half second until that check has set
 * IsFirebaseInitialized. It then raises OnFirebaseInitedAction, subscribes PNS, registers defaults
 * built from the current static values, and starts a fetch. The fetch's continuation,
 * FetchComplete, activates any fresh values and copies every key back into the statics. Defaults
 * are registered first, so each key read in FetchComplete still yields a value when the fetch
 * fails.
 */
using UnityEngine;
using Firebase.RemoteConfig;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;

public class RemoteConfigHelper : MonoBehaviour {

	/// <summary>
	/// Written by the dependency-check continuation and read by the main-thread poll; the two sides
	/// meet only through this static flag.
	/// </summary>
	public static bool IsFirebaseInitialized = false;
	/// <summary>
	/// Singleton reference claimed by the first instance to run Awake; any later instance destroys
	/// its own GameObject.
	/// </summary>
	public static RemoteConfigHelper instance = null;

	private static bool isFetched = false;

	//delegates
	public static event System.Action OnFirebaseInitedAction;

	/// <summary>
	/// Key-to-default map handed to SetDefaults; Dictionary.Add throws on a repeated key, so
	/// filling it a second time on the same instance fails.
	/// </summary>
	Dictionary<string, object> defaults = new Dictionary<string, object> ();
	/// <summary>
	/// Maximum cache age passed to FetchAsync, derived from cacheExpiration in
	/// InitializerFirebaseData.
	/// </summary>
	public TimeSpan cacheTime;


	/// <summary>
	/// Seconds of caching, overwritten in Start and forced to 0 in developer mode; for example 30
	/// gives a cacheTime of 00:00:30.
	/// </summary>
	public double cacheExpiration = 30.0;



	void Awake () {



		// Starts the half-second poll that waits for the asynchronous dependency check below and
		// carries its result back onto the main thread.
		Invoke ("CheckIfFirebaseComplete", 0.5f);

		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);

		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}

	
		// No scheduler is given, so this continuation may run off Unity's main thread; it sets the
		// static flag and, on failure, broadcasts and logs, leaving the rest to the polled
		// CheckIfFirebaseComplete.
		FirebaseApp.CheckDependenciesAsync().ContinueWith(task => {
			// Set a flag here to indicate whether Firebase is ready to use by your app.
			var dependencyStatus = task.Result;
			if (dependencyStatus == DependencyStatus.Available) {
				// Firebase is ready to use by your app.
				IsFirebaseInitialized = true;
			} else {
				
				Messenger.Broadcast<string>("DownloadResponse", "RemoteConfig Not Initialized");
				// With the flag left false, the poll keeps rescheduling itself, and the defaults
				// and the fetch never run.
				IsFirebaseInitialized = false;
				UnityEngine.Debug.LogError(System.String.Format(
					"Could not resolve all Firebase dependencies: {0}", dependencyStatus));
			}
		});


		// Sent right after the check starts, without waiting for its result, so listeners can
		// receive both this and the failure message.
		Messenger.Broadcast<string>("DownloadResponse", "RemoteConfig Initialized");



	}



	void Start () {

			// Start normally runs before the first poll at 0.5 s, so InitializerFirebaseData sees
			// this constant rather than the field's initial 30.
			cacheExpiration = RALVENIXGameConstants.RemoteConfigCacheSeconds;
	}



	/// <summary>
	/// Check if Firebase initilized correctly then Initialize Values
	/// </summary>
	private void CheckIfFirebaseComplete()
	{
		// Reschedules itself every 0.5 s until the flag is set; once the flag passes it stops
		// rescheduling, so the steps below run once for each Awake.
		if (!IsFirebaseInitialized) {
			Invoke ("CheckIfFirebaseComplete", 0.5f);
			return;
		}

		// Handlers run before defaults are registered or any fetch starts, so no fetched values
		// are available to them yet.
		if (OnFirebaseInitedAction != null)
			OnFirebaseInitedAction();


		// Requires PNS.instance to be set by the time Firebase reports ready; it is used without a
		// check.
		PNS.instance.SubscribetoEvents ();


		InitializerFirebaseData ();

	}



	void OnDisable()
	{
		if (OnFirebaseInitedAction != null)
		{
			// Removes every handler from the static event. Destroying a duplicate in Awake also
			// disables it, so this clears handlers that other objects registered, not only this
			// instance's.
			Delegate[] clientList = OnFirebaseInitedAction.GetInvocationList();
			foreach (var client in clientList)
				OnFirebaseInitedAction -= client as Action;
		}
	}

	public void InitializerFirebaseData() {
		try {
			ConfigSettings settings = FirebaseRemoteConfig.Settings;
			bool isDeveloperMode = settings.IsDeveloperMode;
			// A zero cache age makes any cached result stale, so in developer mode each FetchAsync
			// goes to the server.
			if (isDeveloperMode == true){
				cacheExpiration=0;

			}

			// For example, a cacheExpiration of 3600 gives a one-hour window in which FetchAsync
			// may reuse the cached result.
			cacheTime = TimeSpan.FromSeconds(cacheExpiration);
			// Each default is the static's current value, so whatever earlier code or a previous
			// activation left there becomes the fallback for that key.
			defaults.Add ("default_mp_unlocked_level", RALVENIXGameConstants.Default_MP_LevelsUnlocked);//opening all the MP events first time
			defaults.Add ("promotion_sequence_data", PromotionsManager.PromotionSequenceData);
			defaults.Add ("promotion_impression_counter", PromotionsManager.FirebaseImpressionCounter);
			defaults.Add ("promotion_loop_counter", PromotionsManager.FirebasePromotionLoopCounter);
			defaults.Add ("show_promotion", PromotionsManager.FirebaseShowPromotion);
			defaults.Add ("upsell_iap_data_v3_0", PromotionsManager.UpsellIAPData);
			defaults.Add ("show_upsell_yoyo", PromotionsManager.FirebaseShowUpsellYOYO);
			defaults.Add ("show_upsell_in_store", PromotionsManager.FirebaseShowUpsellInStore);
			defaults.Add ("coin_balance", RALVENIXGameConstants.IngameCoin);
			defaults.Add ("multiplayerUnlock", RALVENIXGameConstants.multiplayerUnlock);
			defaults.Add ("multiplayerUnlockViaLevel", RALVENIXGameConstants.multiplayerUnlockViaLevel);
			defaults.Add ("votingUnlock", RALVENIXGameConstants.votingUnlock);
			defaults.Add ("winnerUnlock", RALVENIXGameConstants.winnerUnlock);
			defaults.Add ("interstitial_timer", RALVENIXGameConstants.InterstitialTimer);
			defaults.Add ("showUnlockPopup", RALVENIXGameConstants.showUnlockPopup);
			defaults.Add ("defaultLevelsUnlocked", RALVENIXGameConstants.defaultLevelsUnlocked);
			defaults.Add ("coin_pack_1", RALVENIXGameConstants.CoinPack_1);
			defaults.Add ("coin_pack_2", RALVENIXGameConstants.CoinPack_2);
			defaults.Add ("coin_pack_3", RALVENIXGameConstants.CoinPack_3);
			defaults.Add ("coin_pack_4", RALVENIXGameConstants.CoinPack_4);
			defaults.Add ("coin_pack_5", RALVENIXGameConstants.CoinPack_5);
			defaults.Add ("coin_pack_6", RALVENIXGameConstants.CoinPack_6);
			defaults.Add ("coin_pack_7", RALVENIXGameConstants.CoinPack_7);
			defaults.Add ("popup_session_count", RALVENIXGameConstants.PopupSessionCount);
			defaults.Add ("ingame_interstitial", RALVENIXGameConstants.IngameInterstitial);
			defaults.Add ("level_bonus", RALVENIXGameConstants.LevelBonus);
			defaults.Add ("grace_plays", RALVENIXGameConstants.GracePlay);
			defaults.Add ("bonus_increment", RALVENIXGameConstants.BonusIncrement);
			defaults.Add ("coinMultiplierDataUrl", RALVENIXGameConstants.CoinMultiplierDataURL);
			defaults.Add ("lockedItemCoinDataUrl_v2_9", RALVENIXGameConstants.LockedItemCoinDataURL);
			defaults.Add ("scoreMultiplierDataUrl", RALVENIXGameConstants.ScoreMultiplierDataURL);
			defaults.Add ("outfit_category_data_url_v2_9", RALVENIXGameConstants.OutfitCategoryDataURL);
			defaults.Add ("store_order_data_new", RALVENIXGameConstants.StoreOrderData);
			defaults.Add ("feedback_button_text", RALVENIXGameConstants.feedbackButtonText);
			defaults.Add ("feedback_popup_text", RALVENIXGameConstants.feedbackPopupText);
			defaults.Add ("winner_unlock_via_multiplayer", RALVENIXGameConstants.WinnerUnlockViaMultiplayer);
			defaults.Add ("profile_SinglePlayerCap", RALVENIXGameConstants.profile_SinglePlayerEventsCap);
			defaults.Add ("profile_MultiPlayerCap", RALVENIXGameConstants.profile_MultiPlayerEventsCap);
			defaults.Add ("multiplayer_timer", RALVENIXGameConstants.multiplayerTimer);
			defaults.Add ("multiplayer_coin_multiplier_url", RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL);
			defaults.Add ("multiplayer_contestid_map_url", RALVENIXGameConstants.MultiplayerScoreMappingDataURL);
			defaults.Add ("multiplayer_score_multiplier", RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL);
			defaults.Add ("more_coin_multiplier", RALVENIXGameConstants.RewardCoinMultiplierList);
			defaults.Add ("multiplayer_outfit_category_v2_9", RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL);
			defaults.Add ("special_event_scoring_data_url", RALVENIXGameConstants.SpecialEventDataURL);
			defaults.Add ("multiplayer_bonus_multiplier", RALVENIXGameConstants.BonusMultiplier);
			defaults.Add ("promote_upsell_coinpack", RALVENIXGameConstants.PromoteUpsellCoinpack);
			defaults.Add ("additional_multiplayer_timecost", RALVENIXGameConstants.additionalMultiplayerTimeCost);
			defaults.Add ("additional_multiplayer_seconds", RALVENIXGameConstants.additionalMultiplayerSeconds);
			defaults.Add ("multiplayer_response_time", RALVENIXGameConstants.ResponseTimeForMultiplayer);
			defaults.Add ("mainmenu_position", RALVENIXGameConstants.MainmenuPositionList);
			defaults.Add ("ingame_coinpack_order", RALVENIXGameConstants.IngameCoinPackOrder);
			defaults.Add ("reward_box_coin_multiplier", RALVENIXGameConstants.RewardBoxCoinList);
			defaults.Add ("SinglePlayeUnlock", RALVENIXGameConstants.SinglePlayeUnlock);
			defaults.Add ("SinglePlayeUnlockViaLevel", RALVENIXGameConstants.SinglePlayeUnlockViaLevel);
			defaults.Add ("single_player_level_order", RALVENIXGameConstants.SinglePlayerLevelOrderDataURL);
			defaults.Add ("gift_interval_time", RALVENIXGameConstants.RewardIntervalTime);

			defaults.Add ("low_end_device_event_count", RALVENIXGameConstants.LowEndDeviceEventCount);
			defaults.Add ("compare_screen_idle_time", RALVENIXGameConstants.IdleFocusTime);
			defaults.Add ("latest_version", RALVENIXGameConstants.latest_version);
			defaults.Add ("remote_config_cache_seconds", RALVENIXGameConstants.RemoteConfigCacheSeconds);


			// The bot score default comes from a text asset on GameDatas and is copied into the
			// constant before it is registered; GameDatas.instance must be set here.
			RALVENIXGameConstants.BotScoreCotrollerData = GameDatas.instance.bot_score_controller_text.text;
			defaults.Add ("bot_score_controller", RALVENIXGameConstants.BotScoreCotrollerData);

			defaults.Add ("alsoplay_data", RALVENIXGameConstants.endScreenAlsoPlay);
			defaults.Add ("also_play_sequence", RALVENIXGameConstants.AlsoPlaySeqList);
			defaults.Add ("download_timeout", RALVENIXGameConstants.DOWNLOAD_TIMEOUT);

			// Registering defaults before the fetch means GetValue returns these values for any
			// key the server lacks, and before any activation.
			FirebaseRemoteConfig.SetDefaults(defaults);
			FetchValues();
		}
		catch (Exception e){
			// Any exception above, such as a repeated key or a missing GameDatas, is logged and
			// skips both SetDefaults and the fetch.
			UnityEngine.Debug.LogError("Remote Config Error: " + e.Message);
		}

	}
	public void FetchValues() {
		Task fetchTask = FirebaseRemoteConfig.FetchAsync(cacheTime);
		// Continuing on the current synchronization context brings FetchComplete back to Unity's
		// main thread, which it needs for the Unity objects it touches.
		fetchTask.ContinueWith(FetchComplete, TaskScheduler.FromCurrentSynchronizationContext());
	}


	public void FetchComplete(Task fetchTask) {
		// Task state is used only for logging; IsCompleted is also true for faulted and canceled
		// tasks, but the earlier branches catch those first.
		if (fetchTask.IsCanceled) {
		}
		else if (fetchTask.IsFaulted) {
		}
		else if (fetchTask.IsCompleted) {
			RALVENIXGameConstants.ShowLog("Fetch completed successfully!");
		}


		// The outcome comes from Info.LastFetchStatus. Only Success activates, so on failure or
		// pending the reads below return previously activated values or the defaults.
		ConfigInfo info = FirebaseRemoteConfig.Info;
		switch (info.LastFetchStatus)
		{
		case LastFetchStatus.Success:
			FirebaseRemoteConfig.ActivateFetched();
			RALVENIXGameConstants.ShowLog(String.Format("Remote data loaded and ready (last fetch time {0}).",
				info.FetchTime));

			break;
		case LastFetchStatus.Failure:
			switch (info.LastFetchFailureReason)
			{
			case FetchFailureReason.Error:
				break;
			case FetchFailureReason.Throttled:
				break;
			}

			break;
		case LastFetchStatus.Pending:
			break;
		}
		// Fetch promotion sequence
		string promotionSequence = FetchJSONString("promotion_sequence_data");
		// From here on, every key is read back whatever the fetch outcome and written into its
		// static, overwriting it even when the value equals the default.
		PromotionsManager.PromotionSequenceData = promotionSequence;
		if (PromotionsManager.PromotionSequenceData != null)
			PromotionsManager.PromotionSequence = SimpleJSON.JSON.Parse (PromotionsManager.PromotionSequenceData);

		// FetchUnlockCost serves as the general integer read for flags, counters, timers and
		// prices alike.
		int fetchedImpressionCounter = FetchUnlockCost ("promotion_impression_counter");
		PromotionsManager.FirebaseImpressionCounter = fetchedImpressionCounter;

		int fetchedPromotionLoopCounter = FetchUnlockCost ("promotion_loop_counter");
		PromotionsManager.FirebasePromotionLoopCounter = fetchedPromotionLoopCounter;

		int fetchedShowPromotion = FetchUnlockCost ("show_promotion");
		PromotionsManager.FirebaseShowPromotion = fetchedShowPromotion;
		// Fetch upsell IAP data
		string upsellSequence = FetchJSONString("upsell_iap_data_v3_0");
		PromotionsManager.UpsellIAPData = upsellSequence;
		if (PromotionsManager.UpsellIAPData != null)
			PromotionsManager.UpsellSequence = SimpleJSON.JSON.Parse (PromotionsManager.UpsellIAPData);

		int fetchedShowUpsellYOYO = FetchUnlockCost ("show_upsell_yoyo");
		PromotionsManager.FirebaseShowUpsellYOYO = fetchedShowUpsellYOYO;

		int fetchedShowUpsellInStore = FetchUnlockCost ("show_upsell_in_store");
		PromotionsManager.FirebaseShowUpsellInStore = fetchedShowUpsellInStore;



		//multiplayerUnlock tag
		int fetchedCost = FetchUnlockCost("multiplayerUnlock");
		RALVENIXGameConstants.multiplayerUnlock = fetchedCost;

		int votingCost = FetchUnlockCost("votingUnlock");
		RALVENIXGameConstants.votingUnlock = votingCost;

		//winnerUnlock tag
		int winnerCost = FetchUnlockCost("winnerUnlock");
		RALVENIXGameConstants.winnerUnlock = winnerCost;

		//multiplayerUnlockViaLevel tag
		int multiplayerUnlockViaLevel = FetchUnlockCost("multiplayerUnlockViaLevel");
		RALVENIXGameConstants.multiplayerUnlockViaLevel = multiplayerUnlockViaLevel;

		//defaultLevelsUnlocked;
		int defaultLevelsUnlocked = FetchUnlockCost("defaultLevelsUnlocked");
		RALVENIXGameConstants.defaultLevelsUnlocked = defaultLevelsUnlocked;

		int default_mp_unlocked_level = FetchUnlockCost("default_mp_unlocked_level");
		RALVENIXGameConstants.Default_MP_LevelsUnlocked = default_mp_unlocked_level;


		//cost of in app purchase packs
		int coinPack1 = FetchUnlockCost("coin_pack_1");
		RALVENIXGameConstants.CoinPack_1 = coinPack1;
		int coinPack2 = FetchUnlockCost("coin_pack_2");
		RALVENIXGameConstants.CoinPack_2 = coinPack2;
		int coinPack3 = FetchUnlockCost("coin_pack_3");
		RALVENIXGameConstants.CoinPack_3 = coinPack3;
		int coinPack4 = FetchUnlockCost("coin_pack_4");
		RALVENIXGameConstants.CoinPack_4 = coinPack4;
		int coinPack5 = FetchUnlockCost("coin_pack_5");
		RALVENIXGameConstants.CoinPack_5 = coinPack5;
		int coinPack6 = FetchUnlockCost("coin_pack_6");
		RALVENIXGameConstants.CoinPack_6 = coinPack6;
		int ingameInterstitial = FetchUnlockCost("ingame_interstitial");
		RALVENIXGameConstants.IngameInterstitial = ingameInterstitial;
		int popupSessionCount = FetchUnlockCost("popup_session_count");
		RALVENIXGameConstants.PopupSessionCount = popupSessionCount;
		//time
		int interstitialTimer = FetchUnlockCost("interstitial_timer");
		RALVENIXGameConstants.InterstitialTimer = interstitialTimer;
		int unlockPopup = FetchUnlockCost("showUnlockPopup");
		RALVENIXGameConstants.showUnlockPopup = unlockPopup;
		//level_bonus
		int levelBonus = FetchUnlockCost("level_bonus");
		RALVENIXGameConstants.LevelBonus = levelBonus;
		//grace_plays
		if (RALVENIXGameConstants.GracePlay < 1000) {
			// Reached only while the stored grace-play count is below 1000; at 1000 or more the
			// remote value is ignored.
			int gracePlays = FetchUnlockCost("grace_plays");
			RALVENIXGameConstants.GracePlay = gracePlays;
		}
		//bonus_increment
		int bonusIncrement = FetchUnlockCost("bonus_increment");
		RALVENIXGameConstants.BonusIncrement = bonusIncrement;
		//coinMultiplierDataUrl
		string coinMultiplier = FetchLink("coinMultiplierDataUrl");
		RALVENIXGameConstants.CoinMultiplierDataURL = coinMultiplier;
		//LockedItemCoinDataURL
		string LockedItem = FetchLink("lockedItemCoinDataUrl_v2_9");
		RALVENIXGameConstants.LockedItemCoinDataURL = LockedItem;

		string scoreMultiplier = FetchLink("scoreMultiplierDataUrl");
		RALVENIXGameConstants.ScoreMultiplierDataURL = scoreMultiplier;

		string outfitCategory = FetchLink("outfit_category_data_url_v2_9");
		RALVENIXGameConstants.OutfitCategoryDataURL = outfitCategory;
		//coin_pack_7
		int coinPack7 = FetchUnlockCost("coin_pack_7");
		RALVENIXGameConstants.CoinPack_7 = coinPack7;
		//WinnerUnlockViaMultiplayer
		int WinnerMultiplayer = FetchUnlockCost("winner_unlock_via_multiplayer");
		RALVENIXGameConstants.WinnerUnlockViaMultiplayer = WinnerMultiplayer;

		string storeOrderBanners = FetchJSONString("store_order_data_new");
		RALVENIXGameConstants.StoreOrderData = storeOrderBanners;

		string feedback_text = FetchJSONString("feedback_button_text");
		RALVENIXGameConstants.feedbackButtonText = feedback_text;

		string feedback_pop_up_text = FetchJSONString("feedback_popup_text");
		RALVENIXGameConstants.feedbackPopupText = feedback_pop_up_text;

		//cap events per day

		int sp_cap = FetchUnlockCost("profile_SinglePlayerCap");
		RALVENIXGameConstants.profile_SinglePlayerEventsCap = sp_cap;
		int mp_cap = FetchUnlockCost("profile_MultiPlayerCap");
		RALVENIXGameConstants.profile_MultiPlayerEventsCap = mp_cap;
		
		int MpTimer = FetchUnlockCost("multiplayer_timer");
		RALVENIXGameConstants.multiplayerTimer = MpTimer;

		string rewardCoinMultiplierList = FetchLink ("more_coin_multiplier");
		RALVENIXGameConstants.RewardCoinMultiplierList = rewardCoinMultiplierList;
		// The comma list becomes a float array parsed with invariant culture, and entries that
		// fail to parse stay 0; "1.5,2,x" gives [1.5, 2, 0], and an empty string gives [0].
		string[] rewardCoinMultiplierString = RALVENIXGameConstants.RewardCoinMultiplierList.Split(',');
		RALVENIXGameConstants.RewardCoinMultiplier = new float[rewardCoinMultiplierString.Length];
		for (int i = 0; i < rewardCoinMultiplierString.Length; i++) {
			float coinMultiplier2;
			if(float.TryParse(rewardCoinMultiplierString[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out coinMultiplier2))
				RALVENIXGameConstants.RewardCoinMultiplier[i] = coinMultiplier2;
		}

		// Read as a string and parsed as a float; if parsing fails, RewardIntervalTime keeps its
		// previous value.
		string MoreGameSeconds = FetchJSONString ("gift_interval_time");
		float coinInterval;

		if (float.TryParse (MoreGameSeconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out coinInterval))
			RALVENIXGameConstants.RewardIntervalTime = coinInterval;

		string multiplayerCoinMultiplier = FetchLink("multiplayer_coin_multiplier_url");
		RALVENIXGameConstants.MultiplayerCoinMultiplierDataURL = multiplayerCoinMultiplier;

		string multiplayerScoreMapping =    FetchLink("multiplayer_contestid_map_url");
		// A trailing '?' is always appended, so an empty fetched value becomes just "?".
		RALVENIXGameConstants.MultiplayerScoreMappingDataURL = multiplayerScoreMapping+"?";

		string multiplayerScoreMultiplier = FetchLink("multiplayer_score_multiplier");
		RALVENIXGameConstants.MultiplayerScoreMultiplierDataURL = multiplayerScoreMultiplier;

		string multiplayerOutfit = FetchLink("multiplayer_outfit_category_v2_9");
		RALVENIXGameConstants.MultiplayerOutfitCategoryDataURL = multiplayerOutfit;

		string specialeventscoring = FetchLink ("special_event_scoring_data_url");
		RALVENIXGameConstants.SpecialEventDataURL = specialeventscoring;
		//multiplayer bonus multiplier
		int multiplayerBonus = FetchUnlockCost("multiplayer_bonus_multiplier");
		RALVENIXGameConstants.BonusMultiplier = multiplayerBonus;
		//promote upsell coin pack
		int promoteUpsellCoinpack = FetchUnlockCost("promote_upsell_coinpack");
		RALVENIXGameConstants.PromoteUpsellCoinpack = promoteUpsellCoinpack;
		//additional multiplayer timecost
		int additionalMultiplayerTimecost = FetchUnlockCost("additional_multiplayer_timecost");
		RALVENIXGameConstants.additionalMultiplayerTimeCost = additionalMultiplayerTimecost;
		//additional multiplayer seconds
		int additionalMultiplayerMinutes = FetchUnlockCost("additional_multiplayer_seconds");
		RALVENIXGameConstants.additionalMultiplayerSeconds = additionalMultiplayerMinutes;
		//timer reduce for multiplerayer
		int MPResponseTime = FetchUnlockCost("multiplayer_response_time");
		RALVENIXGameConstants.ResponseTimeForMultiplayer = MPResponseTime;

		//mainmenu banner ordering data
		string mainOrder = FetchLink("mainmenu_position");
		RALVENIXGameConstants.MainmenuPositionList = mainOrder;
		// Split on commas with no trimming, so a space after a comma stays part of that position
		// name.
		string[] positionList = RALVENIXGameConstants.MainmenuPositionList.Split(',');
		RALVENIXGameConstants.MainmenuPosition = new string[positionList.Length];
		for (int i = 0; i < positionList.Length; i++) {
			RALVENIXGameConstants.MainmenuPosition [i] = positionList [i];
		}

		string ingameshopOrder = FetchJSONString("ingame_coinpack_order");
		RALVENIXGameConstants.IngameCoinPackOrder = ingameshopOrder;
		//Singleplayer
		int singleplayerUnlock = FetchUnlockCost("SinglePlayeUnlock");
		RALVENIXGameConstants.SinglePlayeUnlock = singleplayerUnlock;
		int singleplayerUnlockViaLevel = FetchUnlockCost("SinglePlayeUnlockViaLevel");
		RALVENIXGameConstants.SinglePlayeUnlockViaLevel = singleplayerUnlockViaLevel;
		//single_player_level_order
		string singleplayerSequence = FetchLink("single_player_level_order");
		RALVENIXGameConstants.SinglePlayerLevelOrderDataURL = singleplayerSequence;

		//rewards
		string rewardMultipliers = FetchLink("reward_box_coin_multiplier");
		RALVENIXGameConstants.RewardBoxCoinList = rewardMultipliers;
		// Unlike the float parses, int.TryParse here uses the current culture; unparsable entries
		// stay 0, so "10,20," gives [10, 20, 0].
		string[] rewardsStrings = RALVENIXGameConstants.RewardBoxCoinList.Split(',');
		RALVENIXGameConstants.Rewards = new int[rewardsStrings.Length];
		for (int i = 0; i < rewardsStrings.Length; i++)
		{
			int rewardCoin;
			if(int.TryParse(rewardsStrings[i].ToString(), out rewardCoin))
				RALVENIXGameConstants.Rewards[i] = rewardCoin;
		}



		//low end device
		int LowEnd = FetchUnlockCost("low_end_device_event_count");
		RALVENIXGameConstants.LowEndDeviceEventCount = LowEnd;

		int compareIdlefocus = FetchUnlockCost ("compare_screen_idle_time");
		RALVENIXGameConstants.IdleFocusTime = compareIdlefocus;

		//also_play_sequence
		promotionSequence = FetchJSONString("also_play_sequence");
		// promotionSequence is reused as a scratch variable; the also-play order goes only to
		// RALVENIXGameConstants.
		RALVENIXGameConstants.AlsoPlaySeqList = promotionSequence;
		string[] playsequence = RALVENIXGameConstants.AlsoPlaySeqList.Split(',');
		RALVENIXGameConstants.AlsoPlaySeq = new string[playsequence.Length];
		for (int i = 0; i < playsequence.Length; i++) {
			RALVENIXGameConstants.AlsoPlaySeq[i] = playsequence[i];
		}




		//Also Play Data Fetching
		upsellSequence = FetchJSONString("alsoplay_data");
		RALVENIXGameConstants. endScreenAlsoPlay = upsellSequence;
		// GameDatas.instance must be set when this runs; the fetched string is parsed with no null
		// check.
		GameDatas.instance.AlsoPlayData = SimpleJSON.JSON.Parse(RALVENIXGameConstants.endScreenAlsoPlay);

		//Bot Score data
		upsellSequence = FetchJSONString("bot_score_controller");
		RALVENIXGameConstants.BotScoreCotrollerData = upsellSequence;
		GameDatas.instance.bot_score_controller = SimpleJSON.JSON.Parse(RALVENIXGameConstants.BotScoreCotrollerData);

		//cacheExpiration
		int cacheExpTime = FetchUnlockCost("remote_config_cache_seconds");
		// This value is stored for Start to read and does not change the fetch that just finished,
		// which used the older cacheTime.
		RALVENIXGameConstants.RemoteConfigCacheSeconds = cacheExpTime;

		//latest version of app
		MoreGameSeconds = FetchJSONString ("latest_version");
		// updateMethod runs after latest_version is read but before it is parsed and stored, so it
		// still sees the previous latest_version.
		LoadDynamicData.dynamicData.updateMethod();
		if (float.TryParse (MoreGameSeconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out coinInterval)){
			RALVENIXGameConstants.latest_version = coinInterval;
			UnityEngine.Debug.Log("latest version "+RALVENIXGameConstants.latest_version);
		}

		// A coin_balance of 0 or less leaves IngameCoin unchanged.
		int defaultCoin = FetchDefaultCoinValue();
		if(defaultCoin>0)
			RALVENIXGameConstants.IngameCoin = defaultCoin;

		// Assigned directly, so a 0 from the server or the defaults becomes the timeout.
		RALVENIXGameConstants.DOWNLOAD_TIMEOUT = FetchUnlockCost("download_timeout");

		// Only on the first run does the player's balance start from the possibly remote
		// IngameCoin value.
		if(UserPrefs.isFirstRun())
			RALVENIXGameConstants.coinBalance = RALVENIXGameConstants.IngameCoin;

		info.Dispose ();
		FirebaseRemoteConfig.Info.Dispose ();
	}

	/// <summary>
	/// FetchLink and FetchJSONString both return the key's active or default string value
	/// unchanged.
	/// </summary>
	public string FetchLink(string paramName) {
		string val = String.Empty;
		val = FirebaseRemoteConfig.GetValue(paramName).StringValue;
		return val;
	}

	public string FetchJSONString(string paramName) {
		String val = String.Empty;
		val = FirebaseRemoteConfig.GetValue (paramName).StringValue;
		return val;
	}

	public int FetchUnlockCost(string paramName) {
		int val = 0;
		// The long is cast to int with no range check; in the default unchecked context the high
		// bits are dropped, so 4294967297 becomes 1.
		val = (int)FirebaseRemoteConfig.GetValue (paramName).LongValue;
		return val;
	}

	public int  FetchDefaultCoinValue()
	{
		int val = 0;

		// Same read as FetchUnlockCost("coin_balance"); FetchComplete ignores results of 0 or
		// less.
		val = (int)FirebaseRemoteConfig.GetValue("coin_balance").LongValue;
		return val;
	}
}
