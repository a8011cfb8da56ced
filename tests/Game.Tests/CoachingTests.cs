using System.Collections;
using System.Linq;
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

	// The coaching scene, entered as its menu enters it, at its player screen.
	static CoachingScene OpenCoaching(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.COACHING);
		return SceneChanger.Instance.GetScene(SceneChanger.SceneName.COACHING).GetComponent<CoachingScene>();
	}

	// The active panels of a list on the screen.
	static T[] Panels<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(panel => panel.gameObject.activeInHierarchy).ToArray();
	}

	// As the user picks them: the select button opens the player list, where the footballer's panel
	// (his name on it) is tapped; the coach button opens the coach list, where a coach's panels are
	// tapped one by one (each coach named takes the next of his panels), and its OK takes them back
	// to the player screen (or answers with a dialog).
	static void Choose(GameHost host, CoachingScene coaching, long footballerId, params int[] coaches)
	{
		coaching.e_DataScript.ClickSelectButton();
		string name = GameStateManager.mOwnedFootballerData.mValue[footballerId].commonData.name;
		TrainingPlayerPanelInfo player = null;
		Assert.True(host.RunUntil(() => (player = Panels<TrainingPlayerPanelInfo>().FirstOrDefault(panel => panel.eNameText.text.Contains(name))) != null, 20), "no panel of " + name);
		player.OnClickButton();
		Assert.True(host.RunUntil(() => coaching.e_DataScript.e_PlayerNameText.text == name, 10));

		coaching.ClickCoachSettingButton();
		Assert.True(host.RunUntil(() => Panels<CoachingItemPanelInfo>().Length > 0, 20), "no coach listed");
		foreach (int item in coaches)
		{
			Panels<CoachingItemPanelInfo>().First(panel => panel.eItemId == item && panel.eSelectedNum == 0).OnClickButton();
			host.Frames(1);
		}
		coaching.e_CoachList.ClickOKButton();
		Assert.True(host.RunUntil(() => Panels<CoachingItemPanelInfo>().Length == 0 || GameHost.DialogMessage() != null, 10));
		host.Frames(2);
	}

	// Coaching: two coaches picked on the coaching screen for a footballer picked on its list; the
	// screen shows the exp they give (each 100, one and a half times as he matches) and their cost.
	// Started (MessageUseCoach), they take him to level 3: the report of his level-up is shown, and
	// once it is closed the client holds the coached footballer. The coaches and their cost are spent
	// on the server.
	[Fact]
	public void CoachingAFootballerGivesHimTheCoachesExp()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			CoachingScene coaching = OpenCoaching(host);
			long points = Served.Long(host.Server.State.User, "game_point");
			// Footballer 8: a rarity 3 defender at level 1 (level 3 needs 200 exp).
			Choose(host, coaching, 8, COACH, COACH);

			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), 300), coaching.e_ExpWindow.e_ExpText.text);
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_COACHING_T_USECLUBMONEY"), 200), coaching.e_ExpWindow.e_ClubMoneyText.text);
			Assert.False(coaching.e_LockStartButton.mLocked);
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

	// Coaches the club cannot pay for: the coach list's OK answers with the shortage dialog and keeps
	// the list open; nothing is sent, the coaches and game points stay on the server.
	[Fact]
	public void CoachesTheClubCannotPayForAreRefused()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["game_point"] = 50L; });
			CoachingScene coaching = OpenCoaching(host);
			Choose(host, coaching, 8, COACH);

			host.Press(host.WaitDialog(TextDataManager.Change("MSG_COMMON_D_SHORTAGE_MONEY")), BaseDialog.Result.Ok);
			Assert.NotEmpty(Panels<CoachingItemPanelInfo>());
			Assert.Equal(0, GameStateManager.mOwnedFootballerData.mValue[8].experience);
			Assert.Equal(50, Served.Long(host.Server.State.User, "game_point"));
			Assert.Equal(3, Served.Long(Served.Find(host.Server.State.List("user_item_stacks"), "item_id", COACH), "cnt"));
		}
	}

	// The exp the coaching screen shows for the coaches picked: with the position bonus when a coach
	// coaches every position or the footballer's (footballer 8 a defender, 17 a forward; the club
	// holds two forward coaches here).
	[Theory]
	[InlineData(8, new[] { FORWARD_COACH }, 200)]
	[InlineData(17, new[] { FORWARD_COACH }, 300)]
	[InlineData(17, new[] { COACH, FORWARD_COACH }, 450)]
	public void TheCoachingExpHasThePositionBonus(long footballerId, int[] coaches, int exp)
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.AddItem(FORWARD_COACH, 2, 4); });
			CoachingScene coaching = OpenCoaching(host);
			Choose(host, coaching, footballerId, coaches);

			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), exp), coaching.e_ExpWindow.e_ExpText.text);
		}
	}
}
