using Firebase.Messaging;
using UnityEngine;

// Remote push notifications through Firebase Cloud Messaging. RemoteConfigHelper subscribes it
// once Firebase is ready, PNSManager once the player has opted in by playing; until then
// (PNSManager.PNSActivated 0) nothing is subscribed.
public class PNS : MonoBehaviour
{
	public static PNS instance;

	private bool subscribed;

	void Awake()
	{
		PNS.instance = this;
		DontDestroyOnLoad(base.gameObject);
	}

	public void SubscribetoEvents()
	{
		if (this.subscribed || PNSManager.PNSActivated != 1)
		{
			return;
		}
		this.subscribed = true;
		FirebaseMessaging.TokenReceived += this.OnTokenReceived;
		FirebaseMessaging.MessageReceived += this.OnMessageReceived;
	}

	void OnDestroy()
	{
		if (this.subscribed)
		{
			FirebaseMessaging.TokenReceived -= this.OnTokenReceived;
			FirebaseMessaging.MessageReceived -= this.OnMessageReceived;
		}
	}

	public void OnTokenReceived(object sender, TokenReceivedEventArgs token)
	{
		RALVENIXGameConstants.ShowLog("PNS registration token: " + token.Token);
	}

	public void OnMessageReceived(object sender, MessageReceivedEventArgs e)
	{
		RALVENIXGameConstants.ShowLog("PNS message from: " + e.Message.From);
		if (e.Message.Data != null)
		{
			foreach (System.Collections.Generic.KeyValuePair<string, string> pair in e.Message.Data)
			{
				RALVENIXGameConstants.ShowLog("PNS data " + pair.Key + ": " + pair.Value);
			}
		}
	}
}
