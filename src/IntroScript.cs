/*
 * Runs the intro screen: Awake loads a consent dialog, and Start hides the exit panel and version
 * text, initializes the game database and resumes the asset download queue. Each frame, Update
 * lets Escape open or close the exit panel, except while loading, and keeps bExitPopupShown and
 * the exit banner in step with it. onTapped logs analytics, clears the main-menu open flags and
 * switches to the MainMenu scene.
 */
using UnityEngine;

public class IntroScript : MonoBehaviour
{
	public GameObject exitPanel;

	private bool bExitPopupShown;

	public UnityEngine.UI.Text versionText;

	private void Awake()
	{
		MoPubAndroid.LoadConsentDialog();
	}

	private void OnEnable()
	{
	}

	private void Start()
	{
		exitPanel.SetActive(false);
		versionText.gameObject.SetActive(false);
		GameDatas.instance.initializeDB();
		AssetDownloadHelper.instance.PauseQueue(false);
	}

	public void gameOnExit()
	{
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(RALVENIXGameConstants.ExitAdURL);
		}
	}

	private void Update()
	{
		// While no exit popup is shown, the exit banner is hidden again on every frame.
		if (!bExitPopupShown)
		{
			RALVENIXAdHelper.ToggleExitBanner(false);
		}
		if (!RALVENIXGameConstants.isLoading && Input.GetKeyDown(KeyCode.Escape))
		{
			if (!bExitPopupShown)
			{
				// noExit flips the panel and hides the banner, so the banner is shown after it and
				// the flag is then forced true.
				noExit();
				RALVENIXAdHelper.ToggleExitBanner(true);
				bExitPopupShown = true;
			}
			else
			{
				bExitPopupShown = false;
				RALVENIXAdHelper.ToggleExitBanner(false);
				noExit();
			}
		}
	}

	public void noExit()
	{
		if (exitPanel.activeSelf)
		{
			exitPanel.SetActive(false);
		}
		else
		{
			exitPanel.SetActive(true);
		}
		// The flag follows the panel's real visibility, so button presses and Escape stay in step.
		bExitPopupShown = exitPanel.activeSelf;
		RALVENIXAdHelper.ToggleExitBanner(false);
	}

	public void yesExit()
	{
		Application.Quit();
	}

	public static void onTapped()
	{
		FillProgressBar.SessionCounter = 1;
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK"))
		{
			GAHelper.LogEvent("Internet On", "Tap");
		}
		else
		{
			GAHelper.LogEvent("Internet Off", "Tap");
		}
		GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay(), false);
		GAHelper.LogEvent("Start Game", "Tap");
		GAHelper.LogRichEvent("Start Game");
		// The first-intro event is logged only while ftue_intro is not yet 1.
		if (RALVENIXGameConstants.ftue_intro != 1)
		{
			GAHelper.LogFireBaseEvent("ftue_intro_screen", "tap", "tap", false);
			RALVENIXGameConstants.ftue_intro = 1;
		}
		MainMenuScript.fromIngame = false;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		GameDatas.isSetting = false;
		GameMethods.changeScene("MainMenu", "Intro", "Scene");
		RALVENIXAdHelper.ToggleBanner(true);
		RALVENIXAdHelper.ToggleExitBanner(false);
	}
}
