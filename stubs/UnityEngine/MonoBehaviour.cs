// Stand-in for UnityEngine.MonoBehaviour: life cycle messages found by name, coroutines and Invoke, run by EngineHost.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started, startQueued;
		internal readonly List<Coroutine> routines = new List<Coroutine>();
		Hooks hooks;

		internal Hooks H => this.hooks ??= Hooks.Of(this.GetType());

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => this.Begin(routine, null);

		public Coroutine StartCoroutine(string methodName) => this.StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Hooks.Find(this.GetType(), methodName, -1);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				EngineHost.Log.WriteLine("Error: Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return this.Begin(routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in this.routines.ToArray())
			{
				if (c.methodName == methodName)
				{
					c.Stop();
				}
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in this.routines.ToArray())
			{
				c.Stop();
			}
		}

		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke(string methodName) => EngineHost.CancelInvoke(this, methodName);

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				return null;
			}
			if (!this.go.activeInHierarchy)
			{
				EngineHost.Log.WriteLine("Error: Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, methodName = methodName };
			c.stack.Push(routine);
			this.routines.Add(c);
			EngineHost.coroutines.Add(c);
			c.Step();
			return c;
		}

		internal object Call(MethodInfo m, params object[] args)
		{
			try
			{
				return m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				EngineHost.LogException(e);
			}
			return null;
		}

		// SendMessage / Invoke: a method of that name taking no argument or one.
		internal bool CallByName(string methodName, object value)
		{
			MethodInfo m = Hooks.Find(this.GetType(), methodName, -1);
			if (m == null)
			{
				return false;
			}
			this.Call(m, m.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}

		// Awake once the object is active, then OnEnable when enabled; Start waits for the next frame.
		internal void Wake()
		{
			if (this.destroyed || !this.go.activeInHierarchy)
			{
				return;
			}
			if (!this.awoken)
			{
				this.awoken = true;
				this.Message(this.H.Awake);
				if (this.destroyed || !this.go.activeInHierarchy)
				{
					return;
				}
			}
			if (this.enabled && !this.enabledCalled)
			{
				this.enabledCalled = true;
				this.Message(this.H.OnEnable);
			}
			if (!this.started && !this.startQueued)
			{
				this.startQueued = true;
				EngineHost.pendingStarts.Add(this);
			}
		}

		internal void Disable()
		{
			if (this.enabledCalled)
			{
				this.enabledCalled = false;
				this.Message(this.H.OnDisable);
			}
		}

		internal void EnabledChanged()
		{
			if (!this.enabled)
			{
				this.Disable();
			}
			else if (EngineHost.deferDepth > 0)
			{
				EngineHost.deferred.Add(this);
			}
			else if (this.awoken)
			{
				this.Wake();
			}
		}

		internal void Message(MethodInfo m)
		{
			if (m != null)
			{
				this.Call(m);
			}
		}

		internal void RunStart()
		{
			this.started = true;
			if (this.H.Start != null && this.Call(this.H.Start) is IEnumerator routine)
			{
				this.Begin(routine, null);
			}
		}
	}

	internal sealed class Hooks
	{
		static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
		public MethodInfo Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnLevelWasLoaded;

		public static Hooks Of(Type t)
		{
			if (!cache.TryGetValue(t, out Hooks h))
			{
				cache[t] = h = new Hooks
				{
					Awake = Find(t, "Awake", 0), OnEnable = Find(t, "OnEnable", 0), Start = Find(t, "Start", 0),
					FixedUpdate = Find(t, "FixedUpdate", 0), Update = Find(t, "Update", 0), LateUpdate = Find(t, "LateUpdate", 0),
					OnGUI = Find(t, "OnGUI", 0), OnDisable = Find(t, "OnDisable", 0), OnDestroy = Find(t, "OnDestroy", 0),
					OnLevelWasLoaded = Find(t, "OnLevelWasLoaded", 1),
				};
			}
			return h;
		}

		// An instance method of any access declared in the script's classes; args -1: none or one parameter.
		public static MethodInfo Find(Type t, string name, int args)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && !m.IsGenericMethodDefinition && (args < 0 ? n <= 1 : n == args))
					{
						return m;
					}
				}
			}
			return null;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;

		public WaitUntil(Func<bool> predicate)
		{
			this.predicate = predicate;
		}

		public override bool keepWaiting => !this.predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool pending;

		public virtual bool isDone => !this.pending;
	}

	// A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal double resumeAt;
		internal int resumeFrame;
		internal bool done, running;
		internal List<Coroutine> waiters;

		internal Coroutine()
		{
		}

		// Runs until the next yield that must wait.
		internal void Step()
		{
			if (this.running)
			{
				return;
			}
			this.running = true;
			try
			{
				while (!this.done)
				{
					IEnumerator top = this.stack.Peek();
					if (!top.MoveNext())
					{
						this.stack.Pop();
						if (this.stack.Count == 0)
						{
							this.Finish();
						}
						continue;
					}
					object y = top.Current;
					this.wait = y;
					if (y is WaitForSeconds w)
					{
						this.resumeAt = Time.now + w.seconds;
						this.resumeFrame = Time.frames + 1;
						return;
					}
					if (y is WaitForEndOfFrame)
					{
						this.resumeFrame = EngineHost.inFrame && !EngineHost.inEndOfFrame ? Time.frames : Time.frames + 1;
						return;
					}
					if (y is Coroutine || y is CustomYieldInstruction || y is AsyncOperation || IsDoneProperty(y) != null)
					{
						// A request or operation (what has isDone) resumes at the earliest on the next frame, even when done.
						if (IsDoneProperty(y) == null && Ready(y))
						{
							continue;
						}
						this.resumeFrame = Time.frames + 1;
						if (y is Coroutine other)
						{
							(other.waiters ??= new List<Coroutine>()).Add(this);
						}
						return;
					}
					if (y is IEnumerator nested)
					{
						this.stack.Push(nested);
						continue;
					}
					this.wait = null;
					this.resumeFrame = Time.frames + 1;
					return;
				}
			}
			catch (Exception e)
			{
				EngineHost.LogException(e);
				this.Finish();
			}
			finally
			{
				this.running = false;
			}
		}

		// Whether a waiting coroutine may go on now (endOfFrame: the pass after LateUpdate and OnGUI).
		internal bool CanResume(bool endOfFrame)
		{
			if (this.wait is WaitForEndOfFrame)
			{
				return endOfFrame && Time.frames >= this.resumeFrame;
			}
			if (endOfFrame)
			{
				return false;
			}
			if (this.wait == null)
			{
				return Time.frames >= this.resumeFrame;
			}
			if (this.wait is WaitForSeconds)
			{
				return Time.frames >= this.resumeFrame && Time.now + 1e-6 >= this.resumeAt;
			}
			return Time.frames >= this.resumeFrame && Ready(this.wait);
		}

		static bool Ready(object y)
		{
			switch (y)
			{
				case Coroutine k:
					return k.done;
				case CustomYieldInstruction c:
					return !c.keepWaiting;
				case AsyncOperation a:
					return a.isDone;
			}
			return (bool)IsDoneProperty(y).GetValue(y);
		}

		/// <summary>
		/// Any object with a public bool isDone property is waited on until it reads true. Unity
		/// gives such an object no meaning and resumes the coroutine after one frame, as it does
		/// for null.
		/// </summary>
		static PropertyInfo IsDoneProperty(object y)
		{
			PropertyInfo p = y?.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
			return p != null && p.PropertyType == typeof(bool) ? p : null;
		}

		internal void Stop()
		{
			this.done = true;
			this.owner.routines.Remove(this);
		}

		void Finish()
		{
			this.Stop();
			if (this.waiters != null)
			{
				foreach (Coroutine w in this.waiters)
				{
					if (!w.done && w.wait == this)
					{
						w.Step();
					}
				}
			}
		}
	}
}
