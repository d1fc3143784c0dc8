using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

// The billing client, kept from the Preloader. BuyProductID buys a consumable product for the
// screen that asked (Store, CoinPackHandler, EndScreenOffer or PromotionsManager); on a paid
// purchase it credits IAP_COIN_TO_BE_ADDED, which that screen set just before, then calls the
// screen's UpdateInventory(id, isValid). A paid no-ads also calls the Store's or CoinPackHandler's
// MangeRemoveAds, and a paid unlock-all sets unlockAllOutfits (no UpdateInventory grants either).
// A declined or failed purchase credits nothing and calls nothing back; either way the staged
// coins are cleared, so that a later purchase that stages none (no-ads, unlock-all) credits none.
public class UnityIAPManager : MonoBehaviour, IStoreListener
{
	private enum Buyer
	{
		None,
		Store,
		CoinPack,
		EndScreenOffer,
		SpecialOffer,
		Promotion
	}

	public static UnityIAPManager instance;

	private IStoreController storeController;
	private readonly List<string> productIds = new List<string>();
	private string pendingProductId;
	private Buyer buyer;
	private MonoBehaviour buyerScreen;

	void Awake()
	{
		if (UnityIAPManager.instance != null && UnityIAPManager.instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		UnityIAPManager.instance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	void Start()
	{
		if (this.storeController == null)
		{
			this.InitializePurchasing();
		}
	}

	// Registers the store's products: the coin packs and offers of purchaseIDs, no-ads, and any
	// other id a screen has asked for (offers named by the promotion data).
	private void InitializePurchasing()
	{
		if (RALVENIXGameConstants.purchaseIDs != null)
		{
			foreach (string id in RALVENIXGameConstants.purchaseIDs)
			{
				this.addProductId(id);
			}
		}
		this.addProductId("com.ralnovan.itfs.removeads");
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		foreach (string id in this.productIds)
		{
			builder.AddProduct(id, ProductType.Consumable);
		}
		UnityPurchasing.Initialize(this, builder);
	}

	private void addProductId(string id)
	{
		if (!string.IsNullOrEmpty(id) && !this.productIds.Contains(id))
		{
			this.productIds.Add(id);
		}
	}

	public void BuyProductID(string productId)
	{
		this.rememberBuyer(productId);
		RALVENIXGameConstants.ShowLog("BuyProductID: " + productId + " for " + this.buyer);
		if (this.storeController != null && this.storeController.products.WithID(productId) != null)
		{
			this.storeController.InitiatePurchase(productId);
			return;
		}
		// Not initialised yet, or an id the store was not told about: initialise again with it,
		// and buy once the store is ready.
		this.pendingProductId = productId;
		this.addProductId(productId);
		this.storeController = null;
		this.InitializePurchasing();
	}

	// The screen that asked is the open one whose chosen product is this id; PromotionsManager
	// buys either an upsell offer (the discounted id of the clicked offer) or a promotion.
	private void rememberBuyer(string productId)
	{
		this.buyer = Buyer.None;
		this.buyerScreen = null;
		if (PromotionsManager.instance != null && PromotionsManager.instance.promotedIAPID == productId)
		{
			this.buyerScreen = PromotionsManager.instance;
			this.buyer = this.isUpsellOffer(productId) ? Buyer.SpecialOffer : Buyer.Promotion;
		}
		else if (EndScreenOffer.instance != null && EndScreenOffer.instance.currentOfferId == productId)
		{
			this.buyerScreen = EndScreenOffer.instance;
			this.buyer = Buyer.EndScreenOffer;
		}
		else if (CoinPackHandler.instance != null && CoinPackHandler.instance.currentOfferId == productId)
		{
			this.buyerScreen = CoinPackHandler.instance;
			this.buyer = Buyer.CoinPack;
		}
		else if (Store.instance != null)
		{
			this.buyerScreen = Store.instance;
			this.buyer = Buyer.Store;
		}
	}

	private bool isUpsellOffer(string productId)
	{
		try
		{
			return (string)PromotionsManager.UpsellSequence[PromotionsManager.instance.OfferClicked.ToString()]["promoted_iap_cost"] == productId;
		}
		catch
		{
			return false;
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		RALVENIXGameConstants.ShowLog("UnityIAPManager: store ready");
		this.storeController = controller;
		if (this.pendingProductId != null)
		{
			string productId = this.pendingProductId;
			this.pendingProductId = null;
			this.storeController.InitiatePurchase(productId);
		}
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		RALVENIXGameConstants.ShowLog("UnityIAPManager: store initialisation failed: " + error);
		this.pendingProductId = null;
	}

	// A paid purchase: valid when it is the product the screen asked for. The coins are credited
	// before the screen's callback, which shows and reports the new balance.
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		string productId = args.purchasedProduct.definition.id;
		bool isValid = this.buyer != Buyer.None && this.productIds.Contains(productId);
		RALVENIXGameConstants.ShowLog("UnityIAPManager: purchased " + productId + ", valid " + isValid);
		if (isValid && RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED > 0)
		{
			RALVENIXGameConstants.coinBalance += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
			RALVENIXGameConstants.BoughtCoin += RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED;
		}
		RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = 0;
		if (isValid && productId.EndsWith(".unlockall"))
		{
			RALVENIXGameConstants.unlockAllOutfits = true;
		}
		switch (this.buyer)
		{
		case Buyer.Store:
			((Store)this.buyerScreen).UpdateInventory(productId, isValid);
			if (isValid && productId.EndsWith(".removeads"))
			{
				((Store)this.buyerScreen).MangeRemoveAds();
			}
			break;
		case Buyer.CoinPack:
			((CoinPackHandler)this.buyerScreen).UpdateInventory(productId, isValid);
			if (isValid && productId.EndsWith(".removeads"))
			{
				((CoinPackHandler)this.buyerScreen).MangeRemoveAds();
			}
			break;
		case Buyer.EndScreenOffer:
			((EndScreenOffer)this.buyerScreen).UpdateInventory(productId, isValid);
			break;
		case Buyer.SpecialOffer:
			((PromotionsManager)this.buyerScreen).UpdateSpecialOfferInventory(productId, isValid);
			break;
		case Buyer.Promotion:
			((PromotionsManager)this.buyerScreen).UpdatePromotionInventory(productId, isValid);
			break;
		}
		this.buyer = Buyer.None;
		this.buyerScreen = null;
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		RALVENIXGameConstants.ShowLog("UnityIAPManager: purchase of " + product.definition.id + " failed: " + reason);
		RALVENIXGameConstants.IAP_COIN_TO_BE_ADDED = 0;
		this.buyer = Buyer.None;
		this.buyerScreen = null;
	}
}
