// The signed-in player the cup, career and union cup tests start from, as the title makes it: the
// host's part, a fresh save, every table manager set up from the server's master pack, then the
// login (a player past the tutorial who has seen every guide) handed to GameStateManager.StartGame.
using System;
using Network;
using UnityEngine;
using Xunit;

internal static class CupCareerSession
{
	/// <summary>The tutorial step of a user who has finished the tutorial (tutorials.csv).</summary>
	const long TUTORIAL_STATUS_COMPLETE = 62;

	/// <summary>game_status with every guide of TutorialData.Define.FirstFlagLabel (32) shown.</summary>
	const long ALL_GUIDES_SHOWN = (1L << 32) - 1;

	public static void SignIn(GameHost host)
	{
		UseTables(host);
		host.Server.State.Registered = true;
		host.Server.State.User["tutorial_status"] = TUTORIAL_STATUS_COMPLETE;
		host.Server.State.User["game_status"] = ALL_GUIDES_SHOWN;
		host.Server.State.User["club_name"] = "Lakeside FC";
		MessageLogin login = Send(host, callback => new MessageLogin(callback));
		Assert.True(login.IsSuccess);
		GameStateManager.StartGame(login.User, login.mTeamDataList, login.mOwnedFootballers, login.mFormations,
			login.mLoginBonusAll, login.mUserBadges, login.mEntryCups);
	}

	/// <summary>
	/// The host's part, a fresh save and the title's master setup (every table manager, then the
	/// master pack the server lists), for the rules that read tables and the save.
	/// </summary>
	public static void UseTables(GameHost host)
	{
		host.Connect();
		SaveDataManager.GetInstance();
		SaveDataManager.Data = new SaveData().InitialSetup();
		SaveDataManager.Data.m_LanguageID = DataBase.Language.EN;
		GameTotalDataManager tables = GameTotalDataManager.GetInstance();
		tables.InitAllManager();
		MessageGetMasterPacks packs = Send(host, callback => new MessageGetMasterPacks(callback));
		tables.SetupAll(packs.mVersionsList, false, packs.mPackDlUrlList);
		Assert.True(host.RunUntil(() => tables.IsSetupSuccess(), 20));
	}

	/// <summary>Sends a message and runs frames until its reply has been handled; returns it.</summary>
	public static T Send<T>(GameHost host, Func<Core.NetworkMessage.MessageCallback, T> make) where T : Core.NetworkMessage
	{
		T got = null;
		make(message => { got = (T)message; return true; }).Send();
		Assert.True(host.RunUntil(() => got != null, 10));
		return got;
	}

	/// <summary>The message of the dialog on screen, or null.</summary>
	public static string DialogMessage()
	{
		BaseDialog dialog = UnityEngine.Object.FindObjectOfType<BaseDialog>();
		return dialog == null ? null : dialog.GetMessage();
	}

	/// <summary>Taps OK on the dialog on screen once it has opened (its first frames ignore taps).</summary>
	public static void PressOk()
	{
		BaseDialog dialog = UnityEngine.Object.FindObjectOfType<BaseDialog>();
		EngineHost.RunFrames(3);
		dialog.OnButtonClickOk();
	}
}
