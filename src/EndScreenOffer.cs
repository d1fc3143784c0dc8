/*
 * Runs an end-screen special-offer panel for a single-player and an online mode.
 * SelectOfferSequence picks an entry from PromotionsManager.UpsellSequence, loads its cached
 * button image and prices, and shows both panels. Update counts down that offer's shared timer
 * each frame and hides the panel when it runs out. buyProduct logs analytics and starts the store
 * purchase, and UpdateInventory takes the purchase result, logs it, turns off ads and refreshes
 * whichever coin label is on screen. SelectOfferSequence has to run before the others because it
 * sets currentOffer, which all of them use to index the sequence and the timers.
 */
using UnityEngine;
using System;
using Stores;
using UnityEngine.UI;
using System.IO;
using G2WJSONHelpers;
using GAEnums;
using SimpleSchemaJSON;
using GAStructsAndEnums;
using SimpleJSON;

/// <summary>
/// Keeps its offer position in statics (currentOffer, IAPCounter), so the position carries over
/// when a new end screen creates a new instance.
/// </summary>
public class EndScreenOffer : MonoBehaviour {
    /* Start Frag Endscreen Offer FS */
    public Text timerTextOffline, timerTextOnline;

    /// <summary>
    /// The offer number counts from 1. Update subtracts 1 to index DateMaster.specialOfferSeconds,
    /// and the other methods turn it into a string key such as "2" for UpsellSequence.
    /// </summary>
    public static int currentOffer=1;
   

    /// <summary>
    /// currentOfferId is filled from the entry's "promoted_iap_cost" field and is the id passed to
    /// BuyProductID. promotedIAPName is filled from "promoted_iap_id" and is only sent as an
    /// analytics value.
    /// </summary>
    public string currentOfferId, promotedIAPName; 
    public RawImage offerButtonOffline, offerButtonOnline;

    public string FireBaseSource = "level_select"; 


    public static int offerSearchCount = 0;

    /// <summary>
    /// Nothing happens once the remaining seconds reach zero or below, so an expired timer freezes
    /// and its panel stays hidden.
    /// </summary>
    void Update() {
        if (DateMaster.specialOfferSeconds[currentOffer - 1] > 0) {

            // The decrement writes straight into the DateMaster array, so the remaining time is
            // shared with any other code that reads that array, not held by this component.
            DateMaster.specialOfferSeconds[currentOffer - 1] -= Time.deltaTime;
            TimeSpan t = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds[currentOffer - 1]);
            string answer = string.Empty;
            // Durations of a day or more show whole days only. For example, 90061 seconds becomes
            // 1 day 1:01:01 and displays "1 Day", while 3725 seconds displays "01:02:05".
            if (t.Days > 0) {
                if (t.Days == 1)
                    answer = t.Days + " Day";
                else
                    answer = t.Days + " Days";
            }
            else {
                answer = string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds);
            }

            // Only the label for the current mode is updated, so the other mode's label keeps
            // whatever it last showed.
            if (GameDatas.instance.onlineContest)
                timerTextOnline.text = answer;
            else
                timerTextOffline.text = answer;

