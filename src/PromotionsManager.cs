/*
 * Runs the promotion pop-up scene. On start it parses two JSON tables, a built-in promotion
 * sequence and an upsell list held in a static string, then shows either the multi-offer upsell
 * panel or the next entry of the sequence. The sequence position, loop count and appearance count
 * live in persisted preferences, so showPromotion moves forward across sessions, and the buy
 * handlers read the entry just shown by indexing with the counter it already advanced. Update
 * counts down per-offer seconds held by DateMaster and hides slots whose time has run out. Buy
 * buttons set promotedIAPID and the coins to credit, log analytics and request a store purchase;
 * the matching Update*Inventory method runs on the purchase result to log it, apply ad removal and
 * refresh coin labels in whichever scene singletons exist.
 */
using Prime31;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class PromotionsManager : MonoBehaviour
{

    #region system_config

    [Header("System Config")]
    public static int FirebasePromotionLoopCounter = 3;
    public static int FirebaseImpressionCounter = 5;
    public static int FirebaseShowPromotion = 1;
    public static int FirebaseShowUpsellYOYO = 1;
    public static int FirebaseShowUpsellInStore = 1;
    /// <summary>
    /// Text parsed into UpsellSequence in Start; offers are read from it by the string keys "1",
    /// "2" and so on, with the fields promoted_iap, promoted_iap_id and promoted_iap_cost.
    /// </summary>
    public static string UpsellIAPData = string.Empty;
    /// <summary>
    /// Built-in sequence, a JSON object whose keys "1" to "7" showPromotion reads in order. IAP
    /// entries carry creative_url, promoted_iap and promoted_iap_id, the product id handed to the
    /// purchase call; the AlsoPlay entry carries creative_url and promotion_url, which
    /// openPromotedApp opens. Each promotion_type must equal IAP_PROMOTION or ALSOPLAY_PROMOTION
    /// exactly, or the switch in showPromotion matches no case.
    /// </summary>
    public static string PromotionSequenceData = "{\n" +
                                                 "\t\"1\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack6.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_buyall\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack6\"\n" +
                                                 "\t},\n" +
                                                 "\t\"2\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack5.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_superSale\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack5\"\n" +
                                                 "\t},\n" +
                                                 "\t\"3\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack4.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_hotDeal\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack4\"\n" +
                                                 "\t},\n" +
                                                 "\n" +
                                                 "\t\"4\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack3.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_steal\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack3\"\n" +
                                                 "\t},\n" +
                                                 "\t\"5\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack2.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_bargain\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack2\"\n" +
                                                 "\t},\n" +
                                                 "\t\"6\": {\n" +
                                                 "\t\t\"promotion_type\": \"IAP\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/iap_seq/iap_seq_coinpack1.png\",\n" +
                                                 "\t\t\"promoted_iap\": \"store_budget\",\n" +
                                                 "\t\t\"promoted_iap_id\": \"com.ralnovan.itfs.coinpack1\"\n" +
                                                 "\t},\n" +
                                                 "\t\"7\": {\n" +
                                                 "\t\t\"promotion_type\": \"AlsoPlay\",\n" +
                                                 "\t\t\"creative_url\": \"http://cdn.promo-assets.example/international_fashion_stylist/promotions/alsoplay_popup.png\",\n" +
                                                 "\t\t\"promotion_url\": \"https://play.google.com/store/apps/details?id=com.ralnovan.fashiondiva&referrer=utm_source%3Dalso%26utm_campaign%3Dfd_android_also\"\n" +

                                                 "\t}\n" +
                                                 "}";

    [Header("System Config End")]
    #endregion

    #region main_data
    [Header("Main Data")]
    public static JSONNode PromotionSequence;
    /// <summary>
    /// Parsed upsell offers. Its Count bounds the slot loops in Update and showUpsellPopup, and
    /// entry i uses array index i - 1, so more entries than the multipleOffer arrays have elements
    /// would run past their ends.
    /// </summary>
    public static JSONNode UpsellSequence;
    /// <summary>
    /// Set in Awake to the instance that awoke last, giving other scripts a static handle to this
    /// pop-up.
    /// </summary>
    public static PromotionsManager instance;

    [Header("PopUp References")]
    public GameObject iap_panel;
    public GameObject also_play_panel;
    public GameObject upsell_panel;
    public GameObject multipleUpsellOffers_panel;
    public Text UpsellTimeText;
    public Text IAPTimeText;

    [Header("IAP Panel References")]
    public Text IAPCOIN;
    public Text IAPPRIZE;
    public RawImage IAPRawImage;

    [Header("Also Play Panel References")]
    public RawImage AlsoPlayRawImage;

    [Header("Upsell Panel References")]
    public RawImage UpsellRawImage;
    /// <summary>
    /// Parallel arrays indexed by offer slot: upsell entry key i maps to index i - 1 in each of
    /// them, and in DateMaster.specialOfferSeconds.
    /// </summary>
    public RawImage[] multipleOfferImage;
    public GameObject[] multipleOffers;
    public Text[] multipleOfferTimeText;
    public Text[] actual_price;
    public Text[] offer_price;

    /// <summary>
    /// The first two values match promotion_type strings in PromotionSequenceData; LaterClicked
    /// also accepts UPSELL_PROMOTION and handles it the same way as IAP.
    /// </summary>
    [HideInInspector] public const string IAP_PROMOTION = "IAP";
    [HideInInspector] public const string ALSOPLAY_PROMOTION = "AlsoPlay";
    [HideInInspector] public const string UPSELL_PROMOTION = "UpSell";

    [Header("Other Property Declarations")]
    public static bool isEndScreen;
    /// <summary>
    /// Set before the scene loads to pick the upsell panel over the sequence; Start reads it and
    /// clears it.
    /// </summary>
    public static bool isUpsellPopup;
    /// <summary>
    /// The countdown in Update runs only while this is true; the close and buy paths set it false.
    /// </summary>
    public static bool TimerUpdated;
    /// <summary>
    /// Slot number parsed from the clicked offer's name in BuySpecialOffer and read again by
    /// UpdateSpecialOfferInventory after the purchase, so it must keep its value between those two
    /// calls.
    /// </summary>
    public int OfferClicked = 1;

    #endregion

    #region dynamic_data
    /// <summary>
    /// promoted_iap value of the entry being shown or bought, attached to the analytics events.
    /// </summary>
    public string currentIAPName;
    /// <summary>
    /// creative_url of the shown sequence entry; the close and buy handlers log only its last path
    /// segment, so a URL ending in /iap_seq_coinpack6.png logs iap_seq_coinpack6.png.
    /// </summary>
    public string imageURL;
    /// <summary>
    /// Shared input for handleIAPPromotion, SpecialOfferCoinAmount, FetchTargetCoinPackAmount and
    /// MangeRemoveAds, and the product id passed to BuyProductID; each caller sets it before
    /// calling them.
    /// </summary>
    public string promotedIAPID;
    /// <summary>
    /// Written by handleIAPPromotion only for coin pack ids; other ids leave the previous value in
    /// place.
    /// </summary>
    public int coinAmount;
    public int expireCount;
    /// <summary>
    /// Subtracted from the hidden-slot count in checkForAvailableOffer whenever it is above zero.
    /// </summary>
    public static int runningOffer = 3;
    /// <summary>
    /// Gates Update. It stays false until Start has parsed the JSON, and checkForAvailableOffer
    /// sets it false again once the expiry count reaches the slot count.
    /// </summary>
    public bool startTimeUpdate;
    public static System.DateTime[] offerEndTime = new System.DateTime[6];
    void Awake()
    {
        
        // UpsellSequence is not parsed until Start, so Update must stay idle until then; the flag
        // below keeps it idle.
        instance = this;
        startTimeUpdate = false;
    }
    void Start()
    {
        expireCount = 0;
        UpsellTimeText.text = string.Empty;
        IAPTimeText.text = string.Empty;
        // Both tables are parsed before either show method runs, because showUpsellPopup,
        // showPromotion and the Update countdown all index into them.
        PromotionSequence = JSON.Parse(PromotionSequenceData);

        UpsellSequence = JSON.Parse(UpsellIAPData);

        if (isUpsellPopup)
        {
            // The date coroutine runs on this object and can continue over later frames, while
            // showUpsellPopup fills the panel right away.
            StartCoroutine(DateMaster.instance.InitializeDate());
            // The flag is used up here, so the next load of the scene shows the sequence unless a
            // caller sets it again.
            isUpsellPopup = false;
            showUpsellPopup();
        }
        else
        {
            showPromotion();
        }
        // Turned on last, so the first Update only sees parsed data.
        startTimeUpdate = true;
    }

    void Update()
    {
        // Each frame, for each upsell slot, subtracts the frame time from that slot's remaining
        // seconds and shows what is left. A slot whose time has run out, or any slot while
        // TimerUpdated is false, is hidden and the expiry check runs again.
        if (startTimeUpdate)
        {
            // Any exception in the loop, such as an index past an array end, ends this frame's
            // pass without an error.
            try
            {
                for (int i = 1; i <= UpsellSequence.Count; i++)
                {
                    expireCount = 0;
                    // Slot key i reads index i - 1 in the seconds array and in the UI arrays.
                    if (TimerUpdated && DateMaster.specialOfferSeconds[i - 1] > 0)
                    {
                        DateMaster.specialOfferSeconds[i - 1] -= Time.deltaTime;

                        TimeSpan ts = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds[i - 1]);
                        string displayStr = string.Empty;
                        // Example: 90061 seconds is 1 day, 1 h, 1 min and 1 s and shows "1 Day";
                        // 3725 seconds has no whole day and shows "01:02:05". Once there is a
                        // whole day, hours, minutes and seconds are not shown.
                        if (ts.Days > 0)
                        {
                            if (ts.Days == 1)
                            {
                                displayStr = ts.Days + " Day";
                            }
                            else
                            {
                                displayStr = ts.Days + " Days";
                            }
                        }
                        else
                        {
                            displayStr = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                        }
                       
                        multipleOfferTimeText[i - 1].text = displayStr;
                        // Shows a slot again if it was hidden while its time is still running.
                        if (!multipleOffers[i - 1].activeSelf)
                        {
                            multipleOffers[i - 1].SetActive(true);
                        }
                    }
                    else
                    {
                        // Errors from hiding the slot or running the check are swallowed, so the
                        // remaining slots are still processed.
                        try
                        {
                            multipleOffers[i - 1].SetActive(false);
                            checkForAvailableOffer();
                        }
                        catch
                        {

                        }

                    }
                }

            }
            catch
            {

            }
        }
    }
    /* Checking for active offers available  */
    public void checkForAvailableOffer()
    {
        // Counts hidden offer slots, lowers the count by runningOffer, and stops the countdown
        // when the result reaches the slot count. Example: six slots, all hidden, with
        // runningOffer at 0 give 6, which is at least 6, so Update stops; with four hidden the
        // count is 4 and the countdown goes on.
        expireCount = 0;
        for (int i = 0; i < multipleOffers.Length; i++)
        {
            if (!multipleOffers[i].activeSelf)
            {
                expireCount++;
            }  
        }
        if (runningOffer > 0)
        {
            expireCount -= runningOffer;
        }
        if (expireCount >= multipleOffers.Length)
        {
            startTimeUpdate = false;
            // The scene unload and the store reshuffle happen only if isUpsellPopup is set at this
            // point.
            if (isUpsellPopup)
            {
                
                GameMethods.unloadAdditive("PromotionPopUp");
                // Shuffle runs only when both the store and its shuffler have live instances.
                if (Store.instance != null && StoreShuffle.instance != null)
                {
                    StoreShuffle.instance.Shuffle();
                }
            }
        }
        
    }
    #endregion

    #region UpsellPopUp

    public void showUpsellPopup()
    {
        // The panel turns on in any case, but slots are filled only once PromoCaching reports the
        // upsell images cached. Only entries whose image file exists are filled; a slot with no
        // file keeps its current state.
        multipleUpsellOffers_panel.SetActive(true);
        if (PromoCaching.upsellLoaded)
        {
            for (int i = 1; i <= UpsellSequence.Count; i++)
            {
                // The cached file name uses the entry key; entry 2 reads upsellStoreImg_2.upsell
                // from the persistent data folder.
                string path = Application.persistentDataPath + "/upsellStoreImg_" + i + ".upsell";
                if (File.Exists(path))
                {
                    byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/upsellStoreImg_" + i + ".upsell");
                    // 1×1 is only a starting size: LoadImage resizes the texture to the decoded
                    // image, and SetNativeSize then sizes the RawImage to match.
                    Texture2D promoImage = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                    promoImage.LoadImage(bytes);
                    multipleOfferImage[i - 1].texture = promoImage;
                    multipleOfferImage[i - 1].SetNativeSize();
                    // BuySpecialOffer parses this name: "offer_2" splits on '_' into slot number
                    // 2.
                    multipleOfferImage[i - 1].name = "offer_" + i;

                    multipleOffers[i - 1].SetActive(true);

                    // promoted_iap_id supplies the struck-through regular price and
                    // promoted_iap_cost the offer price; both pass through
                    // GameDatas.actualPrizeToDisplay.
                    string actual_iap_rupees = (string)UpsellSequence[i.ToString()]["promoted_iap_id"];
                    string offer_iap_rupees = (string)UpsellSequence[i.ToString()]["promoted_iap_cost"];

                    offer_price[i - 1].text = GameDatas.instance.actualPrizeToDisplay(offer_iap_rupees);
                    string strikethrough = GameDatas.instance.StrikeThrough(GameDatas.instance.actualPrizeToDisplay(actual_iap_rupees));
                    actual_price[i - 1].text = strikethrough;
                }
            }

            /* Firebase for upsell popup */
            GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, currentIAPName);
            // AppearanceCounter is a persisted preference, so this increment is a read followed by
            // a write and carries over to later sessions.
            AppearanceCounter++;
            GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.appearance_counter, AppearanceCounter);
            // discounted is logged as 1 here, while the sequence IAP path in showPromotion logs 0.
            GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.discounted, 1, true);
        }
    }

    #endregion

    #region iap_promotion
    /*This methods selects the IAP to promote from JSON
     it update IAPPrize and coin message */
    public string handleIAPPromotion()
    {
        // Maps promotedIAPID to its price tag in DynamicPrices, accepting each product under both
        // its itfs and its fdus id; an id outside the table returns an empty string. Coin packs
        // also set coinAmount: coinpack4 returns DynamicPrices[4] and sets coinAmount to
        // CoinPack_4, while unlockall returns DynamicPrices[0] and leaves coinAmount as it was.
        string _packPrizeTAG = string.Empty;
        switch (promotedIAPID)
        {
            case "com.ralnovan.itfs.unlockall":
            case "com.ralnovan.fdus.unlockall":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[0];
                    
                } break;

            case "com.ralnovan.itfs.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[1];
                    coinAmount = RALVENIXGameConstants.CoinPack_1;
                } break;

            case "com.ralnovan.itfs.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[2];
                    coinAmount = RALVENIXGameConstants.CoinPack_2;
                } break;

            case "com.ralnovan.itfs.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[3];
                    coinAmount = RALVENIXGameConstants.CoinPack_3;
                } break;

            case "com.ralnovan.itfs.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[4];
                    coinAmount = RALVENIXGameConstants.CoinPack_4;
                } break;

            case "com.ralnovan.itfs.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[5];
                    coinAmount = RALVENIXGameConstants.CoinPack_5;
                } break;

            case "com.ralnovan.itfs.removeads":
            case "com.ralnovan.fduds.removeads":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[6];
                } break;

            case "com.ralnovan.itfs.unlockmode":
            case "com.ralnovan.fdus.unlockmode":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[7];
                } break;
            // coinpack6 and coinpack7 use indices 8 and 9, after removeads at 6 and unlockmode at
            // 7, so from pack 6 on the price index no longer equals the pack number.
            case "com.ralnovan.itfs.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[8];
                    coinAmount = RALVENIXGameConstants.CoinPack_6;
                } break;
            case "com.ralnovan.itfs.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[9];
                    coinAmount = RALVENIXGameConstants.CoinPack_7;
                } break;

            // The offers ids take indices 10 to 15; BuyUpsellOffer reads index 10 directly.
            case "com.ralnovan.itfs.offers":
            case "com.ralnovan.fdus.offers":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[10];
                } break;
            case "com.ralnovan.itfs.offers2":
            case "com.ralnovan.fdus.offers2":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[11];
                } break;
            case "com.ralnovan.itfs.offers3":
            case "com.ralnovan.fdus.offers3":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[12];
                } break;
            case "com.ralnovan.itfs.offers4":
            case "com.ralnovan.fdus.offers4":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[13];
                } break;
            case "com.ralnovan.itfs.offers5":
            case "com.ralnovan.fdus.offers5":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[14];
                } break;
            case "com.ralnovan.itfs.offers6":
            case "com.ralnovan.fdus.offers6":
                {
                    _packPrizeTAG = RALVENIXGameConstants.DynamicPrices[15];
                } break;
        }
        return _packPrizeTAG;
    }

    public int SpecialOfferCoinAmount()
    {
        // Same coin pack mapping as handleIAPPromotion, but coinAmount is not touched. Any other
        // id, including the offers ids, falls back to Special_Pack rather than 0.
        int amount = RALVENIXGameConstants.Special_Pack;
        switch (promotedIAPID)
        {
            case "com.ralnovan.itfs.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                {
                    amount = RALVENIXGameConstants.CoinPack_1;

                } break;

            case "com.ralnovan.itfs.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                {
                    amount = RALVENIXGameConstants.CoinPack_2;
                } break;

            case "com.ralnovan.itfs.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                {
                    amount = RALVENIXGameConstants.CoinPack_3;
                } break;

            case "com.ralnovan.itfs.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                {
                    amount = RALVENIXGameConstants.CoinPack_4;
                } break;

            case "com.ralnovan.itfs.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                {
                    amount = RALVENIXGameConstants.CoinPack_5;
                } break;
            case "com.ralnovan.itfs.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                {
                    amount = RALVENIXGameConstants.CoinPack_6;
                } break;
            case "com.ralnovan.itfs.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                {
                    amount = RALVENIXGameConstants.CoinPack_7;
                } break;

        }
        return amount;
    }

    #endregion


    #region GPromotions

    /* Function to handle different methods in the promotion sequence list */
    public void showPromotion()
    {
        // Reads the entry after the persisted PromotionCounter: with the counter at 0 it reads key
        // "1", and after the switch the counter becomes 1. The buy and open handlers later read
        // key PromotionCounter, which is therefore the entry shown here.
        string promoted_type = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promotion_type"];
        // Example: with the limit at 3 and PromotionLoopCounter at 3, the else branch unloads the
        // pop-up scene instead; with the limit at 0 a promotion is always shown.
        if (FirebasePromotionLoopCounter == 0 || PromotionLoopCounter < FirebasePromotionLoopCounter)
        {
            /* Firebase for upsell popup */
            AppearanceCounter++;
            GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.shown);
            GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);
            // A promotion_type matching neither constant turns on no panel but still advances the
            // counter.
            switch (promoted_type)
            {
                case IAP_PROMOTION:
                    // The panel turns on before the cache check, so it can appear without its
                    // image and price until PromoCaching.promoLoaded is true.
                    iap_panel.SetActive(true);
                    if (PromoCaching.promoLoaded)
                    {
                        currentIAPName = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap"];
                        promotedIAPID = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["promoted_iap_id"];
                        // promotedIAPID must be set before this call, which reads it and updates
                        // the coinAmount shown on the next line.
                        IAPPRIZE.text = handleIAPPromotion();
                        IAPCOIN.text = coinAmount.ToString();

                        /* Firebase for upsell popup */
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", IAP_PROMOTION, currentIAPName);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.appearance_counter, AppearanceCounter);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.discounted, 0);
                        imageURL = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];
                        // Only the last path segment of the creative URL is logged.
                        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.image_link, _url[(_url.Length) - 1], true);

                        // Cached image files are numbered by sequence key; key 3 reads
                        // promoImg_3.promo.
                        string path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
                        if (File.Exists(path))
                        {
                            byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
                            Texture2D promoImage = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                            promoImage.LoadImage(bytes);
                            IAPRawImage.texture = promoImage;
                            IAPRawImage.SetNativeSize();
                        }
                    }
                    break;
                case ALSOPLAY_PROMOTION:
                    also_play_panel.SetActive(true);
                    if (PromoCaching.promoLoaded)
                    {
                        // The AlsoPlay branch logs no product name, only the appearance count and
                        // the image file name.
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.appearance_counter, AppearanceCounter);
                        imageURL = string.Empty;
                        imageURL = (string)PromotionSequence[(PromotionCounter + 1).ToString()]["creative_url"];

                        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
                        GAHelper.LogFireBaseEvent("upsell_popup_shown", GAHelper.FireBase_EV.also_play, _url[(_url.Length) - 1], true);

                        string path = string.Empty;

                        path = Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo";
                        if (File.Exists(path))
                        {
                            byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/promoImg_" + (PromotionCounter + 1) + ".promo");
                            Texture2D promoImage = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                            promoImage.LoadImage(bytes);
                            AlsoPlayRawImage.texture = promoImage;
                            AlsoPlayRawImage.SetNativeSize();
                        }
                    }
                    break;
            }
            // Advances even when the cache was not loaded, so the next call moves on to the
            // following key.
            PromotionCounter++;
        }
        else
        {
            // Once the loop limit is reached, the pop-up scene unloads itself and the
            // floating-button flag is cleared.
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
        }
    }
    #endregion

    #region promotion_game_flow
    /* PromotionCounter - Gives the current running index so that the images can be taken care */
    public static int PromotionCounter
    {
        // Stored through P31Prefs, so the value survives restarts; every get and set goes to
        // storage.
        get { return Prime31.P31Prefs.getInt("PromotionCounter"); }
        set { Prime31.P31Prefs.setInt("PromotionCounter", value); }
    }

    /* ImpressionCounter - count to check for how many card 
     * must be played before a promotion pops up */
    public static int IngameImpressionCounter
    {
        get { return Prime31.P31Prefs.getInt("IngameImpressionCounter"); }
        set { Prime31.P31Prefs.setInt("IngameImpressionCounter", value); }
    }

    /* appearance counter - count to indicate how many times user has found the popup appearing*/
    public static int AppearanceCounter
    {
        // Incremented each time showPromotion passes its loop check and each time showUpsellPopup
        // fills the panel, and attached to the shown, close and buy events.
        get { return Prime31.P31Prefs.getInt("AppearanceCounter"); }
        set { Prime31.P31Prefs.setInt("AppearanceCounter", value); }
    }

    /* PromotionLoopCounter - Specifies how manny times the promotion must be looped 
     * before showing any promotion and stopping at the game */
    public static int PromotionLoopCounter
    {
        // Compared in showPromotion against FirebasePromotionLoopCounter; this class reads it but
        // never changes it.
        get { return Prime31.P31Prefs.getInt("PromotionLoopCounter"); }
        set { Prime31.P31Prefs.setInt("PromotionLoopCounter", value); }
    }

    #endregion

    #region new_updates

    public static bool showUpsellPopUp
    {
        // A persisted boolean under its own key, separate from the static isUpsellPopup field that
        // Start reads.
        get { return Prime31.P31Prefs.getBool("showUpsellPopUp"); }
        set { Prime31.P31Prefs.setBool("showUpsellPopUp", value); }
    }
    #endregion

    #region end_screen

    public void LaterClicked(string promotionType)
    {
        // Close handler: logs the dismissal and its source, floating button or automatic, then the
        // details for the promotion type, then unloads the pop-up scene and clears the floating
        // and timer flags.
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.later);
        if (RALVENIXGameConstants.isFloating)
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.float_button);
        else
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);

        // The last element of the split is the file name, or the whole string if it contains no
        // slash.
        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        switch (promotionType)
        {
            case UPSELL_PROMOTION:
            case IAP_PROMOTION:
                GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, IAP_PROMOTION, currentIAPName);
                GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.image_link, _url[(_url.Length) - 1]);
                GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);
                break;
            case ALSOPLAY_PROMOTION:
                GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.also_play, _url[(_url.Length) - 1]);
                GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);
                break;
        }

        GameMethods.unloadAdditive("PromotionPopUp");
        RALVENIXGameConstants.isFloating = false;
        TimerUpdated = false;
    }

    public void BuySpecialOffer(GameObject offerClicked)
    {
        // Expects a name of the form offer_<n>, as set in showUpsellPopup; "offer_4" gives
        // OfferClicked 4. A name with no underscore makes offerName[1] out of range, and a
        // non-numeric part makes int.Parse throw.
        string[] offerName = offerClicked.name.Split(new char[] { '_' });
        OfferClicked = int.Parse(offerName[1]);
        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
        // promotedIAPID holds the product id at this point because SpecialOfferCoinAmount switches
        // on it; an id outside the coin packs yields Special_Pack.
        int amount = SpecialOfferCoinAmount();
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = amount;
        string iapName = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
        currentIAPName = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap"];
        // promotedIAPID is then replaced by promoted_iap_cost, so handleIAPPromotion's price tag
        // and the BuyProductID call below use that value, while the coin amount above came from
        // promoted_iap_id.
        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_cost"];
        string packPrize = handleIAPPromotion();

        #region game_analytics

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.buy);
        if (RALVENIXGameConstants.isFloating)
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.float_button);
        else
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, IAP_PROMOTION, currentIAPName);
        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.image_link, _url[(_url.Length) - 1]);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);

        // iap_get events record the attempt before any network check; the iap_buy events in the
        // Update*Inventory methods record the result.
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_name, iapName);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.session, RALVENIXGameConstants.sessionCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.days_since_install, DateMaster.instance.returnDays().ToString());
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_events);
            // EventCount is a string parsed here, so a non-numeric value throws before the
            // purchase request is reached.
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_diary);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_price, packPrize);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.gameplays, RALVENIXGameConstants.GamePlayCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.upsell_popup, true);

        #endregion

        // This path leaves the pop-up scene loaded and TimerUpdated unchanged, so the other offers
        // keep counting down after a buy tap.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            RALVENIXGameConstants.isFloating = false;
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }

        // Coin labels are refreshed with the current balance; this method adds no coins itself and
        // only sets IAP_COIN_TO_BE_ADDED.
        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        if (Store.instance != null)
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
    }

    /* Add any token acquire works here after the IAP transaction IS SUCCESSFUL */
    public void UpdateSpecialOfferInventory(string purchasedItem, bool isValid)
    {
        // Post-purchase handler for an upsell slot. The price tag is taken first, while
        // promotedIAPID still holds what BuySpecialOffer left in it, and only then is
        // promotedIAPID reset to the slot's promoted_iap_id for the coin amount and for
        // MangeRemoveAds.
        string _packPrizeTAG = handleIAPPromotion();
        promotedIAPID = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];
        int amount = SpecialOfferCoinAmount();
        string iapName = (string)UpsellSequence[OfferClicked.ToString()]["promoted_iap_id"];

        #region game_analytics
        GAHelper.LogRichEvent("Get Special Offer");
        #endregion
        // A verified purchase turns ads off and sets GracePlay to 1000 for every product;
        // MangeRemoveAds then sets remove_Ads again and destroys the banners.
        if (isValid)
        {
            RALVENIXGameConstants.remove_Ads = 1;
            RALVENIXGameConstants.GracePlay = 1000;
            MangeRemoveAds();
        }
        /* Firebase Event for Valid/Invalid installs revenue */
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.total_coins_earned, GAHelper.FireBase_EV.iap_packs, amount);
        GAHelper.UserProperty(GAHelper.FireBase_EV.total_coins_earned, amount);
        GAHelper.UserProperty(GAHelper.FireBase_EV.total_coins_balance, RALVENIXGameConstants.coinBalance);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_name, iapName);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.session, RALVENIXGameConstants.sessionCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.days_since_install, DateMaster.instance.returnDays().ToString());
        if (isValid)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.verified, 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.verified, 0);
        }

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_events);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.level, (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_diary);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.level, (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_price, _packPrizeTAG);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.gameplays, RALVENIXGameConstants.GamePlayCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.upsell_popup);
        // BUYCOUNTER is increased here and in UpdatePromotionInventory on every reported result,
        // verified or not.
        RALVENIXGameConstants.BUYCOUNTER++;
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_count, RALVENIXGameConstants.BUYCOUNTER, true);
        GAHelper.UserProperty(GAHelper.FireBase_EV.bought_iap, RALVENIXGameConstants.BUYCOUNTER);

        // Only the first existing screen among in-game, score and profile gets its label updated;
        // the main menu and events labels are updated here only when none of those exist.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        else if (ProfilePage.instance != null)
        {
            ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();            
        }
        else
        {
            if (MainMenuScript.instance != null)
            {

                MainMenuScript.instance.totalCoinsEvents.text  = MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
            }

            if (OnlineEventsListsManager.instance != null)
            {
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text = OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
            }

        }
        // Main menu and store labels are refreshed again whichever branch ran above.
        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
        if (Store.instance != null)
            Store.instance.coinText.text = RALVENIXGameConstants.coinBalance.ToString();
    }
    public void BuyUpsellOffer()
    {
        // Buy handler for the single-offer upsell. It always uses entry "1" of UpsellSequence,
        // credits Special_Pack coins, and logs DynamicPrices[10] as the price, the same index
        // handleIAPPromotion gives the offers ids.
        promotedIAPID = (string) UpsellSequence["1"]["promoted_iap_id"];
        int amount = RALVENIXGameConstants.Special_Pack; 
        string iapName = (string) UpsellSequence["1"]["promoted_iap"];
        string packPrize = RALVENIXGameConstants.DynamicPrices[10];

        #region game_analytics

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.buy);
        if (RALVENIXGameConstants.isFloating)
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.float_button);
        else
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);


        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, IAP_PROMOTION, currentIAPName);
        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.image_link, _url[(_url.Length) - 1]);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_name, iapName);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.session, RALVENIXGameConstants.sessionCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.days_since_install, 
            DateMaster.instance.returnDays().ToString());
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_events);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_diary);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_price, packPrize);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.gameplays, RALVENIXGameConstants.GamePlayCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.upsell_popup, true);

        #endregion

        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            // The pop-up closes and the purchase starts only when online.
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
            RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = amount;
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }
        
        if (MainMenuScript.instance != null)
        {
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
            // Hides the main menu's upsell entry point whether or not the purchase was started.
            MainMenuScript.instance.IAPUpsellYOYO.SetActive(false);
        }
    }

    int FetchTargetCoinPackAmount()
    {
        // Coin amount for the current promotedIAPID, with the same mapping as
        // SpecialOfferCoinAmount, except that ids outside coinpack1 to coinpack7 give 0, so a
        // non-coin promotion credits nothing.
        int _targetAmount = 0;

        switch (promotedIAPID)
        {
            case "com.ralnovan.itfs.coinpack1":
            case "com.ralnovan.fdus.coinpack1":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_1;

                } break;

            case "com.ralnovan.itfs.coinpack2":
            case "com.ralnovan.fdus.coinpack2":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_2;

                } break;

            case "com.ralnovan.itfs.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_3;

                } break;

            case "com.ralnovan.itfs.coinpack4":
            case "com.ralnovan.fdus.coinpack4":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_4;
                } break;
            case "com.ralnovan.itfs.coinpack5":
            case "com.ralnovan.fdus.coinpack5":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_5;
                } break;

            case "com.ralnovan.itfs.coinpack6":
            case "com.ralnovan.fdus.coinpack6":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_6;
                } break;

            case "com.ralnovan.itfs.coinpack7":
            case "com.ralnovan.fdus.coinpack7":
                {
                    _targetAmount = RALVENIXGameConstants.CoinPack_7;

                }
                break;

        }
        return _targetAmount;
    }

    public void BuyPromotionOffer()
    {
        // Reads entry PromotionCounter, which showPromotion already advanced past the shown entry,
        // so this is the entry on screen; promotedIAPID still holds that entry's id from
        // showPromotion.
        string iapName = (string)PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];
        string _packPrizeTAG = handleIAPPromotion();
        int _targetAmount = FetchTargetCoinPackAmount();
        // Set before the network check, so the value stays set even when no purchase is requested.
        RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = _targetAmount;

        #region game_analytics

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.buy);
        if (RALVENIXGameConstants.isFloating)
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.float_button);
        else
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, IAP_PROMOTION, currentIAPName);
        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.image_link, _url[(_url.Length) - 1]);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);

        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_name, iapName);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.session, RALVENIXGameConstants.sessionCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.days_since_install, DateMaster.instance.returnDays().ToString());
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_events);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_diary);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.level, (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.iap_price, _packPrizeTAG.ToString());
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.gameplays, RALVENIXGameConstants.GamePlayCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_get, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.upsell_popup, true);
        #endregion              

        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
            // The purchase is requested with the id that showPromotion set.
            UnityIAPManager.instance.BuyProductID(promotedIAPID);
        }

        if (MainMenuScript.instance != null)
            MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
    }
    /* Add any token acquire works here after the IAP transaction IS SUCCESSFUL */
    public void UpdatePromotionInventory(string purchasedItem, bool isValid)
    {

        // Post-purchase handler for a sequence promotion; it relies on PromotionCounter and
        // promotedIAPID still describing the shown entry.
        string iapName = (string)PromotionSequence[PromotionCounter.ToString()]["promoted_iap"];
        string _packPrizeTAG = handleIAPPromotion();
        int _targetAmount = FetchTargetCoinPackAmount();

        #region game_analytics

        GAHelper.LogEvent("Buy In-App Purchase", "Tap");
        GAHelper.LogRichEvent("Get IAP Budget");
        #endregion

        if (isValid)
        {
            // Verified purchases go through MangeRemoveAds, which sets GracePlay only for the
            // coinpack3 to coinpack7 ids.
            MangeRemoveAds();
        }
        /* Firebase Event for Valid/Invalid installs revenue */
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.total_coins_earned, GAHelper.FireBase_EV.iap_packs, _targetAmount);
        GAHelper.UserProperty(GAHelper.FireBase_EV.total_coins_earned, _targetAmount);
        GAHelper.UserProperty(GAHelper.FireBase_EV.total_coins_balance, RALVENIXGameConstants.coinBalance);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_name, iapName);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.session, RALVENIXGameConstants.sessionCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.days_since_install, DateMaster.instance.returnDays().ToString());

        if (isValid)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.verified, 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.verified, 0);
        }

        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_events);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.level, (int.Parse(GameDatas.instance.EventCount) + 1));
        }
        else
        {
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.chapter_name, GAHelper.FireBase_EV.style_diary);
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.level, (GameDatas.instance.contestId + 1));
        }
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_price, _packPrizeTAG.ToString());
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.gameplays, RALVENIXGameConstants.GamePlayCount);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.upsell_popup);
        RALVENIXGameConstants.BUYCOUNTER++;
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.iap_buy, GAHelper.FireBase_EV.iap_count, RALVENIXGameConstants.BUYCOUNTER, true);
        GAHelper.UserProperty(GAHelper.FireBase_EV.bought_iap, RALVENIXGameConstants.BUYCOUNTER);

        // This method has no profile page branch and does not refresh the store label, unlike
        // UpdateSpecialOfferInventory.
        if (InGameScript.instance != null)
        {
            InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
            InGameScript.instance.handleLockPanel();
        }
        else if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }

        else
        {
            if (MainMenuScript.instance != null)
            {
                MainMenuScript.instance.totalCoinsEvents.text = MainMenuScript.instance.totalCoinMainMenu.text = RALVENIXGameConstants.coinBalance.ToString();
            }

            if (OnlineEventsListsManager.instance != null)
            {
                OnlineEventsListsManager.instance.totalCoinsVoteWin.text = OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
            }

        }
    }
    public void openPromotedApp()
    {
        // The AlsoPlay entry is read by PromotionCounter after showPromotion advanced it: the
        // entry at key "7" is shown while the counter is 6 and read here with the counter at 7.
        string redirect_url = (string)PromotionSequence[PromotionCounter.ToString()]["promotion_url"];

        #region game_analytics
        // Logged as an install action before the reachability check, so it is recorded even when
        // offline.
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.action, GAHelper.FireBase_EV.install);
        if (RALVENIXGameConstants.isFloating)
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.float_button);
        else
            GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.source, GAHelper.FireBase_EV.auto);

        var _url = imageURL.Split(new string[] { "/" }, StringSplitOptions.None);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.also_play, _url[(_url.Length) - 1]);
        GAHelper.LogFireBaseEvent(GAHelper.FireBase_EV.upsell_popup, GAHelper.FireBase_EV.appearance_counter, AppearanceCounter, true);
        #endregion

        // Reachability is checked directly. When offline, NetworkAvailable is called only with the
        // retry message, and the pop-up stays open with its flags unchanged.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameMethods.unloadAdditive("PromotionPopUp");
            RALVENIXGameConstants.isFloating = false;
            TimerUpdated = false;
            Application.OpenURL(redirect_url);
        }
        else
        {
            EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
        }
    }

    public void MangeRemoveAds()
    {
        // Turns ads off for any product, sets GracePlay to 1000 only for the coinpack3 to
        // coinpack7 ids, then destroys the banner and exit ad units for the current device class.
        RALVENIXGameConstants.remove_Ads = 1;
        switch (promotedIAPID)
        {
            case "com.ralnovan.itfs.coinpack3":
            case "com.ralnovan.fdus.coinpack3":
            case "com.ralnovan.fdus.coinpack4":
            case "com.ralnovan.itfs.coinpack4":
            case "com.ralnovan.fdus.coinpack5":
            case "com.ralnovan.itfs.coinpack5":
            case "com.ralnovan.fdus.coinpack6":
            case "com.ralnovan.itfs.coinpack6":
            case "com.ralnovan.fdus.coinpack7":
            case "com.ralnovan.itfs.coinpack7":
                {
                    RALVENIXGameConstants.GracePlay = 1000;
                } break;

        }
        RALVENIXGameConstants.ShowLog("Special Offer Banner Removed XyxXyXyxyXyXyXyXyXyXyXyXyXyxyXyxyXyXyxyX ::::::::::::::::::::::::::::: 2312425 :::::::::::::::  " + RALVENIXGameConstants.removeAds);
        // DeviceSize.isPhone picks between the phone and tablet ad unit ids; the two calls destroy
        // the banner unit and the exit ad unit.
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
        MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
    }

    #endregion

}
