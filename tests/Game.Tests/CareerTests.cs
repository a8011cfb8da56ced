using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Network;
using UnityEngine;
using Xunit;

/// <summary>Career league and raid (GAME › CAREER).</summary>
public class CareerTests
{
	// Points come back with time: out of match points, the player waits the time of one
	// (RECOVERY_TIME_MATCH_POINT, 300 s: the server's last recovery set back by it); the point back
	// is the client's and the league match's start takes it.
	[Fact]
	public void AMatchPointBackWithTimeIsTakenByALeagueMatchStart()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Server.State.User["match_point"] = 0L;
			host.Server.State["points_recovered_at"] = DateTime.UtcNow.AddSeconds(-300).ToString("yyyy-MM-dd HH:mm:ss");
			OpenLeagueSituation(host);
			Assert.Equal(1, GameStateManager.mUserData.mValue.match_point);
			Assert.True(Program.Command("send LEAGUE_SITUATION OnButtonClickGetReady"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match screen");
			MatchTests.KickOff(host);
			MatchTests.PlayTheFirstHalf(host);
			Assert.Equal(0L, host.Server.State.User["match_point"]);
		}
	}

	// Career league: the career status (as the menu's GAME › CAREER reads it), CareerDataManager's
	// way back to the league being played (area status, league status, the league situation
	// screen: a normal area's league has no end, so no remaining time), and its "get ready" button,
	// which fetches the next opponent for the match.
	[Fact]
	public void TheLeagueBeingPlayedOpensWithItsTableAndFetchesTheNextOpponent()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OpenLeagueSituation(host);
			CareerDataManager career = CareerDataManager.Instance;
			Assert.Equal(1, career.GetLeagueId());
			Assert.Equal(4, career.GetMyPoint());
			Assert.Equal(2, career.GetMyRanking());
			Assert.Equal("Home FC", career.mLeagueRanking[0].club_name);
			Assert.False(UnityEngine.Object.FindObjectOfType<LeagueSituationScene>().e_RemainTime.gameObject.activeInHierarchy);

