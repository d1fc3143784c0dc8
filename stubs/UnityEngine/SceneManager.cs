// Stand-in for UnityEngine.SceneManagement: scenes are built by the host's scene table; null scene references get blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		public string name;
		public int buildIndex;
		public bool isLoaded;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single, Additive
	}

	public struct Scene
	{
		internal SceneData data;

		public string name => this.data?.name;

		public bool isLoaded => this.data != null && this.data.isLoaded;
	}

	public static class SceneManager
	{
		sealed class Op
		{
			public string name;
			public bool additive, unload;
			public int readyFrame;
			public AsyncOperation async;
		}

		internal static readonly Dictionary<string, Action> table = new Dictionary<string, Action>();
		static readonly List<string> order = new List<string>();
		static readonly List<Op> queue = new List<Op>();
		static readonly List<SceneData> loaded = new List<SceneData>();
		static SceneData initial, active;
		internal static SceneData ddol;
		internal static int loadDepth;
		static bool processing;

		static SceneManager()
		{
			ResetState();
		}

		internal static SceneData Active => active;

		internal static bool Busy => EngineHost.inFrame || loadDepth > 0 || EngineHost.deferDepth > 0 || processing;

		public static int sceneCount => loaded.Count;

		public static Scene GetActiveScene() => new Scene { data = active };

		public static Scene GetSceneAt(int index) => new Scene { data = loaded[index] };

		public static Scene GetSceneByName(string name) => new Scene { data = loaded.Find(s => s.name == name) };

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Enqueue(new Op { name = sceneName, additive = mode == LoadSceneMode.Additive, readyFrame = Time.frames });
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			Op op = new Op { name = sceneName, additive = mode == LoadSceneMode.Additive, readyFrame = Time.frames + 1, async = new AsyncOperation { pending = true } };
			Enqueue(op);
			return op.async;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			if (!CanUnload(sceneName))
			{
				return null;
			}
			Op op = new Op { name = sceneName, unload = true, readyFrame = Time.frames, async = new AsyncOperation { pending = true } };
			Enqueue(op);
			return op.async;
		}

		public static bool UnloadScene(string sceneName)
		{
			return CanUnload(sceneName) && Unload(sceneName);
		}

		internal static void Register(string name, Action build)
		{
			if (!order.Contains(name))
			{
				order.Add(name);
			}
			table[name] = build;
		}

		static bool CanUnload(string sceneName)
		{
			if (loaded.Find(s => s.name == sceneName) == null)
			{
				return false;
			}
			if (loaded.Count == 1)
			{
				EngineHost.Log.WriteLine("Warning: Unloading the last loaded scene " + sceneName + " is not supported.");
				return false;
			}
			return true;
		}

		static void Enqueue(Op op)
		{
			queue.Add(op);
			if (!Busy)
			{
				ProcessQueue();
			}
		}

		// Runs the loads and unloads that are due (at once outside a frame, else at the end of the frame).
		internal static void ProcessQueue()
		{
			if (processing)
			{
				return;
			}
			processing = true;
			try
			{
				for (int guard = 0; guard < 100; guard++)
				{
					Op op = queue.Find(o => o.readyFrame <= Time.frames);
					if (op == null)
					{
						break;
					}
					queue.Remove(op);
					loadDepth++;
					try
					{
						if (op.unload)
						{
							Unload(op.name);
						}
						else
						{
							Load(op.name, op.additive);
						}
					}
					finally
					{
						loadDepth--;
					}
					if (op.async != null)
					{
						op.async.pending = false;
					}
				}
			}
			finally
			{
				processing = false;
			}
		}

		static void Load(string name, bool additive)
		{
			SceneData previous = active;
			if (!additive)
			{
				foreach (SceneData s in loaded.ToArray())
				{
					DestroySceneObjects(s);
					s.isLoaded = false;
				}
				loaded.Clear();
			}
			SceneData scene = new SceneData { name = name, buildIndex = order.IndexOf(name) };
			loaded.Add(scene);
			if (!additive)
			{
				active = scene;
			}
			// Unity refuses to load a scene it cannot find, but here a name missing from the table
			// still goes ahead. In single mode every loaded scene is destroyed, and an empty scene
			// with that name (build index -1) becomes active.
			if (!table.TryGetValue(name, out Action build))
			{
				EngineHost.Log.WriteLine("Error: Scene '" + name + "' couldn't be loaded because it is not in the scene table.");
			}
			EngineHost.deferDepth++;
			EngineHost.building.Push(scene);
			int start = EngineHost.deferred.Count;
			try
			{
				build?.Invoke();
			}
			catch (Exception e)
			{
				EngineHost.LogException(e);
			}
			try
			{
				for (int i = start, end = EngineHost.deferred.Count; i < end; i++)
				{
					Fill(EngineHost.deferred[i], EngineHost.deferred, start, 0);
				}
			}
			finally
			{
				EngineHost.building.Pop();
				scene.isLoaded = true;
				EngineHost.EndDefer();
			}
			// The first scene after start-up (or Reset) is not "loaded" in Unity's sense, so it gets no OnLevelWasLoaded.
			if (!additive && previous != initial)
			{
				foreach (MonoBehaviour mb in EngineHost.behaviours.ToArray())
				{
					if (mb.H.OnLevelWasLoaded != null && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
					{
						mb.Call(mb.H.OnLevelWasLoaded, scene.buildIndex);
					}
				}
			}
		}

		static bool Unload(string name)
		{
			SceneData scene = loaded.Find(s => s.name == name);
			if (scene == null)
			{
				return false;
			}
			DestroySceneObjects(scene);
			loaded.Remove(scene);
			scene.isLoaded = false;
			if (active == scene)
			{
				active = loaded.Count > 0 ? loaded[0] : initial;
			}
			return true;
		}

		static void DestroySceneObjects(SceneData scene)
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
			{
				if (!go.destroyed && go.sceneData == scene && go.rt.parentT == null)
				{
					EngineHost.DestroyNow(go);
				}
			}
		}

		internal static void ResetState()
		{
			queue.Clear();
			loaded.Clear();
			initial = active = new SceneData { name = "", buildIndex = -1, isLoaded = true };
			loaded.Add(initial);
			ddol = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1, isLoaded = true };
			loadDepth = 0;
			processing = false;
		}

		// A prefab's scripts get their placeholders once, before the first clone.
		internal static void FillPrefab(GameObject root)
		{
			if (root.filled)
			{
				return;
			}
			root.filled = true;
			List<Component> scope = new List<Component>();
			Collect(root, scope);
			for (int i = 0, end = scope.Count; i < end; i++)
			{
				Fill(scope[i], scope, 0, 0);
			}
		}

		static void Collect(GameObject g, List<Component> into)
		{
			into.AddRange(g.components);
			foreach (Transform child in g.rt.children)
			{
				Collect(child.go, into);
			}
		}

		// Every serialized field of a script that the table left null gets a blank placeholder (see DESIGN.md "Scene references").
		static void Fill(Component c, List<Component> scope, int from, int depth)
		{
			if (!Object.Alive(c))
			{
				return;
			}
			for (Type t = c.GetType(); t != null && !EngineHost.IsEngineType(t); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					{
						continue;
					}
					Type ft = f.FieldType;
					object v = f.GetValue(c);
					Type et = ft.IsArray && ft.GetArrayRank() == 1 ? ft.GetElementType()
						: ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
					if (et != null && Fillable(et))
					{
						IList list = (IList)v ?? (ft.IsArray ? Array.CreateInstance(et, 0) : (IList)Activator.CreateInstance(ft));
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] == null)
							{
								list[i] = Make(et, f.Name + "[" + i + "]", c, scope, from, depth);
							}
						}
						f.SetValue(c, list);
					}
					else if (v == null && Fillable(ft))
					{
						f.SetValue(c, Make(ft, f.Name, c, scope, from, depth));
					}
				}
			}
		}

		static bool Fillable(Type t) => typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && t != typeof(TextAsset);

		/// <summary>
		/// Unity leaves an unassigned object reference null. Here it gets a new child object, a
		/// matching script already in scope, or a blank asset; only an abstract type stays null.
		/// </summary>
		static object Make(Type t, string name, Component owner, List<Component> scope, int from, int depth)
		{
			if (t == typeof(GameObject) || typeof(Transform).IsAssignableFrom(t))
			{
				GameObject g = Child(owner, name);
				return t == typeof(GameObject) ? g : g.rt;
			}
			if (typeof(Component).IsAssignableFrom(t))
			{
				if (!EngineHost.IsEngineType(t))
				{
					for (int i = from; i < scope.Count; i++)
					{
						if (t.IsInstanceOfType(scope[i]) && Object.Alive(scope[i]))
						{
							return scope[i];
						}
					}
				}
				if (t.IsAbstract)
				{
					return null;
				}
				Component made = Child(owner, name).AddComponent(t);
				if (depth < 3)
				{
					Fill(made, scope, from, depth + 1);
				}
				return made;
			}
			if (t.IsAbstract)
			{
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		static GameObject Child(Component owner, string name)
		{
			GameObject g = new GameObject(name) { placeholder = true };
			g.rt.SetParent(owner.go.rt, false);
			return g;
		}
	}
}
