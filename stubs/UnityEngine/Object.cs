// Stand-in of the engine (UnityEngine): the object model's base. Not the engine; it renders nothing.
// A destroyed object compares equal to null ("fake null"); Destroy takes effect at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;

		internal bool m_destroyed;
		internal bool m_destroyPending;
		internal string m_name = "";
		readonly int m_instanceId = System.Threading.Interlocked.Decrement(ref s_nextId);

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		public int GetInstanceID() { return m_instanceId; }

		public override string ToString() { return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return (other == null || other is Object) && this == (other as Object); }

		public override int GetHashCode() { return m_instanceId; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) { return xNull && yNull; }
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		// Destroyed at the end of the current frame (a GameObject with its children and components).
		public static void Destroy(Object obj)
		{
			if (IsNull(obj) || obj.m_destroyPending) { return; }
			obj.m_destroyPending = true;
			EngineHost.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj)) { EngineHost.DestroyNow(obj); }
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) { go.transform.root.gameObject.m_scene = EngineHost.DontDestroyScene; }
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, true, position, rotation);
		}

		// The first live component of the type on an active object (or null).
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineHost.LiveObjectsOfType(type)) { return o; }
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		// An array of the asked type (so that `as Player[]` works), as the engine returns it.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(EngineHost.LiveObjectsOfType(type));
			Array array = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) { array.SetValue(found[i], i); }
			return (Object[])array;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	// Assets that are not components: base of GUISkin.
	public class ScriptableObject : Object
	{
	}

	// Base of AnimationState.
	public class TrackedReference
	{
		public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
		public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
	}
}
