// Stand-in of the engine (UnityEngine): GameObject, a named holder of components in the transform hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_isPrefab;      // a loaded prefab: not in a scene, never awake; Instantiate copies it
		internal int m_placeholderDepth;
		internal bool m_placeholder;   // a blank stand-in for missing art or wiring: asked-for components are added
		internal int m_scene;
		internal readonly long m_order;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type type in components)
			{
				if (type != typeof(RectTransform) && type != typeof(Transform)) { AddComponent(type); }
			}
		}

		internal GameObject(string name, bool rect)
		{
			m_name = name ?? "";
			m_transform = rect ? new RectTransform() : new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			m_order = EngineHost.Register(this);
			m_scene = EngineHost.ActiveSceneIndex;
		}

		public Transform transform { get { return m_transform; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is accepted here; Unity throws when the tag is not one defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		/// <summary>
		/// Any int is stored here; Unity logs an error and keeps the old layer when the value is
		/// outside 0 to 31.
		/// </summary>
		public int layer { get; set; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || m_destroyed) { return false; }
				Transform parent = m_transform.m_parent;
				return parent == null ? !m_isPrefab : parent.m_gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// On a destroyed object this stub just returns, where Unity throws a
			// MissingReferenceException.
			if (m_activeSelf == value || m_destroyed) { return; }
			bool wasActive = activeInHierarchy;
			m_activeSelf = value;
			if (wasActive != activeInHierarchy) { EngineHost.ActiveChanged(this, !wasActive); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) { return m_transform; }
			if (componentType == typeof(RectTransform) || NeedsRect(componentType))
			{
				UseRectTransform();
				if (componentType == typeof(RectTransform)) { return m_transform; }
			}
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (required != null && GetComponent(required) == null) { AddComponent(required); }
				}
			}
			Component component = (Component)Activator.CreateInstance(componentType, true);
			component.m_gameObject = this;
			m_components.Add(component);
			if (m_placeholder) { Placeholders.Fill(component, m_placeholderDepth); }
			// Missing art: the renderer of a model holds the model's (blank) mesh.
			if (m_placeholder && component is SkinnedMeshRenderer skin) { skin.sharedMesh = new Mesh(); }
			EngineHost.ComponentAdded(component);
			return component;
		}

		static bool NeedsRect(Type type) { return typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type); }

		// The engine swaps the Transform for a RectTransform when a UI component comes.
		internal void UseRectTransform()
		{
			if (m_transform is RectTransform) { return; }
			Transform old = m_transform;
			RectTransform rect = new RectTransform();
			rect.m_gameObject = this;
			rect.m_localPosition = old.m_localPosition;
			rect.m_localRotation = old.m_localRotation;
			rect.m_localScale = old.m_localScale;
			rect.m_parent = old.m_parent;
			if (old.m_parent != null) { old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rect; }
			foreach (Transform child in old.m_children) { child.m_parent = rect; rect.m_children.Add(child); }
			old.m_children.Clear();
			old.m_parent = null;
			old.m_destroyed = true;
			m_components[0] = rect;
			m_transform = rect;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed) { return c; }
			}
			if (m_placeholder && Placeholders.CanAdd(type)) { return AddComponent(type); }
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			Collect(this, typeof(T), list, false, true);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }

		internal Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			Collect(this, type, list, includeInactive, false);
			if (list.Count == 0 && m_placeholder && Placeholders.CanAdd(type)) { return AddComponent(type); }
			return list.Count > 0 ? list[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(this, typeof(T), list, includeInactive, false);
			return list.ToArray();
		}

		/// <summary>
		/// This stub also returns components found on inactive objects, while Unity, unless
		/// includeInactive is asked for, looks only at active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_transform; t != null; t = t.m_parent)
			{
				foreach (Component c in t.m_gameObject.m_components)
				{
					if (c is T found && !c.m_destroyed) { return found; }
				}
			}
			return default(T);
		}

		// Depth first, this object first; inactive objects (by their own flags) are skipped unless asked.
		static void Collect<T>(GameObject go, Type type, List<T> list, bool includeInactive, bool selfOnly)
		{
			if (!includeInactive && !go.m_activeSelf && !selfOnly) { return; }
			foreach (Component c in go.m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed) { list.Add((T)(object)c); }
			}
			if (!selfOnly)
			{
				foreach (Transform child in go.m_transform.m_children.ToArray()) { Collect(child.m_gameObject, type, list, includeInactive, false); }
			}
		}

		// The first active object with this name; a name with '/' is a path (a leading '/' means a root).
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) { return null; }
			bool rooted = name.StartsWith("/", StringComparison.Ordinal);
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in EngineHost.LiveGameObjects())
			{
				if (go.activeInHierarchy && go.m_name == parts[parts.Length - 1] && MatchesPath(go.m_transform, parts, rooted)) { return go; }
			}
			return null;
		}

		static bool MatchesPath(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--)
			{
				if (t == null || t.m_gameObject.m_name != parts[i]) { return false; }
				t = t.m_parent;
			}
			return !rooted || t == null;
		}

		// Calls the named method on every script of this object (what a button's inspector wiring does).
		public void SendMessage(string methodName) { EngineHost.SendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { EngineHost.SendMessage(this, methodName, value, true); }
	}
}
