/*
 * Keeps one WebRequestHandler across scene loads and uploads raw bytes with an HTTP PUT in a
 * coroutine, logging the request error or success.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

public class WebRequestHandler : MonoBehaviour {

	public static WebRequestHandler instance;
	/// <summary>
	/// The first instance becomes instance and survives scene loads; any later one destroys its own
	/// GameObject.
	/// </summary>
	void Awake()
	{
		if (instance == null)
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		} 
		DontDestroyOnLoad(this);
	}

    public  void PutRawData(string url, byte[] data)
    {
        try
        {
            StartCoroutine(UploadRawData(url,data));
        }
        catch
        {
        }
    }

    protected IEnumerator UploadRawData(string url, byte[] data)
    {
        UnityWebRequest www = UnityWebRequest.Put (url, data);
        www.timeout = 20;
        yield return www.Send();

        if (www.error != null)
        {
            RALVENIXGameConstants.ShowLog("Couldn't upload byte data to server. ERROR: " + www.error);
        }
        else
        {
            RALVENIXGameConstants.ShowLog("Byte data upload successful!");
        }
    }

}
