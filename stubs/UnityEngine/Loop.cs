// Stand-in of the engine (UnityEngine): the frame loop and its host side, message dispatch and Time.
// The host (the start, the tests) calls EngineHost.RunFrame() one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// The host's side of the engine stand-in: frames, the scene table, quitting and the paths.
	public static partial class EngineHost
	{
		internal const int DontDestroyScene = -1;
		internal static readonly object s_lock = new object();
		static readonly List<GameObject> s_gameObjects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		internal static readonly Dictionary<int, KeyValuePair<string, Type>> s_scenes = new Dictionary<int, KeyValuePair<string, Type>>();
		static readonly Dictionary<int, Action<MonoBehaviour>> s_sceneFiles = new Dictionary<int, Action<MonoBehaviour>>();
		static long s_order;
		static int s_loopThread = System.Environment.CurrentManagedThreadId;
		static string s_persistentDataPath;

		// The length of one frame in seconds (Time.unscaledDeltaTime).
		public static float DeltaTime { get; set; } = 1f / 30f;

		// Where Application.persistentDataPath points; by default ./Persistent under the working folder.
		public static string PersistentDataPath
		{
			get
			{
				if (s_persistentDataPath == null) { s_persistentDataPath = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Persistent"); }
				System.IO.Directory.CreateDirectory(s_persistentDataPath);
				return s_persistentDataPath;
			}
			set { s_persistentDataPath = value; }
		}

		// A folder whose files answer Resources.Load of text assets (path without extension); none by default.
		public static string ResourcesPath { get; set; }

		// What Application.version answers (the build's version in the player settings).
		public static string ApplicationVersion { get; set; } = "1.0.0";

		// Set by Application.Quit().
		public static bool QuitRequested { get; internal set; }

		internal static int ActiveSceneIndex { get; set; }

		internal static bool OnLoopThread { get { return System.Environment.CurrentManagedThreadId == s_loopThread; } }

		// Told the build index and name when a scene has loaded (its root woke) or was unloaded.
		public static event Action<int, string> SceneLoaded;
		public static event Action<int, string> SceneUnloaded;

		// Told each call the game makes on an Android Java object (class name, method, arguments):
		// what a device's plugins would receive. Nothing answers it.
		public static event Action<string, string, object[]> AndroidCall;

		internal static void RaiseAndroidCall(string className, string methodName, object[] args)
		{
			AndroidCall?.Invoke(className, methodName, args);
		}

		internal static void RaiseSceneLoaded(int buildIndex, bool loaded)
		{
			string name = s_scenes.TryGetValue(buildIndex, out KeyValuePair<string, Type> entry) ? entry.Key : "";
			(loaded ? SceneLoaded : SceneUnloaded)?.Invoke(buildIndex, name);
		}

		// Build index -> the scene's name and the script on its root object. The optional sceneFile sets
		// what the scene file holds that the placeholders do not (values, inactive objects); it runs on
		// the root script after its fields are filled, before Awake.
		public static void RegisterScene(int buildIndex, string name, Type rootScript, Action<MonoBehaviour> sceneFile = null)
		{
			s_scenes[buildIndex] = new KeyValuePair<string, Type>(name, rootScript);
			s_sceneFiles[buildIndex] = sceneFile;
		}

		// What a prefab under Resources holds that the game relies on (its scripts and their inspector
		// values): the builder gets the blank prefab (path without extension, as Resources.Load is asked)
		// at its first load. Unregistered prefabs stay blank placeholders.
		public static void RegisterPrefab(string path, Action<GameObject> build)
		{
			lock (Resources.s_prefabs) { Resources.s_prefabs[path] = build; }
		}

		// A blank placeholder object under parent (or a root), as the stand-in makes for editor wiring: a
		// script added to it gets its editor-wired fields filled, a component asked of it is added. For
		// what a scene file or a prefab holds that the code finds by name.
		public static GameObject CreatePlaceholder(string name, Transform parent)
		{
			int depth = parent != null && parent.m_gameObject.m_placeholder ? parent.m_gameObject.m_placeholderDepth + 1 : 1;
			return Placeholders.NewObject(name, parent, depth);
		}

		// A part that a scene file or prefab wires deeper than the placeholders go: its script's empty
		// editor-wired fields get their blank placeholders, as a scene root's parts do.
		public static void WireParts(Component part)
		{
			Placeholders.Fill(part, 1);
		}

		// A listener that a scene file or prefab holds for an event (a button's onClick: the inspector's
		// persistent call, which Instantiate's copy keeps).
		public static void AddPersistentListener(Events.UnityEvent unityEvent, Events.UnityAction call)
		{
			unityEvent.m_persistentCalls.Add(call);
			unityEvent.m_persistentArguments.Add(null);
		}

		// A persistent call of a method of none on an event with an argument (a toggle's value change: the
		// inspector's call that passes nothing).
		public static void AddPersistentListener<T0>(Events.UnityEvent<T0> unityEvent, Events.UnityAction call)
		{
			unityEvent.m_persistentCalls.Add(call);
			unityEvent.m_persistentArguments.Add(null);
		}

		// A persistent call of a method of one int with the int the inspector gives it (a list's slot: its index).
		public static void AddIntPersistentListener(Events.UnityEvent unityEvent, Events.UnityAction<int> call, int argument)
		{
			unityEvent.m_persistentCalls.Add(call);
			unityEvent.m_persistentArguments.Add(argument);
		}

		// Creates a scene-root object with the script, its editor-wired fields filled with blank placeholders,
		// then runs its Awake/OnEnable (as when a scene loads).
		public static MonoBehaviour CreateRoot(string name, Type rootScript) { return CreateRoot(name, rootScript, ActiveSceneIndex); }

		internal static MonoBehaviour CreateRoot(string name, Type rootScript, int scene)
		{
			GameObject go = new GameObject(name, true);
			go.m_scene = scene;
			go.m_activeSelf = false;
			MonoBehaviour script = (MonoBehaviour)go.AddComponent(rootScript);
			Placeholders.Fill(script, 0);
			if (s_sceneFiles.TryGetValue(scene, out Action<MonoBehaviour> sceneFile)) { sceneFile?.Invoke(script); }
			go.SetActive(true);
			return script;
		}

		// The live root objects of all scenes (and of DontDestroyOnLoad), in creation order.
		public static GameObject[] RootGameObjects()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in LiveGameObjects())
			{
				if (go.m_transform.m_parent == null && !go.m_isPrefab) { roots.Add(go); }
			}
			return roots.ToArray();
		}

		// One frame: Start of new scripts, FixedUpdate, Update, Invoke and coroutines, LateUpdate, animation,
		// end-of-frame coroutines, deferred Destroy, then Time advances.
		public static void RunFrame()
		{
			s_loopThread = System.Environment.CurrentManagedThreadId;
			Application.RaiseQueuedLogs();
			Scheduler.s_endOfFrame = false;
			RunStarts();
			Broadcast("FixedUpdate");
			Broadcast("Update");
			AsyncOperation.AdvanceAll();
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines(false);
			Broadcast("LateUpdate");
			Animator.AdvanceAll(Time.deltaTime);
			Scheduler.s_endOfFrame = true;
			Scheduler.RunCoroutines(true);
			Scheduler.s_endOfFrame = false;
			RunDestroys();
			Time.Advance(DeltaTime);
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++) { RunFrame(); }
		}

		// OnApplicationQuit to every script, then everything is destroyed (OnDisable, OnDestroy).
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_awakeCalled && !mb.m_destroyed) { Messages.Send(mb, "OnApplicationQuit"); }
			}
			foreach (GameObject go in RootGameObjects()) { DestroyNow(go); }
			RunDestroys();
		}

		// Forgets every object, scene and time (for tests).
		public static void Reset()
		{
			lock (s_lock)
			{
				foreach (GameObject go in s_gameObjects)
				{
					go.m_destroyed = true;
					foreach (Component c in go.m_components) { c.m_destroyed = true; }
				}
				s_gameObjects.Clear();
				s_behaviours.Clear();
				s_destroyQueue.Clear();
				s_scenes.Clear();
				s_sceneFiles.Clear();
			}
			Scheduler.Clear();
			AsyncOperation.Clear();
			Animator.Clear();
			Resources.Clear();
			Time.Reset();
			Input.s_keyFrame = -1;
			ActiveSceneIndex = 0;
			QuitRequested = false;
			AndroidCall = null;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Application.targetFrameRate = -1;
		}

		internal static long Register(GameObject go)
		{
			lock (s_lock) { s_gameObjects.Add(go); return ++s_order; }
		}

		internal static GameObject[] LiveGameObjects()
		{
			lock (s_lock) { return s_gameObjects.ToArray(); }
		}

		static MonoBehaviour[] Behaviours()
		{
			lock (s_lock) { return s_behaviours.ToArray(); }
		}

		// Components (or GameObjects) of the type on active objects, in creation order.
		internal static IEnumerable<Object> LiveObjectsOfType(Type type)
		{
			foreach (GameObject go in LiveGameObjects())
			{
				if (go.m_destroyed || !go.activeInHierarchy) { continue; }
				if (type.IsInstanceOfType(go)) { yield return go; }
				foreach (Component c in go.m_components.ToArray())
				{
					if (type.IsInstanceOfType(c) && !c.m_destroyed) { yield return c; }
				}
			}
		}

		internal static void ComponentAdded(Component component)
		{
			MonoBehaviour mb = component as MonoBehaviour;
			if (mb == null) { return; }
			lock (s_lock) { s_behaviours.Add(mb); }
			if (mb.m_gameObject.activeInHierarchy) { Activate(mb); }
		}

		static void Activate(MonoBehaviour mb)
		{
			if (!mb.m_awakeCalled) { mb.m_awakeCalled = true; Messages.Send(mb, "Awake"); }
			if (mb.m_enabled && !mb.m_enableCalled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_enableCalled = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.m_enableCalled) { mb.m_enableCalled = false; Messages.Send(mb, "OnDisable"); }
			if (stopCoroutines) { Scheduler.StopAll(mb); }
		}

		// The object became active (or inactive) in the hierarchy: its subtree gets Awake/OnEnable (or OnDisable).
		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.m_destroyed) { return; }
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed && go.activeInHierarchy == nowActive)
				{
					if (nowActive) { Activate(mb); }
					else { Deactivate(mb, true); }
				}
			}
			foreach (Transform child in go.m_transform.m_children.ToArray())
			{
				if (child.m_gameObject.m_activeSelf) { ActiveChanged(child.m_gameObject, nowActive); }
			}
		}

		internal static void EnabledChanged(Behaviour behaviour)
		{
			if (behaviour is MonoBehaviour mb && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
			{
				if (mb.m_enabled) { Activate(mb); }
				else { Deactivate(mb, false); }
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.m_startCalled && mb.m_enableCalled && !mb.m_destroyed)
					{
						mb.m_startCalled = true;
						any = true;
						Messages.Send(mb, "Start");
					}
				}
				if (!any) { return; }
			}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
			{
				if (mb.m_startCalled && mb.m_enableCalled && !mb.m_destroyed && Messages.Has(mb.GetType(), message)) { Messages.Send(mb, message); }
			}
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
		{
			if (!go.activeInHierarchy) { return; }
			bool any = false;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_destroyed)
				{
					object result = Messages.Invoke(mb, methodName, value, hasValue, out bool found);
					any |= found;
					if (result is IEnumerator routine) { Scheduler.Start(mb, routine, null); }
				}
			}
			if (!any) { Debug.LogError("SendMessage " + methodName + " has no receiver!", go); }
		}

		internal static void QueueDestroy(Object obj)
		{
			lock (s_lock) { s_destroyQueue.Add(obj); }
		}

		static void RunDestroys()
		{
			while (true)
			{
				Object[] queue;
				lock (s_lock) { queue = s_destroyQueue.ToArray(); s_destroyQueue.Clear(); }
				if (queue.Length == 0) { return; }
				foreach (Object obj in queue) { DestroyNow(obj); }
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) { return; }
			if (obj is GameObject go)
			{
				DisableTree(go);
				DestroyTree(go);
				if (go.m_transform.m_parent != null)
				{
					go.m_transform.m_parent.m_children.Remove(go.m_transform);
					go.m_transform.m_parent = null;
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				obj.m_destroyPending = false;
			}
			else if (obj is Component component)
			{
				if (component is MonoBehaviour mb) { Deactivate(mb, true); DestroyBehaviour(mb); }
				component.m_destroyed = true;
				component.m_gameObject.m_components.Remove(component);
			}
			else { obj.m_destroyed = true; }
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb) { Deactivate(mb, true); }
			}
			foreach (Transform child in go.m_transform.m_children.ToArray()) { DisableTree(child.m_gameObject); }
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb) { DestroyBehaviour(mb); }
				c.m_destroyed = true;
			}
			foreach (Transform child in go.m_transform.m_children.ToArray()) { DestroyTree(child.m_gameObject); }
			go.m_destroyed = true;
			lock (s_lock) { s_gameObjects.Remove(go); }
		}

		static void DestroyBehaviour(MonoBehaviour mb)
		{
			Scheduler.StopAll(mb);
			if (mb.m_awakeCalled && !mb.m_destroyed) { Messages.Send(mb, "OnDestroy"); }
			mb.m_destroyed = true;
			lock (s_lock) { s_behaviours.Remove(mb); }
		}

		// The objects of a scene (by build index), for UnloadScene and a Single load.
		internal static void DestroyScene(Func<int, bool> which)
		{
			foreach (GameObject go in RootGameObjects())
			{
				if (which(go.m_scene)) { DestroyNow(go); }
			}
		}
	}

	// Finds message methods by name on a script's class and its bases (any access), and calls them.
	// An exception is logged with Debug.LogException and the caller goes on.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static MethodInfo Find(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			lock (s_cache)
			{
				if (s_cache.TryGetValue(key, out MethodInfo cached)) { return cached; }
				MethodInfo found = null;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) { found = m; break; }
					}
				}
				s_cache[key] = found;
				return found;
			}
		}

		internal static bool Has(Type type, string name) { return Find(type, name, 0) != null; }

		// An engine message; one returning IEnumerator (IEnumerator Start) runs as a coroutine.
		internal static void Send(MonoBehaviour mb, string name)
		{
			object result = Invoke(mb, name, null, false, out bool found);
			if (result is IEnumerator routine) { Scheduler.Start(mb, routine, null); }
		}

		internal static void Send(MonoBehaviour mb, string name, object arg)
		{
			object result = Invoke(mb, name, arg, true, out bool found);
			if (result is IEnumerator routine) { Scheduler.Start(mb, routine, null); }
		}

		// With an argument, a one-parameter method that takes it is preferred, else one without parameters.
		internal static object Invoke(MonoBehaviour mb, string name, object arg, bool hasArg, out bool found)
		{
			MethodInfo method = null;
			object[] args = null;
			if (hasArg)
			{
				method = Find(mb.GetType(), name, 1);
				Type parameter = method?.GetParameters()[0].ParameterType;
				// A text argument (typed by the host) is converted to a number, bool or enum parameter.
				if (arg is string text && parameter != null && parameter != typeof(string) && (parameter.IsPrimitive || parameter.IsEnum))
				{
					try { arg = parameter.IsEnum ? Enum.Parse(parameter, text, true) : Convert.ChangeType(text, parameter, System.Globalization.CultureInfo.InvariantCulture); }
					catch (Exception) { }
				}
				if (method != null && (arg == null ? parameter.IsValueType : !parameter.IsInstanceOfType(arg))) { method = null; }
				args = new[] { arg };
			}
			if (method == null) { method = Find(mb.GetType(), name, 0); args = null; }
			found = method != null;
			if (method == null) { return null; }
			try { return method.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
			catch (Exception e) { Debug.LogException(e, mb); }
			return null;
		}
	}

	public static class Time
	{
		static float s_time;
		static float s_unscaledTime;
		static float s_levelLoadTime;
		static int s_frameCount;
		static float s_timeScale = 1f;

		public static float deltaTime { get { return EngineHost.DeltaTime * s_timeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.DeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get { return s_timeScale; } set { s_timeScale = value < 0f ? 0f : value; } }
		internal static float time { get { return s_time; } }
		public static float unscaledTime { get { return s_unscaledTime; } }

		// The frame clock, unscaled (the host runs frames faster or slower than real time).
		public static float realtimeSinceStartup { get { return s_unscaledTime; } }
		public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
		public static int frameCount { get { return s_frameCount; } }

		internal static void Advance(float frame)
		{
			s_time += frame * s_timeScale;
			s_unscaledTime += frame;
			s_frameCount++;
		}

		internal static void LevelLoaded() { s_levelLoadTime = s_time; }

		internal static void Reset()
		{
			s_time = s_unscaledTime = s_levelLoadTime = 0f;
			s_frameCount = 0;
			s_timeScale = 1f;
		}
	}
}
