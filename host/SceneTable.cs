// The scene table: which objects and components each scene has, which bundled TextAssets go into which
// fields, the prefabs' components, array lengths and the few values a scene would set. Scenes are not
// written: every other serialized reference is filled by the engine stand-in with a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Registers the four scenes built in this file, then each group's Register method adds its
	/// own, so EngineHost has a builder for every scene name.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene("Preloader", Preloader);
		EngineHost.RegisterScene("Intro", Intro);
		EngineHost.RegisterScene("MainMenu", MainMenu);
		// Loading needs only its controller, which routes by static flags rather than serialized
		// fields.
		EngineHost.RegisterScene("Loading", () => Add<LoadingScene>("Loading"));
		RegisterDiary();
		RegisterCommunity();
		RegisterCloud();
		RegisterShell();
		RegisterRewards();
		RegisterCoins();
		RegisterEvents();
		RegisterProfile();
	}

	/// <summary>
	/// Every call makes a new GameObject named name. SetParent with false keeps the local position,
	/// rotation and scale instead of the world ones, and a null parent leaves the object at the
	/// scene root. The added component is returned so callers can set its fields in one line.
	/// </summary>
	private static T Add<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		return go.AddComponent<T>();
	}

	private static TextAsset Data(string path)
	{
		// Resources.Load gives null when no TextAsset exists at that path under a Resources
		// folder.
		return Resources.Load<TextAsset>(path);
	}

	/// <summary>A slider that counts to max (Unity's default maxValue is 1).</summary>
	private static Slider Bar(string name, float max)
	{
		// The slider is created at the scene root. For example, Bar("ProgressBar", 100) makes a
		// value of 50 show half full.
		Slider slider = Add<Slider>(name);
		slider.maxValue = max;
		return slider;
	}

	/// <summary>An array of n empty slots, filled with blank sprites by the engine.</summary>
	private static Sprite[] Sprites(int n)
	{
		// Only the length matters here: Sprites(6) gives six null entries.
		return new Sprite[n];
	}

	private static void MainCamera()
	{
		Camera camera = Add<Camera>("Main Camera");
		// The MainCamera tag is what Camera.main looks for, so scripts that call it find this
		// camera.
		camera.gameObject.tag = "MainCamera";
	}

	private static void Preloader()
	{
		// Builds the objects the scripts expect from the start, then loads each data table into
		// its GameDatas field.
		MainCamera();
		PreloaderScript preloader = Add<PreloaderScript>("Preloader");
		preloader.progressBar = Bar("ProgressBar", 100);
		GameDatas datas = Add<GameDatas>("GameDatas");
		// The item database is not loaded as it is: ItemDatabase.Build turns the starFD text into
		// the text given to GameDatas. starFD must exist, because a null from Data would make
		// .text throw.
		datas.dbFile = new TextAsset(ItemDatabase.Build(Data("starFD").text));
		datas.itemLayerText = Data("item_layer");
		datas.dressCoordsText = Data("dress_coords");
		datas.itemCoinageText = Data("LockedItemCoin");
		datas.coinMultiplierText = Data("CoinMultiplier");
		datas.multiplayerCoinMultiplierText = Data("MultiplayerCoinMultiplier");
		datas.scoreMultiplierText = Data("ScoreMultiplier");
		datas.multiplayerScoreMultiplierText = Data("multiplayer_score_multiplier");
		datas.offlineOutFitCategoryText = Data("OutFitCategory");
		datas.multiplayerOutFitCategoryText = Data("MultiplayerOutfitCategory");
		datas.specialEventDataText = Data("SpecialEventScoring");
		datas.multiplayerOfflineScoreMapText = Data("MultiplayerOfflineScoreMapping");
		datas.singleplayer_levelOrder_text = Data("single_player_level_order");
		datas.multiplayer_levelOrder_text = Data("multiplayer_level_order");
		datas.singleplayer_bg_map_text = Data("singleplayer_bg_map");
		datas.multiplayer_bg_map_text = Data("multiplayer_bg_map");
		datas.multiplayer_eventheader_map_text = Data("multiplayer_eventheader_map");
		datas.multiplayer_event_header_urls_text = Data("multiplayer_event_header_urls");
		datas.offlineScore_JSONFile = Data("offline_score");
		datas.onlineScore_JSONFile = Data("online_score");
		datas.bot_score_controller_text = Data("bot_score_controller");
		// SoundManager goes on the same object as an AudioSource, so GetComponent on that object
		// finds one.
		Add<AudioSource>("SoundManager").gameObject.AddComponent<SoundManager>();
		Add<DateMaster>("DateMaster");
		Add<DeviceSize>("DeviceSize");
		Add<BroadCastMessage>("BroadCastMessage");
		Add<MessengerHelper>("MessengerHelper");
		Add<LoadDynamicData>("LoadDynamicData");
		Add<RemoteConfigHelper>("RemoteConfigHelper");
		Add<RALVENIXAdHelper>("RALVENIXAdHelper");
		Add<AssetDownloadHelper>("AssetDownloadHelper");
		Add<BackButtonScript>("BackButtonScript");
		Add<GooglePlus>("GooglePlus");
		Add<GameSave>("GameSave");
		Add<WebRequestHandler>("WebRequestHandler");
		Add<LocalNotificationManager>("LocalNotificationManager");
		Add<PromoCaching>("PromoCaching");
		Add<RewardSystem>("RewardSystem");
		Add<OnlineAPIHelper>("OnlineAPIHelper");
		Add<UnityIAPManager>("UnityIAPManager");
		Add<ThreadedWWWManager>("ThreadedWWWManager");
		Add<PNS>("PNS");
		Add<PNSManager>("PNSManager");
		Add<DownloadingContent>("DownloadingContent");
	}

	private static void Intro()
	{
		MainCamera();
		IntroScript intro = Add<IntroScript>("Intro");
		intro.exitPanel = Panel("exitPanel", intro.transform);
		// The exit panel's two buttons are wired directly to IntroScript's handlers.
		Add<Button>("noExit", intro.exitPanel.transform).onClick.AddListener(intro.noExit);
		Add<Button>("yesExit", intro.exitPanel.transform).onClick.AddListener(intro.yesExit);
		Add<FillProgressBar>("FillProgressBar").progressBar = Bar("ProgressBar", 100);
		iOSIntroScreenManager screens = Add<iOSIntroScreenManager>("iOSIntroScreenManager");
		screens.iPhoneSprite = Sprites(1);
		screens.iPadSprite = Sprites(1);
		screens.iPhonexSprite = Sprites(1);
		screens.introSprites = Sprites(1);
		screens.ratio2IntroSprites = Sprites(1);
		screens.tabletSprite = Sprites(1);
	}

	private static void MainMenu()
	{
		MainCamera();
		MainMenuScript menu = Add<MainMenuScript>("MainMenu");
		menu.offlineEventXML = Data("offline_events");
		menu.onlineEventXML = Data("online_events");
		// ShellMainMenu and CloudSaveMenu add their children and fields to this same menu before
		// the remaining fields are set.
		ShellMainMenu(menu);
		CloudSaveMenu(menu);
		menu.permissionPopup = new GameObject("PermissionPoup");
		menu.permissionPopup.transform.SetParent(menu.transform, false);
		// The permission popup is a bare object that stays inactive until code activates it.
		menu.permissionPopup.SetActive(false);
		menu.updatePanel = Panel("UpdateAlertPopUp", menu.transform);
		ModeSceneImageHandler modes = Add<ModeSceneImageHandler>("modeSceneImageHandler", menu.transform);
		// The single-player and multiplayer mode images get two slots each.
		modes.singlePlayerImage = Sprites(2);
		modes.MultiplayerImage = Sprites(2);
		menu.modeSceneImageHandler = modes;
	}
}
