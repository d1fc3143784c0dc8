/*
 * Keeps the game's shared settings and state as statics: fixed sizes, tunable numbers and lists,
 * address and identifier strings, flags for the current run, and properties that persist player
 * progress. Apart from unlockedOutfits, each persisted property reads its key from PlayerPrefs,
 * P31Prefs or PlayerPrefsX on every get. On set it writes locally first and then passes the same
 * key and value to Cloud, which forwards them to GameSave only when an instance exists. Unlocked
 * outfits are the one cached value: an array loaded once, padded with empty slots, edited in place
 * by callers and saved when outfitUnlockCount is raised. The remaining fields are plain statics
 * that last only as long as the process.
 */
using System;
using UnityEngine;
using Prime31;

/// <summary>
/// The game's one store of settings and state. What lasts across launches is a property over
/// PlayerPrefs (P31Prefs for the keys the scripts read there), under the key the scripts also use,
/// and is handed to the cloud save; the rest are plain statics whose initial values are the Remote
/// Config defaults. G2WGameConstants is the older name of the same class.
/// </summary>
public class RALVENIXGameConstants
{
	// Sizes of the bundled item set and content packs; the bundled data is built to match these.
	public const int ITEMS_PER_CATEGORY = 6;
	/// <summary>
	/// ASSET_PACKS also seeds AssetUploadedVersion, and LOCKED_ITEMS is the fallback of
	/// lockedItemCount, so changing either one also moves those starting values.
	/// </summary>
	public const int ASSET_PACKS = 2;
	public const int LOCKED_ITEMS = 30;
	/// <summary>
	/// A float constant that seeds the mutable latest_version below; the saved INSTALLED_VERSION
	/// reads 0 until it is first written, so it starts below this 3.0.
	/// </summary>
	public const float LATEST_VERSION = 3.0f;
	/// <summary>
	/// These three private bases are joined with fixed paths into the public address fields and
	/// into the JSON of endScreenAlsoPlay when the type initialises; those public fields can be
	/// reassigned later, but the bases cannot.
	/// </summary>
	const string API = "https://api.stylegame.example";
	const string CDN = "https://cdn.stylegame.example";
	const string WEB = "https://www.stylegame.example";

	/// <summary>
	/// Off by default, so ShowLog prints nothing; callers still build their message strings before
	/// the call whatever this holds.
	/// </summary>
	public static bool showLogs = false;

	/// <summary>
	/// Single gate for logging through this class: with showLogs false the message is dropped, and
	/// with true it goes to the Unity console through Debug.Log.
	/// </summary>
	public static void ShowLog(string message)
	{
		if (showLogs)
		{
			Debug.Log(message);
		}
	}

	/// <summary>
	/// Marks an item as unlocked with coins (what UserPrefs.isItemUnlockedByCoin reads) and hands
	/// it to the cloud save.
	/// </summary>
	public static void UpdateItemOnCloud(string itemId)
	{
		// The item id itself is the prefs key, with a boolean true under it; the cloud copy gets
		// the int 1 rather than true, matching how the bool properties below send 1 or 0.
		P31Prefs.setBool(itemId, true);
		Cloud(itemId, 1);
	}

	/// <summary>
	/// Generic forwarder used by every persisted setter except unlockedOutfits's. When
	/// GameSave.instance is null, this call does not update the cloud copy and the value exists
	/// only in local prefs.
	/// </summary>
	static void Cloud<T>(string key, T value)
	{
		if (GameSave.instance != null)
		{
			GameSave.instance.SetValue(key, value);
		}
	}

