/*
 * Sets up one clothing thumbnail button on the dressing screen: it loads the thumbnail sprite,
 * derives an item id from the sprite name, looks up the item's coin price, and wires the button
 * either to the locked-item flow or to applying the item through InGameScript. Recommended and
 * must-have tags come from the lists in GameDatas, which StyleEventUtility fills when a style
 * event starts. Setup runs in a coroutine one frame after initObject is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ThumbnailScript : MonoBehaviour {

	public Image image;
	public Image tagHot;
	public Image tagRecomnded;
	public Image tagMusthave;
	public Image taggedItemCost;
	public Image lockedImage;
	public Image coinImg;
	public Image freeImg;
	public Image confirmBtn;
	public Text coins;
	public Text tagItemCoin;

	private Button btn;
	Table table;

	void Start () {
		btn = GetComponent<Button> ();
	}
	
	/// <summary>
	/// Colored variant: works on a copy with colorOptions -2 and tints the image right away, while
	/// loading continues a frame later.
	/// </summary>
	public void initObject(Table myT, Color col, int index){
		Table clone = new Table (myT);
		clone.colorOptions = -2;
		initObject (clone, index);
		image.color = col;
	}
	
	public void initObject(Table myT, int canvasIndex)
	{
		StartCoroutine(initObj(myT, canvasIndex));
	}

	private IEnumerator initObj (Table myT, int canvasIndex) {
		table = myT;
		ResourceLoader res = new ResourceLoader ();

		yield return null;
		string[] myArr1 = table.getThumbnailPath ().Split(new char[] { '_' });
		// The number after the last '_' in the thumbnail path picks the source: up to
		// InGameScript.availableItem loads from built-in resources, above it from persistent
		// storage; "top_thumb_12" with availableItem 10 loads the stored file.
		int assetId = int.Parse (myArr1[ myArr1.Length - 1]);

		try {
			if (assetId <= InGameScript.availableItem) {
				image.sprite = ResourceLoader.Load (table.getThumbnailPath ());
			} else {
				image.sprite = ResourceLoader.loadPersistantFile (table.getThumbnailPath (), null);
			}
		} catch {
		}

		string myString = image.sprite.name;
		string[] myArr = myString.Split(new char[] { '_' });
		string myId = string.Empty;
		// The item id joins the first and third '_' parts of the sprite name, so "top_thumb_12"
		// becomes "top_12", the form used as key in itemCoinage and the tag lists.
		myId = myArr[0] + "_" + myArr[2];

		int itemID = int.Parse (myArr[2]);

		table.score = getUnLockValue (myId);
		lockedImage.gameObject.SetActive (false);
		if (btn == null)
		{
			btn = GetComponent<Button> ();
		}

		// Only locked items with a positive price route clicks to itsLocked; a locked item priced
		// 0 behaves as free. Listeners are added, not replaced, so a second setup on the same
		// thumbnail adds another handler.
		if (myT.lockState == "locked" && table.score > 0) 
		{
			int tempInt;
			tempInt = table.score;
			string str0 = tempInt.ToString ();
			tagItemCoin.text = str0;
			coins.text = 

		    str0;
			btn.onClick.AddListener (() => {
				itsLocked (myId, table.score);
			});
			coinImg.gameObject.SetActive(true);
		}
		else
		{
			btn.onClick.AddListener(() => {
				takeAction(myId);
			});
			freeImg.gameObject.SetActive(false);
		}
		
		// A recommended or must-have tag hides the coin and free markers; an id in both lists
		// shows both tags.
		for(int i=0;i<GameDatas.instance.recommended.Length;i++)
		{
			if(myId == GameDatas.instance.recommended[i])
			{
				tagRecomnded.gameObject.SetActive(true);
				coinImg.gameObject.SetActive(false);
				freeImg.gameObject.SetActive(false);
				break;
			}
		}
		for(int i=0;i<GameDatas.instance.mustHave.Length;i++)
		{
			if(myId == GameDatas.instance.mustHave[i])
			{
				tagMusthave.gameObject.SetActive(true);
				coinImg.gameObject.SetActive(false);
				freeImg.gameObject.SetActive(false);
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Returns the "coins" value for the id from itemCoinage, or 0 when the entry is missing or its
	/// value cannot be read.
	/// </summary>
	private int getUnLockValue(string itemID)
	{
		int val=0;
		if(GameDatas.instance.itemCoinage[itemID] != null)
		{
			try
			{
				val =  GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;
			}
			catch
			{
				val = 0;
			}
			
		}
		return val;
	}
	/// <summary>
	/// Records the item and price in InGameScript, then shows the unlock screen if the balance
	/// covers the price, or else logs an asset event tagged by contest mode and shows the
	/// not-enough-coins panel; either way the locked thumbnail is passed on.
	/// </summary>
	private void itsLocked(string itemID, int unlockCoins)
	{
		RALVENIXGameConstants.ShowLog("BRANDING:::::::::::::::::" + table.lockState + " " + itemID + " " + table.score + ":" + table.BrandName + ":" + table.IsBranded);

		InGameScript.instance.currentItem = itemID;
		InGameScript.instance.unlockCoin = unlockCoins;

		if(unlockCoins <= RALVENIXGameConstants.coinBalance)
		{
			InGameScript.instance.displayLockedScreen(itemID, unlockCoins);
		}
		else
		{
			if(GameDatas.instance.onlineContest)
			{
				GAHelper.LogFireBaseEvent("assets","chapter_name", "style_events", false);
			}
			else
			{
				GAHelper.LogFireBaseEvent("assets","chapter_name", "style_diary", false);
			}

			InGameScript.instance.displayNotEnoughCoin(itemID, unlockCoins);
		}

		InGameScript.instance.takeActionFromLockedThumbnail (table);
	}

	private void itHasColorOptions()
	{
		InGameScript.instance.displayMultiColorPanel(table);
	}
	
	private void takeAction(string itemID)
	{
		InGameScript.instance.lockedItemApplied = false;
		if (!(InGameScript.instance.lockedItemApplied)) {
			InGameScript.instance.PreviewButtonGrey.gameObject.SetActive (false);
			InGameScript.instance.PreviewButton.gameObject.SetActive (true);
		}
		InGameScript.instance.takeActionFromThumbnail (table);
	}

	public void unlockItem()
	{
	}

	private void takeActionWithColor()
	{
		InGameScript.instance.takeActionFromThumbnail(table, image.color, false);
	}
}
