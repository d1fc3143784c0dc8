// Stand-in for Firebase Analytics (plain, not rebuilt): events and user properties are recorded and printed.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
	public class Parameter
	{
		public readonly string Name;
		public readonly object Value;

		public Parameter(string parameterName, string parameterValue)
		{
			this.Name = parameterName;
			this.Value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			this.Name = parameterName;
			this.Value = parameterValue;
		}

		public Parameter(string parameterName, double parameterValue)
		{
			this.Name = parameterName;
			this.Value = parameterValue;
		}

		public override string ToString()
		{
			return this.Name + "=" + System.Convert.ToString(this.Value, CultureInfo.InvariantCulture);
		}
	}

	public static class FirebaseAnalytics
	{
		public const string EventLogin = "login";

		static readonly object gate = new object();

		// Each event as "name" or "name{key=value, ...}", in the order logged.
		public static readonly List<string> LoggedEvents = new List<string>();
		public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

		public static void LogEvent(string name)
		{
			Record(name);
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			Record(parameters.Length == 0 ? name : name + "{" + string.Join(", ", parameters.Select(p => p.ToString())) + "}");
		}

		/// <summary>
		/// Stored and printed only, where Firebase sends the property to Analytics.
		/// </summary>
		public static void SetUserProperty(string name, string property)
		{
			lock (gate)
			{
				UserProperties[name] = property;
			}
			Debug.Log("Firebase Analytics: user property " + name + "=" + property);
		}

		/// <summary>
		/// Only kept in LoggedEvents and printed here; Firebase sends logged events to its
		/// Analytics service.
		/// </summary>
		static void Record(string line)
		{
			lock (gate)
			{
				LoggedEvents.Add(line);
			}
			Debug.Log("Firebase Analytics: " + line);
		}
	}
}