	// ---- Remote Config tunables (initial values are the defaults RemoteConfigHelper registers)
	public static int IngameCoin = 500;
	/// <summary>
	/// All tunables in this block are mutable statics, so code that overwrites them changes them
	/// for the rest of the process; this class never writes them to prefs. IngameCoin, above, is
	/// also the fallback of coinBalance, so its value at the first read of an unsaved balance
	/// becomes the balance shown.
	/// </summary>
	public static int Default_MP_LevelsUnlocked = 0;
	public static int defaultLevelsUnlocked = 3;
	public static int SinglePlayeUnlock = 500;
	public static int SinglePlayeUnlockViaLevel = 3;
	public static int multiplayerUnlock = 500;
	public static int multiplayerUnlockViaLevel = 3;
	public static int votingUnlock = 300;
	public static int winnerUnlock = 300;
	public static int WinnerUnlockViaMultiplayer = 1;
	/// <summary>
	/// Coin amounts of the seven packs; CoinPack_7 (500000) is smaller than CoinPack_6 (1000000),
	/// so the pack numbers do not follow pack size.
	/// </summary>
	public static int CoinPack_1 = 5000;
	public static int CoinPack_2 = 12000;
	public static int CoinPack_3 = 30000;
	public static int CoinPack_4 = 100000;
	public static int CoinPack_5 = 250000;
	public static int CoinPack_6 = 1000000;
	public static int CoinPack_7 = 500000;
	public static int Special_Pack = 20000;
	public static int PromoteUpsellCoinpack = 1;
	public static int InterstitialTimer = 30;
	public static int IngameInterstitial = 1;
	public static int showUnlockPopup = 1;
	public static int PopupSessionCount = 3;
	public static int LevelBonus = 50;
	public static int BonusIncrement = 10;
	public static int BonusMultiplier = 2;
	public static int profile_SinglePlayerEventsCap = 10;
	public static int profile_MultiPlayerEventsCap = 10;
	public static int multiplayerTimer = 180;
	public static int additionalMultiplayerTimeCost = 50;
	public static int additionalMultiplayerSeconds = 30;
	public static int ResponseTimeForMultiplayer = 5;
	public static int LowEndDeviceEventCount = 5;
	public static int IdleFocusTime = 5;
	/// <summary>
	/// 3600 seconds is one hour.
	/// </summary>
	public static int RemoteConfigCacheSeconds = 3600;
	public static int DOWNLOAD_TIMEOUT = 30;
	public static int ShowDoubleCoinAdFree = 1;
	public static int votingRewardCoin = 20;
	/// <summary>
	/// A float, unlike the int tunables around it, so fractional values such as 12.5 are kept.
	/// </summary>
	public static float RewardIntervalTime = 24f;
	/// <summary>
	/// Starts equal to LATEST_VERSION (3.0), but it is a plain static, so a later assignment can
	/// move it away from the constant.
	/// </summary>
	public static float latest_version = LATEST_VERSION;
	/// <summary>
	/// Each comma-separated string below starts with the same values as the array that follows it:
	/// five coin amounts, two multipliers, two menu entries and five sequence entries. Nothing in
	/// this class parses one into the other, so changing a default means changing both members of
	/// the pair.
	/// </summary>
	public static string RewardBoxCoinList = "100,150,200,250,300";
	public static int[] Rewards = new int[] { 100, 150, 200, 250, 300 };
	public static string RewardCoinMultiplierList = "2,3";
	public static float[] RewardCoinMultiplier = new float[] { 2f, 3f };
	public static string MainmenuPositionList = "singleplayer,multiplayer";
	public static string[] MainmenuPosition = new string[] { "singleplayer", "multiplayer" };
	public static string AlsoPlaySeqList = "alsoplay,iap,alsoplay,iap,alsoplay";
	public static string[] AlsoPlaySeq = new string[] { "alsoplay", "iap", "alsoplay", "iap", "alsoplay" };
	/// <summary>
	/// Nine comma-separated store slot names; the nine store_*Position ints further down start at 0
	/// and stay there until something assigns them.
	/// </summary>
	public static string StoreOrderData = "store_buyall,store_valuepack,store_supersale,store_hotdeal,store_steal,store_bargain,store_budget,store_noads,store_moreoffers";
	/// <summary>
	/// Four of the same slot names, in a different order.
	/// </summary>
	public static string IngameCoinPackOrder = "store_budget,store_bargain,store_steal,store_hotdeal";
	public static string BotScoreCotrollerData = string.Empty;
	/// <summary>
	/// A JSON object keyed "1" to "3", each entry holding image_url, click_url and campaign,
	/// assembled from the CDN and WEB bases when the type initialises. The quotes are escaped
	/// inside a C# string, so any edit has to keep the escapes balanced or the JSON breaks.
	/// </summary>
	public static string endScreenAlsoPlay = "{\"1\":{\"image_url\":\"" + CDN + "/alsoplay/1.png\",\"click_url\":\"" + WEB + "/games/1\",\"campaign\":\"alsoplay_1\"},"
		+ "\"2\":{\"image_url\":\"" + CDN + "/alsoplay/2.png\",\"click_url\":\"" + WEB + "/games/2\",\"campaign\":\"alsoplay_2\"},"
		+ "\"3\":{\"image_url\":\"" + CDN + "/alsoplay/3.png\",\"click_url\":\"" + WEB + "/games/3\",\"campaign\":\"alsoplay_3\"}}";
	/// <summary>
	/// These two JSON objects map two-letter language codes to texts; both contain "en", the same
	/// code GameLanguage falls back to.
	/// </summary>
	public static string feedbackButtonText = "{\"en\":\"Feedback\",\"fr\":\"Avis\",\"de\":\"Feedback\",\"it\":\"Commenti\",\"es\":\"Opiniones\",\"pt\":\"Opinião\",\"id\":\"Masukan\",\"ru\":\"Отзыв\",\"tr\":\"Geri bildirim\",\"ja\":\"フィードバック\",\"zh\":\"反馈\"}";
	public static string feedbackPopupText = "{\"en\":\"Tell us what you think!\",\"fr\":\"Dites-nous ce que vous en pensez !\",\"de\":\"Sag uns deine Meinung!\",\"it\":\"Dicci cosa ne pensi!\",\"es\":\"¡Dinos qué piensas!\",\"pt\":\"Diga-nos o que você acha!\",\"id\":\"Beri tahu kami pendapatmu!\",\"ru\":\"Расскажите, что вы думаете!\",\"tr\":\"Ne düşündüğünü bize söyle!\",\"ja\":\"ご意見をお聞かせください！\",\"zh\":\"告诉我们你的想法！\"}";

	// ---- Data, content and web addresses
	public static string BASE_URL = API;
	/// <summary>
	/// The addresses in this block are ordinary mutable statics built from the bases, so a
	/// reassignment replaces them for the rest of the run. interstitialLink uses the API base, and
	/// the others use the CDN or WEB base.
	/// </summary>
	public static string DownloadableContentURL = CDN + "/content/";
	public static string LockedItemCoinDataURL = CDN + "/data/locked_item_coin.json";
	public static string CoinMultiplierDataURL = CDN + "/data/coin_multiplier.json";
	public static string MultiplayerCoinMultiplierDataURL = CDN + "/data/multiplayer_coin_multiplier.json";
	public static string ScoreMultiplierDataURL = CDN + "/data/score_multiplier.json";
	public static string MultiplayerScoreMultiplierDataURL = CDN + "/data/multiplayer_score_multiplier.json";
	public static string OutfitCategoryDataURL = CDN + "/data/outfit_category.json";
	public static string MultiplayerOutfitCategoryDataURL = CDN + "/data/multiplayer_outfit_category.json";
	public static string MultiplayerScoreMappingDataURL = CDN + "/data/multiplayer_score_mapping.json";
	public static string SpecialEventDataURL = CDN + "/data/special_event.json";
	public static string SinglePlayerLevelOrderDataURL = CDN + "/data/single_player_level_order.json";
	public static string interstitialLink = API + "/more_games";
	/// <summary>
	/// HARDCODED_ALSOPLAY_URL and MoreGamesURL start out as the same string but are separate
	/// fields.
	/// </summary>
	public static string HARDCODED_ALSOPLAY_URL = WEB + "/games";
	public static string MoreGamesURL = WEB + "/games";
	public static string ExitAdURL = WEB + "/games/exit";
	public static string AppRateURL = WEB + "/rate";
	public static string UpdateUrl = WEB + "/update";
	public static string PrivacyPolicyUrl = WEB + "/privacy";
	public static string ShowCaseBrandURL = WEB + "/brands/showcase";
	public static string BRANND_DYNAMITE_URL = WEB + "/brands/dynamite";
	public static string BRANND_GARAGE_URL = WEB + "/brands/garage";
	public static string BRANND_NZ_URL = WEB + "/brands/nz";
	/// <summary>
	/// A bare folder name with no path, so it still needs a base directory to be joined onto.
	/// </summary>
	public static string DownloadedFolderName = "DownloadedAssets";
	/// <summary>
	/// Starts at ASSET_PACKS, which is 2.
	/// </summary>
	public static int AssetUploadedVersion = ASSET_PACKS;

