// The club's trainings outside the mini games: the entire (team) training and study abroad, each
// opened from the training menu.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TrainingTests
{
	// The training item of the seed's items table (it gives training points back).
	const int TRAINING_DRINK = 7001;

	/// <summary>Opens a training from the training menu and runs until its scene is on.</summary>
	static T OpenTraining<T>(GameHost host, MenuCommon.SUBMENU_TRAINING_PANELS panel, SceneChanger.SceneName scene) where T : Object
	{
		MenuCommon.Instance.OnButtonClickTraining((int)panel);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == scene && !Fader.Instance.IsFade()));
		return Object.FindObjectOfType<T>();
	}

	/// <summary>The entire training's screen for a user who has seen its guide.</summary>
	static EntireTrainingScene EntireTraining(GameHost host)
	{
		host.LogIn();
		SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION");
		return OpenTraining<EntireTrainingScene>(host, MenuCommon.SUBMENU_TRAINING_PANELS.ENTIRE_TRAINING, SceneChanger.SceneName.ENTIRE_TRAINING);
	}

	// Entire training: the start button sends the first cost's training. The server takes its
	// training points, draws the slot (the seeded draw: FW) and gives every footballer the row's
	// experience, the forwards twice that. The training's scenes play in turn, each ended by its
	// animation's event: the start, the forwards' bonus, the result (its window shows the others' and
	// the forwards' experience), and the screen is back with the experience the result shows, which
	// the club's footballers on the client have too.
	[Fact]
	public void AnEntireTrainingPlaysItsScenesToItsResultWithTheExperience()
	{
		using (GameHost host = new GameHost())
		{
			EntireTrainingScene scene = EntireTraining(host);
			global::EntireTraining training = global::EntireTraining.GetInstance();
			int cost = training.GetCostNum(0);
			long forward = Experience(host, FORWARD_ID), keeper = Experience(host, KEEPER_ID);

			scene.OnButtonClick(1);
			foreach (SceneChanger.SceneName next in new[] { SceneChanger.SceneName.ENTIRE_TRAINING_START, SceneChanger.SceneName.BONUS_SHOOT, SceneChanger.SceneName.RESULT_COMMON, SceneChanger.SceneName.ENTIRE_TRAINING })
			{
				Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == next && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()), "no scene " + next);
				if (next == SceneChanger.SceneName.RESULT_COMMON)
				{
					Assert.True(host.RunUntil(() => Object.FindObjectOfType<TrainingResultCommonWindow>() != null));
					List<string> texts = Object.FindObjectOfType<TrainingResultCommonWindow>().GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(text => text.text).ToList();
					Assert.Contains(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_PLAYERSEXP_NUM"), 10L), texts);
					Assert.Contains(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), 20L), texts);
				}
				if (next != SceneChanger.SceneName.ENTIRE_TRAINING)
				{
					training.NextScene();
				}
			}

			Assert.Equal(10L - cost, host.Server.State.User["training_point"]);
			Assert.Equal(global::EntireTraining.ResultPattern.FW, training.resultPattern);
			Assert.Equal(forward + 20, Experience(host, FORWARD_ID));
			Assert.Equal(keeper + 10, Experience(host, KEEPER_ID));
			Assert.Equal(forward + 20, GameStateManager.mOwnedFootballerData.mValue[FORWARD_ID].experience);
			Assert.Equal(keeper + 10, GameStateManager.mOwnedFootballerData.mValue[KEEPER_ID].experience);
			Assert.Equal(20, training.mUpExp);
			Assert.Equal(10, training.mOtherExp);
			Assert.Equal(10L, host.Server.State.User["supporter_cnt"]);
		}
	}

	// An Exp Ticket running (the user's footballer boost: the seed's ticket item until an hour from
	// now): the entire training's screen shows the boost item's line and the ticket's exp rate.
	[Fact]
	public void ARunningExpTicketShowsOnTheEntireTrainingsRate()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["footballer_exp_item_id"] = (long)EXP_TICKET;
			host.Server.State.User["footballer_exp_up_time"] = System.DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
			EntireTrainingScene scene = EntireTraining(host);

			Assert.True(host.RunUntil(() => scene.eItemText.gameObject.activeInHierarchy, 10), "no boost line");
			int rate = (int)ExperienceTicketsDataManager.GetItemId(EXP_TICKET).experience_value;
			Assert.Equal(string.Format(TextDataManager.Change("MSG_TEAMTRAINING_T_RATENUM"), rate), scene.eTotalRateNum.text);
		}
	}

	// The seed's Exp Ticket (an experience_tickets row).
	const int EXP_TICKET = 401;

	// A forward and the keeper of the seed's footballers.
	const int FORWARD_ID = 15;
	const int KEEPER_ID = 1;

	static long Experience(GameHost host, long footballer)
	{
		return LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_footballers"), "id", footballer), "experience");
	}

	// An entire training that costs more training points than the user has is not sent: the
	// training items are offered instead.
	[Fact]
	public void AnEntireTrainingBeyondTheUsersTrainingPointsIsNotSent()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["training_point"] = 2L;
			host.Server.State.AddItem(TRAINING_DRINK, 3, (long)ItemCategoryId.FOR_TRAINING);
			EntireTrainingScene scene = EntireTraining(host);

			scene.OnButtonClick(1);
			Assert.True(host.RunUntil(() => Object.FindObjectOfType<BaseDialog>() != null));

			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_PERSONALTRAINING_D_COSTRECOVERY"), ItemDataManager.Get(TRAINING_DRINK).name, 2), Object.FindObjectOfType<BaseDialog>().GetMessage());
			Assert.Equal(global::EntireTraining.State.Wait, global::EntireTraining.GetInstance().mState);
			Assert.Equal(2L, host.Server.State.User["training_point"]);
		}
	}

	// A tap on the third cost toggle (15 points, for a club whose level holds 15) selects that cost:
	// the start button sends its training, which takes the cost's training points.
	[Fact]
	public void ATapOnTheThirdCostToggleStartsAnEntireTrainingAtItsCost()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["level"] = 5L;
			host.Server.State.User["training_point"] = 15L;
			EntireTrainingScene scene = EntireTraining(host);

			EngineHost.Tap(scene.eToggle[2].gameObject);
			scene.OnButtonClick(1);

			Assert.True(host.RunUntil(() => (long)host.Server.State.User["training_point"] == 15L - global::EntireTraining.GetInstance().GetCostNum(2)));
		}
	}

	// The abroad pass (the seed's abroad_ticket_item_id) and a footballer of the user who is in
	// no deck.
	const int ABROAD_PASS = 41;
	const int FOOTBALLER_ID = 8;

	/// <summary>The study abroad screen, opened from the training menu, for a user with three passes.</summary>
	static StudyAbroadScene StudyAbroad(GameHost host)
	{
		host.Server.State.AddItem(ABROAD_PASS, 3, (long)ItemCategoryId.ITEM);
		host.LogIn();
		SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("studying_abroad_guide_end");
		return OpenTraining<StudyAbroadScene>(host, MenuCommon.SUBMENU_TRAINING_PANELS.ABROAD, SceneChanger.SceneName.STUDY_ABROAD);
	}

	/// <summary>A slot's send button, then the footballer's panel in the player list (his name on it).</summary>
	static TrainingPlayerPanelInfo PlayerListPanel(GameHost host, StudyAbroadScene scene, int footballer, int slot)
	{
		scene.e_AbroadPlayerListObj.transform.GetChild(slot).GetComponent<StudyAbroadPlayerData>().ClickSettingButton();
		Assert.True(host.RunUntil(() => scene.e_DataScript.gameObject.activeInHierarchy));
		scene.e_DataScript.ClickSelectButton();
		TrainingPlayerPanelInfo panel = null;
		Assert.True(host.RunUntil(() => (panel = Panel(footballer)) != null, 20), "no panel of " + footballer);
		return panel;
	}

	/// <summary>
	/// The footballer's panel in a slot's player list, the standard course's toggle, the start and
	/// the confirmation's yes.
	/// </summary>
	static void SendAbroad(GameHost host, StudyAbroadScene scene, int footballer, int slot)
	{
		PlayerListPanel(host, scene, footballer, slot).OnClickButton();
		Assert.True(host.RunUntil(() => scene.e_DataScript.e_PlayerNameText.text == GameStateManager.mOwnedFootballerData.mValue[footballer].commonData.name, 10));
		scene.e_SettingScript.ClickToggleButton((int)StudyAbroadScene.AbroadType.STANDARD);
		host.Frames(2);
		scene.ClickStartButton();
		host.Press(host.Dialog<BaseDialog>(), BaseDialog.Result.Yes);
		Assert.True(host.RunUntil(() => GameStateManager.mOwnedFootballerData.mValue[footballer].IsAbroad(), 20));
		host.Settle();
	}

	/// <summary>The player list's active panel of the footballer, or null.</summary>
	static TrainingPlayerPanelInfo Panel(int footballer)
	{
		string name = GameStateManager.mOwnedFootballerData.mValue[footballer].commonData.name;
		return Object.FindObjectsOfType<TrainingPlayerPanelInfo>().FirstOrDefault(panel => panel.gameObject.activeInHierarchy && panel.eNameText.text.Contains(name));
	}

	// Study abroad: a footballer sent abroad pays the course's passes and is away until the stay
	// ends; brought back from his slot once it has ended, he has the course's experience, and the
	// level it makes, and the result is shown.
	[Fact]
	public void AFootballerStudiesAbroadAndComesBackWithTheCoursesExperience()
	{
		using (GameHost host = new GameHost())
		{
			StudyAbroadScene scene = StudyAbroad(host);
			Assert.True(host.RunUntil(() => scene.e_AbroadPlayerListObj.transform.childCount == 3));
			SendAbroad(host, scene, FOOTBALLER_ID, 0);

			Assert.Equal(2L, LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", ABROAD_PASS), "cnt"));
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID].IsAbroad());
			Assert.Single(SaveDataManager.Data.m_AbroadEndList);

			long experience = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID].experience;
			int points = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID].ability_bonus_point;
			StayEnds(host);
			scene.e_AbroadPlayerListObj.transform.GetChild(0).GetComponent<StudyAbroadPlayerData>().ClickResultButton();
			TrainingResultCommonWindow result = host.Dialog<TrainingResultCommonWindow>();
			Assert.Contains(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_GETEXP_NUM"), 300), result.GetComponentsInChildren<UnityEngine.UI.Text>(true).Select(text => text.text));
			result.OnButtonClickOk();

			// The level-up report, tapped until it takes the tap (once its panels have settled).
			Assert.True(host.RunUntil(() =>
			{
				Object.FindObjectOfType<LevelUpDialog>()?.OnButtonClickOk();
				return !GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID].IsAbroad();
			}, 20));
			OwnedFootballerData back = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID];
			Assert.Equal(experience + 300, back.experience);
			// His level follows (footballer_levels, a level's experience takes him to the next): 300
			// from none is level 3 (50 and 150) and 100 into it; the player list shows him 150 short
			// of level 4 (250); levels 2 and 3 give him a bonus point each.
			Assert.Equal(new[] { 3, 100, points + 2 }, new[] { back.level, back.level_experience, back.ability_bonus_point });
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NEXTEXP_NUM"), 150), PlayerListPanel(host, scene, FOOTBALLER_ID, 0).eNextLvExp.text);
			Assert.Empty(host.Server.State.List("user_abroads"));
		}
	}

	/// <summary>The time of the stays passes: each ended a minute ago.</summary>
	static void StayEnds(GameHost host)
	{
		foreach (System.Collections.IDictionary abroad in host.Server.State.List("user_abroads"))
		{
			abroad["abroad_end_time"] = System.DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	// A footballer whose stay has not ended is not brought back: the server refuses and he stays
	// abroad.
	[Fact]
	public void AFootballerIsNotBroughtBackBeforeHisStayEnds()
	{
		using (GameHost host = new GameHost())
		{
			StudyAbroadScene scene = StudyAbroad(host);
			Assert.True(host.RunUntil(() => scene.e_AbroadPlayerListObj.transform.childCount == 3));
			SendAbroad(host, scene, FOOTBALLER_ID, 0);

			scene.e_AbroadPlayerListObj.transform.GetChild(0).GetComponent<StudyAbroadPlayerData>().ClickResultButton();
			Assert.True(host.RunUntil(() => Object.FindObjectOfType<BaseDialog>() != null));

			Assert.Null(Object.FindObjectOfType<TrainingResultCommonWindow>());
			Assert.Single(host.Server.State.List("user_abroads"));
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER_ID].IsAbroad());
		}
	}

	// A footballer abroad whose master row the client does not have (his load gives no player):
	// the screen still shows its slots instead of waiting for him.
	[Fact]
	public void AnAbroadFootballerWithoutHisMasterRowDoesNotHoldUpTheSlots()
	{
		using (GameHost host = new GameHost())
		{
			System.Collections.IDictionary footballer = LocalServer.PlayerState.Find(host.Server.State.List("user_footballers"), "id", FOOTBALLER_ID);
			footballer["footballer_id"] = 9999L;
			footballer["other_abroad"] = 1L;
			host.Server.State.List("user_abroads").Add(new Dictionary<string, object> { { "abroad_slot", 1L }, { "user_footballer_id", (long)FOOTBALLER_ID }, { "abroad_training_id", 2L }, { "abroad_end_time", System.DateTime.Now.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) } });
			StudyAbroadScene scene = StudyAbroad(host);

			Assert.True(host.RunUntil(() => scene.transform.Find("CanvasSelect_New").gameObject.activeSelf, 20), "the slots are not shown");
		}
	}

	// A footballer who is already abroad cannot be sent again: the next slot's player list does
	// not offer him.
	[Fact]
	public void AFootballerAlreadyAbroadIsNotSentAgain()
	{
		using (GameHost host = new GameHost())
		{
			StudyAbroadScene scene = StudyAbroad(host);
			Assert.True(host.RunUntil(() => scene.e_AbroadPlayerListObj.transform.childCount == 3));
			SendAbroad(host, scene, FOOTBALLER_ID, 0);
			scene.e_AbroadPlayerListObj.transform.GetChild(1).GetComponent<StudyAbroadPlayerData>().ClickSettingButton();
			Assert.True(host.RunUntil(() => scene.e_DataScript.gameObject.activeInHierarchy));
			scene.e_DataScript.ClickSelectButton();
			Assert.True(host.RunUntil(() => scene.e_PlayerList.eScrollView.transform.childCount > 0, 20));

			Assert.Null(Panel(FOOTBALLER_ID));
			Assert.Single(host.Server.State.List("user_abroads"));
		}
	}
}
