// The start: in the engine, the first scene's root AppRootScene starts the program. This host plays the
// engine's part and no more: it starts the server stand-in and points the game at it, registers the scene
// table, creates AppRootScene, and then runs frames while it reads the user's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using LocalServer;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string HELP = "commands: run N | send OBJECT METHOD [ARG] | click OBJECT | type OBJECT TEXT | drag OBJECT OBJECT | swipe OBJECT DX DY | show [OBJECT] | back | restart | help | quit (OBJECT@N: the Nth of that name, as show lists them)";

	// A swipe's move takes a few frames (a flick is quick).
	const int SWIPE_FRAMES = 3;

	public static int Main(string[] args)
	{
		using (GameServer server = GameServer.Start())
		{
			EngineHost.SceneLoaded += (index, name) => Console.WriteLine("[scene] loaded " + index + " " + name);
			EngineHost.SceneUnloaded += (index, name) => Console.WriteLine("[scene] unloaded " + index + " " + name);
			Boot(server);
			Console.WriteLine("[scene] loaded " + (int)SceneChanger.SceneName.APP_ROOT + " " + SceneChanger.SceneName.APP_ROOT);
			Console.WriteLine(HELP);
			string line;
			while ((line = Console.ReadLine()) != null && !EngineHost.QuitRequested)
			{
				// A '#' starts a comment (command files), with the spaces before it.
				int comment = line.IndexOf('#');
				if (comment >= 0)
				{
					line = line.Substring(0, comment).TrimEnd();
				}
				if (line.Trim() == "restart")
				{
					Restart(server);
					continue;
				}
				// (Trailing spaces stay: they may be typed text.)
				if (!Command(line.TrimStart()))
				{
					break;
				}
			}
			EngineHost.Quit();
		}
		return 0;
	}

	/// <summary>
	/// The app is closed and started again on the same device: the engine quits and forgets its
	/// objects, the save folder and the server (with the player it knows) stay, and AppRootScene
	/// wakes again.
	/// </summary>
	public static AppRootScene Restart(GameServer server)
	{
		EngineHost.Quit();
		NewProcess();
		AppRootScene root = Boot(server);
		Console.WriteLine("[scene] loaded " + (int)SceneChanger.SceneName.APP_ROOT + " " + SceneChanger.SceneName.APP_ROOT);
		return root;
	}

	/// <summary>
	/// What a new process of the app starts without: the engine's objects, and the game's own static
	/// state that outlives them here (the sound loaded and its switches, the user, tables read locally, a button lock,
	/// an open chat, the store's purchase manager, a store a test opened, the cup and match chosen, the login bonuses not yet shown,
	/// the local notifications' manager).
	/// </summary>
	public static void NewProcess()
	{
		EngineHost.Reset();
		Sound.mIsSoundLoad = false;
		SetStatic(typeof(Sound), "m_enableBgm", true);
		SetStatic(typeof(Sound), "m_enableSe", true);
		GameStateManager.mUserData = new GameStateParam<UserData>();
		DataBase.DataDefine.IsUseLocal = false;
		// (The button lock is internal to the game's assembly.)
		SetStatic(typeof(GameStateManager).Assembly.GetType("ButtonExclusiveControl"), "m_Instance", null);
		SetStatic(typeof(ChatWindow), "m_isChatOpen", false);
		SetStatic(typeof(Miladex.Bfb.InAppPurchase.IapManager), "s_instance", null);
		SetStatic(typeof(Prime31.GoogleIAB), "s_products", null);
		GameStateManager.mCurrentCupData = new CupData();
		GameStateManager.localNotificationManager = null;
		SetStatic(typeof(MatchSceneData), "m_Instance", null);
		LoginBonusScene.mLoginBonusAll = null;
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Points the game at the server, registers the scenes and wakes AppRootScene.</summary>
	public static AppRootScene Boot(GameServer server)
	{
		Connect(server);
		AppRootScene root = (AppRootScene)EngineHost.CreateRoot("AppRoot", typeof(AppRootScene));
		// PermissionCheck's inspector link to its parent scene: the permission check has passed.
		root.InitializeStart();
		return root;
	}

	/// <summary>The host's part before the first scene: scene table, prefabs, shipped tables, server.</summary>
	public static void Connect(GameServer server)
	{
		foreach (SceneTable.Entry scene in SceneTable.Scenes)
		{
			EngineHost.RegisterScene((int)scene.Name, scene.Name.ToString(), scene.Root, scene.SceneFile);
		}
		foreach (PrefabTable.Entry prefab in PrefabTable.Prefabs)
		{
			EngineHost.RegisterPrefab(prefab.Path, prefab.Build);
		}
		// The app's Resources: the master tables it ships (the others are blank placeholders).
		EngineHost.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		server.WriteMasterFiles(Path.Combine(EngineHost.ResourcesPath, DataBase.DataDefine.RESOURCE_NAME));
		// The network manager's prefab path is hidden, so its blank placeholder would not hold the
		// component: the host creates the object the prefab would have held.
		new GameObject("NetworkManager").AddComponent<NetworkManager>();
		NetworkManager.ServerPublicKey = server.PublicKeyModulus;
		NetworkManager.Instance.SetProtocolInfo(server.BaseUrl, server.BaseUrl, server.BaseUrl, server.BaseUrl, "", "");
	}

	/// <summary>One of the user's commands (run, send, click, type, drag, show); false for quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
		case "run":
			Run(words.Length > 1 ? int.Parse(words[1]) : 1);
			break;
		case "send":
		case "click":
			GameObject target = words.Length > 1 ? Find(words[1]) : null;
			if (target == null)
			{
				Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
			}
			else if (words[0] == "click")
			{
				EngineHost.Tap(target);
			}
			else if (words.Length > 3)
			{
				target.SendMessage(words[2], words[3]);
			}
			else if (words.Length > 2)
			{
				target.SendMessage(words[2]);
			}
			EngineHost.RunFrame();
			break;
		case "type":
			// Typing into an input field: its text (what its end-edit wiring then reads).
			GameObject field = words.Length > 1 ? Find(words[1]) : null;
			InputField input = field != null ? field.GetComponent<InputField>() : null;
			if (input == null)
			{
				Console.WriteLine("no input field " + (words.Length > 1 ? words[1] : ""));
			}
			else
			{
				// The text is the rest of the line after one space (it may hold spaces of its own).
				int start = line.IndexOf(words[1], StringComparison.Ordinal) + words[1].Length + 1;
				input.text = start < line.Length ? line.Substring(start) : "";
			}
			EngineHost.RunFrame();
			break;
		case "drag":
			// A finger's drag from the first object onto the second (the engine's pointer events).
			GameObject from = words.Length > 1 ? Find(words[1]) : null;
			GameObject to = words.Length > 2 ? Find(words[2]) : null;
			if (from == null || to == null)
			{
				Console.WriteLine("no active object " + (from == null ? (words.Length > 1 ? words[1] : "") : words[2]));
			}
			else
			{
				EngineHost.Drag(from, to);
			}
			EngineHost.RunFrame();
			break;
		case "swipe":
			// A finger's swipe from an object (a ball) by DX, DY pixels (up the screen is +DY).
			string[] swipe = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			GameObject ball = swipe.Length > 3 ? Find(swipe[1]) : null;
			if (ball == null)
			{
				Console.WriteLine("no active object " + (swipe.Length > 1 ? swipe[1] : ""));
			}
			else
			{
				EngineHost.Swipe(ball, new Vector2(float.Parse(swipe[2], CultureInfo.InvariantCulture), float.Parse(swipe[3], CultureInfo.InvariantCulture)), SWIPE_FRAMES);
			}
			EngineHost.RunFrame();
			break;
		case "back":
			// The phone's back key.
			EngineHost.PressKey(KeyCode.Escape);
			EngineHost.RunFrame();
			break;
		case "show":
			GameObject shown = words.Length > 1 ? Find(words[1]) : null;
			if (words.Length > 1 && shown == null)
			{
				Console.WriteLine("no active object " + words[1]);
			}
			else
			{
				Console.Write(shown != null ? Screen(shown) : Screen());
			}
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine(HELP);
			break;
		}
		return true;
	}

	/// <summary>
	/// The active object a command names: NAME (or a path A/B), the first one as GameObject.Find
	/// finds it; NAME@N, the Nth of them in the order the screen (show) lists them.
	/// </summary>
	public static GameObject Find(string name)
	{
		int at = name.LastIndexOf('@');
		if (at < 0 || !int.TryParse(name.Substring(at + 1), out int n))
		{
			return GameObject.Find(name);
		}
		string[] path = name.Substring(0, at).Trim('/').Split('/');
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in EngineHost.RootGameObjects())
		{
			if (go.activeInHierarchy)
			{
				Collect(go.transform, path, found);
			}
		}
		return n >= 1 && n <= found.Count ? found[n - 1] : null;
	}

	static void Collect(Transform t, string[] path, List<GameObject> found)
	{
		if (Matches(t, path))
		{
			found.Add(t.gameObject);
		}
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf)
			{
				Collect(child, path, found);
			}
		}
	}

	static bool Matches(Transform t, string[] path)
	{
		for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
		{
			if (t == null || t.name != path[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs frames at the engine's pace (one Time.deltaTime of real time each), as a device does: the
	/// game's waits count frames while its network replies and table decoding take real time.
	/// </summary>
	public static void Run(int frames)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		for (int i = 0; i < frames; i++)
		{
			EngineHost.RunFrame();
			int ahead = (int)((i + 1) * EngineHost.DeltaTime * 1000f - clock.ElapsedMilliseconds);
			if (ahead > 0)
			{
				System.Threading.Thread.Sleep(ahead);
			}
		}
	}

	/// <summary>The active objects, indented by depth, each with its text where it has one.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject go in EngineHost.RootGameObjects())
		{
			if (go.activeInHierarchy)
			{
				Show(go.transform, 0, sb);
			}
		}
		return sb.ToString();
	}

	/// <summary>One active object and what is active below it.</summary>
	public static string Screen(GameObject top)
	{
		StringBuilder sb = new StringBuilder();
		Show(top.transform, 0, sb);
		return sb.ToString();
	}

	static void Show(Transform t, int depth, StringBuilder sb)
	{
		// GetComponents adds nothing to a placeholder, where GetComponent would.
		Text[] texts = t.GetComponents<Text>();
		sb.Append(' ', depth * 2).Append(t.name);
		if (texts.Length > 0 && !string.IsNullOrEmpty(texts[0].text))
		{
			sb.Append(": ").Append(texts[0].text.Replace("\n", " / "));
		}
		sb.Append('\n');
		foreach (Transform child in t)
		{
			if (child.gameObject.activeSelf)
			{
				Show(child, depth + 1, sb);
			}
		}
	}
}