	// ---- Identifiers: game, ad units and placements, achievements, products
	public static string _gameId = "stylegame";
	/// <summary>
	/// Identifier strings handed to ad, reward and achievement code; each is a mutable static
	/// rather than a constant.
	/// </summary>
	public static string IRONSOURCE_APPLICATION_KEY = "stylegame_ironsource";
	public static string mopubBannerPhoneID = "mopub_banner_phone";
	public static string mopubBannerTabID = "mopub_banner_tab";
	public static string mopubExitAdPhoneID = "mopub_exit_phone";
	public static string mopubExitAdTabID = "mopub_exit_tab";
	public static string mopubInterstitialPhoneID = "mopub_interstitial_phone";
	public static string mopubInterstitialTabID = "mopub_interstitial_tab";
	public static string CollectNow_ID = "CollectNow";
	public static string REWARDBOX_ID = "RewardBox";
	public static string DoubleBonus_ID = "DoubleBonus";
	/// <summary>
	/// Ten achievement id strings, one per field.
	/// </summary>
	public static string IFS_SUBMIT_ENTRY = "achievement_submit_entry";
	public static string IFS_SUBMIT_10_DESIGNS = "achievement_submit_10_designs";
	public static string IFS_SUBMIT_100_DESIGNS = "achievement_submit_100_designs";
	public static string IFS_VOTE_FIRST_TIME = "achievement_vote_first_time";
	public static string IFS_VOTE_10_DESIGNS = "achievement_vote_10_designs";
	public static string IFS_VOTE_100_DESIGNS = "achievement_vote_100_designs";
	public static string IFS_SEE_WINNER = "achievement_see_winner";
	public static string IFS_LEADERBOARD_TOPPER = "achievement_leaderboard_topper";
	public static string IFS_SCORE_ABOVE_8 = "achievement_score_above_8";
	public static string IFS_UNLOCK_ALL_GARMENT = "achievement_unlock_all_garment";
	// Product ids by store slot; DynamicPrices holds the shown price of the same slot.
	public static string[] purchaseIDs = new string[] { "com.ralnovan.itfs.unlockall", "com.ralnovan.itfs.coinpack1", "com.ralnovan.itfs.coinpack2",
		"com.ralnovan.itfs.coinpack3", "com.ralnovan.itfs.coinpack4", "com.ralnovan.itfs.coinpack5", "com.ralnovan.itfs.removeads",
		"com.ralnovan.itfs.unlockmode", "com.ralnovan.itfs.coinpack6", "com.ralnovan.itfs.coinpack7", "com.ralnovan.itfs.offers",
		"com.ralnovan.itfs.offers2", "com.ralnovan.itfs.offers3", "com.ralnovan.itfs.offers4", "com.ralnovan.itfs.offers5", "com.ralnovan.itfs.offers6" };
	/// <summary>
	/// Both arrays have 16 entries. For example, index 0 is the unlock-all product at $9.99 and
	/// index 6 is the remove-ads product at $2.99, so inserting or removing an entry in one array
	/// needs the same change in the other.
	/// </summary>
	public static string[] DynamicPrices = new string[] { "$9.99", "$0.99", "$1.99", "$4.99", "$9.99", "$19.99", "$2.99", "$4.99",
		"$49.99", "$29.99", "$1.99", "$2.99", "$4.99", "$9.99", "$19.99", "$49.99" };

	// ---- Item set
	public static int topCount = ITEMS_PER_CATEGORY;
	/// <summary>
	/// All ten category counts start at ITEMS_PER_CATEGORY (6), which gives 60 items over the ten
	/// names in allItem. The same 6 × 10 is the padding that unlockedOutfits adds when it grows.
	/// </summary>
	public static int pantCount = ITEMS_PER_CATEGORY;
	public static int dressCount = ITEMS_PER_CATEGORY;
	public static int beachCount = ITEMS_PER_CATEGORY;
	public static int accessoryCount = ITEMS_PER_CATEGORY;
	public static int jewelleryCount = ITEMS_PER_CATEGORY;
	public static int shoesCount = ITEMS_PER_CATEGORY;
	public static int bagCount = ITEMS_PER_CATEGORY;
	public static int hairCount = ITEMS_PER_CATEGORY;
	public static int propCount = ITEMS_PER_CATEGORY;
	// Canvas names of the event data, and the event types that the XML event_types takes by position.
	public static string[] allItem = new string[] { "dress", "top", "pant", "bag", "hair", "shoes", "accessory", "beach", "jewellery", "prop" };
	/// <summary>
	/// Inserting or reordering entries here shifts the meaning of every stored position, because
	/// positions 0 to 5 are the only link to the data.
	/// </summary>
	public static string[] eventTypes = new string[] { "Formal", "Casual", "Events", "Sporty", "Beach", "Party" };

	// ---- State of this run
	public static string CurrentScene = string.Empty;
	/// <summary>
	/// Scene names start empty and are only as current as the last assignment.
	/// </summary>
	public static string PreviousScene = string.Empty;
	public static string SceneType = string.Empty;
	/// <summary>
	/// Unity object references held in statics outlive scene loads as references. Once the object
	/// is destroyed, Unity's overloaded == makes the reference compare equal to null.
	/// </summary>
	public static GameObject CurrentPopup;
	public static Sprite bgSpt;
	/// <summary>
	/// Run flags start false and counters start 0, and none of them is written to prefs, so all
	/// reset on every launch.
	/// </summary>
	public static bool isLoading;
	public static bool isStoreLoaded;
	public static bool isFloating;
	public static bool tutorialVisible;
	public static bool isPhoneX;
	public static bool EventTriggered;
	public static bool isCoinageDataLoaded;
	public static bool isShowingLocationPermission;
	public static bool isShowingWritePermission;
	public static bool askStoragePermission;
	public static bool isSignInPopupAppeared;
	public static bool isInterstitialLoaded;
	public static bool isInterstitialRequested;
	public static bool shouldLoadCloud;
	public static bool directCloudLoad;
	public static int cloudLoadWarningCount;
	public static bool RewardsOpen;
	public static bool openProfile;
	public static bool DontTriggerEvent;
	public static bool showTimeUpLoseScreen;
	public static bool showVoteWinPanel;
	public static bool showNoContestAlertForUpdate;
	public static bool voteBackAlertShown;
	public static bool UpdateAlertShown;
	public static bool ShowingDailyRewardsFromFreeGift;
	public static bool clickedOnStyleEvent;
	public static bool clickedOnStyleDiary;
	public static bool clickedOnVoteOtherEvent;
	public static bool clickedOnWinners;
	public static int IAP_COIN_TO_BE_ADDED;
	public static int purchasedTime;
	/// <summary>
	/// Page numbers start at 1, not 0.
	/// </summary>
	public static int pageNum = 1;
	public static int currentPageNum = 1;
	public static int SinglePlayerLevelPool = 10;
	public static int ProfileImageCounter;
	/// <summary>
	/// MultiPlayerPos 2 and SinglePlayerPos 1 agree with the default MainmenuPosition order, which
	/// lists singleplayer first, when positions count from 1.
	/// </summary>
	public static int MultiPlayerPos = 2;
	public static int SinglePlayerPos = 1;
	public static int store_buyallPosition;
	public static int store_valuepackPosition;
	public static int store_supersalePosition;
	public static int store_hotdealPosition;
	public static int store_stealPosition;
	public static int store_bargainPosition;
	public static int store_budgetPosition;
	public static int store_noadsPosition;
	public static int store_moreOfferPosition;
	public static string storeAccessed = string.Empty;
	public static string BotLookAccessed = string.Empty;
	/// <summary>
	/// The only string in this run-state block with a non-empty default.
	/// </summary>
	public static string LEVELSTARTSOURCE = "level_select";
	public static string rewardsystemClickedFrom = string.Empty;
	public static string outfitID = string.Empty;
	public static string advertising_ID = string.Empty;
	public static string googlePlayerId = string.Empty;
	public static string googlePlayerName = string.Empty;
	public static string googlePlayerAvatarUrl = string.Empty;
	/// <summary>
	/// Both start as DateTime.MinValue, the struct default, until assigned, so a span taken before
	/// both are set comes out enormous.
	/// </summary>
	public static DateTime levelStartTime;
	public static DateTime levelOverTime;

