// The start: in the engine, the first scene's root AppRootScene starts the program. This host plays the
// engine's part and no more: it starts the server stand-in and points the game at it, registers the scene
// table, creates AppRootScene, and then runs frames while it reads the user's commands.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using LocalServer;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string HELP = "commands: run N | send OBJECT METHOD [ARG] | click OBJECT | type OBJECT TEXT | show [OBJECT] | restart | help | quit";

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
	/// state that outlives them here (the sound loaded, the user, tables read locally, a button lock,
	/// an open chat, the store's purchase manager, a store a test opened, the cup and match chosen).
	/// </summary>
	public static void NewProcess()
	{
		EngineHost.Reset();
		Sound.mIsSoundLoad = false;
		GameStateManager.mUserData = new GameStateParam<UserData>();
		DataBase.DataDefine.IsUseLocal = false;
		// (The button lock is internal to the game's assembly.)
		SetStatic(typeof(GameStateManager).Assembly.GetType("ButtonExclusiveControl"), "m_Instance", null);
		SetStatic(typeof(ChatWindow), "m_isChatOpen", false);
		SetStatic(typeof(Miladex.Bfb.InAppPurchase.IapManager), "s_instance", null);
		SetStatic(typeof(Prime31.GoogleIAB), "s_products", null);
		GameStateManager.mCurrentCupData = new CupData();
		SetStatic(typeof(MatchSceneData), "m_Instance", null);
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

	/// <summary>One of the user's commands (run, send, click, type, show); false for quit.</summary>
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
			GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
			if (target == null)
			{
				Console.WriteLine("no active object " + (words.Length > 1 ? words[1] : ""));
			}
			else if (words[0] == "click")
			{
				Button[] buttons = target.GetComponents<Button>();
				Toggle toggle = target.GetComponent<Toggle>();
				if (buttons.Length > 0) { buttons[0].onClick.Invoke(); }
				else if (toggle != null) { toggle.OnPointerClick(null); }
				else { Console.WriteLine("no button on " + words[1]); }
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
			GameObject field = words.Length > 1 ? GameObject.Find(words[1]) : null;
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
		case "show":
			GameObject shown = words.Length > 1 ? GameObject.Find(words[1]) : null;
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
