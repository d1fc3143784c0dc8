// Stand-in for UnityEngine.Object: names, destroyed-is-null equality, Instantiate (hierarchy clone), Destroy, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;
		internal bool markedForDestroy;

		public string name
		{
			get
			{
				Component c = this as Component;
				return c == null ? this.objName : c.go == null ? "" : c.go.objName;
			}
			set
			{
				Component c = this as Component;
				if (c == null)
				{
					this.objName = value;
				}
				else if (c.go != null)
				{
					c.go.objName = value;
				}
			}
		}

		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			return la && lb ? ReferenceEquals(a, b) : la == lb;
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => Alive(o);

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent);

		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj))
			{
				EngineHost.QueueDestroy(obj, t);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (!Alive(go))
			{
				return;
			}
			if (go.rt.parentT != null)
			{
				EngineHost.Log.WriteLine("Warning: DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
				return;
			}
			if (go.sceneData != null)
			{
				go.SetScene(SceneManager.ddol);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					foreach (Component c in go.components)
					{
						if (c is T found)
						{
							return found;
						}
					}
				}
			}
			return null;
		}

		// Clones an asset, or a GameObject hierarchy with its components; references inside the hierarchy point into the clone.
		static Object Clone(Object original, Transform parent)
		{
			if (!Alive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// Every field is copied shallowly here, private ones included. Lists, arrays and
				// other referenced objects stay shared with the original. Unity instead clones an
				// asset through serialization, which copies only its serialized fields.
				Object copy = (Object)original.MemberwiseClone();
				copy.objName = original.objName + "(Clone)";
				return copy;
			}
			if (src.sceneData == null)
			{
				SceneManager.FillPrefab(src);
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject root;
			EngineHost.deferDepth++;
			try
			{
				root = CloneTree(src, map, pairs);
				root.objName = src.objName + "(Clone)";
				if (parent != null)
				{
					root.rt.SetParent(parent, false);
				}
				foreach ((Component s, Component d) in pairs)
				{
					CopyFields(s, d, map);
				}
				foreach ((Component s, Component d) in pairs)
				{
					d.OnCloned(s);
				}
			}
			finally
			{
				EngineHost.EndDefer();
			}
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject g = new GameObject(src.objName);
			g.activeSelf = src.activeSelf;
			g.placeholder = src.placeholder;
			g.tag = src.tag;
			map[src] = g;
			foreach (Component c in src.components)
			{
				Component d = c is Transform ? g.rt : g.AddComponent(c.GetType());
				map[c] = d;
				pairs.Add((c, d));
			}
			foreach (Transform child in src.rt.children)
			{
				CloneTree(child.go, map, pairs).rt.SetParent(g.rt, false);
			}
			return g;
		}

		// Engine classes: every field; game classes: the serialized fields (as Unity copies them); Transform: its plain values.
		static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
		{
			for (Type t = s.GetType(); t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour))
				{
					continue;
				}
				bool all = EngineHost.IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Transform).IsAssignableFrom(t) ? f.FieldType.IsValueType : all || IsSerialized(f))
					{
						f.SetValue(d, MapValue(f.GetValue(s), map));
					}
				}
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			}
			if (t.IsGenericType)
			{
				return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
			}
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
			{
				return map.TryGetValue(o, out Object m) ? m : o;
			}
			if (v is Array a)
			{
				Array c = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < c.Length; i++)
					{
						c.SetValue(MapValue(a.GetValue(i), map), i);
					}
				}
				return c;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l)
				{
					c.Add(MapValue(e, map));
				}
				return c;
			}
			// Any other reference, such as an instance of a [Serializable] class, is returned
			// unchanged, so the original and the clone share one object. Unity serializes such
			// fields by value and gives the clone its own copy.
			return v;
		}
	}

	// Thrown when a destroyed object's gameObject or transform is used, as in Unity.
	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message)
			: base(message)
		{
		}

		internal static MissingReferenceException For(Object o)
		{
			return new MissingReferenceException("The object of type '" + o.GetType().Name + "' has been destroyed but you are still trying to access it.");
		}
	}
}