	// ---- Kept across launches: the unlocked outfits and the date of the last daily reward
	static string[] outfits;

	/// <summary>
	/// One array kept between calls, at least one slot longer than outfitUnlockCount, with empty
	/// strings in the free slots: callers write the next slot in place and then raise
	/// outfitUnlockCount, which saves the array.
	/// </summary>
	public static string[] unlockedOutfits
	{
		get
		{
			// Loaded from prefs once per process; later gets return the cached array.
			if (outfits == null)
			{
				outfits = PlayerPrefsX.GetStringArray("unlockedOutfits");
			}
			// Grows whenever no free slot remains past the counted ones. For example, with
			// outfitUnlockCount 5 and 5 loaded entries, 5 <= 5, so the array becomes 5 + 6 × 10 =
			// 65 long, leaving slots 5 to 64 free. Array.Resize allocates a new array and replaces
			// outfits, so a reference taken before a resize no longer points at the cached one.
			if (outfits.Length <= outfitUnlockCount)
			{
				Array.Resize(ref outfits, outfitUnlockCount + ITEMS_PER_CATEGORY * 10);
			}
			// Loaded and newly added null entries become empty strings, so slots can be tested
			// without null checks; this loop runs over the whole array on every get.
			for (int i = 0; i < outfits.Length; i++)
			{
				if (outfits[i] == null)
				{
					outfits[i] = string.Empty;
				}
			}
			// Returns the cached array itself rather than a copy, which is what lets callers fill
			// a slot in place.
			return outfits;
		}
		set
		{
			// Replaces the cached array wholesale and saves it at once. Unlike the other setters,
			// this sends nothing to Cloud and leaves outfitUnlockCount unchanged.
			outfits = value;
			SaveOutfits();
		}
	}

	public static int outfitUnlockCount
	{
		get { return PlayerPrefs.GetInt("outfitUnlockCount", 0); }
		// Order matters: the count is written locally and sent to Cloud, then the cached array is
		// saved, so a slot filled just before raising the count is stored along with it. The saved
		// array is not cut to the count; every non-empty slot is kept.
		set { PlayerPrefs.SetInt("outfitUnlockCount", value); Cloud("outfitUnlockCount", value); SaveOutfits(); }
	}

	static void SaveOutfits()
	{
		// While outfits has never been loaded or set, nothing is written and the stored array
		// stays as it was.
		if (outfits != null)
		{
			// Empty and null slots are dropped before writing, so the stored array holds only
			// filled entries, in order. Any gap between filled slots closes up, and a later reload
			// sees the entries after it shifted down.
			PlayerPrefsX.SetStringArray("unlockedOutfits", Array.FindAll(outfits, item => !string.IsNullOrEmpty(item)));
		}
	}

	public static DateTime RewardStoredDate
	{
		get
		{
			long binary;
			// A missing key reads as "0", and a string that fails to parse leaves binary at 0;
			// both give DateTime.FromBinary(0), which is DateTime.MinValue.
			long.TryParse(PlayerPrefs.GetString("RewardStoredDate", "0"), out binary);
			return DateTime.FromBinary(binary);
		}
		// Saved in ToBinary form, which keeps the Kind (and, for local times, the offset), so the
		// getter rebuilds an equivalent value; the cloud gets the same string.
		set { PlayerPrefs.SetString("RewardStoredDate", value.ToBinary().ToString()); Cloud("RewardStoredDate", value.ToBinary().ToString()); }
	}

	// ---- Balances, counters, unlock and ftue flags, language, sound and saved versions
	public static int coinBalance
	{
		// IngameCoin is passed as the fallback and is read at call time, not when the type
		// initialises. An increment such as coinBalance += 50 does one read, one local write and
		// one Cloud call.
		get { return P31Prefs.getInt("coinBalance", IngameCoin); }
		set { P31Prefs.setInt("coinBalance", value); Cloud("coinBalance", value); }
	}

	public static int LevelsPlayed
	{
		get { return P31Prefs.getInt("LevelsPlayed", 0); }
		// Goes through P31Prefs, like coinBalance, rather than through PlayerPrefs as most
		// counters below do.
		set { P31Prefs.setInt("LevelsPlayed", value); Cloud("LevelsPlayed", value); }
	}

	public static int GracePlay
	{
		get { return P31Prefs.getInt("GracePlay", 3); }
		// Falls back to 3 rather than 0.
		set { P31Prefs.setInt("GracePlay", value); Cloud("GracePlay", value); }
	}

	public static int MultiPlayerLevelsPlayed
	{
		// The counters from here on read PlayerPrefs with a fallback of 0 and send each new value
		// to Cloud. None clamps, so negative values and int overflow pass straight through. SetInt
		// changes only the in-memory prefs; Unity writes them to disk on quit or on a
		// PlayerPrefs.Save call, and these setters make no such call.
		get { return PlayerPrefs.GetInt("MultiPlayerLevelsPlayed", 0); }
		set { PlayerPrefs.SetInt("MultiPlayerLevelsPlayed", value); Cloud("MultiPlayerLevelsPlayed", value); }
	}

	public static int TotalMultiplayerWin
	{
		get { return PlayerPrefs.GetInt("TotalMultiplayerWin", 0); }
		set { PlayerPrefs.SetInt("TotalMultiplayerWin", value); Cloud("TotalMultiplayerWin", value); }
	}

	public static int EarnedCoin
	{
		get { return PlayerPrefs.GetInt("EarnedCoin", 0); }
		set { PlayerPrefs.SetInt("EarnedCoin", value); Cloud("EarnedCoin", value); }
	}

	public static int BoughtCoin
	{
		get { return PlayerPrefs.GetInt("BoughtCoin", 0); }
		set { PlayerPrefs.SetInt("BoughtCoin", value); Cloud("BoughtCoin", value); }
	}

	public static int coinsEarnedOverall
	{
		get { return PlayerPrefs.GetInt("coinsEarnedOverall", 0); }
		set { PlayerPrefs.SetInt("coinsEarnedOverall", value); Cloud("coinsEarnedOverall", value); }
	}

	public static int totalCoinSpent
	{
		get { return PlayerPrefs.GetInt("totalCoinSpent", 0); }
		set { PlayerPrefs.SetInt("totalCoinSpent", value); Cloud("totalCoinSpent", value); }
	}

