/*
 * Builds the coin-purchase screen for lockable wardrobe items and completes a purchase. Start
 * registers the static instance, fills itemContainer through displayAllItems and shows the
 * balance. displayAllItems turns each non-hair entry of the first purchasable list into an item ID
 * and a coin price, then hands both to a BuyBotLook created from the prefab. handleEnoughCoinText
 * and handleNotEnoughCoinText switch the popup between a confirm message and the coin-pack store,
 * both built from GameDatas.unlockCost. unlockSpecificItem unlocks GameDatas.currentItem in its
 * database table, deducts the cost, logs analytics, rebuilds the list and refreshes balance labels
 * on other screens.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

using System.Collections.Generic;

using Prime31;


public class AssetPurchase : MonoBehaviour {

	public Text coinBalanceText;
	public Text coinRequiredText;
	public Text notenoughCoinText;
	public Text coinAvailable;
	public GameObject buyNowButton;
	public GameObject storeButton;
	public GameObject enoughCoinPopup;
	public GameObject lockedItemPrefab;
	public GameObject itemContainer;
	public GameObject currentTappedItem;
	public GameObject freeItemTag;
	/// <summary>
	/// Assigned in Start, so it holds the most recently started screen and is null until one has
	/// started.
	/// </summary>
	public static AssetPurchase instance;
	/// <summary>
	/// Rebuilt from empty on each displayAllItems call, with one entry per instantiated item in
	/// creation order.
	/// </summary>
	public List<GameObject> thumbnailsGameObject;
	/// <summary>
	/// Supplies the store patch, the IAP text and the coin-pack display that the two message
	/// methods toggle.
	/// </summary>
	public IngameCoinStore ingameCoinStore;
	
	// Use this for initialization
	void Start () {
		// Assigned before the item build, so anything reached during displayAllItems can already
		// find this screen through instance.
		instance = this;
		displayAllItems ();
		enoughCoinPopup.SetActive (false);
		GAHelper.LogFireBaseEvent("buy_these_items", "event_name", GameDatas.instance.eventName, false);
		GAHelper.LogFireBaseEvent("buy_these_items", "source", RALVENIXGameConstants.BotLookAccessed, true );
		// Shown once here; unlockSpecificItem writes the new balance into this label after each
		// purchase.
		coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString ();
	}

	public void displayAllItems()
	{
		//Destroying all the currently existing Purchasable Items to create new items
		foreach (Transform child in itemContainer.transform)
		{
			// Destroy takes effect at the end of the frame, so the old children still sit in
			// itemContainer while the new ones are added below them.
			Destroy(child.gameObject);
		}

		thumbnailsGameObject = new List<GameObject>();
		// Only the first list in purchasableItems is shown, and hair entries are skipped.
		foreach (var purchasableItem in GameDatas.instance.purchasableItems[0])
		{
			if (purchasableItem.getCategory() != MyGame.Category.Hair)
			{
				string thumbnailPath = purchasableItem.getThumbnailPath();
				string[] indexTemp = thumbnailPath.Split('_');
				// The last underscore-separated part of the full thumbnail path must be an
				// integer, or int.Parse throws and the build stops with only the earlier items
				// created.
				int idx = int.Parse(indexTemp[indexTemp.Length - 1]);
				string itemID;
				// Matches the text before the first underscore of the whole path; a prefix with no
				// case leaves InGameScript.availableItem at its previous value.
				switch (indexTemp[0])
				{
					case "top":
						InGameScript.availableItem = RALVENIXGameConstants.topCount;
						break;
					case "bottom":
						InGameScript.availableItem = RALVENIXGameConstants.pantCount;
						break;
					case "dress":
						InGameScript.availableItem = RALVENIXGameConstants.dressCount;
						break;
					case "swim":
						InGameScript.availableItem = RALVENIXGameConstants.beachCount;
						break;
					case "accessory":
						InGameScript.availableItem = RALVENIXGameConstants.accessoryCount;
						break;
					case "jewellery":
						InGameScript.availableItem = RALVENIXGameConstants.jewelleryCount;
						break;
					case "shoes":
						InGameScript.availableItem = RALVENIXGameConstants.shoesCount;
						break;
					case "bag":
						InGameScript.availableItem = RALVENIXGameConstants.bagCount;
						break;
                    case "prop":
						InGameScript.availableItem = RALVENIXGameConstants.propCount;
                        break;
				}

				// The ID joins the first and third underscore parts of the second '/' segment. For
				// a path 'a/top_x_3', paths[1] is 'top_x_3', paths2 is ['top','x','3'] and itemID
				// becomes 'top_3'. The path needs a '/' and at least three '_' parts after it, or
				// the indexing throws.
				string[] paths = purchasableItem.getThumbnailPath().Split('/');
				String path = paths[1];
				string[] paths2 = path.Split('_');
				string ItemId = string.Empty;
				ItemId = paths2[0] + '_' + paths2[2];
				itemID = ItemId;

				int lockValue;
				// Throws a FormatException when the third part is not numeric, for example
				// 'top_x_3a'.
				int currentIndex = int.Parse(paths2[2]);

				lockValue = getUnLockValue(itemID);
				// The price is written back to the item's score before its view is created.
				purchasableItem.score = lockValue;
                // Each item is parented under itemContainer, so the next rebuild can clear it with
                // the loop above.
                GameObject lockedItem = Instantiate(lockedItemPrefab, itemContainer.transform);

                thumbnailsGameObject.Add(lockedItem);
				BuyBotLook buyBotLook = lockedItem.GetComponent<BuyBotLook>();
				// BuyBotLook receives the derived ID, the price and the full, unsplit thumbnail
				// path.
				buyBotLook.initObject(itemID, lockValue, thumbnailPath);
            }
		}
	}

    /// <summary>
    /// Reads the 'coins' entry stored for the ID in itemCoinage as an int; when the lookup yields
    /// null, the price stays 0.
    /// </summary>
    private int getUnLockValue(string itemID)
    {
        int lockValue = 0;
        if (GameDatas.instance.itemCoinage[itemID] != null)
        {
            lockValue = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
        }
        return lockValue;
    }

	/// <summary>
	/// Sets up the confirm state. It shows the required-coins line and hides the not-enough line,
	/// the store patch and the IAP text. It then writes balance and cost sentences chosen by
	/// currentLanguage, and any value without a branch gets the English default. For example,
	/// balance 250 and unlockCost 100 give 'You've 250 coins.' and 'You need 100 coins to buy this
	/// item...' in the default branch.
	/// </summary>
	public void handleEnoughCoinText()
	{
		notenoughCoinText.gameObject.SetActive (false);
		coinRequiredText.gameObject.SetActive (true);
		ingameCoinStore.ingameStorePatch.SetActive (false);
		ingameCoinStore.IAPText.SetActive (false);
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
			coinRequiredText.text = "Vous avez besoin de " + GameDatas.unlockCost
			+ " pièces pour acheter cet article.Aimeriez-vous l'acheter?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
			coinRequiredText.text = "You need " + GameDatas.unlockCost
			+ " coins to buy this item. Would you like to buy it?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
			coinRequiredText.text = "Du brauchst " + GameDatas.unlockCost
			+ " Münzen, um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
			coinRequiredText.text = "Hai bisogno di " + GameDatas.unlockCost
			+ " monete per acquistare questo oggetto.Vuoi acquistarlo?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
			coinRequiredText.text = "Necesitas " + GameDatas.unlockCost
			   + " cmonedas para comprar este objeto.¿Quieres comprarlo?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
			coinRequiredText.text = "You need " + GameDatas.unlockCost
			+ " coins to buy this item. Would you like to buy it?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			coinBalanceText.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет";
			coinRequiredText.text = "Вам нужно " + GameDatas.unlockCost
			+ " монет, чтобы купить этот предмет. Хотите его купить?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			coinBalanceText.text = " " + RALVENIXGameConstants.coinBalance + " Altının Var.";
			coinRequiredText.text = "Bu eşyanın fiyatı " + GameDatas.unlockCost
			+ " Bu eşyayı almak için altına ihtiyacın var. Satın almak ister misin?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 9)
		{
			coinBalanceText.text = "あなたは " + RALVENIXGameConstants.coinBalance + " 個のコインを持っています";
			coinRequiredText.text = "このアイテムを購入するには " + GameDatas.unlockCost
			+ " コインが必要です。購入しますか。";

		}
		else if (RALVENIXGameConstants.currentLanguage == 10)
		{
			coinBalanceText.text = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币";
			coinRequiredText.text = "您需要 " + GameDatas.unlockCost + " 硬币购买此物品。您确定要买吗？";

		}
		else
		{
			coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
			coinRequiredText.text = "You need " + GameDatas.unlockCost
			+ " coins to buy this item. Would you like to buy it?";

		}
	}

	/// <summary>
	/// Sets up the buy-more state. It activates the store patch, asks ingameCoinStore to display
	/// coin packs, and then builds a localized cost prompt branch by branch in the same way as the
	/// confirm text.
	/// </summary>
	public void handleNotEnoughCoinText()
	{
		ingameCoinStore.ingameStorePatch.SetActive (true);
		ingameCoinStore.displayCoinPack();
		notenoughCoinText.gameObject.SetActive (true);
		coinRequiredText.gameObject.SetActive (false);
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			coinBalanceText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.";
			notenoughCoinText.text = "Cet article coûte " + GameDatas.unlockCost 
			+ " pièces. Acheter plus?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
			notenoughCoinText.text = "This item costs " + GameDatas.unlockCost 
			+ " coins. Buy more?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			coinBalanceText.text = "Du hast " + RALVENIXGameConstants.coinBalance + " coins.";
			notenoughCoinText.text = "Dieses Kleidungsstück kostet  " + GameDatas.unlockCost
			+ " Münzen. Kauf mehr?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			coinBalanceText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.";
			notenoughCoinText.text = "Questo oggetto costa " + GameDatas.unlockCost 
			+ " monete. Compra di più?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			coinBalanceText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.";
			notenoughCoinText.text = "Este objeto cuesta " + GameDatas.unlockCost 
			+ " monedas. ¿Comprar más?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			coinBalanceText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.";
			notenoughCoinText.text = "Este item custa " + GameDatas.unlockCost
			+ " moedas. Compre mais?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			coinBalanceText.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет";
			notenoughCoinText.text = "Этот предмет стоит " + GameDatas.unlockCost
			+ " монет, чтобы купить этот предмет. Хотите его купить?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			coinBalanceText.text = " " + RALVENIXGameConstants.coinBalance + " Altının Var.";
			notenoughCoinText.text = "Bu eşyanın fiyatı " + GameDatas.unlockCost
			+ " Bu eşyayı almak için altına ihtiyacın var. Satın almak ister misin?";

		}
		else if (RALVENIXGameConstants.currentLanguage == 9)
		{
			coinBalanceText.text = "あなたは " + RALVENIXGameConstants.coinBalance + " 個のコインを持っています";
			notenoughCoinText.text = "このアイテムの費用 " + GameDatas.unlockCost
			+ " コインもっと購入する？";

		}
		else if (RALVENIXGameConstants.currentLanguage == 10)
		{
			coinBalanceText.text = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币";
			notenoughCoinText.text = "这物品价格是 " + GameDatas.unlockCost + " 硬币。购买更多？";

		}
		else
		{
			coinBalanceText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.";
			notenoughCoinText.text = "This item costs " + GameDatas.unlockCost 
			+ " coins. Buy more?";

		}
		// The cost prompt moves into coinBalanceText and the not-enough label is emptied, which
		// replaces the balance sentence built above. With unlockCost 150, the default branch
		// leaves the balance label reading 'This item costs 150 coins. Buy more?'.
		coinBalanceText.text = notenoughCoinText.text;
		notenoughCoinText.text = string.Empty;
	}

	/// <summary>
	/// Unloads the additive AssetPurchase scene; GameMethods swallows any exception from the
	/// unload.
	/// </summary>
	public void onCloseClick()
	{
		GameMethods.unloadAdditive("AssetPurchase");
	}

	/// <summary>
	/// Hides the confirm popup and loads Store additively on top; any exception is ignored, and the
	/// popup stays hidden.
	/// </summary>
	public void openStore()
	{
		try
		{
			enoughCoinPopup.SetActive (false);
			GameMethods.loadAdditive ("Store");
		}
		catch { }
	}

	/// <summary>
	/// Completes the purchase of GameDatas.currentItem at GameDatas.unlockCost, both of which must
	/// be set before this call. The part of the ID before the first underscore, for example 'top'
	/// from 'top_3', selects the table. No balance check happens here, so the cost is subtracted
	/// whatever the current balance is.
	/// </summary>
	public void unlockSpecificItem()
	{
		GooglePlus.Achievement(RALVENIXGameConstants.IFS_SEE_WINNER);

		enoughCoinPopup.SetActive (false);
		string[] info = GameDatas.currentItem.Split ('_');

		GAHelper.LogFireBaseEvent("assets", "buy_now", 1, false);

		// The logged level is one past EventCount for online contests and one past contestId
		// otherwise; EventCount must parse as an integer.
		if (GameDatas.instance.onlineContest) {
			GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events", false);
			GAHelper.LogFireBaseEvent("assets", "level", int.Parse(GameDatas.instance.EventCount)+1, false);
		} else {
			GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary" , false);
			GAHelper.LogFireBaseEvent("assets", "level", GameDatas.instance.contestId+1 , false);
		}

		GAHelper.LogFireBaseEvent("assets", "coin_value", GameDatas.unlockCost, false);
		GAHelper.LogFireBaseEvent("assets", "asset_id", GameDatas.currentItem , false);

		// Coins count as bought when BoughtCoin reaches 80% of the cost. With unlockCost 100, a
		// BoughtCoin of 80 logs 'bought' and 79 logs 'earned'.
		if (RALVENIXGameConstants.BoughtCoin >= GameDatas.unlockCost * 0.8f)
			GAHelper.LogFireBaseEvent("assets", "coin_source", "bought", false);
		else
			GAHelper.LogFireBaseEvent("assets", "coin_source", "earned", false);

        GAHelper.LogFireBaseEvent("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed, true);
		string itemName = info[0];
		// Renames only the analytics name, so 'pant' logs as 'bottom' and 'beach' logs as 'swim';
		// the table switch below still uses the raw lowercased prefix.
		switch (itemName.ToLower())
		{
			case "pant": itemName = "bottom"; break;
			case "beach": itemName = "swim"; break;
		}
		GAHelper.LogFireBaseEvent("assets", "item_name", itemName , false);

		// Marks the first row whose scoreMap equals the item as unlocked and saves it.
		switch (info[0].ToLower())
		{
			// Each case stops at the first matching row, so any later rows with the same scoreMap
			// stay locked. A prefix with no case, or a table with no matching row, updates
			// nothing, yet the coins are still taken below.
			case "dress":
				foreach (DressTable dress in GameDatas.instance.dresses)
				{
					if (dress.scoreMap.Equals(GameDatas.currentItem))
					{
						dress.lockState = "unlocked";
						GameDatas.instance.connection.Update(dress);
						break;
					}
				}
				break;
			case "top":
				foreach (TopTable top in GameDatas.instance.tops)
				{
					if (top.scoreMap.Equals(GameDatas.currentItem))
					{
						top.lockState = "unlocked";
						GameDatas.instance.connection.Update(top);
						break;
					}
				}
				break;
			case "bottom":
				foreach (PantTable pant in GameDatas.instance.pants)
				{
					if (pant.scoreMap.Equals(GameDatas.currentItem))
					{
						pant.lockState = "unlocked";
						GameDatas.instance.connection.Update(pant);
						break;
					}
				}
				break;
			case "shoes":
				foreach (ShoeTable shoe in GameDatas.instance.shoes)
				{
					if (shoe.scoreMap.Equals(GameDatas.currentItem))
					{
						shoe.lockState = "unlocked";
						GameDatas.instance.connection.Update(shoe);
						break;
					}
				}
				break;
			case "jewellery":
				foreach (JewelleryTable jewellery in GameDatas.instance.jewelleries)
				{
					if (jewellery.scoreMap.Equals(GameDatas.currentItem))
					{
						jewellery.lockState = "unlocked";
						GameDatas.instance.connection.Update(jewellery);
						break;
					}
				}
				break;
			case "bag":
				foreach (BagTable bag in GameDatas.instance.bags)
				{
					if (bag.scoreMap.Equals(GameDatas.currentItem))
					{
						bag.lockState = "unlocked";
						GameDatas.instance.connection.Update(bag);
						break;
					}
				}
				break;
			case "accessory":
				foreach (AccTable acc in GameDatas.instance.accessories)
				{
					if (acc.scoreMap.Equals(GameDatas.currentItem))
					{
						acc.lockState = "unlocked";
						GameDatas.instance.connection.Update(acc);
						break;
					}
				}
				break;
			case "swim":
				foreach (BeachTable beach in GameDatas.instance.beachwears)
				{
					if (beach.scoreMap.Equals(GameDatas.currentItem))
					{
						beach.lockState = "unlocked";
						GameDatas.instance.connection.Update(beach);
						break;
					}
				}
				break;
            case "prop":
                foreach (PropTable prop in GameDatas.instance.prop)
                    {
                        if (prop.scoreMap.Equals(GameDatas.currentItem))
                        {
                            prop.lockState = "unlocked";
                            GameDatas.instance.connection.Update(prop);
                            break;
                        }
                    }
                break;
        }

		GAHelper.spendVirtualCurrency (GameDatas.unlockCost, info[0].ToLower());
		if (GameDatas.instance.onlineContest)
		{
			// The label joins the item and its cost with '_', for example 'top_3_100', under an
			// 'SE:' or 'SD:' level prefix.
			GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1),GameDatas.currentItem + '_' + GameDatas.unlockCost, 1);
		}
		else
		{
			GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), GameDatas.currentItem + '_' + GameDatas.unlockCost, 1);
		}

		// The balance, lifetime spend and closet value all move by the same cost.
		RALVENIXGameConstants.coinBalance -= GameDatas.unlockCost;
        RALVENIXGameConstants.totalCoinSpent += GameDatas.unlockCost;
        RALVENIXGameConstants.totalClosetValue += GameDatas.unlockCost;
		GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
		GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);

		// Closet value: total cost of items present in user wardrobe
		GAHelper.UserProperty("total_closet_value", RALVENIXGameConstants.totalClosetValue);
		// Counts remaining locked items; reaching zero or below grants the unlock-all achievement
		// further down.
		RALVENIXGameConstants.lockedItemCount--;

		RALVENIXGameConstants.ItemUnlockCounter++;
		// The >= test sets voteHundredDesign and requests the achievement again on every purchase
		// after the hundredth.
		if (RALVENIXGameConstants.ItemUnlockCounter >= 100)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_100_DESIGNS);
			RALVENIXGameConstants.voteHundredDesign = true;
		}

		GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);
		if (RALVENIXGameConstants.lockedItemCount  <= 0)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT);
			RALVENIXGameConstants.unlockedAll = true;
		}

		RALVENIXGameConstants.UpdateItemOnCloud (GameDatas.currentItem);
		// Stores the item at outfitUnlockCount, so the array needs a free slot there; otherwise
		// the assignment throws before the count is increased.
		RALVENIXGameConstants.unlockedOutfits[RALVENIXGameConstants.outfitUnlockCount] = GameDatas.currentItem;
		RALVENIXGameConstants.outfitUnlockCount++;

		// Rebuilds the whole item list after the purchase has been recorded.
		displayAllItems();

		coinAvailable.text = RALVENIXGameConstants.coinBalance.ToString ();

		// Update coin balance on other screens
		if (ProfilePage.instance != null)
			ProfilePage.instance.coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
		// ProfilePage is updated on its own. Of the other three screens, only the first one with a
		// live instance gets the new balance, and the main menu sets both of its labels.
		if (ScoreHandlerScript.instance != null)
			ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
		else if (OnlineEventsListsManager.instance != null)
			OnlineEventsListsManager.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
		else if (MainMenuScript.instance != null)
			MainMenuScript.instance.totalCoinMainMenu.text = MainMenuScript.instance.totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();

	}
}
