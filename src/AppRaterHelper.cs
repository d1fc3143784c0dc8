using UnityEngine;

public class AppRaterHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Both this and remind-later close the prompt through the shared back-button handler.
	/// </summary>
	public void removeAppRator(){
		
		BackButtonScript.instance.backButtonPressed();

	}
	public void onRateClick(){
		
		// The check runs and shows the message when offline, but the online branch is empty.
		if (EventButtonUtility.NetworkAvailable (true, "Please connect to the network and try again.", "OK")) {
		}

	}
	public void onRemindLaterClick(){
		BackButtonScript.instance.backButtonPressed();
	}
	
}
