// Stand-in for UnityEngine.Component and Behaviour: a part of a GameObject; created only through AddComponent.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public Component()
		{
			this.go = GameObject.adding;
		}

		public GameObject gameObject => this.destroyed ? throw MissingReferenceException.For(this) : this.go;

		public Transform transform => this.destroyed ? throw MissingReferenceException.For(this) : this.go?.rt;

		public T GetComponent<T>() => this.go.GetComponent<T>();

		public void SendMessage(string methodName, object value = null) => this.go.SendMessage(methodName, value);

		// Called on each clone component after Instantiate copied the fields of the original.
		protected internal virtual void OnCloned(Component original)
		{
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get
			{
				return this.enabledValue;
			}
			set
			{
				if (this.enabledValue != value)
				{
					this.enabledValue = value;
					(this as MonoBehaviour)?.EnabledChanged();
				}
			}
		}
	}
}
