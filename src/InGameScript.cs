using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MyGame;
using Prime31;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class InGameScript : MonoBehaviour
{
	public Image event_header_Image;
	//dresses
	public Sprite unSDress;
	public Sprite selDress;
	//Top
	public Sprite unSTop;
	public Sprite selTop;
	//Pant
	public Sprite unSPant;
	public Sprite selPant;
	//shoes
	public Sprite unSShoes;
	public Sprite selShoes;
	//bag
	public Sprite unSBag;
	public Sprite selBag;
	//hair
	public Sprite unSHair;
	public Sprite selHair;
	//accessory
	public Sprite unSAccessory;
	public Sprite selAccessory;
	//beach
	public Sprite unSBeach;
	public Sprite selBeach;
	//jewellery
	public Sprite unSJewellery;
	public Sprite selJewellery;
	
	//Prop
	public Sprite unSProp;
	public Sprite selProp;

	public GameObject sidePanel;
	public GameObject sideButtonPrefab;
	public GameObject lowerTabPanel;
	public GameObject lowerTabPrefab;
	public GameObject lowerContentPanel;
	public GameObject inGameTipPanel;
	public GameObject lowerThumbPrefab;
	public GameObject uiPanel;
	public GameObject previewPanel;
	public GameObject sharePanel;
	public GameObject perfectSnapPanel;
	public GameObject cameraEffect;
	public GameObject shiftableContainer;
	public GameObject timeRestylePanel;
	public GameObject lockedPopUpPanel;
	public GameObject lockedPopUpShoePanel;
	public GameObject multiColorPanel;
	public GameObject multiColorContent;
	public GameObject finishStylingPopUp;
	public GameObject permissionPopup;
	public GameObject otherCategoryPanel;

	//image loads
	public SpriteRenderer inGameBG;

	//contest models
	public SpriteRenderer dressSprite;
	public SpriteRenderer dressHijabSprite;
	public SpriteRenderer accessoryHijabSprite;
	public SpriteRenderer topSprite;
	public SpriteRenderer pantSprite;
	public SpriteRenderer pantSkirtSprite;
	public SpriteRenderer shoesSprite;
	public SpriteRenderer longshoesSprite;
	public SpriteRenderer bagSprite;
	public SpriteRenderer hairSprite;
	public SpriteRenderer accessoryBodySprite;
	public SpriteRenderer accessorySprite;
	public SpriteRenderer accessoryFaceSprite;
	public SpriteRenderer beachSprite;
	public SpriteRenderer jewellerySprite;
	public SpriteRenderer inner_top;
	public SpriteRenderer inner_bottom;
	public SpriteRenderer default_shoe;
	public SpriteRenderer default_hair;
	public SpriteRenderer model_face;
	public SpriteRenderer model_body;
	public SpriteRenderer propSprite;
	public List<int> myScores;
	//texts

	public Text txtEventName;
	public Text txtEventNameOnline;
	public Text txtClientName;
	public Text txtDetails;
	public Text txtDetailsOnline;
	public Text lockedScoreShoeTxt;
	public Text lockedShoeText;
	public Text lockedScoreTxt;
	public Text notEnoughShoeText;
	public Text notEnoughCoinText;
	public Text lockedText;
	public Text submitButton;
	public Text submitButtonOnline;
	public Text noItem;
	public Text totalCoinText;
	public Camera mainCamera;
	public Camera zoomedCamera;
	public Camera screenShotCam;
	public Button buyNow;
	public Button buyNowShoe;
	public Button buyCoin;
	public Button buyCoinShoe;
	public Button PreviewButton;
	public Button PreviewButtonGrey;
	public Button ButtonClear;

	public string currentItem;
	
	public List<Category> ItemCategory;
	public List<GameObject> thumbnailsGameObject;
	public static List<string> unlockItem = new List<string>();
	List<SubCategory> mySubcat;

	public static InGameScript instance;
	public EventInfo myEvent, botEvent;
	public Animator anim, panelAnim;
	public string ImageSharingPath;
	public string type;
	public string layerCategory;
	public string EventType;
	public string eventCategory;

	public string styleTip;
	public string EventName;
	public string Event_Name_Key;
	
	public static int availableItem = 1;
	public int unlockCoin;
	public int element, tempCnt, panelCounter, row;
	public int lockedItemID;
	public int thumbInPanel;

	//ThumbPrefab
	public GameObject ParentThumbPanel;
	public GameObject okayButton, continueButton;
	public GameObject downloadButton;
	public GameObject[] ThumbcontentHolderArr;
	public int currentItemIndex;

	public bool lockedItemApplied;
	public bool IsHijabApplied = false;
	public bool IsHijabDressApplied = false;
	public static bool hijabAlertShownForHair = false;
	public static bool hijabAlertShownForJewellery = false;
	public static bool hijabAlertShownForAccessory = false;
	public static bool hijabAlertShownForDress = false;
	public bool submitCreation;
	public bool IsSubmitting;
	public bool[] otherCategoryItemApplied;
	public bool hotTagShown;
	public bool mustHaveTagShown;
	public bool recommendedTagShown;
	public bool isItemLocked;
	public float scoreMultiplier;

	//alert
	public Text shareText;
	public Text permissionText1;
	public Text permissionText2;

	//android back
	public Category currentCategory;

	public bool accessoryShuffledShop;
	public bool accessoryShuffledCloset;
	public bool dressShuffledShop;
	public bool dressShuffledCloset;
	public bool jewellShuffledShop;
	public bool jewellShuffledCloset;
	public bool pantShuffledShop;
	public bool pantShuffledCloset;
	public bool shoesShuffledShop;
	public bool shoesShuffledCloset;
	public bool topShuffledShop;
	public bool topShuffledCloset;
	public bool beachShuffledShop;
	public bool beachShuffledCloset;
	public bool bagShuffledShop;
	public bool bagShuffledCloset;
	public bool propShuffledShop;
	public bool propShuffledCloset;

	public string CANVASOPTION;
	public List<Table> accessoryShopTab, accessoryClosetTab,
					dressShopTab, dressClosetTab,
					jewellShopTab, jewellClosetTab,
					pantShopTab, pantClosetTab,
					shoesShopTab, shoesClosetTab,
					TopShopTab, TopClosetTab,
					beachShopTab, beachClosetTab,
					bagShopTab, bagClosetTab,
					propShopTab, propClosetTab = new List<Table>();

	public TimeKeeper timeKeep;
	public IngameCoinStore ingameCoinStore;
	public GameObject tipPanelStartButton;
	public GameObject tipBachPatch;
	public Text tipPanelTimeDetails;

	public TogglePreviewLockedPopup togglePreviewLockPopup;

	public GameObject PurchaseCoinPopup;
	public Text PurchaseCoinText;

	public Button btnSendToClient;
	public Button btnRestyle;
	public Button btnScreenshot;
	public Button btnShare;

	public string GA_ITEMUSED;

	public UniShare uni;

	public BrandingLogo brandingLogo;
	public bool[] isBrandedApplied = new bool[8];
	public string[] brandArray = new string[8] { "none", "none", "none", "none", "none", "none", "none", "none" };
	public string sharekeytext = "completelook";
	public string thumbCategory = string.Empty;

	void Awake()
	{
		if (GameDatas.instance.connection == null)
		{
			GameDatas.instance.initializeDB();
		}

		GameDatas.instance.dressCords = JSON.Parse(GameDatas.instance.dressCoordsText.text);

		RALVENIXGameConstants.showTimeUpLoseScreen = false;
		GameDatas.instance.timeSpent = 0;
		RALVENIXGameConstants.purchasedTime = 0;
		submitCreation = false;
		IsSubmitting = false;
		instance = this;
		if (GameDatas.instance.onlineContest)
		{
			myEvent = new EventInfo(MyGame.EventCategory.OnlineContest, GameDatas.instance.MultiPlayerEventID); //current Event
			botEvent = new EventInfo(MyGame.EventCategory.BotLook, GameDatas.instance.MultiPlayerEventID); //Bot's best look
			foreach (Table t in GameDatas.instance.BotLook[0])
				instance.botEvent.setValues(t);
		}
		else
		{
			myEvent = new EventInfo(MyGame.EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);
			
			if (myEvent.Model_No == 0)
			{
				myEvent.Model_No = 3;
			}
		}

		if (myEvent.Model_No == 0)
		{
			myEvent.Model_No = 3;
		}
	}

	// Use this for initialization
	void Start()
	{
		RALVENIXGameConstants.levelStartTime = DateTime.Now;
		Resources.UnloadUnusedAssets();
		if (!RALVENIXAdHelper.isIngameTimeStarted)
		{
			RALVENIXAdHelper.isIngameTimeStarted = true;
		}
		if (GameDatas.instance.onlineContest && GameDatas.instance.EventCount == string.Empty)
		{
			GameDatas.instance.EventCount = "0";
		}
		panelAnim = inGameTipPanel.transform.GetChild(0).GetComponent<Animator>();
		anim = cameraEffect.GetComponent<Animator>();
		setEventDetails();
		getMyCategories();
		putbg();
		totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
		timeKeep.StartTimer();

		loadActualImages();

		LoadLogo();

		if (!GameDatas.instance.onlineContest)
		{
			showTipPanel();
		}
		loadModel();

		//Submit Button For Single Player and Multiplayer
		if (GameDatas.instance.onlineContest)
		{
			submitButton.gameObject.SetActive(false);
			submitButtonOnline.gameObject.SetActive(true);
			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				submitButton.text = "SOUMETTRE LE LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				submitButton.text = "SUBMIT LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				submitButton.text = "STYLING EINSENDEN";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				submitButton.text = "INVIA IL LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				submitButton.text = "ENTREGAR LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				submitButton.text = "ENVIAR LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				submitButton.text = "AJUKAN LOOK INI";
			}
			else if (RALVENIXGameConstants.currentLanguage == 7)
			{
				submitButton.text = "Отправить взгляд";
			}
			else if (RALVENIXGameConstants.currentLanguage == 8)
			{
				submitButton.text = " Görünüm gönder";
			}
			else
			{
				submitButton.text = "SUBMIT LOOK";
			}
		}
		else
		{
			submitButton.gameObject.SetActive(true);
			submitButtonOnline.gameObject.SetActive(false);

			if (RALVENIXGameConstants.currentLanguage == 1)
			{
				submitButton.text = "SOUMETTRE LE LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 0)
			{
				submitButton.text = "SUBMIT LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 5)
			{
				submitButton.text = "STYLING EINSENDEN";
			}
			else if (RALVENIXGameConstants.currentLanguage == 2)
			{
				submitButton.text = "INVIA IL LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 3)
			{
				submitButton.text = "ENTREGAR LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 4)
			{
				submitButton.text = "ENVIAR LOOK";
			}
			else if (RALVENIXGameConstants.currentLanguage == 6)
			{
				submitButton.text = "AJUKAN LOOK INI";
			}
			else
			{
				submitButton.text = "SUBMIT LOOK";
			}
		}

		if (myEvent.isCracked)
		{
			SoundManager.Instance.GetComponent<AudioSource>().loop = true;
			SoundManager.PlaySound(GameSounds.ingame1);
		}
		else
		{
			SoundManager.Instance.GetComponent<AudioSource>().loop = true;
			SoundManager.PlaySound(GameSounds.ingame2);
		}

		GAHelper.LogEvent("Start Screen", "Tap");
		GAHelper.LogRichEvent("Start Screen");

		//set locked popup's false
		lockedPopUpPanel.SetActive(false);
		lockedPopUpShoePanel.SetActive(false);
	}

	public void loadModel()
	{
		ButtonClear.gameObject.SetActive(false);
		Transform modelParent = model_face.gameObject.transform.parent;
		model_face.sprite = ResourceLoader.Load("All_Character/ch" + myEvent.Model_No + "_face");
		model_body.sprite = ResourceLoader.Load("All_Character/ch" + myEvent.Model_No + "_body");
	}

	public void ClearAccessory()
	{
		myEvent.setValues(myEvent.currentCat, -1, "none");

		switch (myEvent.currentCat)
		{
			case Category.Accessory:

				accessorySprite.sprite = null;
				accessoryBodySprite.sprite = null;
				accessoryFaceSprite.sprite = null;
				accessoryHijabSprite.sprite = null;
				IsHijabApplied = false;

				if (IsHijabApplied)
				{
					default_hair.enabled = false;
					hairSprite.enabled = false;
				}
				else
				{
					hairSprite.enabled = true;
					if (hairSprite.sprite != null)
					{
						default_hair.enabled = false;
					}
					else
					{
						default_hair.enabled = true;
					}
				}

				break;
			case Category.Jewellery:
				jewellerySprite.sprite = null;
				break;
		}

		ButtonClear.gameObject.SetActive(false);
		PreviewButton.gameObject.SetActive(true);
		PreviewButtonGrey.gameObject.SetActive(false);
	}

	//parse thumbnail data from thumb prefab
	public void takeActionFromLockedThumbnail(Table t)
	{
		takeActionFromThumbnail(t, new Color(1, 1, 1, 1), true);
	}

	public void takeActionFromThumbnail(Table t)
	{
		takeActionFromThumbnail(t, new Color(1, 1, 1, 1), false); //by default normal color passed
	}

	public void takeActionFromThumbnail(Table t, Color overlay, bool isLocked)
	{
		switch (t.getCategory())
		{
			case Category.Accessory:
				accessorySprite.color = overlay;
				ButtonClear.gameObject.SetActive(true);
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[0] = true;
				}
				else
				{
					otherCategoryItemApplied[0] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[0] = true;
				}
				else
				{
					isBrandedApplied[0] = false;
				}
				brandArray[0] = t.BrandName;
				break;
			case Category.Bag:
				bagSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[1] = true;
				}
				else
				{
					otherCategoryItemApplied[1] = false;
				}
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[1] = true;
				}
				else
				{
					otherCategoryItemApplied[1] = false;
				}
				brandArray[1] = t.BrandName;
				break;
			case Category.Beach:
				beachSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[2] = true;
				}
				else
				{
					otherCategoryItemApplied[2] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[2] = true;
				}
				else
				{
					isBrandedApplied[2] = false;
				}
				brandArray[2] = t.BrandName;
				break;
			case Category.Dress:
				dressSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[3] = true;
				}
				else
				{
					otherCategoryItemApplied[3] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[3] = true;
				}
				else
				{
					isBrandedApplied[3] = false;
				}
				brandArray[3] = t.BrandName;
				break;
			case Category.Hair:
				hairSprite.color = overlay;
				break;
			case Category.Jewellery:
				jewellerySprite.color = overlay;
				ButtonClear.gameObject.SetActive(true);
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[4] = true;
				}
				else
				{
					otherCategoryItemApplied[4] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[4] = true;
				}
				else
				{
					isBrandedApplied[4] = false;
				}
				brandArray[4] = t.BrandName;
				break;
			case Category.Pant:
				pantSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[5] = true;
				}
				else
				{
					otherCategoryItemApplied[5] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[5] = true;
				}
				else
				{
					isBrandedApplied[5] = false;
				}
				brandArray[5] = t.BrandName;
				break;
			case Category.Shoes:
				shoesSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[6] = true;
				}
				else
				{
					otherCategoryItemApplied[6] = false;
				}
				//Branded Check
				if (t.IsBranded == "1")
				{
					isBrandedApplied[6] = true;
				}
				else
				{
					isBrandedApplied[6] = false;
				}
				brandArray[6] = t.BrandName;
				break;
			case Category.Top:
				topSprite.color = overlay;
				if (!t.category.Equals(eventCategory) && !GameDatas.instance.onlineContest)
				{
					otherCategoryPanel.SetActive(true);
					otherCategoryItemApplied[7] = true;
				}
				else
				{
					otherCategoryItemApplied[7] = false;
				}
				if (t.IsBranded == "1")
				{
					isBrandedApplied[7] = true;
				}
				else
				{
					isBrandedApplied[7] = false;
				}
				brandArray[7] = t.BrandName;
				break;

			case Category.Prop:
				propSprite.color = overlay;
				break;
		}

		//GA_ITEMUSED
		if (otherCategoryPanel.activeSelf)
		{
			GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "level", GameDatas.instance.contestId+1);
			GA_ITEMUSED = t.scoreMap;
			GAHelper.LogFireBaseEvent("incorrect_item_Popup_seen", "assest_id", t.scoreMap, true);
		}

		handleLOGO();

		isItemLocked = isLocked;
		myEvent.setValues(t);
		loadActualImages();
	}

	public void loadActualImages()
	{
		StartCoroutine(ActualImageLoader());
	}

	IEnumerator ActualImageLoader()
	{
		//Add New Items
		ResourceLoader res = new ResourceLoader();
		string path = myEvent.getPath(Category.Dress);
		if (path != null)
		{
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				yield return res.Loader(path);
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				if (layerCategory == "hijab")
				{
					IsHijabDressApplied = true;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.dressCount)
					{
						dressHijabSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						dressHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, dressHijabSprite);
					}
					dressSprite.enabled = false;
					dressHijabSprite.enabled = true;
				}
				else
				{
					IsHijabDressApplied = false;
					dressSprite.enabled = true;
					dressHijabSprite.enabled = false;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.dressCount)
					{
						dressSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
					}
				}
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					dressHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					dressHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					dressSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					dressSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					//------- Inner Dress Enable or Disable --------//
					if (dressSprite.sprite != null)
					{
						inner_top.enabled = false;
						inner_bottom.enabled = false;
					}
				}
				res.ClearSprite();
			}
		}
		path = myEvent.getPath(Category.Top);
		if (path != null)
		{
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				yield return res.Loader(path);
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.topCount)
				{
					topSprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					topSprite.sprite = ResourceLoader.loadPersistantFile(path, topSprite);
				}
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					topSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					topSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				//------- Inner Dress Enable or Disable --------//
				if (topSprite.sprite != null)
				{
					inner_top.enabled = false;
				}
				res.ClearSprite();
			}
		}
		path = myEvent.getPath(Category.Pant);
		if (path != null)
		{
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (layerCategory == "skirt")
				{
					yield return res.Loader(path);
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.pantCount)
					{
						pantSkirtSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSkirtSprite);
					}
					pantSprite.enabled = false;
					pantSkirtSprite.enabled = true;
				}
				else
				{
					yield return res.Loader(path);
					pantSprite.enabled = true;
					pantSkirtSprite.enabled = false;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.pantCount)
					{
						pantSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						pantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);
					}
				}
				
				res.ClearSprite();
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					pantSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					pantSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
					pantSkirtSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					pantSkirtSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				//------- Inner Dress Enable or Disable --------//
				if (pantSprite.sprite != null && pantSprite.enabled)
				{
					inner_bottom.enabled = false;
				}
				if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled)
				{
					inner_bottom.enabled = false;
				}
			}
		}
		path = myEvent.getPath(Category.Shoes);
		if (path != null)
		{
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				if (layerCategory == "longshoes")
				{
					yield return res.Loader(path);
					longshoesSprite.enabled = true;
					shoesSprite.enabled = false;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.shoesCount)
					{
						longshoesSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						longshoesSprite.sprite = ResourceLoader.loadPersistantFile(path, longshoesSprite);
					}
				}
				else
				{
					yield return res.Loader(path);
					longshoesSprite.enabled = false;
					shoesSprite.enabled = true;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.shoesCount)
					{
						shoesSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						shoesSprite.sprite = ResourceLoader.loadPersistantFile(path, shoesSprite);
					}
				}
				
				res.ClearSprite();

				if (GameDatas.instance.dressCords[fileName] != null)
				{
					shoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					shoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					longshoesSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					longshoesSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				default_shoe.enabled = false;// to disable default shoes
			}
		}
		path = myEvent.getPath(Category.Bag);
		if (path != null)
		{
			yield return res.Loader(path);
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.bagCount)
				{
					bagSprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					bagSprite.sprite = ResourceLoader.loadPersistantFile(path, bagSprite);
				}
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					bagSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					bagSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
			}

			res.ClearSprite();
		}
		path = myEvent.getPath(Category.Hair);
		if (path != null)
		{
			yield return res.Loader(path);
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.hairCount)
				{
					hairSprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					hairSprite.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);
				}
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					hairSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					hairSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				default_hair.enabled = false;// to disable default hair
			}
			res.ClearSprite();
		}
		
		path = myEvent.getPath(Category.Accessory);
		if (path != null)
		{
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
			if (!int.Parse(myArr[1]).Equals(0))
			{
				yield return res.Loader(path);
				if (layerCategory == "headaccessory")
				{
					if (IsHijabDressApplied)
					{
						accessoryHijabSprite.enabled = false;
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryHijabSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
						}
					}
					else
					{
						IsHijabApplied = false;
						accessoryHijabSprite.enabled = false;
						accessoryFaceSprite.enabled = true;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryFaceSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryFaceSprite);
						}
					}
				}
				else if (layerCategory == "bodyaccessory")
				{
					if (IsHijabDressApplied)
					{
						accessoryHijabSprite.enabled = false;
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryHijabSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
						}
					}
					else
					{
						IsHijabApplied = false;
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryHijabSprite.enabled = false;
						accessoryBodySprite.enabled = true;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryBodySprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryBodySprite);
						}
					}
				}
				else if (layerCategory == "hijab")
				{
					IsHijabApplied = true;

					accessoryHijabSprite.enabled = true;
					accessoryFaceSprite.enabled = false;
					accessorySprite.enabled = false;
					accessoryBodySprite.enabled = false;
					if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
					{
						accessoryHijabSprite.sprite = ResourceLoader.Load(path);
					}
					else
					{
						accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
					}
				}
				else
				{
					if (IsHijabDressApplied)
					{
						IsHijabApplied = false;
						accessoryHijabSprite.enabled = true;
						accessoryFaceSprite.enabled = false;
						accessorySprite.enabled = false;
						accessoryBodySprite.enabled = false;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessoryHijabSprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
						}
					}
					else
					{
						IsHijabApplied = false;
						accessoryFaceSprite.enabled = false;
						accessoryHijabSprite.enabled = false;
						accessorySprite.enabled = true;
						accessoryBodySprite.enabled = false;
						if (int.Parse(myArr[1]) <= RALVENIXGameConstants.accessoryCount)
						{
							accessorySprite.sprite = ResourceLoader.Load(path);
						}
						else
						{
							accessorySprite.sprite = ResourceLoader.loadPersistantFile(path, accessorySprite);
						}
					}
				}
				print("fileName Dress:::::::::::::::" + fileName);
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					accessoryHijabSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					accessoryHijabSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					accessoryFaceSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					accessoryFaceSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					accessorySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					accessorySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);

					accessoryBodySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					accessoryBodySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				res.ClearSprite();
			}
		}
		path = myEvent.getPath(Category.Beach);
		if (path != null)
		{
			yield return res.Loader(path);
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			print(myArr[0] + "JDJJDJDJJDJD::::" + myArr[1]);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.beachCount)
				{
					beachSprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					beachSprite.sprite = ResourceLoader.loadPersistantFile(path, beachSprite);
				}
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				print("fileName Dress:::::::::::::::" + fileName);
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					beachSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					beachSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
				//------- Inner Dress Enable or Disable --------//
				if (beachSprite.sprite != null)
				{
					inner_top.enabled = false;
					inner_bottom.enabled = false;
				}
			}
			res.ClearSprite();
		}
		path = myEvent.getPath(Category.Jewellery);
		if (path != null)
		{
			yield return res.Loader(path);
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (IsHijabApplied || IsHijabDressApplied)
				{
					jewellerySprite.enabled = false;
				}
				else
				{
					jewellerySprite.enabled = true;
				}
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.jewelleryCount)
				{
					jewellerySprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					jewellerySprite.sprite = ResourceLoader.loadPersistantFile(path, jewellerySprite);
				}
				layerCategory = Item(int.Parse(myArr[1]), myArr[0].ToLower());
				print("fileName Dress:::::::::::::::" + fileName);
				if (GameDatas.instance.dressCords[fileName] != null)
				{
					jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
			}
			res.ClearSprite();
		}
		path = myEvent.getPath(Category.Prop);
		if (path != null)
		{
			yield return res.Loader(path);
			string fileName = path.Substring(path.LastIndexOf("/") + 1);
			string[] myArr = fileName.Split(new string[] { "_" }, StringSplitOptions.None);
			if (!int.Parse(myArr[1]).Equals(0))
			{
				if (int.Parse(myArr[1]) <= RALVENIXGameConstants.propCount)
				{
					propSprite.sprite = ResourceLoader.Load(path);
				}
				else
				{
					propSprite.sprite = ResourceLoader.loadPersistantFile(path , propSprite);
				}

				if (GameDatas.instance.dressCords[fileName] != null)
				{
					propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
					propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
				}
			}
			res.ClearSprite();
		}

		if (IsHijabApplied || IsHijabDressApplied)
		{
			default_hair.enabled = false;
			hairSprite.enabled = false;
		}
		else
		{
			hairSprite.enabled = true;
			if (hairSprite.sprite != null)
			{
				default_hair.enabled = false;
			}
			else
			{
				default_hair.enabled = true;
			}
		}
		if(IsHijabDressApplied){
			accessorySprite.sprite = null;
			accessoryBodySprite.sprite = null;
			accessoryFaceSprite.sprite = null;
			accessoryHijabSprite.sprite = null;
		}
	}

	public void hideOtherCategoryPanel()
	{
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action","action","yes");
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", GameDatas.instance.contestId + 1);
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED, true);
		otherCategoryPanel.SetActive(false);
	}

	public void onClickOtherCategoryNO()
	{
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "action", "no");
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "level", GameDatas.instance.contestId + 1);
		GAHelper.LogFireBaseEvent("incorrect_item_Popup_action", "assest_id", GA_ITEMUSED, true);
		otherCategoryPanel.SetActive(false);
		currentCategory = myEvent.currentCat;

		myEvent.setValues(currentCategory,-1,"none");
		switch (currentCategory)
		{
		case Category.Accessory:
			accessorySprite.sprite = null;
			accessoryBodySprite.sprite = null;
			accessoryFaceSprite.sprite = null;
			accessoryHijabSprite.sprite = null;
			hairSprite.enabled = true;
			if (hairSprite.sprite != null)
			{
				default_hair.enabled = false;
			}
			else
			{
				default_hair.enabled = true;
			}
			IsHijabApplied = false;
			break;
		case Category.Bag:
			bagSprite.sprite = null;
			break;
		case Category.Beach:
			beachSprite.sprite = null;
			inner_top.enabled = true;
			inner_bottom.enabled = true;
			break;
		case Category.Dress:
			dressSprite.sprite = null;
			inner_top.enabled = true;
			inner_bottom.enabled = true;
			dressHijabSprite.sprite = null;
			hairSprite.enabled = true;
			if (hairSprite.sprite != null)
			{
				default_hair.enabled = false;
			}
			else
			{
				default_hair.enabled = true;
			}
			IsHijabDressApplied = false;
			break;
		case Category.Hair:
			hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1");
			default_hair.enabled = true;
			break;
		case Category.Jewellery:
			jewellerySprite.sprite = null;
			break;
		case Category.Pant:
			pantSprite.sprite = null;
			pantSkirtSprite.sprite = null;
			inner_bottom.enabled = true;
			break;
		case Category.Shoes:
			shoesSprite.sprite = null;
			longshoesSprite.sprite = null;
			default_shoe.enabled = true;
			break;
		case Category.Top:
			topSprite.sprite = null;
			inner_top.enabled = true;
			break;
		case Category.Prop:
			propSprite.sprite = null;
			break;
		}
		LoadLogo();
	}

	private void setEventDetails()
	{
		var xml = GameDatas.instance.xmls;
		for (int i = 0; i < xml.Count; i++)
		{
			string id = xml[i].ChildNodes.Item(0).InnerText.Trim();

			if (GameDatas.instance.onlineContest)
			{
				GameDatas.instance.SinglePlayerEventID = GameDatas.instance.MultiPlayerEventID;
			}

			if (GameDatas.instance.SinglePlayerEventID == int.Parse(id))
			{
				EventName = xml[i].ChildNodes.Item(2).InnerText.Trim();
				RALVENIXGameConstants.ShowLog("EventName:::::::::::" + EventName);
				if (!GameDatas.instance.onlineContest)
				{
					txtEventName.GetComponent<TextLocalize>().key = "eventname_" + i;
					txtDetails.GetComponent<TextLocalize>().key = "eventdescription_" + i;
					Event_Name_Key = "eventname_" + i;

					txtEventNameOnline.gameObject.SetActive(false);
					txtDetailsOnline.gameObject.SetActive(false);
				}
				else
				{
					txtEventNameOnline.GetComponent<TextLocalize>().key = "mp_eventname_" + i;
					txtDetailsOnline.GetComponent<TextLocalize>().key = "mp_eventdescription_" + i;
					txtEventNameOnline.gameObject.SetActive(false);
					txtEventNameOnline.gameObject.SetActive(true);
					txtDetailsOnline.gameObject.SetActive(false);
					txtDetailsOnline.gameObject.SetActive(true);
					
					Event_Name_Key = "mp_eventname_" + i;

					txtEventName.gameObject.SetActive(false);
					txtDetails.gameObject.SetActive(false);
				}
				eventCategory = xml[i].ChildNodes.Item(7).InnerText.Trim();
				EventType = eventCategory;
				styleTip = xml[i].ChildNodes.Item(4).InnerText.Trim();
				event_header_Image.sprite = GameDatas.mainEventHeaderSprite;
				event_header_Image.SetNativeSize();
			}
		}
	}

	public void showTipPanel()
	{
		brandingLogo.HideLogo();
		tipBachPatch.SetActive(true);
		if (GameDatas.instance.onlineContest)
		{
			tipPanelStartButton.SetActive(!UserPrefs.isLevelStarted(GameDatas.instance.contestId));
			int time = UserPrefs.isLevelStarted(GameDatas.instance.contestId) ? timeKeep.GetTimeRemaining() : RALVENIXGameConstants.multiplayerTimer;
			var minutes = Mathf.Floor(time / 60).ToString("00");
			var seconds = (time % 60).ToString("00");
			tipPanelTimeDetails.text = "You have " + string.Format("{0}:{1}", minutes, seconds) + " seconds to complete this challenge";
		}
		else
		{
			tipPanelStartButton.SetActive(false);
			tipPanelTimeDetails.gameObject.SetActive(false);
		}

		inGameTipPanel.SetActive(true);
	}

	public void hideTipPanel()
	{
		handleLOGO();
		tipBachPatch.SetActive(false);
		if(!TimeKeeper.isTimerOn){
			timeKeep.StartTimer();
		}
		StartCoroutine(HidingPanel());
	}

	IEnumerator HidingPanel()
	{
		panelAnim.Play("BriefPopCloseAnim");
		yield return new WaitForSeconds(0.3f);
		inGameTipPanel.SetActive(false);
	}
	void putbg()
	{
		if (!GameDatas.instance.onlineContest)
		{
			inGameBG.sprite = RALVENIXGameConstants.bgSpt;
		}
		else
		{
			inGameBG.sprite = RALVENIXGameConstants.bgSpt;
		}

		if (!DeviceSize.isPhone())
		{
			inGameBG.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		}
	}

	public Sprite LoadPNG(string filePath)
	{
		Texture2D tex = null;

		if (File.Exists(filePath))
		{
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData);
		}

		if (tex)
		{
			return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}

		return null;
	}

	void getMyCategories()
	{
		ItemCategory = getCategoryFromXml();
		for (int i = 0; i < ItemCategory.Count; i++)
		{
			CanvasOptions t = addSideButton(ItemCategory[i], i);
			if (i == 0)
			{
				t.clickedButton();
			}
		}
	}

	public void onClickPreviewButton()
	{
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogEvent("SE - Preview Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
			GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_events");
			GAHelper.LogFireBaseEvent("preview", "level", int.Parse(GameDatas.instance.EventCount) + 1);
			GAHelper.LogFireBaseEvent("preview", "event_name", EventName, true);
		}
		else
		{
			GAHelper.LogEvent("SD - Preview Level - " + (GameDatas.instance.contestId + 1).ToString(), "Tap");

			GAHelper.LogFireBaseEvent("preview", "chapter_name", "style_diary");
			GAHelper.LogFireBaseEvent("preview", "level", GameDatas.instance.contestId + 1);
			GAHelper.LogFireBaseEvent("preview", "event_name", EventName, true);
		}
		perfectSnapPanel.SetActive(false);
		mainCamera.gameObject.SetActive(true);
		zoomedCamera.gameObject.SetActive(false);
		uiPanel.SetActive(false);
		previewPanel.SetActive(true);

		if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
		{
			RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
		}
	}

	public void onClickPerfectSnapBtn()
	{
		perfectSnapPanel.SetActive(false);
		sharekeytext = "completelook";
		StartCoroutine(waitAndNext("PerfectSnap"));
	}

	public void onclickCameraBtn()
	{
		GAHelper.LogEvent("Camera", "Tap");
		SaveImage();
	}

	public void onClickNext()
	{
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogEvent("SE Next - Event - " + (int.Parse(GameDatas.instance.EventCount) + 1), "Tap");
		}
		else
		{
			GAHelper.LogEvent("SD Next - Level - " + (GameDatas.instance.contestId + 1).ToString(), "Tap");
		}
	}

	public void onClickSendToClient()
	{
		timeRestylePanel.SetActive(false);
		if (GameDatas.instance.onlineContest)
		{
			IsSubmitting = true;
			if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
			{
				bool signInStatus = false;

				signInStatus = PlayGameServices.isSignedIn();

				if (timeKeep.timeOutPopup.activeSelf)
				{
					if(timeKeep.timePurchaseCount == 2){
						GAHelper.LogFireBaseEvent("time_up_submit", "event_name", instance.EventName);
						GAHelper.LogFireBaseEvent("time_up_submit", "position_no", int.Parse(GameDatas.instance.EventCount) + 1, true);
					}else{
						GAHelper.LogFireBaseEvent("buy_time_submit", "event_name", instance.EventName);
						GAHelper.LogFireBaseEvent("buy_time_submit", "position_no", int.Parse(GameDatas.instance.EventCount) + 1, true);
					}
				}
				signInStatus = true;
				if (signInStatus)
				{
					StartCoroutine(uploadPicOnServer());
				}
				else
				{
					IsSubmitting = false;
					RALVENIXGameConstants.isSignInPopupAppeared = true;
					GameMethods.loadAdditive("PopUp", "SignInPanel");
					GAHelper.LogEvent("SE - Submit Entry", "Property", "Sign in to submit", 1);
				}
			}
			else
			{
				submitCreation = false;
				IsSubmitting = false;
				GAHelper.LogEvent("SE - Submit Entry", "Property", "No Internet Connection", 1);
				EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK");
			}
		}
		else
		{
			//OfflineLook all wear
			StartCoroutine(uploadPicOnOfflineServer());
		}
	}

	public void SendToClient()
	{
		sharekeytext = "completelook";
		StartCoroutine(waitAndNext("SendToClient"));
	}

	public void Share()
	{
		sharekeytext = "sharelook";
		StartCoroutine(waitAndNext("Share"));
	}

	IEnumerator uploadPicOnOfflineServer()
	{
		string loadingTextHeader = "Please Wait...";
		string loadingTextDescription = "Submitting your creation!";

		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			loadingTextHeader = "S'il vous plaît, attendez...";
			loadingTextDescription = "Soumettre votre création!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			loadingTextHeader = "Please Wait...";
			loadingTextDescription = "Submitting your creation!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			loadingTextHeader = "Bitte warte...";
			loadingTextDescription = "Deine Kreationen wird eingereicht!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			loadingTextHeader = "Attendi prego...";
			loadingTextDescription = "Stiamo inviando la tua creazione!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			loadingTextHeader = "Por favor, espera...";
			loadingTextDescription = "¡Enviar tu creación!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			loadingTextHeader = "Por favor, espere...";
			loadingTextDescription = "Enviando sua criação!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 6)
		{
			loadingTextHeader = "Mohon tunggu...";
			loadingTextDescription = "Kirim kreasi-mu!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			loadingTextHeader = "Пожалуйста, подождите...";
			loadingTextDescription = "Подтверждаем ваш дизайн!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			loadingTextHeader = "Lütfen Bekle...";
			loadingTextDescription = "Tasarımın gönderiliyor!";
		}
		else
		{
			loadingTextHeader = "Please Wait...";
			loadingTextDescription = "Submitting your creation!";
		}

		EtceteraAndroid.hideProgressDialog();
		EtceteraAndroid.showProgressDialog(loadingTextHeader, loadingTextDescription);

		GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateofflineScore();
		string outfitID = string.Empty;

		if (myEvent.getDressIndex(Category.Top) != -1)
		{
			outfitID += "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Pant) != -1)
		{
			outfitID +=  ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Dress) != -1)
		{
			outfitID += "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Beach) != -1)
		{
			outfitID += "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
		}

		if (myEvent.getDressIndex(Category.Hair) != -1)
		{
			outfitID += ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Shoes) != -1)
		{
			outfitID += ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Bag) != -1)
		{
			outfitID += ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Jewellery) != -1)
		{
			outfitID += ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Accessory) != -1)
		{
			outfitID += ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Prop) != -1)
		{
			outfitID +=  ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
		}

		GAHelper.LogEvent("SD Submit - Level " + (GameDatas.instance.contestId + 1).ToString(), "Tap");
		GAHelper.LogFireBaseEvent("submit_level", "chapter_name", "style_diary");
		GAHelper.LogFireBaseEvent("submit_level", "level", GameDatas.instance.contestId + 1);
		GAHelper.LogFireBaseEvent("submit_level", "assest_id", outfitID);

		myEvent.setBackToDefault();
		EventInfo LEVELNO = new EventInfo(MyGame.EventCategory.StyleDiary, GameDatas.instance.SinglePlayerEventID);
		if (!LEVELNO.isCracked)
		{
			RALVENIXGameConstants.LevelsPlayed = RALVENIXGameConstants.LevelsPlayed + 1;
			if (RALVENIXGameConstants.LevelsPlayed < GameDatas.instance.xmls.Count)
			{
				double temp = Math.Ceiling((double)(RALVENIXGameConstants.LevelsPlayed + 1) / (double)RALVENIXGameConstants.SinglePlayerLevelPool);
				RALVENIXGameConstants.currentPageNum = Mathf.CeilToInt((float)temp);
			}
		}

		if (LEVELNO.score == 0)
		{
			RALVENIXGameConstants.defaultUnlockledLevelsPlayed = RALVENIXGameConstants.defaultUnlockledLevelsPlayed + 1;
		}
		LEVELNO.levelComplete(Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10));

		//save the screenshot of the look
		byte[] bytes = getScreenShotBytes();
		LEVELNO.setBackToDefault();

		int coinMultiplier = GameDatas.instance.coinMultiplier[(GameDatas.instance.contestId + 1).ToString()]["coin_multiplier_per_level"].AsInt;
		int coinsRewarded = Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10) * coinMultiplier;
		myEvent.setBackToDefault();


		//increase counter for achievment and save in native
		RALVENIXGameConstants.ShowLog("RALVENIXGameConstants.submitImageCounter:::::" + RALVENIXGameConstants.submitImageCounter);
		RALVENIXGameConstants.submitImageCounter++;

		//100 Designs
		if (RALVENIXGameConstants.submitImageCounter >= 100)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_100_DESIGNS);
			RALVENIXGameConstants.submitHundredDesign = true;
		}
		//10 Designs
		if (RALVENIXGameConstants.submitImageCounter >= 10)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_10_DESIGNS);
			RALVENIXGameConstants.submitTenDesign = true;
		}

		if (RALVENIXGameConstants.submitImageCounter >= 1)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_FIRST_TIME);
			RALVENIXGameConstants.voteFirstTime = true;
		}
		GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");
		yield return null;
	}

	public IEnumerator uploadPicOnServer()
	{
		btnSendToClient.interactable = false;
		btnRestyle.interactable = false;
		btnShare.interactable = false;
		btnScreenshot.interactable = false;
		string loadingTextHeader = "Please Wait...";
		string loadingTextDescription = "Submitting your creation!";

		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			loadingTextHeader = "S'il vous plaît, attendez...";
			loadingTextDescription = "Soumettre votre création!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			loadingTextHeader = "Please Wait...";
			loadingTextDescription = "Submitting your creation!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			loadingTextHeader = "Bitte warte...";
			loadingTextDescription = "Deine Kreationen wird eingereicht!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			loadingTextHeader = "Attendi prego...";
			loadingTextDescription = "Stiamo inviando la tua creazione!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			loadingTextHeader = "Por favor, espera...";
			loadingTextDescription = "¡Enviar tu creación!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			loadingTextHeader = "Por favor, espere...";
			loadingTextDescription = "Enviando sua criação!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 6)
		{
			loadingTextHeader = "Mohon tunggu...";
			loadingTextDescription = "Kirim kreasi-mu!";
		}
		else
		{
			loadingTextHeader = "Please Wait...";
			loadingTextDescription = "Submitting your creation!";
		}

		if (GameDatas.instance.isSpecialEvent == "no")
		{
			GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateOnlineScore(false); //get mine score
		}
		else
		{
			GameDatas.instance.myCurrentScore = ScoreCalculator.instance.calculateSpecialScore(false); //get mine score
		}
		if (GameDatas.instance.isSpecialEvent == "no")
		{
			GameDatas.instance.botScore = ScoreCalculator.instance.calculateOnlineScore(true); //get bot score
		}
		else
		{
			GameDatas.instance.botScore = ScoreCalculator.instance.calculateSpecialScore(true); //get bot score
		}
		string isWinner = "false";

		if (GameDatas.instance.myCurrentScore > GameDatas.instance.botScore){
			isWinner = "true";
		}else if(GameDatas.instance.myCurrentScore == GameDatas.instance.botScore){
			GameDatas.instance.myCurrentScore+=10;
			isWinner = "true";
		}
		if (GameDatas.instance.botScore >= 110)
		{
			GameDatas.instance.botScore = 100;
		}

		if (GameDatas.instance.myCurrentScore >= 100)
		{
			isWinner = "true";
			GameDatas.instance.botScore = 90;
			GameDatas.instance.myCurrentScore = 100;
		}

		//outfitID
		string outfitID = string.Empty;

		if (myEvent.getDressIndex(Category.Top) != -1)
		{
			outfitID +=  "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Pant) != -1)
		{
			outfitID +=  "|PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Dress) != -1)
		{
			outfitID +=  "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Beach) != -1)
		{
			outfitID +=  "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
		}

		if (myEvent.getDressIndex(Category.Hair) != -1)
		{
			outfitID += "|HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Shoes) != -1)
		{
			outfitID += "|SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Bag) != -1)
		{
			outfitID += "|BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Jewellery) != -1)
		{
			outfitID += "|JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Accessory) != -1)
		{
			outfitID += "|ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
		}
		if (myEvent.getDressIndex(Category.Prop) != -1)
		{
			outfitID +=  "|PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
		}

		RALVENIXGameConstants.outfitID = outfitID;

		GAHelper.LogEvent("SE Submit - Event " + (int.Parse(GameDatas.instance.EventCount) + 1).ToString(), "Tap");

		sharePanel.SetActive(false);
		//fetch screenshot
		byte[] bytes = getScreenShotBytes();

		EtceteraAndroid.hideProgressDialog();
		btnSendToClient.interactable = true;
		btnRestyle.interactable = true;
		btnShare.interactable = true;
		btnScreenshot.interactable = true;
		//increase counter for achievment and save in native
		RALVENIXGameConstants.ShowLog("RALVENIXGameConstants.submitImageCounter:::::" + RALVENIXGameConstants.submitImageCounter);
		RALVENIXGameConstants.submitImageCounter++;

		//100 Designs
		if (RALVENIXGameConstants.submitImageCounter >= 100)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_100_DESIGNS);
			RALVENIXGameConstants.submitHundredDesign = true;
		}
		//10 Designs
		if (RALVENIXGameConstants.submitImageCounter >= 10)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_10_DESIGNS);
			RALVENIXGameConstants.submitTenDesign = true;
		}
		//First Submit
		if (RALVENIXGameConstants.submitImageCounter == 1)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_SUBMIT_ENTRY);
			RALVENIXGameConstants.submitEntryFirstTime = true;
		}

		//LevelNo
		EventInfo LEVELNO = new EventInfo(MyGame.EventCategory.OnlineContest, GameDatas.instance.MultiPlayerEventID);
		RALVENIXGameConstants.ShowLog("LEVELNO:::::::::" + LEVELNO.isCracked + "::::SCORE:::::" + LEVELNO.score);
		if (!LEVELNO.isCracked)
		{
			RALVENIXGameConstants.MultiPlayerLevelsPlayed = RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1;
		}
		if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100)
		{
			RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
		}
		LEVELNO.levelComplete(Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10));

		GameMethods.changeScene ("CompareScreen", "Ingame", "Scene");
		yield break;
	}

	public void onClickShareBtn()
	{
		int resWidth = 500;
		int resHeight = 800;
		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		Camera.main.targetTexture = null;
		RenderTexture.active = null; // added to avoid errors
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		string filename = ScreenShotName(resWidth, resHeight);
		System.IO.File.WriteAllBytes(filename, bytes);

		previewPanel.SetActive(true);
		if (!RALVENIXGameConstants.leaderBoardTopper)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_LEADERBOARD_TOPPER);
			RALVENIXGameConstants.leaderBoardTopper = true;
		}

		string shareString = "It's time to leave your mark in the elite fashion world! Download International Fashion Stylist @RalnoVan from Google Play Store and style gorgeous looks now!-" + "https://app.example/download";

		int version = GameDatas.instance.GetSDKLevel();

		if (version <= 7)
		{
			EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
		}else{
			EtceteraAndroid.showAlert("Sorry!", "This feature is currently not available for your device.", "OK");
		}

	}

	void gotoNextSharePanel()
	{
		sharePanel.SetActive(true);
		previewPanel.SetActive(false);
	}

	IEnumerator waitAndPerfectSnap()
	{
		yield return new WaitForSeconds(0.5f);
		previewPanel.SetActive(true);
		perfectSnapPanel.SetActive(true);
		brandingLogo.MainHolder.SetActive(false);
		cameraEffect.SetActive(false);
		btnScreenshot.interactable = true;

		if (myEvent.isCracked)
		{
			SoundManager.Instance.GetComponent<AudioSource>().loop = true;
			SoundManager.PlaySound(GameSounds.ingame1);
		}
		else
		{
			SoundManager.Instance.GetComponent<AudioSource>().loop = true;
			SoundManager.PlaySound(GameSounds.ingame2);
		}
	}

	public void showFinishStyleAlert()
	{
		shareText.GetComponent<TextLocalize>().key = sharekeytext;
		finishStylingPopUp.SetActive(true);
		brandingLogo.MainHolder.SetActive(false);
	}

	public void checkForMissingOutfit()
	{
		submitCreation = true;
		if (ItemCategory.Contains(Category.Dress))
		{
			if (myEvent.getDressIndex(Category.Dress) == -1 && GameDatas.instance.onlineContest)
			{
				submitCreation = false;
			}
		}
		else if (ItemCategory.Contains(Category.Top))
		{
			if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
			{
				if (GameDatas.instance.onlineContest)
				{
					submitCreation = false;
				}
			}
		}
		else if (ItemCategory.Contains(Category.Beach))
		{
			if (myEvent.getDressIndex(Category.Beach) == -1 && GameDatas.instance.onlineContest)
			{
				submitCreation = false;
			}
		}
	}

	IEnumerator waitAndNext(string buttonClicked)
	{
		yield return new WaitForSeconds(0.5f);
		submitCreation = true;
		IsSubmitting = true;
		if (ItemCategory.Contains(Category.Dress))
		{
			if (myEvent.getDressIndex(Category.Dress) == -1)
			{
				if (GameDatas.instance.onlineContest)
				{
					submitCreation = false;
					IsSubmitting = false;
				}
				else
				{
					GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1).ToString(), "Category", "Dress", 1);
				}
				showFinishStyleAlert();
				yield break;
			}
		}
		else if (ItemCategory.Contains(Category.Top))
		{
			if (myEvent.getDressIndex(Category.Top) == -1 || myEvent.getDressIndex(Category.Pant) == -1)
			{
				if (GameDatas.instance.onlineContest)
				{
					submitCreation = false;
					IsSubmitting = false;
				}
				else
				{
					if (myEvent.getDressIndex(Category.Top) == -1)
					{
						GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1).ToString(), "Category", "Top", 1);
					}
					if (myEvent.getDressIndex(Category.Pant) == -1)
					{
						GAHelper.LogEvent("SD Complete Look - Level " + (GameDatas.instance.contestId + 1).ToString(), "Category", "Bottom", 1);
					}
				}
				showFinishStyleAlert();
				yield break;
			}
		}
		else if (ItemCategory.Contains(Category.Beach))
		{
			if (myEvent.getDressIndex(Category.Beach) == -1)
			{
				if (GameDatas.instance.onlineContest)
				{
					submitCreation = false;
					IsSubmitting = false;
				}
				showFinishStyleAlert();
				yield break;
			}
		}
		if (buttonClicked == "PerfectSnap")
		{
			submitCreation = false;
			IsSubmitting = false;
			GAHelper.LogFireBaseEvent("share_click", "click", 1);
		}
		else if (buttonClicked == "SendToClient")
		{
			if (timeKeep.GetTimeRemaining() > 20)
			{
				submitCreation = false;
				IsSubmitting = false;
				timeRestylePanel.SetActive(true);
			}
			else
				onClickSendToClient();
		}
		else if (buttonClicked == "Share")
		{
			submitCreation = false;
			IsSubmitting = false;
			onClickShareBtn();
		}
		yield break;
	}

	List<Category> getCategoryFromXml()
	{
		List<Category> cat = new List<Category>();
		var xml = GameDatas.instance.xmls;
		for (int i = 0; i < xml.Count; i++)
		{
			string id = xml[i].ChildNodes.Item(0).InnerText.Trim();
			if (GameDatas.instance.SinglePlayerEventID == int.Parse(id))
			{
				string categ = xml[i].ChildNodes.Item(8).InnerText.Trim();
				string[] texts = categ.Split('|');
				for (int j = 0; j < texts.Length; j++)
				{
					cat.Add(stringToCat(texts[j]));
				}
			}
		}
		return cat;
	}
	public void hidePreviewPanel()
	{
		previewPanel.SetActive(false);
		finishStylingPopUp.SetActive(false);
		uiPanel.SetActive(true);
	}

	public void hideSharePanel()
	{
		sharePanel.SetActive(false);
		previewPanel.SetActive(true);
	}

	public void hideLockScreen()
	{
		GAHelper.LogFireBaseEvent("assets","coin_difference",RALVENIXGameConstants.coinBalance-unlockCoin);
		if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
		GAHelper.LogFireBaseEvent("assets","buy_these_items",RALVENIXGameConstants.BotLookAccessed);
		GAHelper.LogFireBaseEvent("assets", "close", 1,true);
		lockedPopUpPanel.SetActive(false);
		lockedPopUpShoePanel.SetActive(false);
		PreviewButton.gameObject.SetActive(false);
		PreviewButtonGrey.gameObject.SetActive(true);
		lockedItemApplied = true;
		ingameCoinStore.IAPText.SetActive(false);
		lowerTabPanel.SetActive(true);
		PreviewButtonGrey.gameObject.SetActive(true);

		currentCategory = myEvent.currentCat;
	}

	public void hideFinishStylingPopUp()
	{
		finishStylingPopUp.SetActive(false);
	}

	public void hideMultiColorPanel()
	{
		multiColorPanel.SetActive(false);
	}
	List<int> getScoreFromXml()
	{
		List<int> score = new List<int>();
		var xml = GameDatas.instance.xmls;
		for (int i = 0; i < xml.Count; i++)
		{
			string id = xml[i].ChildNodes.Item(0).InnerText.Trim();
			if (GameDatas.instance.contestId == int.Parse(id))
			{
				string scoreXml = xml[i].ChildNodes.Item(9).InnerText.Trim();
				string[] texts = scoreXml.Split('|');
				for (int j = 0; j < texts.Length; j++)
				{
					try
					{
						score.Add(int.Parse(texts[j]));
					}
					catch (Exception e)
					{
						print(e.Message + " : " + texts[j]);
					}
				}
			}
		}
		return score;
	}
	Category stringToCat(string s)
	{
		if (s.Equals("accessory"))
		{
			return Category.Accessory;
		}
		else if (s.Equals("bag"))
		{
			return Category.Bag;
		}
		else if (s.Equals("beach"))
		{
			return Category.Beach;
		}
		else if (s.Equals("dress"))
		{
			return Category.Dress;
		}
		else if (s.Equals("hair"))
		{
			return Category.Hair;
		}
		else if (s.Equals("jewellery"))
		{
			return Category.Jewellery;
		}
		else if (s.Equals("pant"))
		{
			return Category.Pant;
		}
		else if (s.Equals("shoes"))
		{
			return Category.Shoes;
		}
		else if (s.Equals("top"))
		{
			return Category.Top;
		}
		else if (s.Equals("prop"))
		{
			return Category.Prop;
		}
		return Category.Dress;
	}
	void getMySubCategories(bool normal)
	{
		foreach (Transform child in lowerTabPanel.transform)
		{
			Destroy(child.gameObject);
		}
		mySubcat = new List<SubCategory>();
		if (!normal)
		{
			mySubcat.Add(SubCategory.Casual);
		}
		else
		{
			if (CANVASOPTION == "Prop")
            {
                eventCategory = "Casual";
            }
            else
            {
                eventCategory = EventType;
            }
			mySubcat.Add(SubCategory.Shop);
			switch (eventCategory)
			{
				case "Formal":
					mySubcat.Add(SubCategory.Formal);
					break;
				case "Casual":
					mySubcat.Add(SubCategory.Casual);
					break;
				case "Events":
					mySubcat.Add(SubCategory.Events);
					break;
				case "Sporty":
					mySubcat.Add(SubCategory.Sporty);
					break;
				case "Beach":
					mySubcat.Add(SubCategory.Beach);
					break;
				case "Party":
					mySubcat.Add(SubCategory.Party);
					break;
			}
		}
		for (int i = 0; i < mySubcat.Count; i++)
		{
			CanvasCategory t = addLowerButton(mySubcat[i]);
			if (i == 0)
			{
				t.clickedButton();
			}
		}
		lowerTabPanel.SetActive(true);
	}

	public static List<Table> shuffleList(List<Table> aList)
	{
		System.Random _random = new System.Random();
		
		Table myGO;
		
		int n = aList.Count;
		for (int i = 0; i < n; i++)
		{
			int r = i + (int)(_random.NextDouble() * (n - i));
			myGO = aList[r];
			aList[r] = aList[i];
			aList[i] = myGO;
		}
		
		return aList;
	}

	void loadMyThumbNails()
	{
		SubCategory subcategory = GameDatas.instance.lowerCanvasSelected.getSubCategory();
		Category thumbcategory = GameDatas.instance.sideCanvasSelected.getCategory();
		SubCategory _sc = SubCategory.Casual;
		bool isShop = false;

		if (subcategory.ToString() == "Shop")
		{
			isShop = true;

			switch (eventCategory)
			{
				case "Formal":
					subcategory = SubCategory.Formal;
					break;
				case "Casual":
					subcategory = SubCategory.Casual;
					break;
				case "Events":
					subcategory = SubCategory.Events;
					break;
				case "Sporty":
					subcategory = SubCategory.Sporty;
					break;
				case "Beach":
					subcategory = SubCategory.Beach;
					break;
				case "Party":
					subcategory = SubCategory.Party;
					break;
			}
		}

		RALVENIXGameConstants.ShowLog("eventCategory::::::::::"+eventCategory);
		List<Table> y = new List<Table>();
		myEvent.currentCat = thumbcategory;//set current event category
		switch (thumbcategory)
		{
			case Category.Accessory:
				availableItem = RALVENIXGameConstants.accessoryCount;
				if (!isShop)
				{
					if (!accessoryShuffledCloset)
					{
						accessoryClosetTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, subcategory, isShop));
						y = accessoryClosetTab;
						accessoryShuffledCloset = true;
					}
					else
					{
						y = accessoryClosetTab;
					}
				}
				else
				{
					if (!accessoryShuffledShop)
					{
						accessoryShopTab = shuffleList(TableUtilities.getTable<AccTable>(GameDatas.instance.accessories, subcategory, isShop));
						y = accessoryShopTab;
						accessoryShuffledShop = true;
					}
					else
					{
						y = accessoryShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Bag:
				availableItem = RALVENIXGameConstants.bagCount;
				if (!isShop)
				{
					if (!bagShuffledCloset)
					{
						bagClosetTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, subcategory, isShop));
						y = bagClosetTab;
						bagShuffledCloset = true;
					}
					else
					{
						y = bagClosetTab;
					}
				}
				else
				{
					if (!bagShuffledShop)
					{
						bagShopTab = shuffleList(TableUtilities.getTable<BagTable>(GameDatas.instance.bags, subcategory, isShop));
						y = bagShopTab;
						bagShuffledShop = true;
					}
					else
					{
						y = bagShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Beach:
				availableItem = RALVENIXGameConstants.beachCount;
				if (!isShop)
				{
					if (!beachShuffledCloset)
					{
						beachClosetTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, subcategory, isShop));
						y = beachClosetTab;
						beachShuffledCloset = true;
					}
					else
					{
						y = beachClosetTab;
					}
				}
				else
				{
					if (!beachShuffledShop)
					{
						beachShopTab = shuffleList(TableUtilities.getTable<BeachTable>(GameDatas.instance.beachwears, subcategory, isShop));
						y = beachShopTab;
						beachShuffledShop = true;
					}
					else
					{
						y = beachShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Dress:
				availableItem = RALVENIXGameConstants.dressCount;
				if (!isShop)
				{
					if (!dressShuffledCloset)
					{
						dressClosetTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, subcategory, isShop));
						y = dressClosetTab;
						dressShuffledCloset = true;
					}
					else
					{
						y = dressClosetTab;
					}
				}
				else
				{
					if (!dressShuffledShop)
					{
						dressShopTab = shuffleList(TableUtilities.getTable<DressTable>(GameDatas.instance.dresses, subcategory, isShop));
						y = dressShopTab;
						dressShuffledShop = true;
					}
					else
					{
						y = dressShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Hair:
				availableItem = RALVENIXGameConstants.hairCount;
				y = TableUtilities.getTable<HairTable>(GameDatas.instance.hairs, subcategory, isShop);
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Jewellery:
				availableItem = RALVENIXGameConstants.jewelleryCount;
				if (!isShop)
				{
					if (!jewellShuffledCloset)
					{
						jewellClosetTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, subcategory, isShop));
						y = jewellClosetTab;
						jewellShuffledCloset = true;
					}
					else
					{
						y = jewellClosetTab;
					}
				}
				else
				{
					if (!jewellShuffledShop)
					{
						jewellShopTab = shuffleList(TableUtilities.getTable<JewelleryTable>(GameDatas.instance.jewelleries, subcategory, isShop));
						y = jewellShopTab;
						jewellShuffledShop = true;
					}
					else
					{
						y = jewellShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Pant:
				availableItem = RALVENIXGameConstants.pantCount;
				if (!isShop)
				{
					if (!pantShuffledCloset)
					{
						pantClosetTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, subcategory, isShop));
						y = pantClosetTab;
						pantShuffledCloset = true;
					}
					else
					{
						y = pantClosetTab;
					}
				}
				else
				{
					if (!pantShuffledShop)
					{
						pantShopTab = shuffleList(TableUtilities.getTable<PantTable>(GameDatas.instance.pants, subcategory, isShop));
						y = pantShopTab;
						pantShuffledShop = true;
					}
					else
					{
						y = pantShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Shoes:
				availableItem = RALVENIXGameConstants.shoesCount;
				if (!isShop)
				{
					if (!shoesShuffledCloset)
					{
						shoesClosetTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, subcategory, isShop));
						y = shoesClosetTab;
						shoesShuffledCloset = true;
					}
					else
					{
						y = shoesClosetTab;
					}
				}
				else
				{
					if (!shoesShuffledShop)
					{
						shoesShopTab = shuffleList(TableUtilities.getTable<ShoeTable>(GameDatas.instance.shoes, subcategory, isShop));
						y = shoesShopTab;
						shoesShuffledShop = true;
					}
					else
					{
						y = shoesShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Top:
				availableItem = RALVENIXGameConstants.topCount;
				if (!isShop)
				{
					if (!topShuffledCloset)
					{
						TopClosetTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, subcategory, isShop));
						y = TopClosetTab;
						topShuffledCloset = true;
					}
					else
					{
						y = TopClosetTab;
					}
				}
				else
				{
					if (!topShuffledShop)
					{
						TopShopTab = shuffleList(TableUtilities.getTable<TopTable>(GameDatas.instance.tops, subcategory, isShop));
						y = TopShopTab;
						topShuffledShop = true;
					}
					else
					{
						y = TopShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
			case Category.Prop:
				availableItem = RALVENIXGameConstants.propCount;
				if (!isShop)
				{
					if (!propShuffledCloset)
					{
						propClosetTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, subcategory, isShop));
						y = propClosetTab;
						propShuffledCloset = true;
					}
					else
					{
						y = propClosetTab;
					}
				}
				else
				{
					if (!propShuffledShop)
					{
						propShopTab = shuffleList(TableUtilities.getTable<PropTable>(GameDatas.instance.prop, subcategory, isShop));
						y = propShopTab;
						propShuffledShop = true;
					}
					else
					{
						y = propShopTab;
					}
				}
				mainCamera.gameObject.SetActive(true);
				zoomedCamera.gameObject.SetActive(false);
				break;
		}

		RALVENIXGameConstants.ShowLog("availableItem:::" + availableItem);
		thumbInPanel = 12; //default

		for (int j = 0; j < ThumbcontentHolderArr.Length; j++)
		{
			if (ThumbcontentHolderArr[j] != null)
			{
				foreach (Transform child in ThumbcontentHolderArr[j].transform)
				{
					Destroy(child.gameObject);
				}
			}
		}

		foreach (Transform child in ParentThumbPanel.transform)
		{
			Destroy(child.gameObject);
		}

		int numLines;
		int count;
		float width;
		count = y.Count;
		numLines = y.Count;			//numImgs
		width = y.Count;	//num Images

		if (thumbcategory.ToString() == "Shoes" || thumbcategory.ToString() == "Prop")
		{
			thumbInPanel = numLines;
			shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -400);
		}
		else
		{
			shiftableContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -262);
			thumbInPanel = 12;
		}

		RectTransform rect_trans = GetComponent<RectTransform>();
		float x_pos = 0;		//thumbnail x position
		float y_pos = 0; 		//thumbnail y position

		thumbnailsGameObject = new List<GameObject>();
		if (y.Count <= 0)
		{
			noItem.gameObject.SetActive(true);
			noItem.GetComponent<TextLocalize>().key = "nothinginthecloset"; //text localisation
		}
		else
		{
			int NoOfpanels = (int)Mathf.Ceil(width / thumbInPanel);
			ThumbcontentHolderArr = new GameObject[NoOfpanels];
			for (int j = 0; j < NoOfpanels; j++)
			{
				GameObject contentNew = Instantiate(lowerContentPanel);
				contentNew.transform.parent = ParentThumbPanel.transform;
				contentNew.transform.localScale = Vector2.one;
				contentNew.GetComponent<RectTransform>().anchorMin = new Vector2(0, 0);
				contentNew.GetComponent<RectTransform>().anchorMax = new Vector2(0, 0);
				contentNew.GetComponent<RectTransform>().pivot = new Vector2(0, 0.5f);
				ThumbcontentHolderArr[j] = contentNew;
			}
			noItem.gameObject.SetActive(false);

			if (thumbcategory.ToString() == "Shoes" || thumbcategory.ToString() == "Prop")
			{
				ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(138 * thumbInPanel * panelCounter, 220 );
			}
			else
			{
					ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(828 * panelCounter, 220 );
			}
			if (thumbcategory.ToString() == "Shoes" || thumbcategory.ToString() == "Prop")
			{
				
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 1;
			}
			else if (y.Count < 10)
			{
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedColumnCount;
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 5;
			}
			else
			{
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraint = GridLayoutGroup.Constraint.FixedRowCount;
				ThumbcontentHolderArr[panelCounter].GetComponent<GridLayoutGroup>().constraintCount = 2;
			}
			if(!AssetDownloadHelper.assetsDownloaded || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED){
				AssetDownloadHelper.instance.setStateAsNotDownloaded();
				GameObject downloadObject = Instantiate(downloadButton,ThumbcontentHolderArr[panelCounter].transform);
				Button downloadButtonObj = downloadObject.GetComponent<Button>();
				downloadButtonObj.onClick.AddListener(
						    () =>
						    {
							downloadAll();
						    }
						    );
			}

			for (int i = 0; i < y.Count; i++)
			{
				Table t = y[i];
				//thumb prefab
				GameObject buttObj = Instantiate(lowerThumbPrefab, ThumbcontentHolderArr[panelCounter].transform);
				buttObj.name = i.ToString();
				thumbnailsGameObject.Add(buttObj);

				ThumbnailScript scri = buttObj.GetComponent<ThumbnailScript>();
				scri.initObject(t, i);
				incrementCount();

			}

			if (thumbcategory.ToString() == "Shoes" || thumbcategory.ToString() == "Prop")
			{
				if (width > 6){
					ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(148f * width * ThumbcontentHolderArr.Length, y_pos);
				}
				else
				{
					ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(888 * ThumbcontentHolderArr.Length, y_pos);
				}
				ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0);
				ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0);
			}
			else
			{
				if( ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount < 6 && ThumbcontentHolderArr.Length > 1)
				{
					ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(858 * (ThumbcontentHolderArr.Length - 1) + 143 * ThumbcontentHolderArr[ThumbcontentHolderArr.Length - 1].transform.childCount, y_pos);	
				}
				else if(!AssetDownloadHelper.assetsDownloaded || AssetDownloadHelper.instance.GetPackStatus(RALVENIXGameConstants.AssetUploadedVersion) != AssetDownloadHelper.instance.IS_DOWNLOADED){
					ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(858 * ThumbcontentHolderArr.Length + 143, y_pos);
				}
				else
				{
					ParentThumbPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(858 * ThumbcontentHolderArr.Length, y_pos);
				}
				ParentThumbPanel.GetComponent<RectTransform>().anchorMin = new Vector2(740, 0);
				ParentThumbPanel.GetComponent<RectTransform>().anchorMax = new Vector2(740, 0);
			}
		}

        ParentThumbPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, ParentThumbPanel.GetComponent<RectTransform>().offsetMin.y);
    }

	public void downloadAll(){
		GAHelper.LogFireBaseEvent("asset_bundle","source","gameplay_screen",true);
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		GameMethods.loadAdditive ("PopUp", "newContentAlert");
	}
	public void incrementCount()
	{
		tempCnt++;
		int column = tempCnt;

		if (panelCounter == ThumbcontentHolderArr.Length - 1)
		{
			column = tempCnt - 1;
		}

		if (tempCnt == thumbInPanel + 1)
		{
			panelCounter++;
			tempCnt = 1;
			if (panelCounter < ThumbcontentHolderArr.Length)
			{
				if (myEvent.currentCat.ToString() != "Shoes" && myEvent.currentCat.ToString() != "Prop")
				{
					ThumbcontentHolderArr[panelCounter].GetComponent<RectTransform>().anchoredPosition = new Vector2(798 * panelCounter, 220);
				}
			}
		}

	}

	public void onClickRestyle()
	{
		if (timeRestylePanel.activeSelf)
		{
			GAHelper.LogFireBaseEvent("restyle_se", "level", int.Parse(GameDatas.instance.EventCount) + 1);

			string outfitID = string.Empty;

			if (myEvent.getDressIndex(Category.Top) != -1)
			{
				outfitID += "TOPS_" + myEvent.getDressIndex(Category.Top).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Pant) != -1)
			{
				outfitID +=  ",PANT_" + myEvent.getDressIndex(Category.Pant).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Dress) != -1)
			{
				outfitID += "DRES_" + myEvent.getDressIndex(Category.Dress).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Beach) != -1)
			{
				outfitID +=  "BECH_" + myEvent.getDressIndex(Category.Beach).ToString("000");
			}

			if (myEvent.getDressIndex(Category.Hair) != -1)
			{
				outfitID +=  ",HAIR_" + myEvent.getDressIndex(Category.Hair).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Shoes) != -1)
			{
				outfitID +=  ",SHOE_" + myEvent.getDressIndex(Category.Shoes).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Bag) != -1)
			{
				outfitID +=  ",BAGS_" + myEvent.getDressIndex(Category.Bag).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Jewellery) != -1)
			{
				outfitID +=  ",JWLS_" + myEvent.getDressIndex(Category.Jewellery).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Accessory) != -1)
			{
				outfitID += ",ACCS_" + myEvent.getDressIndex(Category.Accessory).ToString("000");
			}
			if (myEvent.getDressIndex(Category.Prop) != -1)
			{
				outfitID +=  ",PROP_" + myEvent.getDressIndex(Category.Prop).ToString("000");
			}
			GAHelper.LogFireBaseEvent("restyle_se", "assest_id", outfitID);
			GAHelper.LogFireBaseEvent("restyle_se", "time_spent", GameDatas.instance.timeSpent);
			GAHelper.LogFireBaseEvent("restyle_se", "event_name", EventName, true);
			
		}
		timeRestylePanel.SetActive(false);
		GAHelper.LogEvent("SD Restyle - Level " + (GameDatas.instance.EventCount + 1).ToString(), "Tap");
		onBackPressed();

		if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
		{
			RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
		}
	}

	public void onBackPressed()
	{
		BackButtonScript.instance.backButtonPressed();
		ingameCoinStore.IAPText.SetActive(false);
	}

	static string creationName()
	{
		string folderPath;
		string event_type = "SinglePlayer"; // default SinglePlayer

		if (GameDatas.instance.onlineContest)
		{
			event_type = "MultiPlayer"; //Multiplayer
		}
		else
		{
			event_type = "SinglePlayer"; // default SinglePlayer
		}

		folderPath = string.Format("{0}/Profile/{1}/", Application.persistentDataPath, event_type);
		bool isExists = System.IO.Directory.Exists(folderPath);
		if (!isExists)
			System.IO.Directory.CreateDirectory(folderPath);

		int count = System.IO.Directory.GetFiles(folderPath).Length;
		count += 1;
		string path =
			string.Format("{0}/Profile/{1}/ITFS_{2}.png.bytes",
				Application.persistentDataPath, event_type, GameDatas.instance.SinglePlayerEventID + "_" + Mathf.CeilToInt(GameDatas.instance.myCurrentScore / 10) + "_" + count);
		return path;
	}

	static string ScreenShotName(int width, int height)
	{
		string folderPath;

		folderPath = string.Format("{0}/ITFS_Gallery/", Application.persistentDataPath);

		bool isExists = System.IO.Directory.Exists(folderPath);
		if (!isExists)
			System.IO.Directory.CreateDirectory(folderPath);

		return string.Format("{0}/ITFS_Gallery/ITFS_{1}.png", Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	private byte[] getScreenShotBytes()
	{
		try
		{
			screenShotCam.gameObject.SetActive(true);
			int resWidth = 600; 
			int resHeight = 875; 
			RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
			screenShotCam.targetTexture = rt;
			Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGBA32, false);
			screenShotCam.Render();
			RenderTexture.active = rt;
			screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
			screenShotCam.targetTexture = null;
			RenderTexture.active = null; // added to avoid errors
			Destroy(rt);
			byte[] bytes = screenShot.EncodeToPNG();
			screenShotCam.gameObject.SetActive(false);

			string filename = creationName();
			System.IO.File.WriteAllBytes(filename, bytes);
			return bytes;
		} catch
		{
			return null;
		}
	}

	public void manageLocalizedText(Text textBox, string amount)
	{
		string tempText = textBox.text;
		string spliter = tempText.Replace("@@@", amount);
		textBox.text = string.Format(tempText, amount);
	}

	public void displayLockedScreen(string item, int coins)
	{
		if ((item.IndexOf("shoes") >= 0) || (item.IndexOf("prop") >= 0))
		{
			lockedPopUpShoePanel.SetActive(true);
			lockedPopUpPanel.SetActive(false);
			buyCoinShoe.gameObject.SetActive(false);
			buyNowShoe.gameObject.SetActive(true);
			ingameCoinStore.ingameStoreShoePatch.SetActive(false);
			notEnoughShoeText.gameObject.SetActive(false);
			lockedShoeText.gameObject.SetActive(true);
		}
		else
		{
			lockedPopUpPanel.SetActive(true);
			lockedPopUpShoePanel.SetActive(false);
			buyCoin.gameObject.SetActive(false);
			buyNow.gameObject.SetActive(true);
			ingameCoinStore.ingameStorePatch.SetActive(false);
			notEnoughCoinText.gameObject.SetActive(false);
			lockedText.gameObject.SetActive(true);
		}
		ingameCoinStore.IAPText.SetActive(false);
		lowerTabPanel.SetActive(true);
		PreviewButtonGrey.gameObject.SetActive(true);
		PreviewButton.gameObject.SetActive(false);
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Vous avez besoin de " + coins + " pièces pour acheter cet article.Aimeriez-vous l'acheter?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "You've " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "You need " + coins + " coins to buy this item. Would you like to buy it?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Du hast " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Du brauchst " + coins + " Münzen, um dieses Kleidungsstück zu kaufen. Möchtest du es kaufen?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Hai " + RALVENIXGameConstants.coinBalance + " Monete."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Hai bisogno di " + coins + " monete per acquistare questo oggetto.Vuoi acquistarlo?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Necesitas " + coins + " cmonedas para comprar este objeto.¿Quieres comprarlo?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Você " + RALVENIXGameConstants.coinBalance + " Moedas."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Você precisa de " + coins + " moedas para comprar este item.Você gostaria de comprá-lo?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "У вас " + RALVENIXGameConstants.coinBalance + " монет."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Вам нужно " + coins + " монет, чтобы купить этот предмет. Хотите его купить?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = string.Empty + RALVENIXGameConstants.coinBalance + " Altının var."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Bu ürünü satın almak için " + coins + " jetona ihtiyacınız var. Satın almak ister misiniz?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
        else if (RALVENIXGameConstants.currentLanguage == 9)
        {
            string textMsg = string.Empty;
            lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "あなたは " + RALVENIXGameConstants.coinBalance + " 個のコインを持っています"; //You've 4 coins
            lockedShoeText.text = lockedText.text = textMsg = "このアイテムを購入するには " + coins + " コインが必要です。購入しますか。"; //You need 10 coins to buy this item. Would you like to buy it?
        }
        else if (RALVENIXGameConstants.currentLanguage == 10)
        {
            string textMsg = string.Empty;
            lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币"; //You've 4 coins
            lockedShoeText.text = lockedText.text = textMsg = "您需要 " + coins + " 硬币购买此物品。您确定要买吗？"; //You need 10 coins to buy this item. Would you like to buy it?
        }
        else
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "You've " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "You need " + coins + " coins to buy this item. Would you like to buy it?"; //You need 10 coins to buy this item. Would you like to buy it?
		}
		if (GameDatas.instance.onlineContest)
			RALVENIXGameConstants.BotLookAccessed = "se_ingame";
		else
			RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
	}

	public void displayNotEnoughCoin(string item, int coins)
	{
		if ((item.IndexOf("shoes") >= 0) || (item.IndexOf("prop") >= 0))
		{
			buyCoin.gameObject.SetActive(true);
			buyNowShoe.gameObject.SetActive(false);
			lockedPopUpPanel.SetActive(false);
			lockedPopUpShoePanel.SetActive(true);
		}
		else
		{
			buyCoin.gameObject.SetActive(true);
			buyNow.gameObject.SetActive(false);
			lockedPopUpPanel.SetActive(true);
			lockedPopUpShoePanel.SetActive(false);
		}
		lowerTabPanel.SetActive(false);
		PreviewButton.gameObject.SetActive(false);
		PreviewButtonGrey.gameObject.SetActive(false);
		buyCoin.gameObject.SetActive(false);
		buyCoinShoe.gameObject.SetActive(false);

		ingameCoinStore.displayCoinPack();
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Cet article coûte " + coins + " pièces. Acheter plus?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "You've " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "This item costs " + coins + " coins. Buy more?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Du hast " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Dieses Kleidungsstück kostet  " + coins + " Münzen. Kauf mehr?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Hai " + RALVENIXGameConstants.coinBalance + " Monete."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Questo oggetto costa " + coins + " monete. Compra di più?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Este objeto cuesta " + coins + " monedas. ¿Comprar más?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "Você " + RALVENIXGameConstants.coinBalance + " Moedas."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Este item custa " + coins + " moedas. Compre mais?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "У вас " + RALVENIXGameConstants.coinBalance + " монет."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Этот предмет стоит " + coins + " монет, Купить больше?"; //This item costs 10 coins. Buy more?
		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = string.Empty + RALVENIXGameConstants.coinBalance + "  Altının var." ; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "Bu eşyanın fiyatı " + coins + " Altının var. Daha fazla satın al?"; //This item costs 10 coins. Buy more?
		}
        else if (RALVENIXGameConstants.currentLanguage == 9)
        {
            string textMsg = string.Empty;
            lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "あなたは " + RALVENIXGameConstants.coinBalance + " 個のコインを持っています"; //You've 4 coins
            lockedShoeText.text = lockedText.text = textMsg = "このアイテムの費用 " + coins + " コインもっと購入する？"; //This item costs 10 coins. Buy more?
        }
        else if (RALVENIXGameConstants.currentLanguage == 10)
        {
            string textMsg = string.Empty;
            lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币"; //You've 4 coins
            lockedShoeText.text = lockedText.text = textMsg = "这物品价格是 " + coins + " 硬币。购买更多？"; //This item costs 10 coins. Buy more?
        }
        else
		{
			string textMsg = string.Empty;
			lockedScoreShoeTxt.text = lockedScoreTxt.text = textMsg = "You've " + RALVENIXGameConstants.coinBalance + " coins."; //You've 4 coins
			lockedShoeText.text = lockedText.text = textMsg = "This item costs " + coins + " coins. Buy more?"; //This item costs 10 coins. Buy more?
		}
		lockedScoreShoeTxt.text = lockedScoreTxt.text = lockedShoeText.text;
		lockedShoeText.text = lockedText.text = string.Empty;
	}
	public void displayMultiColorPanel(Table table)
	{
		int items = table.colorOptions;
		multiColorPanel.SetActive(true);
		foreach (Transform child in multiColorContent.transform)
		{
			Destroy(child.gameObject);
		}
		Color [] colors = getColors(table);
		for (int i = 0; i < items; i++)
		{
			GameObject buttObj = Instantiate(lowerThumbPrefab, multiColorContent.transform);
			ThumbnailScript scri = buttObj.GetComponent<ThumbnailScript>();
			scri.initObject(table, colors[i], i);
		}
	}
	Color[] getColors(Table t)
	{
		return new Color[] { Color.white, Color.red, Color.blue, Color.black, Color.yellow, Color.green };
	}
	CanvasOptions addSideButton(Category cat, int id)
	{
		GameObject buttObj = Instantiate(sideButtonPrefab, sidePanel.transform);
		CanvasOptions temp_canvas = buttObj.GetComponent<CanvasOptions>();
		switch (cat)
		{
			case Category.Accessory:
				temp_canvas.initObject(selAccessory, unSAccessory, cat, this, id);
				break;
			case Category.Bag:
				temp_canvas.initObject(selBag, unSBag, cat, this, id);
				break;
			case Category.Beach:
				temp_canvas.initObject(selBeach, unSBeach, cat, this, id);
				break;
			case Category.Dress:
				temp_canvas.initObject(selDress, unSDress, cat, this, id);
				break;
			case Category.Hair:
				temp_canvas.initObject(selHair, unSHair, cat, this, id);
				break;
			case Category.Jewellery:
				temp_canvas.initObject(selJewellery, unSJewellery, cat, this, id);
				break;
			case Category.Pant:
				temp_canvas.initObject(selPant, unSPant, cat, this, id);
				break;
			case Category.Shoes:
				temp_canvas.initObject(selShoes, unSShoes, cat, this, id);
				break;
			case Category.Top:
				temp_canvas.initObject(selTop, unSTop, cat, this, id);
				break;
			case Category.Prop:
				temp_canvas.initObject(selProp, unSProp, cat, this, id);
				break;
		}
		return temp_canvas;
	}
	CanvasCategory addLowerButton(SubCategory cat)
	{
		GameObject buttObj = Instantiate(lowerTabPrefab, lowerTabPanel.transform);
		CanvasCategory temp_canvas = buttObj.GetComponent<CanvasCategory>();
		
		//ON CLICK PREVIEW LOCK
		if ((instance.PreviewButtonGrey.gameObject.activeSelf) && (lockedItemApplied))
		{
			myEvent.setValues(currentCategory,-1,"none");
			switch (currentCategory)
			{
				case Category.Accessory:
					accessorySprite.sprite = null;
					accessoryBodySprite.sprite = null;
					accessoryFaceSprite.sprite = null;
					accessoryHijabSprite.sprite = null;
					hairSprite.enabled = true;
					if (hairSprite.sprite != null)
					{
						default_hair.enabled = false;
					}
					else
					{
						default_hair.enabled = true;
					}
					IsHijabApplied = false;
					brandArray[0] = "none";
					break;
				case Category.Bag:
					bagSprite.sprite = null;
					brandArray[1] = "none";
					break;
				case Category.Beach:
					beachSprite.sprite = null;
					inner_top.enabled = true;
					inner_bottom.enabled = true;
					brandArray[2] = "none";
					break;
				case Category.Dress:
					dressSprite.sprite = null;
					inner_top.enabled = true;
					inner_bottom.enabled = true;
                    dressHijabSprite.sprite = null;
					hairSprite.enabled = true;
					if (hairSprite.sprite != null)
					{
						default_hair.enabled = false;
					}
					else
					{
						default_hair.enabled = true;
					}
					IsHijabDressApplied = false;
					brandArray[3] = "none";
					break;
				case Category.Hair:
					hairSprite.sprite = ResourceLoader.Load("/Hair/Hair_1");
					default_hair.enabled = true;
					break;
				case Category.Jewellery:
					jewellerySprite.sprite = null;
					brandArray[4] = "none";
					break;
				case Category.Pant:
					pantSprite.sprite = null;
					pantSkirtSprite.sprite = null;
					inner_bottom.enabled = true;
					brandArray[5] = "none";
					break;
				case Category.Shoes:
					shoesSprite.sprite = null;
					longshoesSprite.sprite = null;
					default_shoe.enabled = true;
					brandArray[6] = "none";
					break;
				case Category.Top:
					topSprite.sprite = null;
					inner_top.enabled = true;
					brandArray[7] = "none";
					break;
				case Category.Prop:
					propSprite.sprite = null;
					break;
			}
			handleLOGO();
		}
		
		switch (cat)
		{
			case SubCategory.Casual:
				if (GameDatas.instance.sideCanvasSelected.getCategory().ToString() == "Hair")
				{
					temp_canvas.initObject("HAIRSTYLE", cat, this);
				}
				else
				{
					temp_canvas.initObject("CLOSET", cat, this);
				}
				break;
			case SubCategory.Events:
				temp_canvas.initObject("CLOSET", cat, this);
				break;
			case SubCategory.Formal:
				temp_canvas.initObject("CLOSET", cat, this);
				break;
			case SubCategory.Party:
				temp_canvas.initObject("CLOSET", cat, this);
				break;
			case SubCategory.Sporty:
				temp_canvas.initObject("CLOSET", cat, this);
				break;
				
			case SubCategory.Beach:
				temp_canvas.initObject("CLOSET", cat, this);
				break;
				
			case SubCategory.Shop:
				temp_canvas.initObject("ITEMS", cat, this);
				break;
		}
		return temp_canvas;
	}
	
	public void LoadLogo()
	{
		bool brandedClothStatus = false;
		BrandingLogo.NakedZebraLoaded = BrandingLogo.GarageLoaded = BrandingLogo.DynamiteLoaded = brandedClothStatus;
		brandArray[0] = myEvent.getBrandName(Category.Accessory);
		brandArray[1] = myEvent.getBrandName(Category.Bag);
		brandArray[2] = myEvent.getBrandName(Category.Beach);
		brandArray[3] = myEvent.getBrandName(Category.Dress);
		brandArray[4] = myEvent.getBrandName(Category.Jewellery);
		brandArray[5] = myEvent.getBrandName(Category.Pant);
		brandArray[6] = myEvent.getBrandName(Category.Shoes);
		brandArray[7] = myEvent.getBrandName(Category.Top);
		handleLOGO();
	}

	public void handleLOGO()
	{
		brandingLogo.HideLogo();
		for (int i = 0; i < brandArray.Length; i++)
		{
			if ((brandArray[i] != "none") || (brandArray[i] != string.Empty))
			{
				brandingLogo.ShowLogo(brandArray[i]);
			}
		}

	}
	public void performSideCanvasClick(Category cat)
	{
		switch (cat)
		{
			case Category.Accessory:
				getMySubCategories(true);
				break;
			case Category.Bag:
				getMySubCategories(true);
				break;
			case Category.Beach:
				getMySubCategories(true);
				break;
			case Category.Dress:
				getMySubCategories(true);
				break;
			case Category.Hair:
				getMySubCategories(false);
				break;
			case Category.Jewellery:
				getMySubCategories(true);
				break;
			case Category.Pant:
				getMySubCategories(true);
				break;
			case Category.Shoes:
				getMySubCategories(true);
				break;
			case Category.Top:
				getMySubCategories(true);
				break;
			case Category.Prop:
				getMySubCategories(true);
				break;
		}
		
		if (!cat.Equals(Category.Accessory) && !cat.Equals(Category.Jewellery))
		{
			ButtonClear.gameObject.SetActive(false);
		}
		else
		{
			int index = this.myEvent.getDressIndex(cat);
			
			if (index != -1)
			{
				ButtonClear.gameObject.SetActive(true);
			}
			else
			{
				ButtonClear.gameObject.SetActive(false);
			}
		}
		if (IsHijabApplied || IsHijabDressApplied) 
		{
			if (cat.ToString() == "Hair" && !hijabAlertShownForHair && RALVENIXGameConstants.HijabHairAlertCount < 3) 
			{
				hijabAlertShownForHair = true;
				RALVENIXGameConstants.HijabHairAlertCount++;
				GameMethods.loadAdditive ("PopUp", "HijabAlertHair");
			} 
			else if (cat.ToString() == "Jewellery" && !hijabAlertShownForJewellery && RALVENIXGameConstants.HijabJewelAlertCount < 3) 
			{
				hijabAlertShownForJewellery = true;
				RALVENIXGameConstants.HijabJewelAlertCount++;
				GameMethods.loadAdditive ("PopUp", "HijabAlertJewellery");
			} 
			else if (cat.ToString() == "Accessory" && !hijabAlertShownForDress && RALVENIXGameConstants.HijabDressAlertCount < 3 && IsHijabDressApplied) 
			{
				hijabAlertShownForDress = true;
				RALVENIXGameConstants.HijabDressAlertCount++;
				GameMethods.loadAdditive ("PopUp", "HijabAlertAccessory");
			}
		}

		if (RALVENIXGameConstants.IngameInterstitial == 1 && !GameDatas.instance.onlineContest)
		{
			RALVENIXAdHelper.CheckForInterstitial(RALVENIXGameConstants.DoubleBonus_ID);
		}
	}
	public void performLowerCanvasClick(SubCategory cat)
	{
		tempCnt = 1;
		row = 1;
		panelCounter = 0;
		loadMyThumbNails();
	}
	public string Item(int n, string t = "")
	{
		try
		{
			element = n;
			type = t;
			if (element != -1)
			{
				if (GameDatas.LayerXML.GetValue(type + ">0>item" + element + ">0>category>0>_text").Length >= 1)
				{
					return GameDatas.LayerXML.GetValue(type + ">0>item" + element + ">0>category>0>_text");
				}
				else
				{
					return string.Empty;
				}
			}
			return string.Empty;
		}
		catch
		{
			return string.Empty;
		}
	}
	public void handleLockPanel()
	{
		if ((lockedPopUpPanel.activeSelf) || (lockedPopUpShoePanel.activeSelf))
		{
			displayLockedScreen(currentItem, unlockCoin);
		}
		totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
	}
	public void notEnoughCoinOpenStore()
	{
		GAHelper.LogFireBaseEvent("assets", "coin_difference", RALVENIXGameConstants.coinBalance - unlockCoin);
		if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
		GAHelper.LogFireBaseEvent("assets","buy_coins",1);
		if (GameDatas.instance.onlineContest)
		{
			RALVENIXGameConstants.storeAccessed = "se_asset_popup";
			RALVENIXGameConstants.BotLookAccessed = "se_ingame";
		}
		else
		{
			RALVENIXGameConstants.storeAccessed = "sd_asset_popup";
			RALVENIXGameConstants.BotLookAccessed = "sd_ingame";
		}
		GAHelper.LogFireBaseEvent("assets","buy_these_items",RALVENIXGameConstants.BotLookAccessed,true);
		GameMethods.loadAdditive("Store", string.Empty);
    }
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Ingame Screen";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    public void unlockSpecificItem()
	{
		MyGame.Category curCategory = GameDatas.instance.sideCanvasSelected.getCategory();
		GAHelper.LogFireBaseEvent("assets", "buy_now", 1);
		if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_events");
            GAHelper.LogFireBaseEvent("assets", "level", int.Parse(GameDatas.instance.EventCount) + 1);
        }
        else
        {
            GAHelper.LogFireBaseEvent("assets", "chapter_name", "style_diary");
            GAHelper.LogFireBaseEvent("assets", "level", GameDatas.instance.contestId + 1);
        }
        GAHelper.LogFireBaseEvent("assets", "coin_value", unlockCoin);
		GAHelper.LogFireBaseEvent("assets", "asset_id", instance.currentItem);
		string temp = curCategory.ToString();
		switch(temp.ToLower())
		{
		case "pant": temp = "bottom";
			break;
		case "beach": temp = "swim";
			break;
		}
		GAHelper.LogFireBaseEvent ("assets", "item_name", temp);

		if (RALVENIXGameConstants.BoughtCoin >= unlockCoin * 0.8f)
		{
			GAHelper.LogFireBaseEvent("assets", "coin_source",  "bought");
		}
		else
		{
			GAHelper.LogFireBaseEvent("assets", "coin_source", "earned");
		}

		try
		{
			GAHelper.LogFireBaseEvent ("assets", "buy_these_items", RALVENIXGameConstants.BotLookAccessed, true);
		}
		catch
		{
			RALVENIXGameConstants.ShowLog ("INSIDE:::::::::");
		}

		switch (curCategory.ToString())
		{
			case "Dress":
				foreach (DressTable t in GameDatas.instance.dresses)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Top":
				foreach (TopTable t in GameDatas.instance.tops)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Pant":
				foreach (PantTable t in GameDatas.instance.pants)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Shoes":
				foreach (ShoeTable t in GameDatas.instance.shoes)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Jewellery":
				foreach (JewelleryTable t in GameDatas.instance.jewelleries)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Bag":
				foreach (BagTable t in GameDatas.instance.bags)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Accessory":
				foreach (AccTable t in GameDatas.instance.accessories)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Beach":
				foreach (BeachTable t in GameDatas.instance.beachwears)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
			case "Prop":
				foreach (PropTable t in GameDatas.instance.prop)
				{
					if (t.scoreMap.Equals(currentItem))
					{
						t.lockState = "unlocked";
						GameDatas.instance.connection.Update(t);
						break;
					}
				}
				break;
		}
		GAHelper.spendVirtualCurrency(unlockCoin, curCategory.ToString());
		if (GameDatas.instance.onlineContest)
		{
			GAHelper.LogEvent("Buy asset", "SE:" + (int.Parse(GameDatas.instance.EventCount) + 1), currentItem + "_" + unlockCoin.ToString(), 1);
		}
		else
		{
			GAHelper.LogEvent("Buy asset", "SD:" + (GameDatas.instance.contestId + 1), currentItem + "_" + unlockCoin.ToString(), 1);
		}
		RALVENIXGameConstants.coinBalance -= unlockCoin;
		RALVENIXGameConstants.totalCoinSpent += unlockCoin;
		RALVENIXGameConstants.totalClosetValue += unlockCoin;

		//Analytics
		GAHelper.UserProperty("total_coins_spent", RALVENIXGameConstants.totalCoinSpent);
		GAHelper.UserProperty("total_coins_balance", RALVENIXGameConstants.coinBalance);
		GAHelper.UserProperty("total_closet_value", RALVENIXGameConstants.totalClosetValue);

		totalCoinText.text = RALVENIXGameConstants.coinBalance.ToString();
		RALVENIXGameConstants.lockedItemCount -= 1;

		//Achievement
		RALVENIXGameConstants.ItemUnlockCounter++;
		if (RALVENIXGameConstants.ItemUnlockCounter >= 100)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_VOTE_100_DESIGNS);
			RALVENIXGameConstants.voteHundredDesign = true;
		}

		//Analytics
		GAHelper.UserProperty("unlock_asset", RALVENIXGameConstants.ItemUnlockCounter);

		if (RALVENIXGameConstants.lockedItemCount <= 0)
		{
			GooglePlus.Achievement(RALVENIXGameConstants.IFS_UNLOCK_ALL_GARMENT);
			RALVENIXGameConstants.unlockedAll = true;
		}
		RALVENIXGameConstants.UpdateItemOnCloud(currentItem);
		lockedPopUpPanel.SetActive(false);
		lockedPopUpShoePanel.SetActive(false);
		instance.PreviewButtonGrey.gameObject.SetActive(false);
		instance.PreviewButton.gameObject.SetActive(true);
		lockedItemApplied = false;
		instance.lockedItemID = 0;
		instance.isItemLocked = false;

		string[] outfits = RALVENIXGameConstants.unlockedOutfits;
		outfits[RALVENIXGameConstants.outfitUnlockCount] = currentItem;
		RALVENIXGameConstants.outfitUnlockCount++;
		RALVENIXGameConstants.unlockedOutfits = outfits;

		propShuffledShop = propShuffledCloset
		= accessoryShuffledShop = accessoryShuffledCloset
		= dressShuffledShop = dressShuffledCloset
		= jewellShuffledShop = jewellShuffledCloset
		= pantShuffledShop = pantShuffledCloset
		= shoesShuffledShop = shoesShuffledCloset
		= topShuffledShop = topShuffledCloset
		= beachShuffledShop = beachShuffledCloset
		= bagShuffledShop = bagShuffledCloset = false;

		performLowerCanvasClick(SubCategory.Shop);
	}

	public void SaveImage()
	{
#if UNITY_ANDROID
		var permissions = new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" };

		if (EtceteraAndroid.checkSelfPermission (permissions[0]))
		{
			btnScreenshot.interactable = false;
			//Take Screenshot
			RALVENIXGameConstants.saveImageCounter += 1;
			previewPanel.SetActive(false);
			StartCoroutine(takeScreenShot());
			previewPanel.SetActive(true);
		}
		else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) && !PlayerPrefs.HasKey("CameraPermissionAdded"))
		{
			permissionText1.gameObject.SetActive(true);
			okayButton.SetActive(false);
			continueButton.SetActive(true);
			permissionText2.gameObject.SetActive(false);
			permissionPopup.SetActive(true);
			RALVENIXGameConstants.askStoragePermission = true;
		}
		else if(!EtceteraAndroid.checkSelfPermission(permissions[0]) && 
				EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]) && 
				RALVENIXGameConstants.askStoragePermission)
        {
			okayButton.SetActive(false);
			continueButton.SetActive(true);
			permissionText1.gameObject.SetActive(true);
			permissionText2.gameObject.SetActive(false);
			RALVENIXGameConstants.askStoragePermission = true;
			permissionPopup.SetActive(true);
		}
		else if (!EtceteraAndroid.checkSelfPermission(permissions[0]) &&
				 PlayerPrefs.HasKey("CameraPermissionAdded") && 
				 !EtceteraAndroid.shouldShowRequestPermissionRationale(permissions[0]))
        {
			okayButton.SetActive(true);
			continueButton.SetActive(false);
			permissionText1.gameObject.SetActive(false);
			permissionText2.gameObject.SetActive(true);
			RALVENIXGameConstants.askStoragePermission = true;
			permissionPopup.SetActive(true);
		}
		 
