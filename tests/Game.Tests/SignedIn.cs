// The signed-in start of the community tests: the start's boot up to the title, then the title's
// own steps for a user who already has an account (master packs, login, StartGame), so that a job
// can be entered from the menu as the user does.
using System.Collections.Generic;
using Network;
using UnityEngine;
using Xunit;

public static class SignedIn
{
	/// <summary>The id of TUTORIAL_STATUS_COMPLETE in the shipped tutorials table.</summary>
	const long TUTORIAL_COMPLETE = 62;

	/// <summary>
	/// Boots to the title, then does what the title does after its start button for an existing
	/// user whose tutorial is over: the master packs (GameTotalDataManager.SetupAll), the login,
	/// the session and GameStateManager.StartGame with the login's reply.
	/// </summary>
	public static void LogIn(this GameHost host)
	{
		host.Boot();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TITLE)
			&& TextDataManager.IsSetup() && GameObject.Find("e_Language") != null));

		host.Server.State.Registered = true;
		host.Server.State.User["tutorial_status"] = TUTORIAL_COMPLETE;
		host.Server.State.User["region_id"] = 2L;
		host.Server.State.User["language_id"] = 2L;
		host.Server.State.User["club_name"] = "Home FC";

		MessageGetMasterPacks packs = new MessageGetMasterPacks(null);
		packs.Send();
		Assert.True(host.RunUntil(() => packs.IsFinished) && packs.IsSuccess);
		GameTotalDataManager.mInstance.SetupAll(packs.mVersionsList, false, packs.mPackDlUrlList);
		Assert.True(host.RunUntil(() => GameTotalDataManager.mInstance.IsSetupSuccess()));

		MessageLogin login = new MessageLogin(null);
		login.Send();
		Assert.True(host.RunUntil(() => login.IsFinished) && login.IsSuccess);
		NetworkManager.Instance.SetSessionId(login.mSessionId);
		GameStateManager.StartGame(login.User, login.mTeamDataList, login.mOwnedFootballers, login.mFormations, login.mLoginBonusAll, login.mUserBadges, login.mEntryCups);
	}

	/// <summary>Changes to a scene as the menu does and runs until it is the active one.</summary>
	public static void Enter(this GameHost host, SceneChanger.SceneName scene)
	{
		SceneChanger.Instance.SceneChange(scene, true);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == scene && !Fader.Instance.IsFade()));
	}

	/// <summary>Runs until a base dialog shows the message, and returns it.</summary>
	public static BaseDialog WaitDialog(this GameHost host, string message)
	{
		BaseDialog found = null;
		Assert.True(host.RunUntil(() => (found = FindDialog(message)) != null, 20), "no dialog: " + message + " (open: " + string.Join(" | ", Messages()) + ")");
		return found;
	}

	/// <summary>The open base dialog that shows the message, or null.</summary>
	public static BaseDialog FindDialog(string message)
	{
		foreach (BaseDialog dialog in UnityEngine.Object.FindObjectsOfType<BaseDialog>())
		{
			if (dialog.GetMessage() == message)
			{
				return dialog;
			}
		}
		return null;
	}

	/// <summary>The messages of the open base dialogs.</summary>
	public static List<string> Messages()
	{
		List<string> messages = new List<string>();
		foreach (BaseDialog dialog in UnityEngine.Object.FindObjectsOfType<BaseDialog>())
		{
			messages.Add(dialog.GetMessage());
		}
		return messages;
	}

	/// <summary>Presses a dialog's button (Ok or Yes) once it takes input, and runs until it has closed.</summary>
	public static void Press(this GameHost host, BaseDialog dialog, BaseDialog.Result button)
	{
		int frames = 0;
		host.RunUntil(() => ++frames > 2);
		if (button == BaseDialog.Result.Yes)
		{
			dialog.OnButtonClickYes();
		}
		else
		{
			dialog.OnButtonClickOk();
		}
		Assert.True(host.RunUntil(() => dialog == null, 10));
	}

	/// <summary>Runs a number of frames.</summary>
	public static void Frames(this GameHost host, int count)
	{
		int frames = 0;
		host.RunUntil(() => ++frames > count);
	}
}
