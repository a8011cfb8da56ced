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
			Network.MessageSaveUserActiveDivision sent = host.Send(callback => new Network.MessageSaveUserActiveDivision(callback, NetworkManager.Instance.mOriginalDeviceID, 1));
			Assert.False(sent.IsSuccess);
			Assert.Equal(Network.StatusCode.CLIENT_NETWORK_ERROR_RECEIVE_END_WE, sent.Status);
		}
	}
}
