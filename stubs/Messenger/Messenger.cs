// Stand-in for the C# Messenger event hub: a table of listeners by message name, Broadcast, permanent messages and Cleanup.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback<T>(T arg1);

public static class Messenger
{
	// The listener table: message name -> combined Callback delegates.
	public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static readonly List<string> permanentMessages = new List<string>();
	static readonly object gate = new object();

	public static void MarkAsPermanent(string eventType)
	{
		lock (gate)
		{
			if (!permanentMessages.Contains(eventType))
			{
				permanentMessages.Add(eventType);
			}
		}
	}

	// Drops every message's listeners except the permanent ones.
	public static void Cleanup()
	{
		lock (gate)
		{
			List<string> remove = new List<string>();
			foreach (string key in eventTable.Keys)
			{
				if (!permanentMessages.Contains(key))
				{
					remove.Add(key);
				}
			}
			foreach (string key in remove)
			{
				eventTable.Remove(key);
			}
		}
	}

	public static void AddListener<T>(string eventType, Callback<T> handler)
	{
		lock (gate)
		{
			eventTable.TryGetValue(eventType, out Delegate d);
			if (d != null && !(d is Callback<T>))
			{
				throw new InvalidOperationException("Messenger: listener for \"" + eventType + "\" has type " + typeof(Callback<T>).Name + ", but the message has listeners of type " + d.GetType().Name);
			}
			eventTable[eventType] = Delegate.Combine(d, handler);
		}
	}

	public static void RemoveListener<T>(string eventType, Callback<T> handler)
	{
		lock (gate)
		{
			if (eventTable.TryGetValue(eventType, out Delegate d))
			{
				d = Delegate.Remove(d, handler);
				if (d == null)
				{
					eventTable.Remove(eventType);
				}
				else
				{
					eventTable[eventType] = d;
				}
			}
		}
	}

	// With no listener the message is only logged.
	public static void Broadcast<T>(string eventType, T arg1)
	{
		Delegate d;
		lock (gate)
		{
			eventTable.TryGetValue(eventType, out d);
		}
		if (d == null)
		{
			Debug.Log("Messenger: \"" + eventType + "\" (" + arg1 + ") has no listener");
			return;
		}
		if (!(d is Callback<T> callback))
		{
			throw new InvalidOperationException("Messenger: \"" + eventType + "\" was broadcast with " + typeof(T).Name + ", but its listeners are " + d.GetType().Name);
		}
		callback(arg1);
	}
}
