/*
 * Drives one coin-pack purchase button. initCoinPack logs which screen showed the popup, picks the
 * pack from the GameObject's name and fills the amount and price texts; for the handler with
 * instanceID 1 it may replace the pack with a cached upsell offer image (productid 10). buyProduct
 * resolves a store product ID from productid or the upsell sequence, stages the coin amount in
 * RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED, logs an iap_get group and calls
 * UnityIAPManager.instance.BuyProductID. UpdateInventory logs a purchase result for a product ID
 * and refreshes the coin balance on every open screen. The static instance and currentOffer are
 * shared by all handlers, and initCoinPack must run before buyProduct so productid, the texts and
 * FireBaseSource are set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using PromotionMaster;

/// <summary>
/// Several handlers can exist at once, one per store button; they differ by GameObject name and
/// instanceID but share the static fields below, so one handler's Start or buyProduct changes what
/// the others see.
/// </summary>
public class CoinPackHandler : MonoBehaviour {
	
	/// <summary>
	/// Coin amount of the pack, with thousands commas added at fixed positions by initCoinPack;
	/// emptied when the handler switches to the upsell offer.
	/// </summary>
	public Text coinPack;
	/// <summary>
	/// Price string from RALVENIXGameConstants.DynamicPrices at the same index as productid;
	/// buyProduct and UpdateInventory log this text as iap_price for non-offer purchases.
	/// </summary>
	public Text LocalizedCoinPackPrize;
	/// <summary>
	/// Used only in offer mode: display price built from the promoted_iap_cost field of the current
	/// upsell step.
	/// </summary>
	public Text offer_price;
	/// <summary>
	/// Used only in offer mode: struck-through display price built from the promoted_iap_id field
	/// of the current upsell step.
	/// </summary>
	public Text actual_price;
	/// <summary>
	/// Stays hidden unless an upsell image wider than 8 pixels is loaded from the persistent data
	/// folder.
	/// </summary>
	public RawImage ingameOfferRawImage;
	/// <summary>
	/// Index into RALVENIXGameConstants.purchaseIDs and DynamicPrices. The named store buttons set
	/// 1 to 5, 8 or 9; the value 10 marks the upsell offer, and buyProduct branches on exactly that
	/// value.
	/// </summary>
	public int productid;
	/// <summary>
	/// Only a handler whose instanceID is 1 checks for the upsell offer and can switch to it; every
	/// other handler always keeps its ordinary pack.
	/// </summary>
	public int instanceID;
	
	/// <summary>
	/// Display price of the offer returned by GetPurchaseCost; written only when buyProduct runs
	/// with productid 10 and logged as iap_price in that case.
	/// </summary>
	public string currentOfferCost;
	/// <summary>
	/// Product ID handed to BuyProductID; buyProduct also switches on it to choose which analytics
	/// to send.
	/// </summary>
	public string currentOfferId;
	
	/// <summary>
	/// Last handler that ran Start or buyProduct. Because it is static, with several buttons it
	/// refers to whichever did so most recently, not to a particular one.
	/// </summary>
	public static CoinPackHandler instance;
	
	/// <summary>
	/// Shared upsell step: the string key into PromotionsManager.UpsellSequence and the number in
	/// the cached image file name. Starts at 1 and is overwritten by every Start.
	/// </summary>
	public static int currentOffer = 1;
	
	public static int offerSearchCount;
	
	/// <summary>
	/// Coin icon next to the amount, hidden when the button shows the offer image instead.
	/// </summary>
	public GameObject coinImage;
	
	/// <summary>
	/// Source label sent with the iap_get and iap_buy groups. It keeps this default only until
	/// initCoinPack replaces it with a screen-specific value.
	/// </summary>
	public string FireBaseSource = "ooc_ingame";

	// Use this for initialization
	void Start () {
		// Each Start overwrites both shared statics, so the handler that starts last owns instance
		// and sets currentOffer for all.
		instance = this;
		currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;
	}
	
	/// <summary>
	/// Must run before buyProduct, since it sets productid, the pack texts and FireBaseSource that
	/// the purchase path reads. Steps run in a fixed order: log where the popup appeared, fill the
	/// ordinary pack, then for instanceID 1 optionally replace it with the upsell offer, so the
	/// offer always wins when its conditions hold.
	/// </summary>
	public void initCoinPack()
	{
		
		// The source comes from the first screen singleton that is not null, checked in the order
		// ProfilePage, CompareScreen, ScoreHandlerScript, with the asset tray as the fallback;
		// exactly one branch logs.
		if(ProfilePage.instance != null)
		{
			// Event mode reports the level as EventCount parsed to an integer plus one, diary mode
			// as contestId plus one; for example EventCount "4" gives level 5. int.Parse throws a
			// FormatException when EventCount is not numeric, which would stop the whole method.
			if(GameDatas.instance.onlineContest)
			{
				// Within each ooc_ingame_popup_shown group the chapter_name and level calls pass
				// false and only the closing source call passes true.
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId+1, false);
			}
			
			GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "profile_screen", true);
			// Kept on this handler so later iap_get and iap_buy logs from the same button report
			// the same screen.
			FireBaseSource = "ooc_profile_screen";
		}
		else if(CompareScreen.instance != null)
		{
			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId+1, false);
			}
			
			GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "comp_screen", true);
			FireBaseSource = "ooc_comp_screen";
		}
		else if(ScoreHandlerScript.instance != null)
		{
			// This branch reports style_diary and contestId even when onlineContest is set, unlike
			// the other three branches.
			GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId+1, false);
			GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "design_by_other", true);
			FireBaseSource = "ooc_design_by_other";
		}
		else
		{
			// Asset-tray fallback: the label depends on the mode, asset_tray_se for events and
			// asset_tray_sd for the diary, and is stored without the ooc_ prefix the other
			// branches use.
			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_events", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "asset_tray_se", true);
				FireBaseSource = "asset_tray_se";
			}
			else
			{
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "chapter_name", "style_diary", false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "level", GameDatas.instance.contestId+1, false);
				GAHelper.LogFireBaseEvent("ooc_ingame_popup_shown", "source", "asset_tray_sd", true);
				FireBaseSource = "asset_tray_sd";
			}
		}
		
		
		RALVENIXGameConstants.ShowLog("FireBaseSource::::::::"+FireBaseSource);
		
		// The button's GameObject name selects the pack. A name not listed here leaves productid
		// and both texts exactly as they were before the call.
		switch (this.gameObject.name) {
			case "store_buyall":
				// productid 8 pairs with CoinPack_6 for the shown amount; the product later bought
				// is purchaseIDs[8], not the CoinPack number.
				productid = 8;
				// Commas go in at fixed indexes, so each case assumes a digit count: a seven-digit
				// amount 1234567 becomes 1,234567 and then 1,234,567. String.Insert throws
				// ArgumentOutOfRangeException if the index lies past the end of the string.
				coinPack.text = RALVENIXGameConstants.CoinPack_6+"";
				coinPack.text = coinPack.text.Insert(1,",");
				coinPack.text = coinPack.text.Insert(5,",");
				// DynamicPrices uses the same index as productid, keeping the shown price paired
				// with the product that buyProduct will look up.
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[8]+"";
				
				break;
			case "store_valuepack":
				// productid 9 pairs with CoinPack_7 for the amount shown.
				productid = 9;
				// One comma after three digits fits a six-digit amount: 123456 becomes 123,456; a
				// different digit count puts the comma in the wrong place.
				coinPack.text = RALVENIXGameConstants.CoinPack_7+"";
				coinPack.text = coinPack.text.Insert(3,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[9]+"";
				break;
			case "store_supersale":
				productid = 5;
				coinPack.text = RALVENIXGameConstants.CoinPack_5+"";
				coinPack.text = coinPack.text.Insert(3,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[5]+"";
				break;
			case "store_hotdeal":
				productid = 4;
				coinPack.text = RALVENIXGameConstants.CoinPack_4+"";
				coinPack.text = coinPack.text.Insert(3,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[4]+"";
				break;
			case "store_steal":
				productid = 3;
				coinPack.text = RALVENIXGameConstants.CoinPack_3+"";
				// One comma after two digits fits a five-digit amount: 12345 becomes 12,345.
				coinPack.text = coinPack.text.Insert(2,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[3]+"";
				break;
			case "store_bargain":
				productid = 2;
				coinPack.text = RALVENIXGameConstants.CoinPack_2+"";
				coinPack.text = coinPack.text.Insert(2,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[2]+"";
				break;
			case "store_budget":
				productid = 1;
				coinPack.text = RALVENIXGameConstants.CoinPack_1+"";
				// One comma after one digit fits a four-digit amount: 1234 becomes 1,234.
				coinPack.text = coinPack.text.Insert(1,",");
				LocalizedCoinPackPrize.text = RALVENIXGameConstants.DynamicPrices[1]+"";
				break;
		}
		
		// Only the handler with instanceID 1 can become the offer button; all others stop here
		// with the pack set above.
		if(instanceID==1)
		{
		
			// Nothing in the offer branch runs unless EventButtonUtility.NetworkAvailable returns
			// true; otherwise the ordinary pack stays.
			if(EventButtonUtility.NetworkAvailable(false,"Please connect to the network and try again.","OK"))
			{
				
					// All three must hold: FirebaseShowUpsellInStore equals 1, runningOffer is
					// above zero and PromoCaching.upsellLoaded is true.
					if(PromotionsManager.FirebaseShowUpsellInStore==1 && PromotionsManager.runningOffer>0 && PromoCaching.upsellLoaded)
					{
						// The file name uses the shared currentOffer; for step 3 it reads
						// upsellIngameofferbuttonImg_3.upsell in Application.persistentDataPath. A
						// missing file leaves the ordinary pack in place.
						string path = Application.persistentDataPath+"/upsellIngameofferbuttonImg_"+currentOffer+".upsell";
						if(File.Exists(path))
						{
							byte[] data = File.ReadAllBytes(Application.persistentDataPath+"/upsellIngameofferbuttonImg_"+currentOffer+".upsell");
			        		// Starts as a 1x1 RGBA32 texture without mipmaps; LoadImage resizes it
			        		// to the decoded image's dimensions.
			        		Texture2D img =  new Texture2D(1, 1, TextureFormat.RGBA32, false);
			        		img.LoadImage(data);
			        		
			        		// The width test rejects the starting 1x1 size and any other result 8
			        		// pixels wide or less, so only a larger decoded image switches the
			        		// button to offer mode.
			        		if(img.width > 8)
			        		{
			        			ingameOfferRawImage.texture = img;
			        			// SetNativeSize sizes the RawImage to the texture's pixel
			        			// dimensions before it is shown.
			        			ingameOfferRawImage.SetNativeSize();
			        			ingameOfferRawImage.gameObject.SetActive(true);
			        			
			        			// Overrides the productid set by the name switch; 10 tells
			        			// buyProduct to read the product from the upsell sequence instead
			        			// of purchaseIDs.
			        			productid = 10;
				        		
				        		// Amount, price and coin icon are emptied or hidden so only the
				        		// offer image and the two offer prices remain visible.
				        		coinPack.text = string.Empty;
								LocalizedCoinPackPrize.text = string.Empty;
				        		
				        		coinImage.SetActive(false);
				        		
				        		// Special_Pack receives the coin amount of the promoted pack;
				        		// UpdateInventory later logs this value as coins earned for offer
				        		// purchases.
				        		RALVENIXGameConstants.Special_Pack = handleIAPPrize();
				        		
				        		
				        		// Both fields come from the UpsellSequence entry keyed by
				        		// currentOffer as a string, for example key "3" for step 3.
				        		string promote_iap_id = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
				        		string promote_iap_cost = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
				        		
				        		// offer_price is built from promoted_iap_cost and actual_price
				        		// from promoted_iap_id, each passed through
				        		// GameDatas.actualPrizeToDisplay; only the latter also goes
				        		// through StrikeThrough.
				        		offer_price.text = GameDatas.instance.actualPrizeToDisplay(promote_iap_cost);
				        		
				        		string strikeText = GameDatas.instance.StrikeThrough(GameDatas.instance.actualPrizeToDisplay(promote_iap_id));
				        		actual_price.text = strikeText;
			        		}
						}
					}
			}
		}
	}
	
	/// <summary>
	/// Maps the promoted_iap_id of the current upsell step to a coin amount: coinpack1 to coinpack7
	/// under either the itfs or the fdus prefix give CoinPack_1 to CoinPack_7. Any other ID,
	/// including every offers ID, returns Special_Pack unchanged. Example: an ID ending
	/// .fdus.coinpack4 returns CoinPack_4.
	/// </summary>
	public int handleIAPPrize()
	{
		// The current Special_Pack is the result when no case matches.
		int returnOfferCost = RALVENIXGameConstants.Special_Pack;
		
		string promote_iap_id = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
		
		switch(promote_iap_id)
		{
			// Each itfs case has an fdus twin with the same result, so both lists must be edited
			// together to keep the prefixes equivalent.
			case "com.ralnovan.itfs.coinpack1":
				returnOfferCost = RALVENIXGameConstants.CoinPack_1;
				break;
			case "com.ralnovan.itfs.coinpack2":
				returnOfferCost = RALVENIXGameConstants.CoinPack_2;
				break;
			case "com.ralnovan.itfs.coinpack3":
				returnOfferCost = RALVENIXGameConstants.CoinPack_3;
				break;
			case "com.ralnovan.itfs.coinpack4":
				returnOfferCost = RALVENIXGameConstants.CoinPack_4;
				break;
			case "com.ralnovan.itfs.coinpack5":
				returnOfferCost = RALVENIXGameConstants.CoinPack_5;
				break;
    		case "com.ralnovan.itfs.coinpack6":
				returnOfferCost = RALVENIXGameConstants.CoinPack_6;
				break;
			case "com.ralnovan.itfs.coinpack7":
				returnOfferCost = RALVENIXGameConstants.CoinPack_7;
				break;
			
			case "com.ralnovan.fdus.coinpack1":
				returnOfferCost = RALVENIXGameConstants.CoinPack_1;
				break;
			case "com.ralnovan.fdus.coinpack2":
				returnOfferCost = RALVENIXGameConstants.CoinPack_2;
				break;
			case "com.ralnovan.fdus.coinpack3":
				returnOfferCost = RALVENIXGameConstants.CoinPack_3;
				break;
			case "com.ralnovan.fdus.coinpack4":
				returnOfferCost = RALVENIXGameConstants.CoinPack_4;
				break;
			case "com.ralnovan.fdus.coinpack5":
				returnOfferCost = RALVENIXGameConstants.CoinPack_5;
				break;
    		case "com.ralnovan.fdus.coinpack6":
				returnOfferCost = RALVENIXGameConstants.CoinPack_6;
				break;
			case "com.ralnovan.fdus.coinpack7":
				returnOfferCost = RALVENIXGameConstants.CoinPack_7;
				break;
		}
		
		return returnOfferCost;
	}
	
	/// <summary>
	/// Maps the promoted_iap_id of the current step to a price string: offers gives
	/// DynamicPrices[10] and offersN gives DynamicPrices[9+N], so offers4 gives index 13 and
	/// offers6 index 15. IDs not listed, such as coinpack IDs, get the default DynamicPrices[10].
	/// </summary>
	public string GetPurchaseCost()
	{
		// Default price and also the result for any unlisted ID.
		string returnOfferCost = RALVENIXGameConstants.DynamicPrices[10]+"";
		
		string PurchaseCost = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
		
		switch(PurchaseCost)
		{
			// The itfs and fdus lists map identically, so a new offer ID needs an entry under both
			// prefixes.
			case "com.ralnovan.itfs.offers":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[10]+"";
				break;
			case "com.ralnovan.itfs.offers2":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[11]+"";
				break;
			case "com.ralnovan.itfs.offers3":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[12]+"";
				break;
			case "com.ralnovan.itfs.offers4":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[13]+"";
				break;
			case "com.ralnovan.itfs.offers5":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[14]+"";
				break;
    		case "com.ralnovan.itfs.offers6":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[15]+"";
				break;
			
			case "com.ralnovan.fdus.offers":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[10]+"";
				break;
			case "com.ralnovan.fdus.offers2":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[11]+"";
				break;
			case "com.ralnovan.fdus.offers3":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[12]+"";
				break;
			case "com.ralnovan.fdus.offers4":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[13]+"";
				break;
			case "com.ralnovan.fdus.offers5":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[14]+"";
				break;
    		case "com.ralnovan.fdus.offers6":
				returnOfferCost = RALVENIXGameConstants.DynamicPrices[15]+"";
				break;
		}
		
		return returnOfferCost;
	}
	/// <summary>
	/// Runs when the button is tapped. It resolves currentOfferId first; only when NetworkAvailable
	/// returns true does it stage coins, log the iap_get group and start the purchase with
	/// UnityIAPManager.instance.BuyProductID.
	/// </summary>
	public void buyProduct()
	{
		// Makes this handler the static instance, so code reaching the purchase through
		// CoinPackHandler.instance sees this button's texts and FireBaseSource.
		instance = this;
		RALVENIXGameConstants.ShowLog("FIREBASE::::::::::::::::::"+FireBaseSource);
		
		// Offer mode: the product ID is read from the promoted_iap_cost field of the current
		// upsell step and the logged price from GetPurchaseCost. Otherwise purchaseIDs[productid]
		// is the product and currentOfferCost is left as it was.
		if(productid==10)
		{
			currentOfferId = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
			currentOfferCost = GetPurchaseCost();
		}
		else
		{
			currentOfferId = RALVENIXGameConstants.purchaseIDs[productid];
		}
		
		// purchaseIDs is indexed by productid on both branches here, so it needs an entry at every
		// productid in use, 10 included.
		RALVENIXGameConstants.ShowLog("BUY ITEM::::"+currentOfferId+"    "+RALVENIXGameConstants.purchaseIDs[productid]+"    "+currentOffer);
		if (EventButtonUtility.NetworkAvailable(true,"Please connect to the network and try again.","OK")) {
			// An ID matching no case skips all analytics but still reaches BuyProductID after the
			// switch.
			switch(currentOfferId) {
			
			// Unlock-all sends only LogEvent and LogRichEvent calls; it neither sets IAP_clicked
			// nor changes IAP_COIN_TO_BE_ADDED, which keeps whatever value it last held.
			case "com.ralnovan.fdus.unlockall":
			case "com.ralnovan.itfs.unlockall" :
				
				GAHelper.LogEvent("Get IAP Unlock All Outfits", "Tap");
				GAHelper.LogRichEvent("Get IAP Unlock All Outfits");
				
				// Used in the unlock-all, coin pack and offer cases: with an InGameScript and a
				// non-empty currentItem the label is currentItem_unlockCoin, otherwise NONE; the
				// action is SE: plus the event number or SD: plus the contest number, e.g. SD:6
				// for contestId 5.
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP asset", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else
						{
							GAHelper.LogEvent("Get IAP asset", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP asset", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");
						}
						else
						{
							GAHelper.LogEvent("Get IAP asset", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}	
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
								GAHelper.LogEvent("Get IAP asset", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");
					}
					else
					{
						GAHelper.LogEvent("Get IAP asset", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				break;
				
			// Remove-ads sets IAP_clicked but stages no coins, and whenever InGameScript exists it
			// logs the item label without checking for an empty currentItem.
			case "com.ralnovan.fduds.removeads" :
			case "com.ralnovan.itfs.removeads" :
				
				GAHelper.LogRichEvent("Get IAP Ad-Free Game Play");
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null) {
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
					}
					else {
						GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");
					}
					else
					{
						GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				break;
				
			case "com.ralnovan.fdus.coinpack1" :
			case "com.ralnovan.itfs.coinpack1" :
				
				// Coins are staged in the shared IAP_COIN_TO_BE_ADDED before BuyProductID is
				// called; this file only writes and logs the value, it never adds it to the
				// balance.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_1;
				
				GAHelper.LogRichEvent("Get IAP Budget");
				// PlayerPrefs IAP_clicked is set to 1 in every coin pack and offer case and in
				// remove-ads.
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else
						{
							GAHelper.LogEvent("Get IAP Budget", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Budget", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Budget", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				// The iap_get group sends name, session, days since install, chapter, level,
				// price, gameplays and source with false, closed by position_no with true; every
				// coin pack case repeats it with its own name and position field.
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "budget", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				// Offer purchases log the GetPurchaseCost string; ordinary packs log the price
				// text shown on the button.
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				// Position comes from store_budgetPosition; each of the other packs reads its own
				// store position field.
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_budgetPosition, true);
				
				break;
				
			case "com.ralnovan.fdus.coinpack2" :
			case "com.ralnovan.itfs.coinpack2" :
				
				// Bargain stages CoinPack_2 and later reports store_bargainPosition.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_2;
				
				GAHelper.LogRichEvent("Get IAP Bargain");
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else
						{
							GAHelper.LogEvent("Get IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "bargain", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_bargainPosition, true);
				
				break;
				
			case "com.ralnovan.fdus.coinpack3" :
			case "com.ralnovan.itfs.coinpack3" :
			  
				// Steal stages CoinPack_3 and later reports store_stealPosition.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_3;
				
				GAHelper.LogRichEvent("Get IAP Steal");
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Steal", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Steal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");
					}
					else
					{
						GAHelper.LogEvent("Get IAP Steal", "SD:"+(GameDatas.instance.contestId+1), "NONE");
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "steal", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_stealPosition, true);
				
				break;
				
			case "com.ralnovan.fdus.coinpack4" :
			case "com.ralnovan.itfs.coinpack4" :
			
				// Hot deal stages CoinPack_4 and later reports store_hotdealPosition.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_4;
				
				GAHelper.LogRichEvent("Get IAP Hot Deal");
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "hot_deal", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_hotdealPosition, true);
				
				break;
				
			case "com.ralnovan.fdus.coinpack5" :
			case "com.ralnovan.itfs.coinpack5" :
				
				// Super sale stages CoinPack_5 and later reports store_supersalePosition.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_5;
				
				GAHelper.LogRichEvent("Get IAP Super Sale");
				
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "super_sale", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_supersalePosition, true);
				
				break;
				
			case "com.ralnovan.fdus.coinpack6" : 
			case "com.ralnovan.itfs.coinpack6" :
				
				// Stages CoinPack_6 and later reports store_buyallPosition, matching the
				// store_buyall button that shows CoinPack_6.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_6;
				
				GAHelper.LogRichEvent("Get IAP Buys Everything!");
				
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "buys_everything", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_buyallPosition, true);
				
				break;
			case "com.ralnovan.fdus.coinpack7" : 
			case "com.ralnovan.itfs.coinpack7" :
				
				// Stages CoinPack_7 and later reports store_valuepackPosition, matching the
				// store_valuepack button.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_7;
				
				GAHelper.LogRichEvent("Get IAP Value Pack");
				
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "value_pack", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_valuepackPosition, true);
				
				break;
				
			// Every offers ID, with or without a number and under either prefix, shares this case.
			case "com.ralnovan.fdus.offers" :
			case "com.ralnovan.itfs.offers" :
			case "com.ralnovan.fdus.offers2" :
			case "com.ralnovan.itfs.offers2" :
			case "com.ralnovan.fdus.offers3" :
			case "com.ralnovan.itfs.offers3" :
			case "com.ralnovan.fdus.offers4" :
			case "com.ralnovan.itfs.offers4" :
			case "com.ralnovan.fdus.offers5" :
			case "com.ralnovan.itfs.offers5" :
			case "com.ralnovan.fdus.offers6" :
			case "com.ralnovan.itfs.offers6" :
				
				// The coin amount comes from handleIAPPrize: the pack named by the step's
				// promoted_iap_id, or the current Special_Pack when that ID is not a coin pack.
				RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = handleIAPPrize();
				
				GAHelper.LogRichEvent("Get Special Offer");
				
				PlayerPrefs.SetInt("IAP_clicked",1);
				
				if(InGameScript.instance!=null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Get IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Get IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogFireBaseEvent("iap_get", "iap_name", "special_offer", false);
				GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId+1, false);
				}
				
				if(productid==10)
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost+"", false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPackPrize.text+"", false);
				}
				GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				// Offer purchases report the fixed source ooc_ingame and position 1 rather than
				// FireBaseSource and a store position field.
				GAHelper.LogFireBaseEvent("iap_get", "source", "ooc_ingame", false);
				GAHelper.LogFireBaseEvent("iap_get", "position_no", 1, true);
				
				break;
			}
			
			// Logged after the switch, so for unlock-all and remove-ads this prints the value left
			// from an earlier purchase.
			RALVENIXGameConstants.ShowLog("COIN_TO_BE_ADDED::::::::::"+RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);
			
			// Runs once for every product that passed the network check, including IDs no case
			// matched.
			UnityIAPManager.instance.BuyProductID(currentOfferId);
		}
	}
	
	/// <summary>
	/// Logs a purchase result for purchasedItem, which is printed next to currentOfferId and need
	/// not equal it, then refreshes the coin displays. It never changes coinBalance; screens show
	/// whatever RALVENIXGameConstants.coinBalance already holds, so a grant made after this call
	/// would not appear in these texts.
	/// </summary>
	public void UpdateInventory (string purchasedItem, bool isValid) {
		
		// Sent on every call, even when purchasedItem matches no case.
		GAHelper.LogEvent("Buy In-App Purchase", "Tap");
		
		RALVENIXGameConstants.ShowLog("Purchase Succeed : "+purchasedItem+"  currentOfferId:"+currentOfferId);
		
		// Only coin pack and offers IDs have cases here; other IDs skip straight to the display
		// refresh.
		switch (purchasedItem) {
			
			case "com.ralnovan.fdus.coinpack1" :
			case "com.ralnovan.itfs.coinpack1" :
				GAHelper.LogRichEvent("Get IAP Budget");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), 
                                                    InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Budget", "SD:"+(GameDatas.instance.contestId+1), 
                                                    InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Budget", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Budget", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Budget", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				// Three LogEvent calls carry gameplays, install day and
				// RALVENIXGameConstants.storeAccessed, while the iap_buy group below reports
				// FireBaseSource instead.
				GAHelper.LogEvent("Buy IAP Budget", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Budget", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Budget", "Source", RALVENIXGameConstants.storeAccessed);
				
				// The coins-earned event and user property use the fixed CoinPack_1 amount for
				// this case, not IAP_COIN_TO_BE_ADDED.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_1, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_1);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
	
				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "budget", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				// isValid only decides the verified parameter, 1 or 0; the purchase is logged and
				// counted either way.
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				// Reads the price text of the handler this method is called on, so it reflects
				// that button's pack.
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				// BUYCOUNTER is raised before logging, so a counter starting at 0 reports
				// iap_count 1 on the first purchase; the same value becomes the bought_iap user
				// property.
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				
				// Budget and Bargain also set remove_Ads to 1 and destroy the banner and exit ads,
				// choosing phone or tablet IDs with DeviceSize.isPhone(); packs 3 to 7 and offers
				// do not do this here.
				RALVENIXGameConstants.remove_Ads = 1;
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
				break;
			case "com.ralnovan.fdus.coinpack2" :
			case "com.ralnovan.itfs.coinpack2" :
				GAHelper.LogRichEvent("Buy IAP Bargain");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
						   GAHelper.LogEvent("Buy IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Bargain", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Bargain", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Bargain", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Bargain", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Bargain", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_2 amount as coins earned, plus the current balance as a
				// user property.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_2, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_2);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "bargain", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				
				// Same ad removal as the Budget case, without the GracePlay value that
				// MangeRemoveAds sets.
				RALVENIXGameConstants.remove_Ads = 1;
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
				break;
			case "com.ralnovan.fdus.coinpack3" :
			case "com.ralnovan.itfs.coinpack3" :
				GAHelper.LogRichEvent("Buy IAP Steal");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Steal", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Steal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Steal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Steal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Steal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Steal", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Steal", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_3 amount as coins earned.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_3, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_3);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "steal", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				// From Steal onward the cases end without touching remove_Ads or the ads.
				break;
			case "com.ralnovan.fdus.coinpack4" :
			case "com.ralnovan.itfs.coinpack4" :
				GAHelper.LogRichEvent("Buy IAP Hot Deal");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Hot Deal", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Hot Deal", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Hot Deal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Hot Deal", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Hot Deal", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_4 amount as coins earned.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_4, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_4);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "hot_deal", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				break;
			case "com.ralnovan.fdus.coinpack5" :
			case "com.ralnovan.itfs.coinpack5" :
				GAHelper.LogRichEvent("Buy IAP Super Sale");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Super Sale", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Super Sale", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Super Sale", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Super Sale", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Super Sale", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_5 amount as coins earned.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_5, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_5);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "super_sale", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				break;
			case "com.ralnovan.fdus.coinpack6" :
			case "com.ralnovan.itfs.coinpack6" :
				GAHelper.LogRichEvent("Buy IAP Buys Everything");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Buys Everything", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Buys Everything", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Buys Everything", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Buys Everything", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Buys Everything", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_6 amount as coins earned.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_6, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_6);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "buys_everything", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				break;
			case "com.ralnovan.fdus.coinpack7" :
			case "com.ralnovan.itfs.coinpack7" :
				GAHelper.LogRichEvent("Buy IAP Value Pack");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Logs the fixed CoinPack_7 amount as coins earned.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_7, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_7);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "value_pack", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", (int.Parse(GameDatas.instance.EventCount)+1), false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				break;
			// All offers IDs share one case, as in buyProduct.
			case "com.ralnovan.fdus.offers" :
			case "com.ralnovan.itfs.offers" :
			case "com.ralnovan.fdus.offers2" :
			case "com.ralnovan.itfs.offers2" :
			case "com.ralnovan.fdus.offers3" :
			case "com.ralnovan.itfs.offers3" :
			case "com.ralnovan.fdus.offers4" :
			case "com.ralnovan.itfs.offers4" :
			case "com.ralnovan.fdus.offers5" :
			case "com.ralnovan.itfs.offers5" :
			case "com.ralnovan.fdus.offers6" :
			case "com.ralnovan.itfs.offers6" :
				GAHelper.LogRichEvent("Buy IAP Value Pack");
				
				if(InGameScript.instance != null)
				{
					if(InGameScript.instance.currentItem!=string.Empty) {
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
						else {
							GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), InGameScript.instance.currentItem+"_"+InGameScript.instance.unlockCoin.ToString());
						}
					}
					else
					{
						if(GameDatas.instance.onlineContest) {
							GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
						}
						else
						{
							GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
						}
					}
				}
				else
				{
					if(GameDatas.instance.onlineContest) {
						GAHelper.LogEvent("Buy IAP Value Pack", "SE:"+(int.Parse(GameDatas.instance.EventCount)+1), "NONE");	
					}
					else
					{
						GAHelper.LogEvent("Buy IAP Value Pack", "SD:"+(GameDatas.instance.contestId+1), "NONE");	
					}
				}
				
				GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString()); 
				GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString());
				GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed);
				
				// Offer purchases log Special_Pack, the amount initCoinPack stored from
				// handleIAPPrize for the step shown on the button.
				GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack, false);
				GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
				GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

				GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "special_offer", false);
				GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, false);
				GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), false);
				
				if(isValid) {
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, false);
				}else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, false);
				}
				if(GameDatas.instance.onlineContest) {
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
				}
				else
				{
					GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", false);
					GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId+1, false);
				}
				GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPackPrize.text+"", false);
				GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, false);
				// As in the offer branch of buyProduct, the source is fixed to ooc_ingame rather
				// than FireBaseSource.
				GAHelper.LogFireBaseEvent("iap_buy", "source", "ooc_ingame", false);
				RALVENIXGameConstants.BUYCOUNTER++;
				GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, true);
				GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
				break;
		}
		
		// The refresh runs after every call, matched or not; each screen is updated only when its
		// singleton is not null, so any mix of open screens is handled.
		if(InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
			InGameScript.instance.handleLockPanel();
		}
		
		if(AssetPurchase.instance != null)
		{
			AssetPurchase.instance.coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString();
			
			// On the asset purchase screen the balance text is set first, then the enough-coins
			// popup and buy button are shown and handleEnoughCoinText runs.
			AssetPurchase.instance.enoughCoinPopup.SetActive(true);
			
			AssetPurchase.instance.handleEnoughCoinText();
			
			AssetPurchase.instance.buyNowButton.SetActive(true);
		}
		
		if(ScoreHandlerScript.instance != null)
		{
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		
		if(ProfilePage.instance != null)
		{
			ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		
		if(MainMenuScript.instance != null)
		{
			// The chained assignment writes the same balance string to both main-menu texts.
			MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance+"";
		}
		
	}
	
	/// <summary>
	/// Sets remove_Ads to 1 and GracePlay to 1000, then destroys the banner and exit ads for the
	/// current device size; unlike the Budget and Bargain purchase cases it also sets GracePlay.
	/// </summary>
	public void MangeRemoveAds()
	{
		RALVENIXGameConstants.remove_Ads = 1;
		RALVENIXGameConstants.GracePlay = 1000;
		// DeviceSize.isPhone() picks the phone or tablet ID for each DestroyBanner call, so only
		// the IDs of the current device class are destroyed.
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
	}
}
