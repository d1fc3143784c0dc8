/*
 * Keeps a persistent, single-instance reward clock. It fetches the current time from a world clock
 * URL and stores its difference from the device clock, then each second advances now by the device
 * clock plus that difference. A reward becomes available once the hours since the claim time saved
 * in PlayerPrefs reach RALVENIXGameConstants.RewardIntervalTime, or at once when none is saved. A
 * second, persisted flag marks a reward granted by video. RewardInterface and RewardButton read
 * these flags and GetRemainingTime, and ResetTimer records a new claim.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class RewardSystem : MonoBehaviour
{
    [Header("Time Settings")]
    public string worldClockUrl = "http://time.example/feeds/utcnow";
    public string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";
    public bool useWorldClockApi = true;
    public int maxRetries = 3;

    public NiobiumStudios.WorldClock worldClock;

    public string errorMessage;
    
    public bool isErrorConnect=false;

    public DateTime now;
    int connectrionRetries;

    public static OnInitialize onInitialize;
    public bool isInitialized=false;

    bool _rewardAvailable = false;

    /// <summary>
    /// Setting this to true also re-enables the video unlock option on the open Rewards screen, if
    /// there is one.
    /// </summary>
    public bool isRewardAvailable
    {
        get
        {
            return _rewardAvailable;
        }
        set
        {
            if (value)
            {
                if (RewardInterface.instance)
                    RewardInterface.instance.isRewardsUnlockablebyVideo = true;
            }
            _rewardAvailable = value;
        }
    }

    /// <summary>
    /// Stored through P31Prefs, so unlike isRewardAvailable it persists between runs.
    /// </summary>
    public bool isRewardAvailablebyVideo
    {
        get
        {
            return Prime31.P31Prefs.getBool("isRewardAvailablebyVideo");
        }
        set
        {
            Prime31.P31Prefs.setBool("isRewardAvailablebyVideo", value);

        }
    }

    /// <summary>
    /// Polls the request each frame until it is done. On error it retries by running itself again,
    /// up to maxRetries times, then falls back to the device clock with a zero offset and records
    /// the error. isInitialized becomes true on each path that finishes, so code waiting on it
    /// resumes.
    /// </summary>
    public IEnumerator InitializeDate()
    {

        if (useWorldClockApi)
        {
            WWW www = new WWW(worldClockUrl);
            while (!www.isDone)
            {
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                if (connectrionRetries < maxRetries)
                {
                    connectrionRetries++;
                    Debug.LogError("Error Loading World Clock. Retrying connection " + connectrionRetries);
                    yield return StartCoroutine(InitializeDate());
                }
                else
                {
                    isErrorConnect = true;
                    Debug.LogError("Error Loading World Clock:" + www.error);
                    errorMessage = www.error;
                    GlobalTimeOffset = TimeSpan.Zero;
                    isInitialized = true;
                    now = DateTime.Now;
                }
            }
            else
            {

           
            string clockStr = www.text;
            worldClock = JsonUtility.FromJson<NiobiumStudios.WorldClock>(clockStr);
                string dateTime = worldClock.currentDateTime;
                now = DateTime.Parse(dateTime);
                // The clock format carries no seconds, so the device clock's current seconds are
                // added before the offset is taken.
                now = now.AddSeconds(DateTime.Now.Second);
                // This is server time minus device time; UpdateNowTime adds it back to the device
                // clock.
                GlobalTimeOffset = now - DateTime.Now;
            isInitialized = true;

            }
        }
        else
        {
            GlobalTimeOffset = TimeSpan.Zero;
            now = DateTime.Now;
            isInitialized = true;
        }

     
    }

    /// <summary>
    /// The first call after start, or after focus is lost, starts a fresh clock fetch. Later calls
    /// derive now from the device clock and the stored offset, and either way availability is
    /// re-checked afterwards.
    /// </summary>
    public void UpdateNowTime()
    {
        if (!isActualTimeSet)
        {
            StartCoroutine(InitializeDate());
            isActualTimeSet = true;
        }
        else
        {
            now = DateTime.Now + GlobalTimeOffset;
        }

        CheckifRewardsAvailable();
    }

    private IEnumerator InitializeTimer()
    {
        yield return StartCoroutine(InitializeDate());

        if (isErrorConnect)
        {
            onInitialize.Invoke(true, errorMessage);
        }
        else
        {
            // Drops the seconds so that now starts on a whole minute.
            now = now.AddSeconds(-now.Second);
            CheckifRewardsAvailable();
            onInitialize.Invoke(false);
        }
    }

    void OnEnable()
    {
        onInitialize += OnInitialized;
    }

    void OnDisable()
    {
        onInitialize -= OnInitialized;
    }

    /// <summary>
    /// Uses the hours value computed by the CheckifRewardsAvailable call made just before the
    /// invoke; an error leaves the flag untouched.
    /// </summary>
    void OnInitialized(bool error, string errorMessage)
    {
        if (!error && hours >= RALVENIXGameConstants.RewardIntervalTime)
        {
            isRewardAvailable = true;
        }
        
    }

    /// <summary>
    /// Saves now in round-trip format as the claim time, which GetRemainingTime and
    /// CheckifRewardsAvailable later parse with the same format. The clock fetch is only started
    /// here, so the saved value is the now from before the fetch completes.
    /// </summary>
    public void ResetTimer()
    {
        StartCoroutine(InitializeDate());
        DateTime today = now;
        string value = today.ToString("O");
        PlayerPrefs.SetString(LAST_REWARD_TIME, value);
        isRewardAvailablebyVideo = false;
        ScoreHandlerScript.instance.handleRewardCollected();
    }

    /// <summary>
    /// Returns the interval minus the time since the last claim; a four-hour interval claimed 1.5
    /// hours ago leaves 2.5 hours. The result goes negative once overdue, and with no saved claim
    /// the full interval is returned.
    /// </summary>
    public TimeSpan GetRemainingTime()
    {
        TimeSpan rewardInterval = TimeSpan.FromHours(RALVENIXGameConstants.RewardIntervalTime);

        string savedTime = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

        if (!string.IsNullOrEmpty(savedTime))
        {
            lastRewardTime = DateTime.ParseExact(savedTime, FMT, CultureInfo.InvariantCulture);
            TimeSpan difference = now - lastRewardTime;

            return rewardInterval-difference;
        }

        return rewardInterval;
    }

    private const string LAST_REWARD_TIME = "LastRewardTime";
    private const string FMT = "O"; // ISO Format ex: 2018-02-13T06:41:05.1475717Z

    public static RewardSystem instance;
    public DateTime lastRewardTime;

    public TimeSpan GlobalTimeOffset;

    public bool isActualTimeSet = false;

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            isActualTimeSet = false;
        }
        else
        {
            UpdateNowTime();
        }
    }

    void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            isActualTimeSet = false;
        }
        else
        {
            UpdateNowTime();
        }
    }

    float hours;

    public void CheckifRewardsAvailable()
    {
        string savedTime = PlayerPrefs.GetString(LAST_REWARD_TIME, string.Empty);

        if (!string.IsNullOrEmpty(savedTime))
        {
            lastRewardTime = DateTime.ParseExact(savedTime, FMT, CultureInfo.InvariantCulture);
            TimeSpan difference = now - lastRewardTime;

            // Taking the absolute value means a saved time in the future also counts toward the
            // interval.
            hours = Math.Abs((float)difference.TotalHours);

            if (hours >= (RALVENIXGameConstants.RewardIntervalTime))
            {
                isRewardAvailable = true;   // ready for new reward!
            }
            else
            {
                isRewardAvailable = false;
            }
        }
        else
        {
            isRewardAvailable = true;   // first time
        }
    }


    /// <summary>
    /// The first instance survives scene loads and becomes instance, and any later copy destroys
    /// its own GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
            
        }
        else if (instance != this)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    void Start()
    {
        StartCoroutine(InitializeTimer());
        // Ticks every second after a one-second delay.
        InvokeRepeating("UpdateNowTime", 1f, 1f);
    }

    public delegate void OnInitialize(bool error = false, string errorMessage="");
}
