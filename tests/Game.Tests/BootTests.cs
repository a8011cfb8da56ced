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
}
