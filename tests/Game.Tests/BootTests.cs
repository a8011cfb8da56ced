using UnityEngine;
using Xunit;

public class BootTests
{
	// Boot and title: AppRoot loads the title scene, which sets up the shipped tables and waits at the
	// language choice of a first boot.
	[Fact]
	public void FirstBootReachesTheTitleSceneWithItsTablesSetUp()
	{
		using (GameHost host = new GameHost())
		{
			host.Boot();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.IsLoaded(SceneChanger.SceneName.TITLE)
				&& TextDataManager.IsSetup() && GameObject.Find("e_Language") != null));
			Assert.Null(GameObject.Find("AppRoot"));
		}
	}

	// News on the title: the news button asks for the master versions and opens the news page from
	// the web view addresses they bring; closed, the title goes on to its start button.
	[Fact]
	public void TheTitlesNewsOpensThePageAndTheTitleGoesOn()
	{
		using (GameHost host = new GameHost())
		{
			TitleSteps.FirstBoot(host);
			TitleSteps.Send("TITLE", "OnButtonClickNews");
			WebViewDialog news = host.Dialog<WebViewDialog>();
			Assert.Equal("News", news.e_TitleText.text);
			TitleSteps.Send("DialogWebWindow(Clone)", "OnButtonClickClose");
			Assert.True(host.RunUntil(() => news == null));

			TitleSteps.Start();
			Assert.True(host.RunUntil(() => GameObject.Find("e_AgreementWindow") != null));
		}
	}

	// A request whose path the server does not know: the server answers that it has no such page,
	// and the client takes the request as failed (a network error).
	[Fact]
	public void ARequestTheServerDoesNotKnowFails()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Network.MessageSetDispSocialFriends sent = host.Send(callback => new Network.MessageSetDispSocialFriends(callback, 1, "", 1, "", 0));
			Assert.False(sent.IsSuccess);
			Assert.Equal(Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_WE, sent.Status);
		}
	}

	// The division chosen on the title is the club's: the dialog's OK tells the server, so the next
	// login brings it back (the club was in division 2; the shipped table's Division 1 is chosen).
	[Fact]
	public void TheDivisionChosenOnTheTitleIsTheClubsAfterTheNextLogin()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["division_id"] = 2L;
			TitleSteps.ExistingPlayerLogsIn(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Program.Restart(host.Server);
			TitleSteps.WaitForTitle(host);
			TitleSteps.Send("TITLE", "OnButtonClickDivisionChange");
			host.Dialog<DivisionSelectDialog>();
			TitleSteps.Click("e_TogglePrefab(Clone)");
			TitleSteps.Send("DialogDivision(Clone)", "OnButtonClickOk");
			Assert.True(host.RunUntil(() => GameObject.Find("DialogDivision(Clone)") == null));

			TitleSteps.Start(false);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.TOP));
			Assert.Equal(1, GameStateManager.mUserData.mValue.division_id);
			Assert.Equal(1, SaveDataManager.Data.division_id);
		}
	}
}
