using UnityEngine;
using UnityEngine.UI;

public static partial class SceneTable
{
	static void RegisterCloud()
	{
		EngineHost.RegisterScene("AndroidCloudSaveDemo", AndroidCloudSaveDemo);
	}

	// The Prime31 sample's scene: the script and its four input fields (blank placeholders), the GameSave it saves and loads
	// through, and the OnlineAPIHelper that GameSave registers the signed-in player with.
	private static void AndroidCloudSaveDemo()
	{
		MainCamera();
		Add<OnlineAPIHelper>("OnlineAPIHelper");
		Add<GameSave>("GameSave");
		Add<AndroidCloudSaveDemoScript>("AndroidCloudSaveDemo");
	}

	// The main menu's cloud-save choice (its popups hidden until the code shows them) and the reset helper.
	private static void CloudSaveMenu(MainMenuScript menu)
	{
		CloudSaveAlerts alerts = Add<CloudSaveAlerts>("cloudSaveAlerts", menu.transform);
		alerts.cloudLoadWarning = Panel("CloudWarning", alerts.transform);
		alerts.localData_Text = Add<Text>("localData_Text", alerts.cloudLoadWarning.transform);
		alerts.CloudData_Text = Add<Text>("CloudData_Text", alerts.cloudLoadWarning.transform);
		alerts.cloudLoadConfirmationPopup = Panel("CloudLoadConfirmation", alerts.transform);
		alerts.confirmationText = Add<Text>("confirmationText", alerts.cloudLoadConfirmationPopup.transform);
		alerts.new_game_warning = Add<Text>("new_game_warning", alerts.cloudLoadConfirmationPopup.transform);
		alerts.cloudLoadAcknowledgement = Panel("CloudLoadAcknowledgement", alerts.transform);
		menu.cloudSaveAlerts = alerts;
		Add<PlayerPrefDeletion>("PlayerPrefDeletion");
	}

	// Called from ScoreScene(): the end screen's sign-in prompt, hidden until a milestone shows it.
	private static googleCloudAlert CloudSignInAlert(Transform parent)
	{
		googleCloudAlert alert = Add<googleCloudAlert>("gcAlert", parent);
		alert.SignInPrompt = Panel("SignInAlert", alert.transform);
		alert.cloudText = Add<Text>("cloudText", alert.SignInPrompt.transform);
		return alert;
	}
}
