// The mini games: the individual training (lifting) played in its scene, the daily training's
// game flow in the shared mini-game manager, and the points their taps and shots earn.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiniGame;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MiniGameTests
{
	const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;
	const string MINIGAME_MANAGER_PREFAB = "Scene/Minigame/MiniGameManager";

	/// <summary>
	/// The individual training's screen, opened from the training menu, with its list of the
	/// footballers who can train.
	/// </summary>
	static IndividualTrainingScene IndividualTraining(GameHost host)
	{
		host.LogIn();
		MenuCommon.Instance.OnButtonClickTraining((int)MenuCommon.SUBMENU_TRAINING_PANELS.INDIVIDUAL_TRAINING);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.INDIVIDUAL_TRAINING && !Fader.Instance.IsFade()));
		IndividualTrainingScene scene = Object.FindObjectOfType<IndividualTrainingScene>();
		Assert.True(host.RunUntil(() => scene.e_PlayerList.eScrollView.transform.childCount > 0));
		return scene;
	}

	/// <summary>
	/// The first footballer of the list is tapped (the experience window shows the training's cost)
	/// and the start pressed.
	/// </summary>
	static void ChooseAndStart(IndividualTrainingScene scene)
	{
		TitleSteps.Click("ePlayerObjectPrefab(Clone)");
		Assert.Equal(scene.e_PlayerList.GetPlayerData().mNumberInTheClub, GameStateManager.mIndividualTrainingPlayerId);
		Assert.Equal(string.Format(TextDataManager.Change("MSG_PERSONALTRAINING_T_COSTNUMBER"), 1), scene.eExpWindow.e_CostTextNormal.text);
		scene.OnButtonClickStart();
	}

	/// <summary>The lifting scene for the footballer chosen on the individual training's screen.</summary>
	static LiftingScene EnterLifting(GameHost host)
	{
		ChooseAndStart(IndividualTraining(host));
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LIFTING && !Fader.Instance.IsFade()));
		return Object.FindObjectOfType<LiftingScene>();
	}

	/// <summary>
	/// A run of the lifting: the start cut-in ends (its animation's event), the player taps the
	/// lift button at the best moment of each motion until the time is up, the finish cut-in ends,
	/// and the result is saved.
	/// </summary>
	static MiniGameManager PlayLifting(GameHost host, LiftingScene scene)
	{
		MiniGameManager manager = LiftingScene.GetMinigameManager();
		LiftingMotionManager motion = (LiftingMotionManager)typeof(LiftingScene).GetField("m_motionManager", PRIVATE).GetValue(scene);
		Button lift = manager.eButton.eButtons[(int)ButtonManager.Type.LIFT];
		IndividualResult.ResultParam before = manager.eIndividualResult.mParam;
		manager.eStart.SendMessage("OnAnimationFinish");
		Assert.True(host.RunUntil(() =>
		{
			if (motion.IsMoverousTiming())
			{
				lift.onClick.Invoke();
			}
			return manager.IsCommonFinish();
		}));
		manager.eFinish.SendMessage("OnAnimationFinish");
		Assert.True(host.RunUntil(() => manager.eIndividualResult.mParam != before));
		return manager;
	}

	// Individual training: the footballer chosen on the screen trains for one training point. Every
	// tap at the best moment scores GREAT and keeps the combo; the points of all taps are the run's
	// score, which the save sends, and the footballer gains them as experience, as the result shows.
	// Training again from the result starts the next run (MessageStartIndividualTraining) with a
	// fresh score, against the master hash and the transaction key of the reply: that run is saved
	// too.
	[Fact]
	public void ALiftingRunScoresEachTapAndSavesTheTraining()
	{
		using (GameHost host = new GameHost())
		{
			LiftingScene scene = EnterLifting(host);
			long footballer = GameStateManager.mIndividualTrainingPlayerId;
			long experience = GameStateManager.mOwnedFootballerData.mValue[footballer].experience;
			Assert.Equal(9L, host.Server.State.User["training_point"]);
			MiniGameManager manager = PlayLifting(host, scene);

			List<IndividualTrainingResult> taps = GameManager.Instance().GetIndividualTrainingResultList();
			Assert.True(taps.Count > 20);
			Assert.All(taps, tap => Assert.Equal(4, tap.evaluation));
			Assert.Equal(taps.Count, manager.GetComboCount());
			Assert.Equal(taps.Sum(tap => tap.earn_point), manager.eHeader.Score);

			IndividualResult.ResultParam result = manager.eIndividualResult.mParam;
			Assert.Equal(manager.eHeader.Score, result.m_Score);
			Assert.Equal(manager.eHeader.Score, result.m_FootballerExp);
			Assert.Equal(footballer, result.m_UserFootballer.id);
			Assert.Equal(experience + manager.eHeader.Score, result.m_UserFootballer.experience);
			Assert.Same(result.m_UserFootballer, GameStateManager.mOwnedFootballerData.mValue[footballer]);

			manager.eIndividualResult.OnClickContinue();
			Assert.True(host.RunUntil(() => manager.IsCommonStart()));
			Assert.Equal(0, manager.eHeader.Score);
			Assert.Equal(string.Concat(SceneDefine.GetMessageStartIndividualTrainingMasterVersions().Select(v => v.data_name + ":" + v.version + ";")), GameManager.Instance().GetDailyTrainingMasterVersionString());

			int first = result.m_Score;
			PlayLifting(host, scene);
			Assert.Equal(experience + first + manager.eHeader.Score, manager.eIndividualResult.mParam.m_UserFootballer.experience);
		}
	}

	// An Exp Ticket running (the user's footballer boost, as TEAM › Items leaves it, until an hour from
	// now): the start names the ticket, and the run's footballer experience is its score times the
	// ticket's rate.
	[Fact]
	public void ALiftingRunWithAnExpTicketRunningGainsTheBoostedExperience()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["footballer_exp_item_id"] = (long)EXP_TICKET;
			host.Server.State.User["footballer_exp_up_time"] = System.DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			MiniGameManager manager = PlayLifting(host, EnterLifting(host));
			double rate = ExperienceTicketsDataManager.GetItemId(EXP_TICKET).experience_value;
			Assert.True(rate > 1);
			Assert.Equal((int)(manager.eHeader.Score * rate), manager.eIndividualResult.mParam.m_FootballerExp);
		}
	}

	// The seed's Exp Ticket (an experience_tickets row).
	const int EXP_TICKET = 401;

	// The start of an individual training with no training points left: the server refuses, the
	// shortage dialog is shown and the screen stays.
	[Fact]
	public void AnIndividualTrainingWithoutTrainingPointsIsNotStarted()
	{
		using (GameHost host = new GameHost())
		{
			IndividualTrainingScene scene = IndividualTraining(host);
			host.Server.State.User["training_point"] = 0L;

			ChooseAndStart(scene);
			host.WaitDialog(TextDataManager.Change("MSG_COMMON_D_SHORTAGE02"));
			Assert.Equal(SceneChanger.SceneName.INDIVIDUAL_TRAINING, SceneChanger.Instance.GetNowScene());
		}
	}

	// Training again from the result with no training points left: the start is refused and the
	// shortage dialog is shown.
	[Fact]
	public void AnotherLiftingRunWithoutTrainingPointsIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			MiniGameManager manager = PlayLifting(host, EnterLifting(host));
			host.Server.State.User["training_point"] = 0L;

			manager.eIndividualResult.OnClickContinue();
			Assert.True(host.RunUntil(() => Object.FindObjectOfType<BaseDialog>() != null));
			Assert.Equal(TextDataManager.Change("MSG_COMMON_D_SHORTAGE02"), Object.FindObjectOfType<BaseDialog>().GetMessage());
			Assert.False(manager.IsCommonStart());
		}
	}

	/// <summary>The shared manager of the mini games, made from its prefab as their scenes make it.</summary>
	static MiniGameManager NewManager()
	{
		GameObject prefab = (GameObject)Resources.Load(MINIGAME_MANAGER_PREFAB);
		return ((GameObject)Object.Instantiate(prefab)).GetComponent<MiniGameManager>();
	}

	// The point of a lifting tap (LiftingScene.addScore): the grade's score, plus the bonus of
	// each tenth combo, doubled by a chance ball and multiplied by the trick campaign's rate; the
	// tap's result keeps its evaluation and flags.
	[Fact]
	public void ALiftingTapEarnsItsGradesPoints()
	{
		// grade, trick, combo, chance ball, trick rate → points, evaluation
		object[][] taps = {
			new object[] { A.ca.ce.GOOD, false, 0, false, 1, 10, 3 },
			new object[] { A.ca.ce.GREAT, false, 1, false, 1, 30, 4 },
			new object[] { A.ca.ce.GREAT, false, 10, false, 1, 40, 4 },
			new object[] { A.ca.ce.GREAT, true, 20, false, 1, 80, 4 },
			new object[] { A.ca.ce.GREAT, false, 1, true, 1, 60, 4 },
			new object[] { A.ca.ce.GREAT, true, 1, false, 3, 180, 4 },
			new object[] { A.ca.ce.MISS, false, 0, false, 1, 0, 1 },
		};
		using (GameHost host = new GameHost())
		{
			host.Connect();
			MiniGameManager manager = NewManager();
			LiftingDefineManager lifting = LiftingDefineManager.mInstance;
			foreach (object[] c in taps)
			{
				A.ca.ce grade = (A.ca.ce)c[0];
				bool trick = (bool)c[1], chanceBall = (bool)c[3];
				int combo = (int)c[2];
				manager.SetMenuType(MenuType.INDIVIDUAL_TRAINING);

				int earned = manager.CalcIndividualTrainingScore(lifting.GetScore(grade, trick), lifting.GetComboScore(combo, trick), combo, grade, chanceBall, trick, 0, (int)lifting.mChanceBallRate[chanceBall ? 1 : 0], trick ? (int)c[4] : 1);

				Assert.Equal((int)c[5], earned);
				IndividualTrainingResult tap = GameManager.Instance().GetIndividualTrainingResultList().Single();
				Assert.Equal(earned, tap.earn_point);
				Assert.Equal((int)c[6], tap.evaluation);
				Assert.Equal(chanceBall ? 1 : 0, tap.chance_ball);
				Assert.Equal(trick ? 1 : 0, tap.trick_mode);
			}
		}
	}

	/// <summary>
	/// The day's game (the seed's: the free kick), started from the daily training's screen as the
	/// training menu opens it: its scene's shared manager, once its start cut-in has ended.
	/// </summary>
	static MiniGameManager StartDailyGame(GameHost host)
	{
		host.LogIn();
		MenuCommon.Instance.OnButtonClickTraining((int)MenuCommon.SUBMENU_TRAINING_PANELS.DAILY);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.DAILY_TRAINING && !Fader.Instance.IsFade()));
		return StartTheDaysGame(host);
	}

	/// <summary>The daily training's start pressed on its screen: the day's game (the free kick) begins.</summary>
	static MiniGameManager StartTheDaysGame(GameHost host)
	{
		Object.FindObjectOfType<DailyTrainingScene>().OnButtonClickStart();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FREE_KICK && !Fader.Instance.IsFade()));

		MiniGameManager manager = Object.FindObjectOfType<FreeKickScene>().GetComponentInChildren<MiniGameManager>();
		manager.eStart.SendMessage("OnAnimationFinish");
		Assert.True(host.RunUntil(() => !manager.IsCommonStart()));
		return manager;
	}

	// A flick up the screen, from the ball.
	static readonly Vector2 FLICK = new Vector2(0f, 300f);

	/// <summary>
	/// The game played by the player's flicks from the ball, each once the touch ring asks for one:
	/// a shot is kicked each time, and missed (no ball flight here reaches the goal), which takes a
	/// life; with the last life the game is over, its finish cut-in ends and the result is saved.
	/// </summary>
	static void PlayDailyGame(GameHost host, MiniGameManager manager)
	{
		GameObject ball = Object.FindObjectOfType<FreeKickScene>().transform.Find("Game/Ball").gameObject;
		while (!manager.eFinish.gameObject.activeInHierarchy)
		{
			Assert.True(host.RunUntil(() => manager.eTouchRing.gameObject.activeSelf || manager.eFinish.gameObject.activeInHierarchy), "no flick asked for");
			if (manager.eTouchRing.gameObject.activeSelf)
			{
				EngineHost.Swipe(ball, FLICK, 3);
				Assert.True(host.RunUntil(() => !manager.eTouchRing.gameObject.activeSelf), "the flick kicked nothing");
			}
		}
		manager.eFinish.SendMessage("OnAnimationFinish");
		Assert.True(host.RunUntil(() => manager.eResult.gameObject.activeSelf));
	}

	// Daily training: the day's game played by its flicks to its end (three shots, three lives); the
	// save adds its points to the day's total on the server and the result shows the server's totals;
	// the end goes back to the daily training's screen, which shows the day's total.
	[Fact]
	public void ADailyGameIsPlayedByFlicksAndSaved()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State["daily_total_point"] = 100L;
			MiniGameManager manager = StartDailyGame(host);

			PlayDailyGame(host, manager);

			Assert.Equal("0", manager.eHeader.eLife.text);
			Assert.Equal(100L, host.Server.State["daily_total_point"]);
			Assert.Equal(100, GameStateManager.mDailyTrainingTotalPoint);
			Assert.Equal("100", manager.eResult.eTotalPoint.text);
			Assert.NotNull(manager.eResult.mStatus);

			manager.eResult.OnClickEnd();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.DAILY_TRAINING && !Fader.Instance.IsFade()));
			Assert.Equal(string.Format(TextDataManager.Change("MSG_DAILY_T_TOTAL_POINT"), 100), Object.FindObjectOfType<DailyTrainingScene>().e_TotalPointText.text);
		}
	}

	// Playing on after the day's game has changed: the start is refused and the dialog of the
	// changed schedule is shown.
	[Fact]
	public void ADailyGameAfterTheDaysGameChangedIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			MiniGameManager manager = StartDailyGame(host);
			PlayDailyGame(host, manager);
			host.Server.State["daily_training_game_type"] = 2L;

			manager.eResult.OnClickContinue();
			Assert.True(host.RunUntil(() => Object.FindObjectOfType<BaseDialog>() != null));
			Assert.Equal(TextDataManager.Change("MSG_DAILY_D_SCHEDULEUPDATE"), Object.FindObjectOfType<BaseDialog>().GetMessage());
			Assert.False(manager.IsCommonStart());
		}
	}

	/// <summary>TOP's Training › Daily training tapped (the sub-menu opened over the current screen), its screen up.</summary>
	static void OpenDailyTraining(GameHost host)
	{
		HomeTests.OpenSubMenu(host, MenuCommon.FOOTER_MENUS.TRAINING);
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickTraining", (int)MenuCommon.SUBMENU_TRAINING_PANELS.DAILY);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.IsSceneChanging, 20), "the daily training was not asked for");
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.DAILY_TRAINING && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()), "the daily training did not open");
		TitleSteps.Frames(host);
	}

	/// <summary>The phone's back key answers the open dialog of the changed schedule (its Ok).</summary>
	static void BackKeyOnScheduleChanged(GameHost host)
	{
		host.WaitDialog(TextDataManager.Change("MSG_DAILY_D_SCHEDULEUPDATE"));
		Assert.True(Program.Command("back"));
		Assert.True(host.RunUntil(() => GameHost.DialogMessage() == null, 10), "the dialog stays open");
	}

	// The day's game changing while it is played, from TOP's menus: the refused retry goes back to the
	// daily training (the dialog answered with the back key); opened again from the training menu, it
	// shows the new day's game, and when the day's game has changed once more, the refused start goes
	// back to TOP, where the daily training was opened, not to the free kick that was left.
	[Fact]
	public void ARefusedDailyTrainingGoesBackToTopPastTheGameItLeft()
	{
		using (GameHost host = new GameHost())
		{
			GameHost.SeenEveryGuide(host.Server.State);
			HomeTests.ToTop(host);
			OpenDailyTraining(host);
			MiniGameManager manager = StartTheDaysGame(host);
			PlayDailyGame(host, manager);
			host.Server.State["daily_training_game_type"] = 2L;
			manager.eResult.OnClickContinue();
			BackKeyOnScheduleChanged(host);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.DAILY_TRAINING), "the refused game did not go back to the daily training");

			OpenDailyTraining(host);
			Assert.Equal(TextDataManager.Change("MSG_DAILY_T_GAME_SHOT"), Object.FindObjectOfType<DailyTrainingScene>().e_GameNameText.text);
			host.Server.State["daily_training_game_type"] = 4L;
			Object.FindObjectOfType<DailyTrainingScene>().OnButtonClickStart();
			BackKeyOnScheduleChanged(host);
			Assert.True(host.RunUntil(() => !SceneChanger.Instance.IsSceneChanging && SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.DAILY_TRAINING, 10), "the refused start stays on the daily training");
			Assert.Equal(SceneChanger.SceneName.TOP, SceneChanger.Instance.GetNowScene());
		}
	}

	// The point of a daily shot (MiniGameManager.CalcDailyTrainingScore): score plus combo bonus,
	// times the chance ball's rate; a goal that missed the target counts as a graded shot.
	[Fact]
	public void ADailyShotEarnsItsPoints()
	{
		// score, combo bonus, grade, chance ball, its rate, goal → points, evaluation
		object[][] shots = {
			new object[] { 30, 5, A.ca.ce.GREAT, false, 2, false, 35, 4 },
			new object[] { 30, 5, A.ca.ce.GREAT, true, 2, false, 70, 4 },
			new object[] { 10, 0, A.ca.ce.MISS, false, 1, true, 10, 2 },
			new object[] { 0, 0, A.ca.ce.MISS, false, 1, false, 0, 1 },
		};
		using (GameHost host = new GameHost())
		{
			host.Connect();
			MiniGameManager manager = NewManager();
			foreach (object[] c in shots)
			{
				bool chanceBall = (bool)c[3];
				manager.SetMenuType(MenuType.MINIGAME);

				Assert.Equal((int)c[6], manager.CalcDailyTrainingScore((int)c[0], (int)c[1], 1, (A.ca.ce)c[2], chanceBall, (int)c[4], (bool)c[5]));
				DailyTrainingResult shot = GameManager.Instance().GetDailyTrainingResultList().Single();
				Assert.Equal((int)c[7], shot.evaluation);
				Assert.Equal(chanceBall ? 1 : 0, shot.chance_ball);
			}
		}
	}
}
