// Stand-in for the ironSource Unity SDK (plain, not rebuilt): initialisation succeeds, a rewarded video is always available, is "shown" and rewards the placement asked.
using System;
using UnityEngine;

public class IronSource
{
	static readonly IronSource agent = new IronSource();

	public static IronSource Agent
	{
		get { return agent; }
	}

	public void setUserId(string userId)
	{
		Debug.Log("ironSource: user id " + userId);
	}

	public void init(string appKey, params string[] adUnits)
	{
		Debug.Log("ironSource: initialised with app key " + appKey + " for " + string.Join(", ", adUnits));
		IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(true);
	}

	public void validateIntegration()
	{
		Debug.Log("ironSource: integration valid");
	}

	public void setAdaptersDebug(bool enabled)
	{
		Debug.Log("ironSource: adapters debug " + enabled);
	}

	public void setConsent(bool consent)
	{
		Debug.Log("ironSource: consent " + consent);
	}

	public bool isRewardedVideoAvailable()
	{
		return true;
	}

	// The video plays to its end at once: opened, started, ended, rewarded for the placement asked, closed.
	public void showRewardedVideo(string placementName)
	{
		// All five events fire before this call returns and the reward name is always "Virtual
		// Item", unlike the SDK, which raises them as the video plays and reports the placement's
		// configured reward.
		Debug.Log("ironSource: rewarded video shown for placement " + placementName);
		IronSourceEvents.RaiseRewardedVideoAdOpened();
		IronSourceEvents.RaiseRewardedVideoAdStarted();
		IronSourceEvents.RaiseRewardedVideoAdEnded();
		IronSourceEvents.RaiseRewardedVideoAdRewarded(new IronSourcePlacement(placementName, "Virtual Item"));
		IronSourceEvents.RaiseRewardedVideoAdClosed();
	}
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
}

public class IronSourcePlacement
{
	readonly string placementName;
	readonly string rewardName;

	public IronSourcePlacement(string placementName, string rewardName)
	{
		this.placementName = placementName;
		this.rewardName = rewardName;
	}

	public string getPlacementName()
	{
		return this.placementName;
	}

	public string getRewardName()
	{
		return this.rewardName;
	}
}

public class IronSourceError
{
	readonly int code;
	readonly string description;

	public IronSourceError(int errorCode, string errorDescription)
	{
		this.code = errorCode;
		this.description = errorDescription;
	}

	public int getCode()
	{
		return this.code;
	}

	public string getDescription()
	{
		return this.description;
	}
}