#endif
	}

	public void openAppSetting()
	{
        permissionPopup.SetActive(false);
        try
        {
            using (AndroidJavaClass class01 = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject obj01 = class01.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    string packageName = obj01.Call<string>("getPackageName");
                    using (AndroidJavaClass class02 = new AndroidJavaClass("android.net.Uri"))
                    {
                        using (AndroidJavaObject obj02 = class02.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                        {
                            using (AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", obj02))
                            {
                                intentObj.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                                intentObj.Call<AndroidJavaObject>("setFlags", 0x10000000);
                                obj01.Call("startActivity", intentObj);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

	IEnumerator takeScreenShot()
	{
		int resWidth = 500;
		int resHeight = 800;
		RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
		Camera.main.targetTexture = rt;
		Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
		Camera.main.Render();
		RenderTexture.active = rt;
		screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
		Camera.main.targetTexture = null;
		RenderTexture.active = null; // added to avoid errors
		Destroy(rt);
		byte[] bytes = screenShot.EncodeToPNG();
		string filename = ScreenShotName(resWidth, resHeight);
		System.IO.File.WriteAllBytes(filename, bytes);
		if (EtceteraAndroid.saveImageToGallery(filename, "ITFSGallert/ITFS_" + RALVENIXGameConstants.saveImageCounter.ToString()))
		{
		}
		yield return new WaitForSeconds(0.5f);
		SoundManager.Instance.GetComponent<AudioSource>().loop = false;
		SoundManager.PlaySound(GameSounds.camera);
		cameraEffect.SetActive(false);
		cameraEffect.SetActive(true);
		anim.Play("camera_flash");
		StartCoroutine(waitAndPerfectSnap());
	}

    public void ShowNativePermissionPopup()
    {
        permissionPopup.SetActive(false);
        PlayerPrefs.SetInt("CameraPermissionAdded",1);
        print("ShowNativePermissionPopup********************");
		EtceteraAndroid.requestPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 575757);
	}

	public void showCaseYourBrand()
	{
		GameMethods.loadAdditive("PopUp", "showCaseBrand");
	}

	public void onPermissionPopupClosed()
	{
		perfectSnapPanel.SetActive(false);
		permissionPopup.SetActive(false);
	}

	public void showTogglePreviewLockPopup()
	{
		if (myEvent.currentCat.ToString() == "Shoes" || myEvent.currentCat.ToString() == "Prop")
		{
			togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -150);
		}
		else
		{
			togglePreviewLockPopup.PopUp.GetComponent<RectTransform>().anchoredPosition = new Vector2(20, -22);
		}
		togglePreviewLockPopup.TurnOnPopup();
	}

	public IEnumerator loadIndividualImage()
	{
        WWW laod_Outfit;

        RALVENIXGameConstants.ShowLog("loadIndividualImage: " + RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes");

        laod_Outfit = new WWW(RALVENIXGameConstants.DownloadableContentURL + "allAssets_v1/" + ResourceLoader.imageName + ".png.bytes");
        yield return laod_Outfit;
        if (!string.IsNullOrEmpty(laod_Outfit.error))
        {
            RALVENIXGameConstants.ShowLog("loadIndividualImage error: " + laod_Outfit.error);
            yield break;
        }
        RALVENIXGameConstants.ShowLog("LOAD:" + laod_Outfit.bytes.Length);

        RALVENIXGameConstants.ShowLog("LOAD:" + laod_Outfit.bytes.Length);

        File.WriteAllBytes(ResourceLoader.imageLocation, laod_Outfit.bytes);

        Texture2D tex = null;

        if (File.Exists(ResourceLoader.imageLocation))
        {
            byte[] fileData = File.ReadAllBytes(ResourceLoader.imageLocation);
        }

        tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
        tex.LoadImage(laod_Outfit.bytes);

        ResourceLoader.IndividualImage = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        if (ResourceLoader.spriteRendererForDownloadedImg)
        {
            ResourceLoader.spriteRendererForDownloadedImg.sprite = ResourceLoader.IndividualImage; ;
        }

        string[] strArr = ResourceLoader.imageName.Split('/');
        string nm = strArr[strArr.Length - 1];
        string[] strArr2 = nm.Split('.');
        string sptName = strArr2[0];

        ResourceLoader.IndividualImage.name = sptName;
        RALVENIXGameConstants.ShowLog("IndividualImage.name:::::::::::::::" + ResourceLoader.IndividualImage.name);
        yield return true;
    }

	public void showPurchaseCoinPopup()
	{
		PurchaseCoinPopup.SetActive(true);

		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			PurchaseCoinText.text = "Tu as " + RALVENIXGameConstants.coinBalance + " Pièces.\n Cet article coûte " + MainMenuScript.coinAmount + " pièces. On dirait que vous n'en avez pas assez!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins. \nThis item costs " + MainMenuScript.coinAmount + " coins. Looks like you don't have enough!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			string textMsg = string.Empty;
			lockedScoreTxt.text = textMsg = "Du hast " + RALVENIXGameConstants.coinBalance + " coins. \nDieses Kleidungsstück kostet  " + MainMenuScript.coinAmount + " Münzen. Es sieht so aus, als ob deine Münzen nicht reichen!";
			PurchaseCoinText.text = lockedScoreTxt.text;
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			PurchaseCoinText.text = "Hai " + RALVENIXGameConstants.coinBalance + " Monete.\n Questo oggetto costa " + MainMenuScript.coinAmount + " monete. Sembra che tu non ne abbia abbastanza!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			PurchaseCoinText.text = "Tienes " + RALVENIXGameConstants.coinBalance + " Monedas.\n Este objeto cuesta " + MainMenuScript.coinAmount + " monedas. ¡Parece que no tienes suficientes!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			PurchaseCoinText.text = "Você " + RALVENIXGameConstants.coinBalance + " Moedas.\n Este item custa " + MainMenuScript.coinAmount + " moedas. Parece que você não tem o suficiente!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 7)
		{
			PurchaseCoinText.text = "У вас " + RALVENIXGameConstants.coinBalance + " монет.\n Этот предмет стоит " + MainMenuScript.coinAmount + " монет. Кажется у вас недостаточно!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 8)
		{
			PurchaseCoinText.text = string.Empty + RALVENIXGameConstants.coinBalance + " altın lazım.\nBu eşyanın fiyatı " + MainMenuScript.coinAmount + " altın lazım. Yeteri kadar altının yok!";
		}
		else if (RALVENIXGameConstants.currentLanguage == 9)
		{
		    PurchaseCoinText.text = "あなたは " + RALVENIXGameConstants.coinBalance + " 個のコインを持っています\nこのアイテムを購入するには " + MainMenuScript.coinAmount + " コインが必要です。購入しますか。";
		}
		else if (RALVENIXGameConstants.currentLanguage == 10)
		{
		    PurchaseCoinText.text = "您有 " + RALVENIXGameConstants.coinBalance + " 个硬币\n您需要｛0｝ " + MainMenuScript.coinAmount + " 硬币购买此物品。您确定要买吗？";
		}
		else
		{
			PurchaseCoinText.text = "You've " + RALVENIXGameConstants.coinBalance + " coins.\n This item costs " + MainMenuScript.coinAmount + " coins. Looks like you don't have enough!";
		}
	}
}