            // Fractional seconds are dropped by the format, so the panel hides as soon as less
            // than one second is left. A value pushed just below zero also formats as "00:00:00".
            if (answer == "00:00:00") {
                if(GameDatas.instance.onlineContest)
                    offerMultiplayer.SetActive(false);
                else
                    offerSinglePlayer.SetActive(false);
            }
        }
    }

    public static EndScreenOffer instance;

    /// <summary>
    /// The static instance points to whichever component ran Start last.
    /// </summary>
    void Start() {

        instance = this;
    }

 



    public GameObject offerSinglePlayer, offerMultiplayer;

    public Text offline_offer_price, offline_actual_price,online_offer_price,online_actual_price;

    /// <summary>
    /// Chooses the offer, caches its coin amount, skins the buttons and fills in the prices, then
    /// shows both panels.
    /// </summary>
    public void SelectOfferSequence() {

        // The date coroutine only starts here and is not waited on, so the rest of this method
        // runs in the same frame before it finishes.
        StartCoroutine( DateMaster.instance.InitializeDate());

        RALVENIXGameConstants.ShowLog("IAPCounter::::" + IAPCounter);
        // The counter wraps, so values above 3 or exactly 0 are reset to 1. For example, after
        // offer 3 the counter reaches 4, and the next call shows offer 1.
        if (IAPCounter > 3||IAPCounter==0)
            IAPCounter = 1;


        currentOffer = IAPCounter;
        // handleIAPPrize reads currentOffer, so it has to run after the assignment above to price
        // the offer being shown.
        RALVENIXGameConstants.Special_Pack = handleIAPPrize();
       
        if (PromoCaching.upsellLoaded)
        {
            // The cached image file is named after the offer number, for example
            // "upsellofferbuttonImg_2.upsell" for offer 2.
            string filePath = Application.persistentDataPath + "/upsellofferbuttonImg_" + currentOffer  + ".upsell";
            if (File.Exists (filePath)) {
                var bytes = File.ReadAllBytes (filePath);
                    Texture2D tex = new Texture2D (1, 1, TextureFormat.ARGB32, false);
                    tex.LoadImage (bytes);

                // Images 8 pixels wide or less are ignored, and both buttons keep their previous
                // texture.
                if (tex.width > 8) {
                        offerButtonOnline.texture = tex;
                        offerButtonOffline.texture = tex;
                    }
            }
            // The counter advances only when upsell data is loaded, so without it the same offer
            // repeats on every call.
            IAPCounter++;
        }


        // The "promoted_iap_cost" value is used as the offer price and the "promoted_iap_id" value
        // as the struck-through regular price. Both go through actualPrizeToDisplay before they
        // are shown.
        string offerPrice = ((JSONClass)PromotionsManager.UpsellSequence[currentOffer+""])["promoted_iap_cost"]._Value;
        string actualprice = ((JSONClass)PromotionsManager.UpsellSequence[currentOffer+""])["promoted_iap_id"]._Value;


     
        offline_offer_price.text = online_offer_price.text = GameDatas.instance.actualPrizeToDisplay(offerPrice);
        offline_actual_price.text = online_actual_price. text = GameDatas.instance.StrikeThrough(GameDatas.instance.actualPrizeToDisplay(actualprice));



        // Both panels are switched on whatever the mode, and Update later hides only the one for
        // the active mode.
        offerSinglePlayer.SetActive(true);
        offerMultiplayer.SetActive(true);
    }

    /// <summary>
    /// Maps the current entry's "promoted_iap_id" to a coin-pack constant, with two store ids for
    /// each pack. For example, "com.ralnovan.fdus.coinpack3" gives CoinPack_3. An unmatched id, or
    /// an exception while reading the entry, returns the existing Special_Pack unchanged.
    /// </summary>
    public int handleIAPPrize()
    {
        int Special = RALVENIXGameConstants.Special_Pack;

        try 
        { 
        switch(((JSONClass)PromotionsManager.UpsellSequence[currentOffer+""])["promoted_iap_id"]._Value)				            
        {                                                                                      
            case "com.ralnovan.itfs.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
            Special = RALVENIXGameConstants.CoinPack_1;
            break;

            case "com.ralnovan.itfs.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
            Special = RALVENIXGameConstants.CoinPack_2;
            break;

            case "com.ralnovan.itfs.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
            Special = RALVENIXGameConstants.CoinPack_3;
            break;

            case "com.ralnovan.itfs.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
            Special = RALVENIXGameConstants.CoinPack_4;
            break;

            case "com.ralnovan.itfs.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
            Special = RALVENIXGameConstants.CoinPack_5;
            break;

            case "com.ralnovan.itfs.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
            Special = RALVENIXGameConstants.CoinPack_6;
            break;

            case "com.ralnovan.itfs.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
            Special = RALVENIXGameConstants.CoinPack_7;
            break;

        }

        }
        catch 
        {
         
        }
        return Special;
    }

    /// <summary>
    /// Reads the same entry that SelectOfferSequence showed, so calling this before that method
    /// uses whatever currentOffer already holds.
    /// </summary>
    public void buyProduct() {

        currentOfferId = ((JSONClass)PromotionsManager.UpsellSequence[currentOffer+""])["promoted_iap_cost"]._Value;
        promotedIAPName = ((JSONClass)PromotionsManager.UpsellSequence[currentOffer+""])["promoted_iap_id"]._Value;
        // Copies the pack size chosen during SelectOfferSequence as the coin amount to grant for
        // this purchase.
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.Special_Pack;
       
        // When the network check fails, no analytics are logged and no purchase is started.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK")) {
            // Only the two "offers" ids log the "get" analytics. Any other id goes straight to the
            // purchase call.
            switch (currentOfferId) {
                case "com.ralnovan.fdus.offers":
                case "com.ralnovan.itfs.offers":
                    GAHelper.LogRichEvent("Get Special Offer");
                    PlayerPrefs.SetInt("IAP_clicked", 1);
                    // The item label is the current item plus its unlock coins when an in-game
                    // item is set, and "NONE" otherwise. The level is reported counting from 1, as
                    // the event count or contest id plus 1.
                    if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty) {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1); 
                    }
                    else
                    {
                        if (GameDatas.instance.onlineContest)
                            GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                        else
                            GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1); 
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "iap_name", promotedIAPName, false);
                    GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
                    GAHelper.LogFireBaseEvent("iap_get", "days_since_install",DateMaster.instance.returnDays().ToString(), false);

                    if (GameDatas.instance.onlineContest) {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
                        GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
                    } else {
                        GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
                        GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, false);
                    }

                    GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
                    GAHelper.LogFireBaseEvent("iap_get", "source", "sd_endscreen_sploffr", false);
                    // Of the "iap_get" parameter calls, only this last one passes true.
                    GAHelper.LogFireBaseEvent("iap_get", "position_no", currentOffer, true);
                    break;
            }

            UnityIAPManager.instance.BuyProductID(currentOfferId); // Call Billing Manager and performs Purchasing.

        }
    }


    /// <summary>
    /// Branches on currentOfferId rather than on purchasedItem. isValid only switches the
    /// "verified" value between 1 and 0, and the rest of the branch runs either way.
    /// </summary>
    public void UpdateInventory(string purchasedItem,bool isValid) {
        GAHelper.LogEvent("Buy In-App Purchase", "Tap");
        // Six offer-id pairs run the purchase analytics and ad removal. Any other id skips to the
        // coin-label refresh.
        switch (currentOfferId) {            
            case "com.ralnovan.fdus.offers":
            case "com.ralnovan.itfs.offers":
            case "com.ralnovan.fdus.offers2":
            case "com.ralnovan.itfs.offers2":
            case "com.ralnovan.fdus.offers3":
            case "com.ralnovan.itfs.offers3":
            case "com.ralnovan.fdus.offers4":
		    case "com.ralnovan.itfs.offers4":
            case "com.ralnovan.fdus.offers5":
            case "com.ralnovan.itfs.offers5":            
            case "com.ralnovan.fdus.offers6":
		    case "com.ralnovan.itfs.offers6":
                GAHelper.LogRichEvent("Buy IAP Value Pack");
                if (InGameScript.instance != null&&InGameScript.instance.currentItem!=string.Empty)
                {
                    
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin.ToString(), 1); 
                }
                else
                {
                    if (GameDatas.instance.onlineContest)
                        GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1);
                    else
                        GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1);
                }

                GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1);
                GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString(), 1);                            
                GAHelper.LogEvent("Buy IAP Value Pack", "Source", "sd_endscreen_sploffr", 1);


                // Reports Special_Pack as coins earned, the same value buyProduct copied into
                // IAP_COIN_TO_BE_ADDED.
                GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack, false);

                GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
                GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

                GAHelper.LogFireBaseEvent("iap_buy", "iap_name", promotedIAPName, false);
                GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
                GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
                if (isValid)
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);

                else
                    GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);

                if (GameDatas.instance.onlineContest) {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
                    GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
                } else {
                    GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
                    GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, false);
                }

                GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
                GAHelper.LogFireBaseEvent("iap_buy", "source", "store_special_offer", false);

               
                // The counter is incremented before it is logged, so the count sent already
                // includes this purchase.
                ++RALVENIXGameConstants.BUYCOUNTER;
                GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
                GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);


                MangeRemoveAds();
				
				break;
        }

        // Only the first screen found in the order InGameScript, ScoreHandlerScript, ProfilePage
        // gets its label updated. When none of them exists, the main menu and online-events labels
        // are each updated if present.
        if(InGameScript.instance != null) {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            // Only the in-game path also refreshes its lock panel, after the balance text is set.
            InGameScript.instance.handleLockPanel();
        } else if(ScoreHandlerScript.instance != null)
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        else if(ProfilePage.instance != null)
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        else {
            var v = RALVENIXGameConstants.coinBalance.ToString();
			
			if(MainMenuScript.instance != null) {
				MainMenuScript.instance.totalCoinMainMenu.text = v;
				MainMenuScript.instance.totalCoinsEvents.text = v;
			}
			if(OnlineEventsListsManager.instance != null) {
				OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
				OnlineEventsListsManager.instance.totalCoinsVoteWin.text = RALVENIXGameConstants.coinBalance.ToString();
			}			
        }
    }

    /// <summary>
    /// Mangers Remove ads.
    /// </summary>
    public void MangeRemoveAds() {
        RALVENIXGameConstants.remove_Ads = 1;
        RALVENIXGameConstants.GracePlay = 1000;
        // Each destroy call picks the phone or tablet ad unit id from DeviceSize.isPhone, so only
        // the unit matching this device is destroyed for each of the two banners.
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
    }

    /* End Frag Endscreen Offer FS */

    public static int IAPCounter = 0;
}
