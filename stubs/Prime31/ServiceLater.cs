// Stand-in helper for the SDK stand-ins: runs a service's answer on the next engine frame, as the real services answer later.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class ServiceLater
{
	static readonly List<Action> queue = new List<Action>();
	static ServiceLaterRunner runner;

	public static void Run(Action action)
	{
		if (runner == null)
		{
			// A new runner means a fresh engine (first use, or after EngineHost.Reset): answers queued for the old one are dropped.
			queue.Clear();
			GameObject go = new GameObject("ServiceCallbacks");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<ServiceLaterRunner>();
		}
		queue.Add(action);
	}

	internal static void Flush()
	{
		// One at a time, removed before running, so an answer that throws leaves the rest for the next frame.
		for (int n = queue.Count; n > 0 && queue.Count > 0; n--)
		{
			Action action = queue[0];
			queue.RemoveAt(0);
			action();
		}
	}
}

internal class ServiceLaterRunner : MonoBehaviour
{
	void Update()
	{
		ServiceLater.Flush();
	}
}
