/*
 * Keeps one persistent instance that sets the current date from a world-clock web feed or from the
 * device clock, and derives day counts from dates stored in PlayerPrefs. After a successful fetch,
 * it also works out the seconds left on each promotion offer, counts the offers still running and
 * asks the main menu to refresh its upsell popup. Once the retry limit is used up, it falls back
 * to the device clock. An exception while handling the fetched response is caught and ends the
 * attempt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DateMaster : MonoBehaviour {

	DateTime currentDate;
	DateTime oldDate;
	DateTime installationDay;
    public static DateMaster instance;
	public NiobiumStudios.WorldClock worldClock;
	public delegate void OnInitialize(bool error = false,string errorMessage = "");
	public bool useWorldClockApi = true;
	public string worldClockUrl = "http://s01.timefeed.example/feeds/utcnow";
	public string worldClockFMT = "yyyy-MM-dd'T'HH:mmzzz";

	public int maxRetries = 3;
	int connectrionRetries;
	public bool isErrorConnect;

	public string errorMessage;
	public DateTime now;
	public bool isInitialized;

	void Awake()
	{
		// A second copy created when a scene reloads destroys itself, so only the first instance
		// carries across scene changes.
		if(instance !=null)
		{
			Destroy(this.gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (this.gameObject);

	}

	// Use this for initialization
	void Start () {

		if (useWorldClockApi)
			StartCoroutine(InitializeDate());
		else {
			if (!PlayerPrefs.HasKey ("DateString"))
				PlayerPrefs.SetString("DateString", System.DateTime.Now.ToBinary().ToString());
			currentDate = DateTime.Now;
			oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("DateString", System.DateTime.Now.ToBinary().ToString())));
			print ("oldDate: " + oldDate);
			TimeSpan replayTimeSpan;
			replayTimeSpan = currentDate.Subtract (oldDate);
			print ("Difference: "+replayTimeSpan);
			returnDays ();
		}
	}

	public double ConsecutiveDays(){
		// Compares calendar dates only. With no lastSavedDateString key the stored date defaults
		// to today, and the result is 0.
		DateTime lastSavedDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("lastSavedDateString", System.DateTime.Now.Date.ToBinary().ToString())));
		double calenderDays = ((System.DateTime.Now.Date - lastSavedDate).TotalDays);
		return (int)calenderDays;
	}

	public double returnDays(){
		double days = (currentDate-oldDate).TotalDays;
		// The first day counts as day 1: 36 hours after DateString gives 1.5 + 1 = 2.5, which
		// truncates to 2.
		return (int)(days + 1);
	}
	public double returnInstallationDay(){
		installationDay = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("installDay", System.DateTime.Now.ToBinary().ToString())));
		double days = (currentDate-installationDay).TotalDays;
		return (int)(days + 1);
	}
	/// <summary>
	/// Holds one entry per offer: handlePromotionTimer writes index i - 1 for sequence key i.
	/// </summary>
	public static double[] specialOfferSeconds = new double[6];
	public IEnumerator InitializeDate()
	{
		var www = new WWW(worldClockUrl);
		while (!www.isDone)
		{
			yield return null;
		}

		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			if (connectrionRetries < maxRetries)
			{
				connectrionRetries++;
				// Each failed fetch starts this coroutine again, nested, until connectrionRetries
				// reaches maxRetries. With maxRetries at 3 that makes four requests before the
				// fallback.
				yield return StartCoroutine(InitializeDate());
			}
			else
			{
				isErrorConnect = true;
				currentDate = DateTime.Now;
				if (!PlayerPrefs.HasKey ("DateString"))
					PlayerPrefs.SetString("DateString", currentDate.ToBinary().ToString());
				oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("DateString", System.DateTime.Now.ToBinary().ToString())));
				errorMessage = www.error;
				isInitialized = true;
				now = DateTime.Now;
			}

		}
		else
		{
			string result = www.text;
			try {
				worldClock = JsonUtility.FromJson<NiobiumStudios.WorldClock>(result);
				string cDT = worldClock.currentDateTime;
				now = DateTime.Parse(cDT);
				// Adds the device clock's current second, from 0 to 59, to the fetched time.
				now = now.AddSeconds(DateTime.Now.Second);
				string datetimeString = string.Format ("{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}:{5:D2}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
				currentDate = now;
				isInitialized = true;

				if (!PlayerPrefs.HasKey ("DateString"))
					PlayerPrefs.SetString("DateString", currentDate.ToBinary().ToString());
				oldDate = DateTime.FromBinary (Convert.ToInt64 (PlayerPrefs.GetString ("DateString", System.DateTime.Now.ToBinary().ToString())));
				TimeSpan replayTimeSpan;
				replayTimeSpan = currentDate.Subtract (oldDate);

				returnDays();
				handlePromotionTimer();
			}catch{
			}
		}
	}
	public void handlePromotionTimer(){
		try
		{
			PromotionsManager.runningOffer = 0;
			// UpsellSequence is read with the string keys "1", "2" and so on, so its keys must run
			// in order from 1.
			for (int i=1;i<=PromotionsManager.UpsellSequence.Count;i++){
				string endTime = (string)(PromotionsManager.UpsellSequence [i.ToString()]["end_time"]);
				PromotionsManager.offerEndTime[i -1] = System.DateTime.Parse(endTime);
				TimeSpan ts = (PromotionsManager.offerEndTime[i -1]-now);
				// The remaining seconds turn negative once end_time has passed, and only positive
				// values count as a running offer.
				specialOfferSeconds[i -1] = (double.Parse(ts.TotalSeconds.ToString()));
				PromotionsManager.TimerUpdated = true;
				if(specialOfferSeconds[i -1] > 0)
				{
					PromotionsManager.runningOffer++;
				}
			}
			// With no running offer, both upsell display values are set to 0 before the menu
			// refresh below.
			if(PromotionsManager.runningOffer <= 0)
			{
				PromotionsManager.FirebaseShowUpsellYOYO = 0;
				PromotionsManager.FirebaseShowUpsellInStore = 0;
			}
			if (MainMenuScript.instance != null) {
				MainMenuScript.instance.handleUpsellPopup ();
			}
		}catch{
		}	
	}
}
