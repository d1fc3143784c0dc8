// The host's typed commands: frames N, wait S, tap Type[#k].method [args], key NAME, gui LABEL, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads one text command at a time and drives EngineHost with it: stepping frames, sending input
/// through Tap, PressKey and PressGui, or printing the scene's visible state through Show.
/// </summary>
public static class Commands
{
	/// <summary>
	/// Every tap, key and gui command is followed by this many frames, so that handlers queued by
	/// the input and any coroutines it starts can run before the next command is read; frames, wait
	/// and show add none.
	/// </summary>
	public const int FramesAfterInput = 5;

	// Registers the scene table and opens the first scene: the build's first, Preloader, or the one named (as the editor opens a scene).
	public static void Boot(string scene)
	{
		// Both the default for new threads and the current thread use the invariant culture, so
		// game code parses and prints numbers such as "1.5" the same way on every machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// With EngineHost.MainThread as the synchronization context, await continuations in game
		// code are posted back to the host's main thread and not to the thread pool.
		System.Threading.SynchronizationContext.SetSynchronizationContext(EngineHost.MainThread);
		// The table has to be registered before LoadScene, because LoadScene looks up the scene's
		// builder by name.
		SceneTable.Register();
		SceneManager.LoadScene(scene ?? "Preloader");
	}

	public static void Frames(int n)
	{
		// Stops early once a frame asks to quit; an n of zero or less runs no frame.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
		{
			EngineHost.Frame();
		}
	}

