// Stand-in for UnityEngine.GameObject: components, activation, Find; its transform is always a RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[ThreadStatic]
		internal static GameObject adding;
		internal readonly List<Component> components = new List<Component>();
		internal SceneData sceneData;
		internal bool activeSelfValue = true;
		// Made by the placeholder filler or as a prefab: answers GetComponent of a missing engine type by adding it.
		internal bool placeholder;
		internal bool filled;
		internal readonly RectTransform rt;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			this.sceneData = EngineHost.NewObjectScene;
			EngineHost.objects.Add(this);
			this.rt = (RectTransform)this.AddComponent(typeof(RectTransform));
		}

		public Transform transform => this.destroyed ? throw MissingReferenceException.For(this) : this.rt;

		public GameObject gameObject => this;

		public UnityEngine.SceneManagement.Scene scene => new UnityEngine.SceneManagement.Scene { data = this.sceneData };

		/// <summary>
		/// Any string is taken as a tag here; Unity throws when the tag is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool CompareTag(string tag) => this.tag == tag;

		public bool activeSelf
		{
			get { return this.activeSelfValue; }
			internal set { this.activeSelfValue = value; }
		}

		// Active in a scene (prefab assets are not) with every parent active.
		public bool activeInHierarchy => this.sceneData != null && !this.destroyed && this.ActiveChain;

		internal bool ActiveChain
		{
			get
			{
				for (Transform t = this.rt; t != null; t = t.parentT)
				{
					if (!t.go.activeSelfValue)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (this.activeSelfValue == value || this.destroyed)
			{
				return;
			}
			bool before = this.activeInHierarchy;
			this.activeSelfValue = value;
			if (before != this.activeInHierarchy)
			{
				EngineHost.ActiveChanged(this, !before);
			}
		}

		/// <summary>
		/// Only whole names are compared here; Unity also takes a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.activeInHierarchy && go.name == name)
				{
					return go;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

		internal Component AddComponent(Type type)
		{
			GameObject previous = adding;
			adding = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				adding = previous;
			}
			c.go = this;
			this.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				EngineHost.behaviours.Add(mb);
			}
			EngineHost.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)this.GetComponent(typeof(T));

		internal Component GetComponent(Type type)
		{
			foreach (Component c in this.components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return this.AutoAdd(type);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in this.components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() => (T)(object)(FindInChildren(this, typeof(T)) ?? this.AutoAdd(typeof(T)));

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in this.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					received |= mb.CallByName(methodName, value);
				}
			}
			if (!received)
			{
				EngineHost.Log.WriteLine("Error: SendMessage " + methodName + " has no receiver!");
			}
		}

		static Component FindInChildren(GameObject g, Type type)
		{
			if (!g.ActiveChain)
			{
				return null;
			}
			foreach (Component c in g.components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			foreach (Transform child in g.rt.children)
			{
				Component c = FindInChildren(child.go, type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}

		static void CollectInChildren<T>(GameObject g, List<T> found)
		{
			if (!g.ActiveChain)
			{
				return;
			}
			foreach (Component c in g.components)
			{
				if (c is T t)
				{
					found.Add(t);
				}
			}
			foreach (Transform child in g.rt.children)
			{
				CollectInChildren(child.go, found);
			}
		}

		// A placeholder gains a missing engine component on request; game scripts are never made up.
		Component AutoAdd(Type type)
		{
			if (!this.placeholder || this.destroyed || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || !EngineHost.IsEngineType(type))
			{
				return null;
			}
			return this.AddComponent(type);
		}

		// Moves this object and its children to a scene (null: a prefab asset).
		internal void SetScene(SceneData scene)
		{
			this.sceneData = scene;
			foreach (Transform child in this.rt.children)
			{
				child.go.SetScene(scene);
			}
		}
	}
}
