// The ceremony of a cup or league won: its controller scene (92) loads as the cup's result loads it,
// and loads the ceremony scene (93) for the place.
using UnityEngine;
using Xunit;

public class ChampionshipTests
{
	// The cup's ceremony: scene 92 loads with its root, the controller; started for first place, it
	// loads the ceremony scene.
	[Fact]
	public void TheCeremonyControllerLoadsAndStartsTheCeremony()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Enter(SceneChanger.SceneName.CUP);
			SceneChanger scenes = SceneChanger.Instance;
			scenes.SceneLoad(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER);
			Assert.True(host.RunUntil(() => scenes.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER)));
			ChampionshipController controller = scenes.GetScene(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER).GetComponent<ChampionshipController>();

			controller.Init(null, 1, ChampionshipController.PART.A, StadiumManager.GetRandomStadiumId(true), "", null, null);

			Assert.True(host.RunUntil(() => scenes.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_00)));
		}
	}
}
