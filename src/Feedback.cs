/*
 * Runs a feedback form: it fills the age and gender dropdowns, enables the submit button only
 * while the message holds a non-space character, and posts the message with the chosen answers to
 * a server. Submitting starts an upload coroutine; on success it shows a toast, closes the form,
 * clears the text and logs the gender and age codes, while on failure it shows an error toast and
 * keeps the text for another try.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class Feedback : MonoBehaviour {
	public static Feedback feedbackScript;
	public InputField feedbackText;
	public InputField emailText;
	string uploadurl = "http://s01.feedback-host.example/feedback/submit";
	public static bool isFeedbackOpen;
	public Button submitButton;
	bool hasOneKey;
	public Dropdown age;
	public Dropdown gender;

	void Awake () {
		// A later instance replaces this static reference.
		feedbackScript = this;
	}
		
	void Start () {
		gender.ClearOptions ();
		List<Dropdown.OptionData> genderlist = new List<Dropdown.OptionData> ();

		Dropdown.OptionData boy = new Dropdown.OptionData ();
		boy.text = "Boy";

		Dropdown.OptionData girl = new Dropdown.OptionData ();
		girl.text = "Girl";

		Dropdown.OptionData choose = new Dropdown.OptionData ();
		choose.text = "<CHOOSE>";

		// Overwrites the caption text shown in the dropdown's first child.
		gender.transform.GetChild(0).GetComponent<Text>().text = "I am a";
		// This order fixes the indices GetGender reads: 0 "<CHOOSE>", 1 Girl, 2 Boy.
		genderlist.Add (choose);
		genderlist.Add (girl);
		genderlist.Add (boy);

		gender.value = 0;
		gender.AddOptions (genderlist);
		gender.RefreshShownValue ();

		age.ClearOptions ();
		List<Dropdown.OptionData> agelist = new List<Dropdown.OptionData> ();

		Dropdown.OptionData b = new Dropdown.OptionData ();
		b.text = "Below 13";

		Dropdown.OptionData tf = new Dropdown.OptionData ();
		tf.text = "13 - 16";

		Dropdown.OptionData st = new Dropdown.OptionData ();
		st.text = "17 - 20";

		Dropdown.OptionData a = new Dropdown.OptionData ();
		a.text = "Above 21";

		age.transform.GetChild(0).GetComponent<Text>().text = "My age group is";
		// The same "<CHOOSE>" option is reused so index 0 means no answer here too; 1 to 4 match
		// GetAge.
		agelist.Add (choose);
		agelist.Add (b);
		agelist.Add (tf);
		agelist.Add (st);
		agelist.Add (a);
		age.value = 0;
		age.AddOptions (agelist);
		age.RefreshShownValue ();
	}

	public void feedback(){

		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			// Resetting the dropdowns right after is fine because sendfeedback has already read
			// both values into the form.
			sendfeedback (feedbackText.text, "ifs_android");
			age.value = 0;
			gender.value = 0;
		}

		else
			EtceteraAndroid.showToast("No Internet Connection", false);
	}

	void Update(){
		hasOneKey = false;
		// Runs every frame so the button state follows each edit.
		char[] a = feedbackText.text.ToCharArray ();
		if(feedbackText.text != null){
			for(int i=0;i<a.Length;i++){
				char c = a [i];
				if (c != ' ')
					hasOneKey = true;
			}
		}

		if (hasOneKey)
			submitButton.interactable = true;
		else
			submitButton.interactable = false;
		
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Close ();
		}
	}

	private string GetAge()
	{
		// Maps index to a code, e.g. value 2 gives "13-16"; 0 or any other value gives "NONE".
		if (age.value == 1)
			return "Below13";
		else if (age.value == 2)
			return "13-16";
		else if (age.value == 3)
			return "17-20";
		else if (age.value == 4)
			return "Above21";

		else
			return "NONE";
	}

	private string GetGender()
	{
		// Index 0 or anything unexpected gives "X".
		if (gender.value == 1)
			return "F";
		else if (gender.value == 2)
			return "M";
		else
			return "X";
	}

	public void sendfeedback(string feedback, string gameid)
	{
		WWWForm form = new WWWForm ();
		form.AddField("game_id", gameid);
		form.AddField("feedback", feedback);
		form.AddField ("age_group", GetAge());
		form.AddField ("gender", GetGender());
		form.AddField ("v", "2.4");
		form.AddField ("device", SystemInfo.deviceModel);
		WWW www = new WWW (uploadurl, form);
		// Gender and age are passed in so the analytics after upload report what was sent, even
		// though the dropdowns are reset meanwhile.
		StartCoroutine (startupdating (www, GetGender(), GetAge()));

		RALVENIXGameConstants.ShowLog ("Ending Feedback");

		}
	IEnumerator startupdating (WWW www, string genderValue, string ageValue)
	{
		yield return www;
		if (www.error == null)
		{
			RALVENIXGameConstants.ShowLog ("WWW Ok!: " + www.text);
			EtceteraAndroid.showToast("Your Feedback was submitted.", false);
			Close ();
		} else {
			RALVENIXGameConstants.ShowLog ("WWW Error: " + www.error);
			EtceteraAndroid.showToast("Your Feedback could not be sent. Please try again.", false);
			// Leaving here skips clearing the text and the submit analytics.
			yield break;
		}

		// Text is cleared and analytics sent only after a successful upload.
		feedbackText.text = string.Empty;
		GAHelper.LogEvent("Feedback - Submit", "Gender",genderValue,1);
		GAHelper.LogEvent("Feedback - Submit", "Age",ageValue,1);
	}

	public void Close(){
		// Called both for the Escape key and after a successful upload, so it logs the same event
		// in both cases.
		GAHelper.LogEvent ("Feedback - Later", "Tap on Submit Later");
		isFeedbackOpen = false;
	}
}
