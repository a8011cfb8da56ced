// Stand-in of the engine (UnityEngine): Instantiate's copy and the blank placeholders that stand for
// what the editor would have wired (scene files and prefabs are not here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Instantiate: a copy of the object, its children and components; serialized field values are copied,
	// references into the copied tree point at the copies. Awake/OnEnable run once the copy is whole.
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original)) { throw new ArgumentException("The Object you want to instantiate is null."); }
			GameObject source = original as GameObject ?? (original as Component)?.m_gameObject;
			if (source == null) { return CloneAsset(original); }
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<GameObject, bool>> active = new List<KeyValuePair<GameObject, bool>>();
			GameObject root = CreateTree(source, null, map, active);
			root.m_name = source.m_name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component from && !(from is Transform)) { CopyFields(from, (Component)pair.Value, map); }
			}
			// Without a position the copy stands where the original stands in the world.
			root.m_transform.m_localPosition = place ? position : source.m_transform.position;
			root.m_transform.m_localRotation = place ? rotation : source.m_transform.rotation;
			if (parent != null) { root.m_transform.SetParent(parent, false); }
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Value is MonoBehaviour mb) { EngineHost.ComponentAdded(mb); }
			}
			foreach (KeyValuePair<GameObject, bool> pair in active)
			{
				if (pair.Key != root) { pair.Key.m_activeSelf = pair.Value; }
			}
			root.SetActive(source.m_activeSelf);
			return map.TryGetValue(original, out object copy) ? (Object)copy : root;
		}

		static GameObject CreateTree(GameObject source, Transform parent, Dictionary<object, object> map, List<KeyValuePair<GameObject, bool>> active)
		{
			GameObject go = new GameObject(source.m_name, source.m_transform is RectTransform);
			go.m_activeSelf = false;
			active.Add(new KeyValuePair<GameObject, bool>(go, source.m_activeSelf));
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_placeholder = source.m_placeholder;
			go.m_placeholderDepth = source.m_placeholderDepth;
			map[source] = go;
			Transform from = source.m_transform, to = go.m_transform;
			map[from] = to;
			to.m_localPosition = from.m_localPosition;
			to.m_localRotation = from.m_localRotation;
			to.m_localScale = from.m_localScale;
			if (from is RectTransform rf && to is RectTransform rt)
			{
				rt.m_anchorMin = rf.m_anchorMin;
				rt.m_anchorMax = rf.m_anchorMax;
				rt.m_pivot = rf.m_pivot;
				rt.m_sizeDelta = rf.m_sizeDelta;
			}
			if (parent != null) { to.m_parent = parent; parent.m_children.Add(to); }
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed) { continue; }
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				if (c is Behaviour b) { ((Behaviour)copy).m_enabled = b.m_enabled; }
				go.m_components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in from.m_children)
			{
				if (!child.m_destroyed) { CreateTree(child.m_gameObject, to, map, active); }
			}
			return go;
		}

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool IsEngineBase(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour); }

		// What the engine serializes of a script: public or [SerializeField] fields, not [NonSerialized].
#pragma warning disable SYSLIB0050 // the flags the compiler writes for [NonSerialized] and [Serializable]
		internal static bool IsSerialized(FieldInfo f)
		{
			return !f.IsInitOnly && !f.IsLiteral && (f.Attributes & FieldAttributes.NotSerialized) == 0
				&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && !IsEngineBase(t) && t != typeof(object); t = t.BaseType)
			{
				bool engine = IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (engine ? !f.IsInitOnly : IsSerialized(f) && IsSerializable(f.FieldType)) { f.SetValue(to, CopyValue(f.GetValue(from), map, 0)); }
				}
			}
		}

		static bool IsMarkedSerializable(Type t) { return (t.Attributes & TypeAttributes.Serializable) != 0; }
