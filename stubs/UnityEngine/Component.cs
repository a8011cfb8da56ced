// Stand-in of the engine (UnityEngine): Component, Behaviour and MonoBehaviour (the game's scripts).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.m_transform; } }

		internal override string GetName() { return m_gameObject != null ? m_gameObject.m_name : m_name; }

		internal override void SetName(string value)
		{
			if (m_gameObject != null) { m_gameObject.m_name = value; }
			else { m_name = value; }
		}

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component GetComponentInChildren(Type t) { return m_gameObject.GetComponentInChildren(t, false); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value) { m_enabled = value; EngineHost.EnabledChanged(this); }
			}
		}

		internal virtual void OnEnableInternal() { }
		internal virtual void OnDisableInternal() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awakeCalled;
		internal bool m_enableCalled;
		internal bool m_startCalled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }

		// Looks the method up by name (any access); StopCoroutine(string) stops it.
		public Coroutine StartCoroutine(string methodName)
		{
			object result = Messages.Invoke(this, methodName, null, false, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return result is IEnumerator routine ? Scheduler.Start(this, routine, methodName) : null;
		}

		public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine); }

		public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, routine); }

		public void StopAllCoroutines() { Scheduler.StopAll(this); }

		// Calls the named method after the delay (scaled time), as the engine's Invoke does.
		public void Invoke(string methodName, float time) { Scheduler.Invoke(this, methodName, time); }

		public static void print(object message) { Debug.Log(message); }
	}
}