	public static int totalClosetValue
	{
		get { return PlayerPrefs.GetInt("totalClosetValue", 0); }
		set { PlayerPrefs.SetInt("totalClosetValue", value); Cloud("totalClosetValue", value); }
	}

	public static int CoinsEarned
	{
		get { return PlayerPrefs.GetInt("CoinsEarned", 0); }
		set { PlayerPrefs.SetInt("CoinsEarned", value); Cloud("CoinsEarned", value); }
	}

	public static int rewardSystemCoinsEarned
	{
		get { return PlayerPrefs.GetInt("rewardSystemCoinsEarned", 0); }
		set { PlayerPrefs.SetInt("rewardSystemCoinsEarned", value); Cloud("rewardSystemCoinsEarned", value); }
	}

	public static int ItemUnlockCounter
	{
		get { return PlayerPrefs.GetInt("ItemUnlockCounter", 0); }
		set { PlayerPrefs.SetInt("ItemUnlockCounter", value); Cloud("ItemUnlockCounter", value); }
	}

	public static int lockedItemCount
	{
		// Falls back to LOCKED_ITEMS (30) rather than 0.
		get { return PlayerPrefs.GetInt("lockedItemCount", LOCKED_ITEMS); }
		set { PlayerPrefs.SetInt("lockedItemCount", value); Cloud("lockedItemCount", value); }
	}

	public static int submitImageCounter
	{
		get { return PlayerPrefs.GetInt("submitImageCounter", 0); }
		set { PlayerPrefs.SetInt("submitImageCounter", value); Cloud("submitImageCounter", value); }
	}

	public static int saveImageCounter
	{
		get { return PlayerPrefs.GetInt("saveImageCounter", 0); }
		set { PlayerPrefs.SetInt("saveImageCounter", value); Cloud("saveImageCounter", value); }
	}

	public static int votedImageCounter
	{
		get { return PlayerPrefs.GetInt("votedImageCounter", 0); }
		set { PlayerPrefs.SetInt("votedImageCounter", value); Cloud("votedImageCounter", value); }
	}

	public static int ImagesVotedOn
	{
		get { return PlayerPrefs.GetInt("ImagesVotedOn", 0); }
		set { PlayerPrefs.SetInt("ImagesVotedOn", value); Cloud("ImagesVotedOn", value); }
	}

	public static int EventsParticipated
	{
		get { return PlayerPrefs.GetInt("EventsParticipated", 0); }
		set { PlayerPrefs.SetInt("EventsParticipated", value); Cloud("EventsParticipated", value); }
	}

	public static int GamePlayCount
	{
		get { return PlayerPrefs.GetInt("GamePlayCount", 0); }
		set { PlayerPrefs.SetInt("GamePlayCount", value); Cloud("GamePlayCount", value); }
	}

	public static int sessionCount
	{
		get { return PlayerPrefs.GetInt("sessionCount", 0); }
		set { PlayerPrefs.SetInt("sessionCount", value); Cloud("sessionCount", value); }
	}

	public static int ConsecutiveDay
	{
		get { return PlayerPrefs.GetInt("ConsecutiveDay", 0); }
		set { PlayerPrefs.SetInt("ConsecutiveDay", value); Cloud("ConsecutiveDay", value); }
	}

	public static int Multiplayer_Win_Counter
	{
		get { return PlayerPrefs.GetInt("Multiplayer_Win_Counter", 0); }
		set { PlayerPrefs.SetInt("Multiplayer_Win_Counter", value); Cloud("Multiplayer_Win_Counter", value); }
	}

	public static int DoubleCoinCounter
	{
		get { return PlayerPrefs.GetInt("DoubleCoinCounter", 0); }
		set { PlayerPrefs.SetInt("DoubleCoinCounter", value); Cloud("DoubleCoinCounter", value); }
	}

	public static int InterstitialCounter
	{
		get { return PlayerPrefs.GetInt("InterstitialCounter", 0); }
		set { PlayerPrefs.SetInt("InterstitialCounter", value); Cloud("InterstitialCounter", value); }
	}

	public static int RewardVideoCounter
	{
		get { return PlayerPrefs.GetInt("RewardVideoCounter", 0); }
		set { PlayerPrefs.SetInt("RewardVideoCounter", value); Cloud("RewardVideoCounter", value); }
	}

	public static int VideoCount
	{
		get { return PlayerPrefs.GetInt("VideoCount", 0); }
		set { PlayerPrefs.SetInt("VideoCount", value); Cloud("VideoCount", value); }
	}

	public static int FBOfflinePlayedLevelCount
	{
		get { return PlayerPrefs.GetInt("FBOfflinePlayedLevelCount", 0); }
		set { PlayerPrefs.SetInt("FBOfflinePlayedLevelCount", value); Cloud("FBOfflinePlayedLevelCount", value); }
	}

	public static int FBOnlinePlayedLevelCount
	{
		get { return PlayerPrefs.GetInt("FBOnlinePlayedLevelCount", 0); }
		set { PlayerPrefs.SetInt("FBOnlinePlayedLevelCount", value); Cloud("FBOnlinePlayedLevelCount", value); }
	}

	public static int offlineLevelPlayedCount
	{
		get { return PlayerPrefs.GetInt("offlineLevelPlayedCount", 0); }
		set { PlayerPrefs.SetInt("offlineLevelPlayedCount", value); Cloud("offlineLevelPlayedCount", value); }
	}

	public static int defaultUnlockledLevelsPlayed
	{
		get { return PlayerPrefs.GetInt("defaultUnlockledLevelsPlayed", 0); }
		set { PlayerPrefs.SetInt("defaultUnlockledLevelsPlayed", value); Cloud("defaultUnlockledLevelsPlayed", value); }
	}

	public static int BUYCOUNTER
	{
		get { return PlayerPrefs.GetInt("BUYCOUNTER", 0); }
		set { PlayerPrefs.SetInt("BUYCOUNTER", value); Cloud("BUYCOUNTER", value); }
	}

	public static int IAP_VIEW_COUNT
	{
		get { return PlayerPrefs.GetInt("IAP_VIEW_COUNT", 0); }
		set { PlayerPrefs.SetInt("IAP_VIEW_COUNT", value); Cloud("IAP_VIEW_COUNT", value); }
	}

	public static int RateUsPopupCount
	{
		get { return PlayerPrefs.GetInt("RateUsPopupCount", 0); }
		set { PlayerPrefs.SetInt("RateUsPopupCount", value); Cloud("RateUsPopupCount", value); }
	}

