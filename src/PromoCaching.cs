/*
 * Downloads the images for also-play cross-promotions, targeted IAP promotions and upsell offers,
 * and caches them as files. One instance persists across scenes. Each fetch coroutine polls every
 * frame until Unity's Caching is ready and its data source has entries. If the network is
 * reachable, it walks entries keyed "1" to Count and downloads only those whose URL differs from
 * the one saved in PlayerPrefs. Images are re-encoded to PNG and written under
 * Application.persistentDataPath for scripts such as AlsoPlayManager. Static flags report
 * readiness, and incrementPromoCounter uses promoLoaded to decide when to open the promotion
 * popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using SimpleJSON;
using System.Security.Cryptography;
using System.Text;


public class PromoCaching : MonoBehaviour {
	public static PromoCaching promoCaching = null;
	UnityEngine.UI. RawImage promoImage;
	/// <summary>
	/// The fetch coroutines set these flags when any entry downloads or is found unchanged. Without
	/// a network the loops never run, so the flags keep their previous value.
	/// </summary>
	public static bool promoLoaded = false;
	public static bool upsellLoaded = false;
	
	public static bool alsoplayLoaded = false;

	/// <summary>
	/// Scratch buffers: each is cleared before every add, so it only holds the PNG bytes of the
	/// entry currently being written.
	/// </summary>
	private Dictionary<int, byte[]> savedAlsoPlays = new Dictionary<int, byte[]>();
	
	private Dictionary<int, byte[]> savedPromos = new Dictionary<int, byte[]>();
	
	private Dictionary<int, byte[]> savedUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedStoreUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedYoYoUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedOfferButtonUpsells = new Dictionary<int, byte[]>();
	private Dictionary<int, byte[]> savedIngameOfferButtonUpsells = new Dictionary<int, byte[]>();
	public static string yoyoClickURL;

	void Awake ()
	{
		// The first instance survives scene loads and becomes the shared one; any later copy
		// destroys its own GameObject.
		if (promoCaching == null) {
			DontDestroyOnLoad (gameObject);
			promoCaching = this;
		} else if (promoCaching != this) {
			Destroy (gameObject);
		}

		StartCoroutine (promoCaching.FetchTargettedIAP ());
		StartCoroutine (promoCaching.FatchDynamicPromo());
		StartCoroutine (FetchAlsoPlay());
	}

	/// <summary>
	/// Restarts the upsell and IAP fetches but not the also-play fetch.
	/// </summary>
	public void CheckForPromoCaching()  {
		

		StartCoroutine (FatchDynamicPromo());
		StartCoroutine (FetchTargettedIAP ());
		
	}

	public  IEnumerator FetchAlsoPlay()
	{
		while (!Caching.ready) {
			yield return null;
		}
				// Waits with no timeout until the also-play data holds at least one entry.
				while (GameDatas.instance.AlsoPlayData == null || GameDatas.instance.AlsoPlayData.Count == 0) {
			
			yield return null;
	
				}


				if (Application.internetReachability != NetworkReachability.NotReachable) {
			if( GameDatas.instance.AlsoPlayData.Count >0)
			{
				  // Keys run from "1" to Count, so the data needs consecutive 1-based string keys.
				  // A missing key gives null and falls into the else branch, which still sets the
				  // flag.
				  for(int i= 1; i <= GameDatas.instance.AlsoPlayData.Count; i++)
				  {
					JSONNode alsoPlay_Detail = GameDatas.instance.AlsoPlayData[i.ToString()];
					
					if(alsoPlay_Detail != null && PlayerPrefs.GetString("_image_url"+i.ToString() )!= alsoPlay_Detail["image_url"].ToString())
					{
						
						
						PlayerPrefs.SetString("_image_url", alsoPlay_Detail["image_url"].ToString());
						WWW www_alsoPlayImage = new WWW ((string)alsoPlay_Detail["image_url"]);
						yield return www_alsoPlayImage;

						WWW www_AlsoPlayClickurl = new WWW((string)alsoPlay_Detail["click_url"]);
						yield return www_AlsoPlayClickurl;

						// On error the saved URL is left unchanged, so the next run downloads this
						// entry again; the loop moves on after one frame.
						if(!string.IsNullOrEmpty(www_alsoPlayImage.error))
						{
							yield return null;
						}
						else
						{
							
							
							
							alsoplayLoaded = true;
							PlayerPrefs.SetString("_image_url"+i.ToString(),alsoPlay_Detail["image_url"].ToString());
							PlayerPrefs.SetString("_click_url"+i.ToString(),alsoPlay_Detail["click_url"].ToString());
							savedAlsoPlays.Clear();
							// Re-encoding to PNG produces bytes that AlsoPlayManager can decode
							// with Texture2D.LoadImage.
							savedAlsoPlays.Add(i, www_alsoPlayImage.texture.EncodeToPNG());
							
							 
							// A failed write is ignored, but the flag and PlayerPrefs are already
							// updated at this point.
							try
							{
							File.WriteAllBytes(Application.persistentDataPath +"/alsoplay_"+i.ToString()+".alsoplay", savedAlsoPlays[i]);
							}
							catch
							{
								
							}
						}
					}
					else{
						
						
						// An unchanged URL means the file from an earlier run is used, so nothing
						// is downloaded.
						alsoplayLoaded = true;

					}
					
				  }
					
			}
		 }
	}

	public IEnumerator FetchTargettedIAP()
	{
		RALVENIXGameConstants.ShowLog("INSIDE IAP");
		while (!Caching.ready) {
			yield return null;
		}

		while (PromotionsManager.PromotionSequence == null || PromotionsManager.PromotionSequence.Count == 0) {
			
			yield return null;

		}

		// Same flow as FetchAlsoPlay, but over PromotionsManager.PromotionSequence, writing
		// promoImg_N.promo files and comparing URLs against the PlayerPrefs key promo_creative_url
		// plus the index.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if(PromotionsManager.PromotionSequence.Count > 0)
			{
				for(int i=1;i <= PromotionsManager.PromotionSequence.Count;i++)
				{
					JSONNode promoDetail_ =  PromotionsManager.PromotionSequence[i.ToString()];
					
					if(promoDetail_ != null && PlayerPrefs.GetString("promo_creative_url"+i.ToString()) != promoDetail_["creative_url"].ToString())
					{
						
						
						
						PlayerPrefs.SetString("promo_creative_url", promoDetail_["creative_url"].ToString());
						
						WWW www_promoImage = new WWW ((string)promoDetail_["creative_url"]);
						yield return www_promoImage;
						
						WWW www_PromoClickurl = new WWW((string)promoDetail_["promotion_url"]);
						yield return www_PromoClickurl;
						
						if(!string.IsNullOrEmpty(www_promoImage.error))
						{
							yield return null;
						}
						else
						{
							
							
							promoLoaded = true;
							PlayerPrefs.SetString("promo_creative_url"+i.ToString(),promoDetail_["creative_url"].ToString());
							PlayerPrefs.SetString("promo_click_url"+i.ToString(),promoDetail_["promotion_url"].ToString());
							
							savedPromos.Clear();
							savedPromos.Add(i,www_promoImage.texture.EncodeToPNG());
							
							try
							{
							File.WriteAllBytes(Application.persistentDataPath +"/promoImg_"+i.ToString()+".promo", savedPromos[i]);
							}
							catch
							{
								
							}
						}
					}
					else{
						promoLoaded = true;
					}
					
				}
				
			}
		}
	}

	/// <summary>
	/// Caches four creatives for each upsell entry; only the store creative's download error
	/// decides whether the entry's URLs are saved and its files written.
	/// </summary>
	public  IEnumerator FatchDynamicPromo ()
	{
		while (!Caching.ready) {
			yield return null;
		}
		
		while (PromotionsManager.UpsellSequence == null || PromotionsManager.UpsellSequence.Count == 0) {
			
			yield return null;
			
		}
		
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if(PromotionsManager.UpsellSequence.Count > 0 && PromotionsManager.UpsellSequence.Count != 0)
			{
				for(int i=1;i <= PromotionsManager.UpsellSequence.Count;i++)
				{
					JSONNode upsellDetail_ =  PromotionsManager.UpsellSequence[i.ToString()];
					
					if(upsellDetail_ != null && PlayerPrefs.GetString("upsell_creative_url"+i.ToString()) != upsellDetail_["creative_url"].ToString())
					{
						// The four downloads run in sequence, and each one finishes before the
						// next starts.
						WWW www_upsellStoreImage = new WWW ((string)upsellDetail_["store_creative_url"]);
						yield return www_upsellStoreImage;
						
						WWW www_upsellofferButtonImage = new WWW ((string)upsellDetail_["offer_button_creative_url"]);
						yield return www_upsellofferButtonImage;
						
						WWW www_upsellYOYOImage = new WWW ((string)upsellDetail_["upsellyoyo_creative_url"]);
						yield return www_upsellYOYOImage;
						
						WWW www_upsellIngameofferImage = new WWW ((string)upsellDetail_["ingame_offer_creative_url"]);
						yield return www_upsellIngameofferImage;
						
						if(!string.IsNullOrEmpty(www_upsellStoreImage.error))
						{
							yield return null;
						}
						else
						{
							
							
							upsellLoaded = true;
							
							PlayerPrefs.SetString("upsell_store_creative_url"+i.ToString(),upsellDetail_["store_creative_url"].ToString());
							PlayerPrefs.SetString("offer_button_creative_url"+i.ToString(),upsellDetail_["offer_button_creative_url"].ToString());
							PlayerPrefs.SetString("upsell_yoyo_creative_url"+i.ToString(),upsellDetail_["upsellyoyo_creative_url"].ToString());
							PlayerPrefs.SetString("ingame_offer_creative_url"+i.ToString(),upsellDetail_["ingame_offer_creative_url"].ToString());

							savedUpsells.Clear();
							savedStoreUpsells.Clear();
							savedYoYoUpsells.Clear();
							savedOfferButtonUpsells.Clear();
							savedIngameOfferButtonUpsells.Clear();
							
							// If an encode throws, the catch skips the adds after it, leaving
							// those dictionaries empty.
							try
							{
								
								savedStoreUpsells.Add(i,www_upsellStoreImage.texture.EncodeToPNG());
								savedYoYoUpsells.Add(i,www_upsellYOYOImage.texture.EncodeToPNG());
								savedOfferButtonUpsells.Add(i,www_upsellofferButtonImage.texture.EncodeToPNG());
								savedIngameOfferButtonUpsells.Add(i,www_upsellIngameofferImage.texture.EncodeToPNG());
							}
							catch
							{
								
							}
							// Files are written in the order store, yo-yo, in-game offer button,
							// offer button. The first exception stops the rest and is ignored; a
							// lookup in a dictionary left empty above is one such exception.
							try
							{
								File.WriteAllBytes(Application.persistentDataPath +"/upsellStoreImg_"+i.ToString()+".upsell", savedStoreUpsells[i]);
								File.WriteAllBytes(Application.persistentDataPath +"/upsellYoYoImg_"+i.ToString()+".upsell", savedYoYoUpsells[i]);
								File.WriteAllBytes(Application.persistentDataPath +"/upsellIngameofferbuttonImg_"+i.ToString()+".upsell", savedIngameOfferButtonUpsells[i]);
								File.WriteAllBytes(Application.persistentDataPath +"/upsellofferbuttonImg_"+i.ToString()+".upsell", savedOfferButtonUpsells[i]);
							}catch
							{
								
							}
						}
					}
					else
					{
						upsellLoaded = true;
					}
					
				}
				
			}
		}
	}

	/// <summary>
	/// Counts one in-game impression and opens the popup when all conditions hold. Example: with
	/// FirebaseImpressionCounter at 3, the third call while on the end screen opens it and resets
	/// the count to 0.
	/// </summary>
	public static void incrementPromoCounter()
	{
		
		PromotionsManager.IngameImpressionCounter ++;
		
		if(PromotionsManager.isEndScreen && PromotionsManager.IngameImpressionCounter >= PromotionsManager.FirebaseImpressionCounter && PromotionsManager.FirebaseShowPromotion ==  1 && promoLoaded)
		{
			// Once the sequence position has passed the last entry, it wraps to 0 and one full
			// loop is counted; this method never advances PromotionCounter itself.
			if(PromotionsManager.PromotionCounter >= PromotionsManager.PromotionSequence.Count)
			{
				PromotionsManager.PromotionLoopCounter ++;
				PromotionsManager.PromotionCounter = 0;
			}
			
			PromotionsManager.IngameImpressionCounter = 0;
			
			// Loaded additively, so the popup appears over the current scene.
			GameMethods.loadAdditive("PromotionPopUp");
			// With isEndScreen cleared, later calls only count impressions until other code sets
			// it again.
			PromotionsManager.isEndScreen = false;
			RALVENIXGameConstants.isFloating = false;
			
		}
		
	}

}
