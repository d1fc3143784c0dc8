/*
 * Drives one thumbnail tile in the asset purchase screen. initObject loads the thumbnail and
 * chooses one of three states: priced, owned or free. It also wires the tile's button to match
 * that state. A click clears the selection on every thumbnail and marks this one. A priced click
 * then writes the cost and item id into static GameDatas fields and shows the popup in its
 * affordable or not-affordable form. initObject must run before a click, since the handlers read
 * the id and cost it stores.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Com.Ralnevo.G2W;

public class BuyBotLook : MonoBehaviour {
	/// <summary>
	/// The item image.
	/// </summary>
	public Image itemImage;
	/// <summary>
	/// The owned patch.
	/// </summary>
	public Image ownedPatch;
	/// <summary>
	/// The coin patch.
	/// </summary>
	public Image coinPatch;
	/// <summary>
	/// The selection patch.
	/// </summary>
	public Image selectionPatch;
	/// <summary>
	/// The coins.
	/// </summary>
	public Text coins;

	/// <summary>
	/// The table.
	/// </summary>
	private Table table;
	/// <summary>
	/// The item identifier.
	/// </summary>
	private string itemId;
	/// <summary>
	/// The this object.
	/// </summary>
	private RectTransform thisObject;
	/// <summary>
	/// The coin to unlock.
	/// </summary>
	private int coinToUnlock;
	/// <summary>
	/// The button.
	/// </summary>
	private Button button;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		thisObject = gameObject.GetComponent<RectTransform>();
	}

	/// <summary>
	/// Removes the selection.
	/// </summary>
	public void removeSelection()
	{
		// Hides the "selection" child of every thumbnail in AssetPurchase so that only the tile
		// clicked next shows as selected. GetComponentInChildren<Transform>() returns the object's
		// own transform, so Find looks among its direct children.
		foreach (GameObject img in AssetPurchase.instance.thumbnailsGameObject)
		{
			Transform child = img.GetComponentInChildren<Transform>().Find("selection");

			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the free tag.
	/// </summary>
	public void showFreeTag()
	{
		removeSelection();
		selectionPatch.gameObject.SetActive(true);
		if (AssetPurchase.instance != null)
		{
			AssetPurchase.instance.enoughCoinPopup.SetActive(false);
			AssetPurchase.instance.freeItemTag.SetActive(true);
		}
	}

	/// <summary>
	/// Purchases the item.
	/// </summary>
	public void purchaseItem()
	{
		removeSelection();
		selectionPatch.gameObject.SetActive(true);
		if (AssetPurchase.instance != null)
		{
			AssetPurchase.instance.freeItemTag.SetActive(false);
		}
		// These static values are what the purchase flow reads after this tile. Affordability uses
		// a strict greater-than: with cost 50 and balance 50 the else branch runs and Buy Now is
		// shown.
		GameDatas.unlockCost = this.coinToUnlock;
		GameDatas.currentItem = this.itemId;

		if (coinToUnlock > G2WGameConstants.coinBalance)
		{
			if (AssetPurchase.instance != null)
			{
				AssetPurchase.instance.enoughCoinPopup.SetActive(true);
				AssetPurchase.instance.buyNowButton.SetActive(false);
				AssetPurchase.instance.handleNotEnoughCoinText();
			}
		}
		else
		{
			if (AssetPurchase.instance != null)
			{
				AssetPurchase.instance.enoughCoinPopup.SetActive(true);
				AssetPurchase.instance.handleEnoughCoinText();
				AssetPurchase.instance.buyNowButton.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Inits the object.
	/// </summary>
	/// <param name="itemName">Item name.</param>
	/// <param name="unlockCoin">Unlock coin.</param>
	/// <param name="thumbLocation">Thumb location.</param>
	public void initObject(string itemName, int unlockCoin, string thumbLocation)
	{
		// itemName is split on '_'. The first part picks the category count, and the last part is
		// parsed as the model number. For "top_12" with topCount 10, 12 > 10, so the sprite comes
		// from a persistent file instead of bundled resources. An unknown prefix leaves
		// availableItem at its previous value.
		string[] modelNumber = itemName.Split('_');
		int modelNo = int.Parse(modelNumber[modelNumber.Length - 1]);
		switch (modelNumber[0]) {
		case "top":
				InGameScript.availableItem = G2WGameConstants.topCount;
			break;
		case "bottom":
				InGameScript.availableItem = G2WGameConstants.pantCount;
			break;
		case "dress":
				InGameScript.availableItem = G2WGameConstants.dressCount;
			break;
		case "swim":
				InGameScript.availableItem = G2WGameConstants.beachCount;
			break;
		case "accessory":
				InGameScript.availableItem = G2WGameConstants.accessoryCount;
			break;
		case "jewellery":
				InGameScript.availableItem = G2WGameConstants.jewelleryCount;
			break;
		case "shoes":
				InGameScript.availableItem = G2WGameConstants.shoesCount;
			break;
		case "bag":
				InGameScript.availableItem = G2WGameConstants.bagCount;
			break;
		default:
			break;
		}
		if (modelNo <= InGameScript.availableItem) {
			itemImage.sprite = ResourceLoader.Load (thumbLocation);
		} else {
			itemImage.sprite = ResourceLoader.loadPersistantFile(thumbLocation,null);
		}

		// A tile with no loadable sprite is hidden rather than shown blank.
		if (itemImage.sprite == null) {
			gameObject.SetActive (false);
		}

		button = base.GetComponent<Button>();
		// The states are: not unlocked with a positive price shows coins and buys on click;
		// unlocked shows the owned badge and drops click handlers; otherwise, with a price of zero
		// or less, a click shows the free tag.
		if (!UserPrefs.isItemUnlockedByCoin (itemName) && unlockCoin > 0) {
			coins.text = unlockCoin.ToString ();
			button.onClick.AddListener (() =>
			{
				purchaseItem ();
			});
			ownedPatch.gameObject.SetActive (false);
			coinPatch.gameObject.SetActive (true);
		} else if (UserPrefs.isItemUnlockedByCoin (itemName)) {
			coins.text = string.Empty;
			ownedPatch.gameObject.SetActive (true);
			coinPatch.gameObject.SetActive (false);
			button.onClick.RemoveAllListeners ();
		} else {
			coins.text = string.Empty;
			ownedPatch.gameObject.SetActive (false);
			coinPatch.gameObject.SetActive (false);
			button.onClick.AddListener (() => {
				showFreeTag ();
			});
		}

		// These are stored last. purchaseItem reads them only when clicked, after init has
		// finished.
		this.itemId = itemName;
		this.coinToUnlock = unlockCoin;
	}
}
