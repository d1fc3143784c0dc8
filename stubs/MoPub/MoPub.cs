// Stand-in for the MoPub Unity SDK (plain, not rebuilt): initialisation succeeds, banners and interstitials load and are "shown" (printed);
// GDPR applies once initialised; the consent dialog records the player's consent in <data>/mopub-consent.txt, as the SDK keeps it on the device.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MoPubBase
{
	public enum AdPosition
	{
		TopCenter
	}

	public static class Consent
	{
		public enum Status
		{
			Unknown,
			Consented
		}
	}
}

public class MoPubAndroid : MoPubBase
{
	static readonly HashSet<string> loadedInterstitials = new HashSet<string>();

	public static readonly Dictionary<string, bool> Banners = new Dictionary<string, bool>();
	public static bool IsSdkInitialized { get; private set; }
	public static bool? IsGdprApplicable { get { return IsSdkInitialized ? true : (bool?)null; } }
	public static Consent.Status CurrentConsentStatus { get { return File.Exists(ConsentFile) ? Consent.Status.Consented : Consent.Status.Unknown; } }

	static string ConsentFile => Path.Combine(EngineHost.DataDir, "mopub-consent.txt");

	// Succeeds at once; the event is raised on the next frame, since the helper subscribes after calling this.
	public static void InitializeSdk(string adUnitId)
	{
		IsSdkInitialized = true;
		Debug.Log("MoPub: SDK initialised with " + adUnitId);
		ServiceLater.Run(() => MoPubManager.RaiseSdkInitialized(adUnitId));
	}

	public static void LoadBannerPluginsForAdUnits(string[] adUnitIds)
	{
		Debug.Log("MoPub: banner plug-ins loaded for " + string.Join(", ", adUnitIds));
	}

	public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds)
	{
		Debug.Log("MoPub: interstitial plug-ins loaded for " + string.Join(", ", adUnitIds));
	}

	public static void CreateBanner(string adUnitId, AdPosition position)
	{
		Banners[adUnitId] = true;
		Debug.Log("MoPub: banner " + adUnitId + " created at " + position);
		MoPubManager.RaiseAdLoaded(adUnitId, 50f);
	}

	public static void ShowBanner(string adUnitId, bool shouldShow)
	{
		if (!Banners.ContainsKey(adUnitId))
		{
			Debug.Log("MoPub: no banner " + adUnitId + " to " + (shouldShow ? "show" : "hide"));
			return;
		}
		Banners[adUnitId] = shouldShow;
		Debug.Log("MoPub: banner " + adUnitId + (shouldShow ? " shown" : " hidden"));
	}

	public static void DestroyBanner(string adUnitId)
	{
		if (Banners.Remove(adUnitId))
		{
			Debug.Log("MoPub: banner " + adUnitId + " destroyed");
		}
	}

	public static void RequestInterstitialAd(string adUnitId)
	{
		loadedInterstitials.Add(adUnitId);
		Debug.Log("MoPub: interstitial " + adUnitId + " loaded");
		MoPubManager.RaiseInterstitialLoaded(adUnitId);
	}

	public static void ShowInterstitialAd(string adUnitId)
	{
		if (!loadedInterstitials.Remove(adUnitId))
		{
			Debug.Log("MoPub: interstitial " + adUnitId + " not loaded");
			return;
		}
		Debug.Log("MoPub: interstitial " + adUnitId + " shown and closed");
		MoPubManager.RaiseInterstitialShown(adUnitId);
		MoPubManager.RaiseInterstitialDismissed(adUnitId);
	}

	public static void LoadConsentDialog()
	{
		Debug.Log("MoPub: consent dialog loaded");
	}

	// The player consents in the dialog: the SDK records it and raises the change on the next frame.
	public static void ShowConsentDialog()
	{
		Consent.Status old = CurrentConsentStatus;
		EngineHost.Notice("consent", "MoPub consent dialog shown (status " + old + ")");
		if (old != Consent.Status.Consented)
		{
			File.WriteAllText(ConsentFile, Consent.Status.Consented.ToString());
			ServiceLater.Run(() => MoPubManager.RaiseConsentStatusChanged(old, Consent.Status.Consented, true));
		}
	}
}

public class MoPub : MoPubAndroid
{
}

