/*
 * Lays out the in-app store. Start records the static instance, then Shuffle decides whether the
 * special offer section shows and resizes the holder to match. Shuffle then hides the pack slots,
 * reads a comma-separated order from RALVENIXGameConstants.StoreOrderData, shows each named pack,
 * stores its index back into RALVENIXGameConstants and places every slot at the matching
 * allSlotPositions entry. If that step throws, all seven packs are shown instead. handleNoAdText
 * then relabels the no-ads texts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class StoreShuffle : MonoBehaviour
{
	/// <summary>
	/// Candidate anchored positions, indexed by a slot's place in the store order string; every
	/// stored position index is looked up here.
	/// </summary>
	public Vector2[] allSlotPositions;
	public RectTransform slot_buyAll;
	public RectTransform slot_valuePack;
	public RectTransform slot_superSale;
	public RectTransform slot_hotDeal;
	public RectTransform slot_steal;
	public RectTransform slot_bargain;
	public RectTransform slot_budget;
	public RectTransform slot_noAds;
	public RectTransform special_offer;
	public RectTransform slot_moreOffer;
	public RectTransform otherPacks;
	public RectTransform MainHolder;
	/// <summary>
	/// Assigned in Start, so it stays null until this component has started; with several instances
	/// the last one to start wins.
	/// </summary>
	public static StoreShuffle instance;
	
	
	void Start()
	{
		instance = this;
		Shuffle();

		handleNoAdText();
	}

	public Text[] noAdsTextArray;
	public Text[] playOfflineTextArray;
	public GameObject removeAdsText;
	
	/// <summary>
	/// Points every listed text at the "noads" localisation key and hides removeAdsText; each text
	/// is switched off and on again so Unity sends OnDisable and OnEnable to its components after
	/// the key changes.
	/// </summary>
	public void handleNoAdText()
	{
		
		for(int i = 0; i < noAdsTextArray.Length; i++){
			noAdsTextArray[i].GetComponent<TextLocalize>().key = "noads";
			noAdsTextArray[i].gameObject.SetActive(false);
			noAdsTextArray[i].gameObject.SetActive(true);
		}
		removeAdsText.SetActive(false);
	}

	public void Shuffle()
	{
		// With no network both offer sections are hidden; with network they show only when the
		// promotion flag is 1 and the running offer count is positive.
		if(!EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
			special_offer.gameObject.SetActive(false);
			slot_moreOffer.gameObject.SetActive(false);
			
		}else if(PromotionsManager.FirebaseShowUpsellInStore == 1 && PromotionsManager.runningOffer>0)
        {
			special_offer.gameObject.SetActive(true);
			slot_moreOffer.gameObject.SetActive(true);
			
		}else{
			special_offer.gameObject.SetActive(false);
			slot_moreOffer.gameObject.SetActive(false);
			
		}
		// Layout follows the visibility just chosen: with the offer shown, the pack list moves
		// down 330 units and the holder's height grows from 1175 to 1670.
		if (special_offer.gameObject.activeSelf)
		{
			special_offer.anchoredPosition = new Vector2(22f, -230f);
			otherPacks.anchoredPosition = new Vector2(0f, -330f);
			MainHolder.sizeDelta = new Vector2(-60f, 1670f);

		}
		else
		{
			MainHolder.sizeDelta = new Vector2(-60f, 1175f);
			otherPacks.anchoredPosition = new Vector2(0f, 0f);
		}
		
		try
		{
			// The seven packs and the no-ads slot start hidden; only packs named in the order
			// string are shown again.
			slot_buyAll.gameObject.SetActive(false);
			slot_valuePack.gameObject.SetActive(false);
			slot_superSale.gameObject.SetActive(false);
			slot_hotDeal.gameObject.SetActive(false);
			slot_steal.gameObject.SetActive(false);
			slot_bargain.gameObject.SetActive(false);
			slot_budget.gameObject.SetActive(false);
			slot_noAds.gameObject.SetActive(false);
			
			// Example: "store_hotdeal,store_budget" gives hotdeal index 0 and budget index 1,
			// showing those two packs at allSlotPositions[0] and [1]. Unknown names are skipped
			// but still use up an index.
			string storeOrder = RALVENIXGameConstants.StoreOrderData;
			string[] split = storeOrder.Split(new string[] { "," }, StringSplitOptions.None);
			if (split.Length > 0)
			{
				for (int i = 0; i < split.Length; i++)
				{
					switch (split[i])
					{
						case "store_buyall":
							RALVENIXGameConstants.store_buyallPosition = i;
							slot_buyAll.gameObject.SetActive(true);
							break;
						case "store_valuepack":
							RALVENIXGameConstants.store_valuepackPosition = i;
							slot_valuePack.gameObject.SetActive(true);
							break;
						case "store_supersale":
							RALVENIXGameConstants.store_supersalePosition = i;
							slot_superSale.gameObject.SetActive(true);
							break;
						case "store_hotdeal":
							RALVENIXGameConstants.store_hotdealPosition = i;
							slot_hotDeal.gameObject.SetActive(true);
							break;
						case "store_steal":
							RALVENIXGameConstants.store_stealPosition = i;
							slot_steal.gameObject.SetActive(true);
							break;
						case "store_bargain":
							RALVENIXGameConstants.store_bargainPosition = i;
							slot_bargain.gameObject.SetActive(true);
							break;
						case "store_budget":
							RALVENIXGameConstants.store_budgetPosition = i;
							slot_budget.gameObject.SetActive(true);
							break;
						// No-ads and more-offers only record their index here; this loop leaves
						// their visibility unchanged.
						case "store_noads":
							RALVENIXGameConstants.store_noadsPosition = i;
							break;
						case "store_moreoffers":
							RALVENIXGameConstants.store_moreOfferPosition = i;
							break;
						default:
							break;
					}
				}
			}
			else
			{
				
			}

			// Every slot is moved, hidden or not, by its stored index, which may come from an
			// earlier call if its name is missing now; an index outside allSlotPositions throws
			// and sends control to the catch block.
			slot_buyAll.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_buyallPosition];
			slot_valuePack.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_valuepackPosition];
			slot_superSale.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_supersalePosition];
			slot_hotDeal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_hotdealPosition];
			slot_steal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_stealPosition];
			slot_bargain.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_bargainPosition];
			slot_budget.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_budgetPosition];
			slot_noAds.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_noadsPosition];
			slot_moreOffer.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_moreOfferPosition];


		}
		catch
		{
			// All seven packs are shown, placed by whatever indices are stored, including ones set
			// before the failure; a slot whose index is out of range keeps its current place.
			slot_buyAll.gameObject.SetActive(true);
			slot_valuePack.gameObject.SetActive(true);
			slot_superSale.gameObject.SetActive(true);
			slot_hotDeal.gameObject.SetActive(true);
			slot_steal.gameObject.SetActive(true);
			slot_bargain.gameObject.SetActive(true);
			slot_budget.gameObject.SetActive(true);

			PlaceSlot(slot_buyAll, RALVENIXGameConstants.store_buyallPosition);
			PlaceSlot(slot_valuePack, RALVENIXGameConstants.store_valuepackPosition);
			PlaceSlot(slot_superSale, RALVENIXGameConstants.store_supersalePosition);
			PlaceSlot(slot_hotDeal, RALVENIXGameConstants.store_hotdealPosition);
			PlaceSlot(slot_steal, RALVENIXGameConstants.store_stealPosition);
			PlaceSlot(slot_bargain, RALVENIXGameConstants.store_bargainPosition);
			PlaceSlot(slot_budget, RALVENIXGameConstants.store_budgetPosition);
			PlaceSlot(slot_noAds, RALVENIXGameConstants.store_noadsPosition);
			PlaceSlot(slot_moreOffer, RALVENIXGameConstants.store_moreOfferPosition);
		}
	}

	/// <summary>
	/// Bounds-checked counterpart to the direct indexing in the try block, so the fallback path
	/// cannot throw a second time.
	/// </summary>
	private void PlaceSlot(RectTransform slot, int index)
	{
		if (index >= 0 && index < allSlotPositions.Length)
			slot.anchoredPosition = allSlotPositions[index];
	}

    void Update()
	{
	}
}
