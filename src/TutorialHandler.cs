/*
 * Runs a six-panel tutorial in an additively loaded scene, moving one panel forward per tap and
 * then showing a final screen. Start gives the panels device-specific sprites. OnEnable resets to
 * the first panel, hides the banner and the main screen, and sets the shared tutorialVisible flag.
 * Each tap handler hides the current panel, shows the next one, and logs a tap for the current
 * step and a shown event for the next. Skip logs the step of the active panel and unloads the
 * scene, while the final screen's button also brings back the main menu and the banner.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour {

	public GameObject panel1;
	public GameObject panel2;
	public GameObject panel3;
	public GameObject panel3_1;
	public GameObject panel4;
	public GameObject panel5;
	public GameObject finalScreen;
	public GameObject mainScreen;
	/// <summary>
	/// Awake sets this without checking for an existing instance, so the handler that woke most
	/// recently is the one stored.
	/// </summary>
	public static TutorialHandler instance;
	/// <summary>
	/// The reset methods read indexes 0 to 5, so each array needs six sprites, in the order panel1,
	/// panel2, panel3, panel3_1, panel4, panel5, or Start throws.
	/// </summary>
	public Sprite[] iPadSprites = new Sprite[0];
	public Sprite[] iPhoneSprites = new Sprite[0];
    void Awake(){
		instance = this;
	}

	void Start () {
		// Any device that DeviceSize does not report as a phone gets iPadSprites.
		if(!DeviceSize.isPhone()){
			resetForiPad ();
		}
		else{
			resetForiPhone ();
		}
	}
	void resetForiPad(){
		panel1.GetComponent<Image> ().sprite = iPadSprites [0];
		// SetNativeSize after each sprite change makes the panel take the size of its new sprite.
		panel1.GetComponent<Image> ().SetNativeSize ();
		panel2.GetComponent<Image> ().sprite = iPadSprites [1];
		panel2.GetComponent<Image> ().SetNativeSize ();
		panel3.GetComponent<Image> ().sprite = iPadSprites [2];
		panel3.GetComponent<Image> ().SetNativeSize ();
		panel3_1.GetComponent<Image> ().sprite = iPadSprites [3];
		panel3_1.GetComponent<Image> ().SetNativeSize ();
		panel4.GetComponent<Image> ().sprite = iPadSprites [4];
		panel4.GetComponent<Image> ().SetNativeSize ();
		panel5.GetComponent<Image> ().sprite = iPadSprites [5];
		panel5.GetComponent<Image> ().SetNativeSize ();
	}
	void resetForiPhone(){
		panel1.GetComponent<Image> ().sprite = iPhoneSprites [0];
		panel1.GetComponent<Image> ().SetNativeSize ();
		panel2.GetComponent<Image> ().sprite = iPhoneSprites [1];
		panel2.GetComponent<Image> ().SetNativeSize ();
		panel3.GetComponent<Image> ().sprite = iPhoneSprites [2];
		panel3.GetComponent<Image> ().SetNativeSize ();
		panel3_1.GetComponent<Image> ().sprite = iPhoneSprites [3];
		panel3_1.GetComponent<Image> ().SetNativeSize ();
		panel4.GetComponent<Image> ().sprite = iPhoneSprites [4];
		panel4.GetComponent<Image> ().SetNativeSize ();
		panel5.GetComponent<Image> ().sprite = iPhoneSprites [5];
		panel5.GetComponent<Image> ().SetNativeSize ();
	}
	void OnEnable(){
		// This runs every time the object is activated, so showing the tutorial again always
		// restarts from panel1 with the banner hidden.
		RALVENIXGameConstants.tutorialVisible = true;
		RALVENIXAdHelper.ToggleBanner (false);
		panel1.SetActive (true);
		panel2.SetActive (false);
		panel3.SetActive (false);
		panel3_1.SetActive (false);
		panel4.SetActive (false);
		panel5.SetActive (false);
		// mainScreen may be left unassigned, and then this step is skipped.
		if (mainScreen != null) {
			mainScreen.SetActive (false);
		}
		// Step numbers in analytics start at 1 and panel3_1 counts as step 4, so panel4 and panel5
		// are logged as steps 5 and 6.
		GAHelper.LogEvent ("Tutorial 1 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",1, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
	}

	void Update () {
		
	}
	public void skipPressed(){
		// The panels are checked in order and only the first active one is logged. With no panel
		// active, only the unload runs.
		if(panel1.activeSelf){
			GAHelper.LogEvent ("Tutorial 1 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",1, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		else if(panel2.activeSelf){
			GAHelper.LogEvent ("Tutorial 2 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",2, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		else if(panel3.activeSelf){
			GAHelper.LogEvent ("Tutorial 3 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",3, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		else if(panel3_1.activeSelf){
			GAHelper.LogEvent ("Tutorial 4 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",4, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		else if(panel4.activeSelf){
			GAHelper.LogEvent ("Tutorial 5 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",5, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		else if(panel5.activeSelf){
			GAHelper.LogEvent ("Tutorial 6 - Skip", "Tap");
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",6, false);
			GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","skip", true);
		}
		// Unlike finalPressed, skipping neither turns the banner back on nor reactivates the main
		// menu panel.
		removeTutorialScreen ();
	}
	public void panel1Tapped(){
		// This handler shows the next panel before hiding the current one, while the later
		// handlers log first and swap panels last. The visible result is the same either way.
		panel2.SetActive (true);
		panel1.SetActive (false);
		GAHelper.LogEvent ("Tutorial 1 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 2 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",1, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", true);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",2, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
	}
	public void panel2Tapped(){
		GAHelper.LogEvent ("Tutorial 2 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 3 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",2, false);
		// This step passes false as the last argument on all four Firebase calls, where the other
		// steps pass true for their action and shown events.
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",3, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", false);
		panel3.SetActive (true);
		panel2.SetActive (false);
	}
	public void panel3Tapped(){
		GAHelper.LogEvent ("Tutorial 3 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 4 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",3, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", true);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",4, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
		panel3_1.SetActive (true);
		panel3.SetActive (false);
	}
	public void panel3_1Tapped(){
		GAHelper.LogEvent ("Tutorial 4 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 5 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",4, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", true);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",5, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
		panel4.SetActive (true);
		panel3_1.SetActive (false);
	}
	public void panel4Tapped(){
		GAHelper.LogEvent ("Tutorial 5 - Tap", "Tap");
		GAHelper.LogEvent ("Tutorial 6 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",5, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", true);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",6, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
		panel5.SetActive (true);
		panel4.SetActive (false);
	}
	public void panel5Tapped(){
		GAHelper.LogEvent ("Tutorial 6 - Tap", "Tap");
		// Step 7 is the final screen, which is logged as shown here even though it is not one of
		// the six panels.
		GAHelper.LogEvent ("Tutorial 7 - Shown", "Tap");
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",6, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","tap", true);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_no",7, false);
		GAHelper.LogFireBaseEvent ("tutorial","tutorial_action","shown", true);
		finalScreen.SetActive (true);
		// Deactivating this object means OnEnable runs again if the tutorial is shown later, so it
		// restarts from panel1.
		this.gameObject.SetActive (false);
	}
	/// <summary>
	/// Ends the tutorial: it hides the final screen, shows the main menu panel, clears the visible
	/// flag, unloads the Tutorial scene and turns the banner back on after OnEnable hid it.
	/// </summary>
	public void finalPressed(){
		finalScreen.SetActive (false);
		MainMenuScript.instance.mainMenuPanel.SetActive (true);
		RALVENIXGameConstants.tutorialVisible = false;
		GameMethods.unloadAdditive ("Tutorial");
		RALVENIXAdHelper.ToggleBanner (true);
	}
	/// <summary>
	/// Clears the shared flag and unloads the Tutorial scene, leaving the banner and the main menu
	/// panel as they are.
	/// </summary>
	public void removeTutorialScreen(){
		RALVENIXGameConstants.tutorialVisible = false;
		GameMethods.unloadAdditive ("Tutorial");
	}
}
