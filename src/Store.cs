/*
 * Runs the coin store screen: it fills the pack, price and countdown labels, starts purchases
 * through UnityIAPManager, and after a purchase sends analytics and refreshes every open coin
 * counter. Start sets the static instance, fills the labels through setValues, picks the promoted
 * offer and, when cached upsell data is loaded, shows that offer's banner and prices. Update
 * counts down the promoted offer's seconds in DateMaster.specialOfferSeconds and calls
 * StoreShuffle once they run out. buyProduct stores the product id in currentOfferId and the coin
 * reward in RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED before asking for the purchase.
 * UpdateInventory then reports on whatever currentOfferId was set by the last buyProduct call, so
 * the two must run in that order for the same product.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start writes the running store into the static instance field. The static currentOffer keeps its
/// value after the screen closes and is still there when the store opens again.
/// </summary>
public class Store : MonoBehaviour
{
	/// <summary>
	/// Labels for the coin amounts of the seven packs. setValues writes each amount with a comma
	/// inserted at a fixed position.
	/// </summary>
	public Text coinPack_1;

	public Text coinPack_2;

	public Text coinPack_3;

	public Text coinPack_4;

	public Text coinPack_5;

	public Text coinPack_6;

	public Text coinPack_7;

	/// <summary>
	/// Coin amount of the promoted special offer. It is copied from
	/// RALVENIXGameConstants.Special_Pack after handleIAPPrize has set that value.
	/// </summary>
	public Text specialPack;

	/// <summary>
	/// Price labels filled from RALVENIXGameConstants.DynamicPrices. BuyNoAds, buyProduct and
	/// UpdateInventory read their text back and send it as the iap_price analytics parameter.
	/// </summary>
	public Text LocalizedCoinPack1;

	public Text LocalizedCoinPack2;

	public Text LocalizedCoinPack3;

	public Text LocalizedCoinPack4;

	public Text LocalizedCoinPack5;

	public Text LocalizedCoinPack6;

	public Text LocalizedCoinPack7;

	public Text LocalizedSpecialPack;

	/// <summary>
	/// Shows the unlock-all price, or a purchased word when RALVENIXGameConstants.unlockAllOutfits
	/// is set.
	/// </summary>
	public Text LocalizedPrizeUnlockAll;

	/// <summary>
	/// Shows the remove-ads price. It switches to a purchased word when GracePlay is 1000 or more,
	/// or when all outfits are unlocked and GracePlay is already at that level.
	/// </summary>
	public Text LocalizedPrizeRemoveAd;

	/// <summary>
	/// Player's coin balance. Start, setCoinBalance and UpdateInventory rewrite it from
	/// RALVENIXGameConstants.coinBalance.
	/// </summary>
	public Text coinText;

	/// <summary>
	/// Countdown for the promoted offer. Update rewrites it on every frame while time remains.
	/// </summary>
	public Text timerText;

	public Button unlockAll;

	/// <summary>
	/// MangeRemoveAds makes this button non-interactable, so the remove-ads purchase cannot be
	/// started again from this screen.
	/// </summary>
	public Button removeAd;

	/// <summary>
	/// Display price of the promoted offer. buyProduct sets it only when productid is 10, and on
	/// that path it is sent as iap_price.
	/// </summary>
	public string currentOfferCost;

	/// <summary>
	/// Product id of the last purchase request. buyProduct sets it before the network check, and
	/// UpdateInventory picks its analytics branch from it.
	/// </summary>
	public string currentOfferId;

	/// <summary>
	/// Source tag attached to open_store, iap_get and iap_buy events. setValues overwrites it for
	/// each known entry point; an unknown entry point leaves this default or the value from an
	/// earlier setValues call.
	/// </summary>
	public string FireBaseSource = "level_select";

	/// <summary>
	/// Receives the cached upsell banner in Start, but only when a usable image file exists.
	/// </summary>
	public RawImage storeRawImage;

	/// <summary>
	/// One-based number of the promoted offer. It is used as specialOfferSeconds[currentOffer - 1]
	/// and, converted to a string, as the key into PromotionsManager.UpsellSequence, so it must be
	/// at least 1.
	/// </summary>
	public static int currentOffer = 1;

	public static int offerSearchCount;

	/// <summary>
	/// Set in Start, so it stays null until the first store has started.
	/// </summary>
	public static Store instance;

	/// <summary>
	/// Struck-through price of the promoted offer's product id. Start fills it only when upsell
	/// data is loaded.
	/// </summary>
	public Text actual_price;

	/// <summary>
	/// Price from the promoted offer's cost entry. Start fills it next to actual_price.
	/// </summary>
	public Text offer_price;

	/// <summary>
	/// On each frame, subtracts Time.deltaTime from the promoted offer's remaining seconds and
	/// shows the rest. The seconds live in DateMaster's static array, so the countdown keeps
	/// running from the same value every time the store is opened.
	/// </summary>
	private void Update()
	{
		// The index is currentOffer - 1 because offers are numbered from 1. This branch runs only
		// while some time is left.
		if (DateMaster.specialOfferSeconds[currentOffer - 1] > 0.0)
		{
			DateMaster.specialOfferSeconds[currentOffer - 1] -= Time.deltaTime;
			// Example: 3725 seconds left is 0 days, so the label shows 01:02:05. 90000 seconds is
			// 1 day and 1 hour, so it shows "1 Day".
			TimeSpan timeSpan = TimeSpan.FromSeconds(DateMaster.specialOfferSeconds[currentOffer - 1]);
			string text = string.Empty;
			// With a whole day or more left, only the day count is shown; hours, minutes and
			// seconds appear once less than 24 hours remain.
			if (timeSpan.Days > 0)
			{
				if (timeSpan.Days == 1)
				{
					text = timeSpan.Days + " Day";
				}
				else
				{
					text = timeSpan.Days + " Days";
				}
			}
			else
			{
				// The :00 format pads each part to two digits, so 5 seconds shows as 05.
				text = $"{timeSpan.Hours:00}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
			}
			timerText.text = text;
			// The label reads 00:00:00 while less than one second is left, so Shuffle runs on
			// every frame of that last second. This branch expects StoreShuffle.instance to exist.
			if (text == "00:00:00")
			{
				StoreShuffle.instance.Shuffle();
			}
		}
		else
		{
			// Once the time is used up, the store-upsell flag is cleared. Shuffle is then called
			// on every frame for as long as the stored seconds stay at or below zero.
			PromotionsManager.FirebaseShowUpsellInStore = 0;
			if (StoreShuffle.instance != null)
			{
				StoreShuffle.instance.Shuffle();
			}
		}
	}

	/// <summary>
	/// Order matters here. setValues runs before SelectRandomOffer, so the specialPack label is
	/// filled using the currentOffer left over from before. Special_Pack is then recomputed for the
	/// offer that SelectRandomOffer picks.
	/// </summary>
	private void Start()
	{
		// Set first so Store.instance already points at this screen during the calls below.
		instance = this;
		coinText.text = RALVENIXGameConstants.coinBalance.ToString();
		// The date coroutine runs on this MonoBehaviour, so Unity stops it if the store object is
		// deactivated or destroyed.
		StartCoroutine(DateMaster.instance.InitializeDate());
		setValues();
		SelectRandomOffer();
		// Recomputes the promoted pack's coin amount now that currentOffer equals
		// RALVENIXGameConstants.PromoteUpsellCoinpack.
		RALVENIXGameConstants.Special_Pack = handleIAPPrize();
		// Runs only when the upsell data is cached. The banner file is looked up by offer number:
		// offer 2, for example, reads upsellStoreImg_2.upsell from persistentDataPath.
		if (PromoCaching.upsellLoaded)
		{
			string text = Application.persistentDataPath + "/upsellStoreImg_" + currentOffer + ".upsell";
			if (File.Exists(text))
			{
				// Created at 1x1 because LoadImage resizes the texture to the decoded image.
				Texture2D texture2D = new Texture2D(1, 1, TextureFormat.RGBA32, mipChain: false);
				texture2D.LoadImage(File.ReadAllBytes(text));
				// A failed decode leaves Unity's small placeholder texture, so only images wider
				// than 8 pixels replace the store image.
				if (texture2D.width > 8)
				{
					storeRawImage.texture = texture2D;
				}
			}
			// Both values come from the offer's UpsellSequence entry, keyed by the offer number as
			// a string. The cost entry becomes offer_price, and the product id's display price,
			// passed through StrikeThrough, becomes actual_price.
			string text2 = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
			string cost = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
			offer_price.text = GameDatas.instance.actualPrizeToDisplay(cost);
			string text3 = GameDatas.instance.StrikeThrough(GameDatas.instance.actualPrizeToDisplay(text2));
			actual_price.text = text3;
		}
		// Logs the first-store-open event. Setting the flag to 1 stops it from firing again while
		// the flag stays set.
		if (RALVENIXGameConstants.ftue_open_store != 1)
		{
			GAHelper.LogFireBaseEvent("ftue_open_store", "tap", "tap", sendTrigger: false);
			RALVENIXGameConstants.ftue_open_store = 1;
		}
	}

	/// <summary>
	/// Takes the promoted offer number from RALVENIXGameConstants.PromoteUpsellCoinpack. It sets
	/// PromotionsManager.FirebaseShowUpsellInStore to 1 when that offer still has time left;
	/// otherwise it sets the flag to 0 and asks StoreShuffle to shuffle.
	/// </summary>
	public void SelectRandomOffer()
	{
		currentOffer = RALVENIXGameConstants.PromoteUpsellCoinpack;
		if (DateMaster.specialOfferSeconds[currentOffer - 1] > 0.0)
		{
			PromotionsManager.FirebaseShowUpsellInStore = 1;
		}
		else
		{
			PromotionsManager.FirebaseShowUpsellInStore = 0;
			// Any exception from Shuffle, including the NullReferenceException from a null
			// StoreShuffle.instance, is swallowed so that Start can carry on.
			try
			{
				StoreShuffle.instance.Shuffle();
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Refreshes only this screen's coin label. UpdateInventory is what pushes the balance to the
	/// other screens.
	/// </summary>
	public void setCoinBalance()
	{
		coinText.text = RALVENIXGameConstants.coinBalance.ToString();
	}

	/// <summary>
	/// Logs how the store was opened, then fills every coin amount and price label. It also sets
	/// RALVENIXGameConstants.Special_Pack through handleIAPPrize, using the currentOffer in effect
	/// at call time.
	/// </summary>
	public void setValues()
	{
		GAHelper.LogEvent("Open Store", "Source", RALVENIXGameConstants.storeAccessed, 1L);
		// An empty EventCount is replaced with "0" during an online contest. Later analytics calls
		// pass it to int.Parse, which throws on an empty string.
		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty)
		{
			GameDatas.instance.EventCount = "0";
		}
		// Maps RALVENIXGameConstants.storeAccessed to a source tag. A value not listed here sends
		// no open_store event and leaves FireBaseSource unchanged.
		switch (RALVENIXGameConstants.storeAccessed)
		{
		case "Ingame Screen":
			// se_ tags go with onlineContest and sd_ tags with the other case, matching the SE:
			// and SD: labels used in the purchase events.
			if (GameDatas.instance.onlineContest)
			{
				FireBaseSource = "se_ingame_store_buttton";
				GAHelper.LogFireBaseEvent("open_store", "source", "se_ingame_store_buttton", sendTrigger: false);
			}
			else
			{
				FireBaseSource = "sd_ingame_store_buttton";
				GAHelper.LogFireBaseEvent("open_store", "source", "sd_ingame_store_buttton", sendTrigger: false);
			}
			break;
		case "profile":
			FireBaseSource = "profile";
			GAHelper.LogFireBaseEvent("open_store", "source", FireBaseSource, sendTrigger: false);
			break;
		case "End Screen":
			if (GameDatas.instance.onlineContest)
			{
				FireBaseSource = "se_end_screen";
				GAHelper.LogFireBaseEvent("open_store", "source", "se_end_screen", sendTrigger: false);
			}
			else
			{
				FireBaseSource = "sd_end_screen";
				GAHelper.LogFireBaseEvent("open_store", "source", "sd_end_screen", sendTrigger: false);
			}
			break;
		case "MainMenu":
			FireBaseSource = "home_screen";
			GAHelper.LogFireBaseEvent("open_store", "source", FireBaseSource, sendTrigger: false);
			break;
		case "Level Select":
			// openWin is checked before openVote and then onlineContest; sd_level_select is the
			// fallback when none is set.
			if (OnlineEventsListsManager.openWin)
			{
				FireBaseSource = "sw_level_select";
				GAHelper.LogFireBaseEvent("open_store", "source", "sw_level_select", sendTrigger: false);
			}
			else if (OnlineEventsListsManager.openVote)
			{
				FireBaseSource = "vt_level_select";
				GAHelper.LogFireBaseEvent("open_store", "source", "vt_level_select", sendTrigger: false);
			}
			else if (GameDatas.instance.onlineContest)
			{
				FireBaseSource = "se_level_select";
				GAHelper.LogFireBaseEvent("open_store", "source", "se_level_select", sendTrigger: false);
			}
			else
			{
				FireBaseSource = "sd_level_select";
				GAHelper.LogFireBaseEvent("open_store", "source", "sd_level_select", sendTrigger: false);
			}
			break;
		// These four popup sources are passed through unchanged as the tag.
		case "locked_popup_se":
		case "locked_popup_vt":
		case "se_asset_popup":
		case "sd_asset_popup":
			FireBaseSource = RALVENIXGameConstants.storeAccessed;
			GAHelper.LogFireBaseEvent("open_store", "source", FireBaseSource, sendTrigger: false);
			break;
		}
		GAHelper.LogRichEvent("Open Store");
		// Each Insert adds a comma at a position fixed for that pack's digit count: a CoinPack_1
		// of 1000, for example, becomes "1,000". A number shorter than the insert index makes
		// Insert throw, so each pack must keep at least that many digits.
		coinPack_1.text = RALVENIXGameConstants.CoinPack_1.ToString();
		coinPack_1.text = coinPack_1.text.Insert(1, ",");
		coinPack_2.text = RALVENIXGameConstants.CoinPack_2.ToString();
		coinPack_2.text = coinPack_2.text.Insert(2, ",");
		coinPack_3.text = RALVENIXGameConstants.CoinPack_3.ToString();
		coinPack_3.text = coinPack_3.text.Insert(2, ",");
		coinPack_4.text = RALVENIXGameConstants.CoinPack_4.ToString();
		coinPack_4.text = coinPack_4.text.Insert(3, ",");
		coinPack_5.text = RALVENIXGameConstants.CoinPack_5.ToString();
		coinPack_5.text = coinPack_5.text.Insert(3, ",");
		coinPack_6.text = RALVENIXGameConstants.CoinPack_6.ToString();
		// Pack 6 gets two commas. The second index is 5 because the first comma has already
		// shifted the digits: 1000000 becomes "1,000000" and then "1,000,000".
		coinPack_6.text = coinPack_6.text.Insert(1, ",");
		coinPack_6.text = coinPack_6.text.Insert(5, ",");
		coinPack_7.text = RALVENIXGameConstants.CoinPack_7.ToString();
		coinPack_7.text = coinPack_7.text.Insert(3, ",");
		// Recomputed here because specialPack is written on the next line from the shared
		// Special_Pack.
		RALVENIXGameConstants.Special_Pack = handleIAPPrize();
		specialPack.text = RALVENIXGameConstants.Special_Pack.ToString();
		// DynamicPrices slots used here: 0 is unlock all, 1 to 5 are packs 1 to 5, 6 is remove
		// ads, 8 and 9 are packs 6 and 7, and 10 is the special pack. GetPurchaseCost reads slots
		// 11 to 15.
		LocalizedCoinPack1.text = RALVENIXGameConstants.DynamicPrices[1].ToString();
		LocalizedCoinPack2.text = RALVENIXGameConstants.DynamicPrices[2].ToString();
		LocalizedCoinPack3.text = RALVENIXGameConstants.DynamicPrices[3].ToString();
		LocalizedCoinPack4.text = RALVENIXGameConstants.DynamicPrices[4].ToString();
		LocalizedCoinPack5.text = RALVENIXGameConstants.DynamicPrices[5].ToString();
		// The remove-ads price is written here. The language block or the GracePlay check below
		// may later replace it with a purchased word.
		LocalizedPrizeRemoveAd.text = RALVENIXGameConstants.DynamicPrices[6].ToString();
		LocalizedCoinPack6.text = RALVENIXGameConstants.DynamicPrices[8].ToString();
		LocalizedCoinPack7.text = RALVENIXGameConstants.DynamicPrices[9].ToString();
		LocalizedSpecialPack.text = RALVENIXGameConstants.DynamicPrices[10].ToString();
		// With all outfits unlocked, both the remove-ads and unlock-all labels show a purchased
		// word chosen by currentLanguage. Any index not listed falls back to the same text as
		// index 0.
		if (RALVENIXGameConstants.unlockAllOutfits)
		{
			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				LocalizedPrizeRemoveAd.text = "Acheté";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				LocalizedPrizeRemoveAd.text = "Purchased";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				LocalizedPrizeRemoveAd.text = "gekauft";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				LocalizedPrizeRemoveAd.text = "Acquistati";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				LocalizedPrizeRemoveAd.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				LocalizedPrizeRemoveAd.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				LocalizedPrizeRemoveAd.text = "Telah Dibeli";
			}
			else
			{
				LocalizedPrizeRemoveAd.text = "Purchased";
			}
			// Uses the same language table as the block above, applied to the unlock-all label.
			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				LocalizedPrizeUnlockAll.text = "Acheté";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				LocalizedPrizeUnlockAll.text = "Purchased";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				LocalizedPrizeUnlockAll.text = "gekauft";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				LocalizedPrizeUnlockAll.text = "Acquistati";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				LocalizedPrizeUnlockAll.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				LocalizedPrizeUnlockAll.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				LocalizedPrizeUnlockAll.text = "Telah Dibeli";
			}
			else
			{
				LocalizedPrizeUnlockAll.text = "Purchased";
			}
		}
		else
		{
			// Not unlocked yet, so the unlock-all label shows price slot 0.
			LocalizedPrizeUnlockAll.text = RALVENIXGameConstants.DynamicPrices[0].ToString();
		}
		// GracePlay of 1000 or more is treated as ads removed, the same value MangeRemoveAds sets.
		// A lower value restores the remove-ads price, which also undoes the purchased word set
		// above for the all-outfits case.
		if (RALVENIXGameConstants.GracePlay >= 1000)
		{
			MangeRemoveAds();
		}
		else
		{
			LocalizedPrizeRemoveAd.text = RALVENIXGameConstants.DynamicPrices[6].ToString();
		}
	}

	/// <summary>
	/// Sets the upsell flag before the promotion popup scene loads additively on top of the store.
	/// </summary>
	public void openSpecialOffers()
	{
		PromotionsManager.isUpsellPopup = true;
		GameMethods.loadAdditive("PromotionPopUp", string.Empty);
	}

	/// <summary>
	/// Returns the coin amount of the pack promoted by the current offer, by matching the offer's
	/// promoted_iap_id against the two id variants of each of the seven coin packs. An id that
	/// matches none of them, such as an offers id, returns the current Special_Pack unchanged. So
	/// does any exception while reading UpsellSequence.
	/// </summary>
	public int handleIAPPrize()
	{
		// Starting from the current value makes an unmatched id or a swallowed exception return it
		// unchanged.
		int special_Pack = RALVENIXGameConstants.Special_Pack;
		try
		{
			string text = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
			RALVENIXGameConstants.ShowLog("promotedIAPID::::::::::::::::::::::::" + text + "currentOffer:::::::::" + currentOffer);
			switch (text)
			{
			case "com.ralnovan.itfs.coinpack1":
			case "com.ralnovan.fdus.coinpack1":
				special_Pack = RALVENIXGameConstants.CoinPack_1;
				break;
			case "com.ralnovan.itfs.coinpack2":
			case "com.ralnovan.fdus.coinpack2":
				special_Pack = RALVENIXGameConstants.CoinPack_2;
				break;
			case "com.ralnovan.itfs.coinpack3":
			case "com.ralnovan.fdus.coinpack3":
				special_Pack = RALVENIXGameConstants.CoinPack_3;
				break;
			case "com.ralnovan.itfs.coinpack4":
			case "com.ralnovan.fdus.coinpack4":
				special_Pack = RALVENIXGameConstants.CoinPack_4;
				break;
			case "com.ralnovan.itfs.coinpack5":
			case "com.ralnovan.fdus.coinpack5":
				special_Pack = RALVENIXGameConstants.CoinPack_5;
				break;
			case "com.ralnovan.itfs.coinpack6":
			case "com.ralnovan.fdus.coinpack6":
				special_Pack = RALVENIXGameConstants.CoinPack_6;
				break;
			case "com.ralnovan.itfs.coinpack7":
			case "com.ralnovan.fdus.coinpack7":
				special_Pack = RALVENIXGameConstants.CoinPack_7;
				break;
			}
		}
		catch
		{
		}
		return special_Pack;
	}

	/// <summary>
	/// Returns the display price for the promoted offer. The offers ids map in order to
	/// DynamicPrices 10 to 15, and any other id, including a coin pack id, falls back to slot 10.
	/// Unlike handleIAPPrize it has no try/catch, so a failure reading UpsellSequence reaches the
	/// caller.
	/// </summary>
	public string GetPurchaseCost()
	{
		string result = RALVENIXGameConstants.DynamicPrices[10].ToString();
		string text = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_id"];
		switch (text)
		{
		case "com.ralnovan.itfs.offers":
		case "com.ralnovan.fdus.offers":
			result = RALVENIXGameConstants.DynamicPrices[10].ToString();
			break;
		case "com.ralnovan.itfs.offers2":
		case "com.ralnovan.fdus.offers2":
			// Example: an offers2 id of either variant gives slot 11. Each higher offer number
			// moves one slot further.
			result = RALVENIXGameConstants.DynamicPrices[11].ToString();
			break;
		case "com.ralnovan.itfs.offers3":
		case "com.ralnovan.fdus.offers3":
			result = RALVENIXGameConstants.DynamicPrices[12].ToString();
			break;
		case "com.ralnovan.itfs.offers4":
		case "com.ralnovan.fdus.offers4":
			result = RALVENIXGameConstants.DynamicPrices[13].ToString();
			break;
		case "com.ralnovan.itfs.offers5":
		case "com.ralnovan.fdus.offers5":
			result = RALVENIXGameConstants.DynamicPrices[14].ToString();
			break;
		case "com.ralnovan.itfs.offers6":
		case "com.ralnovan.fdus.offers6":
			result = RALVENIXGameConstants.DynamicPrices[15].ToString();
			break;
		}
		return result;
	}

	/// <summary>
	/// isStoreLoaded follows whether this component is enabled. Unity also calls OnDisable when the
	/// object is destroyed, so closing the store clears the flag.
	/// </summary>
	private void OnEnable()
	{
		RALVENIXGameConstants.isStoreLoaded = true;
	}

	private void OnDisable()
	{
		RALVENIXGameConstants.isStoreLoaded = false;
	}

	/// <summary>
	/// Logs the remove-ads tap to both analytics paths and counts the view, then requests the
	/// purchase only if the network check passes. The logging and the IAP_VIEW_COUNT increment
	/// happen even when that check fails.
	/// </summary>
	public void BuyNoAds()
	{
		GAHelper.LogRichEvent("Get IAP Ad-Free Game Play");
		PlayerPrefs.SetInt("IAP_clicked", 1);
		// Labels use SE: with EventCount + 1 during an online contest and SD: with contestId + 1
		// otherwise. An EventCount of "4" therefore gives "SE:5". When InGameScript exists, its
		// current item and unlock cost are attached; otherwise NONE is sent.
		if (InGameScript.instance != null)
		{
			if (GameDatas.instance.onlineContest)
			{
				// int.Parse needs EventCount to hold digits. setValues sets it to "0" when it is
				// empty during an online contest.
				GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
			}
		}
		else if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
		}
		else
		{
			GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
		}
		// The iap_get details go out as separate calls under one event name: product, session
		// count, days since install, chapter and level, price, gameplays, source and position.
		GAHelper.LogFireBaseEvent("iap_get", "iap_name", "ads_free_gameplay", sendTrigger: false);
		GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
		GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
		}
		else
		{
			GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
		}
		// The price is whatever LocalizedPrizeRemoveAd shows at tap time.
		GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedPrizeRemoveAd.text.ToString(), sendTrigger: false);
		GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
		GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
		// Only the last event of this set passes sendTrigger: true.
		GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_noadsPosition, sendTrigger: true);
		RALVENIXGameConstants.IAP_VIEW_COUNT++;
		// The purchase starts only when EventButtonUtility.NetworkAvailable returns true. The
		// message and button label are passed to that call.
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			UnityIAPManager.instance.BuyProductID("com.ralnovan.itfs.removeads");
		}
	}

	/// <summary>
	/// Turns productid into a product id, records analytics for that product and asks
	/// UnityIAPManager to buy it. A productid of 10 means the promoted offer; any other value
	/// indexes RALVENIXGameConstants.purchaseIDs. Most branches also set IAP_COIN_TO_BE_ADDED, the
	/// coin amount tied to this request.
	/// </summary>
	public void buyProduct(int productid)
	{
		// For the promoted offer, currentOfferId is read from the entry's promoted_iap_cost value,
		// currentOfferCost gets the display price from GetPurchaseCost, and the reward comes from
		// handleIAPPrize.
		if (productid == 10)
		{
			currentOfferId = (string)PromotionsManager.UpsellSequence[currentOffer.ToString()]["promoted_iap_cost"];
			currentOfferCost = GetPurchaseCost();
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = handleIAPPrize();
		}
		else
		{
			// purchaseIDs is indexed directly, so productid must fall within that array.
			currentOfferId = RALVENIXGameConstants.purchaseIDs[productid];
		}
		// When there is no network this returns early, but the fields above have already been
		// updated, so currentOfferId still names this product afterwards.
		if (!EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			return;
		}
		// Ids not listed below, including offers2 to offers6, get no extra logging but are still
		// bought at the end. For them IAP_COIN_TO_BE_ADDED keeps the value set by the productid 10
		// step or by an earlier call.
		switch (currentOfferId)
		{
		// Unlock all only sends tap events under the asset event name. It sets no coin reward and
		// sends no iap_get events.
		case "com.ralnovan.fdus.unlockall":
		case "com.ralnovan.itfs.unlockall":
			GAHelper.LogEvent("Get IAP Unlock All Outfits", "Tap");
			GAHelper.LogRichEvent("Get IAP Unlock All Outfits");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP asset", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			break;
		// Sends the same GA events as BuyNoAds, without the iap_get events and without raising
		// IAP_VIEW_COUNT.
		case "com.ralnovan.fduds.removeads":
		case "com.ralnovan.itfs.removeads":
			GAHelper.LogRichEvent("Get IAP Ad-Free Game Play");
			// Within this switch, IAP_clicked is saved as 1 for every case except unlock all.
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Ad-Free Game Play", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			break;
		// The coin pack cases share one pattern: reward from CoinPack_n, a rich event and tap
		// events, then the iap_get parameters ending with position_no taken from that pack's
		// stored store position.
		case "com.ralnovan.fdus.coinpack1":
		case "com.ralnovan.itfs.coinpack1":
			// Replaces any reward set by the productid 10 step with this pack's fixed amount.
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_1;
			GAHelper.LogRichEvent("Get IAP Budget");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			// The item detail is attached only when InGameScript exists and its currentItem is not
			// empty; otherwise NONE is sent.
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "budget", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			// A pack bought as the promoted offer reports the offer's cost. A pack bought directly
			// reports its own price label.
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack1.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			// Position comes from store_budgetPosition. Each pack has its own stored position
			// field.
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_budgetPosition, sendTrigger: true);
			break;
		// Pack 2 follows the pack 1 pattern, using the Bargain names, bargain iap_name, the
		// LocalizedCoinPack2 price and store_bargainPosition.
		case "com.ralnovan.fdus.coinpack2":
		case "com.ralnovan.itfs.coinpack2":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_2;
			GAHelper.LogRichEvent("Get IAP Bargain");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "bargain", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack2.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_bargainPosition, sendTrigger: true);
			break;
		// Pack 3 uses the Steal names, steal iap_name, the LocalizedCoinPack3 price and
		// store_stealPosition.
		case "com.ralnovan.fdus.coinpack3":
		case "com.ralnovan.itfs.coinpack3":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_3;
			GAHelper.LogRichEvent("Get IAP Steal");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "steal", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack3.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_stealPosition, sendTrigger: true);
			break;
		// Pack 4 uses the Hot Deal names, hot_deal iap_name, the LocalizedCoinPack4 price and
		// store_hotdealPosition.
		case "com.ralnovan.fdus.coinpack4":
		case "com.ralnovan.itfs.coinpack4":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_4;
			GAHelper.LogRichEvent("Get IAP Hot Deal");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "hot_deal", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack4.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_hotdealPosition, sendTrigger: true);
			break;
		// Pack 5 uses the Super Sale names, super_sale iap_name, the LocalizedCoinPack5 price and
		// store_supersalePosition.
		case "com.ralnovan.fdus.coinpack5":
		case "com.ralnovan.itfs.coinpack5":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_5;
			GAHelper.LogRichEvent("Get IAP Super Sale");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "super_sale", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack5.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_supersalePosition, sendTrigger: true);
			break;
		// Pack 6 uses the Buys Everything names, buys_everything iap_name, the LocalizedCoinPack6
		// price and store_buyallPosition.
		case "com.ralnovan.fdus.coinpack6":
		case "com.ralnovan.itfs.coinpack6":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_6;
			GAHelper.LogRichEvent("Get IAP Buys Everything!");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "buys_everything", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack6.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_buyallPosition, sendTrigger: true);
			break;
		// Pack 7 uses the Value Pack names, value_pack iap_name, the LocalizedCoinPack7 price and
		// store_valuepackPosition.
		case "com.ralnovan.fdus.coinpack7":
		case "com.ralnovan.itfs.coinpack7":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = RALVENIXGameConstants.CoinPack_7;
			GAHelper.LogRichEvent("Get IAP Value Pack");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "value_pack", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedCoinPack7.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "source", FireBaseSource, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", RALVENIXGameConstants.store_valuepackPosition, sendTrigger: true);
			break;
		// The first offers id takes its reward from handleIAPPrize, which is the coin amount of
		// the pack promoted by currentOffer.
		case "com.ralnovan.fdus.offers":
		case "com.ralnovan.itfs.offers":
			RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = handleIAPPrize();
			GAHelper.LogRichEvent("Get Special Offer");
			PlayerPrefs.SetInt("IAP_clicked", 1);
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Get IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Get IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogFireBaseEvent("iap_get", "iap_name", "store_special_offer", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_get", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			if (productid == 10)
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", currentOfferCost.ToString(), sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_get", "iap_price", LocalizedSpecialPack.text.ToString(), sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_get", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			// The special offer sends a fixed source and position 1, instead of FireBaseSource and
			// a stored position.
			GAHelper.LogFireBaseEvent("iap_get", "source", "store_special_offer", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_get", "position_no", 1, sendTrigger: true);
			break;
		}
		// Every path that passes the network check reaches this purchase call, whether or not its
		// id matched a case above.
		Debug.Log("COIN_TO_BE_ADDED***********" + RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED);
		UnityIAPManager.instance.BuyProductID(currentOfferId);
	}

	/// <summary>
	/// Reports a finished purchase and refreshes the coin labels. The branch is chosen by
	/// currentOfferId from the last buyProduct call. isValid changes only the verified value and
	/// whether ad removal is applied. coinBalance is only read here, never changed.
	/// </summary>
	public void UpdateInventory(string purchasedItem, bool isValid)
	{
		GAHelper.LogEvent("Buy In-App Purchase", "Tap");
		// Unlock-all and remove-ads ids have no case here, so for them only the label refresh at
		// the end runs.
		switch (currentOfferId)
		{
		// For a verified purchase, packs 1 and 2 set removeAds and destroy the ads directly. They
		// do not raise GracePlay or change the removeAd button and its label the way
		// MangeRemoveAds does.
		case "com.ralnovan.fdus.coinpack1":
		case "com.ralnovan.itfs.coinpack1":
			GAHelper.LogRichEvent("Get IAP Budget");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Budget", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Budget", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			// These three GA events carry the gameplay count, install day and raw storeAccessed
			// text. The iap_buy source below uses the mapped FireBaseSource instead.
			GAHelper.LogEvent("Buy IAP Budget", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Budget", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Budget", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			// total_coins_earned carries this pack's amount, and total_coins_balance carries the
			// balance at this moment.
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_1, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_1);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "budget", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			// verified is 1 or 0 according to isValid. The rest of the event set is sent either
			// way.
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack1.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			// BUYCOUNTER is raised before it is sent, so the first purchase reports iap_count 1.
			// The same count is then stored as the bought_iap user property.
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			if (isValid)
			{
				RALVENIXGameConstants.removeAds = true;
				// The banner and exit ad ids are chosen by DeviceSize.isPhone, with one id for
				// phones and one for tablets.
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
			}
			break;
		case "com.ralnovan.fdus.coinpack2":
		case "com.ralnovan.itfs.coinpack2":
			GAHelper.LogRichEvent("Buy IAP Bargain");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Bargain", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Bargain", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Bargain", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Bargain", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Bargain", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_2, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_2);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "bargain", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack2.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			if (isValid)
			{
				RALVENIXGameConstants.removeAds = true;
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
				MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
			}
			break;
		// Pack 3 follows the pack 1 pattern with the Steal names and price label.
		case "com.ralnovan.fdus.coinpack3":
		case "com.ralnovan.itfs.coinpack3":
			GAHelper.LogRichEvent("Buy IAP Steal");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Steal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Steal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Steal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Steal", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Steal", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			// From pack 3 on, a verified purchase goes through MangeRemoveAds before the remaining
			// events. This also sets GracePlay to 1000 and marks the remove-ads button as
			// purchased.
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_3, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_3);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "steal", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack3.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		// Pack 4 follows the pack 3 pattern with the Hot Deal names and price label.
		case "com.ralnovan.fdus.coinpack4":
		case "com.ralnovan.itfs.coinpack4":
			GAHelper.LogRichEvent("Buy IAP Hot Deal");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Hot Deal", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Hot Deal", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Hot Deal", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Hot Deal", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Hot Deal", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_4, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_4);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "hot_deal", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack4.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		// Pack 5 follows the pack 3 pattern with the Super Sale names and price label.
		case "com.ralnovan.fdus.coinpack5":
		case "com.ralnovan.itfs.coinpack5":
			GAHelper.LogRichEvent("Buy IAP Super Sale");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Super Sale", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Super Sale", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Super Sale", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Super Sale", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Super Sale", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_5, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_5);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "super_sale", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack5.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		// Pack 6 follows the pack 3 pattern with the Buys Everything names and price label.
		case "com.ralnovan.fdus.coinpack6":
		case "com.ralnovan.itfs.coinpack6":
			GAHelper.LogRichEvent("Buy IAP Buys Everything");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Buys Everything", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Buys Everything", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Buys Everything", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Buys Everything", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Buys Everything", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_6, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_6);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "buys_everything", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack6.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		// Pack 7 follows the pack 3 pattern with the Value Pack names and price label.
		case "com.ralnovan.fdus.coinpack7":
		case "com.ralnovan.itfs.coinpack7":
			GAHelper.LogRichEvent("Buy IAP Value Pack");
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.CoinPack_7, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.CoinPack_7);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "value_pack", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedCoinPack7.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "source", FireBaseSource, sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		// All twelve offers ids share one branch. It reports Special_Pack as the coins earned and
		// LocalizedSpecialPack as the price, whichever offer number was bought.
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
			if (InGameScript.instance != null && InGameScript.instance.currentItem != string.Empty)
			{
				if (GameDatas.instance.onlineContest)
				{
					GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
				else
				{
					GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), InGameScript.instance.currentItem + "_" + InGameScript.instance.unlockCoin, 1L);
				}
			}
			else if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogEvent("Buy IAP Value Pack", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), "NONE", 1L);
			}
			else
			{
				GAHelper.LogEvent("Buy IAP Value Pack", "SD:" + (GameDatas.instance.contestId + 1), "NONE", 1L);
			}
			GAHelper.LogEvent("Buy IAP Value Pack", "Gameplays", RALVENIXGameConstants.GamePlayCount.ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Value Pack", "Install Day", DateMaster.instance.returnDays().ToString(), 1L);
			GAHelper.LogEvent("Buy IAP Value Pack", "Source", RALVENIXGameConstants.storeAccessed, 1L);
			if (isValid)
			{
				MangeRemoveAds();
			}
			GAHelper.LogFireBaseEvent("total_coins_earned", "iap_packs", RALVENIXGameConstants.Special_Pack, sendTrigger: false);
			GAHelper.UserProperty("total_coins_earned", RALVENIXGameConstants.Special_Pack);
			GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
			GAHelper.LogFireBaseEvent("iap_buy", "iap_name", "store_special_offer", sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "session", RALVENIXGameConstants.sessionCount, sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "days_since_install", DateMaster.instance.returnDays().ToString(), sendTrigger: false);
			if (isValid)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "verified", 0, sendTrigger: false);
			}
			if (GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_events", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", int.Parse(GameDatas.instance.EventCount) + 1, sendTrigger: false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("iap_buy", "chapter_name", "style_diary", sendTrigger: false);
				GAHelper.LogFireBaseEvent("iap_buy", "level", GameDatas.instance.contestId + 1, sendTrigger: false);
			}
			GAHelper.LogFireBaseEvent("iap_buy", "iap_price", LocalizedSpecialPack.text.ToString(), sendTrigger: false);
			GAHelper.LogFireBaseEvent("iap_buy", "gameplays", RALVENIXGameConstants.GamePlayCount, sendTrigger: false);
			// Like the matching iap_get event, the source is the fixed store_special_offer tag
			// rather than FireBaseSource.
			GAHelper.LogFireBaseEvent("iap_buy", "source", "store_special_offer", sendTrigger: false);
			RALVENIXGameConstants.BUYCOUNTER++;
			GAHelper.LogFireBaseEvent("iap_buy", "iap_count", RALVENIXGameConstants.BUYCOUNTER, sendTrigger: true);
			GAHelper.UserProperty("bought_iap", RALVENIXGameConstants.BUYCOUNTER);
			break;
		}
		// Pushes the current balance to this screen and to any other screen that is open.
		coinText.text = RALVENIXGameConstants.coinBalance.ToString();
		// Only the first of InGameScript, ScoreHandlerScript and ProfilePage that exists is
		// updated. The checks after this chain each run on their own.
		if (InGameScript.instance != null)
		{
			InGameScript.instance.totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
			// handleLockPanel is called once the in-game balance label holds the new value.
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
		// MainMenuScript has two coin labels. The balance is converted to text once and shared
		// between them.
		if (MainMenuScript.instance != null)
		{
			int num = RALVENIXGameConstants.coinBalance;
			string text2 = num.ToString();
			MainMenuScript.instance.totalCoinsEvents.text = text2;
			MainMenuScript.instance.totalCoinMainMenu.text = text2;
		}
		// Both event-list coin labels get the same converted text.
		if (OnlineEventsListsManager.instance != null)
		{
			string text3 = RALVENIXGameConstants.coinBalance.ToString();
			OnlineEventsListsManager.instance.totalCoinsVoteWin.text = text3;
			OnlineEventsListsManager.instance.totalCoinsEvents.text = text3;
		}
		// The offline list has a single coin label.
		if (OfflineEventsListsManager.instance != null)
		{
			OfflineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
		}
		// The reward screen's coin display is refreshed as well when it exists.
		if (RewardInterface.instance != null)
		{
			RewardInterface.instance.TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();
		}
	}

	/// <summary>
	/// Applies ad removal: sets removeAds, sets GracePlay to 1000, destroys the banner and exit ads
	/// for the current device size, and switches the remove-ads button to its purchased state.
	/// setValues uses the same GracePlay threshold, so the store keeps showing the purchased state
	/// when it reopens.
	/// </summary>
	public void MangeRemoveAds()
	{
		RALVENIXGameConstants.removeAds = true;
		RALVENIXGameConstants.GracePlay = 1000;
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubBannerPhoneID : RALVENIXGameConstants.mopubBannerTabID);
		MoPubAndroid.DestroyBanner(DeviceSize.isPhone() ? RALVENIXGameConstants.mopubExitAdPhoneID : RALVENIXGameConstants.mopubExitAdTabID);
		// Always true here because GracePlay was set to 1000 just above.
		if (RALVENIXGameConstants.GracePlay >= 1000)
		{
			removeAd.interactable = false;
			// Uses the same language-indexed purchased words as setValues. Any index not listed
			// gets the index 0 text.
			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				LocalizedPrizeRemoveAd.text = "Acheté";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				LocalizedPrizeRemoveAd.text = "Purchased";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				LocalizedPrizeRemoveAd.text = "gekauft";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				LocalizedPrizeRemoveAd.text = "Acquistati";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				LocalizedPrizeRemoveAd.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				LocalizedPrizeRemoveAd.text = "Comprado";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				LocalizedPrizeRemoveAd.text = "Telah Dibeli";
			}
			else
			{
				LocalizedPrizeRemoveAd.text = "Purchased";
			}
		}
	}

	public void updateDatabase()
	{
	}

	/// <summary>
	/// Unloads the additively loaded Store scene. Then, if an in-game screen exists and
	/// RALVENIXGameConstants.showTimeUpLoseScreen is set, asks TimeKeeper to show the end screen.
	/// </summary>
	public void closeStore()
	{
		GameMethods.unloadAdditive("Store");
		if (InGameScript.instance != null && RALVENIXGameConstants.showTimeUpLoseScreen)
		{
			TimeKeeper.instance.ShowEndScreen();
		}
	}
}
