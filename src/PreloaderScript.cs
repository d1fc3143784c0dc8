/*
 * Drives the preloader scene. Awake registers the shared instance, picks a frame-rate cap from
 * device memory and sets up ByteBuffer. OnEnable hooks the Android notification callback. Start
 * records session, streak and unlock analytics before starting the looping title music. Other code
 * reports loading through UpdateProgress, which schedules the Intro scene once the bar reaches 100
 * while the preloader is still the active scene.
 */
using MyGame;
using Prime31;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreloaderScript : MonoBehaviour
{
	public bool isSignInCalled;

	public Slider progressBar;

	public static PreloaderScript instance;

	public void UpdateProgress(float percent)
	{
		// Each call adds to the bar rather than setting it, so callers pass each step's share; the
		// Slider clamps the result to its own min and max.
		this.progressBar.value += percent;
		// Rounding up means 99.1 already counts as full; calls made after the preloader scene has
		// been left load nothing.
		if (Mathf.CeilToInt(this.progressBar.value) >= 100 && SceneManager.GetActiveScene().name == GameScenes.Preloader.ToString())
		{
			base.Invoke("LoadIntro", 1f);
		}
	}

	private void Awake()
	{
		PreloaderScript.instance = this;
		// Devices with more memory than DownloadingContent.SYSTEM_MEMORY_SIZE get a 60 fps cap,
		// and the rest get 45.
		if (SystemInfo.systemMemorySize > DownloadingContent.SYSTEM_MEMORY_SIZE)
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 45;
		}
		// SetSize comes first so that Initialize runs with 85 as its size.
		ByteBuffer.SetSize(85);
		ByteBuffer.Initialize();
	}

	public void UpdateProgressBar(string response)
	{
		RALVENIXGameConstants.ShowLog("UpdateProgressBar:::::::::::::" + response);
	}

	private void OnEnable()
	{
		// Pending notifications are checked before the handler is attached to the received event.
		EtceteraAndroid.checkForNotifications();
		EtceteraAndroidManager.notificationReceivedEvent += OnNotificationReceived;
	}

	public void OnNotificationReceived(string extras)
	{
		// Only these three extras strings are logged, each against its matching notification line;
		// any other value is ignored.
		if (extras == "dataForGA1")
		{
			GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine1, 1L);
		}
		else
		{
			if (extras == "dataForGA2")
			{
				GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine2, 1L);
			}
			else
			{
				if (extras == "dataForGA3")
				{
					GAHelper.LogEvent("Local PNS - App Open", "PNS Line", LocalNotificationManager.PNSLine3, 1L);
				}
			}
		}
	}

	public void alertButtonClickedEvent(string buttonName)
	{
		// Quits whichever button was pressed, since the button name is never read.
		Application.Quit();
	}

	private void Start()
	{
		RALVENIXGameConstants.sessionCount++;
		// The grace-play event is logged only when that popup was shown before and the network
		// check passes.
		if (PlayerPrefs.GetInt("GRACEPLAY_SHOWN") == 1 && EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			GAHelper.LogFireBaseEvent("graceplay_popup", "internet_on", "1", false);
		}
		GAHelper.LogFireBaseEvent("app_open");
		GAHelper.LogFireBaseEvent("session_count", "Count", (float)RALVENIXGameConstants.sessionCount, false);
		GAHelper.UserProperty("session_count", RALVENIXGameConstants.sessionCount);
		if (RALVENIXGameConstants.IAP_VIEW_COUNT > 0)
		{
			GAHelper.UserProperty("IAP_viewed", 1);
		}
		if (PlayerPrefs.GetInt("IAP_clicked") == 1)
		{
			GAHelper.UserProperty("intent_iap", 1);
		}
		else
		{
			GAHelper.UserProperty("intent_iap", 0);
		}
		GAHelper.LogEvent("Sessions", "Count", RALVENIXGameConstants.sessionCount.ToString(), 1L);
		if (!PlayerPrefs.HasKey("lastSavedDateString"))
		{
			// The date is stored as the string form of DateTime.ToBinary for today at midnight,
			// and it is only written here on the first run.
			PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.ToBinary().ToString());
		}
		// A gap of exactly one day extends the streak and moves the saved date to today. More than
		// one day reports the streak as days_since_lastplay and resets it to 0. Any other value,
		// such as a same-day launch, leaves both unchanged.
		if (DateMaster.instance.ConsecutiveDays() == 1.0)
		{
			RALVENIXGameConstants.ConsecutiveDay++;
			GAHelper.UserProperty("consec_days_played", RALVENIXGameConstants.ConsecutiveDay);
			if (PlayerPrefs.GetString("lastSavedDateString") != DateTime.Now.Date.ToBinary().ToString())
			{
				PlayerPrefs.SetString("lastSavedDateString", DateTime.Now.Date.ToBinary().ToString());
			}
		}
		else
		{
			if (DateMaster.instance.ConsecutiveDays() > 1.0)
			{
				GAHelper.UserProperty("days_since_lastplay", RALVENIXGameConstants.ConsecutiveDay);
				RALVENIXGameConstants.ConsecutiveDay = 0;
			}
		}
		if (RALVENIXGameConstants.multiPlayer_Unlocked == 1)
		{
			GAHelper.UserProperty("unlock_style_event", 1);
		}
		else
		{
			GAHelper.UserProperty("unlock_style_event", 0);
		}
		bool votingUnlocked = RALVENIXGameConstants.votingUnlocked;
		if (votingUnlocked)
		{
			GAHelper.UserProperty("unlock_voting", 1);
		}
		else
		{
			GAHelper.UserProperty("unlock_voting", 0);
		}
		RALVENIXGameConstants.EventTriggered = true;
		GameDatas.instance.handleFlashUpdateScenario();
		// Title music is set to loop, then muted right away when sound is switched off.
		SoundManager.Instance.GetComponent<AudioSource>().loop = true;
		SoundManager.PlaySound(GameSounds.title);
		if (!RALVENIXGameConstants.isSoundOn)
		{
			SoundManager.ToggleSound(false);
		}
	}

	public void LoadIntro()
	{
		SceneManager.LoadSceneAsync("Intro");
	}
}
