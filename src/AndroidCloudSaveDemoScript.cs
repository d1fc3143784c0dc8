/*
 * Demo screen that signs in to Play Games services on Awake and, once sign-in succeeds, asks the
 * shared GameSave object to load the cloud snapshot. Four input fields edit two integers and two
 * strings kept in P31Prefs. Start and Load copy stored values into the fields, the Set methods
 * write field text back, and Save hands off to GameSave.SaveAll.
 */
using UnityEngine;
using Prime31;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AndroidCloudSaveDemoScript : MonoBehaviour
{
	public static string SaveGameSnapShotName = "GameSave";
	public InputField input_Int01;
	public InputField input_Int02;
	public InputField input_String01;
	public InputField input_String02;

#region monobeh

	void OnEnable()
	{
		GPGManager.authenticationSucceededEvent += GPGManager_authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += GPGManager_authenticationFailedEvent;
	}


	void OnDestroy()
	{
		GPGManager.authenticationSucceededEvent -= GPGManager_authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= GPGManager_authenticationFailedEvent;
	}

	void GPGManager_authenticationFailedEvent (string obj)
	{
		Debug.Log("Auth Failed.: " + obj);
	}

	void GPGManager_authenticationSucceededEvent (string obj)
	{
		Debug.Log("Auth Succeeded.: " + obj);
		// Loading starts only after authentication succeeds; the snapshot result then arrives
		// through GameSave's own load handlers.
		GameSave.instance.LoadAll();		
	}

	// Use this for initialization
	void Awake ()
	{
		PlayGameServices.authenticate();

	}

	void Start ()
	{
		DisplayUI();		
	}
#endregion


	
	#region UI
	public void SetInt01()
	{
		// int.Parse throws on empty or non-numeric text, so nothing is stored in that case.
		int01 = int.Parse(input_Int01.text);
	}
	public void SetInt02()
	{
		int02 = int.Parse(input_Int02.text);
	}

	public void SetString01()
	{
		string01 = input_String01.text;
	}

	public void SetString02()
	{
		string02 = input_String02.text;
	}

	void DisplayUI()
	{
		input_String01.text = string01;
		input_String02.text = string02;
		input_Int01.text = int01.ToString();
		input_Int02.text = int02.ToString();
	}
#endregion

	#region data store

	/// <summary>
	/// Each property reads and writes P31Prefs directly under a fixed key; the integers read as 0
	/// when their key is absent.
	/// </summary>
	int int01
	{
		get{ return P31Prefs.getInt("int01",0);}
		set{P31Prefs.setInt("int01", value);}
	}

	int int02
	{
		get{ return P31Prefs.getInt("int02",0);}
		set{P31Prefs.setInt("int02", value);}
	}

	string string01
	{
		get{ return P31Prefs.getString("string01");}
		set{P31Prefs.setString("string01", value);}
	}

	string string02
	{
		get{ return P31Prefs.getString("string02");}
		set{P31Prefs.setString("string02", value);}
	}
	#endregion

	/// <summary>
	/// Only refreshes the fields from P31Prefs and does not fetch anything from the cloud.
	/// </summary>
	public void Load()
	{
		DisplayUI();
	}

	public void Save()
	{
		GameSave.instance.SaveAll ();	
	}
}
