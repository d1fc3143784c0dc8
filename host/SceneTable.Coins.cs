// Coin scenes: the Store, the PromotionPopUp, and the coin parts of the PopUp and ScoreScene scenes.
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	/// <summary>
	/// Ties the Store and PromotionPopUp scene names to the builders below.
	/// </summary>
	static void RegisterCoins()
	{
		EngineHost.RegisterScene("Store", StoreScene);
		EngineHost.RegisterScene("PromotionPopUp", PromotionPopUpScene);
	}

	// A plain child object (every transform is a RectTransform).
	private static RectTransform Slot(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		// SetParent with worldPositionStays false keeps the new object's local values; a null
		// parent leaves it at the scene root.
		go.transform.SetParent(parent, false);
		// The cast holds because every transform here is a RectTransform, as the comment above
		// says.
		return (RectTransform)go.transform;
	}

	private static void StoreScene()
	{
		// The Store component sits on an object under a root slot named PurchasePanel, not at the
		// scene root itself.
		Store store = Add<Store>("Store", Slot("PurchasePanel", null));
		Transform t = store.transform;
		store.coinText = Add<Text>("coinText", t);
		store.unlockAll = Add<Button>("unlockAll", t);
		store.LocalizedPrizeUnlockAll = Add<Text>("LocalizedPrizeUnlockAll", store.unlockAll.transform);
		store.removeAd = Add<Button>("removeAd", t);
		store.LocalizedPrizeRemoveAd = Add<Text>("LocalizedPrizeRemoveAd", store.removeAd.transform);
		StoreShuffle shuffle = Add<StoreShuffle>("StoreShuffle");
		shuffle.allSlotPositions = new Vector2[9];
		// Nine positions stacked 200 units apart going down: index 0 is (0, 0) and index 8 is (0,
		// -1600).
		for (int i = 0; i < 9; i++)
		{
			shuffle.allSlotPositions[i] = new Vector2(0f, -200f * i);
		}
		shuffle.MainHolder = Slot("MainHolder", shuffle.transform);
		shuffle.special_offer = Slot("special_offer", shuffle.MainHolder);
		Transform offer = shuffle.special_offer;
		// The special offer's texts and image all hang from special_offer, so show lists them
		// under MainHolder/special_offer.
		store.specialPack = Add<Text>("specialPack", offer);
		store.LocalizedSpecialPack = Add<Text>("LocalizedSpecialPack", offer);
		store.offer_price = Add<Text>("offer_price", offer);
		store.actual_price = Add<Text>("actual_price", offer);
		store.timerText = Add<Text>("timerText", offer);
		store.storeRawImage = Add<RawImage>("storeRawImage", offer);
		shuffle.slot_moreOffer = Slot("slot_moreOffer", shuffle.MainHolder);
		shuffle.otherPacks = Slot("otherPacks", shuffle.MainHolder);
		// The packs: slot, coin label, price label (pack N is coinPack_N).
		shuffle.slot_buyAll = Pack("slot_buyAll", shuffle.otherPacks, out store.coinPack_6, out store.LocalizedCoinPack6);
		shuffle.slot_valuePack = Pack("slot_valuePack", shuffle.otherPacks, out store.coinPack_7, out store.LocalizedCoinPack7);
		shuffle.slot_superSale = Pack("slot_superSale", shuffle.otherPacks, out store.coinPack_5, out store.LocalizedCoinPack5);
		shuffle.slot_hotDeal = Pack("slot_hotDeal", shuffle.otherPacks, out store.coinPack_4, out store.LocalizedCoinPack4);
		shuffle.slot_steal = Pack("slot_steal", shuffle.otherPacks, out store.coinPack_3, out store.LocalizedCoinPack3);
		shuffle.slot_bargain = Pack("slot_bargain", shuffle.otherPacks, out store.coinPack_2, out store.LocalizedCoinPack2);
		shuffle.slot_budget = Pack("slot_budget", shuffle.otherPacks, out store.coinPack_1, out store.LocalizedCoinPack1);
		// The no-ads slot is a bare slot with no coin or price label.
		shuffle.slot_noAds = Slot("slot_noAds", shuffle.otherPacks);
		Add<iOSStoreInformationToggle>("iOSStoreInformationToggle");
	}

	/// <summary>
	/// Each slot's two labels are named "coins" and "price" in every pack, so only the slot name in
	/// their path tells them apart.
	/// </summary>
	private static RectTransform Pack(string name, Transform parent, out Text coins, out Text price)
	{
		RectTransform slot = Slot(name, parent);
		coins = Add<Text>("coins", slot);
		price = Add<Text>("price", slot);
		return slot;
	}

	private static void PromotionPopUpScene()
	{
		PromotionsManager promo = Add<PromotionsManager>("PromotionsManager");
		Transform t = promo.transform;
		// The image URL starts empty, not null.
		promo.imageURL = string.Empty;
		promo.iap_panel = Panel("IAP", t);
		promo.IAPCOIN = Add<Text>("IAPCOIN", promo.iap_panel.transform);
		promo.IAPPRIZE = Add<Text>("IAPPRIZE", promo.iap_panel.transform);
		promo.IAPRawImage = Add<RawImage>("IAPRawImage", promo.iap_panel.transform);
		promo.also_play_panel = Panel("AlsoPlay", t);
		promo.AlsoPlayRawImage = Add<RawImage>("AlsoPlayRawImage", promo.also_play_panel.transform);
		promo.upsell_panel = Panel("UpSell", t);
		promo.multipleUpsellOffers_panel = Panel("MultipleUpsellOffers", t);
		// One offer panel per entry of DateMaster.specialOfferSeconds, so the five arrays below
		// line up by index with it.
		int n = DateMaster.specialOfferSeconds.Length;
		promo.multipleOffers = new GameObject[n];
		promo.multipleOfferImage = new RawImage[n];
		promo.multipleOfferTimeText = new Text[n];
		promo.offer_price = new Text[n];
		promo.actual_price = new Text[n];
		for (int i = 0; i < n; i++)
		{
			// Panels are numbered from 1 while arrays count from 0, so "offer1" sits at index 0;
			// each panel starts inactive.
			Transform offer = Panel("offer" + (i + 1), promo.multipleUpsellOffers_panel.transform).transform;
			promo.multipleOffers[i] = offer.gameObject;
			promo.multipleOfferImage[i] = Add<RawImage>("image", offer);
			promo.multipleOfferTimeText[i] = Add<Text>("time", offer);
			promo.offer_price[i] = Add<Text>("offer_price", offer);
			promo.actual_price[i] = Add<Text>("actual_price", offer);
		}
	}

	// PopUp: each coin panel's texts and buttons inside it.
	private static void CoinsPopUp(PopUp popup)
	{
		// Reads panels that PopUpScene assigns through reflection, so it has to run after that
		// loop.
		Transform mode = popup.unlockStyleEvent.transform;
		popup.styleEventUnlockCoin = Add<Text>("styleEventUnlockCoin", mode);
		popup.styleDiaryunlocked = Add<Text>("styleDiaryunlocked", mode);
		popup.styleEventunlocked = Add<Text>("styleEventunlocked", mode);
		popup.styleEventCoin = Add<Text>("styleEventCoin", mode);
		popup.unlockNowButton = Add<Button>("unlockNowButton", mode);
		popup.PlayNowButton = Add<Button>("PlayNowButton", mode);
		Transform vote = popup.unlockVote.transform;
		popup.voteCoin = Add<Text>("voteCoin", vote);
		popup.voteUnlockCoin = Add<Text>("voteUnlockCoin", vote);
		Transform winner = popup.unlockWinner.transform;
		popup.WinnerCoin = Add<Text>("WinnerCoin", winner);
		popup.winnerUnlockCoin = Add<Text>("winnerUnlockCoin", winner);
		Transform poor = popup.notEnoughCoin.transform;
		popup.notEnoughCoinText = Add<Text>("notEnoughCoinText", poor);
		popup.styleEventText1 = Add<Text>("styleEventText1", poor);
		popup.styleEventText2 = Add<Text>("styleEventText2", poor);
		popup.BonusCoinText = Add<Text>("BonusCoinText", popup.levelBonus.transform);
	}

	// ScoreScene: the end-screen offer (hidden until chosen) and the cross-promotion banners.
	private static void CoinsScoreScene()
	{
		// The two offer panels start inactive, so their timers and prices stay out of show until
		// the code opens one.
		EndScreenOffer offer = Add<EndScreenOffer>("EndScreenOffer");
		offer.offerSinglePlayer = Panel("offerSinglePlayer", offer.transform);
		offer.offerMultiplayer = Panel("offerMultiplayer", offer.transform);
		Transform single = offer.offerSinglePlayer.transform;
		offer.timerTextOffline = Add<Text>("timerTextOffline", single);
		offer.offline_offer_price = Add<Text>("offline_offer_price", single);
		offer.offline_actual_price = Add<Text>("offline_actual_price", single);
		offer.offerButtonOffline = Add<RawImage>("offerButtonOffline", single);
		Transform multi = offer.offerMultiplayer.transform;
		offer.timerTextOnline = Add<Text>("timerTextOnline", multi);
		offer.online_offer_price = Add<Text>("online_offer_price", multi);
		offer.online_actual_price = Add<Text>("online_actual_price", multi);
		offer.offerButtonOnline = Add<RawImage>("offerButtonOnline", multi);
		// Both cross-promotion scripts are added at the scene root with no fields set.
		Add<AlsoPlayManager>("AlsoPlayManager");
		Add<DynamicAlsoPlay>("DynamicAlsoPlay");
	}
}
