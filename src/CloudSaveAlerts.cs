/*
 * Handles the choice between starting a new game, keeping local progress and restoring cloud
 * progress. Each onClick method records its choice in currentAction and opens the confirmation
 * popup. perfomAction then shows the loading popup and carries out whichever choice was recorded.
 * The warning that compares local and cloud levels and coins is shown a second after neither the
 * location-permission nor the privacy popup is up, and shared flags in the game constants class
 * limit it to one showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudSaveAlerts : MonoBehaviour {

	public GameObject loadingPopup;

	public GameObject cloudLoadConfirmationPopup;
	public GameObject cloudLoadAcknowledgement;
	public GameObject cloudLoadWarning;
	public GameObject new_Button;
	public GameObject local_Button;
	public GameObject cloud_Button;
	public Text localData_Text;
	public Text CloudData_Text;
	public Text confirmationText;
	public Text new_game_warning;
	public string currentAction = string.Empty;

	public const string NEW_GAMEDATA = "NEW_GAME";
	public const string LOCAL_GAMEDATA = "LOCAL_GAME";
	public const string CLOUD_GAMEDATA = "CLOUD_GAME";

	void Awake(){
		loadingPopup.SetActive (false);
	}

	void Start(){
		GameSave.instance.loadAcknowledgement = cloudLoadAcknowledgement;
		if (!RALVENIXGameConstants.isShowingLocationPermission && !MainMenuScript.instance.privacyPolicy.ralvenixPrivacyPopup.activeSelf) {
			Invoke ("ShowLoadWarning",1);
		}
	}

	void Update(){
		// This check repeats every frame, so the warning is queued as soon as the blocking popups
		// close. The count check in ShowLoadWarning keeps the many queued calls to a single
		// showing.
		if (!RALVENIXGameConstants.isShowingLocationPermission && !MainMenuScript.instance.privacyPolicy.ralvenixPrivacyPopup.activeSelf) {
			Invoke ("ShowLoadWarning",1);
		}
	}

	public void onClickNewSave(){
		// The key chosen here selects the localized confirmation wording for a new game.
		TextLocalize confirmationTextLocalize = confirmationText.gameObject.AddComponent<TextLocalize> ();
		confirmationTextLocalize.key = "gc_new_game";
		cloudLoadConfirmationPopup.SetActive (true);
		currentAction = NEW_GAMEDATA;
		new_game_warning.gameObject.SetActive (true);
		GAHelper.LogFireBaseEvent ("cloud_sync","action","new_game", true);
	}

	public void onClickLocalSave(){
		// Unlike the other two choices, this sets no localization key and leaves the new-game
		// warning as it was.
		cloudLoadConfirmationPopup.SetActive (true);
		currentAction = LOCAL_GAMEDATA;
	}

	public void onClickCloudSave(){
		TextLocalize confirmationTextLocalize = confirmationText.gameObject.AddComponent<TextLocalize> ();
		confirmationTextLocalize.key = "gc_restore_game";
		cloudLoadConfirmationPopup.SetActive (true);
		currentAction = CLOUD_GAMEDATA;
		GAHelper.LogFireBaseEvent ("cloud_sync","action","restore_game", true);
		new_game_warning.gameObject.SetActive (false);
	}

	public void perfomAction(){
		RALVENIXGameConstants.ShowLog ("currentAction:::::::::::::::::::::" + currentAction);
		loadingPopup.SetActive (true);
		// An empty or unknown currentAction matches no case, which leaves only the loading popup
		// showing.
		switch(currentAction){
		case NEW_GAMEDATA:
			GAHelper.LogFireBaseEvent ("cloud_sync","i_am_sure", "new_game", true);
			PlayerPrefDeletion.instance.DeleteKeysFromCLoud ();
			// The keys are deleted before the scene change, so the reloaded main menu starts from
			// the cleared state.
			ReloadLevel ();
			break;
		case LOCAL_GAMEDATA:
			GAHelper.LogFireBaseEvent ("cloud_sync","i_am_sure", "local_game", true);
			GameSave.instance.LoadLocalValues ();
			break;
		case CLOUD_GAMEDATA:
			RALVENIXGameConstants.directCloudLoad = true;
			GAHelper.LogFireBaseEvent ("cloud_sync","i_am_sure", "restore_game", true);
			GameSave.instance.LoadCloudValues ();
			break;
		}
	}

	void ShowLoadWarning(){
		// Both flags change inside this block, so every later queued call fails the check and does
		// nothing.
		if (RALVENIXGameConstants.shouldLoadCloud && RALVENIXGameConstants.cloudLoadWarningCount < 1) {
			GAHelper.LogFireBaseEvent ("cloud_sync","action","show", true);
			RALVENIXGameConstants.cloudLoadWarningCount++;
			RALVENIXGameConstants.shouldLoadCloud = false;
			cloudLoadWarning.SetActive (true);
			localData_Text.text = "Levels: " + GameSave.localLevelsToDisplay + "\nCoins: " + GameSave.localCoinsToDisplay;
			CloudData_Text.text = "Levels: " + GameSave.cloudLevelsToDisplay + "\nCoins: " + GameSave.cloudCoinsToDisplay;
		}
	}

	/// <summary>
	/// Reopens the confirmation popup and shows the new-game warning only when a new game is the
	/// pending action.
	/// </summary>
	public void CloudLoadConfirmation(){
		cloudLoadConfirmationPopup.SetActive (true);
		if (currentAction == NEW_GAMEDATA) {
			new_game_warning.gameObject.SetActive (true);	
		} else {
			new_game_warning.gameObject.SetActive (false);
		}
	}

	public void ReloadLevel(){
		GameMethods.changeScene ("MainMenu", "Intro", "Scene");
	}
}
