using System.Collections;
using System.Collections.Generic;
using Network;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class CoachingTests
{
	// Coaches (coaches.csv): item 301 coaches every position (100 exp, 100 game points), item 302
	// forwards (200 exp, 200 game points); a matching coach gives COACH_POSITIONMATCH_POINT_RATIO
	// tenths (15: one and a half times) of his exp. The club holds three of item 301.
	const int COACH = 301;
	const int FORWARD_COACH = 302;

	// The coaching scene, loaded by the scene changer, at its player screen.
	static CoachingScene OpenCoaching(GameHost host)
	{
		Assert.True(SceneChanger.Instance.SceneChange(SceneChanger.SceneName.COACHING, true));
		Assert.True(host.RunUntil(() => SceneChanger.Instance.IsActive(SceneChanger.SceneName.COACHING) && !SceneChanger.Instance.IsSceneChanging));
		return SceneChanger.Instance.GetScene(SceneChanger.SceneName.COACHING).GetComponent<CoachingScene>();
	}

	// The footballer picked on the player list and the coaches picked on the coach list.
	static Player Choose(CoachingScene coaching, long footballerId, params int[] coaches)
	{
		Player player = new GameObject("Player").AddComponent<FieldPlayer>();
		player.SetParameter(GameStateManager.mOwnedFootballerData.mValue[footballerId]);
		coaching.clickButtonEvent(player);
		coaching.SetSelectedCoach(new List<int>(coaches));
		return player;
	}

	// Coaching: two coaches used on a footballer on the coaching screen (MessageUseCoach) give him
	// their exp, which takes him to level 3; the report of his level-up is shown, and once it is
	// closed the client holds the coached footballer. The coaches and their cost are spent on the
	// server.
	[Fact]
	public void CoachingAFootballerGivesHimTheCoachesExp()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			CoachingScene coaching = OpenCoaching(host);
			long points = Served.Long(host.Server.State.User, "game_point");
			// Footballer 8: a rarity 3 defender at level 1 (level 3 needs 200 exp).
			Choose(coaching, 8, COACH, COACH);

			coaching.ClickStartButton();
			Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectOfType<LevelUpDialog>() != null));
			Assert.Equal(1, GameStateManager.mOwnedFootballerData.mValue[8].level);
			Assert.True(host.RunUntil(() =>
			{
				LevelUpDialog report = UnityEngine.Object.FindObjectOfType<LevelUpDialog>();
				if (report != null)
				{
					report.OnButtonClickOk();
				}
				return GameStateManager.mOwnedFootballerData.mValue[8].level == 3;
			}, 10));

			Assert.Equal(300, GameStateManager.mOwnedFootballerData.mValue[8].experience);
			IDictionary served = Served.Find(host.Server.State.List("user_footballers"), "id", 8);
			Assert.Equal(3, Served.Long(served, "level"));
			Assert.Equal(1, Served.Long(Served.Find(host.Server.State.List("user_item_stacks"), "item_id", COACH), "cnt"));
			Assert.Equal(points - 200, Served.Long(host.Server.State.User, "game_point"));
		}
	}

	// A coach the club does not hold: the server refuses the coaching, the scene leaves the refusal
	// to the network's error dialog and goes back to its player screen with the footballer as he
	// was.
	[Fact]
	public void ACoachTheClubDoesNotHoldIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			CoachingScene coaching = OpenCoaching(host);
			Choose(coaching, 8, FORWARD_COACH);

			coaching.ClickStartButton();
			host.Settle();

			string error = StringUtility.Format(TextDataManager.Change(A.c.aaq(2019)), new object[] { 1 });
			Assert.NotNull(GameHost.FindDialog(TextDataManager.Change(error)));
			Assert.Equal(0, GameStateManager.mOwnedFootballerData.mValue[8].experience);
			Assert.Equal(0, Served.Long(Served.Find(host.Server.State.List("user_footballers"), "id", 8), "experience"));
		}
	}

	// The cost and exp the coaching screen shows: each coach's cost, and his exp with the position
	// bonus when he coaches every position or the footballer's (footballer 8 a defender, 15 a
	// forward).
	[Theory]
	[InlineData(8, new[] { COACH }, 100, 150)]
	[InlineData(8, new[] { FORWARD_COACH }, 200, 200)]
	[InlineData(15, new[] { FORWARD_COACH }, 200, 300)]
	[InlineData(15, new[] { COACH, FORWARD_COACH, COACH }, 400, 600)]
	public void TheCoachingExpHasThePositionBonus(long footballerId, int[] coaches, int money, int exp)
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			CoachingScene coaching = OpenCoaching(host);
			Choose(coaching, footballerId, coaches);

			long playerId = 0;
			int shownMoney = 0, shownExp = 0;
			coaching.GetCoachExpParam(ref playerId, ref shownMoney, ref shownExp);

			Assert.Equal(footballerId, playerId);
			Assert.Equal(money, shownMoney);
			Assert.Equal(exp, shownExp);
		}
	}
}
