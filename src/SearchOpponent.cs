/*
 * Runs an opponent-search screen that flicks through bot avatar sprites and settles on one bot as
 * the opponent. SetPlayerDetails and SetEventDetails write static fields that Start reads, so they
 * must be called before this scene starts. Start schedules CallShuffle, which steps a wrapping
 * index and passes it to ShuffleUsers. On the capped call, ShuffleUsers stops the repetition,
 * enables the start button and saves the chosen sprite and name for GetUserImage and GetUserName.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class SearchOpponent : MonoBehaviour
{
    public Image userImage;
    public Image playerImage;
    public Image eventHeader;

    public Text userName;
    public Text playerName;

    public Text eventName;
    public Text eventDescription;
    public Text eventWinAmount;
    public Text eventTimer;

    public Text loadingHeaderText;

    public Button btnStart;

    /// <summary>
    /// Both pools must be non-empty, because they are indexed through Random.Range(0, Length) and
    /// the wrapped index.
    /// </summary>
    public Sprite[] botUserImagePool;
    public string[] botUserNamePool;

    public Image refreshImage;
    public Image loadHeaderImg;

    /// <summary>
    /// With a 0.5 s delay and a 0.1 s repeat, the seventh call lands about 1.1 s after Start and
    /// ends the shuffle.
    /// </summary>
    private const int shuffleCap = 7;
    private int shuffleCount = 0;

    private int startIndex;

    /// <summary>
    /// Static fields outlive this scene, so the chosen opponent stays readable from other scenes.
    /// </summary>
    private static Sprite finalUserImage;
    private static string finalUserName;

    private static Sprite mainPlayerSprite;
    private static string mainPlayerName;

    private static Sprite mainEventSprite;
    private static string mainEventName;
    private static string mainEventDesc;
    private static string mainEventTime;
    private static string mainWinAmt;
    public GameObject loadingPopup;
    void Start()
    {
        startIndex = Random.Range(0, botUserImagePool.Length);

        btnStart.interactable = false;
        refreshImage.gameObject.SetActive(true);

        // Example: with five sprites and a random start of 3, the calls show indexes 4, 0, 1, 2,
        // 3, 4, 0, and index 0 becomes the final image.
        InvokeRepeating("CallShuffle", 0.5f, 0.1f);

        if (mainPlayerSprite != null)
        {
            playerImage.sprite = mainPlayerSprite;
        }
        playerName.text = mainPlayerName;

        eventHeader.sprite = mainEventSprite;

        eventName.GetComponent<TextLocalize>().key = "mp_eventname_" + mainEventName;
        eventDescription.GetComponent<TextLocalize>().key = "mp_eventdescription_" + mainEventDesc;

        // Turning the object off and on again fires OnDisable and OnEnable on its components, so
        // the localizer gets a chance to apply the key just set.
        eventName.gameObject.SetActive(false);
        eventName.gameObject.SetActive(true);

        eventDescription.gameObject.SetActive(false);
        eventDescription.gameObject.SetActive(true);

        eventWinAmount.text = mainWinAmt;
        eventTimer.text = mainEventTime;
        if (eventHeader.sprite == null)
        {
            loadingHeaderText.gameObject.SetActive(true);
            loadHeaderImg.gameObject.SetActive(true);
        }
        else
        {
            loadingHeaderText.gameObject.SetActive(false);
            loadHeaderImg.gameObject.SetActive(false);
        }
    }

    void CallShuffle()
    {
        shuffleCount++;
        startIndex++;

        if (startIndex >= botUserImagePool.Length)
        {
            startIndex = 0;
        }
        ShuffleUsers(startIndex);
    }


    void ShuffleUsers(int index)
    {
        userImage.gameObject.SetActive(true);
        refreshImage.gameObject.SetActive(false);
        userImage.sprite = botUserImagePool[index];

        if (shuffleCount == shuffleCap)
        {
            CancelInvoke("CallShuffle");
            btnStart.interactable = true;

            refreshImage.gameObject.SetActive(false);

            // The name is drawn separately from the image, so name and sprite need not match by
            // index.
            userName.text = botUserNamePool[Random.Range(0, botUserNamePool.Length)];
            finalUserName = userName.text;
            finalUserImage = botUserImagePool[index];
        }
    }

    public void CallGameplayScene()
    {
        GAHelper.LogFireBaseEvent("start_level", "chapter_name", "style_events", false);
        // The event count is parsed as an integer, so "4" logs level 5; non-numeric text throws
        // before the scene change.
        GAHelper.LogFireBaseEvent("start_level", "level", int.Parse(GameDatas.instance.EventCount) + 1);
        GAHelper.LogFireBaseEvent("start_level", "opening_coin_balance", RALVENIXGameConstants.coinBalance);
        GAHelper.LogFireBaseEvent("start_level", "source", RALVENIXGameConstants.LEVELSTARTSOURCE);
        GAHelper.LogFireBaseEvent("start_level", "event_name", eventName.text.ToString(), true);

        string path = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName;
        bool isExists = System.IO.Directory.Exists(path);
        // The scene changes only when the network check passes, but the analytics events above are
        // logged either way.
        if (EventButtonUtility.NetworkAvailable(true))
        {   
            UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
            GameMethods.changeScene("Ingame", MyGame.MenuStates.OnlineContestMenu.ToString(), "Scene");

        }
    }


    public void CancelFindingOpponent()
    {
        CancelInvoke("CallShuffle");
        SceneManager.UnloadSceneAsync("OpponentSearch");
        if (PromotionsManager.isEndScreen)
        {
            BackButtonScript.instance.backButtonPressed();
        }
    }

    public static Sprite GetUserImage()
    {
        return finalUserImage;
    }

    public static string GetUserName()
    {
        return finalUserName;
    }

    /// <summary>
    /// A null sprite leaves the stored sprite in place, and the stored name is always "You".
    /// </summary>
    public static void SetPlayerDetails(Sprite pImg, string pName)
    {
        if (pImg != null)
        {
            mainPlayerSprite = pImg;
        }
        mainPlayerName = "You";
    }

    public static void SetEventDetails(string eName, string eDesc, string winAmt, string time, Sprite eSprite)
    {
        mainEventName = eName;
        mainEventDesc = eDesc;
        mainWinAmt = winAmt;
        mainEventTime = time;
        mainEventSprite = eSprite;
    }

    /// <summary>
    /// Polls every frame while the loading popup is visible and starts the same scene change as
    /// CallGameplayScene once the download flag is set.
    /// </summary>
    public void Update()
    {
        if (loadingPopup.activeSelf)
        {
            if (AssetDownloadHelper.assetsDownloaded)
            {   
                UserPrefs.setLevelWasStarted(GameDatas.instance.contestId);
                GameMethods.changeScene("Ingame", MyGame.MenuStates.OnlineContestMenu.ToString(), "Scene");
            }
        }
    }

    /// <summary>
    /// Disabling the object stops the shuffle and requests the scene unload even without a cancel
    /// press.
    /// </summary>
    private void OnDisable()
    {
        CancelFindingOpponent();
    }
}
