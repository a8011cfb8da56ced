// The title's steps that several jobs' tests take, as the user takes them: through the start's own
// commands (Program.Command: what a button's inspector wiring or the user's typing does).
using System.IO;
using LocalServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

static class TitleSteps
{
	// The language the tests pick (languages.csv: English).
	public const int ENGLISH = 2;

	// The old device's password of the existing player (its invitation id is the seed's).
	public const string PASSWORD = "Transfer1";

	/// <summary>A button's wiring: SendMessage to the active object, then one frame.</summary>
	public static void Send(string target, string method, object arg = null)
	{
		Assert.NotNull(GameObject.Find(target));
		Assert.True(Program.Command("send " + target + " " + method + (arg != null ? " " + arg : "")));
	}

	/// <summary>A tap on the button (or toggle) on target: the start's click, then one frame.</summary>
	public static void Click(string target)
	{
		Assert.NotNull(GameObject.Find(target));
		Assert.True(Program.Command("click " + target));
	}

	/// <summary>The user types into the input field on target.</summary>
	public static void Type(string target, string text)
	{
		Assert.NotNull(GameObject.Find(target));
		Program.Command("type " + target + " " + text);
	}

	/// <summary>A few frames, as a user takes to read what just opened (a dialog takes input from its second frame).</summary>
	public static void Frames(GameHost host, int count = 10)
	{
		int frame = 0;
		host.RunUntil(() => ++frame > count);
	}

	/// <summary>Runs until the scene is the current one and its change has ended (fades included).</summary>
	public static bool WaitForScene(GameHost host, SceneChanger.SceneName scene, int seconds = 60)
	{
		return host.RunUntil(() => SceneChanger.Instance.GetNowScene() == scene && !SceneChanger.Instance.IsSceneChanging, seconds);
	}

	/// <summary>The text on an active object, or null.</summary>
	public static string TextOf(string target)
	{
		GameObject go = GameObject.Find(target);
		return go == null ? null : go.GetComponent<Text>().text;
	}

	/// <summary>First boot on a new device: the title waits at the language window; English is picked.</summary>
	public static void FirstBoot(GameHost host)
	{
		host.Boot();
		Assert.True(host.RunUntil(() => GameObject.Find("e_Language") != null));
		Send("e_Language", "OnButtonClickLanguage", ENGLISH);
		WaitForTitle(host);
	}

	/// <summary>
	/// The title waits for a button: its first frames in that state make the asset downloader that
	/// the start button's path uses (a download started before its Start would be reset by it).
	/// </summary>
	public static void WaitForTitle(GameHost host)
	{
		Assert.True(host.RunUntil(() => GameObject.Find("AsyncAssetBundleDownload(Clone)") != null));
	}

	/// <summary>The start button, and the end of its animation (the first boot's or a later one's).</summary>
	public static void Start(bool firstTime = true)
	{
		Send("TITLE", "OnButtonClickStart");
		Send(firstTime ? "e_AnimConFirstTime" : "e_AnimCon", "OnAnimationFinish");
	}

	/// <summary>A new player from the first boot to the opening's first scene (terms agreed).</summary>
	public static void NewPlayerToOpening(GameHost host)
	{
		FirstBoot(host);
		Start();
		Assert.True(host.RunUntil(() => GameObject.Find("e_AgreementWindow") != null));
		Send("e_AgreementWindow", "OnButtonClickAgree");
		Assert.True(WaitForScene(host, SceneChanger.SceneName.OPENING_DEMO_00));
	}

	/// <summary>
	/// The player as another device left it: signed up and through the tutorial (or at the step
	/// named), the terms agreed, English, in the United Kingdom, with a transfer password saved.
	/// </summary>
	public static void PlayerOnOldDevice(GameServer server, string tutorialStep = "TUTORIAL_STATUS_COMPLETE")
	{
		server.State.Registered = true;
		server.State["use_agreement"] = 1L;
		server.State["password"] = PASSWORD;
		server.State.User["club_name"] = "Harbour United";
		server.State.User["short_club_name"] = "Harbour";
		server.State.User["language_id"] = (long)ENGLISH;
		server.State.User["region_id"] = 2L;
		server.State.User["nationality_id"] = 2L;
		server.State.User["hometown_id"] = 2L;
		server.State.User["tutorial_status"] = TutorialId(tutorialStep);
	}

	/// <summary>
	/// First boot on this device, then the device transfer of the title: its device-change button,
	/// the account-link window's password choice, then the old device's invitation id and password.
	/// </summary>
	public static void TransferTo(GameHost host, string invitationId, string password)
	{
		FirstBoot(host);
		Send("TITLE", "OnButtonClickDeviceChange");
		Assert.True(host.RunUntil(() => GameObject.Find("SnsDeviceSelect(Clone)0/ToggleSelect") != null));
		Click("SnsDeviceSelect(Clone)0/ToggleSelect");
		Click("SnsOKButton");
		Assert.True(host.RunUntil(() => GameObject.Find("e_LoginDeviceChangeView") != null));
		Type("eInputFieldId", invitationId);
		Type("eInputFieldPass", password);
		Send("e_LoginDeviceChangeView", "OnInputEndCheck");
		Send("e_LoginDeviceChangeView", "OnButtonClickOK");
		Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null));
		Frames(host);
	}

	/// <summary>The existing player moved to this device and logged in: the first scene after login.</summary>
	public static void ExistingPlayerLogsIn(GameHost host, string tutorialStep = "TUTORIAL_STATUS_COMPLETE")
	{
		PlayerOnOldDevice(host.Server, tutorialStep);
		TransferTo(host, host.Server.State.User["invitation_id"].ToString(), PASSWORD);
		Send("DialogBase(Clone)", "OnButtonClickOk");
		Assert.True(host.RunUntil(() => GameObject.Find("e_LoginDeviceChangeView") == null));
		Start();
	}

	/// <summary>The id of a tutorial step in the server's table (tutorials.csv).</summary>
	public static long TutorialId(string name)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "GameServerData", "master", "tutorials.csv")))
		{
			string[] cells = line.Split(',');
			if (cells.Length > 1 && cells[1] == name)
			{
				return long.Parse(cells[0]);
			}
		}
		throw new System.ArgumentException(name);
	}
}
