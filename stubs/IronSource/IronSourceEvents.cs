// Stand-in for the ironSource SDK's IronSourceEvents (plain): the static events the scripts subscribe to.
#pragma warning disable 0067 // events the scripts subscribe to that the stand-in never raises
using System;

public static class IronSourceEvents
{
	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	/// <summary>
	/// No Raise helper exists for the interstitial events, so their handlers never run in this
	/// stub, whereas the SDK raises them as interstitials load, show and close.
	/// </summary>
	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;

	internal static void RaiseRewardedVideoAvailabilityChanged(bool available)
	{
		if (onRewardedVideoAvailabilityChangedEvent != null) onRewardedVideoAvailabilityChangedEvent(available);
	}

	internal static void RaiseRewardedVideoAdOpened()
	{
		if (onRewardedVideoAdOpenedEvent != null) onRewardedVideoAdOpenedEvent();
	}

	internal static void RaiseRewardedVideoAdStarted()
	{
		if (onRewardedVideoAdStartedEvent != null) onRewardedVideoAdStartedEvent();
	}

	internal static void RaiseRewardedVideoAdEnded()
	{
		if (onRewardedVideoAdEndedEvent != null) onRewardedVideoAdEndedEvent();
	}

	internal static void RaiseRewardedVideoAdRewarded(IronSourcePlacement placement)
	{
		if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement);
	}

	internal static void RaiseRewardedVideoAdClosed()
	{
		if (onRewardedVideoAdClosedEvent != null) onRewardedVideoAdClosedEvent();
	}
}
