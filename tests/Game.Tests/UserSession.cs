// The signed-in start of the training and match tests: the start's boot up to the title, then the
// title's own steps for a user whose account exists (master packs, login, StartGame), and the
// asset bundles a device holds once it has downloaded them.
using System.IO;
using Network;
using UnityEngine;
using Xunit;

public static class UserSession
{
	/// <summary>The id of TUTORIAL_STATUS_COMPLETE in the shipped tutorials table.</summary>
	const long TUTORIAL_COMPLETE = 62;

	/// <summary>
	/// The bundles that the assetbundles table lists, as blank files where the download puts them
	/// (a device that has downloaded them; their contents are blank placeholders).
	/// </summary>
	public static void InstallBundles()
	{
		foreach (AssetBundleData data in AssetBundleDataManager.AllData)
		{
			File.WriteAllText(PathUtil.GetSaveDirectoryPath() + data.file_name + AssetBundleLoader.EXTENSION_SAVE, "");
		}
	}

	/// <summary>
	/// Boots to the title, then does what the title does after its start button for an existing
	/// user whose tutorial is over; returns the login reply.
	/// </summary>
	public static MessageLogin LogIn(GameHost host)
	{
		host.Boot();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TITLE)
			&& TextDataManager.IsSetup() && GameObject.Find("e_Language") != null));
		host.Server.State.Registered = true;
		host.Server.State.User["tutorial_status"] = TUTORIAL_COMPLETE;
		host.Server.State.User["region_id"] = 2L;
		host.Server.State.User["language_id"] = 2L;
		host.Server.State.User["club_name"] = "Home FC";
		host.Server.State.User["nationality_id"] = 1L;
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
		return login;
	}
}
