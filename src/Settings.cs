/*
 * Drives a settings panel. Awake syncs the language dropdown to the stored language index, sets
 * the feedback button label for that index, and lays the panel out by sign-in state. Most button
 * handlers log an analytics event and act only when the network check passes, either opening a URL
 * or loading a scene additively. changelanguage maps the dropdown index to a language code and a
 * localization name, then reloads the main menu. The shared GameDatas.isSetting flag makes
 * changelanguage ignore dropdown changes that code makes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleJSON;

public class Settings : MonoBehaviour
{
	public Dropdown languageSelected;
	public Text feedbackButtonText;

	public GameObject icloudText;
	public GameObject googleCloudText;
	public GameObject btnRestore;
	public GameObject btnSignIn;
	public Image playServicesButton;
	public Sprite iosGameCenterSprite;
	public Sprite androidPlayServicesSprite;

	public RectTransform settingsBG;
	public RectTransform commonSettingsGroup;
	public RectTransform brandingGroup;

	void Awake()
	{
		// Assigning Dropdown.value can raise its change event. While this flag is true,
		// changelanguage returns at once, so syncing the control neither switches language nor
		// reloads the scene.
		GameDatas.isSetting = true;
		languageSelected.value = RALVENIXGameConstants.currentLanguage;
		GameDatas.isSetting = false;
		changeFeedbackText ();

		// This is the signed-out layout, with room for the cloud text and sign-in button. The
		// signed-in branch shrinks the background from 1048.6 to 850 high and repositions both
		// groups.
		settingsBG.sizeDelta = new Vector2(620, 1048.6f);
		settingsBG.anchoredPosition = new Vector3(6, 21, 0);

		commonSettingsGroup.anchoredPosition = new Vector3(0, 107, 0);

		brandingGroup.anchoredPosition = new Vector3(0, 332, 0);

		if (!GooglePlus.IsSignedIn())
		{
			googleCloudText.SetActive (true);
			btnSignIn.SetActive (true);
		}
		else
		{
			googleCloudText.SetActive (false);
			btnSignIn.SetActive (false);

			settingsBG.sizeDelta = new Vector2(620, 850);
			settingsBG.anchoredPosition = new Vector3(6, 5, 0);

			commonSettingsGroup.anchoredPosition = new Vector3(0, 5, 0);
			brandingGroup.anchoredPosition = new Vector3(0, 139, 0);
		}

		// The cloud-save text and restore button are hidden in both branches.
		icloudText.SetActive (false);
		btnRestore.SetActive (false);

		ChangePlayServicesImage ();
	}

	void ChangePlayServicesImage()
	{
		playServicesButton.sprite = androidPlayServicesSprite;	

		// The event is logged only while the flag is not 1, and setting it to 1 stops repeats for
		// as long as that value holds.
		if (RALVENIXGameConstants.ftue_setting != 1) 
		{
			GAHelper.LogFireBaseEvent ("ftue_setting", "tap", "tap");
			RALVENIXGameConstants.ftue_setting = 1;
		}
	}

	public void changeFeedbackText()
	{
		// Re-parses the JSON text on every call and keeps the result on GameDatas. The index
		// mapping matches the switch in changelanguage: for example, 5 selects the "de" entry, and
		// any index outside 0 to 10 falls back to "en".
		GameDatas.instance.feedbackButton = JSON.Parse(RALVENIXGameConstants.feedbackButtonText);
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["fr"];
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["de"];
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["it"];
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["es"];
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["pt"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 6)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["id"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 7)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["ru"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 8)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["tr"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 9)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["ja"];
		}
		else if(RALVENIXGameConstants.currentLanguage == 10)
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["zh"];
		}
		else
		{
			feedbackButtonText.text = (string)GameDatas.instance.feedbackButton ["en"];			
		}
	}

	public void SignIn()
	{
		if (EventButtonUtility.NetworkAvailable(true))
		{
			// Sign-in starts only for an online, signed-out user. The panel is then unloaded, so
			// reopening it runs Awake again and picks the layout for the new state.
			if ( !GooglePlus.IsSignedIn())
			{
				GooglePlus.SignIn();
				SceneManager.UnloadSceneAsync("Settings");
			}
		}
	}

	public void Close()
	{
		SceneManager.UnloadSceneAsync("Settings");
	}


	/* MOre game button clicked */

	public void onMoreGamesClick()
	{
		GAHelper.LogEvent("More Games","Tap");
		if (EventButtonUtility.NetworkAvailable(true))
		{
			Application.OpenURL(RALVENIXGameConstants.MoreGamesURL);
		}
	}

	/* Rate Us Button Clicked */
	
	public void onRateUsClick()
	{
		GAHelper.LogEvent("Rate Us","Tap");
		if (EventButtonUtility.NetworkAvailable(true))
		{
			Application.OpenURL(RALVENIXGameConstants.AppRateURL); 
		}
	}


	/* Branding Logo Clicking  Redirection */

	public void onBrandingLogoClick(string brandName)
	{
		string brandURL = string.Empty;
        // Only the two recognised names choose their own URL; any other name, null included, gets
        // the third one. The tap is logged before the network check, so it is recorded even
        // offline.
        if (brandName == "dynamite")
        {
            brandURL = RALVENIXGameConstants.BRANND_DYNAMITE_URL;
        }
        else if (brandName == "garage")
        {
            brandURL = RALVENIXGameConstants.BRANND_GARAGE_URL;
        }
        else
        {
            brandURL = RALVENIXGameConstants.BRANND_NZ_URL;
        }
        GAHelper.LogFireBaseEvent("tap_brands_option", "brand_name", brandName);
		if (EventButtonUtility.NetworkAvailable(true))
		{            
			Application.OpenURL(brandURL); 
		}
	}

	public void onBrandLogoClick(string redirectionURL,string brandName)
	{
		if (EventButtonUtility.NetworkAvailable(true))
		{
			Application.OpenURL(redirectionURL); 
		}
	}

	public void showAchievements()
	{
		GAHelper.LogEvent("Achievements","Tap");
		GooglePlus.AchievementDashboard();

	}

	public void openFeedBack()
	{
		GAHelper.LogEvent("Open Feedback","Setting Screen");
		if (EventButtonUtility.NetworkAvailable(true))
		{
			// The feedback popup is loaded additively only when online, while the tap is logged
			// either way.
			GameMethods.loadAdditive("PopUp","feedBack");
		}
	}
    public void onClickStartTutorial()
    {
        // Raises the shared flag before loading the tutorial, which also makes changelanguage
        // ignore calls until the flag is cleared, as Awake does.
        GameDatas.isSetting = true;
        startTutorial();
    }
	public void startTutorial()
	{
		// Loads the tutorial additively over the current scenes, then marks the first run as done.
		GameMethods.loadAdditive ("Tutorial", string.Empty);
		UserPrefs.setFirstRunFalse ();
	}


	public void openPrivacy()
	{
		if (EventButtonUtility.NetworkAvailable(true))
		{
			Application.OpenURL(RALVENIXGameConstants.PrivacyPolicyUrl);
		}
	}
		

	public void changelanguage(Text language)
	{
		if (!GameDatas.isSetting) {
			// The Text argument only feeds this log line; the language itself comes from the
			// dropdown's index.
			RALVENIXGameConstants.ShowLog ("VALUE%%%%%%%%%%%%%%%%%%%%%%%%%%%%" + language.text + "::::languageSelected.valu::::" + languageSelected.value);
			int languageNo = languageSelected.value;
			// The index is stored and localization re-initialised before the switch. An index
			// outside 0 to 10 therefore still changes currentLanguage and reloads the menu, but
			// leaves GameLanguage as it was.
			RALVENIXGameConstants.currentLanguage = languageNo;
			TextLocalization.Init ();
			// Each case logs the choice, sets the two-letter code and selects the localization
			// language by name; for example, index 3 gives "es" and "Spanish".
			switch (languageNo.ToString ()) {
			case "0":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "English", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "English");
					RALVENIXGameConstants.GameLanguage = "en";
					TextLocalization.SelectLanguage ("English");
				} catch (System.Exception ex) {
					// Only missing-reference and null-reference errors are swallowed and logged.
					// Any other exception is rethrown and skips the scene change below.
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}
				break;
			case "1":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Francais", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Francais");

					RALVENIXGameConstants.GameLanguage = "fr";
					TextLocalization.SelectLanguage ("French");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}

				break;
			case "2":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Italiano", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Italiano");
					RALVENIXGameConstants.GameLanguage = "it";
					TextLocalization.SelectLanguage ("Italian");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}

				break;
			case "3":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Espanol", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Espanol");
					RALVENIXGameConstants.GameLanguage = "es";
					TextLocalization.SelectLanguage ("Spanish");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}

				break;
			case "4":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Portugues", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Portugues");
					RALVENIXGameConstants.GameLanguage = "pt";
					TextLocalization.SelectLanguage ("Portuguese");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}

				break;
			case "5":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Deutsche", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Deutsche");
					RALVENIXGameConstants.GameLanguage = "de";
					TextLocalization.SelectLanguage ("German");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}

				break;
			case "6":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Indonesian", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Indonesian");
					RALVENIXGameConstants.GameLanguage = "id";
					TextLocalization.SelectLanguage ("Indonesian");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}
				break;
			case "7":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Russian", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Russian");
					RALVENIXGameConstants.GameLanguage = "ru";
					TextLocalization.SelectLanguage ("Russian");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message" + ex.Message);
					} else
						throw;
				}
				break;
			case "8":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Turkish", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Turkish");
					RALVENIXGameConstants.GameLanguage = "tr";
					TextLocalization.SelectLanguage ("Turkish");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}
				break;
			case "9":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Japanese", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Japanese");
					RALVENIXGameConstants.GameLanguage = "ja";
					TextLocalization.SelectLanguage ("Japanese");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}
				break;
			case "10":
				try {
					GAHelper.LogEvent ("Change Language", "Language", "Mandarin", 1);
					GAHelper.LogFireBaseEvent ("language", "change_language", "Mandarin");
					RALVENIXGameConstants.GameLanguage = "zh";
					TextLocalization.SelectLanguage ("Mandarin");
				} catch (System.Exception ex) {
					if (ex is UnityEngine.MissingReferenceException || ex is System.NullReferenceException) {
						RALVENIXGameConstants.ShowLog ("Error Message");
					} else
						throw;
				}
				break;
			}
			// For every index, including unmatched ones, marks the language as changed and raises
			// the shared flag before loading MainMenu.
			RALVENIXGameConstants.changedLanguage = true;
			GameDatas.isSetting = true;
			GameMethods.changeScene ("MainMenu", "Intro", "Scene");
		}
	}
}
