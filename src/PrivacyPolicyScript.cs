/*
 * Runs the consent flow shown before the main menu. showPopup shows the game's own privacy popup
 * only while MoPub consent is still unknown and that popup has not been shown; otherwise it opens
 * the MoPub consent dialog directly. Accepting hides the popup and, one second later, marks it
 * shown, asks MainMenuScript for permission and may show the MoPub dialog, while closing sets
 * IronSource consent to false. loadMainMenu logs the start and switches from Intro to the main
 * menu with the banners set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrivacyPolicyScript : MonoBehaviour
{
	public string privacyUrl = "http://www.publisher.example/corporate/privacy-policy.asp";

	public string termsOfServiceUrl = "http://www.publisher.example/corporate/terms-of-service.asp";

	public GameObject ralvenixPrivacyPopup;

	public GameObject closeButton;

	public GameObject privacyContentIOS;

	public GameObject privacyContentAndroid;

	public static PrivacyPolicyScript instance;

	private bool isPolicyPopupShowing;

	private void Awake()
	{
		// Loads the MoPub consent dialog up front, ahead of any ShowConsentDialog call in this
		// class.
		MoPubAndroid.LoadConsentDialog();
	}

	private void Start()
	{
	}

	public void showPopup()
	{
		if (MoPubAndroid.CurrentConsentStatus == MoPub.Consent.Status.Unknown && !RALVENIXGameConstants.MopubGDPRPopupShown)
		{
			this.isPolicyPopupShowing = true;
			GAHelper.LogFireBaseEvent("gdpr_popup_shown", "shown", "shown", false);
			this.ralvenixPrivacyPopup.SetActive(true);
			// Only the Android privacy text is shown; the iOS content is hidden.
			this.privacyContentAndroid.SetActive(true);
			this.privacyContentIOS.SetActive(false);
		}
		else
		{
			MoPubAndroid.ShowConsentDialog();
		}
	}

	public void AcceptRALVENIXPrivayPolicy()
	{
		GAHelper.LogFireBaseEvent("gdpr_popup_accept", "tap", "tap", false);
		// ftue_ad_permission is logged and set only on the first accept, so a repeat accept logs
		// only gdpr_popup_accept.
		if (RALVENIXGameConstants.ftue_ad_permission != 1)
		{
			GAHelper.LogFireBaseEvent("ftue_ad_permission", "tap", "tap", false);
			RALVENIXGameConstants.ftue_ad_permission = 1;
		}
		this.ralvenixPrivacyPopup.SetActive(false);
		// The native step runs one second after the popup hides, through Invoke by method name.
		base.Invoke("OpenNativePopup", 1f);
	}

	public void OpenNativePopup()
	{
		RALVENIXGameConstants.MopubGDPRPopupShown = true;
		this.isPolicyPopupShowing = false;
		MainMenuScript.instance.RequestPermission();
		this.showMoPubConsent();
	}

	public void showMoPubConsent()
	{
		// All three conditions must hold (network, GDPR applying, and consent still unknown);
		// otherwise nothing is shown.
		if (EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK") && RALVENIXAdHelper.IsGDPRApplicable() && MoPubAndroid.CurrentConsentStatus == MoPub.Consent.Status.Unknown)
		{
			MoPubAndroid.ShowConsentDialog();
		}
	}

	public void loadMainMenu()
	{
		GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay(), false);
		GAHelper.LogEvent("Start Game", "Tap");
		GAHelper.LogRichEvent("Start Game", new string[0]);
		// Every main-menu deep-link flag is reset so the menu opens in its default state.
		MainMenuScript.fromIngame = false;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		GameDatas.isSetting = false;
		GameMethods.changeScene("MainMenu", "Intro", "Scene");
		RALVENIXAdHelper.ToggleBanner(true);
		RALVENIXAdHelper.ToggleExitBanner(false);
		OnlineAPIHelper.instance.getPastBGS();
	}

	public void openPrivayPolicyURL()
	{
		GAHelper.LogFireBaseEvent("gdpr_popup_pp", "tap", "tap", false);
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(this.privacyUrl);
		}
	}

	public void openTermsOfServiceURL()
	{
		GAHelper.LogFireBaseEvent("gdpr_popup_tos", "tap", "tap", false);
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(this.termsOfServiceUrl);
		}
	}

	public void closePrivacyPopup()
	{
		// Declining still marks the popup as shown, so later showPopup calls go to the MoPub
		// dialog instead.
		IronSource.Agent.setConsent(false);
		RALVENIXGameConstants.MopubGDPRPopupShown = true;
		this.isPolicyPopupShowing = false;
		this.ralvenixPrivacyPopup.SetActive(false);
	}
}
