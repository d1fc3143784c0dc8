/*
 * Keeps a sound button's sprite in step with RALVENIXGameConstants.isSoundOn. Start and OnEnable
 * pick soundOn or soundOff, and toggleSound flips the setting through SoundManager, logs the tap,
 * and then updates the sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundScript : MonoBehaviour {
	public Sprite soundOn,soundOff;
	Button btn;
	Image myImg;
	
	// Use this for initialization
	void Start () {
		btn = GetComponent<Button> ();
		// myImg can be null when no Image is attached; Start and OnEnable check for this.
		myImg = GetComponent<Image>();
		if (RALVENIXGameConstants.isSoundOn)
		{
			if (myImg != null) {	
				myImg.sprite = soundOn;	
			}
		}
		else
		{
			if (myImg != null) {	
				myImg.sprite = soundOff;	
			}
		}

	}

	/// <summary>
	/// On the first enable, OnEnable runs before Start while myImg is still unset, so only later
	/// enables update the sprite here.
	/// </summary>
	void OnEnable(){
		if (RALVENIXGameConstants.isSoundOn)
		{
			if (myImg != null) {	
				myImg.sprite = soundOn;	
			}
		}
		else
		{
			if (myImg != null) {	
				myImg.sprite = soundOff;	
			}
		}
	}
	
	
	public void toggleSound (){
		SoundManager.ToggleSound(!RALVENIXGameConstants.isSoundOn);
		// This reads isSoundOn after ToggleSound returns, so the log and the sprite follow the new
		// state.
		if (RALVENIXGameConstants.isSoundOn) {
			GAHelper.LogEvent("Sound - ON","Tap");
			GAHelper.LogFireBaseEvent("music", "on","1",false);

			myImg.sprite = soundOn;	
		} else {
			GAHelper.LogEvent("Sound - OFF","Tap");
			GAHelper.LogFireBaseEvent("music", "off","1",false);

			myImg.sprite = soundOff;	
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