	/// <summary>
	/// Three day-numbered counters, with three matching shown-flags further down, one pair per day
	/// number in the key.
	/// </summary>
	public static int RateUs_CountDay_1
	{
		get { return PlayerPrefs.GetInt("RateUs_CountDay_1", 0); }
		set { PlayerPrefs.SetInt("RateUs_CountDay_1", value); Cloud("RateUs_CountDay_1", value); }
	}

	public static int RateUs_CountDay_2
	{
		get { return PlayerPrefs.GetInt("RateUs_CountDay_2", 0); }
		set { PlayerPrefs.SetInt("RateUs_CountDay_2", value); Cloud("RateUs_CountDay_2", value); }
	}

	public static int RateUs_CountDay_3
	{
		get { return PlayerPrefs.GetInt("RateUs_CountDay_3", 0); }
		set { PlayerPrefs.SetInt("RateUs_CountDay_3", value); Cloud("RateUs_CountDay_3", value); }
	}

	public static int HijabHairAlertCount
	{
		get { return PlayerPrefs.GetInt("HijabHairAlertCount", 0); }
		set { PlayerPrefs.SetInt("HijabHairAlertCount", value); Cloud("HijabHairAlertCount", value); }
	}

	public static int HijabJewelAlertCount
	{
		get { return PlayerPrefs.GetInt("HijabJewelAlertCount", 0); }
		set { PlayerPrefs.SetInt("HijabJewelAlertCount", value); Cloud("HijabJewelAlertCount", value); }
	}

	public static int HijabDressAlertCount
	{
		get { return PlayerPrefs.GetInt("HijabDressAlertCount", 0); }
		set { PlayerPrefs.SetInt("HijabDressAlertCount", value); Cloud("HijabDressAlertCount", value); }
	}

	public static int UpdateAlertCount
	{
		get { return PlayerPrefs.GetInt("UpdateAlertCount", 0); }
		set { PlayerPrefs.SetInt("UpdateAlertCount", value); Cloud("UpdateAlertCount", value); }
	}

	/// <summary>
	/// An int under "LAST_PLAYED_LEVEL", separate from the string lastPlayedLevel at the end of the
	/// class; writing one leaves the other unchanged.
	/// </summary>
	public static int LAST_PLAYED_LEVEL
	{
		get { return PlayerPrefs.GetInt("LAST_PLAYED_LEVEL", 0); }
		set { PlayerPrefs.SetInt("LAST_PLAYED_LEVEL", value); Cloud("LAST_PLAYED_LEVEL", value); }
	}

	/// <summary>
	/// An int under "multiplayerTotalScore", separate from the float totalMultiplayerScore further
	/// down.
	/// </summary>
	public static int multiplayerTotalScore
	{
		get { return PlayerPrefs.GetInt("multiplayerTotalScore", 0); }
		set { PlayerPrefs.SetInt("multiplayerTotalScore", value); Cloud("multiplayerTotalScore", value); }
	}

	public static int totalScore
	{
		get { return PlayerPrefs.GetInt("totalScore", 0); }
		set { PlayerPrefs.SetInt("totalScore", value); Cloud("totalScore", value); }
	}

	public static int currentLanguage
	{
		// An int under "currentLanguage", stored independently of the string GameLanguage.
		get { return PlayerPrefs.GetInt("currentLanguage", 0); }
		set { PlayerPrefs.SetInt("currentLanguage", value); Cloud("currentLanguage", value); }
	}

	public static int singlePlayer_Unlocked
	{
		// The key is "singlePlayer_Unlocked", different from the "SinglePlayerUnlocked" key of the
		// bool SinglePlayerUnlocked.
		get { return P31Prefs.getInt("singlePlayer_Unlocked", 0); }
		set { P31Prefs.setInt("singlePlayer_Unlocked", value); Cloud("singlePlayer_Unlocked", value); }
	}

	public static int multiPlayer_Unlocked
	{
		// Stored under "multiPlayerUnlocked", the same key the bool multiPlayerUnlocked uses
		// through PlayerPrefsX. Both setters send that key to Cloud as an int, so the cloud copy
		// holds whichever was set last.
		get { return P31Prefs.getInt("multiPlayerUnlocked", 0); }
		set { P31Prefs.setInt("multiPlayerUnlocked", value); Cloud("multiPlayerUnlocked", value); }
	}

	public static int remove_Ads
	{
		// Same pairing as above: this int and the bool removeAds share the key "removeAds" for
		// both the prefs and the cloud copy.
		get { return P31Prefs.getInt("removeAds", 0); }
		set { P31Prefs.setInt("removeAds", value); Cloud("removeAds", value); }
	}

	/// <summary>
	/// These ftue values are ints rather than bools, so any number can be stored; 0 is the
	/// fallback.
	/// </summary>
	public static int ftue_intro
	{
		get { return PlayerPrefs.GetInt("ftue_intro", 0); }
		set { PlayerPrefs.SetInt("ftue_intro", value); Cloud("ftue_intro", value); }
	}

	public static int ftue_setting
	{
		get { return PlayerPrefs.GetInt("ftue_setting", 0); }
		set { PlayerPrefs.SetInt("ftue_setting", value); Cloud("ftue_setting", value); }
	}

	public static int ftue_tap_level
	{
		get { return PlayerPrefs.GetInt("ftue_tap_level", 0); }
		set { PlayerPrefs.SetInt("ftue_tap_level", value); Cloud("ftue_tap_level", value); }
	}

	public static int ftue_start_level
	{
		get { return PlayerPrefs.GetInt("ftue_start_level", 0); }
		set { PlayerPrefs.SetInt("ftue_start_level", value); Cloud("ftue_start_level", value); }
	}

	public static int ftue_end_level
	{
		get { return PlayerPrefs.GetInt("ftue_end_level", 0); }
		set { PlayerPrefs.SetInt("ftue_end_level", value); Cloud("ftue_end_level", value); }
	}

	public static int ftue_open_store
	{
		get { return PlayerPrefs.GetInt("ftue_open_store", 0); }
		set { PlayerPrefs.SetInt("ftue_open_store", value); Cloud("ftue_open_store", value); }
	}

	public static int ftue_profile
	{
		get { return PlayerPrefs.GetInt("ftue_profile", 0); }
		set { PlayerPrefs.SetInt("ftue_profile", value); Cloud("ftue_profile", value); }
	}

	public static int ftue_ad_permission
	{
		get { return PlayerPrefs.GetInt("ftue_ad_permission", 0); }
		set { PlayerPrefs.SetInt("ftue_ad_permission", value); Cloud("ftue_ad_permission", value); }
	}

	public static int ftue_chapter_name_sd
	{
		get { return PlayerPrefs.GetInt("ftue_chapter_name_sd", 0); }
		set { PlayerPrefs.SetInt("ftue_chapter_name_sd", value); Cloud("ftue_chapter_name_sd", value); }
	}

