/*
 * Builds the multiplayer event list and its vote and winner tabs. Awake creates 15 hidden list
 * items and opens the tab chosen by the static screenNumber. The event list pages through a
 * startVal..endVal window with the same arithmetic as the single-player list, driven from Update.
 * The vote and winner tabs load entries from text files in persistent storage through
 * makeOnlineXml, which replaces GameDatas.instance.xmls, the same list the pager counts.
 * openLastPlayedLevel gathers the next event's data, picks a random bot look and loads the
 * opponent search scene.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class OnlineEventsListsManager : MonoBehaviour
{
    /// <summary>
    /// Number of "event" elements from the last makeOnlineXml call. It is reset to 0 first, so a
    /// failed read leaves 0 and callers show their empty-list popup.
    /// </summary>
    public int xmlNodeCount;
    public Text headOnlineTxt;
    public Text headTxtWinner;
    public Text totalCoinsEvents;
    public Text totalCoinsVoteWin;

    public GameObject contentHolderStyleEvent;
    public GameObject styleButtonPrefab;

    public GameObject onlinePlayPanel;

    public GameObject contentHolderWinner;
    public GameObject voteButtonPrefab;
    public GameObject winnerButtonPrefab;

    public GameObject voteWinnersPanel;
    /// <summary>
    /// Holds the header text last set by handleHeaderText; OnLineEvents clears it.
    /// </summary>
    public string myText;

    public static OnlineEventsListsManager instance;
    /// <summary>
    /// DisplayScreen clears both flags and then sets at most one of them, for tab 2 or tab 3.
    /// </summary>
    public static bool openVote;
    public static bool openWin;

    public Image googlePlayerImage;
    public int levelLoadedCounter=0;
    public ScrollerClass scroll;
    public bool isFirstTimeLoading;
    public bool isLevelLoading;
    public Vector3 startPosition;
    public Vector3 currentYPos;
    public Vector3 previousYPos = new Vector3(0f, 0f, 0f);
    private float swipe;
    public RectTransform scrollContent;
    public GameObject oopsPanel;

    /// <summary>
    /// Indexed by the parsed header_no in openLastPlayedLevel, so header numbers must be below 100.
    /// </summary>
    public Sprite[] OnlinelevelHeaderImageArr = new Sprite[100];

    /// <summary>
    /// Read only in Awake: 1 opens the event list with a reset, 2 the vote tab, 3 the winners tab.
    /// Any other value opens the event list without the reset.
    /// </summary>
    public static int screenNumber = 1;

    public GameObject[] PrefabPool = new GameObject[15];

    public Image mySprite;

    public int startVal;
    public int endVal;
    void Awake()
    {
        // Any exception during setup is swallowed, so a failure can leave the pool partly built
        // and no tab shown.
        try
        {
            instance = this;
            
            scrollContent = contentHolderStyleEvent.GetComponent<RectTransform>();
            for (int i = 0; i < 15; i++)
            {
                GameObject prefab = Instantiate(styleButtonPrefab, scrollContent.transform);
                PrefabPool[i] = prefab;
                prefab.SetActive(false);
            }
            // The tab is opened only after the pool exists, because the event list builds on it.
            DisplayScreen(screenNumber);
        }
        catch (Exception)
        {

        }

    }
    void Update()
    {
        // Same paging as the single-player list. This class never writes currentYPos or
        // levelLoadedCounter, so the comparisons below depend on values set elsewhere.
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
            // A changed stop position is only recorded in this frame; the swipe is handled on a
            // later frame.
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
                        // Example: with endVal 10 the next page loads when y is at least 670*6 =
                        // 4020.
                        if ((scrollContent.anchoredPosition.y >= 670 * (endVal - 4)))
                        {
                            isLevelLoading = true;
                            // Invoke looks up loadNext and loadPrev by name, so those names must
                            // not change.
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
                        // 10050.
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
    void Start () {
        showPlayerImage();
        // The chained assignment writes the same balance to both coin labels.
        totalCoinsVoteWin.text = totalCoinsEvents.text = RALVENIXGameConstants.coinBalance.ToString();
    }
    /// <summary>
    /// Uses the single-player window rules (INDEX 0 loads 5 entries, otherwise 10; negative steps
    /// back 10, positive starts at endVal-1), but the default start comes from multiplayer
    /// progress. It also writes the shared static SinglePlayerLevelPool.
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
            startVal = RALVENIXGameConstants.MultiPlayerLevelsPlayed-1;
            // At 100 or more events played, or when Default_MP_LevelsUnlocked is exactly 100, the
            // window starts three before LAST_PLAYED_LEVEL. For example, 20 gives 17.
            if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100 || RALVENIXGameConstants.Default_MP_LevelsUnlocked == 100)
            {
                startVal = (RALVENIXGameConstants.LAST_PLAYED_LEVEL) - 3;
            }
        }

        //startval should be 0 or above
        if (startVal < 0)
        {
            startVal = 0;
        }
        // On the first style-event visit the window starts at the top. addButtonToOnlineContest
        // clears this flag after its first load.
        if (UserPrefs.isFirstStyleEvent())
        {
            startVal = 0;
        }
        endVal = startVal + RALVENIXGameConstants.SinglePlayerLevelPool;
        //make sure endVal should not exceed the xml count
        if (endVal >= GameDatas.instance.xmls.Count)
        {
            endVal = GameDatas.instance.xmls.Count;
        }
        scroll.handleStyleDiaryPage(contentHolderStyleEvent, styleButtonPrefab, startVal, endVal);
        isLevelLoading = false;
    }
    //This occurs when select menu is loaded.
    void DisplayScreen(int num)
    {
        // Every tab switch first clears showVoteWinPanel and both tab flags.
        RALVENIXGameConstants.showVoteWinPanel = false;
        openVote = false;
        openWin = false;
        switch (num)
        {
            // Only tab 1 resets the played-event sort and count.
            case 1:
                {
                    RALVENIXGameConstants.showNoContestAlertForUpdate = false;
                    GameDatas.instance.playedEventSort = new Dictionary<int, string>();
                    GameDatas.instance.OnlineEventPlayedCount = 0;
                    OnLineEvents();
                    break;
                }
            case 2:
                {
                    openVote = true;
                    Voting();
                    break;
                }
            case 3:
                {
                    openWin = true;
                    Winners();
                    break;
                }
            default:
                {
                    OnLineEvents();
                    break;
                }
        }
        // The asset download queue is resumed after whichever tab opens.
        AssetDownloadHelper.instance.PauseQueue(false);
    }

    public void OnLineEvents()
    {
        // Coming back from a game skips the tap analytic once and clears fromIngame, so the next
        // visit logs it again.
        if (!MainMenuScript.fromIngame)
        {
            GAHelper.LogEvent("Select - SE", "Tap");

        }
        else
        {
            MainMenuScript.fromIngame = false;
        }
        GameDatas.instance.onlineContest = true;
        headOnlineTxt.text = "STYLE EVENTS DAILY";
        headTxtWinner.GetComponent<TextLocalize>().key = "styleevent_ingame";
        myText = string.Empty;
        onlinePlayPanel.SetActive(true);
        
        addButtonToOnlineContest();
    }

    public void openProfile()
    {
        RALVENIXGameConstants.openProfile = true;
        //for ga
     GAHelper.LogFireBaseEvent("open_profile", "source", "se_levelselect_screen", false);

        GameMethods.loadAdditive("Loading", string.Empty);
    }

    public void Voting()
    {
        // Voting and Winners both send select_content only when DontTriggerEvent is false. The
        // flag is reset right after, so it suppresses one call only.
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }
        GAHelper.LogEvent("Select - VFD", "Tap");

        if (!RALVENIXGameConstants.DontTriggerEvent)
        {
            GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", false);
            GAHelper.LogFireBaseEvent("select_content", "item_id", "vote", false);
        }
        RALVENIXGameConstants.DontTriggerEvent = false;
        GameDatas.instance.onlineContest = true;
        // Replaces GameDatas.instance.xmls with the voting entries before the header and panel are
        // shown.
        showVoteEventList();
        handleHeaderText("VOTE ON LOOKS");
        headTxtWinner.GetComponent<TextLocalize>().key = "voteonlook_ingame";
        voteWinnersPanel.SetActive(true);
    }
    public void Winners()
    {
        if (!RALVENIXAdHelper.isIngameTimeStarted)
        {
            RALVENIXAdHelper.isIngameTimeStarted = true;
        }
        GAHelper.LogEvent("Select - SW", "Tap");
        if (!RALVENIXGameConstants.DontTriggerEvent)
        {
            GAHelper.LogFireBaseEvent("select_content", "content_type", "unlocked", false);
            GAHelper.LogFireBaseEvent("select_content", "item_id", "winner", false);
        }
        RALVENIXGameConstants.DontTriggerEvent = false;
        GameDatas.instance.onlineContest = true;
        showPastEventList();
        handleHeaderText("WINNERS");
        headTxtWinner.GetComponent<TextLocalize>().key = "winnertab";
        voteWinnersPanel.SetActive(true);
    }

    /// <summary>
    /// Reads the file line by line from Application.persistentDataPath, joins the lines with no
    /// separator and parses the result. Every "event" element becomes GameDatas.instance.xmls. Any
    /// failure, such as a missing file or bad XML, sends the player to the main menu and leaves
    /// xmlNodeCount at 0. The null XmlResolver stops external resources from being resolved.
    /// </summary>
    public void makeOnlineXml(string fileName)
    {
        //reading xml file and assigning to a xmldocument type object
        XmlDocument xmldoc = new XmlDocument();
        xmldoc.XmlResolver = null;
        xmlNodeCount = 0;
        XmlNodeList tempList;
        try
        {
            TextReader tr = new StreamReader(Application.persistentDataPath+"/"+fileName);
            string temp;
            string lines = string.Empty;
            while ((temp = tr.ReadLine()) != null)
            {
                lines = lines + temp;
            }            
            xmldoc.LoadXml(lines);
            tempList = xmldoc.GetElementsByTagName("event");
            GameDatas.instance.xmls = tempList;
            xmlNodeCount = tempList.Count;
            tr.Close();
        }
        catch (Exception)
        {
            GameMethods.changeScene("MainMenu", "Intro", "Scene");
        }

    }
    /// <summary>
    /// Lays out the container for every entry, loads the default window, then scrolls at 680 units
    /// per event. Below 100 events played it uses MultiPlayerLevelsPlayed, unless
    /// Default_MP_LevelsUnlocked is 100; otherwise it uses LAST_PLAYED_LEVEL-1. For example,
    /// LAST_PLAYED_LEVEL 20 gives 680*19 = 12920. On the first visit the view is placed at y -30
    /// instead, once.
    /// </summary>
    private void addButtonToOnlineContest()
    {
        isFirstTimeLoading = true;
        startVal = 0;
        endVal = GameDatas.instance.xmls.Count;
        scroll.expandContainer(contentHolderStyleEvent, styleButtonPrefab, startVal, endVal);
        loadEventDetails();
        if (RALVENIXGameConstants.MultiPlayerLevelsPlayed < 100)
        {
            if (RALVENIXGameConstants.Default_MP_LevelsUnlocked == 100)
            {
                scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1) + (10 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1)));
            }
            else
            {
                scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * RALVENIXGameConstants.MultiPlayerLevelsPlayed + (10 * RALVENIXGameConstants.MultiPlayerLevelsPlayed));

            }
        }
        else
        {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1) + (10 * (RALVENIXGameConstants.LAST_PLAYED_LEVEL - 1)));
        }

        if (UserPrefs.isFirstStyleEvent())
        {
            scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, -30);
            UserPrefs.setFirstStyleEventFalse();
        }
    }

    /// <summary>
    /// Stores the header both in the label and in myText.
    /// </summary>
    public void handleHeaderText(string val)
    {
        headTxtWinner.text = val;

        myText = val;
    }
    /// <summary>
    /// The voting scene opens only if the image file yields at least one event; otherwise the
    /// no-image popup loads.
    /// </summary>
    public void showVotingScene()
    {
        makeOnlineXml("VotingImgDetails.txt");
        if (xmlNodeCount > 0)
        {
            GameMethods.changeScene("Voting", "MainMenu", "Scene");
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToVotePanel");
        }
    }
    public void showVoteEventList()
    {
        makeOnlineXml("VotingDetails.txt");
        if (xmlNodeCount > 0)
        {
            addVoteEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoContestPanel");
        }
    }
    /// <summary>
    /// alignButtons uses the current xmls count, so showVoteEventList must load the voting file
    /// first. On non-phone devices each call adds 350 to the content height, so two calls add 700.
    /// </summary>
    public void addVoteEvents()
    {
        ScrollerClass.instance.alignButtons(contentHolderWinner, voteButtonPrefab, GameDatas.instance.xmls.Count, "voting");
        if (!DeviceSize.isPhone())
        {
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x
                , contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350f);
        }
    }
    public void showPastEventList()
    {
        makeOnlineXml("WinnerDetails.txt");
        if (xmlNodeCount > 0)
        {
            addPastEvents();
        }
        else
        {
            GameMethods.loadAdditive("PopUp", "NoImageToWinPanel");
        }
    }
    /// <summary>
    /// Same layout as addVoteEvents, with the winner prefab and the "winner" mode; the extra 350
    /// height is also added on every call.
    /// </summary>
    public void addPastEvents()
    {
        ScrollerClass.instance.alignButtons(contentHolderWinner, winnerButtonPrefab, GameDatas.instance.xmls.Count, "winner");

        if (!DeviceSize.isPhone())
        {
            contentHolderWinner.GetComponent<RectTransform>().sizeDelta = new Vector2(contentHolderWinner.GetComponent<RectTransform>().sizeDelta.x
                , contentHolderWinner.GetComponent<RectTransform>().sizeDelta.y + 350f);
        }
    }
    public void showLeaderBoard()
    {
        GameMethods.changeScene("Winner", "MainMenu", "Scene");
    }
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "Level Select";
        GameMethods.loadAdditive("Store", string.Empty);
    }
    public void Back()
    {
        MainMenuScript.MainMenuScreenNum = 1;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    public void displayOopsPanel()
    {
        oopsPanel.SetActive(true);
    }

    public void hideOopsPanel()
    {
        oopsPanel.SetActive(false);
        scrollContent.anchoredPosition = new Vector2(scrollContent.offsetMin.x, 670 * RALVENIXGameConstants.MultiPlayerLevelsPlayed + (10 * RALVENIXGameConstants.MultiPlayerLevelsPlayed));
        // Rebuilds the event list and sets the scroll position again.
        addButtonToOnlineContest();
    }

    /// <summary>
    /// Starts the next multiplayer event, which is index MultiPlayerLevelsPlayed in xmls. Past the
    /// last entry nothing happens beyond hiding the oops panel.
    /// </summary>
    public void openLastPlayedLevel()
    {
        oopsPanel.SetActive(false);
        MainMenuScript.instance.processTheXml();
        if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= GameDatas.instance.xmls.Count)
        {
            return;
        }
        // Child node 2 of the entry gives the event name used in analytics and in the opponent
        // search.
        string day_name = GameDatas.instance.xmls[(RALVENIXGameConstants.MultiPlayerLevelsPlayed)].ChildNodes.Item(2).InnerText.Trim();
        GAHelper.LogFireBaseEvent("screen", "start_screen", "style_events", false);
        GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_events", false);
        GAHelper.LogFireBaseEvent("start_level", "level", (RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1), false);
        GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance, false);
        GAHelper.LogFireBaseEvent("start_level", "source", "level_select", false);
        GAHelper.LogFireBaseEvent("start_level", "event_name", day_name.ToString(), true);

        // ftue_start_level is logged only while the flag is not 1; the flag is then set to 1.
        if(RALVENIXGameConstants.ftue_start_level != 1)
        {
            GAHelper.LogFireBaseEvent("ftue_start_level", "level", (RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1),false);
            RALVENIXGameConstants.ftue_start_level = 1;
        }
        RALVENIXGameConstants.GamePlayCount++;

        GameDatas.instance.contestId = RALVENIXGameConstants.MultiPlayerLevelsPlayed;

        GameDatas.instance.EventCount = RALVENIXGameConstants.MultiPlayerLevelsPlayed.ToString();

        // event_no is 1-based. MultiPlayerEventID stores it minus one and the maps add one back,
        // so event_no 7 gives ID 6 and keys "7".
        int MultiplayerEventID = (int)GameDatas.instance.multiplayer_levelOrder[(RALVENIXGameConstants.MultiPlayerLevelsPlayed + 1).ToString()]["event_no"];

        GameDatas.instance.MultiPlayerEventID = MultiplayerEventID - 1;

        //Recommended outfit for Normal Mode
        if (GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()] != null)
        {
            // "Hot" and "Perfect" comma lists become the recommended and must-have items. If the
            // category is null, both keep their earlier values.
            string itemList = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Hot"];
            String[] recommendedItems = itemList.Split(new Char[] { ',' });
            GameDatas.instance.recommended = recommendedItems;
            itemList = (string)GameDatas.instance.multiplayerOutFitCategory[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["Perfect"];
            String[] mustHaveItems = itemList.Split(new Char[] { ',' });
            GameDatas.instance.mustHave = mustHaveItems;
        }

        // Example: bg_no "4" gives "BGS/backgrounds_4.jpg".
        string BGImageBG = "BGS/backgrounds_" + (string)GameDatas.instance.multiplayer_bg_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["bg_no"] + ".jpg";
        RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(BGImageBG);

        XmlNodeList parentNodes = GameDatas.instance.xmls;
        // Finds the entry whose child 0 parses to MultiPlayerEventID; int.Parse throws on
        // non-numeric text. Only the first match is used.
        for (int x = 0; x < parentNodes.Count; x++)
        {
            string XmlID1 = parentNodes[x].ChildNodes.Item(0).InnerText.Trim();
            if (GameDatas.instance.MultiPlayerEventID == int.Parse(XmlID1))
            {
                // Child 10 holds candidate bot looks. Next(0, 9) excludes 9, so one of the first
                // nine candidates is picked.
                XmlNodeList content11 = parentNodes[x].ChildNodes.Item(10).ChildNodes;

                System.Random rnd = new System.Random();
                int SFSNo = rnd.Next(0, 9);

                // Each start replaces BotLook with a new one-element array, dropping any earlier
                // bot look.
                GameDatas.instance.BotLook = new List<Table>[1];

                GameDatas.instance.BotLook[0] = new List<Table>();

                // Each '|'-separated piece becomes a Table. Pieces that Contains reports as
                // already present are skipped.
                string[] ContentStrs = content11.Item(SFSNo).InnerText.Split(new char[] { '|' });

                for (int N = 0; N < ContentStrs.Length; N++)
                {
                    Table Tbl = new Table(ContentStrs[N]);
                    Tbl.setPaths();
                    if (!GameDatas.instance.BotLook[0].Contains(Tbl))
                    {
                        GameDatas.instance.BotLook[0].Add(Tbl);
                    }
                }
                break;
            }
        }

        //UnloadUnusedAsset
        Resources.UnloadUnusedAssets();
        //for firebase ga
        GAHelper.LogFireBaseEvent("select_se_level", "event_name", day_name.ToString(), false);
        GAHelper.LogFireBaseEvent("select_se_level", "position", GameDatas.instance.MultiPlayerEventID + 1, true);

        RALVENIXGameConstants.LEVELSTARTSOURCE = "level_select";
        GAHelper.LogEvent("SE Start - Event " + (GameDatas.instance.MultiPlayerEventID + 1), "Tap");
        
        // Same cached-avatar file name rule as showPlayerImage; temp stays null if no cached file
        // loads.
        string downloadUrl = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
        Sprite temp = null;
        temp = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + (downloadUrl));
        // The parsed header_no indexes OnlinelevelHeaderImageArr.
        mySprite.sprite = OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["header_no"])];
        GameDatas.mainEventHeaderSprite = OnlinelevelHeaderImageArr[int.Parse((string)GameDatas.instance.multiplayer_eventheader_map[(GameDatas.instance.MultiPlayerEventID + 1).ToString()]["header_no"])];
        SearchOpponent.SetPlayerDetails(temp, RALVENIXGameConstants.googlePlayerName);
        // The event ID string and the event name are each passed twice.
        SearchOpponent.SetEventDetails(GameDatas.instance.MultiPlayerEventID.ToString(), GameDatas.instance.MultiPlayerEventID.ToString(),day_name, day_name, mySprite.sprite);
        GameDatas.mainEventHeaderSprite = mySprite.sprite;
        // The opponent search scene loads only if the network check passes; the event data set
        // above stays in GameDatas either way.
        if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
        {
            Resources.UnloadUnusedAssets();
            GameMethods.loadAdditive("OpponentSearch", string.Empty);
        }
    }

    public void showPlayerImage()
    {
        // The file name is the text after the URL's last '/', or the whole string if there is
        // none. The sprite is loaded once to test for null and again to assign.
        string downloadUrl = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);

        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + (downloadUrl)) != null)
        {
            googlePlayerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + (downloadUrl));
        }
    }
}
