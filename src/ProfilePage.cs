/*
 * Builds a profile screen that shows player statistics, a closet of unlocked outfits, and two
 * paged galleries of saved look images read from folders under persistentDataPath. Awake hides the
 * share panel and calls setDetails, which works out averages from stored event scores, fills the
 * stat texts and avatar, and then starts initializeProfileData to rebuild the closet.
 * StartSinglePlayer and FetchMultiplayerData each add up to four tiles per call, newest file
 * first, and keep their place in start and end counter fields that LoadMoreEvents moves forward.
 * The currentMode string picks which gallery, analytics event and label the load-more and share
 * methods use. For sharing, showShareOption clones the static currentSelected tile into the share
 * panel, and generateScreenshot renders screenshotCamera to a PNG whose path the share methods
 * then read from filename.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;
using MyGame;
using System.IO;
using UnityEngine.SceneManagement;

public class ProfilePage : MonoBehaviour {
    public GameObject eventPatch;
    public GameObject unlockItemContent;
    public GameObject ParentClosetHolder;
    public GameObject unlockedItemPrefab;
    public GameObject closetScroller;
    public GameObject styleDiaryLooksPanel;
    public GameObject styleEventLooksPanel;
    public GameObject ParentOutfitHolderStyleDiary;
    public GameObject ParentOutfitHolderStyleEvent;
    public GameObject CreationPrefab;
    public GameObject sharePanel;
    public GameObject shareImageDisplay;
    /// <summary>
    /// Static, so every ProfilePage shares it; showShareOption clones whatever it holds, so it must
    /// be set before that method runs.
    /// </summary>
    [HideInInspector]
    public static GameObject currentSelected;

    public Camera screenshotCamera;
    public GameObject closeButton;
    public GameObject shareButtons;
    public Image myClosetButton;
    public Image myLookButton, styleDiaryButton, styleEventButton;
    public Text userName, myClosetText, myLookText, styleDiaryText, styleEventText;
    public Text coinBalance, averageScore, averageRate, levelsPlayed, eventParticipated, closetValue, coinsEarned;
    public Text itemAlert;
    public Text lookAlertStyleDiary, lookAlertStyleEvent;
    public Text styleEventName, styleDiaryName;
    public Slider progressBar;
    public Scrollbar multiplayerScrollBar;
    public Scrollbar singlePlayerScrollBar;
    /// <summary>
    /// Assigned in Awake; the gallery coroutines write currentMode through it rather than through
    /// this.
    /// </summary>
    public static ProfilePage instance;
    /// <summary>
    /// Holds "closet", "offline" or "online" in this class; LoadMoreEvents, showShareOption and the
    /// share methods test only for "offline", so any other value takes the multiplayer branch.
    /// </summary>
    public string currentMode = "closet";
    /// <summary>
    /// Count of "event" elements from the last parse in makeOnlineXml; reset to 0 when a parse
    /// starts, so a failed read leaves 0.
    /// </summary>
    public int xmlNodeCount = 0;
    public Image playerImage, defaultImage;

    public Sprite lookSelected, lookUnselected;
    public Sprite btnSelected, btnUnselected;
    public GameObject loadingScreen, btnLoadMore;
    public Text styleDiarySharePanelScore;
    /// <summary>
    /// Zero-based level index; ReplayStyleDiary and MoreDesigns copy it into
    /// GameDatas.instance.contestId and add one wherever a level number is logged or looked up.
    /// </summary>
    public int singlePlayerLevelToReplay;
    public TextAsset xmlFile;
    public GameObject btnReplay, btnDesigns, btnShare;

    public UniShare uni;

    private CreationScript[] allOnlineEventObjects;
    /// <summary>
    /// Exclusive end index of the XML nodes FetchMultiplayer has already turned into tiles; 0 means
    /// none yet.
    /// </summary>
    private int multiplayer_FetchEndCount;
    /// <summary>
    /// Each gallery pages with a start index and an exclusive end index; Start sets them to 0 and
    /// 4, and each page moves start to end and adds 4 to end.
    /// </summary>
    private int styleDiaryViewStartCounter;
    private int styleEventsViewStartCounter;
    private int styleDiaryViewEndCounter;
    private int styleEventsViewEndCounter;
    /// <summary>
    /// Set by LoadMoreEvents and cleared by openStyleEvent; while set, openStyleDiary and
    /// DisplayStyleEvent skip their tab-tap analytics event.
    /// </summary>
    private bool loadMoreClicked;
    private bool doLoadEvents = true;

    #region Retrieving Recent Events Earned Styles to all data (XML File Process)
    /// <summary>
    /// Persisted in P31Prefs under "CostCalc" with default 0; initializeProfileData zeroes it
    /// before creating the unlocked items and shows it in closetValue afterwards.
    /// </summary>
    public static int CostCalc
    {
        get
        {
            return P31Prefs.getInt("CostCalc", 0);
        }
        set
        {
            P31Prefs.setInt("CostCalc", value);
        }
    }

    /// <summary>
    /// The share display is emptied before setDetails runs, and setDetails reads profile values
    /// only here, once per created object.
    /// </summary>
    private void Awake()
    {
        instance = this;
        closeSharePanel();
        setDetails();
    }
    // Start is called before the first frame update
    void Start()
    {
        // The first page of either gallery covers file indices 0 to 3; the Load More button stays
        // hidden until a gallery load decides otherwise.
        styleDiaryViewStartCounter = 0;
        styleEventsViewStartCounter = 0;
        styleDiaryViewEndCounter = 4;
        styleEventsViewEndCounter = 4;
        btnLoadMore.SetActive(false);
        #region firebase custom event(profile)
        // The event is logged only while the flag is not 1, and the flag is then set to 1, so
        // later visits skip it.
        if (RALVENIXGameConstants.ftue_profile != 1)
        {
            GAHelper.LogFireBaseEvent("ftue_profile", "tap", "tap");
            RALVENIXGameConstants.ftue_profile = 1;
        }
        #endregion firebase custom event(profile)
    }

    public void profilePicClick()
    {
        #region firebase custom event(profile_image_tap)
        GAHelper.LogFireBaseEvent("profile_image_tap", "tap", "tap");
        #endregion firebase custom event(profile_image_tap)
    }

    /// <summary>
    /// Fills every stat text, picks the avatar or default image, starts the closet rebuild and
    /// removes the additive "Loading" scene.
    /// </summary>
    public void setDetails()
    {
        #region calculating the avg rater from offline event

        // exLvl starts at the slot count and loses one for each slot scoring 0 or less, so it ends
        // as the number of positive scores, while total sums every score. For example, slots
        // scoring 6, 8 and 10 with the rest 0 give total 24, exLvl 3 and avgRate 8; scores 12 and
        // 14 give 13, which the cap lowers to 10.
        float avgRate = 0;
        EventInfo info;
        float total = 0;
        int exLvl = 100;
        for (int i = 0; i < 100; i++)
        {
            info = new EventInfo(MyGame.EventCategory.OnlineContest, i);
            if (info.score <= 0)
                exLvl--;
            total += info.score;
        }
        if (exLvl < 0)
        {
            exLvl = 0;
        }
        if (Mathf.CeilToInt(total / exLvl) <= 0)
        {
            avgRate = 0;
        }
        else
        {
            avgRate = total / exLvl;
            if (avgRate >= 10)
            {
                avgRate = 10;
            }
        }
        // Shown as an unrounded float, so an average of 7.5 displays as "7.5".
        averageRate.text = avgRate.ToString();
        #endregion calculating the avg rater from offline event
        #region get and setting to ui profile data from playerprefs of google was called changed to loading profile pic

        // The stored avatar file is tried only when this network check passes; both branches set
        // the same name and win text.
        if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
        {
            // The cap is written back to the stored constant, and only on this branch, before it
            // is used as the denominator below.
            if (RALVENIXGameConstants.MultiPlayerLevelsPlayed >= 100)
            {
                RALVENIXGameConstants.MultiPlayerLevelsPlayed = 100;
            }
            userName.text = RALVENIXGameConstants.googlePlayerName;

            // Shows "wins/played", for example "3/12"; with no wins the text is "-".
            if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
            {
                eventParticipated.text = "-";

            }
            else
            {
                eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiPlayerLevelsPlayed.ToString();
            }
            // Only the last '/' segment of the avatar URL is used, as a file name in
            // persistentDataPath. For example, a URL ending in "/photo.png" looks for
            // persistentDataPath/photo.png. No download happens here; when no such file loads, the
            // default image is shown.
            if (RALVENIXGameConstants.googlePlayerAvatarUrl != string.Empty)
            {
                string[] fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Split('/');
                string nff = fileName[fileName.Length - 1];
                if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + nff) != null)
                {
                    playerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + nff);
                    playerImage.preserveAspect = true;
                    defaultImage.gameObject.SetActive(false);
                }
                else
                {
                    playerImage.gameObject.SetActive(false);
                    defaultImage.gameObject.SetActive(true);
                }

            }
            else
            {
                playerImage.gameObject.SetActive(false);
                defaultImage.gameObject.SetActive(true);
            }
        }
        else
        {
            userName.text = RALVENIXGameConstants.googlePlayerName;
            if (RALVENIXGameConstants.TotalMultiplayerWin <= 0)
            {
                eventParticipated.text = "-";

            }
            else
            {
                eventParticipated.text = RALVENIXGameConstants.TotalMultiplayerWin + "/" + RALVENIXGameConstants.MultiPlayerLevelsPlayed.ToString();
            }
            playerImage.gameObject.SetActive(false);
            defaultImage.gameObject.SetActive(true);
        }

        userName.text = RALVENIXGameConstants.googlePlayerName;
        progressBar.value = RALVENIXGameConstants.LevelsPlayed;

        // Coin balance and lifetime coins come straight from RALVENIXGameConstants without
        // formatting.
        coinBalance.text = RALVENIXGameConstants.coinBalance.ToString();
        coinsEarned.text = RALVENIXGameConstants.coinsEarnedOverall.ToString();
        #endregion get and setting to ui profile data from playerprefs of google

        #region calculating owned events count as levelsplayed and avg score from style diary
        #region levels count calc

        // Same counting as the rate loop, over 150 StyleDiary slots: totalEventCalcd ends as the
        // number of positive scores and becomes both the levels-played text and the progress bar
        // value.
        float tScore = 0;
        int totalEventCalcd = 150;

        for (int i = 0; i < 150; i++)
        {
            info = new EventInfo(MyGame.EventCategory.StyleDiary, i);
            if (info.score <= 0)
                totalEventCalcd--;

            tScore += info.score;
        }
        if (totalEventCalcd < 0)
        {
            totalEventCalcd = 0;
        }
        #endregion levels count calc
        #region score and progress set
        levelsPlayed.text = totalEventCalcd.ToString();
        progressBar.value = totalEventCalcd;

        int mavgScore = 0;

        // The average is rounded up. For example, scores 7 and 8 give 15 / 2 = 7.5, shown as 8; a
        // result of 0 or less is shown as 0.
        if (Mathf.CeilToInt(tScore / totalEventCalcd) <= 0)
        {
            mavgScore = 0;
        }
        else
        {
            mavgScore = Mathf.CeilToInt(tScore / totalEventCalcd);
        }
        averageScore.text = mavgScore.ToString();

        #endregion score and progress set

        #endregion calculating owned events count as levelsplayed and avg score from style diary

        #region starting to load resources looks, events
        // All of initializeProfileData up to its single yield runs inside this call, so the closet
        // is rebuilt before setDetails returns.
        StartCoroutine(initializeProfileData());

        RALVENIXGameConstants.ProfileImageCounter = 0;
        #endregion starting to load resources looks, events

        #region unload addtive loading screen
        // Removes the additive "Loading" scene once the profile has been filled.
        GameMethods.unloadAdditive("Loading");
        #endregion unload addtive loading screen
    }

    /// <summary>
    /// Resets the view to the closet tab, clears the old closet items and creates one
    /// unlockedItemPrefab per unlocked outfit, passing each its outfit and index.
    /// </summary>
    public IEnumerator initializeProfileData()
    {
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        closetScroller.SetActive(true);

        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);
        styleDiaryLooksPanel.SetActive(false);

        // Destroy is deferred to the end of the frame, so old items still exist while the new ones
        // are added.
        foreach (Transform child in unlockItemContent.transform) Destroy(child.gameObject);

        if (RALVENIXGameConstants.outfitUnlockCount <= 0)
        {
            itemAlert.gameObject.SetActive(true);
        }
        else
        {
            itemAlert.gameObject.SetActive(false);
            // An exception while creating items, for example unlockedOutfits holding fewer entries
            // than outfitUnlockCount, ends the loop and logs; items created before it stay.
            try
            {
                for (int i = 0; i < RALVENIXGameConstants.outfitUnlockCount; i++)
                {
                    GameObject unlockItemGo = Instantiate(unlockedItemPrefab, unlockItemContent.transform);

                    unlockItemGo.GetComponent<UnlockOutfitScript>().initObject(RALVENIXGameConstants.unlockedOutfits[i], i);
                }

            }
            catch
            {
                RALVENIXGameConstants.ShowLog("LOADING ASSETS");
            }

            float loadCloset = RALVENIXGameConstants.outfitUnlockCount;
        }

        // Shows CostCalc as it stands after the items above were created.
        closetValue.text = CostCalc.ToString();
        yield return true;
    }

    /// <summary>
    /// Hides the button and sets loadMoreClicked so the reopened tab skips its tap event. "offline"
    /// pages the style diary and any other mode pages the multiplayer folder; both pass false, so
    /// existing tiles stay and the next page is appended.
    /// </summary>
    public void LoadMoreEvents()
    {
        btnLoadMore.SetActive(false);
        loadMoreClicked = true;
        if (currentMode == "offline")
        {
            #region firebase custom event(profile_more)
            GAHelper.LogFireBaseEvent("profile_more", "style_diary", "tap");
            #endregion firebase custom event(profile_more)
            StartCoroutine(StartSinglePlayer(false));
        }
        else
        {
            #region firebase custom event(profile_more)
            GAHelper.LogFireBaseEvent("profile_more", "style_events", "tap");
            #endregion firebase custom event(profile_more)
            StartCoroutine(FetchMultiplayerData(false));
        }
    }
    /// <summary>
    /// Adds the next page of style diary tiles from Profile/SinglePlayer and ends by calling
    /// openStyleDiary. openStyleDiary hides the loading screen and re-enables the tab buttons that
    /// this method disables.
    /// </summary>
    private IEnumerator StartSinglePlayer(bool loadMore = false)
    {
        disableButtons(false);
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(.5f);
        // With the false that every caller here passes, earlier tiles are kept; true would clear
        // every child except the one named like btnLoadMore.
        if (loadMore)
        {
            foreach (Transform child in ParentOutfitHolderStyleDiary.transform)
            {
                if (child.name != btnLoadMore.name)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        instance.currentMode = "offline";
        string path = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        bool isExists = System.IO.Directory.Exists(path);
        // A missing folder shows the empty-looks alert and goes straight to the final wait and
        // openStyleDiary.
        if (!isExists)
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
        }
        else
        {
            float counter = Directory.GetFiles(path).Length + 1;

            if (counter < 0)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleDiary.gameObject.SetActive(false);
                string[] filePaths = Directory.GetFiles(path);
                int imageNames = filePaths.Length - 1;
                // Sorted oldest first by write time, then reversed so that each page walks the
                // list from the newest.
                Array.Sort(filePaths, (x, y) => File.GetLastWriteTimeUtc(x).CompareTo(File.GetLastWriteTimeUtc(y)));
                Array.Reverse(filePaths);
                // Every file has already been shown: the method hides the button, waits, selects
                // the looks tab, opens the diary and ends without adding tiles.
                if (styleDiaryViewStartCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    yield return new WaitForSeconds(1f);

                    try
                    {
                        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
                        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
                        loadingScreen.SetActive(false);
                        openStyleDiary();
                        yield break;
                    }
                    catch (Exception)
                    {
                    }
                }
                // Clamps the page to the file count. For example, with 6 files the first page is 0
                // to 3, the second runs 4 to 8 clamped to 6 and shows 4 and 5, and a third call
                // then takes the branch above.
                if (styleDiaryViewEndCounter > filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    styleDiaryViewEndCounter = filePaths.Length;
                }
                for (int i = styleDiaryViewStartCounter; i < styleDiaryViewEndCounter; i++)
                {
                    // Files that loadProfile cannot load get no tile but still use a place in the
                    // page.
                    if (ResourceLoader.loadProfile(filePaths[i]) != null)
                    {
                        GameObject collection = Instantiate(CreationPrefab, ParentOutfitHolderStyleDiary.transform);
                        string[] sButton = filePaths[i].Split(new char[] { '/' });
                        // File names are expected to contain '_'; the tile is named after the part
                        // between the first and second underscore, so "look_12_a.png" gives "12".
                        string[] nString = sButton[sButton.Length - 1].Split(new char[] { '_' });
                        collection.name = nString[1];
                        collection.transform.localScale = Vector2.one * 0.2f;
                        CreationScript cs = collection.GetComponent<CreationScript>();
                        cs.initObject(filePaths[i], string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }

                // Load More is shown only while files remain beyond this page.
                if (styleDiaryViewEndCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);

                }
                else
                {
                    btnLoadMore.SetActive(true);
                }

                styleDiaryViewStartCounter = styleDiaryViewEndCounter;
                styleDiaryViewEndCounter += 4;
            }
        }

        // The same wait and tab switch as the all-shown branch; openStyleDiary then hides the
        // loading screen.
        yield return new WaitForSeconds(1f);
        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
        openStyleDiary();
    }

    /// <summary>
    /// Reuses the tiles already in the event holder instead of reloading; the first page is fetched
    /// only when the holder is empty.
    /// </summary>
    public void DisplayMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount > 0)
        {
            DisplayStyleEvent();
            return;
        }
        StartCoroutine(FetchMultiplayerData(false));

    }

    /// <summary>
    /// Same paging as StartSinglePlayer, over persistentDataPath/Profile/MultiPlayer with its own
    /// counters.
    /// </summary>
    private IEnumerator FetchMultiplayerData(bool loadMore = false)
    {
        loadingScreen.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        if (loadMore)
        {
            foreach (Transform child in ParentOutfitHolderStyleEvent.transform)
            {
                if (child.name != btnLoadMore.name)
                {
                    Destroy(child.gameObject);
                }
            }
        }
        instance.currentMode = "online";
        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool isExists = System.IO.Directory.Exists(path);
        if (!isExists)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }
        else
        {
            float counter = Directory.GetFiles(path).Length + 1;

            if (counter < 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
                string[] filePaths = Directory.GetFiles(path);
                int imageNames = filePaths.Length - 1;
                Array.Sort(filePaths, (x, y) => File.GetLastWriteTimeUtc(x).CompareTo(File.GetLastWriteTimeUtc(y)));
                Array.Reverse(filePaths);
                // Unlike StartSinglePlayer, this branch hides the loading screen and ends without
                // calling DisplayStyleEvent, and this coroutine never disables the tab buttons.
                if (styleEventsViewStartCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    yield return new WaitForSeconds(1f);

                    try
                    {
                        FlipButtonSprite(myLookButton, myLookText, true, btnSelected);
                        FlipButtonSprite(myClosetButton, myClosetText, false, btnUnselected);
                        loadingScreen.SetActive(false);
                        yield break;
                    }
                    catch (Exception) { }
                }
                if (styleEventsViewEndCounter > filePaths.Length)
                {
                    btnLoadMore.SetActive(false);
                    styleEventsViewEndCounter = filePaths.Length;
                }
                for (int i = styleEventsViewStartCounter; i < styleEventsViewEndCounter; i++)
                {
                    if (ResourceLoader.loadProfile(filePaths[i]) != null)
                    {
                        GameObject collection = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                        // Same naming rule as the style diary: the text between the first and
                        // second underscore of the file name.
                        string[] sButton = filePaths[i].Split(new char[] { '/' });
                        string[] nString = sButton[sButton.Length - 1].Split(new char[] { '_' });
                        collection.name = nString[1];
                        collection.transform.localScale = Vector2.one * 0.2f;
                        CreationScript cs = collection.GetComponent<CreationScript>();
                        cs.initObject(filePaths[i], string.Empty, string.Empty, string.Empty, string.Empty);
                    }
                }

                if (styleEventsViewEndCounter >= filePaths.Length)
                {
                    btnLoadMore.SetActive(false);

                }
                else
                {
                    btnLoadMore.SetActive(true);
                }
                styleEventsViewStartCounter = styleEventsViewEndCounter;
                styleEventsViewEndCounter += 4;
            }
        }
        // Reached after a page is added or when the folder is missing; the event panel is then
        // shown.
        loadingScreen.SetActive(false);
        DisplayStyleEvent();
    }

    /// <summary>
    /// Builds event tiles from the nodes of MultiPlayerProfile.txt instead of the folder listing,
    /// and returns at once if the holder already has tiles. The first window is nodes 0 up to
    /// min(8, count); once multiplayer_FetchEndCount is positive, each window is the next two
    /// nodes. For example, with 11 nodes the windows are 0 to 8, then 8 to 10, then 10 to 11.
    /// </summary>
    public void FetchMultiplayer()
    {
        if (ParentOutfitHolderStyleEvent.transform.childCount > 0)
            return;
        instance.currentMode = "online";
        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        bool isExists = Directory.Exists(path);
        if (!isExists)
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }
        else
        {
            // Reads GameDatas.instance.xmls, which makeOnlineXml assigns only when it actually
            // parses.
            makeOnlineXml("MultiPlayerProfile.txt");
            if (multiplayer_FetchEndCount >= xmlNodeCount)
                return;
           
            if (xmlNodeCount > 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
                int start = 0;
                int end = 0;
                if (multiplayer_FetchEndCount > 0)
                {
                    end = xmlNodeCount < multiplayer_FetchEndCount + 2 ? xmlNodeCount : multiplayer_FetchEndCount + 2;
                    start = multiplayer_FetchEndCount;
                    multiplayer_FetchEndCount = end;
                }
                else
                {
                    start = 0;
                    end = xmlNodeCount < 8 ? xmlNodeCount : 8;
                    multiplayer_FetchEndCount = end;
                }
                for (int i = start; i < end; i++)
                {
                    // Relies on child order inside each event element: 0 score, 3 theme, 4
                    // predefined text, 5 image location, 6 win flag. An element with fewer than
                    // seven children makes Item return null, and InnerText then throws.
                    string scoreForEvent = GameDatas.instance.xmls[i].ChildNodes.Item(0).InnerText;
                    string theme = GameDatas.instance.xmls[i].ChildNodes.Item(3).InnerText;
                    string predefineText = GameDatas.instance.xmls[i].ChildNodes.Item(4).InnerText;
                    string location = GameDatas.instance.xmls[i].ChildNodes.Item(5).InnerText;
                    string winEvent = GameDatas.instance.xmls[i].ChildNodes.Item(6).InnerText;
                    if (ResourceLoader.loadProfile(location) != null)
                    {
                        // Images that load but are 8 pixels or less in width or height get no
                        // tile.
                        if (ResourceLoader.loadProfile(location) != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture.width > 8 && ResourceLoader.loadProfile(location).texture.height > 8)
                        {
                            GameObject collection = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                            collection.transform.localScale = Vector2.one * 0.2f;
                            CreationScript cs = collection.GetComponent<CreationScript>();
                            cs.initObject(location, scoreForEvent, theme, predefineText, winEvent);
                        }
                    }
                }

            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
        }
    }

    #endregion

    /// <summary>
    /// Parse cache key: makeOnlineXml reads a file only when its name differs from the last one, so
    /// edits to that file later in this object's life are not seen.
    /// </summary>
    private string lastOnlineXmlName;
    public void makeOnlineXml(string fileName)
    {
        if (lastOnlineXmlName == fileName)
            return;
        // The name is recorded before parsing, so a failed read or parse is not retried for the
        // same name and xmlNodeCount stays 0.
        lastOnlineXmlName = fileName;

        System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
        // A null resolver stops the parser from fetching external DTDs or entities.
        xmldoc.XmlResolver = null;
        xmlNodeCount = 0;
        System.Xml.XmlNodeList xmlnode;
        int i = 0;
        string str = null;
        try
        {
            System.IO.TextReader tr = new System.IO.StreamReader(
                    Application.persistentDataPath + "/" + fileName);
            string line;
            string str2 = string.Empty;
            // Lines are joined with no separator, so line breaks are lost, including any inside
            // element text.
            while ((line = tr.ReadLine()) != null)
            {
                str2 += line;
            }

            xmldoc.LoadXml(str2);

            // Matches "event" elements at any depth, in document order, and the list is stored on
            // GameDatas for FetchMultiplayer to index.
            xmlnode = xmldoc.GetElementsByTagName("event");
            GameDatas.instance.xmls = xmlnode;
            xmlNodeCount = xmlnode.Count;
            tr.Close();
        }
        catch (System.Exception) { }
    }

    #region UI/IN-GAME Process
    /// <summary>
    /// Opens the store as an additive scene, marking the profile as the place it was opened from.
    /// </summary>
    public void openStore()
    {
        RALVENIXGameConstants.storeAccessed = "profile";
        GameMethods.loadAdditive("Store");
    }

    /// <summary>
    /// Only switches panels and tab sprites; the closet items built by initializeProfileData are
    /// kept as they are.
    /// </summary>
    public void openCloset()
    {
        disableButtons(false);
        btnLoadMore.SetActive(false);
        currentMode = "closet";
        CostCalc = 0;
        styleDiaryLooksPanel.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        closetScroller.SetActive(true);

        FlipButtonSprite(myClosetButton, myClosetText, true, btnSelected);
        FlipButtonSprite(myLookButton, myLookText, false, btnUnselected);
        styleDiaryLooksPanel.SetActive(false);
        #region firebase custom event(profile_tap_closet)
        GAHelper.LogFireBaseEvent("profile_tap_closet", "tap", "tap");
        #endregion firebase custom event(profile_tap_closet)
        disableButtons(true);
    }

    /// <summary>
    /// The page counters are not reset, so each tap adds the next page, and once every file is
    /// shown it only reopens the diary.
    /// </summary>
    public void openLooks()
    {
        currentMode = "offline";

        StartCoroutine(StartSinglePlayer(false));
    }

    /// <summary>
    /// Shows the style diary panel; it is also where StartSinglePlayer's loading screen is hidden
    /// and the tab buttons are re-enabled.
    /// </summary>
    public void openStyleDiary()
    {
        currentMode = "offline";

        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(false);
        styleDiaryLooksPanel.SetActive(true);

        FlipButtonSprite(styleDiaryButton, styleDiaryText, true, lookSelected);
        FlipButtonSprite(styleEventButton, styleEventText, false, lookUnselected);

        string path = string.Format("{0}/Profile/SinglePlayer/", Application.persistentDataPath);
        #region check on state
        // A missing folder makes GetFiles throw, and the catch shows the empty-looks alert.
        try
        {
            float counter = Directory.GetFiles(path).Length + 1;

            if (counter <= 0)
            {
                lookAlertStyleDiary.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleDiary.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleDiary.gameObject.SetActive(true);
        }
        #endregion check on state
        try
        {
            // Load More stays visible while the start counter is below the file count.
            string[] filePaths = Directory.GetFiles(path);
            if (styleDiaryViewStartCounter >= filePaths.Length)
            {
                btnLoadMore.SetActive(false);
            }
            else
            {
                btnLoadMore.SetActive(true);
            }
        }
        catch (Exception) { }

        if (!loadMoreClicked)
        {
            #region firebase custom event(profile_tap_mylooks_sd)
            GAHelper.LogFireBaseEvent("profile_tap_mylooks_sd", "tap", "tap");
            #endregion firebase custom event(profile_tap_mylooks_sd)
        }
        loadingScreen.SetActive(false);
        disableButtons(true);
    }

    /// <summary>
    /// Clears the flag first, so a tab tap logs its analytics event in DisplayStyleEvent.
    /// </summary>
    public void openStyleEvent()
    {
        loadMoreClicked = false;
        DisplayMultiplayer();
    }

    /// <summary>
    /// Shows the event panel; Load More visibility here is set from xmlNodeCount of
    /// MultiPlayerProfile.txt, not from the folder's file count used when paging, and is left
    /// unchanged when that count is 0.
    /// </summary>
    private void DisplayStyleEvent()
    {
        currentMode = "online";
        closetScroller.SetActive(false);
        styleEventLooksPanel.SetActive(true);
        styleDiaryLooksPanel.SetActive(false);
        FlipButtonSprite(styleEventButton, styleEventText, true, lookSelected);
        FlipButtonSprite(styleDiaryButton, styleDiaryText, false, lookUnselected);

        string path = string.Format("{0}/Profile/MultiPlayer/", Application.persistentDataPath);
        #region
        try
        {
            float counter = Directory.GetFiles(path).Length + 1;

            if (counter <= 0)
            {
                lookAlertStyleEvent.gameObject.SetActive(true);
            }
            else
            {
                lookAlertStyleEvent.gameObject.SetActive(false);
            }
        }
        catch
        {
            lookAlertStyleEvent.gameObject.SetActive(true);
        }
        #endregion

        makeOnlineXml("MultiPlayerProfile.txt");
        if (xmlNodeCount > 0)
        {
            if (styleEventsViewStartCounter >= xmlNodeCount)
            {
                btnLoadMore.SetActive(false);
            }
            else
            {
                btnLoadMore.SetActive(true);
            }
        }
        if (!loadMoreClicked)
        {
            #region firebase custom event(profile_tap_mylooks_se)
            GAHelper.LogFireBaseEvent("profile_tap_mylooks_se", "tap", "tap");
            #endregion firebase custom event(profile_tap_mylooks_se)
        }
    }
    /// <summary>
    /// Add created look to My Looks
    /// </summary>
    /// <param name="location">Image Location.</param>
    /// <param name="theme">Theme Value.</param>
    public void addmyLooks(string location, string theme, string score, string bgURL, string isWon)
    {
        if (ResourceLoader.loadProfile(location) != null)
        {
            if (ResourceLoader.loadProfile(location) != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture != null && ResourceLoader.loadProfile(location).texture.width > 8 && ResourceLoader.loadProfile(location).texture.height > 8)
            {
                GameObject collection = Instantiate(CreationPrefab, ParentOutfitHolderStyleEvent.transform);
                collection.transform.localScale = Vector2.one * 0.2f;
                CreationScript cs = collection.GetComponent<CreationScript>();
                cs.init(location, theme, score, bgURL, isWon);
                lookAlertStyleEvent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// True makes the closet and looks tabs clickable and false blocks them; the loads use it so a
    /// tab cannot be tapped mid-load.
    /// </summary>
    public void disableButtons(bool isInteractable)
    {
        myClosetButton.GetComponent<Button>().interactable = isInteractable;
        myLookButton.GetComponent<Button>().interactable = isInteractable;
    }

    /// <summary>
    /// Both branches set the given sprite; isSignal only picks the text colour, RGB (0.89, 0.28,
    /// 0.16) when selected and black otherwise.
    /// </summary>
    public void FlipButtonSprite(Image buttonImage, Text buttonText, bool isSignal, Sprite buttonName)
    {
        if (isSignal)
        {
            buttonImage.sprite = buttonName;
            buttonText.color = new Color(0.89f, 0.28f, 0.16f);
        }
        else
        {
            buttonImage.sprite = buttonName;
            buttonText.color = new Color(0, 0, 0);
            
        }
    }
    #endregion //UI/IN-GAME Process

    #region SCREENSHOT/SHARE
    /// <summary>
    /// Clones the selected tile at full scale into the share panel and sets the label that matches
    /// the current mode.
    /// </summary>
    public void showShareOption()
    {
        if (currentMode == "offline")
        {
            #region firebase custom event(view_looks_sd)
            GAHelper.LogFireBaseEvent("view_looks_sd", "tap", "tap");
            #endregion firebase custom event(view_looks_sd)

            styleEventName.gameObject.SetActive(false);

            styleDiaryName.gameObject.SetActive(true);
        }
        else
        {
            #region firebase custom event(view_looks_se)
            GAHelper.LogFireBaseEvent("view_looks_se", "tap", "tap");
            #endregion firebase custom event(view_looks_se)

            styleDiaryName.gameObject.SetActive(false);

            styleEventName.gameObject.SetActive(true);
        }
        sharePanel.SetActive(true);

        GameObject collection = Instantiate(currentSelected, shareImageDisplay.transform);
        collection.transform.localScale = Vector2.one * 1f;
        // GetComponentInChildren returns the clone's own RectTransform first, so Find searches its
        // direct children; each named overlay must exist, or gameObject is read from null and
        // throws.
        collection.GetComponentInChildren<RectTransform>().Find("EventName_Text").gameObject.SetActive(false);
        collection.GetComponentInChildren<RectTransform>().Find("EventName_Multiplayer").gameObject.SetActive(false);
        collection.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        collection.GetComponentInChildren<RectTransform>().Find("Score").gameObject.SetActive(false);
        collection.GetComponentInChildren<RectTransform>().Find("crown").gameObject.SetActive(false);
        collection.GetComponent<RectTransform>().anchoredPosition=new Vector2(54f, 61f);

        // The text is read from the EventName_Text object hidden above; hiding does not clear its
        // text.
        styleEventName.text = collection.GetComponentInChildren<RectTransform>().Find("EventName_Text").GetComponent<Text>().text;
        styleDiaryName.text = collection.GetComponentInChildren<RectTransform>().Find("EventName_Text").GetComponent<Text>().text;
    }

    /// <summary>
    /// Removes earlier clones so the next showShareOption does not stack images; Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    public void closeSharePanel()
    {
        foreach (Transform child in shareImageDisplay.transform) Destroy(child.gameObject);
        sharePanel.SetActive(false);
    }

    /// <summary>
    /// Calls MainMenuScript.instance.processTheXml before unloading the additive "Profile" scene.
    /// </summary>
    public void goBack()
    {
        MainMenuScript.instance.processTheXml();
        GameMethods.unloadAdditive("Profile");
    }
    /// <summary>
    /// Share buttons, close button and event patch are hidden during the render so they stay out of
    /// the image, and they are shown again afterwards.
    /// </summary>
    public void generateScreenshot()
    {
        shareButtons.SetActive(false);
        closeButton.SetActive(false);
        eventPatch.SetActive(false);

        int resWidth = 450; 
        int resHeight = 800;
        // Renders screenshotCamera into a 450 by 800 target with a 24-bit depth buffer. ReadPixels
        // copies from the active render texture, so RenderTexture.active must be set before it,
        // and the camera and active target are cleared before the render texture is destroyed.
        RenderTexture renderTexture = new RenderTexture(resWidth, resHeight, 24);
        screenshotCamera.targetTexture = renderTexture;
        Texture2D screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        screenshotCamera.Render();
        RenderTexture.active = renderTexture;
        screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        screenshotCamera.targetTexture = null;
        RenderTexture.active = null; //Added to avoid errors
        UnityEngine.Object.Destroy(renderTexture);
        byte[] bytes = screenShot.EncodeToPNG();
        filename = ScreenShotName(resWidth, resHeight);
        // The PNG path is kept in filename for the share call that follows.
        System.IO.File.WriteAllBytes(filename, bytes);

        shareButtons.SetActive(true);
        eventPatch.SetActive(true);
        closeButton.SetActive(true);
     }

    /// <summary>
    /// Creates the gallery folder when needed and names the file by local time to the second, so
    /// two captures in the same second share a name and WriteAllBytes keeps the later one.
    /// </summary>
    private static string ScreenShotName(int width, int height)
    {
        string path = string.Format("{0}/ITFS_Gallery/", Application.persistentDataPath);
        bool isExists = System.IO.Directory.Exists(path);
        if (!isExists)
        {
            Directory.CreateDirectory(path);
        }
        return string.Format("{0}/ITFS_Gallery/ITFS_{1}.png",
            Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
    /// <summary>
    /// Empty until generateScreenshot first runs; each share method regenerates it just before
    /// handing it to the share intent.
    /// </summary>
    private string filename = string.Empty;
    /// <summary>
    /// Logs the share with its source, writes a fresh screenshot and opens the native share intent
    /// for it.
    /// </summary>
    public void SocialShareFacebook() {
        if (currentMode == "offline")
        {
            #region firebase custom event(share_sd)
            GAHelper.LogFireBaseEvent("share_sd", "source", "facebook");
            #endregion firebase custom event(share_sd)
        }
        else
        {
            #region firebase custom event(share_se)
            GAHelper.LogFireBaseEvent("share_se", "source", "facebook");
            #endregion firebase custom event(share_se)
        }
        generateScreenshot();
        
        EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
        List<string> paths = new List<string> { };
        paths.Add(Path.Combine(Application.persistentDataPath,
                                                 filename));
    }

    /// <summary>
    /// Same flow as SocialShareFacebook with a different analytics source.
    /// </summary>
    public void ShareInstagram() {
        if (currentMode == "offline")
        {
            #region firebase custom event(share_sd)
            GAHelper.LogFireBaseEvent("share_sd", "source", "instagram");
            #endregion firebase custom event(share_sd)
        }
        else
        {
            #region firebase custom event(share_se)
            GAHelper.LogFireBaseEvent("share_se", "source", "instagram");
            #endregion firebase custom event(share_se)
        }
        generateScreenshot();
        EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
    }

    /// <summary>
    /// Sets up GameDatas for a replay of the style diary level at singlePlayerLevelToReplay and
    /// changes to the "Ingame" scene. Lookup keys are one-based strings, so index 4 reads entry "5"
    /// from offlineOutFitCategory and singleplayer_bg_map.
    /// </summary>
    public void ReplayStyleDiary()
    {
        try {
            GameDatas.instance.onlineContest = false;
            processTheXml();
            RALVENIXGameConstants.GamePlayCount++;

            GameDatas.instance.contestId = singlePlayerLevelToReplay;

            GameDatas.instance.SinglePlayerEventID = GameDatas.instance.contestId;

            //Firebase event started the level from sd
            GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_diary");
            //levels updated
            GAHelper.LogFireBaseEvent("start_level", "level", (GameDatas.instance.contestId + 1));
            GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
            GAHelper.LogFireBaseEvent("start_level", "source", "profile", true);

            // Comma lists under "Hot" and "Perfect" become recommended and mustHave, only when the
            // level has a category entry.
            if (GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()] != null)
            {
                string strOutFits =
                    (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Hot"];
                string[] outFitsArr = strOutFits.Split(new string[] { "," }, System.StringSplitOptions.None);
                GameDatas.instance.recommended = outFitsArr;

                strOutFits =
                    (string)GameDatas.instance.offlineOutFitCategory[(GameDatas.instance.contestId + 1).ToString()]["Perfect"];
                string[] outFitsArr1 = strOutFits.Split(new string[] { "," }, System.StringSplitOptions.None);
                GameDatas.instance.mustHave = outFitsArr1;
            }

            // Loads the background "BGS/backgrounds_" plus the level's bg_no plus ".jpg".
            string bg = "BGS/backgrounds_" +
                        (string)GameDatas.instance.singleplayer_bg_map[(GameDatas.instance.SinglePlayerEventID + 1).ToString()]["bg_no"] +
                        ".jpg";
            RALVENIXGameConstants.bgSpt = ResourceLoader.LoadJPG(bg);

            if (OfflineEventsListsManager.instance != null)
            {
                GameDatas.mainEventHeaderSprite = OfflineEventsListsManager.instance.OfflinelevelHeaderImageArr[singlePlayerLevelToReplay];
            };
            // When both managers exist, this assignment runs second and its header sprite is the
            // one kept.
            if (ScoreHandlerScript.instance != null)
            {
                GameDatas.mainEventHeaderSprite = ScoreHandlerScript.instance.OfflinelevelHeaderImageArr[singlePlayerLevelToReplay];
            };
            GameMethods.changeScene("Ingame", MenuStates.InGameOfflineMenu.ToString(), "Scene");
        }
        catch {
            ;
        }
    }

    public int testCount;

    /// <summary>
    /// Always writes a screenshot and grants the achievement once, guarded by the leaderBoardTopper
    /// flag; the share intent opens only when GetSDKLevel returns 7 or less, and an alert is shown
    /// otherwise.
    /// </summary>
    public void ShowNativeShare()
    {
        if (currentMode == "offline")
        {
            #region firebase custom event(share_sd)
            GAHelper.LogFireBaseEvent("share_sd", "tap", "tap");
            #endregion firebase custom event(share_sd)
        }
        else
        {
            #region firebase custom event(share_se)
            GAHelper.LogFireBaseEvent("share_se", "tap", "tap");
            #endregion firebase custom event(share_se)
        }
        generateScreenshot();
        if (!RALVENIXGameConstants.leaderBoardTopper)
        {
            GooglePlus.Achievement(RALVENIXGameConstants.IFS_LEADERBOARD_TOPPER);
            RALVENIXGameConstants.leaderBoardTopper = true;
        }

        int sdkLevel = GameDatas.instance.GetSDKLevel();
        if (sdkLevel <= 7)
        {

            EtceteraAndroid.shareImageWithNativeShareIntent(filename, "Share Image");
        }
        else
        {
                EtceteraAndroid.showAlert("Sorry!", "This feature is currently not available for your device.", "OK");
        }
    }
    #endregion SCREENSHOT/SHARE
    /// <summary>
    /// Points GameDatas.instance.xmls at the online or offline list according to onlineContest,
    /// replacing the list that FetchMultiplayer indexes.
    /// </summary>
    void processTheXml()
    {
        if (GameDatas.instance.onlineContest)
        {
            GameDatas.instance.xmls = GameDatas.instance.OnlineXML;
        }
        else
        {
            GameDatas.instance.xmls = GameDatas.instance.OfflineXML;
        }
    }
    /// <summary>
    /// Takes the level from singlePlayerLevelToReplay and the event name from the style diary label
    /// set in showShareOption, selects the offline XML and loads "MoreDesigns" additively, so the
    /// profile stays loaded beneath it.
    /// </summary>
    public void MoreDesigns()
    {
        GameDatas.instance.contestId = singlePlayerLevelToReplay;
        GameDatas.instance.eventName = styleDiaryName.text;
        //Firebase custom event- started the level
        GAHelper.LogFireBaseEvent("select_sop", "level", (GameDatas.instance.contestId + 1));
        GAHelper.LogFireBaseEvent("select_sop", "source", "profile", true);
        GameDatas.instance.onlineContest = false;
        processTheXml();
        SceneManager.LoadScene("MoreDesigns", LoadSceneMode.Additive);
    }
}
