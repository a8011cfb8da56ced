// A club that signed up earlier, logged in the way the title joins it: the shipped tables set up from
// the app's local resources (DataDefine.IsUseLocal: each table manager sets itself up when it wakes),
// the login sent through NetworkManager to the server stand-in, and GameStateManager.StartGame with
// its reply, as the title hands it on. For the jobs whose entry classes run after TOP.
using System;
using Network;
using UnityEngine;
using Xunit;

public sealed class LoggedInClub : IDisposable
{
	readonly GameHost m_host;

	LoggedInClub(GameHost host)
	{
		m_host = host;
	}

	/// <summary>The host's part and the shipped tables, set up as the app does: no login.</summary>
	public static LoggedInClub Open(GameHost host)
	{
		DataBase.DataDefine.IsUseLocal = true;
		LoggedInClub club = new LoggedInClub(host);
		host.Connect();
		// The save data of this device, as the title makes it on a first start (English).
		SaveDataManager.GetInstance();
		if (!SaveDataManager.Load())
		{
			SaveDataManager.Data = new SaveData().InitialSetup();
		}
		SaveDataManager.Data.m_LanguageID = DataBase.Language.EN;
		SaveDataManager.Data.m_OldLanguageID = DataBase.Language.EN;
		// The title sets the tutorial table up before it reads it, and loads the sounds (no sound
		// bundle on this device: the app's own).
		TutorialsDataManager.GetInstance();
		System.Collections.IEnumerator sounds = Sound.GetInstance().SetupLocalSound();
		while (sounds.MoveNext())
		{
		}
		return club;
	}

	/// <summary>Logs the club in; seed changes the server's player state before the login.</summary>
	public static LoggedInClub LogIn(GameHost host, Action<LocalServer.PlayerState> seed = null)
	{
		LoggedInClub club = Open(host);
		// The server's player has signed up and finished the tutorial, in English in the UK.
		host.Server.State.Registered = true;
		host.Server.State.User["tutorial_status"] = (long)TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_COMPLETE");
		host.Server.State.User["language_id"] = 2L;
		host.Server.State.User["region_id"] = 2L;
		host.Server.State.User["club_name"] = "Test Club";
		if (seed != null)
		{
			seed(host.Server.State);
		}

		// The asset bundle the footballers' avatars are built from, as the first start downloaded it
		// (its content is the engine stand-in's: blank placeholders).
		System.IO.Directory.CreateDirectory(PathUtil.GetSaveDirectoryPath());
		System.IO.File.WriteAllBytes(PathUtil.GetSaveDirectoryPath() + "motion_legacy_common" + AssetBundleLoader.EXTENSION_SAVE, new byte[0]);

		MessageLogin login = club.Send(callback => new MessageLogin(callback));
		Assert.True(login.IsSuccess, "login: " + login.Status);
		NetworkManager.Instance.SetSessionId(login.mSessionId);
		GameStateManager.StartGame(login.User, login.mTeamDataList, login.mOwnedFootballers, login.mFormations, login.mLoginBonusAll, login.mUserBadges, login.mEntryCups);
		return club;
	}

	/// <summary>Sends the message through NetworkManager and runs frames until its reply came.</summary>
	public T Send<T>(Func<Core.NetworkMessage.MessageCallback, T> create) where T : Core.NetworkMessage
	{
		T reply = null;
		create(message => { reply = (T)message; return true; }).Send();
		Assert.True(m_host.RunUntil(() => reply != null), typeof(T).Name + " got no reply");
		return reply;
	}

	/// <summary>Runs frames until no request is in flight (the network access mark is off).</summary>
	public void Settle()
	{
		EngineHost.RunFrame();
		Assert.True(m_host.RunUntil(() => !DialogManager.mInstance.IsNetworkAccess));
		EngineHost.RunFrame();
	}

	/// <summary>The open dialog with that text, or null.</summary>
	public static BaseDialog Dialog(string textId)
	{
		foreach (BaseDialog dialog in UnityEngine.Object.FindObjectsOfType<BaseDialog>())
		{
			if (dialog.GetMessage() == TextDataManager.Change(textId))
			{
				return dialog;
			}
		}
		return null;
	}

	/// <summary>
	/// Presses a button of the open dialog with that text (as the user does once it is shown: it
	/// takes no press while it opens) and runs frames until it has closed. False when there was none.
	/// </summary>
	public bool Press(string textId, Action<BaseDialog> button)
	{
		if (Dialog(textId) == null)
		{
			return false;
		}
		return m_host.RunUntil(() =>
		{
			BaseDialog dialog = Dialog(textId);
			if (dialog != null)
			{
				button(dialog);
			}
			return dialog == null;
		}, 10);
	}

	public void Dispose()
	{
		DataBase.DataDefine.IsUseLocal = false;
	}
}
