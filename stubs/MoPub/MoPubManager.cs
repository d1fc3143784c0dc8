// Stand-in for the MoPub SDK's MoPubManager (plain): the static events the scripts subscribe to.
#pragma warning disable 0067 // events the scripts subscribe to that the stand-in never raises
using System;

public static class MoPubManager
{
	public static event Action<string> OnSdkInitializedEvent;
	public static event Action<MoPubBase.Consent.Status, MoPubBase.Consent.Status, bool> OnConsentStatusChangedEvent;
	public static event Action<string, float> OnAdLoadedEvent;
	/// <summary>
	/// No Raise helper exists for failures, clicks, expand, collapse or expiry, so those handlers
	/// never run here, whereas the SDK raises them on such ad callbacks.
	/// </summary>
	public static event Action<string, string> OnAdFailedEvent;
	public static event Action<string> OnAdClickedEvent;
	public static event Action<string> OnAdExpandedEvent;
	public static event Action<string> OnAdCollapsedEvent;
	public static event Action<string> OnInterstitialLoadedEvent;
	public static event Action<string, string> OnInterstitialFailedEvent;
	public static event Action<string> OnInterstitialShownEvent;
	public static event Action<string> OnInterstitialClickedEvent;
	public static event Action<string> OnInterstitialDismissedEvent;
	public static event Action<string> OnInterstitialExpiredEvent;

	internal static void RaiseSdkInitialized(string adUnitId)
	{
		if (OnSdkInitializedEvent != null) OnSdkInitializedEvent(adUnitId);
	}

	internal static void RaiseConsentStatusChanged(MoPubBase.Consent.Status oldStatus, MoPubBase.Consent.Status newStatus, bool canCollectPersonalInfo)
	{
		if (OnConsentStatusChangedEvent != null) OnConsentStatusChangedEvent(oldStatus, newStatus, canCollectPersonalInfo);
	}

	internal static void RaiseAdLoaded(string adUnitId, float height)
	{
		if (OnAdLoadedEvent != null) OnAdLoadedEvent(adUnitId, height);
	}

	internal static void RaiseInterstitialLoaded(string adUnitId)
	{
		if (OnInterstitialLoadedEvent != null) OnInterstitialLoadedEvent(adUnitId);
	}

	internal static void RaiseInterstitialShown(string adUnitId)
	{
		if (OnInterstitialShownEvent != null) OnInterstitialShownEvent(adUnitId);
	}

	internal static void RaiseInterstitialDismissed(string adUnitId)
	{
		if (OnInterstitialDismissedEvent != null) OnInterstitialDismissedEvent(adUnitId);
	}
}