	public static int ftue_chapter_name_se
	{
		get { return PlayerPrefs.GetInt("ftue_chapter_name_se", 0); }
		set { PlayerPrefs.SetInt("ftue_chapter_name_se", value); Cloud("ftue_chapter_name_se", value); }
	}

	/// <summary>
	/// Three more int flags with 0 as the fallback, keyed exactly as the property names.
	/// </summary>
	public static int GC_ALert_At_SP_5
	{
		get { return PlayerPrefs.GetInt("GC_ALert_At_SP_5", 0); }
		set { PlayerPrefs.SetInt("GC_ALert_At_SP_5", value); Cloud("GC_ALert_At_SP_5", value); }
	}

	public static int GC_ALert_At_SP_10
	{
		get { return PlayerPrefs.GetInt("GC_ALert_At_SP_10", 0); }
		set { PlayerPrefs.SetInt("GC_ALert_At_SP_10", value); Cloud("GC_ALert_At_SP_10", value); }
	}

	public static int GC_ALert_At_MP_5
	{
		get { return PlayerPrefs.GetInt("GC_ALert_At_MP_5", 0); }
		set { PlayerPrefs.SetInt("GC_ALert_At_MP_5", value); Cloud("GC_ALert_At_MP_5", value); }
	}

	public static bool SinglePlayerUnlocked
	{
		// Read and written through PlayerPrefsX rather than PlayerPrefs.GetInt, while the cloud
		// copy is sent as 1 or 0, like the other bools.
		get { return PlayerPrefsX.GetBool("SinglePlayerUnlocked"); }
		set { PlayerPrefsX.SetBool("SinglePlayerUnlocked", value); Cloud("SinglePlayerUnlocked", value ? 1 : 0); }
	}

	public static bool multiPlayerUnlocked
	{
		get { return PlayerPrefsX.GetBool("multiPlayerUnlocked"); }
		set { PlayerPrefsX.SetBool("multiPlayerUnlocked", value); Cloud("multiPlayerUnlocked", value ? 1 : 0); }
	}

	public static bool removeAds
	{
		get { return PlayerPrefsX.GetBool("removeAds"); }
		set { PlayerPrefsX.SetBool("removeAds", value); Cloud("removeAds", value ? 1 : 0); }
	}

	public static bool isSoundOn
	{
		// Falls back to 1, so sound reads as on until it is turned off; any stored value other
		// than 1 reads as off.
		get { return PlayerPrefs.GetInt("isSoundOn", 1) == 1; }
		set { PlayerPrefs.SetInt("isSoundOn", value ? 1 : 0); Cloud("isSoundOn", value ? 1 : 0); }
	}

	public static bool changedLanguage
	{
		// The bools from here store 1 or 0 in PlayerPrefs with 0 as the fallback and read true
		// only for exactly 1.
		get { return PlayerPrefs.GetInt("changedLanguage", 0) == 1; }
		set { PlayerPrefs.SetInt("changedLanguage", value ? 1 : 0); Cloud("changedLanguage", value ? 1 : 0); }
	}

	public static bool V1_3_ContentUpdated
	{
		get { return PlayerPrefs.GetInt("V1_3_ContentUpdated", 0) == 1; }
		set { PlayerPrefs.SetInt("V1_3_ContentUpdated", value ? 1 : 0); Cloud("V1_3_ContentUpdated", value ? 1 : 0); }
	}

	public static bool unlockAllOutfits
	{
		get { return PlayerPrefs.GetInt("unlockAllOutfits", 0) == 1; }
		set { PlayerPrefs.SetInt("unlockAllOutfits", value ? 1 : 0); Cloud("unlockAllOutfits", value ? 1 : 0); }
	}

	public static bool unlockAllMode
	{
		get { return PlayerPrefs.GetInt("unlockAllMode", 0) == 1; }
		set { PlayerPrefs.SetInt("unlockAllMode", value ? 1 : 0); Cloud("unlockAllMode", value ? 1 : 0); }
	}

	public static bool votingUnlocked
	{
		get { return PlayerPrefs.GetInt("votingUnlocked", 0) == 1; }
		set { PlayerPrefs.SetInt("votingUnlocked", value ? 1 : 0); Cloud("votingUnlocked", value ? 1 : 0); }
	}

	public static bool winnerUnlocked
	{
		get { return PlayerPrefs.GetInt("winnerUnlocked", 0) == 1; }
		set { PlayerPrefs.SetInt("winnerUnlocked", value ? 1 : 0); Cloud("winnerUnlocked", value ? 1 : 0); }
	}

	public static bool unlockedAll
	{
		get { return PlayerPrefs.GetInt("unlockedAll", 0) == 1; }
		set { PlayerPrefs.SetInt("unlockedAll", value ? 1 : 0); Cloud("unlockedAll", value ? 1 : 0); }
	}

	public static bool RateUsDone
	{
		get { return PlayerPrefs.GetInt("RateUsDone", 0) == 1; }
		set { PlayerPrefs.SetInt("RateUsDone", value ? 1 : 0); Cloud("RateUsDone", value ? 1 : 0); }
	}

	/// <summary>
	/// Shown-flags paired with the RateUs_CountDay counters by day number.
	/// </summary>
	public static bool RateUs_PopupShownDay_1
	{
		get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_1", 0) == 1; }
		set { PlayerPrefs.SetInt("RateUs_PopupShownDay_1", value ? 1 : 0); Cloud("RateUs_PopupShownDay_1", value ? 1 : 0); }
	}

	public static bool RateUs_PopupShownDay_2
	{
		get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_2", 0) == 1; }
		set { PlayerPrefs.SetInt("RateUs_PopupShownDay_2", value ? 1 : 0); Cloud("RateUs_PopupShownDay_2", value ? 1 : 0); }
	}

	public static bool RateUs_PopupShownDay_3
	{
		get { return PlayerPrefs.GetInt("RateUs_PopupShownDay_3", 0) == 1; }
		set { PlayerPrefs.SetInt("RateUs_PopupShownDay_3", value ? 1 : 0); Cloud("RateUs_PopupShownDay_3", value ? 1 : 0); }
	}

	public static bool scoredAboveEight
	{
		get { return PlayerPrefs.GetInt("scoredAboveEight", 0) == 1; }
		set { PlayerPrefs.SetInt("scoredAboveEight", value ? 1 : 0); Cloud("scoredAboveEight", value ? 1 : 0); }
	}

	public static bool leaderBoardTopper
	{
		get { return PlayerPrefs.GetInt("leaderBoardTopper", 0) == 1; }
		set { PlayerPrefs.SetInt("leaderBoardTopper", value ? 1 : 0); Cloud("leaderBoardTopper", value ? 1 : 0); }
	}

	public static bool submitEntryFirstTime
	{
		get { return PlayerPrefs.GetInt("submitEntryFirstTime", 0) == 1; }
		set { PlayerPrefs.SetInt("submitEntryFirstTime", value ? 1 : 0); Cloud("submitEntryFirstTime", value ? 1 : 0); }
	}

