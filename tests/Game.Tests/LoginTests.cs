using UnityEngine;
using Xunit;

public class LoginTests
{
	// Login of a new player: the server knows no owner, the nationality comes from the IP country,
	// the tables from the packs, the dummy user is created; the terms accepted, the opening starts.
	[Fact]
	public void NewPlayerIsCreatedAndAcceptsTheTerms()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.FirstBoot(host);
			TitleSteps.Start();
			Assert.True(host.RunUntil(() => GameObject.Find("e_AgreementWindow") != null));
			Assert.True(host.Server.State.Registered);
			Assert.Equal(TitleSteps.TutorialId("TUTORIAL_STATUS_CREATE_DUMMY_USER"), (long)host.Server.State.User["tutorial_status"]);
			// nationalities.csv: England, of the region of the country GB.
			Assert.Equal(2, SaveDataManager.Data.nationality_id);
			Assert.Equal(2, SaveDataManager.Data.region_id);

			TitleSteps.Send("e_AgreementWindow", "OnButtonClickAgree");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.OPENING_DEMO_00));
			Assert.Equal(TitleSteps.TutorialId("TUTORIAL_STATUS_SAVE_USE_AGREEMENT"), (long)host.Server.State.User["tutorial_status"]);
		}
	}

	// Declining the terms: nothing is saved on the server and the title waits again; its next start
	// logs the new user in and asks for the terms again, whose agreement is then saved.
	[Fact]
	public void DecliningTheTermsKeepsTheNewPlayerAtTheTitle()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.FirstBoot(host);
			TitleSteps.Start();
			Assert.True(host.RunUntil(() => GameObject.Find("e_AgreementWindow") != null));
			TitleSteps.Send("e_AgreementWindow", "OnButtonClickDisagree");
			int frames = 0;
			host.RunUntil(() => ++frames > 100);
			Assert.False(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.OPENING_DEMO_00));
			Assert.Equal(TitleSteps.TutorialId("TUTORIAL_STATUS_CREATE_DUMMY_USER"), (long)host.Server.State.User["tutorial_status"]);
			Assert.Equal(0L, host.Server.State["use_agreement"]);

			TitleSteps.Start();
			Assert.True(host.RunUntil(() => GameObject.Find("e_AgreementWindow") != null));
			TitleSteps.Send("e_AgreementWindow", "OnButtonClickAgree");
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.OPENING_DEMO_00));
			Assert.Equal(1L, host.Server.State["use_agreement"]);
		}
	}

	// Device transfer: the old device's id and password move the club here; its login reaches TOP.
	// The login's limit level is 0, none of the warning levels (1 to 3): no warning, straight on.
	[Fact]
	public void ExistingPlayerMovesToThisDeviceAndReachesTop()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State["limit_level"] = 0L;
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.Equal(NetworkManager.Instance.mOriginalDeviceID, host.Server.State["uuid"]);
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MenuCommon(Clone)/e_ClubNameText") == "Harbour United"), "no TOP after the login");
			Assert.True(SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TOP));
		}
	}

	// Device transfer with an id that names no player: the server answers OWNER_NOT_FOUND and the
	// window says the id or password is not right.
	[Fact]
	public void TransferWithAnUnknownIdIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.PlayerOnOldDevice(host.Server);
			TitleSteps.TransferTo(host, "999", TitleSteps.PASSWORD);
			Assert.Equal("The ID or the password is not right.", GameHost.DialogMessage());
			Assert.Null(host.Server.State["uuid"]);
		}
	}

	// Device transfer with the player's id and a wrong password: the server refuses it and the
	// window says so; the club stays on the old device.
	[Fact]
	public void TransferWithAWrongPasswordIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.PlayerOnOldDevice(host.Server);
			TitleSteps.TransferTo(host, host.Server.State.User["invitation_id"].ToString(), "Wrong1");
			Assert.Equal("The ID or the password is not right.", GameHost.DialogMessage());
			Assert.Null(host.Server.State["uuid"]);
		}
	}
}
