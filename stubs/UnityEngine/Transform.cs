// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, with positions and sizes as plain values (nothing is laid out).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Transform parent
		{
			get { return this.parentT; }
			set { this.SetParent(value, true); }
		}

		public int childCount => this.children.Count;

		public Transform GetChild(int index) => this.children[index];

		// A direct child by name, active or not.
		public Transform Find(string n)
		{
			// A name with '/' is compared as a whole name and is not followed as a path, as
			// Unity's Find would.
			foreach (Transform child in this.children)
			{
				if (child.name == n)
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>
		/// worldPositionStays is ignored, so localPosition and localScale stay as they are. Unity,
		/// given true, recomputes them to keep the world pose.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			for (Transform t = parent; t != null; t = t.parentT)
			{
				if (t == this)
				{
					return;
				}
			}
			GameObject g = this.go;
			bool before = g.activeInHierarchy;
			this.parentT?.children.Remove(this);
			this.parentT = parent;
			if (parent != null)
			{
				parent.children.Add(this);
				g.SetScene(parent.go.sceneData);
			}
			if (before != g.activeInHierarchy)
			{
				EngineHost.ActiveChanged(g, !before);
			}
		}

		public void SetSiblingIndex(int index)
		{
			if (this.parentT != null)
			{
				List<Transform> list = this.parentT.children;
				list.Remove(this);
				list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
			}
		}

		public IEnumerator GetEnumerator() => this.children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

		public Vector2 offsetMin
		{
			get
			{
				return new Vector2(this.anchoredPosition.x - this.sizeDelta.x * this.pivot.x, this.anchoredPosition.y - this.sizeDelta.y * this.pivot.y);
			}
			set
			{
				Vector2 old = this.offsetMin;
				float dx = value.x - old.x, dy = value.y - old.y;
				this.sizeDelta = new Vector2(this.sizeDelta.x - dx, this.sizeDelta.y - dy);
				this.anchoredPosition = new Vector2(this.anchoredPosition.x + dx * (1f - this.pivot.x), this.anchoredPosition.y + dy * (1f - this.pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get
			{
				return new Vector2(this.anchoredPosition.x + this.sizeDelta.x * (1f - this.pivot.x), this.anchoredPosition.y + this.sizeDelta.y * (1f - this.pivot.y));
			}
			set
			{
				Vector2 old = this.offsetMax;
				float dx = value.x - old.x, dy = value.y - old.y;
				this.sizeDelta = new Vector2(this.sizeDelta.x + dx, this.sizeDelta.y + dy);
				this.anchoredPosition = new Vector2(this.anchoredPosition.x + dx * this.pivot.x, this.anchoredPosition.y + dy * this.pivot.y);
			}
		}

		// Its own size (the parent's size is not modelled), placed around the pivot.
		public Rect rect => new Rect(-this.pivot.x * this.sizeDelta.x, -this.pivot.y * this.sizeDelta.y, this.sizeDelta.x, this.sizeDelta.y);
	}
}