	/// <summary>Runs one command; false when the host should end.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		line = line.Trim();
		// Blank lines and '#' comment lines do nothing and keep the host running.
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return true;
		}
		// The line is split into at most two parts, the command word and the rest, so the rest
		// keeps its inner spaces for tap's arguments.
		string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "frames":
				Frames(int.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "wait":
				// Seconds become whole frames at the current deltaTime: with a deltaTime of 0.02,
				// "wait 1.5" runs 75 frames and "wait 0.05" gives 2.5, rounded up to 3.
				Frames((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / Time.deltaTime));
				break;
			case "tap":
				Tap(rest, output);
				Frames(FramesAfterInput);
				break;
			case "key":
				// Enum.Parse without ignoreCase matches case, so the name must be written exactly
				// as the KeyCode member, such as "key Escape".
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				Frames(FramesAfterInput);
				break;
			case "gui":
				EngineHost.PressGui(rest);
				Frames(FramesAfterInput);
				break;
			case "show":
				Show(output);
				break;
			case "quit":
				return false;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				break;
		}
		// Any other command keeps the host running unless one of its frames asked to quit.
		return !EngineHost.QuitRequested;
	}

	/// <summary>Type[#k].method [args]: calls a public method of the k-th (from 0) active component of that type; Type[#k].onClick presses the Button on its object.</summary>
	public static void Tap(string spec, TextWriter output)
	{
		string[] parts = spec.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string target = parts[0];
		// The method name is whatever follows the last dot: "Store#1.Buy 3" gives the type part
		// "Store#1" and the method "Buy".
		int dot = target.LastIndexOf('.');
		string typeName = target.Substring(0, dot);
		string methodName = target.Substring(dot + 1);
		int index = 0;
		// An optional "#k" on the type part picks the k-th match counting from 0; without it the
		// first match is used.
		int hash = typeName.IndexOf('#');
		if (hash >= 0)
		{
			index = int.Parse(typeName.Substring(hash + 1), CultureInfo.InvariantCulture);
			typeName = typeName.Substring(0, hash);
		}
		// Compares the runtime type's short name only, so a subclass does not match its base
		// class's name; matches come in ActiveComponents order.
		List<Component> found = ActiveComponents().Where(c => c.GetType().Name == typeName).ToList();
		if (index >= found.Count)
		{
			output.WriteLine("tap: no active " + typeName + (hash >= 0 ? "#" + index : ""));
			return;
		}
		Component component = found[index];
		// Arguments are split on spaces with no quoting, so no single argument can contain a
		// space.
		string[] args = parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
			.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length && m.GetParameters().Length >= args.Length);
		// The Button fallback is used only when no public method called onClick fits the
		// arguments.
		if (method == null && methodName == "onClick" && component.GetComponent<Button>() != null)
		{
			// The object's own Button, pressed (its listeners may be private, as the shop thumbnails' are).
			EngineHost.Click(component.GetComponent<Button>());
			return;
		}
		if (method == null)
		{
			output.WriteLine("tap: " + typeName + " has no public method " + methodName + " taking " + args.Length + " argument(s)");
			return;
		}
		ParameterInfo[] ps = method.GetParameters();
		object[] values = new object[ps.Length];
		for (int i = 0; i < ps.Length; i++)
		{
			// Arguments fill parameters by position; parameters after the last given argument get
			// their declared defaults.
			values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
		}
		EngineHost.RunAsInput(() =>
		{
			try
			{
				object result = method.Invoke(method.IsStatic ? null : component, values);
				// Calling a method that returns IEnumerator only creates the iterator, so it is
				// started as a coroutine on the component to make its body run.
				if (result is System.Collections.IEnumerator routine && component is MonoBehaviour behaviour)
				{
					behaviour.StartCoroutine(routine);
				}
			}
			catch (TargetInvocationException e)
			{
				// Reflection wraps the game's exception; the inner one is logged so the output
				// shows the game's own error and stack.
				EngineHost.LogException(e.InnerException);
			}
		});
	}

	private static object Convert(string value, Type type)
	{
		if (type.IsEnum)
		{
			// Enum arguments are given by member name and matched with case.
			return Enum.Parse(type, value);
		}
		// Other arguments convert with the invariant culture, so "0.5" becomes 0.5 for a float
		// parameter.
		return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	private static IEnumerable<Component> ActiveComponents()
	{
		foreach (GameObject go in EngineHost.SceneObjects())
		{
			// Skips destroyed objects and objects not active in the hierarchy; on active objects,
			// every component is returned, disabled ones and Transform included.
			if (go != null && go.activeInHierarchy)
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					yield return c;
				}
			}
		}
	}

	public static string PathOf(Transform t)
	{
		string path = t.name;
		for (Transform p = t.parent; p != null; p = p.parent)
		{
			// Prepends each ancestor, so a label under Canvas/Panel yields "Canvas/Panel/Label".
			path = p.name + "/" + path;
		}
		return path;
	}

	/// <summary>Loaded scenes, every active Text and InputField with its path, then the last toast, alert and URL.</summary>
	public static void Show(TextWriter output)
	{
		List<string> scenes = new List<string>();
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			scenes.Add(SceneManager.GetSceneAt(i).name);
		}
		output.WriteLine("scenes: " + string.Join(", ", scenes) + " (active: " + SceneManager.GetActiveScene().name + ")");
		// Lists root objects grouped by scene name, each with the type names of its components
		// other than Transform.
		foreach (IGrouping<string, GameObject> scene in EngineHost.SceneObjects().Where(go => go != null && go.transform.parent == null).GroupBy(go => go.scene.name))
		{
			output.WriteLine("  " + scene.Key + ": " + string.Join(", ", scene.Select(go => go.name + "[" + string.Join(" ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name)) + "]")));
		}
		foreach (Component c in ActiveComponents())
		{
			// Text shows only when enabled, while an InputField shows whatever its enabled state.
			if (c is Text text && text.enabled)
			{
				output.WriteLine("  " + PathOf(c.transform) + ": " + text.text);
			}
			else if (c is InputField field)
			{
				output.WriteLine("  " + PathOf(c.transform) + " [input]: " + field.text);
			}
		}
		foreach (string kind in new[] { "toast", "alert", "url" })
		{
			// Prints only the notice kinds that have been recorded.
			if (EngineHost.LastNotices.TryGetValue(kind, out string text))
			{
				output.WriteLine("last " + kind + ": " + text);
			}
		}
	}
}