			SceneChanger.Instance.GetScene(SceneChanger.SceneName.LEAGUE_SITUATION).SendMessage("OnButtonClickGetReady");
			Assert.True(host.RunUntil(() => career.mOpponentData != null, 10));
			Assert.Equal("Harbour Town", career.mOpponentData.user.club_name);
			Assert.Equal(OpponentType.NPC, career.mOpponentType);
			// Every match of a league with no friendly matches between official ones is official.
			Assert.Equal(GameStateManager.CareerMatchType.Official, GameStateManager.mIsCareerMatchType);
			Assert.Equal(GameStateManager.GameMode.Career, GameStateManager.mGameMode);
		}
	}

	// An event league whose area has ended: the server refuses the opponent and the league
	// situation screen says the event is over.
	[Fact]
	public void AnEndedEventLeagueIsRefusedWithTheEventOverDialog()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			// The player is in the event league of the ended spring event (career_areas 2).
			host.Server.State["current_normal_area_id"] = null;
			host.Server.State["current_event_area_id"] = 2L;
			host.Server.State["current_league_id"] = 2L;
			((IDictionary)host.Server.State["user_career_league_result"])["career_league_id"] = 2L;

			OpenLeagueSituation(host);
			Assert.Equal(2, CareerDataManager.Instance.GetLeagueId());
			SceneChanger.Instance.GetScene(SceneChanger.SceneName.LEAGUE_SITUATION).SendMessage("OnButtonClickGetReady");
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null, 10));
			Assert.Equal(TextDataManager.Change("MSG_GAME_D_FINISHEVENT"), GameHost.DialogMessage());
			Assert.Null(CareerDataManager.Instance.mOpponentData);
		}
	}

	// The league situation screen's "get ready" and the match screen's kick-off: the formation of the
	// league's next match.
	static CareerDataManager KickOffALeagueMatch(GameHost host)
	{
		host.LogIn(GameHost.SeenEveryGuide);
		OpenLeagueSituation(host);
		Assert.True(Program.Command("send LEAGUE_SITUATION OnButtonClickGetReady"));
		Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.MATCH), "no match screen");
		MatchTests.KickOff(host);
		return CareerDataManager.Instance;
	}

	// A league match from the league situation screen: "get ready" fetches the next opponent, the
	// match screen's kick-off opens the formation and the match is played to its result; its start
	// took the league's match point (the tutorial's matches are over), as the client's user shows.
	// The result window's next button saves it: the third match is official (the league's last), so
	// the win counts in the league's table, which opens next; in this league the win brings out the
	// raid, so the table's next button opens the league result screen: its area's bonus (the league
	// was the area's last), then the raid's boss.
	[Fact]
	public void AnOfficialLeagueWinCountsInTheTableAndBringsOutTheRaid()
	{
		using (GameHost host = new GameHost())
		{
			CareerDataManager career = KickOffALeagueMatch(host);
			MatchTests.PlayTheMatch(host);
			Assert.True(MatchData.PlayerScore > MatchData.OpponentScore);
			Assert.Equal(9L, host.Server.State.User["match_point"]);
			Assert.Equal(9, GameStateManager.mUserData.mValue.match_point);

			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_RANKING, 20), "no league table");
			// 4 points and a win before; 7 points put the player above Harbour Town (6).
			Assert.Equal(new[] { 7, 2, 1 }, new[] { career.GetMyPoint(), career.GetMyWin(), career.GetMyRanking() });
			Assert.Equal(7L, ((IDictionary)host.Server.State.List("league_rankings")[0])["point"]);
			// The opponent, Harbour Town, takes the loss in its row.
			LeagueRanking opponent = career.mLeagueRanking.Single(row => row.club_name == "Harbour Town");
			Assert.Equal(new[] { 6, 1, 2 }, new[] { opponent.point, opponent.lose, opponent.ranking });
			Assert.True(career.IsLeagueRaid());

			Assert.True(Program.Command("send LEAGUE_RANKING OnButtonClickOk"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_RESULT, 20), "no league result screen");
			LeagueResultScene result = UnityEngine.Object.FindObjectOfType<LeagueResultScene>();
			Assert.False(result.eCareerRaid.activeSelf);
			Assert.True(Program.Command("send LEAGUE_RESULT OnButtonClickAreaResult"));
			// The area bonus window, then the area's stars.
			for (int i = 0; i < 2; i++)
			{
				host.Frames(60);
				Assert.True(Program.Command("send DialogSecretaryWindow(Clone) OnButtonClick"));
			}
			Assert.True(host.RunUntil(() => result.eCareerRaid.activeSelf, 10), "no raid after the area's bonus");
		}
	}

	// A league match given up at half time (the formation's back button, then Yes): it counts as a
	// loss, as the result screen's save counts one: the third official match, the league's last,
	// ends it with the loss in the player's row of the table (4 points kept) and the win in the
	// opponent's (Harbour Town, 9 points), and the league table opens; the start's match point stays spent.
	[Fact]
	public void ALeagueMatchGivenUpAtHalfTimeCountsAsALoss()
	{
		using (GameHost host = new GameHost())
		{
			CareerDataManager career = KickOffALeagueMatch(host);
			MatchTests.PlayTheFirstHalf(host);

			Assert.True(Program.Command("send Formation/FormationMenu BackToScene"));
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_FORMATION_D_EXIT_MATCH_01")), BaseDialog.Result.Yes);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_RANKING, 20), "no league table after the give-up: " + GameHost.DialogMessage());
			Assert.Equal(new[] { 1, 1, 1, 4 }, new[] { career.GetMyWin(), career.GetMyDraw(), career.GetMyLose(), career.GetMyPoint() });
			Assert.Equal(1L, ((IDictionary)host.Server.State.List("league_rankings")[0])["lose"]);
			Assert.Equal(9, career.mLeagueRanking.Single(row => row.club_name == "Harbour Town").point);
			Assert.Null(host.Server.State["current_league_id"]);
			Assert.Equal(9L, host.Server.State.User["match_point"]);
		}
	}

	// A raid match given up at half time in a session that never read the league's table (a new
	// boot opens the raid screen directly): the give-up's chain reads the league's record, table and
	// next match, and the league's table opens with the player's row, then the league.
	[Fact]
	public void ARaidMatchGivenUpAfterANewBootEndsOnTheLeaguesTable()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			// The area select of an earlier session left the normal area chosen in the save data.
			SaveDataManager.Data.career_select_type = (int)CareerDataManager.Type.NORMAL;
			SaveDataManager.Data.career_select_normal_area = 1;
			OpenRaid(host);
			Assert.True(Program.Command("send CAREER_RAID OnButtonClickGetReady"));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging
				&& !DialogManager.mInstance.IsNetworkAccess));
			MatchTests.PlayTheFirstHalf(host);
			Assert.Null(CareerDataManager.Instance.GetMyRankingData());

			Assert.True(Program.Command("send Formation/FormationMenu BackToScene"));
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FORMATION_D_EXIT_MATCH_02"), "Storm Giants")), BaseDialog.Result.Yes);
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_RANKING), "no league table after the give-up: " + GameHost.DialogMessage());
			Assert.Equal(new[] { 4, 4 }, new[] { CareerDataManager.Instance.GetMyPoint(), CareerDataManager.Instance.mLeagueRanking.Count });

			Assert.True(Program.Command("send LEAGUE_RANKING OnButtonClickOk"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.LEAGUE_SITUATION, 20), "no league after its table");
			Assert.StartsWith("Home Area First League match ", TitleSteps.TextOf("eLeagueStep"));
		}
	}

	// A raid that is no longer open on the server (its stay time ran out after the raid screen
	// opened): the opponent is refused and the raid screen says the raid is over.
	[Fact]
	public void ARaidThatIsNoLongerOpenIsRefusedWithTheRaidOverDialog()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			host.Server.State["challenge_raid"] = new Dictionary<string, object> {
				{ "career_raid_id", 1L }, { "raid_level", 1L }, { "match_point_cost", 1L },
				{ "raid_stay_time", DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") }, { "raid_drops", "000" }, { "win", 0L },
			};
			MessageGetCareerStats stats = host.Send(callback => new MessageGetCareerStats(callback, null));
			SceneChanger.Instance.SceneChange(MenuCommon.SetCareerDataFromApi(stats));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.CAREER_RAID && !SceneChanger.Instance.IsSceneChanging, 10));

			((IDictionary)host.Server.State["challenge_raid"])["raid_stay_time"] = DateTime.UtcNow.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
			SceneChanger.Instance.GetScene(SceneChanger.SceneName.CAREER_RAID).SendMessage("OnButtonClickGetReady");
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null, 10));
			Assert.Equal(TextDataManager.Change("MSG_RAID_D_RETURN"), GameHost.DialogMessage());
			Assert.Null(CareerDataManager.Instance.mOpponentData);
		}
	}

	// Giving up the league being played: the league situation screen's give-up button asks
	// first; the server takes the player out of the league, and the league counts as left.
	[Fact]
	public void GivingUpTheLeagueLeavesItOnTheServer()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OpenLeagueSituation(host);
			Assert.False(CareerDataManager.Instance.mIsLeagueClear);
			SceneChanger.Instance.GetScene(SceneChanger.SceneName.LEAGUE_SITUATION).SendMessage("OnButtonClickGiveUp");
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_GAME_D_RETIRE"), CareerDataManager.Instance.GetLeagueName())), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => CareerDataManager.Instance.mIsLeagueClear, 10));
			Assert.Null(host.Server.State["current_league_id"]);
			Assert.Null(host.Server.State["user_career_league_result"]);
		}
	}

	// A raid match: the raid screen's "get ready" fetches the raid boss club (its team corrected to
	// the club's power), the formation opens and the match is played to its result; its start took
	// the raid's match point, as the client's user shows. The result
	// window's next button finishes it under the boss's transaction key: the win (the scores the
	// provisional save kept) counts in the raid, as the raid screen shows it again. Giving the raid up
	// there asks first; the server closes the raid and the screen says it is given up.
	[Fact]
	public void ARaidWinCountsInTheRaidAndGivingUpTheRaidClosesIt()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OpenRaid(host);
			CareerDataManager career = CareerDataManager.Instance;
			Assert.True(Program.Command("send CAREER_RAID OnButtonClickGetReady"));
			Assert.True(host.RunUntil(() => career.mOpponentData != null, 10));
			Assert.Equal("Storm Giants", career.mOpponentData.user.club_name);
			Assert.Equal(GameStateManager.CareerMatchType.Raid, GameStateManager.mIsCareerMatchType);
			Assert.Equal(1200, career.mOpponentData.user_footballers.Sum(footballer => footballer.GetTotal()));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging
				&& !DialogManager.mInstance.IsNetworkAccess, 10));
			MatchTests.PlayTheMatch(host);
			Assert.True(MatchData.PlayerScore > MatchData.OpponentScore);
			Assert.Equal(9L, host.Server.State.User["match_point"]);
			Assert.Equal(9, GameStateManager.mUserData.mValue.match_point);

			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() != SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging, 20));
			Assert.Equal(1L, ((IDictionary)host.Server.State["challenge_raid"])["win"]);
			EnterRaid(host);
			Assert.Equal(1, career.mCareerStatusResponse.mChallengeRaid.win);

			host.Server.State["current_normal_area_id"] = 2L;
			SceneChanger.Instance.GetScene(SceneChanger.SceneName.CAREER_RAID).SendMessage("OnButtonClickGiveUp");
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_RAID_D_RETIRE"), CareerRaidsDataManager.Get(1).club_name)), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() == TextDataManager.Change("MSG_MATCH_BEFORE_D_RETIRE_02"), 10));
			Assert.Null(host.Server.State["challenge_raid"]);
			Assert.Equal(2, career.mCareerStatusResponse.mCurrentNormalAreaId);
		}
	}

	// Entering a league (the area select's league entry): the league becomes the one played, its
	// record starts with no match played and its table of four clubs from nothing, the player's row
	// first; the career's way back to the league played then opens its situation screen.
	[Fact]
	public void AnEnteredLeagueStartsItsRecordAndTableAfresh()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state["current_league_id"] = null; state["user_career_league_result"] = null; });
			MessageSaveEntryLeague entry = host.Send(callback => new MessageSaveEntryLeague(callback, 1));
			Assert.True(entry.IsSuccess);
			Assert.Equal(new int?[] { 1, 0, 0, 1 }, new int?[] { entry.mUserCareerLeagueResult.career_league_id, entry.mUserCareerLeagueResult.play_now_league, entry.mUserCareerLeagueResult.point, entry.mUserCareerLeagueResult.ranking });
			Assert.Equal(new[] { "0:1", "0:2", "0:3", "0:4" }, entry.mLeagueRankings.Select(row => row.point + ":" + row.ranking).ToArray());

			OpenLeagueSituation(host);
			Assert.Equal(new[] { 1, 0, 1 }, new[] { CareerDataManager.Instance.GetLeagueId(), CareerDataManager.Instance.GetMyPoint(), CareerDataManager.Instance.GetMyRanking() });
		}
	}

	// GAME › CAREER outside a raid: the menu's career panel opens the career screen, whose area
	// select lists its categories (normal and event areas) as panels.
	[Fact]
	public void TheMenusCareerPanelOpensTheAreaSelectWithItsCategories()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			OpenAreaSelect(host);
		}
	}

	// A league's end leaves the player in no area: the area select's World tour panel then leads
	// through the difficulty, the area and the league (each the only panel, its clips ended) to the
	// league's entry, and the league entered opens at its first match. On the way, the Home Area's
	// award button (its area_awards list none) opens the award dialog with no rows; OK closes it.
	[Fact]
	public void AfterTheLeaguesEndTheWorldTourPanelLeadsToTheLeagueEnteredAgain()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state["raid_advents"] = null; });
			// The league's last official match (its third) won, as the result screen saves it.
			Assert.True(host.Send(callback => new MessageFinishedCareerMatch(callback, "key", 1, 1, 5, 0)).IsSuccess);
			CareerAreaSelect select = OpenAreaSelect(host);
			ClipsEnd(host, select);
			string panel = "eAreaObjectPrefab(Clone)@2";
			foreach (string title in new[] { "Choose a difficulty.", "Choose an area.", "Choose a league." })
			{
				Assert.True(Program.Command("send " + panel + " OnClickButton"));
				ClipsEnd(host, select);
				Assert.Equal(title, select.eTitleNameText.text);
				panel = "eAreaObjectPrefab(Clone)@1";
				if (title == "Choose an area.")
				{
					Assert.Equal("Home Area", TitleSteps.TextOf("eAreaObjectPrefab(Clone)/eAreaName"));
					Assert.NotNull(GameObject.Find("eAreaObjectPrefab(Clone)/eAwardButton"));
					Assert.True(Program.Command("send " + panel + " OnClickButtonMission"));
					MissionAwardDialog awards = host.Dialog<MissionAwardDialog>();
					Assert.Equal("Rewards", TitleSteps.TextOf("DialogMissionAward(Clone)/e_TitleText"));
					Assert.Equal(0, awards.e_Content.childCount);
					Assert.True(Program.Command("send DialogMissionAward(Clone) OnButtonClickOk"));
					Assert.True(host.RunUntil(() => awards == null, 10), "the award dialog did not close");
				}
			}
			Assert.True(Program.Command("send " + panel + " OnClickButton"));
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null, 10), "no entry question");
			Assert.StartsWith("Enter First League?", GameHost.DialogMessage());
			host.Press(host.WaitDialog(GameHost.DialogMessage()), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LEAGUE_SITUATION && !SceneChanger.Instance.IsSceneChanging, 20), "no league situation");
			Assert.Equal("Home Area First League match 1/3", TitleSteps.TextOf("eLeagueStep"));
			Assert.Equal(1L, host.Server.State["current_normal_area_id"]);
		}
	}

	// Official and friendly matches: each official match is followed by friendly_game_num
	// friendly ones (here 2); the official match number counts the cycles; the previous match was
	// official one match after each official one (the first match of a league has none before it).
	[Fact]
	public void EveryThirdMatchOfALeagueWithTwoFriendlyMatchesIsOfficial()
	{
		using (GameHost host = new GameHost())
		{
			host.UseTables();
			// play_now_league, official, official match number, previous match official
			int[,] cases = {
				{ 0, 1, 1, 0 },
				{ 1, 0, 1, 1 },
				{ 2, 0, 1, 0 },
				{ 3, 1, 2, 0 },
				{ 4, 0, 2, 1 },
				{ 6, 1, 3, 0 },
			};
			for (int i = 0; i < cases.GetLength(0); i++)
			{
				CareerDataManager career = LeagueOfTwoFriendlyMatches(cases[i, 0]);
				Assert.Equal(cases[i, 1] == 1, career.IsCareerLeagueOfficalGame());
				Assert.Equal(cases[i, 2], career.GetCareerLeagueOfficalGameNum());
				Assert.Equal(cases[i, 3] == 1, career.IsPrevCareerLeagueOfficalGame());
				// 4 official matches, home and away.
				Assert.Equal(8, career.GetCareerLeagueOfficalGameNumMax());
			}
		}
	}

	// The player's standing comes from the league record; without a record, from the player's
	// row (the first) of the league table.
	[Fact]
	public void TheStandingFallsBackToThePlayersRowOfTheTableWithoutARecord()
	{
		using (GameHost host = new GameHost())
		{
			host.UseTables();
			CareerDataManager career = CareerDataManager.Instance;
			career.mUserCareerLeagueResult = null;
			career.mLeagueRanking = new List<LeagueRanking> {
				new LeagueRanking { point = 10, goal_diff = 5, ranking = 3, win = 3, draw = 1, lose = 2 },
				new LeagueRanking { point = 12, goal_diff = 6, ranking = 1, win = 4, draw = 0, lose = 1 },
			};
			Assert.Equal(new[] { 10, 5, 3, 3, 1, 2 }, new[] { career.GetMyPoint(), career.GetMyGoalDiff(), career.GetMyRanking(), career.GetMyWin(), career.GetMyDraw(), career.GetMyLose() });

			career.mUserCareerLeagueResult = new UserCareerLeagueResult { point = 7, ranking = null };
			Assert.Equal(7, career.GetMyPoint());
			Assert.Equal(0, career.GetMyRanking());
		}
	}

	// A league's or area's evaluations: each '1' is a cleared evaluation, read from the right as
	// bits; IsNoFlag reads one position.
	[Theory]
	[InlineData("101", 5)]
	[InlineData("011", 3)]
	[InlineData("000", 0)]
	[InlineData("1", 1)]
	[InlineData(null, 0)]
	public void ClearedEvaluationsReadFromTheRightAsBits(string evaluations, int clear)
	{
		Assert.Equal(clear, CareerDataManager.GetClearParam(evaluations));
	}

	[Theory]
	[InlineData("100", 0, true)]
	[InlineData("100", 1, false)]
	[InlineData("100", 3, false)]
	[InlineData(null, 0, false)]
	public void ADropFlagIsSetWhereItsPositionHoldsAOne(string drops, int position, bool set)
	{
		Assert.Equal(set, CareerDataManager.IsNoFlag(drops, position));
	}

	//------------------------------------------------------------------------------

	/// <summary>
	/// GAME › CAREER's career status, then CareerDataManager.GotoCareerScene to the league being
	/// played (the league situation screen).
	/// </summary>
	static void OpenLeagueSituation(GameHost host)
	{
		MessageGetCareerStats stats = host.Send(callback => new MessageGetCareerStats(callback, null));
		Assert.True(stats.IsSuccess);
		Assert.Equal(SceneChanger.SceneName.CAREER, MenuCommon.SetCareerDataFromApi(stats));
		CareerDataManager.Instance.GotoCareerScene();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.LEAGUE_SITUATION && !SceneChanger.Instance.IsSceneChanging, 10));
	}

	/// <summary>An open raid (career_raids 1) on the server, and the raid screen that the career status leads to.</summary>
	static void OpenRaid(GameHost host)
	{
		host.Server.State["challenge_raid"] = new Dictionary<string, object> {
			{ "career_raid_id", 1L }, { "raid_level", 1L }, { "match_point_cost", 1L },
			{ "raid_stay_time", DateTime.UtcNow.AddHours(1).ToString("yyyy-MM-dd HH:mm:ss") }, { "raid_drops", "000" }, { "win", 0L },
		};
		EnterRaid(host);
	}

	static void EnterRaid(GameHost host)
	{
		MessageGetCareerStats stats = host.Send(callback => new MessageGetCareerStats(callback, null));
		SceneChanger.Instance.SceneChange(MenuCommon.SetCareerDataFromApi(stats));
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.CAREER_RAID && !SceneChanger.Instance.IsSceneChanging, 10));
	}

	/// <summary>GAME › CAREER from TOP: the career screen's area select, with its two category panels.</summary>
	static CareerAreaSelect OpenAreaSelect(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.TOP);
		MenuCommon.Instance.OnButtonClickFooterMenu(0);
		host.Frames(30);
		MenuCommon.Instance.OnButtonClickGame(0);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.CAREER && !SceneChanger.Instance.IsSceneChanging, 20), "no career scene");
		CareerAreaSelect select = UnityEngine.Object.FindObjectOfType<CareerScene>().eCareerAreaSelect;
		Assert.True(host.RunUntil(() => select.eScrollRect.content.childCount == 2, 10));
		return select;
	}

	/// <summary>The area select's clips end (the scroll's and its panels'), as their last events do.</summary>
	static void ClipsEnd(GameHost host, CareerAreaSelect select)
	{
		for (int i = 0; i < 10; i++)
		{
			select.e_ScrollAnimCtrl.OnAnimationFinish();
			foreach (AnimationControler clip in select.eScrollRect.content.GetComponentsInChildren<AnimationControler>())
			{
				clip.OnAnimationFinish();
			}
			host.Frames(10);
		}
	}

	/// <summary>A selected league of 2 friendly matches, 4 official ones, home and away.</summary>
	static CareerDataManager LeagueOfTwoFriendlyMatches(int playNowLeague)
	{
		CareerDataManager career = CareerDataManager.Instance;
		Assert.True(CareerLeaguesDataManager.GetInstance().Setup(
			"id,career_area_id,name,friendly_game_num,official_game_num,home_and_away\n" +
			"7,1,Test League,2,4,1\n", 1));
		career.mSelectTypeNo = (int)CareerDataManager.Type.NORMAL;
		career.mSelectLeagueNo[career.mSelectTypeNo] = 7;
		career.mUserCareerLeagueResult = new UserCareerLeagueResult { career_league_id = 7, play_now_league = playNowLeague };
		return career;
	}
}
