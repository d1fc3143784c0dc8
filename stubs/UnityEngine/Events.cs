// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent listener lists (runtime listeners only).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		private readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			this.calls.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			this.calls.RemoveAll(c => c.Equals(call));
		}

		public void RemoveAllListeners()
		{
			this.calls.Clear();
		}

		public void Invoke()
		{
			foreach (UnityAction call in this.calls.ToArray())
			{
				call();
			}
		}
	}

	public abstract class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call)
		{
			this.calls.Add(call);
		}

		public void RemoveListener(UnityAction<T0> call)
		{
			this.calls.RemoveAll(c => c.Equals(call));
		}

		public void RemoveAllListeners()
		{
			this.calls.Clear();
		}

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in this.calls.ToArray())
			{
				call(arg0);
			}
		}
	}
}
