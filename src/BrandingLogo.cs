/*
 * Fills up to three logo slots with brand sprites, in the order ShowLogo is called, then sizes and
 * places the holder panel for the slot count and the device type. The per-brand flags and the slot
 * counter BrandPosition are static, so they are shared by all instances and last until HideLogo
 * resets them. ShowLogo calls handleWhitePatch, which calls handleResolution, so the final
 * anchored position comes from the device branch. Each shown logo's button is rewired to
 * clickedOnLogo, which logs analytics events.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrandingLogo : MonoBehaviour {
	public Sprite[] brandLogo;
	public const string DYNAMITE = "dynamite";
	public const string NAKEDZEBRA = "nakedzebra";
	public const string GARAGE = "garage";
	public Image[] logoHolder;
	public RectTransform mainTransform = new RectTransform ();
	public RectTransform whitePatch;
	public GameObject[] GOBLogoArr;
	public Text featuredText;
	public static bool GarageLoaded = false;
	public static bool DynamiteLoaded = false;
	public static bool NakedZebraLoaded = false;
	public GameObject MainHolder;
	/// <summary>
	/// This is the next free slot index, from 0 to 3, and the layout code also reads it to pick its
	/// branch.
	/// </summary>
	public static int BrandPosition = 0;
	Button button1;
	Button button2;
	Button button3;

	public void ShowLogo(string brandName)
	{
		// All three slots are filled, so any further brand is ignored.
		if(BrandPosition == 3)
			return;
		if(brandName == "none" || brandName == string.Empty){
			return;
		}
		switch(brandName)
		{
		case DYNAMITE:
			// Each brand appears at most once until HideLogo clears its flag, so passing the same
			// name twice adds no second slot.
			if(DynamiteLoaded == true)
			{
				return;
			}
			logoHolder[BrandPosition].sprite = brandLogo[0];
			GOBLogoArr[BrandPosition].SetActive(true);
			button1 = GOBLogoArr[BrandPosition].GetComponent<Button> ();
			// Removing the old listeners first keeps a reused slot from also firing an earlier
			// brand's click handler.
			button1.onClick.RemoveAllListeners ();
			button1.onClick.AddListener (() => {
				clickedOnLogo (DYNAMITE);
			});
			DynamiteLoaded = true; 
			break;
		case GARAGE:
			if(GarageLoaded == true)
			{
				return;
			}
			logoHolder[BrandPosition].sprite = brandLogo[1];
			GOBLogoArr[BrandPosition].SetActive(true);
			button2 = GOBLogoArr[BrandPosition].GetComponent<Button> ();
			button2.onClick.RemoveAllListeners ();
			button2.onClick.AddListener (() => {
				clickedOnLogo (GARAGE);
			});
			GarageLoaded = true; 
			break;
		case NAKEDZEBRA:
			if(NakedZebraLoaded == true)
			{
				return;
			}
			logoHolder[BrandPosition].sprite = brandLogo[2];
			GOBLogoArr[BrandPosition].SetActive(true);
			button3 = GOBLogoArr[BrandPosition].GetComponent<Button> ();
			button3.onClick.RemoveAllListeners ();
			button3.onClick.AddListener (() => {
				clickedOnLogo (NAKEDZEBRA);
			});
			NakedZebraLoaded = true; 
			break;

		}
		// A name that matches none of the three cases also reaches these lines and uses up a slot.
		logoHolder[BrandPosition].SetNativeSize();
		MainHolder.SetActive (true);
		// The layout runs before the increment, so it sees the index of the slot just filled: with
		// one logo it takes the 0 branch, and with three logos it takes the 2 branch.
		handleWhitePatch ();
		BrandPosition++;
		if(BrandPosition <=1)
			featuredText.text = "FEATURED BRAND";
		else
			featuredText.text = "FEATURED BRANDS";
	}

	public void handleWhitePatch(){
		if (BrandPosition == 2) {
			mainTransform.anchoredPosition = new Vector2 (10f, 580f);
			whitePatch.sizeDelta = new Vector2 (238f, 265f);
			whitePatch.transform.localPosition = new Vector2 (0, -60f);
		}
		else if(BrandPosition == 1){
			mainTransform.anchoredPosition = new Vector2 (10f, 510f);
			whitePatch.sizeDelta = new Vector2 (238f, 192f);
			whitePatch.transform.localPosition = new Vector2 (0, -30f);
		}
		else{
			mainTransform.anchoredPosition = new Vector2 (10f, 450f);
			whitePatch.sizeDelta = new Vector2 (238f, 120f);
			whitePatch.transform.localPosition = new Vector2 (0, 0f);
		}
		// handleResolution then overwrites the anchored position set above, so only the patch size
		// and offset from this method last.
		handleResolution ();
	}
	public void handleResolution(){
		float posX;
		float posY;
		float scaleFactor= 1f;
		posX = 10f;
		if (RALVENIXGameConstants.isPhoneX) {
			scaleFactor = 0.76f;
			MainHolder.SetActive (true);
			if (BrandPosition == 2) {
				posY = 570f;
			} else if (BrandPosition == 1) {
				posY = 525f;
			} else {
				posY = 475f;	
			}
		} else if (DeviceSize.isPhone ()) {
			MainHolder.SetActive (true);
			scaleFactor = 0.92f;
			if (BrandPosition == 2) {
				posY = 580f;
			} else if (BrandPosition == 1) {
				posY = 510f;
			} else {
				posY = 450f;	
			}
		} else {
			// Devices that are neither the isPhoneX case nor reported as a phone use a scale of
			// 0.55 and keep the holder hidden.
			scaleFactor = 0.55f;
			MainHolder.SetActive (false);
			if (BrandPosition == 2) {
				posY = 485f;
			} else if (BrandPosition == 1) {
				posY = 450f;
			} else {
				posY = 410f;	
			}
		}
		mainTransform.anchoredPosition = new Vector2 (posX, posY );
		MainHolder.transform.localScale = Vector2.one * scaleFactor;
	}
	public void clickedOnLogo(string brandName)
	{
		
		if (GameDatas.instance.onlineContest) {
			GAHelper.LogFireBaseEvent ("tap_brands", "chapter_name", "style_events", false);
			// EventCount is a string, so int.Parse throws if it is not numeric. The logged level
			// is the count plus one.
			GAHelper.LogFireBaseEvent ("tap_brands", "level", int.Parse(GameDatas.instance.EventCount)+1, false);

		} else {
			GAHelper.LogFireBaseEvent ("tap_brands", "chapter_name", "style_diary", false);
			GAHelper.LogFireBaseEvent ("tap_brands", "level", GameDatas.instance.contestId+1, false);
		}
		GAHelper.LogFireBaseEvent ("tap_brands", "brand_name", brandName, true);
	}

	/// <summary>
	/// Resets every static flag and the slot counter, so the next ShowLogo starts again from slot
	/// 0.
	/// </summary>
	public void HideLogo(){
		for (int i = 0; i < GOBLogoArr.Length; i++) {
			GOBLogoArr [i].SetActive (false);
		}
		GarageLoaded = false;
		DynamiteLoaded = false;
		NakedZebraLoaded = false;
		MainHolder.SetActive (false);
		BrandPosition = 0;
	}
}
