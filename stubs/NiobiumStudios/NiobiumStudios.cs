// Stand-in for the Daily Rewards asset (NiobiumStudios): the world-clock reply read by JsonUtility, and the rewards window component.
using System;
using UnityEngine;

namespace NiobiumStudios
{
	// The world-clock feed's JSON, e.g. {"currentDateTime":"2024-05-01T12:30Z"}.
	[Serializable]
	public class WorldClock
	{
		public string currentDateTime;
	}

	// The daily-rewards window: only its canvas is shown and hidden by the scripts.
	public class DailyRewardsInterface : MonoBehaviour
	{
		public Canvas canvas;
	}
}
