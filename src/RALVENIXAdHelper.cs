/*
 * Shows the app's ads through two networks: MoPub for banners and interstitials, and IronSource
 * for rewarded videos and interstitials. A single helper object survives scene loads. Awake reads
 * the advertising ID and starts MoPub setup in a coroutine; Start then starts IronSource with that
 * ID and may create the first banner. Interstitial state is held in two flags on
 * RALVENIXGameConstants (requested and loaded) plus a static timer. Handlers from both networks
 * change those flags and call CheckForInterstitial again. Rewarded videos are shown by placement
 * name, and the reward is handed out when the matching placement comes back in the rewarded
 * callback.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using System;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;
using Prime31;

/// <summary>
/// Singleton MonoBehaviour that owns every ad SDK subscription. Its static members are called from
/// other game code without a reference to the object.
/// </summary>
public class RALVENIXAdHelper : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake to run. Later copies see it as non-null and destroy themselves.
    /// </summary>
    public static RALVENIXAdHelper instance = null;
    /// <summary>
    /// Seconds counted up in FixedUpdate while isIngameTimeStarted is true. CheckForInterstitial
    /// compares it with RALVENIXGameConstants.InterstitialTimer, and it is reset to 0 after an
    /// interstitial closes and after a rewarded video pays out.
    /// </summary>
    public static float interstitialTimer;
    /// <summary>
    /// Stays empty if Ad_ID cannot read the Play Services ID. Start passes this value on to
    /// analytics, PlayerPrefs and IronSource as the user ID.
    /// </summary>
    public static string advertisingID = "";

    /// <summary>
    /// Filled in by Ad_ID together with advertisingID.
    /// </summary>
    private bool limitTracking = false;

	// Use this for initialization
	void Awake () {
		// When a scene holding another copy of this object loads, that copy removes itself before
		// Ad_ID or the coroutine can run, so the SDKs are set up only once.
		if (instance != null) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		// Keeps the event subscriptions and the timer alive across scenes; OnLevelWasLoaded
		// depends on this to manage banners in later scenes.
		DontDestroyOnLoad (gameObject);
        // Runs before Start, so advertisingID is already filled (or left empty) when Start hands
        // it to IronSource.
        Ad_ID();

        Debug.Log("STARTING MOPUB COROUTINE");
        StartCoroutine(InitializeMoPUB());
    }

    /// <summary>
    /// Merges all MoPub ad unit IDs and initializes the SDK. It then waits frame by frame until the
    /// SDK reports it is ready, loads the banner and interstitial plugins, and broadcasts a
    /// "DownloadResponse" message. If the SDK never reports ready, the coroutine keeps waiting and
    /// nothing after the wait runs.
    /// </summary>
    private IEnumerator InitializeMoPUB()
    {
		Debug.Log ("INSIDE MOPUB COROUTINE");

        // Start from empty arrays so that Union can build up a list of distinct IDs.
        var allBannerAdUnits = new string[] { };
        var allInterstitialAdUnits = new string[] { };

        foreach (var moPubBannerTypes in _bannerDict.Values)
        {
            // Union drops duplicates. For example, {a,b} merged with {b,c} gives {a,b,c}, so an ID
            // listed under two keys is loaded once.
            allBannerAdUnits = allBannerAdUnits.Union(moPubBannerTypes).ToArray();
        }

        foreach (var interstitialTypes in _interstitialDict.Values)
        {
            allInterstitialAdUnits = allInterstitialAdUnits.Union(interstitialTypes).ToArray();
        }

        // The SDK is initialized with the phone banner ID, whatever the device size.
        MoPubAndroid.InitializeSdk(adUnitId: RALVENIXGameConstants.mopubBannerPhoneID);

        Debug.Log("MOPUB COROUTINE INITIALIZED BEFORE: " + MoPubAndroid.IsSdkInitialized);
        // IsSdkInitialized is checked once per frame. Loading plugins before it is true would come
        // before the SDK is ready.
        yield return new WaitUntil(() => MoPubAndroid.IsSdkInitialized == true);

        Debug.Log("MOPUB COROUTINE INITIALIZED AFTER: " + MoPubAndroid.IsSdkInitialized);


        Debug.Log("MOPUB COROUTINE Initialize ADS:::::::::::::::");

        // Passes the merged arrays, which also include the exit-ad IDs from _bannerDict.
        MoPubAndroid.LoadBannerPluginsForAdUnits(allBannerAdUnits);
        MoPubAndroid.LoadInterstitialPluginsForAdUnits(allInterstitialAdUnits);

        // Tells Messenger listeners of "DownloadResponse" that ads are ready, and only after the
        // plugins above have been loaded.
        Messenger.Broadcast("DownloadResponse", "Ad Initialized");

        yield break;
    }

    /// <summary>
    /// Subscribes the handlers for both SDKs. Because the object persists across scenes, these stay
    /// attached for as long as it is enabled.
    /// </summary>
    void OnEnable()
    {
        MoPubManager.OnAdLoadedEvent += onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent += onAdFailedEvent;
        MoPubManager.OnAdClickedEvent += onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent += onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent += onAdCollapsedEvent;
        MoPubManager.OnSdkInitializedEvent += OnSdkInitializedEvent;
        MoPubManager.OnConsentStatusChangedEvent += OnConsentStatusChangedEvent;

        MoPubManager.OnInterstitialLoadedEvent += onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent += onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent += onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent += onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent += onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent += onInterstitialExpiredEvent;


        // IronSource handlers cover rewarded video and its own interstitial. Its interstitial
        // handlers update the same shared flags as the MoPub ones.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;

        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialShowSuccessEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialShowFailEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }

    /// <summary>
    /// Removes the handlers when the object is disabled or destroyed, so the SDKs do not call into
    /// a dead component.
    /// </summary>
    void OnDisable()
    {
        MoPubManager.OnAdLoadedEvent -= onAdLoadedEvent;
        MoPubManager.OnAdFailedEvent -= onAdFailedEvent;
        MoPubManager.OnAdClickedEvent -= onAdClickedEvent;
        MoPubManager.OnAdExpandedEvent -= onAdExpandedEvent;
        MoPubManager.OnAdCollapsedEvent -= onAdCollapsedEvent;
        MoPubManager.OnSdkInitializedEvent -= OnSdkInitializedEvent;

        MoPubManager.OnInterstitialLoadedEvent -= onInterstitialLoadedEvent;
        MoPubManager.OnInterstitialFailedEvent -= onInterstitialFailedEvent;
        MoPubManager.OnInterstitialShownEvent -= onInterstitialShownEvent;
        MoPubManager.OnInterstitialClickedEvent -= onInterstitialClickedEvent;
        MoPubManager.OnInterstitialDismissedEvent -= onInterstitialDismissedEvent;
        MoPubManager.OnInterstitialExpiredEvent -= onInterstitialExpiredEvent;


        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= VideoStartEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= VideoEndEvent;

        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialShowSuccessEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialShowFailEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;

    }

    void OnDestroy()
    {
    }



    // Use this for initialization
    void Start ()
    {
		// Copy taken before IronSource setup; it is used as the IronSource user ID below.
		string myAdID = advertisingID;

		GAHelper.LogEvent ("Advertising ID", "ID", advertisingID, 1);
		GAHelper.UserProperty ("advertising_id","0065B282-D393-4E0E-A074-2E741D5B80C9");

		// Stored in PlayerPrefs and on RALVENIXGameConstants. InterstitialLoadFailedEvent reads
		// the RALVENIXGameConstants copy later.
		PlayerPrefs.SetString ("adid", advertisingID);
		RALVENIXGameConstants.advertising_ID = advertisingID;

		string appKey = RALVENIXGameConstants.IRONSOURCE_APPLICATION_KEY;
		// The user ID is set before init so that it applies to that init call.
		IronSource.Agent.setUserId (myAdID);
		// Starts the rewarded video and interstitial units with the app key.
		IronSource.Agent.init (appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
		IronSource.Agent.validateIntegration ();
		IronSource.Agent.setAdaptersDebug (false);
        

        // Ad-free users (any of these four flags) still get IronSource started above, so rewarded
        // videos keep working; only the banner is skipped.
        if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.removeAds || RALVENIXGameConstants.unlockAllOutfits || RALVENIXGameConstants.remove_Ads == 1)
		{
			return;
		}

        // The first banner is created here only in the Intro scene. The static isBannerCreated
        // flag stops a second creation from this path.
        if (SceneManager.GetActiveScene().name == "Intro" && !isBannerCreated)
        {
            // Picks the phone or tablet unit using the same DeviceSize check as ToggleBanner, so
            // later show/hide calls reach this banner.
            MoPubAndroid.CreateBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, MoPubBase.AdPosition.TopCenter);
            isBannerCreated = true;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
            isBannerCreated = false;
	}     

	/// <summary>
	/// Reads the Google Play advertising ID and the limit-tracking flag through JNI. The call to
	/// getAdvertisingIdInfo blocks, and it throws when Play Services is missing. That exception is
	/// caught and logged here, leaving advertisingID empty, so Awake still starts the MoPub coroutine.
	/// </summary>
	void Ad_ID()
	{

		// retrieve the UnityPlayer object from the Unity Player
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// The current activity is needed both for the advertising ID lookup and for getting the
		// application context.
		AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

		// get the instance of Java class AdvertisingIdClient
		AndroidJavaClass aic = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");

		// execute getAdvertisingIdInfo from instance of AdvertisingIdClient with thr current activity instance as parameter
		try
		{
			// Blocking JNI call; on failure the catch below leaves advertisingID and limitTracking
			// unchanged.
			AndroidJavaObject adInfo = aic.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo",new object[] { currentActivity });

			// store the info
			advertisingID = adInfo.Call<string>("getId").ToString();
			limitTracking = adInfo.Call<bool>("isLimitAdTrackingEnabled");
		}
		catch (Exception ex)
		{
			Debug.Log("CAUGHT EXCEPTION: " + ex.Message);
		}
		AndroidJavaObject applicationContext = null;
		try
		{
			// Done in a separate try so that a failure here does not undo a successful ID read
			// above.
			applicationContext = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
		}
		catch
		(Exception ex)
		{
			Debug.Log("CAUGHT EXCEPTION: " + ex.Message);
		}
		// The MoPub networking call is made only when the context was obtained; its return value
		// is not used.
		if (applicationContext != null)
		{
			using (AndroidJavaClass mopubNetwork = new AndroidJavaClass("com.mopub.network.Networking"))
			{
				mopubNetwork.CallStatic<AndroidJavaObject>("getRequestQueue", applicationContext);
			}
		}


	}

    /// <summary>
    /// MoPub banner units grouped by network key. InitializeMoPUB merges every value array. The
    /// exit-ad IDs are listed so their plugins are loaded along with the banners.
    /// </summary>
    private readonly Dictionary<string, string[]> _bannerDict = new Dictionary<string, string[]>()
    {
        {"MoPub", new [] {RALVENIXGameConstants.mopubBannerPhoneID,RALVENIXGameConstants.mopubBannerTabID, RALVENIXGameConstants.mopubExitAdPhoneID, RALVENIXGameConstants.mopubExitAdTabID}}
    };

    /// <summary>
    /// Phone and tablet interstitial units. CheckForInterstitial picks one of them by device size.
    /// </summary>
    private readonly Dictionary<string, string[]> _interstitialDict = new Dictionary<string, string[]>()
    {
        { "MoPub", new [] {RALVENIXGameConstants.mopubInterstitialPhoneID, RALVENIXGameConstants.mopubInterstitialTabID} }
    };

    /// <summary>
    /// Static so the value holds across scenes; Start reads it to avoid creating a second banner in
    /// Intro.
    /// </summary>
    public static bool isBannerCreated = false;

    /// <summary>
    /// Shows or hides the banner for the current device size. It only changes visibility; the
    /// banner must already exist.
    /// </summary>
    public static void ToggleBanner (bool isOn)
	{
        if (DeviceSize.isPhone())
        {
            MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerPhoneID, isOn);
        }
        else
        {
            MoPubAndroid.ShowBanner(RALVENIXGameConstants.mopubBannerTabID, isOn);
        }
	}
    public static void ToggleExitBanner(bool isOn)
    {
    }

	/// <summary>
	/// Unity calls this after each scene load. It creates a banner for any scene other than Intro,
	/// then decides whether the banner should be visible.
	/// </summary>
	void OnLevelWasLoaded (int level)
	{
		Debug.Log ("ActiveScene " + SceneManager.GetActiveScene().name);

        // The same four ad-free flags as in Start; when any is set, no banner is created or shown.
        if (RALVENIXGameConstants.unlockAllMode || RALVENIXGameConstants.removeAds || RALVENIXGameConstants.unlockAllOutfits || RALVENIXGameConstants.remove_Ads == 1)
        {
            return;
        }


        Debug.Log("Banner create");

        // Creation here does not check isBannerCreated, so it runs on each load of a non-Intro
        // scene.
        if (SceneManager.GetActiveScene().name != "Intro")
        {
            MoPubAndroid.CreateBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, MoPubBase.AdPosition.TopCenter);
        }


        // The banner is hidden in Intro, while the tutorial is visible, or while an object named
        // "consentPopup" exists in the scene; otherwise it is shown.
        if (SceneManager.GetActiveScene().name == "Intro" || RALVENIXGameConstants.tutorialVisible || GameObject.Find("consentPopup") != null)
        {
            ToggleBanner(false);
            ToggleExitBanner(false);
        }
        else
        {
            ToggleBanner(true);
            ToggleExitBanner(false);
        }

        ToggleExitBanner(false);

	}

	/// <summary>
	/// Moves the interstitial state forward. If nothing is requested or loaded, it requests an ad.
	/// If an ad is loaded and the timer has reached the threshold, it shows the ad. Otherwise it
	/// does nothing. Example: with a threshold of 30, a loaded ad and a timer of 12, nothing
	/// happens; once the timer reaches 30 the ad is shown. The dismiss or close handlers then clear
	/// the flags and call this method again.
	/// </summary>
	public static void CheckForInterstitial (string currentInterstitial = "")
	{
	
		Debug.Log ("PromotionsManager.IngameImpressionCounter" + PromotionsManager.IngameImpressionCounter+ "   "+  PromotionsManager.FirebaseImpressionCounter);

        if (RALVENIXGameConstants.unlockAllMode
			|| RALVENIXGameConstants.removeAds
			|| RALVENIXGameConstants.unlockAllOutfits
			|| RALVENIXGameConstants.remove_Ads == 1
           )
        {
			// Ad-free users see no interstitial, but on the end screen the promo counter still
			// moves forward as if one had been shown.
			if (PromotionsManager.isEndScreen) 
			{
                PromoCaching.incrementPromoCounter();
			}
			return;
		}

		// While a request is pending or an ad is already loaded, no second request is sent.
		if (!RALVENIXGameConstants.isInterstitialRequested && !RALVENIXGameConstants.isInterstitialLoaded)
        {
            // When offline, the request is still sent but the requested flag stays false, so the
            // next call tries again.
            if (Application.internetReachability != NetworkReachability.NotReachable)
                RALVENIXGameConstants.isInterstitialRequested = true;
            
            Debug.Log("RALVENIXAdHelper - request interstitial");
            MoPubAndroid.RequestInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);

            // Counts requests, not impressions, even though it is sent as
            // "interstitial_impression".
            RALVENIXGameConstants.InterstitialCounter++;

            GAHelper.UserProperty("interstitial_impression", RALVENIXGameConstants.InterstitialCounter);
		}
        else if (RALVENIXGameConstants.isInterstitialLoaded && interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
        {
            if (interstitialTimer >= RALVENIXGameConstants.InterstitialTimer)
            {
                PromoCaching.incrementPromoCounter();

                Debug.Log("RALVENIXAdHelper - Show interstitial");
                MoPubAndroid.ShowInterstitialAd(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubInterstitialPhoneID : RALVENIXGameConstants.mopubInterstitialTabID);
			}
            else
            {
                Debug.Log("RALVENIXAdHelper -  Timer : " + interstitialTimer);
            }
        }
	}

    public static bool GA_ReviveUsed;

	/// <summary>
	/// Shows an IronSource rewarded video. currentReward is used as the placement name, and
	/// RewardedVideoAdRewardedEvent matches it again to decide the reward. There are three
	/// outcomes: offline gives an alert; online with no video available gives logging and an alert;
	/// a video available gives logging, counters and the show call.
	/// </summary>
	public static void ShowRewardedVideo (string currentReward="")
	{
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
           
            if (currentReward == RALVENIXGameConstants.REWARDBOX_ID)
            {
                GAHelper.LogFireBaseEvent("double_coins", "source", "gift_box", false);
            }
            else if (currentReward == RALVENIXGameConstants.DoubleBonus_ID)
            {	
				GAHelper.LogFireBaseEvent("double_coins", "source", "end_screen", false);
            }
            // Availability is asked of IronSource at call time; VideoAvailabilityChangedEvent does
            // not keep it anywhere.
            if (IronSource.Agent.isRewardedVideoAvailable())
            {
                GAHelper.LogEvent("Watch a Video", "Tap");

                // CollectNow videos skip the double-coins analytics; the counters below are still
                // updated.
                if (currentReward != RALVENIXGameConstants.CollectNow_ID)
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        // EventCount must hold an integer string, because int.Parse throws
                        // otherwise. For example, "4" is logged as "SE:5" and as level 5.
                        GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "Video Watched", 1);
                        GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
                        GAHelper.LogFireBaseEvent("double_coins", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
                    }
                    else
                    {
                        GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "Video Watched", 1);
                        GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_diary", false);
                        GAHelper.LogFireBaseEvent("double_coins", "level", GameDatas.instance.contestId+1, false);
                    }
                }

                // Both counters go up before the video is shown, so they count show attempts, not
                // completed views.
                RALVENIXGameConstants.VideoCount++;
                RALVENIXGameConstants.RewardVideoCounter++;
                GAHelper.UserProperty("watched_video", RALVENIXGameConstants.VideoCount);
                GAHelper.UserProperty("rewarded_impression", RALVENIXGameConstants.RewardVideoCounter);
                IronSource.Agent.showRewardedVideo(currentReward);

            }
            else
            {

                // With no video available, CollectNow logs its own event; every other placement
                // logs the double-coins "No Ads Available" events.
                if (currentReward == RALVENIXGameConstants.CollectNow_ID)
                {
                    GAHelper.LogFireBaseEvent("reset_gift_by_video", "no_ads_available", "1", true);

                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                    {
                        GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "No Ads Available", 1);
                        GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
                        GAHelper.LogFireBaseEvent("double_coins", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
                    }
                    else
                    {
                        GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "No Ads Available", 1);
                        GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_diary", false);
                        GAHelper.LogFireBaseEvent("double_coins","level" ,GameDatas.instance.contestId+1, false);
                    }
                    GAHelper.LogFireBaseEvent("double_coins", "no_ads_available", "1", true);
                }
				EtceteraAndroid.showAlert("No Video Available.", "Please Try Again Later.", "OK");
			}
        }
        else
        {
            // Offline handling logs only for CollectNow and DoubleBonus; the alert below is shown
            // for every placement.
            if (currentReward == RALVENIXGameConstants.CollectNow_ID)
            {

                GAHelper.LogFireBaseEvent("reset_gift_by_video", "no_internet", "1", true);

            }

            if (currentReward == RALVENIXGameConstants.DoubleBonus_ID)
            {
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogEvent("Double Coins", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "No Internet", 1);
                    GAHelper.LogFireBaseEvent("double_coins", "chapter_name", "style_events", false);
                    GAHelper.LogFireBaseEvent("double_coins","level",int.Parse(GameDatas.instance.EventCount) + 1, false);
                }
                else
                {
                    GAHelper.LogEvent("Double Coins", "SD" + GameDatas.instance.contestId, "No Internet", 1);
                    GAHelper.LogFireBaseEvent("double_coins","chapter_name","style_diary", false);
                    GAHelper.LogFireBaseEvent("double_coins", "level", GameDatas.instance.contestId + 1, false);
                }
                GAHelper.LogFireBaseEvent("double_coins", "no_internet", "1", true);

            }
            EtceteraAndroid.showAlert("NO INTERNET CONNECTION.", "YOU ARE NOT CONNECTED TO INTERNET. TRY AGAIN LATER.", "OK");
        }

	}

    public static bool isIngameTimeStarted;

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the timer counts scaled
    /// game time and stops while the game is paused with a time scale of 0.
    /// </summary>
    void FixedUpdate()
    {
        if (isIngameTimeStarted)
        {
            interstitialTimer += Time.deltaTime;
        }
    }    



	/// <Mopub Listeners>



	private void OnSdkInitializedEvent(string adUnitId)
	{
		Debug.Log("OnSdkInitializedEvent: " + adUnitId);
		// The consent dialog is loaded once MoPub reports its SDK is initialized;
		// OnConsentStatusChangedEvent handles the result.
		MoPubAndroid.LoadConsentDialog();
	}

    /// <summary>
    /// A banner has loaded: hide it in Intro or while the consent popup exists, otherwise show it.
    /// The phone or tablet unit is chosen as in ToggleBanner.
    /// </summary>
    private void onAdLoadedEvent(string adUnitId, float height)
	{
		Debug.Log("onAdLoadedEvent. height: " + height);



		if (SceneManager.GetActiveScene().name == "Intro" || GameObject.Find("consentPopup") != null)
		{
			MoPubAndroid.ShowBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, false);
		}
		else
		{
			MoPubAndroid.ShowBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID, true);
		}


        string sceneName = SceneManager.GetActiveScene().name;
 
        

        Debug.Log("OnLevelWasLoaded sceneName " + sceneName);
    }

  

    private void onAdFailedEvent(string adUnitId, string errorMsg)
    {
        Debug.Log("onAdFailedEvent: " + errorMsg);
    }

    private void onAdClickedEvent(string adUnitId)
    {
        Debug.Log("onAdClickedEvent: " + adUnitId);
    }

    private void onAdExpandedEvent(string adUnitId)
    {
        Debug.Log("onAdExpandedEvent: " + adUnitId);
    }

    private void onAdCollapsedEvent(string adUnitId)
    {
        Debug.Log("onAdCollapsedEvent: " + adUnitId);
    }

    private void onInterstitialLoadedEvent(string adUnitId)
	{
		Debug.Log("onInterstitialLoadedEvent: " + adUnitId);

        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;

    }

	/// <summary>
	/// Game sound is turned back on if the player has it enabled, since it may have been muted.
	/// Both flags are cleared, so CheckForInterstitial sends a new request at once.
	/// </summary>
	private void onInterstitialFailedEvent(string adUnitId, string errorMsg)
	{
		if (RALVENIXGameConstants.isSoundOn)
		{
			SoundManager.ToggleSound(true);
		}
		Debug.Log("onInterstitialFailedEvent: " + errorMsg);

        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        RALVENIXAdHelper.CheckForInterstitial();

    }

    /// <summary>
    /// Game audio is muted while the interstitial is on screen; the dismiss, fail or expire
    /// handlers turn it back on.
    /// </summary>
    private void onInterstitialShownEvent(string adUnitId)
    {
        SoundManager.ToggleSoundLocal(false);
        Debug.Log("onInterstitialShownEvent: " + adUnitId);
    }

    private void onInterstitialClickedEvent(string adUnitId)
	{
		Debug.Log("onInterstitialClickedEvent: " + adUnitId);
    }

    /// <summary>
    /// Resetting the timer before the next request means the next interstitial waits a full
    /// interval, even if it loads quickly.
    /// </summary>
    private void onInterstitialDismissedEvent(string adUnitId)
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            SoundManager.ToggleSound(true);
        }
        Debug.Log("onInterstitialDismissedEvent: " + adUnitId);

		interstitialTimer = 0;
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        RALVENIXAdHelper.CheckForInterstitial();

    }

    /// <summary>
    /// An expired ad is treated like a failed one: sound is turned back on and a new request is
    /// sent.
    /// </summary>
    private void onInterstitialExpiredEvent(string adUnitId)
    {
        if (RALVENIXGameConstants.isSoundOn)
        {
            SoundManager.ToggleSound(true);
        }

        Debug.Log("onInterstitialExpiredEvent: " + adUnitId);

        // Clearing both flags lets this call issue a new request in place of the expired ad.
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        RALVENIXAdHelper.CheckForInterstitial();

    }
    private void onRewardedVideoLoadedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLoadedEvent: " + adUnitId);
    }

    private void onRewardedVideoFailedEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedEvent: " + errorMsg);
    }

    private void onRewardedVideoExpiredEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoExpiredEvent: " + adUnitId);
    }

    private void onRewardedVideoShownEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoShownEvent: " + adUnitId);
    }

    private void onRewardedVideoFailedToPlayEvent(string errorMsg)
    {
        Debug.Log("onRewardedVideoFailedToPlayEvent: " + errorMsg);
    }

    private void onRewardedVideoClosedEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoClosedEvent: " + adUnitId);
    }

    private void onRewardedVideoLeavingApplicationEvent(string adUnitId)
    {
        Debug.Log("onRewardedVideoLeavingApplicationEvent: " + adUnitId);
    }

	private void RewardedVideoInitSuccessEvent()
	{
        Debug.Log("Init rewarded video Success ");
	}
	/// <EventHandlers>


	void RewardedVideoAdOpenedEvent() 
	{
        // Game audio is muted when the rewarded video opens; RewardedVideoAdClosedEvent and
        // RewardedVideoAdRewardedEvent turn it back on if sound is enabled.
        SoundManager.ToggleSoundLocal(false);
        Debug.Log("RewardedVideoAdOpenedEvent");
	}


	void RewardedVideoAdClosedEvent()
	{
		if (RALVENIXGameConstants.isSoundOn)
		{
			SoundManager.ToggleSound(true);
		}
		Debug.Log("RewardedVideoAdClosedEvent");
    }

    void VideoAvailabilityChangedEvent(bool available)
    {
        Debug.Log("VideoAvailabilityChangedEvent");
        bool hasVideo = available;
    }

    void VideoStartEvent()
    {
        Debug.Log("VideoStartEvent");
    }

    void VideoEndEvent()
    {
        Debug.Log("VideoEndEvent");
    }

    /// <summary>
    /// Hands out the reward by placement name, which must equal the currentReward string passed to
    /// ShowRewardedVideo. Resetting interstitialTimer means an interstitial cannot follow right
    /// after a rewarded video.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
if(RALVENIXGameConstants.isSoundOn){
SoundManager.ToggleSound(true);
}
        Debug.Log("RewardedVideoAdRewardedEvent:::: " + placement.getPlacementName() + placement.getRewardName());
        interstitialTimer = 0;

        // DoubleBonus doubles the score's coins; REWARDBOX goes through RewardInterface, and only
        // when that instance exists.
        if (placement.getPlacementName() == RALVENIXGameConstants.DoubleBonus_ID)
        {
            ScoreHandlerScript.instance.RewardDoubleCoins();

        }
        else if (placement.getPlacementName() == RALVENIXGameConstants.REWARDBOX_ID)
        {
            if (RewardInterface.instance != null)
            {
                RewardInterface.instance.GiveDoubleCoins();
            }
        }
        else if (placement.getPlacementName() == RALVENIXGameConstants.CollectNow_ID)   
        {
            // CollectNow marks the reward as unlocked by video and opens the reward screen.
            RewardInterface.instance.isRewardsUnlockablebyVideo = false;
            RewardSystem.instance.isRewardAvailablebyVideo = true;
            RewardInterface.instance.ShowRewardScreen(true);
        }
    }

    void InterstitialInitSuccessEvent()
    {
        Debug.Log("InterstitialInitSuccessEvent");
    }

    /// <summary>
    /// A failed IronSource load clears both flags but does not request again here; the next
    /// CheckForInterstitial call will.
    /// </summary>
    void InterstitialLoadFailedEvent(IronSourceError error)
    {
        Debug.Log("InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());

        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;


        // Matches the SDK's error text for a load attempted before the interstitial unit finished
        // initializing, and then calls init again.
        if (error.getDescription().Contains("loadInterstitial can't be called before the Interstitial ad unit initialization completed successfully"))
        {
            Debug.Log("initialization completed successfully");
            IronSource.Agent.init(RALVENIXGameConstants.IRONSOURCE_APPLICATION_KEY, RALVENIXGameConstants.advertising_ID);
        }
    }

    void InterstitialShowSuccessEvent()
    {
        Debug.Log("InterstitialShowSuccessEvent");
    }

    /// <summary>
    /// Unlike a load failure, a show failure sends a new request straight away.
    /// </summary>
    void InterstitialShowFailEvent(IronSourceError error)
    {
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;

        RALVENIXAdHelper.CheckForInterstitial();
        Debug.Log("Supersonic InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }
    void ISAvailability(bool available)
    {
    }

    void InterstitialAdClickedEvent()
    {
        Debug.Log("InterstitialAdClickedEvent");
    }

    /// <summary>
    /// IronSource close works like MoPub dismiss: clear the flags, restart the timer, request the
    /// next ad.
    /// </summary>
    void InterstitialAdClosedEvent()
    {
        Debug.Log("Supersonic InterstitialAdClosedEvent");
        RALVENIXGameConstants.isInterstitialLoaded = false;
        RALVENIXGameConstants.isInterstitialRequested = false;
        interstitialTimer = 0;

        RALVENIXAdHelper.CheckForInterstitial();
    }

    void InterstitialInitFailEvent(IronSourceError error)
    {
        Debug.Log("InterstitialInitFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
    }

    /// <summary>
    /// Marks the shared interstitial as ready to show; CheckForInterstitial will show it once the
    /// timer allows.
    /// </summary>
    void InterstitialReadyEvent()
    {
        RALVENIXGameConstants.isInterstitialLoaded = true;
        RALVENIXGameConstants.isInterstitialRequested = false;
        Debug.Log("Supersonic  InterstitialReadyEvent");
    }

    void InterstitialAdOpenedEvent()
    {
        Debug.Log("InterstitialAdOpenedEvent");
    }
    /// </EventHandlers>

    //<CMP>

    /// <Summary>
    /// Returns whether GDPR applies, once the MoPub SDK is initialized.
    /// </Summary>
    public static bool IsGDPRApplicable()
    {
        // Returns false both before SDK initialization and when the SDK has no answer (null), so a
        // false result can also mean "not yet known".
        if(MoPubAndroid.IsSdkInitialized)
        {
            if(MoPubAndroid.IsGdprApplicable != null)
            {
                Debug.Log("Mopub: SDK Initialized. <GDPR>");
                Debug.Log("Mopub: GDPR applicable has value : " + MoPubAndroid.IsGdprApplicable + ". <GDPR>");
                return MoPubAndroid.IsGdprApplicable.Value;
            }
        }

        return false;
    }


    /// <summary>
    /// Passes MoPub's personal-data consent result on to IronSource and marks the consent step as
    /// done, whatever the new status is.
    /// </summary>
    private void OnConsentStatusChangedEvent(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
    {
        Debug.Log("OnConsentStatusChangedEvent:::::::::::::::");
        IronSource.Agent.setConsent(canCollectPersonalInfo);
       
       

        RALVENIXGameConstants.MopubGDPRConsentDone = true;

    }

    //</CMP>

}
