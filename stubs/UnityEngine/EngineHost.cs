// Stand-in for the Unity player loop, driven by the host: folders and settings, scene table, frames, input feed, notices, log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		internal static readonly List<Component> deferred = new List<Component>();
		internal static readonly Stack<SceneData> building = new Stack<SceneData>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<string> guiLabels = new List<string>();
		static readonly Dictionary<string, string> notices = new Dictionary<string, string>();
		// Unity's main-thread synchronization context: what is posted to it runs in the next frame, after Update.
		public static readonly SynchronizationContext MainThread = new FrameContext();
		static readonly Queue<(SendOrPostCallback call, object state)> posts = new Queue<(SendOrPostCallback, object)>();

		/// <summary>
		/// Send is not overridden, so it runs the callback at once on the calling thread, unlike
		/// Unity's context, which hands a call from another thread to the main thread and waits for
		/// it.
		/// </summary>
		sealed class FrameContext : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state)
			{
				lock (posts)
				{
					posts.Enqueue((d, state));
				}
			}
		}

		internal static int deferDepth;
		internal static bool inFrame, inEndOfFrame;

		public static TextWriter Log { get; set; } = Console.Error;

		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static bool QuitRequested { get; private set; }

		public static IReadOnlyDictionary<string, string> LastNotices => notices;

		public static string DataDir
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = string.IsNullOrEmpty(dir) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : dir;
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		// GAME_RESOURCES, else the Resources/ folder beside Game.csproj, looked for upwards from the current and the program folder.
		public static string ResourcesDir
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(dir))
				{
					return dir;
				}
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				{
					for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					{
						string res = Path.Combine(d.FullName, "Resources");
						if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(res))
						{
							return res;
						}
					}
				}
				return null;
			}
		}

		public static string Server
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("GAME_SERVER");
				return string.IsNullOrEmpty(s) ? null : s;
			}
		}

		public static void RegisterScene(string name, Action build) => SceneManager.Register(name, build);

		// A new asset GameObject outside every scene (each scene build makes its prefabs anew): no life cycle until cloned with Instantiate.
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name) { placeholder = true };
			go.SetScene(null);
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			return objects.FindAll(go => !go.destroyed && go.sceneData != null);
		}

		public static void PressKey(KeyCode k) => keys.Add(k);

		public static bool KeyDown(KeyCode k) => keys.Contains(k);

		public static void PressGui(string label) => guiLabels.Add(label);

		public static bool TakeGui(string label) => guiLabels.Remove(label);

		public static void Notice(string kind, string text)
		{
			notices[kind] = text;
			Log.WriteLine("[" + kind + "] " + text);
		}

		public static void LogException(Exception e)
		{
			Exceptions.Add(e);
			Log.WriteLine("Exception: " + e);
		}

		internal static void RequestQuit() => QuitRequested = true;

		// Runs the host's input (a tap) as Unity runs a button's listener, inside a frame: the scene loads and
		// unloads it asks for happen at the end of the next frame, not at once.
		public static void RunAsInput(Action action)
		{
			bool was = inFrame;
			inFrame = true;
			try
			{
				action();
			}
			finally
			{
				inFrame = was;
			}
		}

		// A player's tap on a button, as Unity's event system sends it: nothing when the button is inactive or not
		// interactable; an exception from a listener is logged and the game goes on.
		public static void Click(UI.Button button)
		{
			if (!button.interactable || !button.enabled || !button.gameObject.activeInHierarchy)
			{
				return;
			}
			RunAsInput(() =>
			{
				try
				{
					button.onClick.Invoke();
				}
				catch (Exception e)
				{
					LogException(e);
				}
			});
		}

		// One frame: Start, FixedUpdate, Update, Invokes, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, scene loads, Destroys.
		public static void Frame()
		{
			if (inFrame)
			{
				return;
			}
			inFrame = true;
			try
			{
				Time.Advance();
				foreach (MonoBehaviour mb in pendingStarts.ToArray())
				{
					if (mb.destroyed || mb.started)
					{
						pendingStarts.Remove(mb);
					}
					else if (mb.enabled && mb.go.activeInHierarchy && !Marked(mb))
					{
						pendingStarts.Remove(mb);
						mb.RunStart();
					}
				}
				// FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero
				// or more times per frame by the fixed time step.
				Each(h => h.FixedUpdate);
				Each(h => h.Update);
				RunInvokes();
				RunPosts();
				RunCoroutines(false);
				Each(h => h.LateUpdate);
				Each(h => h.OnGUI);
				inEndOfFrame = true;
				RunCoroutines(true);
				inEndOfFrame = false;
				SceneManager.ProcessQueue();
				RunDestroys();
			}
			finally
			{
				inFrame = inEndOfFrame = false;
				keys.Clear();
				guiLabels.Clear();
				behaviours.RemoveAll(b => b.destroyed);
				objects.RemoveAll(g => g.destroyed);
				coroutines.RemoveAll(c => c.done);
			}
		}

		// Tests: destroys everything and clears time, scenes, input, notices and exceptions (the scene table stays).
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.rt.parentT == null)
				{
					DestroyNow(go);
				}
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			pendingStarts.Clear();
			deferred.Clear();
			building.Clear();
			invokes.Clear();
			destroys.Clear();
			posts.Clear();
			keys.Clear();
			guiLabels.Clear();
			notices.Clear();
			Exceptions.Clear();
			deferDepth = 0;
			inFrame = inEndOfFrame = false;
			QuitRequested = false;
			Time.now = 0;
			Time.frames = 0;
			SceneManager.ResetState();
			PlayerPrefs.ResetCache();
		}

		static bool Marked(MonoBehaviour mb)
		{
			for (Transform t = mb.go.rt; t != null; t = t.parentT)
			{
				if (t.go.markedForDestroy)
				{
					return true;
				}
			}
			return mb.markedForDestroy;
		}

		static void Each(Func<Hooks, MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				MethodInfo m = pick(mb.H);
				if (m != null && mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
				{
					mb.Call(m);
				}
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy)
				{
					c.Stop();
					continue;
				}
				bool go;
				try
				{
					go = c.CanResume(endOfFrame);
				}
				catch (Exception e)
				{
					LogException(e);
					c.Stop();
					continue;
				}
				if (go)
				{
					c.Step();
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.now + time, rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string name)
		{
			foreach (InvokeEntry e in invokes)
			{
				if (e.owner == owner && e.name == name)
				{
					e.cancelled = true;
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		static void RunPosts()
		{
			(SendOrPostCallback call, object state)[] due;
			lock (posts)
			{
				due = posts.ToArray();
				posts.Clear();
			}
			foreach ((SendOrPostCallback call, object state) in due)
			{
				try
				{
					call(state);
				}
				catch (Exception e)
				{
					LogException(e);
				}
			}
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				for (int n = 0; n < 100 && !e.cancelled && Time.now + 1e-6 >= e.due; n++)
				{
					if (e.owner.destroyed)
					{
						e.cancelled = true;
						break;
					}
					if (e.rate <= 0f)
					{
						e.cancelled = true;
					}
					else
					{
						e.due += e.rate;
					}
					MethodInfo m = Hooks.Find(e.owner.GetType(), e.name, 0);
					if (m == null)
					{
						Log.WriteLine("Error: Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
						e.cancelled = true;
						break;
					}
					e.owner.Call(m);
				}
			}
			invokes.RemoveAll(e => e.cancelled);
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (t <= 0f)
			{
				obj.markedForDestroy = true;
			}
			destroys.Add((obj, Time.now + t));
		}

		static void RunDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<(Object obj, double due)> due = destroys.FindAll(d => Time.now + 1e-6 >= d.due);
				if (due.Count == 0)
				{
					break;
				}
				destroys.RemoveAll(d => Time.now + 1e-6 >= d.due);
				foreach ((Object obj, double _) in due)
				{
					DestroyNow(obj);
				}
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o))
			{
				return;
			}
			if (o is GameObject go)
			{
				if (go.activeInHierarchy)
				{
					ActiveChanged(go, false);
				}
				DestroyTree(go);
				go.rt.parentT?.children.Remove(go.rt);
				go.rt.parentT = null;
			}
			else if (o is Transform)
			{
				Log.WriteLine("Error: Destroying the transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					mb.StopAllCoroutines();
					mb.Disable();
					if (mb.awoken)
					{
						mb.Message(mb.H.OnDestroy);
					}
				}
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else
			{
				o.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.destroyed)
				{
					mb.StopAllCoroutines();
					mb.Disable();
					if (mb.awoken)
					{
						mb.Message(mb.H.OnDestroy);
					}
				}
			}
			foreach (Transform child in go.rt.children.ToArray())
			{
				DestroyTree(child.go);
			}
			foreach (Component c in go.components)
			{
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		internal static SceneData NewObjectScene => building.Count > 0 ? building.Peek() : SceneManager.Active;

		internal static bool IsEngineType(Type t) => t.Namespace != null && t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);

		// A new component: its life cycle starts now on an active object, or after the scene build / clone that is running.
		internal static void Added(Component c)
		{
			if (deferDepth > 0)
			{
				deferred.Add(c);
			}
			else
			{
				(c as MonoBehaviour)?.Wake();
			}
		}

		internal static void EndDefer()
		{
			if (--deferDepth > 0)
			{
				return;
			}
			Component[] list = deferred.ToArray();
			deferred.Clear();
			foreach (Component c in list)
			{
				(c as MonoBehaviour)?.Wake();
			}
		}

		// The object (and its children that follow it) became active or inactive in the hierarchy.
		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					if (!active)
					{
						mb.StopAllCoroutines();
						mb.Disable();
					}
					else if (deferDepth > 0)
					{
						deferred.Add(mb);
					}
					else
					{
						mb.Wake();
					}
				}
			}
			foreach (Transform child in go.rt.children.ToArray())
			{
				if (child.go.activeSelf && child.go.activeInHierarchy == active)
				{
					ActiveChanged(child.go, active);
				}
			}
		}
	}
}
