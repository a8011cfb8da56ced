// The match and its chance calculation: TheGame divides the chances of each half by possession and
// works out each chance through its finish pattern. The teams are the user's club (the team
// manager loads the deck of the login) and an opponent club that the career opponent request
// brings; the match object is made as MatchScene makes it. The cut scenes that show the chances
// are not played here: each half is computed as PlayTheGame computes it (chances set up, divided,
// then worked out one after the other), with the engine's seeded random.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LocalServer;
using Network;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests
{
	const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

	// Field abilities of the seeded footballers (finish, control, defence, … are all 50); the
	// keeper's saving is 70 and his reaction 65.
	const int SEED_ABILITY = 50;

	// The abilities that the possession and the pattern selections weigh (stamina and toughness,
	// which set how fast a player tires, stay as seeded).
	static readonly string[] FIELD_ABILITIES = { "ability_finish", "ability_control", "ability_assist", "ability_vision", "ability_deffense", "ability_tackle", "ability_kick_power", "ability_kick_accuracy", "ability_speed" };
	static readonly string[] KEEPER_ABILITIES = { "ability_saving", "ability_positioning", "ability_reaction" };

	/// <summary>
	/// Logs in (the club's field abilities as given) and lets the team manager load the user's
	/// deck, then makes the match object from the editor-wired placeholder, as MatchScene does
	/// before a friendly match.
	/// </summary>
	static TheGame UserClub(GameHost host, int field = SEED_ABILITY)
	{
		SetAbilities(host.Server.State, field, null);
		host.LogIn();
		TeamManager manager = TeamManager.GetInstance();
		Assert.True(host.RunUntil(() => manager.IsTeamManagerSettingFinish, 20));

		GameStateManager.mGameMode = GameStateManager.GameMode.FriendlyMatch;
		GameObject prefab = EngineHost.CreatePlaceholder("eTheGame", null);
		TheGame game = ((GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)).GetComponent<TheGame>();
		MatchScene.InitTheGame(game);
		return game;
	}

	/// <summary>
	/// The opponent club: the server's club with the given abilities, as the career opponent
	/// request answers it, loaded by the team manager as the opposing team of the match.
	/// </summary>
	static void Opponent(GameHost host, TheGame game, int field, int keeper)
	{
		LocalServer.PlayerState state = host.Server.State;
		SetAbilities(state, field, keeper);
		Dictionary<string, object> other = new Dictionary<string, object>();
		foreach (DictionaryEntry field_ in state.User) { other[(string)field_.Key] = field_.Value; }
		other["user_id"] = 2L;
		other["club_name"] = "Away FC";
		state["next_match_user"] = other;
		state["career_opponent_team"] = state.List("user_teams")[0];
		state["career_opponent_footballers"] = state.List("user_footballers");

		MessageGetCareerMatchOpponent reply = new MessageGetCareerMatchOpponent(null, 1);
		reply.Send();
		Assert.True(host.RunUntil(() => reply.IsFinished) && reply.IsSuccess);
		OpponentData opponent = new OpponentData(reply.mOtherUser.GetConvertUserData(), reply.mUserTeam, reply.mUserFootballers);

		TeamManager manager = TeamManager.mInstance;
		if (TeamManager.FindOpposingTeam != null)
		{
			manager.DestroyOpposingTeam();
		}
		TeamManager.InstantiateOpposingTeam(opponent, OpponentType.CUP_TEAM);
		manager.StartCoroutine(manager.InitOpposingTeam(game));
		Assert.True(host.RunUntil(() => TeamManager.FindOpposingTeam.mTeamSetUp, 20));
		game.playerTeam = TeamManager.FindPlayerTeam;
		game.opposingTeam = TeamManager.FindOpposingTeam;
	}

	// The friendly match (GAME › FRIENDLY_MATCH): the friend row's match button brings the friend's
	// club to the match screen; its kick-off builds the opposing team and opens the formation, whose
	// start button plays the match, a substitute brought on at half time, to the match screen's
	// result; its next button saves nothing more
	// and goes back to the friends. The server keeps the match's scores under the key its start gave.
	[Fact]
	public void AFriendlyMatchIsPlayedFromTheFriendRowToItsResult()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Enter(SceneChanger.SceneName.FRIENDLY_MATCH);
			FriendlyMatchScene friends = Object.FindObjectOfType<FriendlyMatchScene>();
			Assert.True(host.RunUntil(() => friends.e_CanvasFriend.e_Content.childCount == 1));
			friends.e_CanvasFriend.e_Content.GetChild(0).GetComponent<FriendList.FriendImageWindow>().OnClickYes();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()), "no match scene");
			Assert.Equal("Rival FC", MatchSceneData.GetInstance().m_FriendlyMatchOpponentData.user.club_name);
			KickOff(host);
			Assert.Equal("Rival FC", TeamManager.FindOpposingTeam.mTeamName);

			TheGame game = Object.FindObjectOfType<TheGame>();
			PlayTheMatch(host, "eFieldList/ePlayer[9] eBenchList/ePlayer[3]");
			Assert.Equal("Player Rocket", game.playerTeam.mFieldPlayers[9].name);
			IDictionary saved = (IDictionary)((IDictionary)host.Server.State["match_records"])[game.transaction_key];
			Assert.Equal(new long[] { MatchData.PlayerScore, MatchData.OpponentScore }, new long[] { (long)saved["goals"], (long)saved["conti"] });

			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.FRIENDLY_MATCH, 20), "not back at the friends");
			Assert.Null(Object.FindObjectOfType<TheGame>());
		}
	}

	// A league match whose start the server refuses (its match points spent meanwhile): the start
	// button offers the Match Drink, with no exception.
	[Fact]
	public void ARefusedMatchStartOffersTheDrinkWithNoException()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			MenuCommon.SetCareerDataFromApi(host.Send(callback => new MessageGetCareerStats(callback, null)));
			CareerDataManager.Instance.GotoCareerScene();
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_SITUATION), "no league");
			Assert.True(Program.Command("send LEAGUE_SITUATION OnButtonClickGetReady"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match screen");
			KickOff(host);
			TitleSteps.Frames(host, 30);
			host.Server.State.User["match_point"] = 0L;
			List<string> thrown = new List<string>();
			Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) { thrown.Add(text); } };
			Application.logMessageReceived += log;

			Assert.True(Program.Command("send eStartBtn OnClickGameStartBtn"));
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK1"), new object[] { "Match Drink" }));
			host.Frames(10);
			Application.logMessageReceived -= log;
			Assert.Empty(thrown);
		}
	}

	/// <summary>The match screen's kick-off, as the user taps it: the formation opens against the opponent's team.</summary>
	internal static void KickOff(GameHost host)
	{
		host.Settle();
		Assert.True(Program.Command("send MATCH GoToFormationScene"));
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging
			&& TeamManager.FindOpposingTeam != null && TeamManager.FindOpposingTeam.mTeamSetUp && !DialogManager.mInstance.IsNetworkAccess), "no formation");
	}

	/// <summary>
	/// A match from the formation's start button to the match screen's result, as the user plays it
	/// (README): the first half's chances, each cut scene gone on from once it plays (its clip's last
	/// event), the half-time formation (with the drag of a substitution, when one is given) and its start
	/// button, the second half skipped from its first chance (the skip button), then the result scene's
	/// event. Each pattern's scene plays as it comes (the random seed fixes which).
	/// </summary>
	internal static void PlayTheMatch(GameHost host, string substitution = null)
	{
		TheGame game = PlayTheFirstHalf(host);
		Assert.True(substitution == null || Program.Command("drag " + substitution));
		Assert.True(Program.Command("send eStartBtn OnClickGameStartBtn"));
		Assert.True(host.RunUntil(() => Plays(game, true, 0)), "the second half did not play");
		for (int chance = 1; substitution != null && chance < TheGame.ChanceTimes; chance++)
		{
			Assert.True(Program.Command("send CutScene GoToNextScene"));
			Assert.True(host.RunUntil(() => Plays(game, true, chance)), "the second half's chance " + chance + " did not play");
		}
		Assert.True(Program.Command(substitution == null ? "send CutScene SkipAllScenes" : "send CutScene GoToNextScene"));
		SceneChanger.SceneName result = MatchData.MatchResult == MatchData.ResultType.WIN ? SceneChanger.SceneName.RESULT_WIN
			: MatchData.MatchResult == MatchData.ResultType.LOSE ? SceneChanger.SceneName.RESULT_LOSE : SceneChanger.SceneName.RESULT_DRAW;
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == result && !SceneChanger.Instance.IsSceneChanging && GameObject.Find("CutScene") != null), "no result scene");
		Assert.True(Program.Command("send CutScene GoToNextScene"));
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match screen after the match");
		Assert.True(host.RunUntil(() => !Fader.Instance.IsFade() && Object.FindObjectOfType<ResultWindowManager>().gameObject.activeInHierarchy, 10), "no result window");
	}

	/// <summary>The formation's start button and the first half's chances, as PlayTheMatch plays them, to the half-time formation.</summary>
	internal static TheGame PlayTheFirstHalf(GameHost host)
	{
		TheGame game = Object.FindObjectOfType<TheGame>();
		UnityEngine.Random.InitState(7);
		TitleSteps.Frames(host, 30);
		Assert.True(Program.Command("send eStartBtn OnClickGameStartBtn"));
		for (int chance = 0; chance < TheGame.ChanceTimes; chance++)
		{
			Assert.True(host.RunUntil(() => Plays(game, false, chance)), "the first half's chance " + chance + " did not play");
			Assert.True(Program.Command("send CutScene GoToNextScene"));
		}
		FormationMenu.TacticalManager tactical = null;
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging
			&& (tactical = Object.FindObjectOfType<FormationMenu.TacticalManager>()) != null && tactical.m_game == game), "no half time");
		Assert.True(game.is2ndHalf);
		TitleSteps.Frames(host, 30);
		return game;
	}

	/// <summary>The half's chance plays: its cut scene is the scene shown, with its CutScene.</summary>
	static bool Plays(TheGame game, bool second, int chance)
	{
		return game.is2ndHalf == second && game.CutSceneIndex == chance && SceneChanger.Instance.GetNowScene() == CutScene.mScene
			&& !SceneChanger.Instance.IsSceneChanging && GameObject.Find("CutScene") != null;
	}

	/// <summary>The field (and keeper) abilities of every footballer of the server's club.</summary>
	static void SetAbilities(LocalServer.PlayerState state, int field, int? keeper)
	{
		foreach (object entry in state.List("user_footballers"))
		{
			IDictionary footballer = (IDictionary)entry;
			foreach (string ability in FIELD_ABILITIES) { footballer[ability] = (long)field; }
			if (keeper != null)
			{
				foreach (string ability in KEEPER_ABILITIES) { footballer[ability] = (long)keeper.Value; }
			}
		}
	}

	/// <summary>The chances of a half are made and divided between the teams (PlayTheGame's first steps).</summary>
	static void DivideHalf(TheGame game, bool second)
	{
		game.is2ndHalf = second;
		typeof(TheGame).GetField("inGame", PRIVATE).SetValue(game, false);
		typeof(TheGame).GetMethod("startingGameSetupChances", PRIVATE).Invoke(game, null);
		typeof(TheGame).GetMethod("DivideChances", PRIVATE).Invoke(game, new object[] { game.playerTeam, game.opposingTeam });
	}

	/// <summary>Each chance of the half is worked out in turn, as PlayTheGame waits for each.</summary>
	static void PlayHalf(GameHost host, TheGame game)
	{
		for (int i = 0; i < TheGame.ChanceTimes; i++)
		{
			PlayChance(host, game, i);
		}
	}

	static void PlayChance(GameHost host, TheGame game, int index)
	{
		bool done = false;
		IEnumerator chance = (IEnumerator)typeof(TheGame).GetMethod("CalculateTheResult", PRIVATE).Invoke(game, new object[] { index });
		game.StartCoroutine(Then(game, chance, () => done = true));
		Assert.True(host.RunUntil(() => done, 10));
	}

	static IEnumerator Then(TheGame game, IEnumerator routine, System.Action done)
	{
		yield return game.StartCoroutine(routine);
		done();
	}

	static int Count(TheGame game, Team team)
	{
		int count = 0;
		foreach (FinishPattern chance in game.Chances)
		{
			if (chance.team == team) { count++; }
		}
		return count;
	}

	// The match: both halves of a match between equal clubs, with a seeded random, run every
	// chance to a result in its own minutes, and the score is the goals of those chances.
	[Fact]
	public void AMatchRunsEveryChanceOfBothHalvesToAScore()
	{
		using (GameHost host = new GameHost())
		{
			TheGame game = UserClub(host);
			Opponent(host, game, SEED_ABILITY, SEED_ABILITY);
			UnityEngine.Random.InitState(11);
			MatchData.ResetScore();
			MatchData.ResetStats();

			int player = 0, opponent = 0;
			for (int half = 0; half < 2; half++)
			{
				DivideHalf(game, half == 1);
				PlayHalf(host, game);
				foreach (FinishPattern chance in game.Chances)
				{
					Assert.Contains(chance.LevelOfSuccess, new[] { FinishPattern.Result.ShotFailed, FinishPattern.Result.ShotSaved, FinishPattern.Result.Goaled });
					Assert.InRange(chance.whenItHappend, half == 0 ? 1 : 45, half == 0 ? 44 : 89);
					if (chance.LevelOfSuccess == FinishPattern.Result.Goaled)
					{
						if (chance.team == game.playerTeam) { player++; } else { opponent++; }
					}
				}
			}

			Assert.Equal(player, MatchData.PlayerScore);
			Assert.Equal(opponent, MatchData.OpponentScore);
			Assert.Equal(player > opponent ? MatchData.ResultType.WIN : player < opponent ? MatchData.ResultType.LOSE : MatchData.ResultType.DRAW, MatchData.JudgeResult());
		}
	}

	// A match is not started while the opponent's team is missing: StartingGame returns at once,
	// before any chance is made.
	[Fact]
	public void AMatchWithoutAnOpposingTeamDoesNotStart()
	{
		using (GameHost host = new GameHost())
		{
			TheGame game = UserClub(host);
			FinishPattern[] before = (FinishPattern[])game.Chances.Clone();
			bool called = false;
			game.StartingGame((result, message) => called = true);
			host.RunUntil(() => called, 1);

			Assert.False(game.isStarting);
			Assert.False(called);
			Assert.Equal(before, game.Chances);
		}
	}

	// The division of a half's five chances: the user's share is the MAX_CHANCES_HALF of the
	// possession level that his club's power (control and defence of the field players with their
	// bonuses, the keeper's coaching) reaches against the opponent's; the rest go to the opponent,
	// and each chance's keeper is the other side's.
	[Fact]
	public void TheChancesOfAHalfAreDividedByThePossessionLevel()
	{
		using (GameHost host = new GameHost())
		{
			TheGame game = UserClub(host, 300);
			UnityEngine.Random.InitState(3);
			// the opponent's field abilities → the user's chances (the user's possession, its level)
			int[][] cases = {
				new[] { 1000, 1 },	// 0.25: level 1
				new[] { 350, 2 },	// 0.47: level 3
				new[] { 150, 3 },	// 0.63: level 5
				new[] { 80, 4 },	// 0.72: level 6
				new[] { 5, 5 },		// 0.85: level 7
			};
			foreach (int[] c in cases)
			{
				Opponent(host, game, c[0], SEED_ABILITY);
				DivideHalf(game, false);
				Assert.Equal(c[1], Count(game, game.playerTeam));
				Assert.Equal(TheGame.ChanceTimes - c[1], Count(game, game.opposingTeam));
				foreach (FinishPattern chance in game.Chances)
				{
					Team other = chance.team == game.playerTeam ? game.opposingTeam : game.playerTeam;
					Assert.Same(other.mGoalKeeper, chance.TheGoalKeeper);
				}
			}
		}
	}

	// The coach's grading at the match's end: with the user one goal up, his keeper's save of the
	// opponent's last shot earns the last-save points (RESULT_LASTSAVE_POINT_COACH) on top of the
	// one-goal win's grade.
	[Fact]
	public void TheCoachEarnsTheLastSaveWhenHisKeeperStopsTheOpponentsLastShot()
	{
		using (GameHost host = new GameHost())
		{
			SetAbilities(host.Server.State, SEED_ABILITY, 30000);
			TheGame game = UserClub(host, 300);
			UnityEngine.Random.InitState(5);
			MatchData.ResetScore();
			MatchData.ResetStats();
			// the first half: a goal of the user's against a weak club
			Opponent(host, game, 10, 10);
			DivideHalf(game, false);
			PlayChance(host, game, System.Array.FindIndex(game.Chances, chance => chance.team == game.playerTeam));
			Assert.Equal(1, MatchData.PlayerScore);

			// the second half's last chance: a strong club's shot, at the user's keeper
			Opponent(host, game, 3000, 10);
			DivideHalf(game, true);
			FinishPattern last = game.Chances[TheGame.ChanceTimes - 1];
			Assert.Same(game.opposingTeam, last.team);
			PlayChance(host, game, TheGame.ChanceTimes - 1);
			Assert.Equal(FinishPattern.Result.ShotSaved, last.LevelOfSuccess);
			Assert.Equal(0, MatchData.OpponentScore);

			game.Chances.CopyTo(MatchData.SecondHalfChances, 0);
			new CoachEvaluationGrading(0).Grading(game.playerTeam);
			Assert.Equal(MatchConstantDataManager.GetFloatValue("RESULT_LASTSAVE_POINT_COACH") + MatchStatsCoachResultDataManager.GetGradeFromResult(1).add_value, MatchData.SummaryRate);
		}
	}

	// A chance's steps are duels of the selected players' weighted abilities: the attacker who is
	// beaten at the shot duel fails to shoot, the shot that the keeper outweighs is saved, and a
	// shot that beats the duel and the keeper is a goal of the shooter.
	[Fact]
	public void AChanceIsAGoalOnlyWhenTheShotBeatsTheDefenderAndTheKeeper()
	{
		using (GameHost host = new GameHost())
		{
			TheGame game = UserClub(host, 300);
			UnityEngine.Random.InitState(5);
			// the opponent's field and keeper abilities, whose chance → its result
			object[][] cases = {
				new object[] { 10, 10, true, FinishPattern.Result.Goaled },
				new object[] { 10, 3000, true, FinishPattern.Result.ShotSaved },
				new object[] { 3000, 10, true, FinishPattern.Result.ShotFailed },
				new object[] { 3000, 10, false, FinishPattern.Result.Goaled },
			};
			foreach (object[] c in cases)
			{
				Opponent(host, game, (int)c[0], (int)c[1]);
				MatchData.ResetScore();
				DivideHalf(game, false);
				Team attacking = (bool)c[2] ? game.playerTeam : game.opposingTeam;
				int index = System.Array.FindIndex(game.Chances, chance => chance.team == attacking);
				PlayChance(host, game, index);

				FinishPattern played = game.Chances[index];
				Assert.Equal(c[3], played.LevelOfSuccess);
				bool goal = played.LevelOfSuccess == FinishPattern.Result.Goaled;
				Assert.Equal(goal ? 1 : 0, (bool)c[2] ? MatchData.PlayerScore : MatchData.OpponentScore);
				if (goal)
				{
					Assert.Same(played.shooter, ((bool)c[2] ? MatchData.PlayerGoals : MatchData.OpponentGoals)[0]);
				}
			}
		}
	}
}
