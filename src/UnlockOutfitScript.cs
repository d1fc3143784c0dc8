/*
 * Fills one row of an outfit unlock list from an item id such as "top_12": the category prefix
 * sets InGameScript.availableItem to that category's bundled count, which decides whether the
 * thumbnail loads from resources or persistent storage. The row then shows the coin price and adds
 * it to ProfilePage.CostCalc.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UnlockOutfitScript : MonoBehaviour {

	public Image itemImage;
	public Text coins;
	Table table;
	private List<Table> outfitList = new List<Table>();
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void initObject(Table myT, Color col, int index){
		Table clone = new Table (myT);
	}

	public void initObject(string itemID, int arrIndex)
	{
		ResourceLoader res = new ResourceLoader ();
		string[] myArr = itemID.Split(new char[] { '_' });
		int assetId = int.Parse (myArr[myArr.Length - 1]);

		// A category not listed leaves availableItem at its previous value, and later
		// ThumbnailScript loads compare against that same static.
		switch (myArr [0]) {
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

		// Ids up to the bundled count load from resources: "dress_8" with dressCount 10 loads
		// "dress_thumb/dress_thumb_8".
		if (assetId <= InGameScript.availableItem) {
			itemImage.sprite = ResourceLoader.Load (myArr [0]+"_thumb/"+myArr[0]+"_thumb_"+assetId);
		} else {
			itemImage.sprite = ResourceLoader.loadPersistantFile (myArr [0]+"_thumb/"+myArr[0]+"_thumb_"+assetId, null);
		}
		itemImage.GetComponent<Image> ().preserveAspect = true;

		try
		{
		coins.text = (string)GameDatas.instance.itemCoinage[itemID]["coins"];
		// Each call adds this item's price to the running total; a price that cannot be parsed
		// leaves the total unchanged.
		ProfilePage.CostCalc+= int.Parse((string)GameDatas.instance.itemCoinage[itemID]["coins"]);
		if(itemID.IndexOf("top")!=-1)
		{
			RALVENIXGameConstants.ShowLog("INSIDE IF::::::::::::::::::::::"+itemID);
		}
		}
		catch
		{
		}


	}
}