	public static bool submitTenDesign
	{
		get { return PlayerPrefs.GetInt("submitTenDesign", 0) == 1; }
		set { PlayerPrefs.SetInt("submitTenDesign", value ? 1 : 0); Cloud("submitTenDesign", value ? 1 : 0); }
	}

	public static bool submitHundredDesign
	{
		get { return PlayerPrefs.GetInt("submitHundredDesign", 0) == 1; }
		set { PlayerPrefs.SetInt("submitHundredDesign", value ? 1 : 0); Cloud("submitHundredDesign", value ? 1 : 0); }
	}

	public static bool voteFirstTime
	{
		get { return PlayerPrefs.GetInt("voteFirstTime", 0) == 1; }
		set { PlayerPrefs.SetInt("voteFirstTime", value ? 1 : 0); Cloud("voteFirstTime", value ? 1 : 0); }
	}

	public static bool voteTenDesign
	{
		get { return PlayerPrefs.GetInt("voteTenDesign", 0) == 1; }
		set { PlayerPrefs.SetInt("voteTenDesign", value ? 1 : 0); Cloud("voteTenDesign", value ? 1 : 0); }
	}

	public static bool voteHundredDesign
	{
		get { return PlayerPrefs.GetInt("voteHundredDesign", 0) == 1; }
		set { PlayerPrefs.SetInt("voteHundredDesign", value ? 1 : 0); Cloud("voteHundredDesign", value ? 1 : 0); }
	}

	public static bool ProfileTutorialShown
	{
		get { return PlayerPrefs.GetInt("ProfileTutorialShown", 0) == 1; }
		set { PlayerPrefs.SetInt("ProfileTutorialShown", value ? 1 : 0); Cloud("ProfileTutorialShown", value ? 1 : 0); }
	}

	public static bool votingTutorialShown
	{
		get { return PlayerPrefs.GetInt("votingTutorialShown", 0) == 1; }
		set { PlayerPrefs.SetInt("votingTutorialShown", value ? 1 : 0); Cloud("votingTutorialShown", value ? 1 : 0); }
	}

	/// <summary>
	/// Two separate flags, so recording that the popup was shown does not record that consent was
	/// completed.
	/// </summary>
	public static bool MopubGDPRPopupShown
	{
		get { return PlayerPrefs.GetInt("MopubGDPRPopupShown", 0) == 1; }
		set { PlayerPrefs.SetInt("MopubGDPRPopupShown", value ? 1 : 0); Cloud("MopubGDPRPopupShown", value ? 1 : 0); }
	}

	public static bool MopubGDPRConsentDone
	{
		get { return PlayerPrefs.GetInt("MopubGDPRConsentDone", 0) == 1; }
		set { PlayerPrefs.SetInt("MopubGDPRConsentDone", value ? 1 : 0); Cloud("MopubGDPRConsentDone", value ? 1 : 0); }
	}

	public static float INSTALLED_VERSION
	{
		// Reads 0 until written, which is below LATEST_VERSION.
		get { return PlayerPrefs.GetFloat("INSTALLED_VERSION", 0f); }
		set { PlayerPrefs.SetFloat("INSTALLED_VERSION", value); Cloud("INSTALLED_VERSION", value); }
	}

	public static float totalMultiplayerScore
	{
		get { return PlayerPrefs.GetFloat("totalMultiplayerScore", 0f); }
		set { PlayerPrefs.SetFloat("totalMultiplayerScore", value); Cloud("totalMultiplayerScore", value); }
	}

	/// <summary>
	/// Saved versions of the downloaded data files, one for each *DataURL above except
	/// SpecialEventDataURL; each reads 0 until it is first written. They go to Cloud as floats,
	/// unlike the int counters.
	/// </summary>
	public static float LockItemCoinDataVersion
	{
		get { return PlayerPrefs.GetFloat("LockItemCoinDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("LockItemCoinDataVersion", value); Cloud("LockItemCoinDataVersion", value); }
	}

	public static float CoinMultiplierDataVersion
	{
		get { return PlayerPrefs.GetFloat("CoinMultiplierDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("CoinMultiplierDataVersion", value); Cloud("CoinMultiplierDataVersion", value); }
	}

	public static float MultiplayerCoinMultiplierDataVersion
	{
		get { return PlayerPrefs.GetFloat("MultiplayerCoinMultiplierDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("MultiplayerCoinMultiplierDataVersion", value); Cloud("MultiplayerCoinMultiplierDataVersion", value); }
	}

	public static float ScoreMultiplierDataVersion
	{
		get { return PlayerPrefs.GetFloat("ScoreMultiplierDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("ScoreMultiplierDataVersion", value); Cloud("ScoreMultiplierDataVersion", value); }
	}

	public static float MultiplayerScoreMultiplierDataVersion
	{
		get { return PlayerPrefs.GetFloat("MultiplayerScoreMultiplierDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("MultiplayerScoreMultiplierDataVersion", value); Cloud("MultiplayerScoreMultiplierDataVersion", value); }
	}

	public static float OutfitCategoryDataVersion
	{
		get { return PlayerPrefs.GetFloat("OutfitCategoryDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("OutfitCategoryDataVersion", value); Cloud("OutfitCategoryDataVersion", value); }
	}

	public static float MultiplayerOutfitCategoryDataVersion
	{
		get { return PlayerPrefs.GetFloat("MultiplayerOutfitCategoryDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("MultiplayerOutfitCategoryDataVersion", value); Cloud("MultiplayerOutfitCategoryDataVersion", value); }
	}

	public static float MultiplayerScoreMappingDataVersion
	{
		get { return PlayerPrefs.GetFloat("MultiplayerScoreMappingDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("MultiplayerScoreMappingDataVersion", value); Cloud("MultiplayerScoreMappingDataVersion", value); }
	}

	public static float SinglePlayerLevelOrderDataVersion
	{
		get { return PlayerPrefs.GetFloat("SinglePlayerLevelOrderDataVersion", 0f); }
		set { PlayerPrefs.SetFloat("SinglePlayerLevelOrderDataVersion", value); Cloud("SinglePlayerLevelOrderDataVersion", value); }
	}

	public static string GameLanguage
	{
		// Falls back to "en", a code present in the feedback text objects.
		get { return PlayerPrefs.GetString("GameLanguage", "en"); }
		set { PlayerPrefs.SetString("GameLanguage", value); Cloud("GameLanguage", value); }
	}

	public static string lastPlayedLevel
	{
		// Falls back to an empty string, so callers must handle a level that has never been
		// played.
		get { return PlayerPrefs.GetString("lastPlayedLevel", string.Empty); }
		set { PlayerPrefs.SetString("lastPlayedLevel", value); Cloud("lastPlayedLevel", value); }
	}
}