#pragma warning restore SYSLIB0050

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.IsArray) { return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType()); }
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) { return IsSerializable(t.GetGenericArguments()[0]); }
			if (t.IsValueType) { return IsEngineType(t) || IsMarkedSerializable(t); }
			return IsMarkedSerializable(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
				&& !typeof(IDictionary).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		static object CopyValue(object value, Dictionary<object, object> map, int nest)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out object copy) ? copy : o;
				case string _:
					return value;
				case Events.UnityEventBase e:
					Events.UnityEventBase newEvent = (Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
					foreach (Delegate call in e.m_persistentCalls)
					{
						newEvent.m_persistentCalls.Add(call.Target != null && map.TryGetValue(call.Target, out object target) ? Delegate.CreateDelegate(call.GetType(), target, call.Method) : call);
					}
					newEvent.m_persistentArguments.AddRange(e.m_persistentArguments);
					return newEvent;
				case Array array:
					Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) { newArray.SetValue(CopyValue(array.GetValue(i), map, nest + 1), i); }
					return newArray;
				case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) { newList.Add(CopyValue(item, map, nest + 1)); }
					return newList;
			}
			Type type = value.GetType();
			// A serializable struct of the game's is copied as a class is; a primitive, an enum, the engine's or the system's struct is its value.
			if ((type.IsValueType ? type.IsPrimitive || type.IsEnum || IsEngineType(type) || type.Assembly == typeof(object).Assembly : type.GetConstructor(Type.EmptyTypes) == null) || nest > 7 || !IsMarkedSerializable(type)) { return value; }
			object instance = Activator.CreateInstance(type);
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (IsSerialized(f) && IsSerializable(f.FieldType)) { f.SetValue(instance, CopyValue(f.GetValue(value), map, nest + 1)); }
				}
			}
			return instance;
		}

		// An asset (texture, material, ...): a new one with the same values.
		static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			for (Type t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!f.IsInitOnly) { f.SetValue(copy, f.GetValue(original)); }
				}
			}
			copy.m_name = original.m_name + "(Clone)";
			return copy;
		}
	}

	// Blank stand-ins for editor-wired fields and missing assets. A script's public or [SerializeField]
	// field of an engine object type that is null gets a blank object named after the field: a child
	// GameObject (with the component added) for GameObjects and components, a plain instance for assets.
	// A null array or list is empty. A serializable class is never null after loading, in a field or as an
	// element of an array or list (as the engine's serializer has it), and its own fields, as a serializable
	// struct's, are wired the same way. Placeholders' scripts are filled one level deeper, no further.
	// A field of one of the game's scripts that an object of the same root already has (an ancestor of the
	// field's object, up to the root, or a part the root's own scripts wire) refers to that object, as a
	// scene file or prefab wires to its own objects, instead of getting a blank copy.
	internal static class Placeholders
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal const int MaxDepth = 2;
		const int MaxNest = 7;

		internal static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !typeof(Transform).IsAssignableFrom(type)
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour)
				&& type != typeof(EventSystems.UIBehaviour) && !type.ContainsGenericParameters;
		}

		internal static GameObject NewObject(string name, Transform parent, int depth)
		{
			GameObject go = new GameObject(name, true);
			go.m_placeholder = true;
			go.m_placeholderDepth = depth;
			if (parent != null) { go.m_transform.SetParent(parent, false); }
			return go;
		}

		internal static void Fill(Component component, int depth)
		{
			// A blank model's renderer holds a blank mesh (the art that is missing).
			if (component is SkinnedMeshRenderer skinned && skinned.sharedMesh == null) { skinned.sharedMesh = new Mesh(); }
			if (depth >= MaxDepth || component is Transform) { return; }
			for (Type t = component.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (Cloner.IsSerialized(f)) { FillField(component, f, () => component.m_gameObject, component.m_gameObject, depth, 0); }
				}
			}
		}

		// A null field gets its blank; a serializable class in it (alone or in an array or list) is filled.
		// The blanks of a class's fields go under an object named after the class's place ("panel[3]").
		static void FillField(object owner, FieldInfo f, Func<GameObject> holder, GameObject at, int depth, int nest)
		{
			object value = f.GetValue(owner);
			if (value == null)
			{
				value = (object)Existing(f.FieldType, at) ?? Blank(f.FieldType, f.Name, holder, depth);
				if (value == null) { return; }
				f.SetValue(owner, value);
			}
			if (nest < MaxNest)
			{
				FillInside(value, f.Name, holder, at, depth, nest + 1);
				// A struct was filled as a boxed copy: it goes back into its field.
				if (value.GetType().IsValueType) { f.SetValue(owner, value); }
			}
		}

		static void FillInside(object value, string place, Func<GameObject> parent, GameObject at, int depth, int nest)
		{
			if (value is IList list)
			{
				Type type = value.GetType();
				Type element = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
				if (element != null && typeof(Object).IsAssignableFrom(element))
				{
					// The slots a script's initializer made (new Image[7]) are wired in the prefab: each empty
					// one gets its blank.
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] == null) { list[i] = Blank(element, place + "[" + i + "]", parent, depth); }
					}
					return;
				}
				if (element == null || !ByValue(element)) { return; }
				for (int i = 0; i < list.Count; i++)
				{
					object item = list[i] ?? Activator.CreateInstance(element, true);
					FillInside(item, place + "[" + i + "]", parent, at, depth, nest);
					list[i] = item;
				}
				return;
			}
			if (!ByValue(value.GetType())) { return; }
			GameObject made = null;
			Func<GameObject> holder = () => made ?? (made = NewObject(place, parent().m_transform, depth + 1));
			for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (Cloner.IsSerialized(f) && Cloner.IsSerializable(f.FieldType)) { FillField(value, f, holder, at, depth, nest); }
				}
			}
		}

		// The object of the same root that has the game's script of the type: the nearest ancestor of the
		// field's object (the root included) that has it, else a part that a script on the root wires. A
		// root's own fields are its distinct parts: they refer to none of them.
		static Component Existing(Type type, GameObject at)
		{
			if (!CanAdd(type) || type.Assembly == typeof(Object).Assembly) { return null; }
			Transform root = null;
			for (Transform t = at.m_transform.m_parent; t != null; t = t.m_parent)
			{
				foreach (Component c in t.m_gameObject.m_components)
				{
					if (type.IsInstanceOfType(c) && !c.m_destroyed) { return c; }
				}
				root = t;
			}
			if (root == null) { return null; }
			foreach (Component script in root.m_gameObject.m_components)
			{
				for (Type t = script.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(Fields))
					{
						if (Cloner.IsSerialized(f) && type.IsAssignableFrom(f.FieldType) && f.GetValue(script) is Component part && !Object.IsNull(part)) { return part; }
					}
				}
			}
			return null;
		}

		// A class or struct of the game that the engine serializes by value (not an object, event, string or list).
		static bool ByValue(Type t)
		{
			return (t.IsClass || (t.IsValueType && !t.IsPrimitive && !t.IsEnum)) && t.Assembly != typeof(Object).Assembly && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(IEnumerable).IsAssignableFrom(t) && Cloner.IsSerializable(t);
		}

		static object Blank(Type type, string name, Func<GameObject> holder, int depth)
		{
			if (type == typeof(string)) { return ""; }
			if (type.IsArray) { return type.GetArrayRank() == 1 ? Array.CreateInstance(type.GetElementType(), 0) : null; }
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { return Activator.CreateInstance(type); }
			if (type == typeof(GameObject)) { return NewObject(name, holder().m_transform, depth + 1); }
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (typeof(Transform).IsAssignableFrom(type)) { return NewObject(name, holder().m_transform, depth + 1).m_transform; }
				return CanAdd(type) ? NewObject(name, holder().m_transform, depth + 1).AddComponent(type) : null;
			}
			if (typeof(Object).IsAssignableFrom(type)) { return type.IsAbstract || type == typeof(Object) ? null : Asset(type, name); }
			// A serializable class (or an event) is never null after loading, as in the engine.
			return type.IsClass && !type.IsAbstract && Cloner.IsSerializable(type) ? Activator.CreateInstance(type, true) : null;
		}

		// A blank asset of the type (a Sprite gets a blank texture).
		internal static Object Asset(Type type, string name)
		{
			Object asset = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
			asset.m_name = name;
			if (asset is Sprite sprite)
			{
				sprite.m_texture = new Texture2D(2, 2) { name = name };
				sprite.m_rect = new Rect(0f, 0f, 2f, 2f);
			}
			return asset;
		}
	}
}
