using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Canvas options.
/// </summary>
public class CanvasOptions : MonoBehaviour {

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
	/// The sel icon.
	/// </summary>
	public Image selIcon;
	/// <summary>
	/// The un Selected icon.
	/// </summary>
	public Image unSIcon;
	/// <summary>
	/// The parent script.
	/// </summary>
	private InGameScript parentScript;
	/// <summary>
	/// My category.
	/// </summary>
	private MyGame.Category myCat;

	/// <summary>
	/// The identifier.
	/// </summary>
	public int id;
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
	public MyGame.Category getCategory() {
		return myCat;
	}

	/// <summary>
	/// Clickeds the button.
	/// </summary>
	public void clickedButton() {
        // Any exception during the click is swallowed, leaving the selection as far as it got.
        try
        {
            // Records the button's index as the current item before the category is applied.
            InGameScript.instance.currentItemIndex = id;
            if ((GameDatas.instance.sideCanvasSelected != null))
            {
                GameDatas.instance.sideCanvasSelected.setSelected(false);

            }
            GameDatas.instance.sideCanvasSelected = this;
            setSelected(true);

            // The category name is stored as text for other scripts before the parent handles the
            // click.
            InGameScript.instance.CANVASOPTION = myCat.ToString();
            parentScript.performSideCanvasClick(myCat);
        }
        catch { }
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
	/// <param name="selected">Selected.</param>
	/// <param name="unSelected">Un selected.</param>
	/// <param name="myCat">My category.</param>
	/// <param name="ing">Ing.</param>
	public void initObject(Sprite selected, Sprite unSelected, MyGame.Category myCat, InGameScript ing, int index)
    {
        selIcon.sprite = selected;
        unSIcon.sprite = unSelected;
        this.myCat = myCat;
        parentScript = ing;
		id = index;
    }
}
