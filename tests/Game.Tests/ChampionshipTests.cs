// The ceremony of a cup or league won: its controller scene (92) loads as the cup's result loads it,
// and loads the ceremony scene (93), which plays for the place.
using System.Collections.Generic;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChampionshipTests
{
	// The cup's ceremony at its end: GAME › CUP with the Spring Cup finished in first place (the
	// server's finished cup results) plays the ceremony (its controller and the ceremony scene, the
	// players and the trophy of first place) for its time, then shows the cup's last rank (the
	// trophy and the rank of first place), which slides in (its clip's last event). The cup's awards
	// (a Coach, five medals) are the club's.
	[Fact]
	public void AWonCupsCeremonyPlaysThenItsLastRankShows()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				state["finished_cup_results"] = new List<object> { new Dictionary<string, object> {
					{ "cup_type", 1L }, { "target_schedule_value", 1L }, { "target_phase_id", 4L }, { "phase_ranking", 1L }, { "rank_group", 1L },
					{ "cup_award_items", new List<object> { new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 301L }, { "cnt", 1L } } } },
					{ "cup_phase_award_items", new List<object> { new Dictionary<string, object> { { "target_type", 2L }, { "target_value", 9004L }, { "cnt", 5L } } } } } };
			});
			MenuCommon.SetCupDataFromApi(host.Send(callback => new MessageGetPossibilityCup(callback, null)));
			host.Enter(SceneChanger.SceneName.CUP);
			SceneChanger scenes = SceneChanger.Instance;
			Championship_00_Scene ceremony = null;
			Assert.True(host.RunUntil(() => scenes.IsActive(SceneChanger.SceneName.CHAMPIONSHIP_00)
				&& (ceremony = scenes.GetScene(SceneChanger.SceneName.CHAMPIONSHIP_00).GetComponent<Championship_00_Scene>()) != null, 10), "no ceremony");
			Assert.True(ceremony.eTrophy.activeSelf);
			Assert.True(ceremony.ePlayers[0].m_Player != null);

			CupScene cup = UnityEngine.Object.FindObjectOfType<CupScene>();
			Assert.True(host.RunUntil(() => !scenes.IsLoaded(SceneChanger.SceneName.CHAMPIONSHIP_CONTROLLER) && Fader.Instance.IsFade(), 30), "the ceremony did not end");
			Assert.True(host.RunUntil(() => !Fader.Instance.IsFade(), 10));
			host.Frames(2);
			Assert.Equal(SceneChanger.SceneName.CUP, scenes.GetNowScene());
			Assert.True(Program.Command("send CUP/e_lastResultAnimObj/animCtrl OnAnimationFinish"));
			Assert.True(host.RunUntil(() => !cup.transform.Find("WhiteFlash").gameObject.activeSelf, 10), "the last rank did not slide in");
			// First place: the cup's trophy and the rank's image.
			Transform rank = cup.e_lastResultAnimObj.obj.transform;
			Assert.True(rank.Find("trophy").gameObject.activeSelf && rank.Find("Rank/ImageRank").gameObject.activeSelf);
			Assert.Equal(4L, LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", 301), "cnt"));
			Assert.Equal(15L, host.Server.State.User["medal"]);
		}
	}
}
