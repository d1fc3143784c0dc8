/*
 * Shows five ranked outfits for the current contest, one at a time, on a layered character model.
 * Start loads the base face and body, reads the contest's outfit lists from the shared XML node
 * list into bestOutFits, and then shows entry 0. Every view change goes through removeAssets first
 * and then loadimages, which hands each Table of the selected outfit to loadImageFromTable.
 * loadImageFromTable picks a sprite layer for the table's category and applies a position and
 * scale from dressCords. currentBest is the index all of these share; the arrow handlers keep it
 * between 0 and 4, and buyOpponentAssets passes the outfit at that index to a purchase scene.
 */
using System.Xml;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class ProfilePageMoreDesigns : MonoBehaviour {

	[Header("General")]
	public GameObject bestScorePanel;
	[Header("General")]
	public GameObject enoughCoinPopup;
	[Header("General")]
	public GameObject purchasePopup;
	[Header("General")]
	public GameObject itemContainer;
	[Header("General")]
	public GameObject lockedItemPrefab;
	[Header("General")]
	public GameObject buyNowButton;
	
	public GameObject eventPatch;
	public SpriteRenderer inGameBG;
	
	/// <summary>
	/// Holds the category text that Item returned for the last table handled; the accessory, pant
	/// and shoe branches read it to choose a sub-layer, and prop tables leave it unchanged.
	/// </summary>
	public string layerCategory = string.Empty;
	private bool isButtonExpanded=true;
	private int currentBest= 0;
	/// <summary>
	/// One list of Tables per ranked outfit, indexed by currentBest; loadHigherModels fills the
	/// slots only when a contest node matches, otherwise they stay null.
	/// </summary>
	private List<Table>[] bestOutFits ;

	/// <summary>
	/// Copies of the last arguments passed to Item.
	/// </summary>
	private int element;
	private string type;

	/// <summary>
	/// Assigned in Start, so it is null until the first Start has run.
	/// </summary>
	public static ProfilePageMoreDesigns instance = null;
	public Text coinBalanceText;
	public Text coinRequiredText;
	public Text notenoughCoinText;
	public Text eventName;

	[Header("UI")]
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject buytButtonExpanded;

	[Header("Model")]
	public GameObject model;
	public SpriteRenderer model_face;
	public SpriteRenderer model_body;
	public SpriteRenderer dressSprite;
	public SpriteRenderer topSprite;
	public SpriteRenderer pantSprite;
	public SpriteRenderer pantSkirtSprite;
	public SpriteRenderer shoesSprite;
	public SpriteRenderer longshoesSprite;
	public SpriteRenderer bagSprite;
	public SpriteRenderer hairSprite;
	public SpriteRenderer accessorySprite;
	public SpriteRenderer accessoryBodySprite;
	public SpriteRenderer accessoryFaceSprite;
	public SpriteRenderer beachSprite;
	public SpriteRenderer jewellerySprite;
	public SpriteRenderer propSprite;



	/// <summary>
	/// Base layers that show when no clothing covers them; removeAssets turns them back on and
	/// loadImageFromTable turns them off when a dress, beach, top, pant or shoe sprite is set.
	/// </summary>
	public SpriteRenderer inner_top;
	public SpriteRenderer inner_bottom;
	public SpriteRenderer default_shoe;
	public SpriteRenderer default_hair;

	// Use this for initialization
	void Start () {
		instance = this;
		// Five slots, matching the five children loadHigherModels reads and the arrow bounds 0 and
		// 4.
		bestOutFits = new List<Table>[5];
		loadModel ();
		// loadHigherModels ends by calling onClickSeeMoreOutfits(0), so the first outfit is
		// already on screen when Start finishes.
		loadHigherModels ();
		// Invoke calls DisablePopup by its name 0.05 seconds later, so renaming that method
		// silently breaks this call.
		Invoke ("DisablePopup",0.05f);
		eventName.text = GameDatas.instance.eventName;
	}

	public void DisablePopup(){
		enoughCoinPopup.SetActive (false);
	}

	/// <summary>
	/// currentIndex must be from 0 to 4, the slots bestOutFits has. removeAssets has to run before
	/// loadimages because loadimages only sets the layers the new outfit uses; otherwise sprites
	/// from the previous outfit would stay visible.
	/// </summary>
	public void onClickSeeMoreOutfits (int currentIndex){
		bestScorePanel.SetActive (true);
		model.SetActive (true);
		inGameBG.gameObject.SetActive (true);
		this.currentBest = currentIndex;
		removeAssets ();
		loadimages ();
		putbg ();
	}

	public void loadModel(){
		
		// Character 1 is always used, giving the resource paths All_Character/ch1_face and
		// All_Character/ch1_body.
		model_face.sprite = ResourceLoader.Load("All_Character/ch" + (1).ToString() + "_face");
		model_body.sprite = ResourceLoader.Load("All_Character/ch" + (1).ToString() + "_body");
	}


	/// <summary>
	/// Finds the node whose first child, trimmed and parsed as an int, equals
	/// GameDatas.instance.contestId. From that node it takes child 10 if the network is available,
	/// assets are downloaded and the pack version is at least the uploaded version, and child 11
	/// otherwise. Children 0 to 4 of that list then fill the five outfit slots.
	/// </summary>
	private void loadHigherModels(){
		XmlNodeList ev_node = GameDatas.instance.xmls;
		for(int i_node = 0; i_node < ev_node.Count; i_node++)
		{
			var contestId = ev_node[i_node].ChildNodes.Item (0).InnerText.Trim ();
			// int.Parse throws a FormatException when a node's first child is not an integer, and
			// that ends the search.
			if (GameDatas.instance.contestId == int.Parse (contestId)) {
				XmlNodeList _node_list;
				if (EventButtonUtility.NetworkAvailable (false, "Please connect to the network and try again.", "OK") && AssetDownloadHelper.assetsDownloaded && AssetDownloadHelper.CurrentPackVersion >= RALVENIXGameConstants.AssetUploadedVersion) {
					_node_list = ev_node [i_node].ChildNodes.Item (10).ChildNodes;
				} else {
					_node_list = ev_node [i_node].ChildNodes.Item (11).ChildNodes;
				}
				// k advances together with i, so outfit i is read from child i of the chosen list.
				int k = 0;
				for (int i = 0; i < 5; i++) {
					bestOutFits [i] =  new List<Table> ();
					// Each child's text is a '|'-separated list of item entries; for example,
					// "a|b|c" gives this outfit three Tables, added in that order.
					string[] topValues = _node_list.Item (k).InnerText.Split (new char[] { '|' });
					foreach (string tableElement in topValues) {
						Table table = new Table (tableElement);
						table.setPaths ();
						bestOutFits [i].Add(table); 
					}
					k++;
				}
				// Only the first matching contest node is used.
				break;
			}
		}
		onClickSeeMoreOutfits (0);
	}

	/// <summary>
	/// Sets the arrows by position: at 0 only the right arrow shows, at 4 only the left, and in
	/// between both. Tables are then applied in list order, so a later table of the same category
	/// overwrites an earlier one's sprite.
	/// </summary>
	private void loadimages (){
		if (currentBest == 0) {
			leftArrow.SetActive (false);
			rightArrow.SetActive (true);
		} else if (currentBest == 4) {
			leftArrow.SetActive (true);
			rightArrow.SetActive (false);
		} else {
			leftArrow.SetActive (true);
			rightArrow.SetActive (true);

		}

		foreach (Table bestOutFit in bestOutFits [currentBest]) {
			loadImageFromTable (bestOutFit);
		}
	}
		
	/// <summary>
	/// Returns the model to its base look: clothing layers are emptied, the default hair and base
	/// shoe and underwear layers come back. The prop layer is emptied as well.
	/// </summary>
	public void removeAssets(){
		// The enabled flags and transforms of the clothing layers keep whatever the last outfit
		// set; loadImageFromTable sets them again for each category it handles.
		propSprite.sprite = null;
		accessorySprite.sprite = null;
		accessoryBodySprite.sprite = null;
		accessoryFaceSprite.sprite = null;
		bagSprite.sprite = null;
		beachSprite.sprite = null;
		inner_top.enabled = true;
		inner_bottom.enabled = true;
		dressSprite.sprite = null;
		// The hair layer gets the Hair/Hair_1 resource rather than null, unlike the other clothing
		// layers.
		hairSprite.sprite = ResourceLoader.Load("Hair/Hair_1");
		default_hair.enabled=true;
		jewellerySprite.sprite = null;
		pantSprite.sprite = null;
		pantSkirtSprite.sprite = null;
		shoesSprite.sprite = null;
		longshoesSprite.sprite = null;
		default_shoe.enabled=true;
		topSprite.sprite = null;
	}
		
	/// <summary>
	/// Looks up singleplayer_bg_map by singlePlayerLevelToReplay + 1 as a string and reads its
	/// bg_no. For example, level 2 reads key "3", and a bg_no of 7 loads BGS/backgrounds_7.jpg.
	/// </summary>
	private void putbg(){
		RALVENIXGameConstants.ShowLog ("imageData;::::" + (String)GameDatas.instance.singleplayer_bg_map [(ProfilePage.instance.singlePlayerLevelToReplay + 1).ToString ()] ["bg_no"]);
		String imageData = "BGS/backgrounds_" + (String)GameDatas.instance.singleplayer_bg_map [(ProfilePage.instance.singlePlayerLevelToReplay + 1).ToString ()] ["bg_no"]+".jpg";
		RALVENIXGameConstants.ShowLog ("imageData;::::" + imageData + ":" + ProfilePage.instance.singlePlayerLevelToReplay);
		inGameBG.sprite = ResourceLoader.LoadJPG(imageData);
		// Devices that DeviceSize does not count as phones get the background scaled up by 10
		// percent; on phones the scale is left as it is.
		if (!DeviceSize.isPhone ()) {
			inGameBG.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
		}
	}

	/// <summary>
	/// Reads an image file from disk into a sprite with a centred pivot. When the file does not
	/// exist, tex stays null, the Unity object test below is false, and the method returns null.
	/// </summary>
	public Sprite LoadPNG(string filePath) {

		Texture2D tex = null;
		if (System.IO.File.Exists(filePath))
		{
			byte[] fileData = System.IO.File.ReadAllBytes(filePath);
			tex = new Texture2D(2, 2);
			tex.LoadImage(fileData); //..this will auto-resize the texture dimensions.
		}

		if ((bool)tex){
			return Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
		}
		else{
			return null;
		}
	}

	/// <summary>
	/// Applies one Table to the model. The file name after the last '/' is split on '_': the first
	/// part lowered is the item type and the second part is the item number. For example,
	/// .../Top_12 gives type "top" and number 12. Numbers up to the category's built-in count load
	/// through ResourceLoader.Load, and higher numbers through loadPersistantFile. When dressCords
	/// has an entry for the file name, its x_pos, y_pos and scale set the layer's local position
	/// and uniform scale.
	/// </summary>
	private void loadImageFromTable(Table t){
		switch (t.getCategory ()) {
		case MyGame.Category.Accessory:
			// path is declared here and reused by the later cases, because all cases of one switch
			// share a single scope.
			var path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				// A file name without '_' has no second part, so indexing [1] throws.
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				// "headaccessory" uses the face layer, "bodyaccessory" the body layer, and any
				// other text the general accessory layer; only the chosen layer stays enabled.
				if (layerCategory == "headaccessory") {
					accessoryFaceSprite.enabled = true;
					accessorySprite.enabled = false;
					accessoryBodySprite.enabled = false;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.accessoryCount) {
						accessoryFaceSprite.sprite = ResourceLoader.Load (path);
					} else {
						accessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile (path, accessoryFaceSprite);
					}

				} else if (layerCategory == "bodyaccessory") {
					accessoryFaceSprite.enabled = false;
					accessorySprite.enabled = false;
					accessoryBodySprite.enabled = true;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.accessoryCount) {
						accessoryBodySprite.sprite = ResourceLoader.Load (path);
					} else {
						accessoryBodySprite.sprite = ResourceLoader.loadPersistantFile (path, accessoryBodySprite);
					}

				} else {
					accessoryFaceSprite.enabled = false;
					accessorySprite.enabled = true;
					accessoryBodySprite.enabled = false;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.accessoryCount) {
						accessorySprite.sprite = ResourceLoader.Load (path);
					} else {
						accessorySprite.sprite = ResourceLoader.loadPersistantFile (path, accessorySprite);
					}
				}
				// The same position and scale go to all three accessory layers, whichever one is
				// enabled.
				if (GameDatas.instance.dressCords [fileName] != null) {
					accessoryFaceSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					accessoryFaceSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
					accessorySprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					accessorySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
					accessoryBodySprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					accessoryBodySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
			}
			break;
		case MyGame.Category.Bag:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.bagCount) {
					bagSprite.sprite = ResourceLoader.Load (path);
				} else {
					bagSprite.sprite = ResourceLoader.loadPersistantFile (path, bagSprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					bagSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					bagSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
			}
			break;
		case MyGame.Category.Beach:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.beachCount) {
					beachSprite.sprite = ResourceLoader.Load (path);
				} else {
					beachSprite.sprite = ResourceLoader.loadPersistantFile (path, beachSprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					beachSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					beachSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
				// A beach item with a sprite hides both base underwear layers, as a dress does.
				if (beachSprite.sprite != null) {
					inner_top.enabled = false;
					inner_bottom.enabled = false;
				}
			}
			break;
		case MyGame.Category.Dress:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.dressCount) {
					dressSprite.sprite = ResourceLoader.Load (path);
				} else {
					dressSprite.sprite = ResourceLoader.loadPersistantFile (path, dressSprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					dressSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					dressSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
				if (dressSprite.sprite != null) {
					inner_top.enabled = false;
					inner_bottom.enabled = false;
				}
			}
			break;
		case MyGame.Category.Hair:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.hairCount) {
					hairSprite.sprite = ResourceLoader.Load (path);
				} else {
					hairSprite.sprite = ResourceLoader.loadPersistantFile (path, hairSprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					hairSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					hairSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
				// Any hair table hides the default hair that removeAssets turned on, even if the
				// loaded sprite is null.
				default_hair.enabled=false;
			}
			break;
		case MyGame.Category.Jewellery:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.jewelleryCount) {
					jewellerySprite.sprite = ResourceLoader.Load (path);
				} else {
					jewellerySprite.sprite = ResourceLoader.loadPersistantFile (path, jewellerySprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					jewellerySprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					jewellerySprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
			}
			break;
		case MyGame.Category.Pant:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				// "bottom" uses pantSprite; any other text, the empty string included, uses
				// pantSkirtSprite.
				if (layerCategory == "bottom") {
					pantSprite.enabled = true;
					pantSkirtSprite.enabled = false;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.pantCount) {
						pantSprite.sprite = ResourceLoader.Load (path);
					} else {
						pantSprite.sprite = ResourceLoader.loadPersistantFile (path, pantSprite);
					}
				} else {
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.pantCount) {
						pantSkirtSprite.sprite = ResourceLoader.Load (path);
					} else {
						pantSkirtSprite.sprite = ResourceLoader.loadPersistantFile (path, pantSkirtSprite);
					}
					pantSprite.enabled = false;
					pantSkirtSprite.enabled = true;
				}
				if (GameDatas.instance.dressCords [fileName] != null) {
					pantSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					pantSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);

					pantSkirtSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					pantSkirtSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);

				}
				// inner_bottom is hidden only when the enabled pant layer actually received a
				// sprite, so a null load leaves it showing.
				if (pantSprite.sprite != null && pantSprite.enabled) {
					inner_bottom.enabled = false;
				}
				if (pantSkirtSprite.sprite != null && pantSkirtSprite.enabled) {
					inner_bottom.enabled = false;
				}
			}
			break;
		case MyGame.Category.Shoes:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				// "longshoes" uses the long shoe layer; any other text uses the normal shoe layer.
				if (layerCategory == "longshoes") {
					longshoesSprite.enabled = true;
					shoesSprite.enabled = false;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.shoesCount) {
						longshoesSprite.sprite = ResourceLoader.Load (path);
					} else {
						longshoesSprite.sprite = ResourceLoader.loadPersistantFile (path, longshoesSprite);
					}
				} else {
					longshoesSprite.enabled = false;
					shoesSprite.enabled = true;
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.shoesCount) {
						shoesSprite.sprite = ResourceLoader.Load (path);
					} else {
						shoesSprite.sprite = ResourceLoader.loadPersistantFile (path, shoesSprite);
					}
				}
				if (GameDatas.instance.dressCords [fileName] != null) {
					shoesSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					shoesSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);

					longshoesSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					longshoesSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
				// As with pants, default_shoe is hidden only when the enabled shoe layer holds a
				// sprite.
				if (shoesSprite.sprite != null && shoesSprite.enabled) {
					default_shoe.enabled = false;
				}
				if (longshoesSprite.sprite != null && longshoesSprite.enabled) {
					default_shoe.enabled = false;
				}
			}
			break;
		case MyGame.Category.Top:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.topCount) {
					topSprite.sprite = ResourceLoader.Load (path);
				} else {
					topSprite.sprite = ResourceLoader.loadPersistantFile (path, topSprite);
				}
				layerCategory = Item (int.Parse (sImageData1 [1]), sImageData1 [0].ToLower ());
				if (GameDatas.instance.dressCords [fileName] != null) {
					topSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
					topSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
				}
				// A top hides only inner_top; inner_bottom is left to the pant, dress and beach
				// cases.
				if (topSprite.sprite != null) {
					inner_top.enabled = false;
				}
			}
			break;
		case MyGame.Category.Prop:
			path = t.getImagePath ();
			if (path != null) {
				var fileName = path.Substring (path.LastIndexOf ("/") + 1);
				var sImageData1 = fileName.Split (new string[]{ "_" }, System.StringSplitOptions.None);
				// Item number 0 leaves the prop layer empty, as removeAssets set it, and skips the
				// position lookup.
				if (!int.Parse (sImageData1 [1]).Equals (0)) {
					if (int.Parse (sImageData1 [1]) <= RALVENIXGameConstants.propCount) {
						propSprite.sprite = ResourceLoader.Load (path);
					} else {
						propSprite.sprite = ResourceLoader.loadPersistantFile (path, propSprite);
					}
					if (GameDatas.instance.dressCords [fileName] != null) {
						propSprite.transform.localPosition = new Vector3 (GameDatas.instance.dressCords [fileName] ["x_pos"].AsFloat, GameDatas.instance.dressCords [fileName] ["y_pos"].AsFloat, 0f);
						propSprite.transform.localScale = new Vector3 (GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, GameDatas.instance.dressCords [fileName] ["scale"].AsFloat, 1f);
					}
				}
			}
			break;
		}
	}


	/// <summary>
	/// Hands the outfit on display to the purchase scene as the only entry of purchasableItems. The
	/// list reference is shared rather than copied, BotLookAccessed is set to "profile_sd", and
	/// then AssetPurchase is loaded additively.
	/// </summary>
	public void buyOpponentAssets(){
		GameDatas.instance.purchasableItems = new List<Table>[1];
		GameDatas.instance.purchasableItems[0] = bestOutFits [currentBest];
		RALVENIXGameConstants.BotLookAccessed = "profile_sd";
		GameMethods.loadAdditive ("AssetPurchase", string.Empty);
	}

	/// <summary>
	/// Reads the category text stored in LayerXML under the key path
	/// t&gt;0&gt;item{n}&gt;0&gt;category&gt;0&gt;_text. For example, t "top" and n 12 read
	/// top&gt;0&gt;item12&gt;0&gt;category&gt;0&gt;_text. It returns an empty string when n is -1
	/// or the stored text is empty, and on success it runs the lookup twice.
	/// </summary>
	public string Item(int n,string t="")
	{   
		element = n;
		type = t;

		if (element != -1) {
			
			if (GameDatas.LayerXML.GetValue (type + ">0>" + "item" + element.ToString () + ">0>" + "category" + ">0>" + "_text").Length >= 1) 
			{
				return GameDatas.LayerXML.GetValue (type + ">0>" + "item" + element.ToString () + ">0>" + "category" + ">0>" + "_text");
			} 
			else 
			{
				return string.Empty;
			}
		
		} 
		else 
		{
			return string.Empty;
		}

	}

	/// <summary>
	/// Stops at 0. Unlike onClickSeeMoreOutfits, it does not reload the background or reactivate
	/// the panel.
	/// </summary>
	public void onClickLeftArrow(){
		if (currentBest > 0) {
			currentBest--;
			removeAssets ();
			loadimages ();
		}
	}

	/// <summary>
	/// Stops at 4, the last of the five outfit slots.
	/// </summary>
	public void onClickRightArrow(){
		if (currentBest < 4) {
			currentBest++;
			removeAssets ();
			loadimages ();
		}
	}

	/// <summary>
	/// Closes the view by unloading the MoreDesigns scene asynchronously.
	/// </summary>
	public void Back(){
		SceneManager.UnloadSceneAsync ("MoreDesigns");
	}

	public void ToggleBuyButton(){
	}
}
