// Stand-in of the engine (UnityEngine.Events): events with listeners added in code.
// The inspector's persistent listeners are those a scene file or prefab adds through the host.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		// The inspector's listeners (EngineHost.AddPersistentListener), called before those added in code;
		// Instantiate's copy keeps them, pointed at the copies of the objects they call.
		internal readonly List<System.Delegate> m_persistentCalls = new List<System.Delegate>();
		// The argument the inspector gives each of them (an int call's int; null for a call without one).
		internal readonly List<object> m_persistentArguments = new List<object>();
	}

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { m_listeners.Add(call); }

		public void RemoveAllListeners() { m_listeners.Clear(); }

		// Calls the listeners in the order they were added.
		public void Invoke()
		{
			for (int i = 0; i < m_persistentCalls.Count; i++)
			{
				if (m_persistentCalls[i] is UnityAction call) { call(); }
				else { ((UnityAction<int>)m_persistentCalls[i])((int)m_persistentArguments[i]); }
			}
			foreach (UnityAction call in m_listeners.ToArray()) { call(); }
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (System.Delegate call in m_persistentCalls.ToArray())
			{
				if (call is UnityAction<T0> action) { action(arg0); }
				else { ((UnityAction)call)(); }
			}
			foreach (UnityAction<T0> call in m_listeners.ToArray()) { call(arg0); }
		}
	}
}
