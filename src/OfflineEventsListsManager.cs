/*
 * Builds and pages the single-player level list. Awake creates 15 hidden list items, lays out the
 * full container, loads a window of entries around the last level played and scrolls to it. Update
 * compares mouse press and release with the stop position recorded by onScrollstop. When a drag
 * has settled near either edge of the loaded window, it schedules loadNext or loadPrev, which move
 * the startVal..endVal window through loadEventDetails. openLastPlayedLevel reads the next level's
 * entry from GameDatas, fills the shared event data (header sprite, outfit lists, background) and
 * opens the in-game scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class OfflineEventsListsManager : MonoBehaviour {
	public Text totalCoinsEvents;
	public GameObject loadingPopup;
	public GameObject contentHolderStyleDiary;
	public GameObject offlineLevelPrefab;
	public GameObject oopsPanel;
    public GameObject prevButton;
    /// <summary>
    /// Indexed directly by the event number from singleplayer_levelOrder in openLastPlayedLevel, so
    /// every event number must be below the array length.
    /// </summary>
    public Sprite[] OfflinelevelHeaderImageArr = new Sprite[150];

    /// <summary>
    /// Awake fills this with 15 inactive instances parented to the scroll content. The array size
    /// and the loop bound must stay equal.
    /// </summary>
    public GameObject[] PrefabPool = new GameObject[15];
    public static OfflineEventsListsManager instance;

	public Image googlePlayerImage;
	public ScrollerClass scroll;
	public bool isFirstTimeLoading;
	/// <summary>
	/// Update sets this before scheduling a page load and loadEventDetails clears it at its end, so
	/// only one load is pending at a time.
	/// </summary>
	public bool isLevelLoading;
    public Vector3 startPosition;
    public Vector3 currentYPos;
    public Vector3 previousYPos = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Vertical drag distance from press to release. It is negative when the pointer ends higher
    /// than it started and positive when lower, and Update resets it to 0 once it has acted on it.
    /// </summary>
    private float swipe;
    public RectTransform scrollContent = new RectTransform();
    public int levelLoadedCounter = 0;
    public bool isScrolling;
    /// <summary>
    /// startVal..endVal is the range of entries handed to handleStyleDiaryPage; loadEventDetails
    /// keeps endVal at or below the xml count.
    /// </summary>
    public int startVal;
    public int endVal;
    void Awake()
    {
        instance = this;
        // The pool is created before addButtonToOfflineContest runs, so the first page can use it.
        scrollContent = contentHolderStyleDiary.GetComponent<RectTransform>();
        for (int i = 0; i < 15; i++)
        {
            GameObject prefab = Instantiate(offlineLevelPrefab, scrollContent.transform);
            PrefabPool[i] = prefab;
            prefab.SetActive(false);
        }
        addButtonToOfflineContest();
    }
    void Update()
    {
        // Polled every frame: once the loading popup is showing and downloads are reported
        // complete, the in-game scene is opened.
        if (loadingPopup.activeSelf && AssetDownloadHelper.assetsDownloaded)
        {
            GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
        }
        // Paging runs only while levelLoadedCounter is below the entry count; this class never
        // writes levelLoadedCounter.
        if (levelLoadedCounter < GameDatas.instance.xmls.Count)
        {
            //only call loadNext or loadPrev when
            //user has stop dragging vertical scroll.
            if (Input.GetMouseButtonDown(0))
            {
                startPosition = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                swipe = startPosition.y - Input.mousePosition.y;
            }
            // A new stop position costs one frame. It is copied to previousYPos here, and the
            // swipe is handled on a later frame once the two match.
            if (currentYPos != previousYPos)
            {
                //record last y position after drag
                previousYPos = currentYPos;
                return;
            }
            if (currentYPos == previousYPos)
            {
                if (swipe < 0)
                {
                    swipe = 0;
                    if (isLevelLoading == false)
                    {
                        // Treats 670 units as one entry. For example, with endVal 10 the next page
                        // loads only when y reaches 670*6 = 4020 or more.
                        if ((scrollContent.anchoredPosition.y >= 670 * (endVal - 4)))
                        {
                            isLevelLoading = true;
                            // Invoke finds the method by its name, so loadNext and loadPrev must
                            // keep these exact names.
                            Invoke("loadNext", 0.0f);
                        }
                    }
                }
                else if (swipe > 0)
                {
                    swipe = 0;
                    if (isLevelLoading == false)
                    {
                        // Example: with startVal 13 the previous page loads once y is at or below
                        // 670*15 = 10050.
                        if (scrollContent.anchoredPosition.y <= 670 * (startVal + 2))
                        {
                            isLevelLoading = true;
                            Invoke("loadPrev", 0.0f);
                        }
                    }
                }
            }

        }
    }



    //down
    public void loadNext()
    {
        isFirstTimeLoading = false;
        loadEventDetails(1);
    }
    //up
    public void loadPrev()
    {
        isFirstTimeLoading = false;
        loadEventDetails(-1);
    }
    void Start()
    {
        // Exceptions from the avatar load or the coin label are swallowed. If showPlayerImage
        // throws, the coin text is not updated.
        try
        {
            showPlayerImage();
            totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        catch
        {

        }
    }
    /// <summary>
    /// This is the only place in this class that writes currentYPos. Update pages only after a new
    /// stop position is recorded here and a mouse release has set swipe.
    /// </summary>
    public void onScrollstop()
    {
        //record position y when user stop
        //dragging vertical scroll
        currentYPos.y = scrollContent.anchoredPosition.y;
        RALVENIXGameConstants.ShowLog("Stopped dragging " + this.name + "!");
    }
    /// <summary>
    /// Lays out the container for every entry, then loads the default window and scrolls at 680
    /// units per level (670 + 10). For example, LevelsPlayed 3 gives y 2040. On the first
    /// style-diary visit the view is placed at y -30 instead and the flag is cleared, so this
    /// happens once.
    /// </summary>
    public void addButtonToOfflineContest()
    {
        isFirstTimeLoading = true;
        startVal = 0;
        endVal = GameDatas.instance.xmls.Count;
        scroll.expandContainer(contentHolderStyleDiary, offlineLevelPrefab, startVal, endVal);
        loadEventDetails();
        scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * RALVENIXGameConstants.LevelsPlayed + (10 * RALVENIXGameConstants.LevelsPlayed));
        if (UserPrefs.isFirstStyleDiary())
        {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, -30);
            UserPrefs.setFirstStyleDiaryFalse();
        }
    }
    public void showEvents(int direction)
    {
        instance.loadEventDetails(direction);
    }
    /// <summary>
    /// INDEX 0 loads 5 entries from the last level played; any other value loads 10. A negative
    /// INDEX moves startVal back 10; a positive one restarts at endVal-1 plus 10 per extra step.
    /// For example, window 4..14 goes next to 13..23 (clamped to the xml count), and prev from 13
    /// gives 3..13. SinglePlayerLevelPool is a shared static that OnlineEventsListsManager also
    /// writes.
    /// </summary>
    public void loadEventDetails(int INDEX = 0)
    {
        if (INDEX == 0)
        {
            RALVENIXGameConstants.SinglePlayerLevelPool = 5;
        }
        else
        {
            RALVENIXGameConstants.SinglePlayerLevelPool = 10;
        }
        //prev button clicked
        if (INDEX < 0)
        {
            startVal -= RALVENIXGameConstants.SinglePlayerLevelPool;
        }
        //next button clicked
        else if (INDEX > 0)
        {
            startVal = endVal - 1;
            startVal += RALVENIXGameConstants.SinglePlayerLevelPool * (INDEX - 1);
        }
        else
        {
            //The default value is startVal is replaced with last level played
            startVal = RALVENIXGameConstants.LevelsPlayed - 1;
            // At exactly 150 levels played the window starts at 147 rather than 149.
            if (RALVENIXGameConstants.LevelsPlayed == 150)
            {
                startVal = (RALVENIXGameConstants.LevelsPlayed) - 3;
            }
        }

        //startval should be 0 or above
        if (startVal < 0)
        {
            startVal = 0;
        }
        // On the first style-diary visit the window starts at the top. addButtonToOfflineContest
        // clears this flag after its first load.
        if (UserPrefs.isFirstStyleDiary())
        {
            startVal = 0;
        }
        endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;
        //make sure endVal should not exceed the xml count
        if (endVal >= GameDatas.instance.xmls.Count)
        {
            endVal = GameDatas.instance.xmls.Count;
        }
        scroll.handleStyleDiaryPage(contentHolderStyleDiary, offlineLevelPrefab, startVal, endVal);
        // Clearing the guard lets Update schedule the next page.
        isLevelLoading = false;
    }



    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        //for ga
        GAHelper.LogFireBaseEvent("open_profile", "source", "sd_levelselect_screen", false);

        GameMethods.loadAdditive("Loading", string.Empty);
    }

    public void displayOopsPanel()
    {
        oopsPanel.SetActive(true);
    }

    public void hideOopsPanel()
    {
        oopsPanel.SetActive(false);
        scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * RALVENIXGameConstants.LevelsPlayed + (10 * RALVENIXGameConstants.LevelsPlayed));
        // Rebuilds the list and sets the same scroll position again.
        addButtonToOfflineContest();
    }

   public Image mySprite;

    public void openLastPlayedLevel()
    {
        // Once LevelsPlayed reaches GracePlay, starting a level needs the network. If
        // NetworkAvailable reports false, the grace-play popup loads and no level starts.
        if (RALVENIXGameConstants.LevelsPlayed >= RALVENIXGameConstants.GracePlay && !EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            oopsPanel.SetActive(false);
            GameMethods.loadAdditive("PopUp", "gracePlayPanel");
            return;
        }
        MainMenuScript.instance.processTheXml();
        // LevelsPlayed is used as the zero-based index of the next level, so after the last entry
        // nothing happens.
        if (RALVENIXGameConstants.LevelsPlayed >= GameDatas.instance.xmls.Count)
        {
            return;
        }
        string day_name = GameDatas.instance.xmls[(RALVENIXGameConstants.LevelsPlayed)].ChildNodes.Item(2).InnerText.Trim();
        GAHelper.LogFireBaseEvent("screen", "start_screen", "style_diary", false);
        GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary", false);
        GAHelper.LogFireBaseEvent("start_level", "level", (RALVENIXGameConstants.LevelsPlayed + 1), false);
        GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
        GAHelper.LogFireBaseEvent("start_level", "source", "level_select", false);
        GAHelper.LogFireBaseEvent("start_level", "event_name", day_name, true);

        RALVENIXGameConstants.GamePlayCount++;

        GameDatas.instance.contestId = RALVENIXGameConstants.LevelsPlayed;
        // levelOrder uses 1-based string keys, so LevelsPlayed 4 reads key "5". The event number
        // indexes the header sprites as it is, but plus one for the outfit and background maps.
        int OfflineEventID = (int)GameDatas.instance.singleplayer_levelOrder[(RALVENIXGameConstants.LevelsPlayed + 1).ToString()]["event_no"];

        GameDatas.instance.SinglePlayerEventID = OfflineEventID;

        RALVENIXGameConstants.ShowLog("OfflineEventsListsManager.instance.OfflinelevelHeaderImageArr:::"+instance.OfflinelevelHeaderImageArr.Length+"::::"+ instance.OfflinelevelHeaderImageArr[OfflineEventID]);

        mySprite.sprite= OfflinelevelHeaderImageArr[OfflineEventID];
        // SetNativeSize resizes the image to the sprite. The sprite is also kept in
        // GameDatas.mainEventHeaderSprite.
        mySprite.SetNativeSize();
        GameDatas.mainEventHeaderSprite = mySprite.sprite;

        // The comma lists "Hot" and "Perfect" become the recommended and must-have items. If the
        // category is null, both keep their earlier values.
        if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()] != null)
        {
            string itemList = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Hot"];
            String[] recommendedItems = itemList.Split(new Char[] { ',' });
            GameDatas.instance.recommended = recommendedItems;
            itemList = (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["Perfect"];
            String[] mustHaveItems = itemList.Split(new Char[] { ',' });
            GameDatas.instance.mustHave = mustHaveItems;
        }

        // Example: bg_no "12" gives the path "BGS/backgrounds_12.jpg".
        string BGImageBG = "BGS/backgrounds_" + (string)GameDatas.instance.singleplayer_bg_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
        RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(BGImageBG);

        //UnloadUnusedAsset
        Resources.UnloadUnusedAssets();

        GameMethods.changeScene("Ingame", MyGame.MenuStates.InGameOfflineMenu.ToString(), "Scene");
    }

    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    public void Back()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        MainMenuScript.doOpenStyleDiary = false;
        RALVENIXGameConstants.clickedOnStyleDiary = false;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public void showPlayerImage()
    {
        // The cached file name is the text after the URL's last '/', so "a/b/pic.png" gives
        // "pic.png"; with no '/', LastIndexOf returns -1 and the whole string is used. The sprite
        // is loaded twice, once for the null test and once to assign.
        string downloadUrl = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);

        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + (downloadUrl)) != null)
        {
            googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + (downloadUrl));
        }
    }
}
