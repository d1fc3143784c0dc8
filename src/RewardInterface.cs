/*
 * Runs the additively loaded Rewards screen. It shows a set of gift boxes, each holding a shuffled
 * coin amount, which can be opened once the shared RewardSystem reports a reward available;
 * otherwise it shows a countdown to the next one. Start waits for RewardSystem to finish
 * initialising, then ShowRewardScreen rebuilds the boxes and chooses between the box panel and the
 * timer panel. Opening a box goes through RewardBoxOpened, which shows the won panel, credits
 * coins through UpdateCoinsWonPanel and restarts the RewardSystem timer, and GiveDoubleCoins
 * credits the same amount a second time. Coin totals live in static fields of
 * RALVENIXGameConstants.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class RewardInterface : MonoBehaviour
{
    public Sprite[] BoxOpen = new Sprite[0];
    /// <summary>
    /// Set in Awake so RewardBox buttons and RewardSystem can reach the live screen; RewardSystem
    /// checks it for null before use.
    /// </summary>
    public static RewardInterface instance;



    public Text Title;
    public GameObject TimeRemainingPanel;
    public Text TimerText;

    public Button CollectNowButton;
    public Button DoubleItButton;

    public GameObject BoxesPanel;
    public GameObject deactiveBoxPanel;

    public ParticleSystem CoinAnimation;
    public ParticleSystem ConfettiAnimation;

    public GameObject RewardScreenPanel;
    public GameObject CoinsWonPanel;

    public Image BoxWon;
    public Text CoinsWon;
    public Text CoinsWonCaptionText;
    public Text TotalCoinsDisplay;
    public int TotalRewardCoinsEarned;

    /// <summary>
    /// Replaced in Start by RALVENIXGameConstants.Rewards. That array is shuffled in place, so the
    /// shared array is reordered too.
    /// </summary>
    public int[] RewardCoins = new int[5] { 100, 150, 200, 250, 300 };

    private int CoinIncrementStep
    {
        get
        {
            return UnityEngine.Random.Range(Mathf.Min(RewardCoins) / 100, Mathf.Max(RewardCoins) / 10000);
        }
    }

    public RewardBox[] Rboxes;
    public RewardBox[] Rboxes2;


    public List<GameObject> boxParents = new List<GameObject>();
    public List<Vector2> boxPositions = new List<Vector2>();


    int _coinsWon, _totalcoinsearned;


    bool _isrewardavailable_byinterval
    {
        get
        { return RewardSystem.instance.isRewardAvailable; }
    }
    bool _isrewardavailable_byvideo
    {
        get
        { return RewardSystem.instance.isRewardAvailablebyVideo; }
    }

    /// <summary>
    /// True when either the interval timer or the video flag in RewardSystem has made a reward
    /// available.
    /// </summary>
    public bool IsRewardAvailable
    {
        get
        { return _isrewardavailable_byvideo || _isrewardavailable_byinterval; }
    }

    /// <summary>
    /// This is a persisted flag. The first read of a missing key stores true, so the collect-now
    /// video option starts enabled, and RewardSystem sets it back to true whenever a reward becomes
    /// available by interval.
    /// </summary>
    public bool isRewardsUnlockablebyVideo
    {
        get
        {
            if (!PlayerPrefs.HasKey("isRewardsUnlockablebyVideo"))
            {
                P31Prefs.setBool("isRewardsUnlockablebyVideo", true);
            }
            return P31Prefs.getBool("isRewardsUnlockablebyVideo");
        
        }
        set
        {
            P31Prefs.setBool("isRewardsUnlockablebyVideo", value);
        }
    }
     
    void Awake()
    {
        instance = this;

        Rboxes2 = deactiveBoxPanel.GetComponentsInChildren<RewardBox>();

     }

    void Start()
    {

        RALVENIXGameConstants.RewardsOpen = true;

        RewardCoins = RALVENIXGameConstants.Rewards;
        RALVENIXGameConstants.ShowLog("RewardCoinsLLLL" + RewardCoins);

        // ShowRewardScreen reads availability and remaining time from RewardSystem, so it waits
        // until the world clock fetch has finished.
        if (!RewardSystem.instance.isInitialized)
        {
            StartCoroutine(CheckIfRewardSystemInitialised());
        }
        else
        {
            ShowRewardScreen();
        }

    }
    IEnumerator CheckIfRewardSystemInitialised()
    {
        yield return new WaitUntil(()=>RewardSystem.instance.isInitialized==true);
              
        
       ShowRewardScreen();
      
    }

    void InitialiseRewardBoxes()//To initialize reward boxes as required 
    {
       

        ShuffleBoxes();
        ShuffleRewards();

        // Box i gets the i-th shuffled amount and index i, which RewardBoxOpened uses to find the
        // box's sprite. Boxes beyond the length of RewardCoins keep whatever coins they already
        // had.
        for (int i = 0; i < Rboxes.Length; i++)
        {
            if (i < RewardCoins.Length)
            {
                Rboxes[i].coins = RewardCoins[i];
                Rboxes[i].index = i;

            }
        }
    }
    void Update()
    {
        // Counts down only while the timer panel is visible. Once the remaining time reaches zero,
        // ShowRewardScreen re-checks availability, and if a reward is now available it hides this
        // panel, which ends the countdown.
        if (TimeRemainingPanel.activeInHierarchy)
        {
            TimeSpan currentTime = RewardSystem.instance.GetRemainingTime();

            if (currentTime <= TimeSpan.Zero)
            {
                ShowRewardScreen();
            }

            TimerText.text = string.Format("{0:D2}:{1:D2}:{2:D2}", currentTime.Hours,
                currentTime.Minutes, currentTime.Seconds);
        }
    }

    /// <summary>
    /// Shuffles in place with Fisher–Yates. The integer overload of Random.Range excludes its upper
    /// bound, so slot i swaps with a random slot from i to the end, itself included, and with five
    /// amounts every one of the 120 orders can occur.
    /// </summary>
    void ShuffleRewards()
    {
        for (int i = 0; i < RewardCoins.Length; i++)
        {
            int temp = RewardCoins[i];
            int randomIndex = UnityEngine.Random.Range(i, RewardCoins.Length);
            RewardCoins[i] = RewardCoins[randomIndex];
            RewardCoins[randomIndex] = temp;
        }
    }
    /// <summary>
    /// Moves each box parent to a shuffled position, so boxPositions needs at least as many entries
    /// as boxParents. The boxes are then disabled until ShowRewardScreen enables them according to
    /// availability.
    /// </summary>
    void ShuffleBoxes()
    {
        ListShuffle.Shuffle(boxPositions);

        for (int i = 0; i < boxParents.Count; i++)
        {
            boxParents[i].transform.GetComponent<RectTransform>().anchoredPosition = boxPositions[i];
        }

        RewardBoxesEnable(false);
    }

    /// <summary>
    /// Exactly one of the two panels is shown, and the box buttons accept clicks only when enable
    /// is true.
    /// </summary>
    void RewardBoxesEnable(bool enable)
    {
        RALVENIXGameConstants.ShowLog("<Reward box>   enable::::::::" + enable);
        if (enable)
        {
            deactiveBoxPanel.SetActive(false);
            BoxesPanel.SetActive(true);
        }
        else
        {
            BoxesPanel.SetActive(false);
            deactiveBoxPanel.SetActive(true);
        }

        for (int i = 0; i < Rboxes.Length; i++)
        {
            Rboxes[i].BoxButton.interactable = enable;
        }
    }

    public void CloseCoinsWonPanel()
    {
        ShowRewardScreen();
    }
    /// <summary>
    /// Resets the screen to its box-choosing state. It hides the won panel, reshuffles boxes and
    /// amounts, then shows either the openable boxes or the countdown. The collect-now button
    /// appears only when no reward is available and the video option is still unlocked, and the
    /// byvideo argument only appears in the log.
    /// </summary>
    public void ShowRewardScreen(bool byvideo=false)
    {
       

        ConfettiAnimation.gameObject.SetActive(false);
         RALVENIXGameConstants.ShowLog("<Reward box> ShowRewardScreen::::::" + byvideo + "   _isrewardavailable_byvideo:" + _isrewardavailable_byvideo + "   _isrewardavailable_byinterval:" + _isrewardavailable_byinterval + "   RALVENIXGameConstants.RewardIntervalTime :  " + RALVENIXGameConstants.RewardIntervalTime);
        // A reward granted by video is kept as it is; otherwise the interval check refreshes
        // isRewardAvailable before it is read below.
        if(!_isrewardavailable_byvideo)
        {
             RewardSystem.instance.CheckifRewardsAvailable();
        }
        // The panel is switched off here and back on at the end, after all its children have been
        // set.
        RewardScreenPanel.SetActive(false);
        CoinsWonPanel.SetActive(false);
        DoubleItButton.gameObject.SetActive(true);
        InitialiseRewardBoxes();

        TimeRemainingPanel.SetActive(!IsRewardAvailable);
        CollectNowButton.gameObject.SetActive(!IsRewardAvailable&&isRewardsUnlockablebyVideo);

        RewardBoxesEnable(IsRewardAvailable);

        Title.gameObject.SetActive(IsRewardAvailable);

        RewardScreenPanel.SetActive(true);
    }

    /// <summary>
    /// Called by a RewardBox with its coins and index. TotalRewardCoinsEarned is zeroed so the won
    /// panel counts only this box and any doubling, and _coinsWon is kept for GiveDoubleCoins.
    /// ResetTimer then stores the claim time and clears the video flag.
    /// </summary>
    public void RewardBoxOpened(int coins,int boxNo)
    {
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", int.Parse(GameDatas.instance.EventCount) + 1, false);
        }
        else
        {
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("gift_box_coins_collected", "level", (GameDatas.instance.contestId) + 1, false);
        }

        GAHelper.LogFireBaseEvent("gift_box_coins_collected", "coins", coins, true);
        TotalRewardCoinsEarned = 0;
        // The won panel first shows the box's closed sprite, and ChangeSprite swaps in the open
        // one half a second later.
        BoxWon.sprite = Rboxes[boxNo].BoxButton.image.sprite;
        Invoke("ChangeSprite", 0.5f); 
        RewardScreenPanel.SetActive(false);
        _coinsWon = coins;
        DoubleItButton.gameObject.SetActive(true);
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box", coins, false);
        UpdateCoinsWonPanel(coins);
        RewardSystem.instance.ResetTimer();
    }

    /// <summary>
    /// Maps the closed gift sprite by name to its open sprite in BoxOpen, which must hold five
    /// entries in the colour order below. Any other name keeps the current sprite, and
    /// SetNativeSize then resizes the image to fit whichever sprite is set.
    /// </summary>
    public void ChangeSprite()
    {
       
        string spriteName = BoxWon.sprite.name;
        RALVENIXGameConstants.ShowLog("BoxWon.sprite:::::" + BoxWon.sprite.name);
        switch (spriteName)
        {
            case "Gift_BlueShine":
                BoxWon.sprite = BoxOpen[0];
                break;
            case "Gift_RedShine":
                BoxWon.sprite = BoxOpen[1];
                break;
            case "Gift_YellowShine":
                BoxWon.sprite = BoxOpen[2];
                break;
            case "Gift_PinkShine":
                BoxWon.sprite = BoxOpen[3];
                break;
            case "Gift_GreenShine":
                BoxWon.sprite = BoxOpen[4];
                break;
        }
        ConfettiAnimation.gameObject.SetActive(true);
        ConfettiAnimation.Play();
        BoxWon.SetNativeSize();
    }

    /// <summary>
    /// Credits Woncoins to every running total. The count-up coroutine starts before coinBalance is
    /// raised, so it reads the old balance as its starting value. For example, a 200-coin box sets
    /// CoinsWon to 200, and doubling adds another 200, showing 400 with the balance raised by 400
    /// in all.
    /// </summary>
    public void UpdateCoinsWonPanel(int Woncoins)
    {
        // Stopping by name first means only one count-up runs at a time.
        StopCoroutine("TotalCoinUpdateAnimation");
        StartCoroutine("TotalCoinUpdateAnimation",Woncoins);

        CoinsWonPanel.SetActive(true);

        TotalCoinsDisplay.text = RALVENIXGameConstants.coinBalance.ToString();

        RALVENIXGameConstants.rewardSystemCoinsEarned += Woncoins;

        TotalRewardCoinsEarned += Woncoins;

        RALVENIXGameConstants.ShowLog("TotalRewardCoinsEarned:::::::::::" + TotalRewardCoinsEarned);
       
        CoinsWon.text = TotalRewardCoinsEarned.ToString();
        RALVENIXGameConstants.coinBalance += Woncoins;
        if (ScoreHandlerScript.instance != null)
        {
            ScoreHandlerScript.instance.totalCoin.text = RALVENIXGameConstants.coinBalance.ToString();
        }
        RALVENIXGameConstants.CoinsEarned += Woncoins;

        _totalcoinsearned += Woncoins;
    }

    /// <summary>
    /// Steps the displayed balance one frame at a time from the old value toward the old balance
    /// plus coins. It jumps straight to the target whenever the coin particle system is not
    /// emitting, and finishes by showing the target value.
    /// </summary>
    IEnumerator TotalCoinUpdateAnimation(int coins)
    {
        int prevCoinBalance = RALVENIXGameConstants.coinBalance;
        int coinsWon = coins;
        int targetcoinbalance = prevCoinBalance + coins;
        RALVENIXGameConstants.ShowLog("targetcoinbalance::::::::::::::::::::::" + targetcoinbalance + "     coins::::" + coins + "    RALVENIXGameConstants.coinBalance:" + RALVENIXGameConstants.coinBalance);

        while (coins>0)
        {
            coins = coins - CoinIncrementStep;
            prevCoinBalance = prevCoinBalance + CoinIncrementStep;
            TotalCoinsDisplay.text = prevCoinBalance.ToString();
            if (!CoinAnimation.isEmitting)
            {
                TotalCoinsDisplay.text = targetcoinbalance.ToString();
                CoinAnimation.Stop();
                yield return null;
            }
            yield return null;
        }

        TotalCoinsDisplay.text = targetcoinbalance.ToString();
        CoinAnimation.Stop();
    }
    public void WatchVideoToResetRewardTimer()
    {
        
        if (GameDatas.instance.onlineContest)
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_events", false);
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "Level", int.Parse(GameDatas.instance.EventCount) + 1, true);
        }
        else
        {
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "chapter_name", "style_diary", false);
            GAHelper.LogFireBaseEvent("reset_gift_by_video", "Level", (GameDatas.instance.contestId) + 1, true);
        }
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.CollectNow_ID);
    }

    void OnApplicationFocus(bool focus)
    {
  
    }
     public void WatchVideoToDoubleCoins()
    {
        RALVENIXAdHelper.ShowRewardedVideo(RALVENIXGameConstants.REWARDBOX_ID);
    }

    /// <summary>
    /// Credits the last box's coins a second time and retitles the panel as a total. The Double
    /// button is hidden so it cannot be used twice, and after five seconds the screen returns to
    /// the box view.
    /// </summary>
    public void GiveDoubleCoins()
    {
        RALVENIXGameConstants.ShowLog("_coinsWon::::" + _coinsWon);
        int coinswon = _coinsWon;
        GAHelper.LogFireBaseEvent("double_coins", "get_coins", _coinsWon, true);
        CoinsWonCaptionText.text = "TOTAL WON";
        GAHelper.LogFireBaseEvent("total_coins_earned", "gift_box_double", coinswon, false);
        UpdateCoinsWonPanel(coinswon);

        DoubleItButton.gameObject.SetActive(false);
        // Deactivating and then reactivating restarts the confetti even if it is still playing.
        ConfettiAnimation.gameObject.SetActive(false);
        ConfettiAnimation.gameObject.SetActive(true);
        ConfettiAnimation.Play();

        Invoke("CloseCoinsWonPanel", 5f);

    }

    /// <summary>
    /// Clears the open flag set in Start and unloads the additively loaded Rewards scene.
    /// </summary>
    public void CloseRewardInterface()
    {
        RALVENIXGameConstants.RewardsOpen = false;
        SceneManager.UnloadSceneAsync("Rewards");
    }

    /// <summary>
    /// Going back from the won panel returns to the box view; otherwise the Rewards scene is
    /// closed.
    /// </summary>
    public void Goback()
    {
        if (CoinsWonPanel.activeInHierarchy)
        {
            CloseCoinsWonPanel();
        }
        else
        {
            CloseRewardInterface();
        }
    }
    public void openStore()
    {
        GameMethods.loadAdditive("Store",string.Empty);
    }
}
