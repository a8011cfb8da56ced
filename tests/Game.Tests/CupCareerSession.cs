// The signed-in player the cup, career and union cup tests start from: the host's part, the bundled
// tables (DataDefine.IsUseLocal, as a build with local master data), then the title's login (a player past the
// tutorial who has seen every guide) and GameStateManager.StartGame with the login reply, as TitleScene hands it on.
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

	/// <summary>Signs in; disposing it ends the use of the bundled tables.</summary>
	public static IDisposable SignIn(GameHost host)
	{
		IDisposable tables = UseTables(host);
		try
		{
			Login(host);
		}
		catch
		{
			tables.Dispose();
			throw;
		}
		return tables;
	}

	/// <summary>
	/// The host's part, a fresh save and the bundled tables (each manager sets itself up from them
	/// when it wakes), for the rules that read tables and the save; disposing it ends their use.
	/// </summary>
	public static IDisposable UseTables(GameHost host)
	{
		host.Connect();
		DataBase.DataDefine.IsUseLocal = true;
		SaveDataManager.GetInstance();
		SaveDataManager.Data = new SaveData().InitialSetup();
		SaveDataManager.Data.m_LanguageID = DataBase.Language.EN;
		return new LocalTables();
	}

	static void Login(GameHost host)
	{
		host.Server.State.Registered = true;
		host.Server.State.User["tutorial_status"] = TUTORIAL_STATUS_COMPLETE;
		host.Server.State.User["game_status"] = ALL_GUIDES_SHOWN;
		host.Server.State.User["club_name"] = "Lakeside FC";
		MessageLogin login = Send<MessageLogin>(host, callback => new MessageLogin(callback));
		Assert.True(login.IsSuccess);
		GameStateManager.StartGame(login.User, login.mTeamDataList, login.mOwnedFootballers, login.mFormations,
			login.mLoginBonusAll, login.mUserBadges, login.mEntryCups);
	}

	/// <summary>Sends a message and runs frames until its reply has been handled; returns it.</summary>
	public static T Send<T>(GameHost host, Func<Core.NetworkMessage.MessageCallback, T> make, Func<T, bool> callback = null) where T : Core.NetworkMessage
	{
		T got = null;
		make(message => { got = (T)message; return callback == null || callback(got); }).Send();
		Assert.True(host.RunUntil(() => got != null, 10));
		return got;
	}

	/// <summary>The message of the dialog on screen, or null.</summary>
	public static string DialogMessage()
	{
		BaseDialog dialog = UnityEngine.Object.FindObjectOfType<BaseDialog>();
		return dialog == null ? null : dialog.GetMessage();
	}

	sealed class LocalTables : IDisposable
	{
		public void Dispose()
		{
			DataBase.DataDefine.IsUseLocal = false;
		}
	}
}
