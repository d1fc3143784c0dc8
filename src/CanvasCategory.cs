using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas category.
/// </summary>
public class CanvasCategory : MonoBehaviour {

	/// <summary>
	/// The button.
	/// </summary>
	private Button button;
	/// <summary>
	/// The selected sprite.
	/// </summary>
	public Image selectedSprite;
	/// <summary>
	/// The un selected sprite.
	/// </summary>
	public Image unSelectedSprite;
	/// <summary>
	/// The my text.
	/// </summary>
	public Text myText;
	/// <summary>
	/// My category.
	/// </summary>
	private MyGame.SubCategory myCat;
	/// <summary>
	/// The parent script.
	/// </summary>
	private InGameScript parentScript;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		button = this.GetComponent<Button>();
		button.onClick.AddListener(() => {
			clickedButton();
		});
	}

	/// <summary>
	/// Gets my category.
	/// </summary>
	/// <returns>The me.</returns>
	public MyGame.SubCategory getSubCategory() {
		return myCat;
	}

	/// <summary>
	/// Clickeds the button.
	/// </summary>
	public void clickedButton() {
		// Only one lower-canvas button stays highlighted at once; the last selected is tracked on
		// the shared game data.
		if ((GameDatas.instance.lowerCanvasSelected != null)) {
			GameDatas.instance.lowerCanvasSelected.setSelected(false);
		}
		GameDatas.instance.lowerCanvasSelected = this;
		setSelected(true);
		parentScript.performLowerCanvasClick(myCat);
	}

	/// <summary>
	/// Sets the selected.
	/// </summary>
	/// <param name="b">If set to <c>true</c> b.</param>
	public void setSelected(bool b) {
		if (b) {
			unSelectedSprite.gameObject.SetActive(false);
			selectedSprite.gameObject.SetActive(true);
		} else {
			unSelectedSprite.gameObject.SetActive(true);
			selectedSprite.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Inits the object.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="myCat">My category.</param>
	/// <param name="ing">Ing.</param>
	public void initObject(string text, MyGame.SubCategory myCat, InGameScript ing) {
		// Unrecognised labels keep whatever localisation key the prefab already has.
		switch (text) {
		case "HAIRSTYLE":
			myText.GetComponent<TextLocalize> ().key = "hairstyle";
			break;
		case "CLOSET":
			myText.GetComponent<TextLocalize> ().key = "closetbutton";
			break;
		case "ITEMS":
			myText.GetComponent<TextLocalize> ().key = "itemsbutton";
			break;
		}
		this.myCat = myCat;
		parentScript = ing;
	}
}
