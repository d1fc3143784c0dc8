/*
 * Runs the intro screen. On the first visit in a session the slider fills in steps and then moves
 * to the main menu; on later visits only the tap-to-continue control is shown. The static
 * SessionCounter carries that state between scene loads and is set by LoadMainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class FillProgressBar : MonoBehaviour
{
    public Slider progressBar;

    public GameObject tapToContinue;
    public Button TAP_TO_CONTINUE;
    public static int SessionCounter = 0;

	void Start()
    {
        if (SessionCounter == 0)
        {
            // Each second adds 35 to the slider: from 0 the value goes to 35, 70 and then 105
            // before any slider clamping. The threshold of 99 is crossed on the third tick if the
            // slider's maximum allows it.
            InvokeRepeating("WaitToFill", 1, 1);
            progressBar.gameObject.SetActive(true);
            TAP_TO_CONTINUE.onClick.AddListener(() =>
            {
                IntroScript.onTapped();
            });
        }
        else
        {
            tapToContinue.SetActive(true);
            // Existing listeners are cleared only on return visits, before the tap handler is
            // attached.
            TAP_TO_CONTINUE.onClick.RemoveAllListeners();
            TAP_TO_CONTINUE.onClick.AddListener(() =>
            {
                IntroScript.onTapped();
            });
            progressBar.gameObject.SetActive(false);
        }
    }

    public void WaitToFill()
    {
        progressBar.value = progressBar.value + 35;

        if (Mathf.CeilToInt(progressBar.value) >= 99)
        {
            if (SceneManager.GetActiveScene().name == "Intro")
            {
                Invoke("LoadMainMenu", 1);
            }
        }
    }

    public void LoadMainMenu()
    {
        // Set before the analytics calls, so any later return to the intro skips the fill.
        SessionCounter = 1;
        if (EventButtonUtility.NetworkAvailable(false))
        {
            GAHelper.LogEvent("Internet On" , "Tap");
        }
        else 
        {
            GAHelper.LogEvent("Internet Off", "Tap");
        }
        GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay(), false);
        GAHelper.LogEvent("Start Game", "Tap");
        GAHelper.LogRichEvent("Start Game", new string[0]);
        if (RALVENIXGameConstants.ftue_intro != 1)
        {
            GAHelper.LogFireBaseEvent("ftue_intro_screen", "tap", "tap", false);
            RALVENIXGameConstants.ftue_intro = 1;
        }
        // Clears the main menu's open-on-arrival flags and the settings flag before switching
        // scenes.
        MainMenuScript.fromIngame = MainMenuScript.doOpenWinner = MainMenuScript.doOpenVoting = MainMenuScript.doOpenStyleEvent = MainMenuScript.doOpenStyleDiary = GameDatas.isSetting = false;
        GameMethods.changeScene("MainMenu", "Intro", "Scene");
        RALVENIXAdHelper.ToggleBanner(true);
        RALVENIXAdHelper.ToggleExitBanner(false);
    }
}
