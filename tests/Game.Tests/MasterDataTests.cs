using System.Collections.Generic;
using System.Linq;
using Network;
using UnityEngine;
using Xunit;

public class MasterDataTests
{
	// The title's tables are set up (the bundled ones) and nothing else runs: the master data
	// manager takes work.
	static void BootToTitle(GameHost host)
	{
		host.Boot();
		Assert.True(host.RunUntil(() => GameObject.Find("e_Language") != null && !GameTotalDataManager.mInstance.Preparation()));
	}

	// The versions and packs of the server (get_master_packs, through the network manager).
	static MessageGetMasterPacks GetPacks(GameHost host)
	{
		MessageGetMasterPacks packs = null;
		new MessageGetMasterPacks(message => { packs = (MessageGetMasterPacks)message; return message.IsSuccess; }).Send();
		Assert.True(host.RunUntil(() => packs != null));
		Assert.True(packs.IsSuccess);
		return packs;
	}

	// Download and version check: the pack's tables are set up at the server's versions, saved on
	// the device and loaded back with their rows; the same versions then ask for no update, a
	// changed one does.
	[Fact]
	public void PacksSetUpTheTablesAtTheServersVersions()
	{
		using (GameHost host = new GameHost())
		{
			BootToTitle(host);
			MessageGetMasterPacks packs = GetPacks(host);
			GameTotalDataManager.mInstance.SetupAll(packs.mVersionsList, false, packs.mPackDlUrlList);
			Assert.True(host.RunUntil(() => GameTotalDataManager.mInstance.IsSetupSuccess()));

			Versions footballers = packs.mVersionsList.Find(v => v.data_name == PcFootballerDataManager.GetDatabaseName());
			Assert.Equal(footballers.version, PcFootballerDataManager.Instance.MasterVersion);
			Assert.True(PcFootballerDataManager.Instance.FileExists());
			PcFootballerDataManager.Instance.Load();
			Assert.Equal(20, PcFootballerDataManager.Count);

			Assert.False(GameTotalDataManager.mInstance.CheckUpdateAll(packs.mVersionsList, true));
			List<Versions> changed = packs.mVersionsList.Select(v => new Versions(v.data_name, v.file_url, v == footballers ? v.version + 1 : v.version)).ToList();
			Assert.True(GameTotalDataManager.mInstance.CheckUpdateAll(changed, true));
			Assert.True(GameTotalDataManager.mInstance.CheckUpdate(changed));
		}
	}

	// A later boot with the versions unchanged: the tables the first boot downloaded are read back
	// from the device and the login sets none up, so no pack is downloaded.
	[Fact]
	public void ALaterBootWithUnchangedVersionsDownloadsNothing()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.True(GameTotalDataManager.mInstance.IsSetupSuccess());
			Program.Restart(host.Server);
			TitleSteps.WaitForTitle(host);
			TitleSteps.Start(false);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.False(GameTotalDataManager.mInstance.IsSetupSuccess());
		}
	}

	// The title's re-download: the tables kept on the device are cleared, so the next start
	// downloads and sets them up again.
	[Fact]
	public void TheTitlesReDownloadTakesThePackAgain()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Program.Restart(host.Server);
			TitleSteps.WaitForTitle(host);
			TitleSteps.Send("TITLE", "OnButtonClickReDownLoad");
			host.Press(host.WaitDialog("Download the game data again?"), BaseDialog.Result.Yes);
			host.WaitDialog("Choose the picture quality.");
			TitleSteps.Send("DialogBase(Clone)", "OnButtonClickLeft");
			host.Press(host.WaitDialog("The game data will be downloaded at the next start."), BaseDialog.Result.Ok);
			Assert.False(PcFootballerDataManager.Instance.FileExists());

			TitleSteps.WaitForTitle(host);
			TitleSteps.Start(false);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.True(GameTotalDataManager.mInstance.IsSetupSuccess());
			Assert.True(PcFootballerDataManager.Instance.FileExists());
		}
	}

	// A pack the server does not have: the download fails and the title says so (22000), the
	// tables are not set up.
	[Fact]
	public void AMissingPackIsReportedAtTheTitle()
	{
		using (GameHost host = new GameHost())
		{
			BootToTitle(host);
			MessageGetMasterPacks packs = GetPacks(host);
			GameTotalDataManager.mInstance.SetupAll(packs.mVersionsList, false, new List<string> { host.Server.BaseUrl + LocalServer.GameServer.PACK_FOLDER + "master_0.zip" });
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null));
			Assert.Equal("The game data could not be downloaded. (22000)", GameHost.DialogMessage());
			Assert.False(GameTotalDataManager.mInstance.IsSetupSuccess());
			Assert.False(PcFootballerDataManager.Instance.FileExists());
		}
	}
}
