/*
 * Shows loading tips in the current language, changing them over time: Start picks the string
 * array for the language code, starts at a random index and calls DisplayText after 0.1 seconds
 * and then every 7 seconds until the object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAssetsTextDisplay : MonoBehaviour
{
	public Text textBox;

	public string[] textsEnglish;

	public string[] textsFrench;

	public string[] textsItalian;

	public string[] textsSpanish;

	public string[] textsPortuguese;

	public string[] textsGerman;

	public string[] textsIndonesian;

	public string[] textsRussian;

	public string[] textsTurkish;

	private int iter;

	private string[] textsToDisplay;

	private void Start()
	{
		ChooseLanguage();
		iter = 0;
		// The integer Random.Range excludes its upper bound, so the index falls in 0 to Length
		// minus 1.
		iter = Random.Range(0, textsToDisplay.Length);
		InvokeRepeating("DisplayText", 0.1f, 7f);
	}

	private void OnDisable()
	{
		CancelInvoke("DisplayText");
	}

	private void DisplayText()
	{
		// Wraps to the first text after the last one, for example 3 entries show 2, 0, 1 when
		// starting at 2.
		if (iter >= textsToDisplay.Length)
		{
			iter = 0;
		}
		if (textBox != null)
		{
			textBox.text = textsToDisplay[iter];
		}
		iter++;
	}

	private void ChooseLanguage()
	{
		// Language codes 0 to 6 pick their array, and any other code falls back to English.
		if (RALVENIXGameConstants.currentLanguage == 1)
		{
			textsToDisplay = textsFrench;
		}
		else if (RALVENIXGameConstants.currentLanguage == 0)
		{
			textsToDisplay = textsEnglish;
		}
		else if (RALVENIXGameConstants.currentLanguage == 5)
		{
			textsToDisplay = textsGerman;
		}
		else if (RALVENIXGameConstants.currentLanguage == 2)
		{
			textsToDisplay = textsItalian;
		}
		else if (RALVENIXGameConstants.currentLanguage == 3)
		{
			textsToDisplay = textsSpanish;
		}
		else if (RALVENIXGameConstants.currentLanguage == 4)
		{
			textsToDisplay = textsPortuguese;
		}
		else if (RALVENIXGameConstants.currentLanguage == 6)
		{
			textsToDisplay = textsIndonesian;
		}
		else
		{
			textsToDisplay = textsEnglish;
		}
	}
}
