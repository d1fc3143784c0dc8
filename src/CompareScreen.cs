/*
 * Shows the result screen that compares the player's outfit score with an opponent's. It dresses
 * two copies of the event's character: one from the player's saved choices for the current event,
 * the other from the first entry of the opponent's look tables. Awake works out the seconds left
 * from shared constants and runs PlayTimer once a second. Once that count is spent, Update drives
 * showAnimation every frame, which fills the player bar, then the opponent bar, then places and
 * turns on the win effects. A second per-second countdown, idleTime, starts through CheckForTimer
 * and ends the screen by calling ShowEndScreen, which records the result and loads the score
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

/// <summary>
/// Scene component with a single live copy published through instance. The player side and the
/// opponent side each have their own full set of layered renderers.
/// </summary>
public class CompareScreen : MonoBehaviour
{
    /// <summary>
    /// Player-side layers. Each clothing category has one renderer, or two or four alternates when
    /// the item's layer category picks a variant (pant/skirt, shoes/long shoes, dress/hijab dress,
    /// accessory face/body/plain/hijab). The inner_*, default_shoe and default_hair renderers are
    /// base layers that get switched off once a real item covers them.
    /// </summary>
    public SpriteRenderer propSprite;
    public SpriteRenderer inGameBG;
    public SpriteRenderer BotinGameBG;
    public SpriteRenderer dressSprite;
    public SpriteRenderer dressHijabSprite, accessoryHijabSprite;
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

    /// <summary>
    /// Opponent-side layers, one for one with the player set above. They are filled by
    /// loadImageFromTable from the opponent's look table rather than from the event's saved paths.
    /// </summary>
    public SpriteRenderer BotpropSprite;
    public SpriteRenderer BotdressSprite;
    public SpriteRenderer BotdressHijabSprite, BotaccessoryHijabSprite;
    public SpriteRenderer BottopSprite;
    public SpriteRenderer BotpantSprite;
    public SpriteRenderer BotpantSkirtSprite;
    public SpriteRenderer BotshoesSprite;
    public SpriteRenderer BotlongshoesSprite;
    public SpriteRenderer BotbagSprite;
    public SpriteRenderer BothairSprite;
    public SpriteRenderer BotaccessoryBodySprite;
    public SpriteRenderer BotaccessorySprite;
    public SpriteRenderer BotaccessoryFaceSprite;
    public SpriteRenderer BotbeachSprite;
    public SpriteRenderer BotjewellerySprite;
    public SpriteRenderer Botinner_top;
    public SpriteRenderer Botinner_bottom;
    public SpriteRenderer Botdefault_shoe;
    public SpriteRenderer Botdefault_hair;
    public SpriteRenderer Botmodel_face;
    public SpriteRenderer Botmodel_body;

    /// <summary>
    /// layerCategory holds the category string from the most recent item lookup and is overwritten
    /// for every outfit piece. type and element are overwritten by each call to Item.
    /// </summary>
    public string type, layerCategory;
    public string eventCategory, styleTip, EventName;
    /// <summary>
    /// Set while loading the player's outfit. IsHijabDressApplied comes from the dress and must be
    /// known before the accessory is loaded. IsHijabApplied comes from the accessory. Together they
    /// hide hair and jewellery and, for a hijab dress, clear every accessory sprite.
    /// </summary>
    public bool IsHijabApplied, IsHijabDressApplied;
    public int element;
    public Slider playerProgressBar;
    public Slider botProgressBar;
    public Image playerImage;
    public Image botImage;
    public Text playerScore;
    public Text botScore;
    public Text playerName;
    public Text botName;
    bool isButtonExpanded = true;
    public GameObject buytButtonExpanded;
    public GameObject compareExitPopup;
    public GameObject playerLook;
    public GameObject botLook;

    /// <summary>
    /// Assigned in Start, not Awake, so other scripts only see this screen after its Start has run.
    /// </summary>
    public static CompareScreen instance;
    /// <summary>
    /// Selects which countdown time spent out of focus is charged to: idleTime when true,
    /// timeRemaining when false.
    /// </summary>
    public bool NextButtonEnabled = false;
    /// <summary>
    /// Latches once both bars have reached their targets, so showAnimation stops lerping and the
    /// win effects are triggered only once.
    /// </summary>
    public bool scoreDisplayed = false;
    /// <summary>
    /// Each glitter effect is switched on only the first time its bar reaches its target.
    /// </summary>
    public bool opponentGlitterShown = false;
    public bool playerGlitterShown = false;

    public GameObject effectParent;
    public GameObject playerBarAnim, opponentBarAnim;
    public GameObject winPatch;
    public GameObject timerAlert;
    public GameObject buyLook;

    /// <summary>
    /// Seconds of the opening countdown. PlayTimer reveals the results when it drops below zero.
    /// </summary>
    public int timeRemaining;
    /// <summary>
    /// Seconds left before SwitchScreen leaves for the score scene. It only counts down after
    /// CheckForTimer has been called.
    /// </summary>
    public int idleTime;

    void Awake()
    {
        // The position parameter is the event count plus one. EventCount is stored as a string, so
        // int.Parse throws if it does not hold a whole number.
        GAHelper.LogFireBaseEvent("compare_screen", "event_name", InGameScript.instance.EventName, false);
        GAHelper.LogFireBaseEvent("compare_screen", "position", int.Parse(GameDatas.instance.EventCount) + 1, true);

        idleTime = RALVENIXGameConstants.IdleFocusTime;
        // Time left is the base timer plus any bought seconds minus time already spent. For
        // example, 60 + 30 − 75 leaves 15 seconds; a result of 0 or less skips the countdown
        // entirely.
        timeRemaining = RALVENIXGameConstants.multiplayerTimer + RALVENIXGameConstants.purchasedTime - GameDatas.instance.timeSpent;

        // Bought seconds are consumed here, so they count toward this one screen only.
        RALVENIXGameConstants.purchasedTime = 0;

        // While time remains, the opponent's look, both buy controls and the player's score stay
        // hidden, and only the timer alert shows. PlayTimer restores them when the count runs out.
        if (timeRemaining > 0)
        {
            timerAlert.SetActive(true);
            botLook.SetActive(false);
            buytButtonExpanded.SetActive(false);
            buyLook.SetActive(false);
            playerScore.gameObject.SetActive(false);
            // First tick after 0.1 s, then one tick per second. The method is named by string, so
            // renaming PlayTimer silently stops the countdown.
            InvokeRepeating("PlayTimer", 0.1f, 1);
        }
        else
        {
            playerScore.gameObject.SetActive(true);
        }
        // Places the glitter effects beside the bars from the score bands before any animation
        // plays.
        handleEffectPos();
    }

    public Text timer;
    /// <summary>
    /// Wall-clock moment the app lost focus. OnApplicationFocus uses it to charge the away time on
    /// return.
    /// </summary>
    public DateTime deviceTime;

    void Update()
    {
        // Starts the bar animation as soon as the count reaches 0. PlayTimer only hides the timer
        // alert and reveals the opponent once the count goes below 0, one tick later.
        if (timeRemaining <= 0)
        {
            showAnimation();
        }
    }

    public void CheckForTimer()
    {
        // Starts the idle countdown: first tick after one second, then every second. Each call
        // adds another repeating invoke, so calling it twice makes idleTime fall twice as fast.
        InvokeRepeating("SwitchScreen", 1, 1);
    }

    private void SwitchScreen()
    {
        // One second of idleTime per tick. At zero or below the screen moves on through
        // ShowEndScreen.
        idleTime--;
        if (idleTime <= 0)
        {
            ShowEndScreen();
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            // Record when focus was lost so the gap can be measured on return.
            deviceTime = System.DateTime.Now;
        }
        else
        {
            // The away time is deducted from only one counter: the idle countdown once the next
            // button is enabled, otherwise the opening countdown.
            if (NextButtonEnabled)
            {
                double passedSeconds = System.DateTime.Now.Subtract(deviceTime).TotalSeconds;
                // Seconds are rounded to the nearest whole number; 7.6 s away removes 8. The count
                // may go well below zero, and the next tick or frame then handles it as expired.
                idleTime -= Mathf.RoundToInt((float)passedSeconds);
            }
            else
            {
                double passedSeconds = System.DateTime.Now.Subtract(deviceTime).TotalSeconds;
                timeRemaining -= Mathf.RoundToInt((float)passedSeconds);
            }
        }
    }

    void PlayTimer()
    {
        // Decrement first, so a count of 1 shows 00:00 and the following tick (count −1) ends the
        // timer.
        timeRemaining--;
        // Stop ticking, hide the alert and reveal the player score, the opponent look and the buy
        // controls together.
        if (timeRemaining < 0)
        {
            CancelInvoke("PlayTimer");
            timerAlert.SetActive(false);
            playerScore.gameObject.SetActive(true);
            
            botLook.SetActive(true);
            buytButtonExpanded.SetActive(true);
            buyLook.SetActive(true);
        }
        else
        {
            // timeRemaining / 60 is integer division, so the minutes are already whole before
            // Mathf.Floor. For 125 seconds this gives "02", and 125 % 60 gives "05".
            string mins = Mathf.Floor(timeRemaining / 60).ToString("00");
            string secs = (timeRemaining % 60).ToString("00");

            // Produces, for example, "Time remaining: 02:05".
            timer.text = "Time remaining: " + string.Format("{0}:{1}", mins, secs);
        }
    }

    public void showAnimation()
    {
        // Runs every frame from Update until scoreDisplayed latches. The player bar fills first,
        // and the opponent bar only starts after the player bar has arrived.
        if (!scoreDisplayed)
        {
            // Lerp with t = 1.5·deltaTime eases the bar toward the score, rounded up to a whole
            // number, closing about 1.5 % of the gap per frame at 100 fps. Because it never lands
            // exactly, the arrival checks compare rounded-up values. With a score of 72.3 the
            // target is 73, and the bar counts as arrived once its value passes 72.
            playerProgressBar.value = Mathf.Lerp(playerProgressBar.value, Mathf.CeilToInt(GameDatas.instance.myCurrentScore), 1.5f * Time.deltaTime);

            // First frame the player bar counts as arrived: turn on its glitter once.
            if (!playerGlitterShown && Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore))
            {
                showGlitter(playerBarAnim);
                playerGlitterShown = true;
            }

            // The opponent bar moves only after the player bar is done. A score of 0 counts as
            // arrived at once, because CeilToInt(0) is not below 0.
            if (Mathf.CeilToInt(playerProgressBar.value) >= Mathf.CeilToInt(GameDatas.instance.myCurrentScore))
            {
                // Same eased fill and rounded-up arrival test as the player bar, using the
                // opponent's score.
                if (Mathf.CeilToInt(botProgressBar.value) < Mathf.CeilToInt(GameDatas.instance.botScore))
                {
                    botProgressBar.value = Mathf.Lerp(botProgressBar.value, Mathf.CeilToInt(GameDatas.instance.botScore), 1.5f * Time.deltaTime);
                }
                else
                {
                    // Both bars are done: turn on the opponent glitter once, reveal the opponent
                    // score, move the win effect to the winner's side and latch the animation.
                    if (!opponentGlitterShown)
                    {
                        showGlitter(opponentBarAnim);
                        opponentGlitterShown = true;
                    }
                    botScore.gameObject.SetActive(true);
                    // setEffectPosition also activates winPatch, which must be active before its
                    // EffectsScript starts the confetti.
                    setEffectPosition();
                    scoreDisplayed = true;
                    // The win patch's animation event in the scene: confetti, the next button and the idle timer.
                    winPatch.GetComponent<EffectsScript>().turnOnConfettiAnim();
                }
            }
        }
    }

    /// <summary>
    /// Moves each bar's glitter effect into one of three bands by score. Above 80 up to 100 is the
    /// top band; 41 through 80 is the middle band; anything else is the low band. That includes
    /// scores between 40 and 41 (40.5 goes low) and anything above 100.
    /// </summary>
    public void handleEffectPos()
    {
        // Player band positions are −0.83, −0.33 and 0.17 on x, always at y −3.3.
        if ((GameDatas.instance.myCurrentScore > 80f) && (GameDatas.instance.myCurrentScore <= 100f))
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.17f, -3.3f);
        }
        else if ((GameDatas.instance.myCurrentScore >= 41f) && (GameDatas.instance.myCurrentScore <= 80))
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.33f, -3.3f);
        }
        else
        {
            playerBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(-0.83f, -3.3f);
        }

        // The opponent uses the same bands with x at 1.5, 2 and 2.5.
        if ((GameDatas.instance.botScore > 80f) && (GameDatas.instance.botScore <= 100f))
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2.5f, -3.3f);
        }
        else if ((GameDatas.instance.botScore >= 41f) && (GameDatas.instance.botScore <= 80))
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(2f, -3.3f);
        }
        else
        {
            opponentBarAnim.GetComponent<RectTransform>().anchoredPosition = new Vector2(1.5f, -3.3f);
        }
    }

    public void setEffectPosition()
    {
        // The win effect goes to the opponent's side only when the opponent scored strictly
        // higher. A tie places it on the player's side, which matches ShowEndScreen counting a tie
        // as a player win.
        if (GameDatas.instance.botScore > GameDatas.instance.myCurrentScore)
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(430f, -190.7f);
        }
        else
        {
            effectParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(41.2f, -190.7f);
        }
        // Activating the patch here is what lets showAnimation reach its EffectsScript next.
        winPatch.SetActive(true);
    }

    public void showGlitter(GameObject effectAnim)
    {
        effectAnim.SetActive(true);
    }

    void Start()
    {
        // Assigned here, so any use of instance during this object's Awake still sees the previous
        // value.
        instance = this;
        // The opponent's score text stays hidden until showAnimation finishes the opponent bar.
        botScore.gameObject.SetActive(false);

        Transform outfitParent = model_face.gameObject.transform.parent;

        // The stored score is on a 0–100 scale and is shown out of 10 to one decimal place. For
        // example, 87.4 → 8.74 → "Score: 8.7/10".
        playerScore.text = "Score: " + System.Math.Round(GameDatas.instance.myCurrentScore / 10, 1).ToString() + "/10";
        playerName.text = "You";
        botName.text = SearchOpponent.GetUserName();
        botImage.sprite = SearchOpponent.GetUserImage();

        // When an avatar URL is set, the part after its last '/' is used as a file name inside
        // persistentDataPath. A URL ending in "/abc.png" loads "<persistentDataPath>/abc.png".
        if (RALVENIXGameConstants.googlePlayerAvatarUrl != string.Empty)
        {
            string fileName = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);
            playerImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + fileName);
        }

        // Both sides use the same character model number from the player's event, so only the
        // clothing layers differ. Model 3 loads "All_Character/ch3_face" and
        // "All_Character/ch3_body".
        model_face.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_face");
        Botmodel_face.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_face");
        model_body.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_body");
        Botmodel_body.sprite = ResourceLoader.Load("All_Character/ch" + InGameScript.instance.myEvent.Model_No + "_body");
        // Both sides share the background sprite held in the shared constants.
        inGameBG.sprite = RALVENIXGameConstants.bgSpt;
        BotinGameBG.sprite = RALVENIXGameConstants.bgSpt;
        // Outfits are loaded after the base model sprites are set, since outfit loading switches
        // base layers such as the inner clothes and default hair off.
        applyPlayersLook();
        // Tall screens get larger looks. For example, 2436 × 1125 gives 2436 / 1125 ≈ 2.17, which
        // is at least 2 and scales both looks to 5.9. The isPhoneX flag forces the same scaling.
        float width = (float)Screen.height / (float)Screen.width;
        if (width >= 2f || RALVENIXGameConstants.isPhoneX)
        {
            playerLook.transform.localScale = Vector2.one * 5.9f;
            botLook.transform.localScale = Vector2.one * 5.9f;
        }
    }

    /// <summary>
    /// Only opens the confirmation popup; onClickYes and onClickNo act on the answer.
    /// </summary>
    public void onBackClick()
    {
        compareExitPopup.SetActive(true);
    }

    /// <summary>
    /// Coin price of an item from the itemCoinage table, or 0 when the item has no entry.
    /// </summary>
    private int getUnLockValue(string itemID)
    {
        int coinValue = 0;
        if (GameDatas.instance.itemCoinage[itemID] != null)
            coinValue = GameDatas.instance.itemCoinage[itemID]["coins"].AsInt;

        return coinValue;
    }

    public void buyOpponentAssets()
    {
        // Replaces the purchase list with a one-element array holding the opponent's first look
        // table, so the purchase scene offers exactly the opponent's items.
        GameDatas.instance.purchasableItems = new List<Table>[1];
        GameDatas.instance.purchasableItems[0] = GameDatas.instance.BotLook[0];
        // Marks the purchase as coming from this screen before the purchase scene loads.
        RALVENIXGameConstants.BotLookAccessed = "se_end";
        // Loaded additively, so this screen and its timers keep running underneath.
        GameMethods.loadAdditive("AssetPurchase", string.Empty);
    }

    public void onClickYes()
    {
        GAHelper.LogFireBaseEvent("home_level", "select_level", 1, false);
        GAHelper.LogEvent("Select Level", "Tap");
        // Clears every main-menu deep-link flag first so that no earlier request reopens another
        // panel.
        bool status = false;
        MainMenuScript.doOpenWinner = status;
        MainMenuScript.doOpenVoting = status;
        MainMenuScript.doOpenStyleEvent = status;
        MainMenuScript.doOpenStyleDiary = status;
        RALVENIXGameConstants.clickedOnStyleEvent = status;
        RALVENIXGameConstants.clickedOnStyleDiary = status;
        RALVENIXGameConstants.clickedOnVoteOtherEvent = status;
        RALVENIXGameConstants.clickedOnWinners = status;
        MainMenuScript.fromIngame = true;
        GameDatas.instance.onlineContest = true;
        // Set to true after the reset above; this later assignment is the one that takes effect,
        // reopening the style event path together with fromIngame and onlineContest.
        RALVENIXGameConstants.clickedOnStyleEvent = true;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
    }

    /// <summary>
    /// Closes the exit popup and stays on the compare screen.
    /// </summary>
    public void onClickNo()
    {
        compareExitPopup.SetActive(false);
    }

    public void onCloseClick(GameObject currentPanel)
    {
        currentPanel.SetActive(false);
    }

    /// <summary>
    /// Builds both looks: the player's from the current event's saved paths, then the opponent's
    /// from every table in BotLook[0], in list order. A later entry of the same category overwrites
    /// an earlier one.
    /// </summary>
    public void applyPlayersLook()
    {
        loadPlayerOutfits();

        foreach (Table myTable in GameDatas.instance.BotLook[0])
        {
            loadImageFromTable(myTable);
        }
        // Opponent score uses the same 0–100 to out-of-10 rounding as the player's.
        botScore.text = "Score: " + System.Math.Round(GameDatas.instance.botScore / 10, 1).ToString() + "/10";
    }


    /// <summary>
    /// Puts one opponent item on its layer. The file name is the last path segment split on "_":
    /// the first part, lowercased, is the item type and the second part is the item number. For
    /// "dress_12", the type is "dress" and the number is 12. A name without "_" throws when index 1
    /// is read, and a non-numeric second part throws in int.Parse.
    /// </summary>
    void loadImageFromTable(Table t)
    {
        switch (t.getCategory())
        {
            case MyGame.Category.Accessory:

                // A table entry with no image path leaves the layer untouched.
                string filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);
                    // Layer category comes from InGameScript's lookup, not this class's Item. It
                    // decides which of the three accessory renderers is shown.
                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());

                    // Exactly one of the head, body and plain accessory renderers is enabled.
                    // There is no hijab variant on the opponent side.
                    if (layerCategory == "headaccessory")
                    {
                        BotaccessoryFaceSprite.enabled = true;
                        BotaccessorySprite.enabled = false;
                        BotaccessoryBodySprite.enabled = false;
                        
                        // Item numbers up to the category's count load through
                        // ResourceLoader.Load. Higher numbers go through loadPersistantFile with
                        // the target renderer. Every category below follows this split with its
                        // own count.
                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessoryFaceSprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotaccessoryFaceSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotaccessoryFaceSprite);
                        }
                    }
                    else if (layerCategory == "bodyaccessory")
                    {
                        BotaccessoryFaceSprite.enabled = false;
                        BotaccessorySprite.enabled = false;
                        BotaccessoryBodySprite.enabled = true;

                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessoryBodySprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotaccessoryBodySprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotaccessoryBodySprite);
                        }
                    }
                    else
                    {
                        BotaccessoryFaceSprite.enabled = false;
                        BotaccessorySprite.enabled = true;
                        BotaccessoryBodySprite.enabled = false;

                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            BotaccessorySprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotaccessorySprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotaccessorySprite);
                        }
                    }
                    // Coordinates are keyed by file name. The same position and scale go to all
                    // three renderers, so whichever one is enabled is placed correctly. Without an
                    // entry the renderers keep their scene positions.
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotaccessoryFaceSprite.transform.localPosition = getCoord(fileName9);
                        BotaccessoryFaceSprite.transform.localScale = getScale(fileName9);

                        BotaccessorySprite.transform.localPosition = getCoord(fileName9);
                        BotaccessorySprite.transform.localScale = getScale(fileName9);

                        BotaccessoryBodySprite.transform.localPosition = getCoord(fileName9);
                        BotaccessoryBodySprite.transform.localScale = getScale(fileName9);
                    }
                }
                break;

            case MyGame.Category.Bag:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.bagCount)
                    {
                        BotbagSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BotbagSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotbagSprite);
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotbagSprite.transform.localPosition = getCoord(fileName9);
                        BotbagSprite.transform.localScale = getScale(fileName9);
                    }
                }
                break;

            case MyGame.Category.Beach:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.beachCount)
                    {
                        BotbeachSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BotbeachSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotbeachSprite);
                        // If the persistent file gives no sprite, the player's beach sprite is
                        // reused, and its sprite name becomes the key for the coordinate lookup
                        // below. The same fallback exists only for beach, dress, pant/skirt and
                        // top.
                        if (BotbeachSprite.sprite == null && beachSprite.sprite != null)
                        {
                            BotbeachSprite.sprite = beachSprite.sprite;
                            fileName9 = beachSprite.sprite.name;
                        }
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotbeachSprite.transform.localPosition = getCoord(fileName9);
                        BotbeachSprite.transform.localScale = getScale(fileName9);
                    }
                    // A beach outfit covers the body, so both inner layers are hidden whenever a
                    // sprite ended up on the layer.
                    if (BotbeachSprite.sprite != null)
                    {
                        Botinner_top.enabled = false;
                        Botinner_bottom.enabled = false;
                    }
                }
                break;

            case MyGame.Category.Dress:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        BotdressSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BotdressSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotdressSprite);
                        // Same fallback as for beach: borrow the player's dress sprite and look up
                        // coordinates by its name. The layer category below still comes from the
                        // original file name.
                        if (BotdressSprite.sprite == null && dressSprite.sprite != null)
                        {
                            BotdressSprite.sprite = dressSprite.sprite;
                            RALVENIXGameConstants.ShowLog("fileName::::::::::::::::::::" + fileName9);
                            fileName9 = dressSprite.sprite.name;
                            RALVENIXGameConstants.ShowLog("fileName::::::::::::::::::::" + fileName9);
                        }
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotdressSprite.transform.localPosition = getCoord(fileName9);
                        BotdressSprite.transform.localScale = getScale(fileName9);
                    }
                    // A dress hides both the inner top and the inner bottom.
                    if (BotdressSprite.sprite != null)
                    {
                        Botinner_top.enabled = false;
                        Botinner_bottom.enabled = false;
                    }
                }
                break;

            case MyGame.Category.Hair:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.hairCount)
                    {
                        BothairSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BothairSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BothairSprite);
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BothairSprite.transform.localPosition = getCoord(fileName9);
                        BothairSprite.transform.localScale = getScale(fileName9);
                    }

                    // The default hair is hidden whenever a hair item has a path, even if no
                    // sprite was loaded.
                    Botdefault_hair.enabled = false;
                }
                break;

            case MyGame.Category.Jewellery:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.jewelleryCount)
                    {
                        BotjewellerySprite.sprite = ResourceLoader.Load(filePath9);

                    }
                    else
                    {
                        BotjewellerySprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotjewellerySprite);
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotjewellerySprite.transform.localPosition = getCoord(fileName9);
                        BotjewellerySprite.transform.localScale = getScale(fileName9);
                    }
                }
                break;

            case MyGame.Category.Pant:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);
                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    // On the opponent side only the category "bottom" uses the pant renderer;
                    // every other category goes to the skirt renderer. The player side tests for
                    // "skirt" instead.
                    if (layerCategory == "bottom")
                    {
                        BotpantSprite.enabled = true;
                        BotpantSkirtSprite.enabled = false;

                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.pantCount)
                        {
                            BotpantSprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotpantSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotpantSprite);
                            if (BotpantSprite.sprite == null && pantSprite.sprite != null)
                            {
                                BotpantSprite.sprite = pantSprite.sprite;
                                fileName9 = pantSprite.sprite.name;
                            }
                        }
                    }
                    else
                    {
                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.pantCount)
                        {
                            BotpantSkirtSprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotpantSkirtSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotpantSkirtSprite);
                            if (BotpantSkirtSprite.sprite == null && pantSkirtSprite.sprite != null)
                            {
                                BotpantSkirtSprite.sprite = pantSkirtSprite.sprite;
                                fileName9 = pantSkirtSprite.sprite.name;
                            }
                        }
                        BotpantSprite.enabled = false;
                        BotpantSkirtSprite.enabled = true;
                    }

                    // The pant and skirt renderers share one placement so that either variant
                    // lines up.
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotpantSprite.transform.localPosition = getCoord(fileName9);
                        BotpantSprite.transform.localScale = getScale(fileName9);

                        BotpantSkirtSprite.transform.localPosition = getCoord(fileName9);
                        BotpantSkirtSprite.transform.localScale = getScale(fileName9);
                    }
                    // The inner bottom is hidden only when the enabled variant actually holds a
                    // sprite.
                    if (BotpantSprite.sprite != null && BotpantSprite.enabled)
                    {
                        Botinner_bottom.enabled = false;
                    }
                    if (BotpantSkirtSprite.sprite != null && BotpantSkirtSprite.enabled)
                    {
                        Botinner_bottom.enabled = false;
                    }
                }
                break;

            case MyGame.Category.Shoes:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);
                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    // "longshoes" items use the long-shoe renderer; every other shoe uses the
                    // regular one.
                    if (layerCategory == "longshoes")
                    {
                        BotlongshoesSprite.enabled = true;
                        BotshoesSprite.enabled = false;

                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.shoesCount)
                        {
                            BotlongshoesSprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotlongshoesSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotlongshoesSprite);
                        }
                    }
                    else
                    {
                        BotlongshoesSprite.enabled = false;
                        BotshoesSprite.enabled = true;
                        if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.shoesCount)
                        {
                            BotshoesSprite.sprite = ResourceLoader.Load(filePath9);
                        }
                        else
                        {
                            BotshoesSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotshoesSprite);
                        }
                    }
                    // Coordinates are read from the original file name; shoes have no fallback
                    // sprite.
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotshoesSprite.transform.localPosition = getCoord(fileName9);
                        BotshoesSprite.transform.localScale = getScale(fileName9);

                        BotlongshoesSprite.transform.localPosition = getCoord(fileName9);
                        BotlongshoesSprite.transform.localScale = getScale(fileName9);
                    }
                    // The default shoe is hidden only if the enabled shoe renderer holds a sprite.
                    if (BotshoesSprite.sprite != null && BotshoesSprite.enabled)
                    {
                        Botdefault_shoe.enabled = false;
                    }
                    if (BotlongshoesSprite.sprite != null && BotlongshoesSprite.enabled)
                    {
                        Botdefault_shoe.enabled = false;
                    }
                }
                break;

            case MyGame.Category.Top:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.topCount)
                    {
                        BottopSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BottopSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BottopSprite);
                        if (BottopSprite.sprite == null && topSprite.sprite != null)
                        {
                            BottopSprite.sprite = topSprite.sprite;
                            fileName9 = topSprite.sprite.name;
                        }
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BottopSprite.transform.localPosition = getCoord(fileName9);
                        BottopSprite.transform.localScale = getScale(fileName9);
                    }
                    // A top hides only the inner top; the inner bottom is left to pant or dress.
                    if (BottopSprite.sprite != null)
                    {
                        Botinner_top.enabled = false;
                    }
                }
                break;

            case MyGame.Category.Prop:

                filePath9 = t.getImagePath();
                if (filePath9 != null)
                {
                    string fileName9 = filePath9.Substring(filePath9.LastIndexOf("/") + 1);
                    string[] seperateName9 = fileName9.Split(new string[] { "_" }, StringSplitOptions.None);

                    if (int.Parse(seperateName9[1]) <= RALVENIXGameConstants.propCount)
                    {
                        BotpropSprite.sprite = ResourceLoader.Load(filePath9);
                    }
                    else
                    {
                        BotpropSprite.sprite = ResourceLoader.loadPersistantFile(filePath9, BotpropSprite);
                    }

                    layerCategory = InGameScript.instance.Item(int.Parse(seperateName9[1]), seperateName9[0].ToLower());
                    if (GameDatas.instance.dressCords[fileName9] != null)
                    {
                        BotpropSprite.transform.localPosition = getCoord(fileName9);
                        BotpropSprite.transform.localScale = getScale(fileName9);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Returns the layer category text for item number n of type t from LayerXML, or "" when n is
    /// −1 or the entry is empty. For example, Item(12, "dress") reads
    /// "dress&gt;0&gt;item12&gt;0&gt;category&gt;0&gt;_text". It also overwrites the element and
    /// type fields as a side effect.
    /// </summary>
    public string Item(int n, string t = "")
    {
        element = n;
        type = t;
        if (element != -1)
        {
            // The key is built twice, once to test that the text is non-empty and once to return
            // it.
            if (GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text").Length >= 1)
            {
                return GameDatas.LayerXML.GetValue(type + ">0>item" + element.ToString() + ">0>category>0>_text");
            }
            else
            {
                return "";
            }
        }

        return "";
    }

    /// <summary>
    /// Local position from the item's x_pos and y_pos, with z fixed at 0. Callers first check that
    /// dressCords holds an entry for the file name.
    /// </summary>
    public Vector3 getCoord(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName]["y_pos"].AsFloat, 0);
    }

    /// <summary>
    /// A single "scale" value is used for both x and y, with z kept at 1, so items are never
    /// stretched.
    /// </summary>
    public Vector3 getScale(string fileName)
    {
        return new Vector3(GameDatas.instance.dressCords[fileName]["scale"].AsFloat, GameDatas.instance.dressCords[fileName]["scale"].AsFloat, 1);
    }

    /// <summary>
    /// Loads the player's outfit from the current event's saved paths in a fixed order. Dress comes
    /// before accessory because the accessory branches read IsHijabDressApplied. Accessory comes
    /// before jewellery and the final hair step because they read IsHijabApplied. For every
    /// category, item number 0 means nothing is applied. Names are split as in loadImageFromTable,
    /// with the same throws on malformed names.
    /// </summary>
    public void loadPlayerOutfits()
    {
        string path;
        // One loader instance is shared so that ClearSprite can be called after each category.
        ResourceLoader resLoader = new ResourceLoader();
        //Dress
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Dress);
        if (path != null) {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            // Number 0 skips the dress entirely, leaving both the dress renderers and the inner
            // layers as they were.
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());

                // A "hijab" dress goes on the separate hijab-dress renderer and sets the flag that
                // later reroutes accessories and hides hair and jewellery.
                if (layerCategory == "hijab") {
                    IsHijabDressApplied = true;

                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.dressCount)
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

                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.dressCount)
                    {
                        dressSprite.sprite = ResourceLoader.Load(path);

                    }
                    else
                    {
                        dressSprite.sprite = ResourceLoader.loadPersistantFile(path, dressSprite);
                    }

                }

                // Both dress renderers get the same placement. The inner top and bottom are hidden
                // only when the dress has a coordinate entry.
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    dressHijabSprite.transform.localPosition = getCoord(fileName3);
                    dressHijabSprite.transform.localScale = getScale(fileName3);

                    dressSprite.transform.localPosition = getCoord(fileName3);
                    dressSprite.transform.localScale = getScale(fileName3);

                    inner_top.enabled = false;
                    inner_bottom.enabled = false;
                }

                resLoader.ClearSprite();

            }
        }

        //Top
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Top);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.topCount)
                {
                    topSprite.sprite = ResourceLoader.Load(path);

                }
                else
                {
                    topSprite.sprite = ResourceLoader.loadPersistantFile(path, topSprite);
                }

                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    topSprite.transform.localPosition = getCoord(fileName3);
                    topSprite.transform.localScale = getScale(fileName3);
                }

                // Any non-zero top hides the inner top, whether or not a sprite was loaded.
                inner_top.enabled = false;
                resLoader.ClearSprite();
            }
        }

        //Pant
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Pant);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            // Unlike the dress, the category lookup here runs before the zero check, so a number
            // of 0 is still looked up.
            layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                // Only "skirt" uses the skirt renderer; every other category, including "", uses
                // the pant renderer.
                if (layerCategory == "skirt")
                {
                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.pantCount)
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
                    pantSprite.enabled = true;
                    pantSkirtSprite.enabled = false;
                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.pantCount)
                    {
                        pantSprite.sprite = ResourceLoader.Load(path);

                    }
                    else
                    {
                        pantSprite.sprite = ResourceLoader.loadPersistantFile(path, pantSprite);
                    }

                }

                resLoader.ClearSprite();
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    pantSprite.transform.localPosition = getCoord(fileName3);
                    pantSprite.transform.localScale = getScale(fileName3);

                    pantSkirtSprite.transform.localPosition = getCoord(fileName3);
                    pantSkirtSprite.transform.localScale = getScale(fileName3);
                }
                // Any non-zero bottom hides the inner bottom.
                inner_bottom.enabled = false;
            }
        }

        //Shoes
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Shoes);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
                // Same long-shoe versus regular-shoe split as the opponent side. Here the default
                // shoe is hidden for any non-zero shoe.
                if (layerCategory == "longshoes")
                {
                    longshoesSprite.enabled = true;
                    shoesSprite.enabled = false;

                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.shoesCount)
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
                    longshoesSprite.enabled = false;
                    shoesSprite.enabled = true;
                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.shoesCount)
                    {
                        shoesSprite.sprite = ResourceLoader.Load(path);
                    }
                    else
                    {
                        shoesSprite.sprite = ResourceLoader.loadPersistantFile(path, shoesSprite);
                    }
                }

                resLoader.ClearSprite();
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    shoesSprite.transform.localPosition = getCoord(fileName3);
                    shoesSprite.transform.localScale = getScale(fileName3);

                    longshoesSprite.transform.localPosition = getCoord(fileName3);
                    longshoesSprite.transform.localScale = getScale(fileName3);
                }
                // Hidden unconditionally here, unlike the opponent side, which checks for a loaded
                // sprite first.
                default_shoe.enabled = false;
            }
        }

        //Bag
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Bag);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            // Bag, hair, beach, jewellery and prop call ClearSprite even when the item number is
            // 0, because the call sits outside the zero check.
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.bagCount)
                {
                    bagSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    bagSprite.sprite = ResourceLoader.loadPersistantFile(path, bagSprite);
                }

                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    bagSprite.transform.localPosition = getCoord(fileName3);
                    bagSprite.transform.localScale = getScale(fileName3);
                }
            }
            resLoader.ClearSprite();
        }
        //Hair
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Hair);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.hairCount)
                {
                    hairSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    hairSprite.sprite = ResourceLoader.loadPersistantFile(path, hairSprite);
                }

                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    hairSprite.transform.localPosition = getCoord(fileName3);
                    hairSprite.transform.localScale = getScale(fileName3);
                }
                // Default hair is hidden here, but the final step after all categories decides
                // again from the hijab flags and whether a hair sprite exists.
                default_hair.enabled = false;
            }
            resLoader.ClearSprite();
        }
        //Accessory
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Accessory);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            print(seperateName3[0] + "JDJJDJDJJDJD::::" + seperateName3[1]);
            // Category lookup before the zero check, as for pant.
            layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (layerCategory == "headaccessory")
                {
                    // With a hijab dress, a head accessory loads into the hijab-accessory renderer
                    // but all four accessory renderers stay disabled. The final step clears the
                    // sprite as well.
                    if (IsHijabDressApplied) {
                        
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;

                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);

                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }

                    } else {

                        IsHijabApplied = false;

                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = true;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        

                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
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
                    // Same handling as the head accessory when a hijab dress is on: loaded but not
                    // shown.
                    if (IsHijabDressApplied) {
                        
                        accessoryHijabSprite.enabled = false;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;

                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);

                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }
                    } else {
                        
                        IsHijabApplied = false;

                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessoryBodySprite.enabled = true;
                        

                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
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
                    // A hijab accessory enables only the hijab renderer. This flag later hides
                    // hair and jewellery.
                    IsHijabApplied = true;
                    accessoryHijabSprite.enabled = true;
                    accessoryFaceSprite.enabled = false;
                    accessorySprite.enabled = false;
                    accessoryBodySprite.enabled = false;

                    if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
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
                    // Any other category with a hijab dress goes to the hijab renderer, enabled.
                    // The final step still clears its sprite, so nothing shows.
                    if (IsHijabDressApplied) {

                        IsHijabApplied = false;
                        accessoryHijabSprite.enabled = true;
                        accessoryFaceSprite.enabled = false;
                        accessorySprite.enabled = false;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.Load(path);

                        }
                        else
                        {
                            accessoryHijabSprite.sprite = ResourceLoader.loadPersistantFile(path, accessoryHijabSprite);
                        }

                    } else {
                        
                        IsHijabApplied = false;
                        accessoryFaceSprite.enabled = false;
                        accessoryHijabSprite.enabled = false;
                        accessorySprite.enabled = true;
                        accessoryBodySprite.enabled = false;
                        if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.accessoryCount)
                        {
                            accessorySprite.sprite = ResourceLoader.Load(path);
                        }
                        else
                        {
                            accessorySprite.sprite = ResourceLoader.loadPersistantFile(path, accessorySprite);
                        }
                    }
                }
                print("fileName Dress:::::::::::::::" + fileName3);
                // All four accessory renderers share one placement so that whichever is enabled is
                // positioned.
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    accessoryHijabSprite.transform.localPosition = getCoord(fileName3);
                    accessoryHijabSprite.transform.localScale = getScale(fileName3);

                    accessoryFaceSprite.transform.localPosition = getCoord(fileName3);
                    accessoryFaceSprite.transform.localScale = getScale(fileName3);

                    accessorySprite.transform.localPosition = getCoord(fileName3);
                    accessorySprite.transform.localScale = getScale(fileName3);

                    accessoryBodySprite.transform.localPosition = getCoord(fileName3);
                    accessoryBodySprite.transform.localScale = getScale(fileName3);
                }
                resLoader.ClearSprite();
            }
        }

        //Beach
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Beach);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            print(seperateName3[0] + "JDJJDJDJJDJD::::" + seperateName3[1]);
            // A non-zero beach item hides both inner layers, even if no sprite was loaded.
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.beachCount)
                {
                    beachSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    beachSprite.sprite = ResourceLoader.loadPersistantFile(path, beachSprite);
                }

                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());
                print("fileName Dress:::::::::::::::" + fileName3);
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    beachSprite.transform.localPosition = getCoord(fileName3);
                    beachSprite.transform.localScale = getScale(fileName3);
                }
                inner_top.enabled = false;
                inner_bottom.enabled = false;
            }
            resLoader.ClearSprite();
        }
        //Jewellery
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Jewellery);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                // Jewellery is loaded and placed in every case but stays hidden while a hijab or
                // hijab dress is on.
                if (IsHijabApplied || IsHijabDressApplied)
                {
                    jewellerySprite.enabled = false;
                }
                else
                {
                    jewellerySprite.enabled = true;
                }

                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.jewelleryCount)
                {
                    jewellerySprite.sprite = ResourceLoader.Load(path);

                }
                else
                {
                    jewellerySprite.sprite = ResourceLoader.loadPersistantFile(path, jewellerySprite);
                }

                layerCategory = Item(int.Parse(seperateName3[1]), seperateName3[0].ToLower());

                print("fileName Dress:::::::::::::::" + fileName3);
                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    // Same x_pos, y_pos and scale reading as getCoord and getScale, written out
                    // inline.
                    jewellerySprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName3]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName3]["y_pos"].AsFloat, 0);
                    jewellerySprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName3]["scale"].AsFloat, GameDatas.instance.dressCords[fileName3]["scale"].AsFloat, 1);
                }
            }
            resLoader.ClearSprite();
        }
        //Prop
        path = InGameScript.instance.myEvent.getPath(MyGame.Category.Prop);
        if (path != null)
        {
            string fileName3 = path.Substring(path.LastIndexOf("/") + 1);
            string[] seperateName3 = fileName3.Split(new string[] { "_" }, StringSplitOptions.None);
            if (!int.Parse(seperateName3[1]).Equals(0))
            {
                if (int.Parse(seperateName3[1]) <= RALVENIXGameConstants.propCount)
                {
                    propSprite.sprite = ResourceLoader.Load(path);
                }
                else
                {
                    propSprite.sprite = ResourceLoader.loadPersistantFile(path, propSprite);
                }

                if (GameDatas.instance.dressCords[fileName3] != null)
                {
                    propSprite.transform.localPosition = new Vector3(GameDatas.instance.dressCords[fileName3]["x_pos"].AsFloat, GameDatas.instance.dressCords[fileName3]["y_pos"].AsFloat, 0);
                    propSprite.transform.localScale = new Vector3(GameDatas.instance.dressCords[fileName3]["scale"].AsFloat, GameDatas.instance.dressCords[fileName3]["scale"].AsFloat, 1);
                }
            }
            resLoader.ClearSprite();
        }


        // Hair visibility is decided last, after every category. With a hijab, both hair layers
        // are hidden. Otherwise the styled hair shows, and the default hair appears only when no
        // hair sprite was set.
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
        // A hijab dress clears every accessory sprite, including the hijab accessory, so no
        // accessory is drawn over it.
        if (IsHijabDressApplied)
        {
            accessorySprite.sprite = null;
            accessoryBodySprite.sprite = null;
            accessoryFaceSprite.sprite = null;
            accessoryHijabSprite.sprite = null;
        }
    }

    /// <summary>
    /// Builds a sprite from an image file on disk, with a centre pivot, or returns null when the
    /// file does not exist.
    /// </summary>
    public Sprite LoadPNG(string filePath)
    {
        Texture2D tex = null;
        if (File.Exists(filePath))
        {
            var fileData = File.ReadAllBytes(filePath);
            // The 2×2 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            tex = new Texture2D(2, 2);
            tex.LoadImage(fileData);
        }
        // Unity's object truth test: false while tex is still null because the file was missing.
        if (tex)
        {
            return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Records the finished contest and leaves for the score scene. It can be reached from
    /// SwitchScreen when idleTime runs out.
    /// </summary>
    public void ShowEndScreen()
    {
        // The participation count goes up only for events whose isCracked is false.
        if (!InGameScript.instance.myEvent.isCracked)
        {
            RALVENIXGameConstants.EventsParticipated++;
        }

        // Score is handed over on the out-of-10 scale; 87.4 becomes 8.74, and the same value is
        // added to the running multiplayer total.
        InGameScript.instance.myEvent.levelComplete(GameDatas.instance.myCurrentScore / 10);
        RALVENIXGameConstants.totalMultiplayerScore += (GameDatas.instance.myCurrentScore / 10);
        // Both the player's and the opponent's events are reset after the score has been recorded,
        // so levelComplete still sees the played event.
        InGameScript.instance.myEvent.setBackToDefault();
        InGameScript.instance.botEvent.setBackToDefault();

        // A tie counts as a win, consistent with the win effect being placed on the player's side
        // in setEffectPosition.
        if (GameDatas.instance.myCurrentScore >= GameDatas.instance.botScore)
        {
            RALVENIXGameConstants.TotalMultiplayerWin++;
        }

        GameMethods.changeScene("ScoreScene", "MaineMenu", "Scene");
    }

    public void ToggleBuyButton()
    {
        
    }
}
