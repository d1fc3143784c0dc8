/*
 * Switches the two mode-selection images between two sprite states and, for one of them, moves the
 * lock panels and captions to fixed anchored positions. Awake registers one instance in a static
 * field so other code can call FlipImage on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSceneImageHandler : MonoBehaviour
{
    public static ModeSceneImageHandler instance;
    public Sprite[] singlePlayerImage;

    public Sprite[] MultiplayerImage;
    
    public Image singlePlayer;

    public Image multiPlayer;

    public GameObject singlePlayerLockedPanel;

    public GameObject singlePlayerUnlockedPanel;

    public GameObject multiPlayerLockedPanel;

    public GameObject multiPlayerUnlockedPanel;

    public GameObject singlePlayerText;

    public GameObject multiPlayerText;

    void Awake()
    {
        // The first instance to wake is kept. A later one destroys only this component and leaves
        // its GameObject in place.
        if (instance == null)
            instance = this;
        else
            Destroy(this);
    }
    
    /// <summary>
    /// True selects sprite index 1 in both arrays and moves all six UI objects. False selects index
    /// 0 but does not move anything, so positions set by an earlier true call remain.
    /// </summary>
    public void FlipImage(bool isChanged)
    {
        if (isChanged == true)
        {
            singlePlayer.sprite = singlePlayerImage[1];
            multiPlayer.sprite = MultiplayerImage[1];

            multiPlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(592f, -354f);
            multiPlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(628f, -366f);

            singlePlayerLockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(103f, -321f);
            singlePlayerUnlockedPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(103f, -330f);

            singlePlayerText.GetComponent<RectTransform>().anchoredPosition = new Vector2(-670, 65);
            multiPlayerText.GetComponent<RectTransform>().anchoredPosition = new Vector2(585, 28);
        }
        else
        {
            singlePlayer.sprite = singlePlayerImage[0];
            multiPlayer.sprite = MultiplayerImage[0];
        }
    }

    
}
