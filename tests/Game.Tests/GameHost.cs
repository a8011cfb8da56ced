// The host of one test: a fresh engine, a fresh save folder and the server stand-in on loopback, joined
// the way the start joins them, and the player's part that the tests share: the title's sign-in of an
// existing player, messages sent through NetworkManager, and the dialogs the player answers. The engine
// is one per process, so the tests run one at a time.
using System;
using System.Diagnostics;
using System.IO;
using LocalServer;
using Network;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameHost : IDisposable
{
	public readonly GameServer Server;

	public GameHost()
	{
		Program.NewProcess();
		EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Server = GameServer.Start();
	}

	/// <summary>The start's own boot: the host's part, then AppRootScene wakes.</summary>
	public AppRootScene Boot()
	{
		return Program.Boot(Server);
	}

	/// <summary>The host's part only (server, prefabs, scenes, shipped tables): for a job's entry class.</summary>
	public void Connect()
	{
		Program.Connect(Server);
	}

	/// <summary>
	/// The title as an existing player's device shows it: the start's boot up to the title (its own
	/// setup of the shipped tables and the sound), then what its start button does first: the master
	/// packs the server lists, set up by GameTotalDataManager.SetupAll.
	/// </summary>
	public void UseTables()
	{
		Boot();
		Assert.True(RunUntil(() => SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TITLE)
			&& TextDataManager.IsSetup() && GameObject.Find("e_Language") != null), "the title did not open");
		MessageGetMasterPacks packs = Send(callback => new MessageGetMasterPacks(callback));
		Assert.True(packs.IsSuccess);
		GameTotalDataManager.mInstance.SetupAll(packs.mVersionsList, false, packs.mPackDlUrlList);
		Assert.True(RunUntil(() => GameTotalDataManager.mInstance.IsSetupSuccess()), "the master packs were not set up");
	}

	/// <summary>
	/// The title's sign-in of an existing player: the server's player has signed up and finished the
	/// tutorial (Home FC, English, in the United Kingdom), seed changes it further; the title's tables
	/// (UseTables), the asset bundles the device has downloaded, then the login and
	/// GameStateManager.StartGame with its reply, as the title hands it on.
	/// </summary>
	public MessageLogin LogIn(Action<LocalServer.PlayerState> seed = null)
	{
		UseTables();
		Server.State.Registered = true;
		Server.State.User["tutorial_status"] = (long)TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_COMPLETE");
		Server.State.User["region_id"] = 2L;
		Server.State.User["language_id"] = 2L;
		Server.State.User["nationality_id"] = 1L;
		Server.State.User["club_name"] = "Home FC";
		if (seed != null)
		{
			seed(Server.State);
		}
		MessageLogin login = Send(callback => new MessageLogin(callback));
		Assert.True(login.IsSuccess, "login: " + login.Status);
		NetworkManager.Instance.SetSessionId(login.mSessionId);
		GameStateManager.StartGame(login.User, login.mTeamDataList, login.mOwnedFootballers, login.mFormations, login.mLoginBonusAll, login.mUserBadges, login.mEntryCups);
		// The bundles that the assetbundles table lists, as blank files where the download puts them
		// (their contents are the engine stand-in's blank placeholders).
		Directory.CreateDirectory(PathUtil.GetSaveDirectoryPath());
		foreach (AssetBundleData data in AssetBundleDataManager.AllData)
		{
			File.WriteAllBytes(PathUtil.GetSaveDirectoryPath() + data.file_name + AssetBundleLoader.EXTENSION_SAVE, new byte[0]);
		}
		return login;
	}

	/// <summary>
	/// A seed for LogIn: the player has seen every guide (game_status with each of the 32 flags of
	/// TutorialData.Define.FirstFlagLabel), so no first-time guide opens over a screen.
	/// </summary>
	public static void SeenEveryGuide(LocalServer.PlayerState state)
	{
		state.User["game_status"] = (1L << 32) - 1;
	}

	/// <summary>Sends the message through NetworkManager and runs frames until its reply has been handled.</summary>
	public T Send<T>(Func<Core.NetworkMessage.MessageCallback, T> create) where T : Core.NetworkMessage
	{
		T reply = null;
		create(message => { reply = (T)message; return true; }).Send();
		Assert.True(RunUntil(() => reply != null, 20), typeof(T).Name + " got no reply");
		return reply;
	}

	/// <summary>Changes to a scene as the menu does and runs until it is the active one.</summary>
	public void Enter(SceneChanger.SceneName scene)
	{
		SceneChanger.Instance.SceneChange(scene, true);
		Assert.True(RunUntil(() => SceneChanger.Instance.GetNowScene() == scene && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()), "no scene " + scene);
	}

	/// <summary>Runs frames until no request is in flight (the network access mark is off).</summary>
	public void Settle()
	{
		EngineHost.RunFrame();
		Assert.True(RunUntil(() => !DialogManager.mInstance.IsNetworkAccess));
		EngineHost.RunFrame();
	}

	/// <summary>Runs a number of frames.</summary>
	public void Frames(int count)
	{
		EngineHost.RunFrames(count);
	}

	/// <summary>Runs frames until a dialog of type T is open and takes taps (its first frames do not).</summary>
	public T Dialog<T>(Func<T, bool> which = null) where T : Dialog
	{
		T found = null;
		Assert.True(RunUntil(() => (found = FindDialog(which)) != null, 20), "no " + typeof(T).Name + " opened");
		EngineHost.RunFrames(2);
		return found;
	}

	/// <summary>Runs until a base dialog shows the message and takes taps, and returns it.</summary>
	public BaseDialog WaitDialog(string message)
	{
		BaseDialog found = null;
		Assert.True(RunUntil(() => (found = FindDialog(message)) != null, 20), "no dialog: " + message + " (open: " + DialogMessage() + ")");
		EngineHost.RunFrames(2);
		return found;
	}

	/// <summary>The open base dialog that shows the message, or null.</summary>
	public static BaseDialog FindDialog(string message)
	{
		return FindDialog<BaseDialog>(dialog => dialog.GetMessage() == message);
	}

	/// <summary>The message of the open base dialog, or null.</summary>
	public static string DialogMessage()
	{
		BaseDialog dialog = FindDialog<BaseDialog>(null);
		return dialog == null ? null : dialog.GetMessage();
	}

	/// <summary>Presses a dialog's button (Ok, Yes or No) once it takes taps, and runs until it has closed.</summary>
	public void Press(BaseDialog dialog, BaseDialog.Result button)
	{
		EngineHost.RunFrames(2);
		if (button == BaseDialog.Result.Yes)
		{
			dialog.OnButtonClickYes();
		}
		else if (button == BaseDialog.Result.No)
		{
			dialog.OnButtonClickNo();
		}
		else
		{
			dialog.OnButtonClickOk();
		}
		Assert.True(RunUntil(() => dialog == null, 10), "the dialog did not close");
	}

	/// <summary>
	/// Ends the dialog's animation as its clip's last event does (AnimationControler.OnAnimationFinish):
	/// the engine stand-in plays no clips, and dialogs with an AnimationControler wait for it to open
	/// and to close.
	/// </summary>
	public void AnimationEnds(Dialog dialog)
	{
		dialog.GetComponent<AnimationControler>().OnAnimationFinish();
		EngineHost.RunFrames(2);
	}

	/// <summary>Reads the secretary's hint to its end (each tap finishes the page, then closes).</summary>
	public void ReadSecretary()
	{
		SecretaryManager secretary = Dialog<SecretaryManager>();
		Assert.True(RunUntil(() =>
		{
			if (secretary == null) { return true; }
			secretary.Close();
			return false;
		}, 10));
	}

	static T FindDialog<T>(Func<T, bool> which) where T : Dialog
	{
		foreach (T dialog in UnityEngine.Object.FindObjectsOfType<T>())
		{
			if (dialog.gameObject.activeInHierarchy && (which == null || which(dialog)))
			{
				return dialog;
			}
		}
		return null;
	}

	/// <summary>
	/// Runs frames until the condition holds; replies and table decoding take real time, so a frame
	/// that finds nothing to do waits a moment. False when the time runs out.
	/// </summary>
	public bool RunUntil(Func<bool> condition, int seconds = 60)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!condition())
		{
			if (clock.Elapsed.TotalSeconds > seconds)
			{
				return false;
			}
			EngineHost.RunFrame();
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	public void Dispose()
	{
		EngineHost.Quit();
		Server.Dispose();
		try { Directory.Delete(EngineHost.PersistentDataPath, true); } catch (IOException) { }
	}
}
