// Stand-in for UnityEngine.Analytics (plain, not rebuilt): custom events are recorded and printed.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class AnalyticsEvent
	{
		static readonly object gate = new object();

		// Each event as "name{key=value, ...}", in the order sent.
		public static readonly List<string> CustomEvents = new List<string>();

		public static void Custom(string customEventName, IDictionary<string, object> eventData)
		{
			string line = customEventName + "{" + (eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, CultureInfo.InvariantCulture)))) + "}";
			lock (gate)
			{
				CustomEvents.Add(line);
			}
			Debug.Log("Unity Analytics: " + line);
		}
	}
}
