using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Cups (normal, regulation, challenge, beginner, tutorial) and cup helpers (GAME › CUP).</summary>
public class CupTests
{
	// The cup in progress: GAME › CUP's cup list (MenuCommon hands it to the cup data) opens the
	// cup screen; its cup panel asks for the chosen cup's result (the entry is still open, so it
	// asks first whether to enter again), the current phase's panel opens the cup's menu with the
	// phase standing, its ranking button the phase's table with the list of the player's matches,
	// and its next-match button fetches the phase's next opponent; the match screen's kick-off
	// fetches the cup's helpers for the match. The player's hometown (Tokyo) names the phases.
	// The menu shows the cup's award.
	[Fact]
	public void TheCupInProgressShowsItsPhaseStandingAndFetchesTheNextOpponent()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["hometown_id"] = 1L; });
			CupScene scene = OpenThePhaseMenu(host);
			CupMenuPanel menu = scene.e_cupObjAll[10].scrollObjChild.GetComponent<CupMenuPanel>();
			Assert.Equal("Spring Cup Last 16 Stage match 3/3", menu.e_TextObjAll[0].GetComponent<Text>().text);
			Assert.Equal("1W 1D 0L", menu.e_TextObjAll[3].GetComponent<Text>().text);
			Assert.Equal("GD +1 / 4 pts", menu.e_TextObjAll[4].GetComponent<Text>().text);
			// The cup's award (cup_awards, its group's main row): its rank and its item.
			Assert.Equal("Finish 1st to move up.", menu.e_TextObjAll[9].GetComponent<Text>().text);
			Assert.Equal("Coach x1", menu.e_TextObjAll[19].GetComponent<Text>().text);
			CupData cup = GameStateManager.mCurrentCupData;
			Assert.Equal(3, cup.GetRanking());
			Assert.Equal(2, cup.GetMatchPointCost());
			// Two of the phase's three games are played: the next match is open.
			Assert.False(scene.e_LockBtnMenuNext.mLocked);

			// Its ranking button (MENU_BTN.RANKING) opens the phase's table; the table's
			// match list button lists the player's matches in the cup.
			scene.ClickMenuButton(3);
			Assert.True(host.RunUntil(() => scene.e_nowRanking.gameObject.activeSelf, 10));
			scene.e_nowRanking.ClickMatchListButton();
			Assert.True(host.RunUntil(() => scene.e_matchList.gameObject.activeSelf, 10));
			Assert.Equal(new[] { "Old Friends", "New Friends" }, scene.e_nowRanking.GetCupStats().Select(stats => stats.other_user.club_name).ToArray());
			Assert.Equal(2, scene.e_matchList.eContent.childCount);
			scene.ClickBackButton();
			Assert.True(host.RunUntil(() => !scene.e_matchList.gameObject.activeSelf, 10));
			scene.ClickBackButton();
			Assert.True(host.RunUntil(() => !scene.e_nowRanking.gameObject.activeSelf, 10));

			// Its next-match button (MENU_BTN.NEXT).
			scene.ClickMenuButton(0);
			host.Settle();
			Assert.Equal("River Rovers", MatchSceneData.GetInstance().m_OpponentOtherUser.club_name);
			Assert.False(string.IsNullOrEmpty(cup.transactionKey));
			// Two wins at three points each.
			Assert.Equal(6, cup.GetOpponentPoint());
			Assert.Equal(1, cup.GetOpponentRanking());

			// The match screen opens; its kick-off asks for the cup's helpers, keeps them for the
			// match and goes on to the formation.
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade(), 20), "no match scene");
			UnityEngine.Object.FindObjectOfType<MatchScene>().GoToFormationScene();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION, 20), "no formation scene");
			Assert.Equal(host.Server.State.List("helpers").Count, cup.cup_helpers.Count);
			Assert.Equal(new[] { 4, 5 }, cup.cup_helpers.Select(helper => helper.other_user.user_id).ToArray());
			Assert.Equal(5, cup.cup_helpers[1].footballer_id);
			Assert.Same(cup.cup_helpers, UnityEngine.Object.FindObjectOfType<TheGame>().cup_helpers);
		}
	}

	// A row of the table's match list opens that match's stats window on its middle page (the stats).
	[Fact]
	public void AMatchListRowOpensItsStatsWindow()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			CupScene scene = OpenThePhaseMenu(host);
			List<string> thrown = new List<string>();
			Application.LogCallback log = (text, stack, type) => { if (type == LogType.Exception) { thrown.Add(text); } };
			Application.logMessageReceived += log;

			OpenTheStatsWindow(host, scene, 0);
			Application.logMessageReceived -= log;
			Assert.Empty(thrown);
			Assert.Equal(TextDataManager.Change("MSG_MATCH_T_STATS_07"), scene.e_statsWindowManager.eTitleOver.text);
		}
	}

	// A match's stats window shown, the cup goes on: back from it the match list lists its matches
	// again, and back at the cup menu the next-match button loads the match screen.
	[Fact]
	public void TheNextMatchLoadsAfterAMatchsStatsWindowHasShown()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			CupScene scene = OpenTheStatsWindow(host, OpenThePhaseMenu(host), 0);
			scene.ClickBackButton();
			Assert.True(host.RunUntil(() => scene.e_matchList.gameObject.activeSelf, 10));
			Assert.Equal(2, scene.e_matchList.eContent.childCount);
			scene.ClickBackButton();
			Assert.True(host.RunUntil(() => scene.e_nowRanking.gameObject.activeSelf, 10));
			scene.ClickBackButton();
			Assert.True(host.RunUntil(() => !scene.e_nowRanking.gameObject.activeSelf, 10));
			host.Frames(5);

			scene.ClickMenuButton(0);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH, 20), "no match scene");
			Assert.True(host.RunUntil(() => TitleSteps.TextOf("MATCH/m_CommonObject/m_Opponent/m_Name/e_Text") == "River Rovers", 10), "no opponent on the match screen");
		}
	}

	// The stats window of the cup match just played grades the coach's rating (the last of the
	// match's ratings) by the match constants' thresholds, with no error.
	[Fact]
	public void TheStatsWindowOfTheMatchJustPlayedShowsTheCoachsVerdict()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			CupScene scene = OpenThePhaseMenu(host);
			scene.ClickMenuButton(0);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match scene");
			MatchTests.KickOff(host);
			MatchTests.PlayTheMatch(host);
			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.CUP, 20), "not back at the cup");
			host.Settle();

			OpenTheStatsWindow(host, scene, 2);
			Assert.Null(GameHost.DialogMessage());
			Assert.Equal("Coach's verdict: Average", scene.e_statsWindowManager.e_PlayerSupervisorEvaluationText.text);
		}
	}

	/// <summary>The cup menu's ranking button, the table's match list, its row's stats window.</summary>
	static CupScene OpenTheStatsWindow(GameHost host, CupScene scene, int row)
	{
		scene.ClickMenuButton(3);
		Assert.True(host.RunUntil(() => scene.e_nowRanking.gameObject.activeSelf, 10));
		scene.e_nowRanking.ClickMatchListButton();
		Assert.True(host.RunUntil(() => scene.e_matchList.gameObject.activeSelf && scene.e_matchList.eContent.childCount > row, 10));
		scene.e_matchList.eContent.GetChild(row).GetComponent<Button>().onClick.Invoke();
		Assert.True(host.RunUntil(() => scene.e_statsWindowManager.gameObject.activeInHierarchy, 10));
		host.Frames(10);
		return scene;
	}

	// Past results: the cup list's last panel asks for the player's cup results; the records
	// screen opens, and its cup panel lists the normal cups among them.
	[Fact]
	public void ThePastResultsPanelListsThePlayersCupResults()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			MenuCommon.SetCupDataFromApi(host.Send(callback => new MessageGetPossibilityCup(callback, null)));
			host.Enter(SceneChanger.SceneName.CUP);
			CupScene scene = UnityEngine.Object.FindObjectOfType<CupScene>();
			int last = 1;
			while (GameObject.Find("CupTopPanel" + (last + 1)) != null)
			{
				last++;
			}
			// The first tap centres the panel, the second takes it.
			scene.ClickCupSelectButton(last - 1);
			host.Settle();
			scene.ClickCupSelectButton(last - 1);
			Assert.True(host.RunUntil(() => scene.e_cupObjAll[3].baseObj.activeSelf, 10));

			scene.ClickOldRankTopButton(0);
			Assert.True(host.RunUntil(() => scene.e_cupObjAll[4].baseObj.activeSelf, 10));
			Assert.Null(GameHost.DialogMessage());
		}
	}

	// A deck that breaks the regulation cup's regulation (rarity 2 or lower): the server refuses
	// the save with the footballers that break it, and the formation's start button tells the
	// user which ones, under the regulation's name.
	[Fact]
	public void ADeckBreakingTheRegulationIsRefusedWithTheFootballersNamed()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			CupData cup = GameStateManager.mCurrentCupData;
			cup.cup_type = CupType.REGULATION;
			cup.scheduleValue = 1;
			TeamData deck = GameStateManager.GetTeamData(1);
			int deckType = GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue;
			object savedDeck = ((IDictionary)host.Server.State.List("user_teams")[0])["user_footballer_id5"];

			MessageSaveUserTeam save = host.Send(callback => new MessageSaveUserTeam(callback, deckType, deck.deck_num, deck, (int)cup.cup_type, cup.scheduleValue));
			Assert.Equal(StatusCode.CUP_REGULATION_VIOLATION, save.Status);
			// The rarity 3 footballers of the deck: two starters and two on the bench.
			Assert.Equal(new long[] { 5, 11, 2, 17 }, save.mRegulationCheck.Select(check => check.user_footballer_id).ToArray());

			GameObject holder = new GameObject("StartButton");
			holder.SetActive(false);
			bool? saved = null;
			Assert.True(holder.AddComponent<FormationMenu.StartButton>().SaveTeamError(save, result => saved = result));
			string expected = TextDataManager.Change("MSG_FORMATION_D_MATCH_ENTRY_01");
			foreach (long id in new long[] { 5, 11, 2, 17 })
			{
				expected += "\nRarity 2 or lower " + GameStateManager.mOwnedFootballerData.mValue[id].commonData.name;
			}
			Assert.Equal(expected, GameHost.DialogMessage());

			host.Press(host.Dialog<BaseDialog>(), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => saved != null, 5));
			Assert.False(saved.Value);
			Assert.Equal(savedDeck, ((IDictionary)host.Server.State.List("user_teams")[0])["user_footballer_id5"]);
		}
	}

	// Cancelling the cup entry (sent by the formation's entry deck menu): the cup leaves the player's
	// current cups that the cup list reads, and no deck is the cup's deck any more; a second cancel
	// finds the player in no such cup.
	[Fact]
	public void ACancelledCupEntryLeavesTheCupsAndTheCupDeck()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); ((IDictionary)state.List("user_teams")[0])["cup_deck_flag"] = 1L; });
			MessageCancelCupEntry cancel = host.Send(callback => new MessageCancelCupEntry(callback, (int)CupType.CUP, 1));
			Assert.True(cancel.IsSuccess);
			Assert.Equal(0, cancel.mUserTeams[0].cup_deck_flag);
			MessageGetPossibilityCup cups = host.Send(callback => new MessageGetPossibilityCup(callback, null));
			Assert.Null(cups.mCurrentCups.Find(cup => cup.cup_type == (int)CupType.CUP && cup.target_schedule_value == 1));

			MessageCancelCupEntry again = host.Send(callback => new MessageCancelCupEntry(callback, (int)CupType.CUP, 1));
			Assert.Equal(StatusCode.CUP_USER_NOT_JOINED, again.Status);
		}
	}

	// A cup match with a helper chosen: the cup menu's button to rent from friends opens the rental
	// scene's friends' helper window, which lists the friends' helpers most recently active first; the
	// one chosen is saved (manual mode) and marked when the window opens again; the lend window opened
	// next in the same visit lists the club's footballers. The next match's
	// kick-off brings only that helper, the match's start takes the phase's match points, and the
	// match is played to its result; the result window's next button goes back to the cup's menu,
	// whose phase standing counts the match (the phase's third and last game: the next match is locked),
	// as do the player's row of the phase's table and the table's list of his matches.
	[Fact]
	public void ACupMatchWithAChosenHelperCountsInThePhaseStanding()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["hometown_id"] = 1L; });
			CupScene scene = OpenThePhaseMenu(host);

			RentalPlayerSetting.FriendHelperWindow window = OpenTheFriendHelperWindow(host, scene);
			Assert.Equal(new[] { "New Friends", "Old Friends" }, window.eContent.GetComponentsInChildren<Text>().Where(text => text.text.EndsWith("Friends")).Select(text => text.text).ToArray());
			window.OnClickHelper(0);
			window.OnClickSave();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_HELPER_D_FRIENDHELPERSAVE")), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));
			host.Frames(5);
			window = OpenTheFriendHelperWindow(host, scene);
			Assert.Equal(TextDataManager.Change("MSG_HELPER_T_GUILDHELPERSELECT"), window.eContent.GetChild(0).GetComponentsInChildren<Text>()[2].text);
			RentalPlayer.GetScene().OnButtonClickClose();
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));
			host.Frames(5);
			OpenTheHelperWindow(host, scene);
			RentalPlayer.GetScene().OnButtonClickClose();
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));

			host.Frames(5);
			scene.ClickMenuButton(0);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match scene");
			MatchTests.KickOff(host);
			CupData cup = GameStateManager.mCurrentCupData;
			Assert.Equal(5, Assert.Single(cup.cup_helpers).other_user.user_id);
			long matchPoints = LocalServer.PlayerState.Long(host.Server.State.User, "match_point");
			MatchTests.PlayTheMatch(host);
			Assert.Equal(matchPoints - 2, LocalServer.PlayerState.Long(host.Server.State.User, "match_point"));

			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.CUP, 20), "not back at the cup");
			int win = MatchData.PlayerScore > MatchData.OpponentScore ? 1 : 0;
			int lose = MatchData.PlayerScore < MatchData.OpponentScore ? 1 : 0;
			CupMenuPanel menu = scene.e_cupObjAll[10].scrollObjChild.GetComponent<CupMenuPanel>();
			Assert.True(host.RunUntil(() => menu.e_TextObjAll[3].GetComponent<Text>().text == (1 + win) + "W " + (2 - win - lose) + "D " + lose + "L", 10), menu.e_TextObjAll[3].GetComponent<Text>().text);
			Assert.True(scene.e_LockBtnMenuNext.mLocked);

			// The phase's table: the player's own row is that record; its match list adds the match.
			scene.ClickMenuButton(3);
			Func<string> own = () => string.Join(" ", scene.e_nowRanking.GetComponentsInChildren<Text>().Where(text => text.transform.parent.name == "NowRankingUserPanel(Clone)" && new[] { "Text_Win", "Text_Draw", "Text_Lose" }.Contains(text.name)).Select(text => text.text));
			Assert.True(host.RunUntil(() => own() == menu.e_TextObjAll[3].GetComponent<Text>().text, 10), own());
			scene.e_nowRanking.ClickMatchListButton();
			Assert.True(host.RunUntil(() => scene.e_matchList.gameObject.activeSelf, 10));
			Assert.Equal(3, scene.e_matchList.eContent.childCount);
		}
	}

	/// <summary>
	/// GAME › CUP as the menu opens it: the cup list; the Spring Cup's panel (the player is in it: it
	/// asks first whether to enter again), the cup list sliding out (its clip's last event), the
	/// phases (the second named for the player's hometown, Tokyo), the current phase's cup menu.
	/// </summary>
	static CupScene OpenThePhaseMenu(GameHost host)
	{
		Assert.Equal(SceneChanger.SceneName.CUP, MenuCommon.SetCupDataFromApi(host.Send(callback => new MessageGetPossibilityCup(callback, null))));
		host.Enter(SceneChanger.SceneName.CUP);
		CupScene scene = UnityEngine.Object.FindObjectOfType<CupScene>();
		GameObject cupPanel = null;
		Assert.True(host.RunUntil(() => (cupPanel = GameObject.Find("CupTopPanel1")) != null, 10));
		Assert.Equal("Spring Cup", cupPanel.GetComponent<CupTopPanel>().e_Text_Title.GetComponent<Text>().text);
		cupPanel.GetComponent<Button>().onClick.Invoke();
		host.Press(host.WaitDialog(TextDataManager.Change("MSG_CUPMENU_D_08")), BaseDialog.Result.Yes);
		host.Settle();
		Text phaseTitle = GameObject.Find("CupPhasePanel2").GetComponent<CupTopPanel>().e_Text_Title.GetComponent<Text>();
		Assert.True(host.RunUntil(() =>
		{
			scene.e_cupObjAll[0].animCtrl.OnAnimationFinish();
			return phaseTitle.text == "Last 16 Stage";
		}, 10));
		scene.ClickPhaseButton(1);
		CupMenuPanel menu = scene.e_cupObjAll[10].scrollObjChild.GetComponent<CupMenuPanel>();
		Assert.True(host.RunUntil(() => menu.e_TextObjAll[3].GetComponent<Text>().text.EndsWith("L"), 10));
		host.Settle();
		return scene;
	}

	/// <summary>The cup menu's button to rent from friends: the rental scene's friends' helper window, once it has listed the helpers.</summary>
	static RentalPlayerSetting.FriendHelperWindow OpenTheFriendHelperWindow(GameHost host, CupScene scene)
	{
		scene.ClickMenuButton(1);
		RentalPlayerSetting.FriendHelperWindow window = null;
		Assert.True(host.RunUntil(() => RentalPlayer.IsActive() && (window = UnityEngine.Object.FindObjectOfType<RentalPlayerSetting.FriendHelperWindow>()) != null, 10));
		Assert.True(host.RunUntil(() => window.eContent.childCount == 2, 10));
		return window;
	}

	// The cup menu's button to lend to friends opens the rental scene's helper window with the club's
	// footballers; one dragged onto its helper frame is lent (the server marks him alone and names his
	// pc footballer as the club's helper), and the window opened again shows him in the frame; his panel
	// tapped opens his profile.
	[Fact]
	public void AFootballerDraggedOntoTheHelperFrameIsLentAndShownAgain()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["hometown_id"] = 1L; });
			CupScene scene = OpenThePhaseMenu(host);
			RentalPlayerSetting.HelperWindow window = OpenTheHelperWindow(host, scene);
			Assert.Equal(0, window.eHelper.childCount);
			RentalPlayerSetting.HelperPanel third = window.eContent.GetChild(2).GetComponent<RentalPlayerSetting.HelperPanel>();
			OwnedFootballerData lent = third.GetFootballer();
			Assert.True(Program.Command("drag eFaceImage@3 eHelper"));
			Assert.True(host.RunUntil(() => window.eHelper.childCount == 1, 10));
			List<object> marked = host.Server.State.List("user_footballers").FindAll(footballer => LocalServer.PlayerState.Long((IDictionary)footballer, "other_is_cup_helper") == 1);
			Assert.Equal(lent.id, LocalServer.PlayerState.Long((IDictionary)Assert.Single(marked), "id"));
			Assert.Equal(lent.footballer_id, LocalServer.PlayerState.Long(host.Server.State.User, "helper_pc_footballer_id"));
			RentalPlayer.GetScene().OnButtonClickClose();
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));

			host.Frames(5);
			window = OpenTheHelperWindow(host, scene);
			Assert.True(host.RunUntil(() => window.eHelper.childCount == 1, 10));
			Assert.Equal(lent.id, window.eHelper.GetChild(0).GetComponent<RentalPlayerSetting.HelperPanel>().GetFootballer().id);
			Assert.True(window.eContent.GetChild(2).GetComponent<RentalPlayerSetting.HelperPanel>().eDisable.gameObject.activeSelf);
			window.eHelper.GetChild(0).GetComponent<RentalPlayerSetting.HelperPanel>().ClickPlayerPanel();
			ProfileWindow profile = null;
			Assert.True(host.RunUntil(() => (profile = UnityEngine.Object.FindObjectOfType<ProfileWindow>()) != null && profile.gameObject.activeInHierarchy, 10), "no profile");
		}
	}

	/// <summary>The cup menu's button to lend to friends: the rental scene's helper window, once it has listed the club's footballers.</summary>
	static RentalPlayerSetting.HelperWindow OpenTheHelperWindow(GameHost host, CupScene scene)
	{
		scene.ClickMenuButton(2);
		RentalPlayerSetting.HelperWindow window = null;
		Assert.True(host.RunUntil(() => RentalPlayer.IsActive() && (window = UnityEngine.Object.FindObjectOfType<RentalPlayerSetting.HelperWindow>()) != null, 10));
		Assert.True(host.RunUntil(() => window.eContent.childCount == GameStateManager.mOwnedFootballerData.mValue.Count, 10));
		return window;
	}

	// The current phase of a result: the phase_number of its phase row in its cup type's phase
	// table; a challenge cup has one phase; an unknown phase counts as the first.
	[Fact]
	public void TheCurrentPhaseComesFromTheCupTypesPhaseTable()
	{
		using (GameHost host = new GameHost())
		{
			SetUpPhases();
			Assert.Equal(3, Result(CupType.CUP, 10, 13).GetCurrentPhase());
			Assert.Equal(2, Result(CupType.REGULATION, 30, 32).GetCurrentPhase());
			Assert.Equal(2, Result(CupType.BEGINNER, 40, 42).GetCurrentPhase());
			Assert.Equal(1, Result(CupType.CHALLENGE, 50, 13).GetCurrentPhase());
			Assert.Equal(1, Result(CupType.CUP, 10, 99).GetCurrentPhase());

			// The standing getters read the current phase's fields.
			CupResult third = Result(CupType.CUP, 10, 13);
			third.phase_3_point = 7;
			third.phase_3_win = 2;
			third.phase_3_draw = 1;
			third.phase_3_lose = 0;
			Assert.Equal(7, third.GetCurrentPoints());
			Assert.Equal(3, third.GetCurrentGames());

			Assert.Equal(2, CupPhaseDataManager.GetPhaseNumber(12));
			Assert.Equal(1, CupPhaseDataManager.GetPhaseNumber(99));
			Assert.Equal(4, CupPhaseDataManager.GetPhaseMax(10));
			Assert.Equal(13, CupPhaseDataManager.GetData(10, 3).id);
			Assert.Equal(2, RegulationCupPhaseDataManager.GetPhaseMax(30));
			Assert.Equal(2, BeginnerCupPhaseDataManager.GetPhaseNumber(42));
		}
	}

	// A cup is lost once a finished phase's ranking is missing or below its qualifying places
	// (upper_user_count); the current phase counts only once its result has been seen. A world
	// cup and a challenge cup are never lost.
	[Fact]
	public void ACupIsLostOnceARankingFallsBelowTheQualifyingPlaces()
	{
		using (GameHost host = new GameHost())
		{
			SetUpPhases();
			// In-country cup (schedule 10), second phase: phase 1 passes 8, phase 2 passes 4.
			Assert.False(Result(CupType.CUP, 10, 12, 8, 5, 1).IsLost());
			Assert.True(Result(CupType.CUP, 10, 12, 9, 1, 1).IsLost());
			Assert.True(Result(CupType.CUP, 10, 12, 0, 1, 1).IsLost());
			Assert.True(Result(CupType.CUP, 10, 12, 8, 5, 1, true).IsLost());
			Assert.False(Result(CupType.CUP, 10, 12, 8, 4, 1, true).IsLost());
			// A world cup (schedule 20) has no elimination.
			Assert.False(Result(CupType.CUP, 20, 21, 99, 99, 1, true).IsLost());
			// Regulation (schedule 30, phase 1 passes 4) and beginner cups (schedule 40, phase 1 passes 2).
			Assert.True(Result(CupType.REGULATION, 30, 32, 5, 1, 1).IsLost());
			Assert.False(Result(CupType.REGULATION, 30, 32, 4, 1, 1).IsLost());
			Assert.True(Result(CupType.BEGINNER, 40, 42, 3, 1, 1).IsLost());
			Assert.False(Result(CupType.CHALLENGE, 50, 0, 99, 99, 1, true).IsLost());
		}
	}

	// A phase's match limit: max_games of the phase row, of the schedule for a challenge cup, the
	// fixed tutorial count; it is reached when the phase's games played reach it.
	[Fact]
	public void ThePhasesMatchLimitIsReachedWhenItsGamesReachMaxGames()
	{
		using (GameHost host = new GameHost())
		{
			SetUpPhases();
			CupResult cup = Result(CupType.CUP, 10, 12);
			cup.phase_2_win = 2;
			cup.phase_2_lose = 0;
			cup.phase_2_draw = 0;
			Assert.Equal(3, cup.GetMatchMax());
			Assert.False(cup.IsMatchMax());
			cup.phase_2_draw = 1;
			Assert.True(cup.IsMatchMax());

			CupResult challenge = Result(CupType.CHALLENGE, 50, 0);
			challenge.phase_1_win = 5;
			challenge.phase_1_lose = 0;
			challenge.phase_1_draw = 0;
			Assert.Equal(5, challenge.GetMatchMax());
			Assert.True(challenge.IsMatchMax());

			Assert.Equal(CupScene.TUTORIAL_CUP_PHASE_MAX_GAMES, Result(CupType.TUTORIAL, 1, 0).GetMatchMax());
		}
	}

	// Beginner cup awards by final rank: every award of the group whose rank range holds the
	// rank; shown on top when one of them is marked so; the main award is the group's marked one,
	// else its first.
	[Fact]
	public void BeginnerCupAwardsGoByTheRankRangeThatHoldsTheRank()
	{
		using (GameHost host = new GameHost())
		{
			Assert.True(BeginnerCupAwardDataManager.GetInstance().Setup(
				"id,group,rank_min,rank_max,show_top,cup_award_items\n" +
				"1,1,1,1,0,[]\n" +
				"2,1,1,3,1,[]\n" +
				"3,1,4,10,0,[]\n" +
				"4,2,1,10,0,[]\n", 1));
			Assert.Equal(new[] { 1, 2 }, BeginnerCupAwardDataManager.GetAwards(1, 1).Select(award => award.id).ToArray());
			Assert.Equal(new[] { 2 }, BeginnerCupAwardDataManager.GetAwards(1, 3).Select(award => award.id).ToArray());
			Assert.Empty(BeginnerCupAwardDataManager.GetAwards(1, 11));
			Assert.True(BeginnerCupAwardDataManager.IsShowAwards(1, 2));
			Assert.False(BeginnerCupAwardDataManager.IsShowAwards(1, 5));
			Assert.Equal(2, BeginnerCupAwardDataManager.GetMainAward(1).id);
			Assert.Equal(4, BeginnerCupAwardDataManager.GetMainAward(2).id);
		}
	}

	//------------------------------------------------------------------------------

	/// <summary>
	/// Phases: in-country cup 10 (phases 11..14 passing 8, 4, 2, 1), world cup 20 (phase 21),
	/// regulation cup 30 (31, 32 passing 4, 2), beginner cup 40 (41, 42 passing 2, 1); challenge
	/// cup 50 of 5 games.
	/// </summary>
	static void SetUpPhases()
	{
		Assert.True(CupScheduleDataManager.GetInstance().Setup(
			"id,region_group,name,world_cup_type\n10,0,In-country,1\n20,0,World,3\n", 1));
		Assert.True(CupPhaseDataManager.GetInstance().Setup(
			"id,cup_schedule_id,phase_number,name,max_games,upper_user_count\n" +
			"11,10,1,First,4,8\n12,10,2,Second,3,4\n13,10,3,Third,3,2\n14,10,4,Final,3,1\n21,20,1,World,4,8\n", 1));
		Assert.True(RegulationCupPhaseDataManager.GetInstance().Setup(
			"id,regulation_cup_schedule_id,phase_number,name,max_games,upper_user_count\n31,30,1,First,4,4\n32,30,2,Final,3,2\n", 1));
		Assert.True(BeginnerCupPhaseDataManager.GetInstance().Setup(
			"id,beginner_cup_schedule_id,phase_number,name,max_games,upper_user_count\n41,40,1,First,4,2\n42,40,2,Final,3,1\n", 1));
		Assert.True(ChallengeCupScheduleDataManager.GetInstance().Setup(
			"id,region_group,name,max_games\n50,0,Challenge,5\n", 1));
	}

	static CupResult Result(CupType type, int schedule, int phase)
	{
		return new CupResult { cup_type = (int)type, target_schedule_value = schedule, target_phase_id = phase };
	}

	/// <summary>A result in its second phase (or later), with the two first phases' rankings.</summary>
	static CupResult Result(CupType type, int schedule, int phase, int ranking1, int ranking2, int viewed1, bool secondViewed = false)
	{
		CupResult result = Result(type, schedule, phase);
		result.phase_1_ranking = ranking1;
		result.phase_1_result_viewed = viewed1;
		result.phase_2_ranking = ranking2;
		result.phase_2_result_viewed = secondViewed ? 1 : 0;
		return result;
	}
}
