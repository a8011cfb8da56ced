// The player's part of a test that starts inside the game: the title's login, then the dialogs the
// player answers. Each step goes through the game's own code (the login reply starts the game as the
// title does; a dialog's button is pressed as its inspector wiring calls it).
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public static class LoggedIn
{
	/// <summary>
	/// The host's part, the title's save data, tables (the app's bundled ones, as with
	/// DataDefine.IsUseLocal) and sound, then the title's login of the server's user (past the tutorial) and
	/// GameStateManager.StartGame with the reply. The test class sets IsUseLocal back (Dispose).
	/// </summary>
	public static void Start(GameHost host)
	{
		host.Server.State.Registered = true;
		host.Connect();
		SaveDataManager.GetInstance();
		if (!SaveDataManager.Load())
		{
			SaveDataManager.Data = new SaveData().InitialSetup();
			SaveDataManager.Data.m_LanguageID = DataBase.Language.EN;
		}
		DataBase.DataDefine.IsUseLocal = true;
		// The title's sound load: without a sound bundle, the app's own clips.
		bool soundLoaded = false;
		Sound sound = Sound.GetInstance();
		sound.StartCoroutine(Then(sound.SetupLocalSound(), () => soundLoaded = true));
		Assert.True(host.RunUntil(() => soundLoaded, 10));
		// The jobs here are those of a user past the tutorial.
		TutorialsDataManager.GetInstance();
		host.Server.State.User["tutorial_status"] = (long)TutorialsDataManager.GetIdFromName("TUTORIAL_STATUS_COMPLETE");
		Network.MessageLogin login = new Network.MessageLogin(null);
		login.Send();
		Assert.True(host.RunUntil(() => login.IsFinished, 10));
		Assert.True(login.IsSuccess);
		GameStateManager.StartGame(new StartGameInfo {
			mUserData = login.User, mTeamDataList = login.mTeamDataList, mOwnedFootballers = login.mOwnedFootballers,
			mFormations = login.mFormations, mLoginBonusAll = login.mLoginBonusAll, mUserBadges = login.mUserBadges,
			mEntryCups = login.mEntryCups });
	}

	/// <summary>Runs frames until a dialog of type T is open and takes taps (its In frame has passed).</summary>
	public static T Dialog<T>(GameHost host, Func<T, bool> which = null) where T : Dialog
	{
		T found = null;
		Assert.True(host.RunUntil(() => (found = Find(which)) != null, 10), "no " + typeof(T).Name + " opened");
		EngineHost.RunFrames(2);
		return found;
	}

	/// <summary>
	/// Ends the dialog's animation as its clip's last event does (AnimationControler.OnAnimationFinish):
	/// the engine stand-in plays no clips, and dialogs with an AnimationControler wait for it to open
	/// and to close.
	/// </summary>
	public static void AnimationEnds(GameHost host, Dialog dialog)
	{
		dialog.GetComponent<AnimationControler>().OnAnimationFinish();
		EngineHost.RunFrames(2);
	}

	/// <summary>The open BaseDialog whose message is text (as TextDataManager gives it).</summary>
	public static BaseDialog Message(GameHost host, string text)
	{
		return Dialog<BaseDialog>(host, d => d.eMessageText.text == text);
	}

	/// <summary>Reads the secretary's hint to its end (each tap finishes the page, then closes).</summary>
	public static void ReadSecretary(GameHost host)
	{
		SecretaryManager secretary = Dialog<SecretaryManager>(host);
		Assert.True(host.RunUntil(() =>
		{
			if (secretary == null) { return true; }
			secretary.Close();
			return false;
		}, 10));
	}

	static IEnumerator Then(IEnumerator routine, Action done)
	{
		yield return routine;
		done();
	}

	static T Find<T>(Func<T, bool> which) where T : Dialog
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
}
