using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Network;
using UnionCup;
using UnityEngine;
using Xunit;

/// <summary>Union cup (GAME › UNION).</summary>
public class UnionCupTests
{
	/// <summary>The union of the seed ("guilds"), whose union cup is on its third day.</summary>
	const long HARBOUR_UNION = 7;

	// The union cup of the player's union: GAME › UNION's way in (master check, union cup info)
	// opens the union cup menu with the union, the day of the cup and the player's matches today;
	// its ranking (the union with the 400 points its matches saved), "get ready", the next game's
	// opponent, the match screen's start button and the formation's, whose kick-off takes the
	// schedule's 10 union points.
	[Fact]
	public void TheUnionCupOfThePlayersUnionOpensOnItsCurrentDay()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["guild_point"] = 50L; ((IDictionary)((IDictionary)((IDictionary)state["guild_cups"])["7"])["current_guild_cup_result"])["total_guild_get_point"] = 400L; });
			host.Server.State.User["guild_id"] = HARBOUR_UNION;
			UnionCupDataManager union = UnionCupDataManager.GetInstance();
			union.GoToUnionCupSceneFromMenu();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));

			Messanger messanger = union.mMessanger;
			Assert.Equal(StatusCode.SUCCESS, messanger.mStatusCode);
			Assert.Equal("Harbour Union", messanger.mGuild.guild_name);
			Assert.Equal(1, messanger.mCurrentGuildCupScheduleId);
			Assert.Equal(3, union.GetGuildCupDay());
			// Two matches played today (the third day's first and second points).
			Assert.Equal(2, messanger.GetMatchCount());
			Assert.Equal(200, messanger.GetCurrentGetPoint());
			Assert.Equal(1, messanger.mMineGuildCupMember.in_guild_ranking);

			// The ranking button: the cup's union standings, a row a union, take the place of the menu.
			GuildCupTopMenuScene top = UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>();
			top.ClickRanking();
			Assert.True(host.RunUntil(() => !top.eUnionMainObj.activeSelf, 10));
			UnionCupRanking standings = UnityEngine.Object.FindObjectOfType<UnionCupRanking>();
			Assert.Equal(new[] { "1", "Bay Union", "420", "2", "Harbour Union", "400", "3", "Hill Union", "380" }, standings.eContent.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray());

			// "Get ready", then the next game: the day's opponent is fetched for the match.
			top.ClickGetReady();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_USER_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			UnityEngine.Object.FindObjectOfType<UnionCupUserMenu>().ClickNextGame();
			Assert.True(host.RunUntil(() => messanger.mOpponent != null && !messanger.IsConnect(), 10));
			host.Settle();
			Assert.Equal("Bay Rangers", UnionCupDataManager.mOpponent.other_user.club_name);
			Assert.Equal(1, UnionCupDataManager.mOpponentGuildRanking);
			Assert.Equal(150, UnionCupDataManager.mOpponentWeekMaxPoint);
			Assert.Equal(3, UnionCupDataManager.mMatchCount);
			Assert.Equal(messanger.mTransactionKey, UnionCupDataManager.mTransactionKey);

			// The match screen's win bonus: the opponent (level 3) is two levels above the player (level 1).
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging, 10));
			MatchScene match = UnityEngine.Object.FindObjectOfType<MatchScene>();
			Assert.Equal("Level bonus +20", match.m_MatchObject.m_LvBonus.e_Text.text);

			// Its start button (the union points it costs are there): the union helpers of the match,
			// each with the footballer lent, then the formation.
			host.Settle();
			match.GoToFormationScene();
			Assert.True(host.RunUntil(() => GameStateManager.mCurrentCupData.cup_helpers != null, 10));
			CupHelper helper = Assert.Single(GameStateManager.mCurrentCupData.cup_helpers);
			Assert.Equal(new object[] { "Union Chief", 9008L }, new object[] { helper.other_user.club_name, helper.user_footballer.id });
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.FORMATION && !SceneChanger.Instance.IsSceneChanging
				&& TeamManager.FindOpposingTeam != null && TeamManager.FindOpposingTeam.mTeamSetUp && !DialogManager.mInstance.IsNetworkAccess, 10));
			TitleSteps.Frames(host, 30);
			Assert.True(Program.Command("send eStartBtn OnClickGameStartBtn"));
			Assert.True(host.RunUntil(() => GameStateManager.mUserData.mValue.guild_point == 40, 10), "the kick-off took no union points");
			Assert.Equal(40L, host.Server.State.User["guild_point"]);
		}
	}

	// A union cup match: GAME › UNION, "get ready" and the next game open the match screen; its
	// start button opens the formation and the match is played to its result. The result window's
	// next button shows the union score window, whose counters run from the day's and the week's points
	// before the match to those after it (the server counts the match: a win over the stronger Bay
	// Rangers earns 100 and the level bonus of 20); its next button goes back to the user menu,
	// where the match counts in the day's three; the next game's match ends in its result window too.
	[Fact]
	public void AUnionCupMatchIsPlayedAndItsPointsCountForTheDay()
	{
		using (GameHost host = new GameHost())
		{
			// The player's footballers trained beyond their master's abilities, so the club wins.
			host.Server.State.List("user_footballers").ForEach(footballer => ((IDictionary)footballer)["ability_finish"] = 50L);
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["guild_id"] = HARBOUR_UNION; state.User["guild_point"] = 50L; });
			OpenTheMatchScreen(host);
			MatchTests.KickOff(host);
			MatchTests.PlayTheMatch(host);
			Assert.True(MatchData.PlayerScore > MatchData.OpponentScore);

			Assert.True(Program.Command("send e_ResultWindowManager PushNextButton"));
			UnionScoreResultWindow score = null;
			Assert.True(host.RunUntil(() => (score = UnityEngine.Object.FindObjectOfType<UnionScoreResultWindow>()) != null && score.IsAnimEnd(), 10), "no union score window");
			Assert.Equal(new[] { "320", "320" }, new[] { score.e_ScoreEffect.e_Target.text, score.e_TotalScoreEffect.e_Target.text });
			Assert.True(Program.Command("send e_ResultWindowManager PushNextOnUnionScoreResultWindow"));
			Assert.True(TitleSteps.WaitForScene(host, SceneChanger.SceneName.UNION_CUP_USER_MENU, 20), "not back at the user menu");
			Messanger messanger = UnionCupDataManager.GetInstance().mMessanger;
			Assert.Equal(new[] { 3, 320 }, new[] { messanger.GetMatchCount(), messanger.GetCurrentGetPoint() });

			// The visit's second match ends in its result window too (the match screen stayed loaded).
			UnityEngine.Object.FindObjectOfType<UnionCupUserMenu>().ClickNextGame();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade(), 10));
			MatchTests.KickOff(host);
			MatchTests.PlayTheMatch(host);
		}
	}

	// Changing the union cup's opponent: GAME › UNION, "get ready", the next game opens the match
	// screen against the day's opponent; its change button, confirmed, pays GUILD_CUP_CHANGE_COST
	// union points (1 of the player's 1) and brings another opponent. With no points left the
	// button is locked: it tells the player so, and nothing is asked of the server.
	[Fact]
	public void TheUnionCupsOpponentIsChangedForUnionPoints()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["guild_id"] = HARBOUR_UNION; state.User["guild_point"] = 1L; });
			MatchScene match = OpenTheMatchScreen(host);
			Assert.Equal("Bay Rangers", match.m_CommonObject.m_Opponent.m_Name.e_Text.text);

			match.OnButtonClickChangeOpponent();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPKICKOFFBEFORE3), 1, 0, "Union Point")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPKICKOFFBEFORE1), 1, 0, "Union Point")), BaseDialog.Result.Ok);
			Assert.Equal("Cove United", match.m_CommonObject.m_Opponent.m_Name.e_Text.text);
			Assert.Equal(0L, host.Server.State.User["guild_point"]);

			match.OnButtonClickChangeOpponent();
			host.Press(host.WaitDialog(TextDataManager.Change(TextDataManager.GUILDCUP_D_GUILDCUPUSERMAIN3)), BaseDialog.Result.Ok);
			Assert.Equal("Cove United", match.m_CommonObject.m_Opponent.m_Name.e_Text.text);

			// Back at the cup top, its ranking's request runs alone: the change's callback does not
			// start on the match screen, which is no longer shown.
			List<string> errors = new List<string>();
			Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) { errors.Add(text); } };
			Application.logMessageReceived += log;
			UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			GuildCupTopMenuScene top = UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>();
			top.ClickRanking();
			Assert.True(host.RunUntil(() => !top.eUnionMainObj.activeSelf, 10));
			Application.logMessageReceived -= log;
			Assert.Empty(errors);
		}
	}

	// The union cup's rematch: with the day's five matches played, the user menu's reset asks for a
	// union whistle; without one it offers the shop (declined here). With one, confirmed, the
	// whistle is used and the day's matches start again: the menu opens again with none played.
	[Fact]
	public void AUnionWhistleStartsTheDaysMatchesAgain()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => {
				GameHost.SeenEveryGuide(state);
				state.User["guild_id"] = HARBOUR_UNION;
				IDictionary result = (IDictionary)((IDictionary)((IDictionary)state["guild_cups"])["7"])["current_user_guild_cup_result"];
				result["day_3_get_points"] = new Dictionary<string, object> { { "get_point_1st", 120L }, { "get_point_2nd", 80L }, { "get_point_3rd", 60L }, { "get_point_4th", 40L }, { "get_point_5th", 20L } };
			});
			UnionCupDataManager union = UnionCupDataManager.GetInstance();
			union.GoToUnionCupSceneFromMenu();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>().ClickGetReady();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_USER_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			host.Settle();
			Assert.Equal(5, union.mMessanger.GetMatchCount());

			UnionCupUserMenu menu = UnityEngine.Object.FindObjectOfType<UnionCupUserMenu>();
			menu.ClickReset();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK2"), "Union Whistle")), BaseDialog.Result.No);

			host.Server.State.AddItem(33, 1, 17);
			menu.ClickReset();
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN1"), "Union Whistle", 5, 1)), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(string.Format(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPUSERMAIN2"), 1, 0, "Union Whistle")), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_USER_MENU && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade(), 10));
			Assert.Equal(0, union.mMessanger.GetMatchCount());
			Assert.Null(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", 33));
		}
	}

	// The union's helpers for the union cup: the user menu's helper (dispatch) button opens the rental
	// scene's union helper window, which lists the union's helpers with their footballers; one
	// chosen and saved, the server keeps it (manual mode) and the window, opened again, marks it.
	// Once the player is out of the union, the window says the player must join one and closes.
	[Fact]
	public void AUnionHelperIsChosenForTheUnionCup()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); state.User["guild_id"] = HARBOUR_UNION; });
			UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>().ClickGetReady();
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_USER_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
			host.Settle();
			UnionCupUserMenu menu = UnityEngine.Object.FindObjectOfType<UnionCupUserMenu>();

			RentalPlayerSetting.GuildHelperWindow window = OpenTheUnionHelperWindow(host, menu);
			Assert.Equal(new[] { "Union Chief", "Player Anchor", "" }, HelperRow(window));
			window.OnClickHelper(0);
			Assert.Equal(TextDataManager.Change("MSG_HELPER_T_GUILDHELPERSELECT"), HelperRow(window)[2]);
			window.OnClickSave();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_HELPER_D_GUILDHELPERSAVE")), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));
			Assert.Equal(new object[] { 1L, 6L }, new object[] { host.Server.State["guild_manual_mode"], host.Server.State["guild_cup_helper_user_id_1"] });

			host.Frames(5);
			window = OpenTheUnionHelperWindow(host, menu);
			Assert.Equal(TextDataManager.Change("MSG_HELPER_T_GUILDHELPERSELECT"), HelperRow(window)[2]);
			RentalPlayer.GetScene().OnButtonClickClose();
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));

			host.Frames(5);
			host.Server.State.User["guild_id"] = 0L;
			menu.ClickDispatcher();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_HELPER_D_GUILDHELPER5")), BaseDialog.Result.Ok);
			Assert.True(host.RunUntil(() => !RentalPlayer.IsActive(), 10));
		}
	}

	// The user menu's helper (dispatch) button: the rental scene's union helper window, once it has
	// listed the helpers.
	static RentalPlayerSetting.GuildHelperWindow OpenTheUnionHelperWindow(GameHost host, UnionCupUserMenu menu)
	{
		menu.ClickDispatcher();
		Assert.True(host.RunUntil(() => RentalPlayer.IsActive() && UnityEngine.Object.FindObjectOfType<RentalPlayerSetting.GuildHelperWindow>() != null, 10));
		RentalPlayerSetting.GuildHelperWindow window = UnityEngine.Object.FindObjectOfType<RentalPlayerSetting.GuildHelperWindow>();
		Assert.True(host.RunUntil(() => window.eContent.childCount == 0, 10));
		Assert.True(host.RunUntil(() => window.eContent.childCount == 1, 10));
		return window;
	}

	static string[] HelperRow(RentalPlayerSetting.GuildHelperWindow window)
	{
		return window.eContent.GetChild(window.eContent.childCount - 1).GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray();
	}

	// GAME › UNION's way in, "get ready" and the next game: the match screen against the day's opponent.
	static MatchScene OpenTheMatchScreen(GameHost host)
	{
		UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
		UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>().ClickGetReady();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_USER_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
		UnityEngine.Object.FindObjectOfType<UnionCupUserMenu>().ClickNextGame();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.MATCH && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade(), 10));
		host.Settle();
		return UnityEngine.Object.FindObjectOfType<MatchScene>();
	}

	/// <summary>A member of Harbour Union who has seen every guide: the union cup menu, as GAME › UNION CUP opens it.</summary>
	static GuildCupTopMenuScene OpenTheCupTop(GameHost host)
	{
		host.LogIn(GameHost.SeenEveryGuide);
		host.Server.State.User["guild_id"] = HARBOUR_UNION;
		UnionCupDataManager.GetInstance().GoToUnionCupSceneFromMenu();
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.UNION_CUP_TOP_MENU && !SceneChanger.Instance.IsSceneChanging, 10));
		host.Settle();
		return UnityEngine.Object.FindObjectOfType<GuildCupTopMenuScene>();
	}

	// The union cup menu's member ranking: a member's row, tapped, opens that club's information.
	[Fact]
	public void AMemberRankingRowTappedOpensTheClubsInformation()
	{
		using (GameHost host = new GameHost())
		{
			UnionCupMemberPanel[] rows = OpenTheCupTop(host).eUnionMainObj.GetComponentsInChildren<UnionCupMemberPanel>();
			EngineHost.Tap(rows[1].gameObject);
			Assert.True(host.RunUntil(() => ClubInformation.IsInstance && ClubInformation.Instance.gameObject.activeSelf, 10));
			Assert.Equal("Union Chief", ClubInformation.Instance.e_BasicInfoPanel.e_TextClubNameValue.text);
			Assert.Equal("Lv 4 (exp 0/400)", ClubInformation.Instance.e_BasicInfoPanel.e_TextLevelValue.text);
		}
	}

	// The union cup menu's score panel: its union ranking button, tapped, opens the unions' ranking
	// in place of the menu.
	[Fact]
	public void TheScorePanelsRankingButtonTappedOpensTheUnionsRanking()
	{
		using (GameHost host = new GameHost())
		{
			GuildCupTopMenuScene top = OpenTheCupTop(host);
			TitleSteps.Click("eUnionCupSituationPrefab(Clone)/eUnionCupSituationScore/eUnionRankingButton/button");
			Assert.True(host.RunUntil(() => !top.eUnionMainObj.activeSelf, 10));
			UnionCupRanking standings = UnityEngine.Object.FindObjectOfType<UnionCupRanking>();
			Assert.Equal(new[] { "1", "Bay Union", "420", "2", "Hill Union", "380", "3", "Harbour Union", "350" }, standings.eContent.GetComponentsInChildren<UnityEngine.UI.Text>().Select(text => text.text).ToArray());
		}
	}

	// The union cup while the player is in no union: the union cup is refused and the player is
	// told to join a union first.
	[Fact]
	public void TheUnionCupOutsideAUnionIsRefusedWithTheJoinAUnionDialog()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			UnionCupDataManager union = UnionCupDataManager.GetInstance();
			union.GoToUnionCupSceneFromMenu();
			Assert.True(host.RunUntil(() => GameHost.DialogMessage() != null, 10));
			Assert.Equal(TextDataManager.Change("MSG_GUILDCUP_D_GUILDCUPBEFORE1"), GameHost.DialogMessage());
			Assert.Equal(StatusCode.GUILD_NOT_BELONG, union.mMessanger.mStatusCode);
			Assert.True(union.mMessanger.mNotBelong);
			Assert.Null(union.mMessanger.mGuild);
			Assert.NotEqual(SceneChanger.SceneName.UNION_CUP_TOP_MENU, SceneChanger.Instance.GetNowScene());
		}
	}

	// The day of a union cup: the day whose window holds now, or the day whose end it follows
	// until the next day starts; none before the first day or after the last; day 1 without a
	// schedule.
	[Fact]
	public void TheDayOfAUnionCupIsTheDayWhoseWindowOrFollowingGapHoldsNow()
	{
		using (GameHost host = new GameHost())
		{
			DateTime now = DateTime.UtcNow;
			Assert.True(GuildCupSchedulesDataManager.GetInstance().Setup(
				"id,name,time_zone_type," + DayColumns() + "\n" +
				Schedule(1, now.AddDays(-1).AddHours(-2)) + "\n" +
				Schedule(2, now.AddDays(-3).AddMinutes(30)) + "\n" +
				Schedule(3, now.AddDays(-6).AddHours(-2)) + "\n" +
				Schedule(4, now.AddHours(2)) + "\n" +
				Schedule(5, now.AddDays(-8)) + "\n", 1));
			Messanger messanger = new Messanger();
			// Windows of 23 hours, one a day (UTC): now is in day 2's window, in the hour between
			// day 3 and day 4, in day 7's window; before day 1; after day 7.
			Assert.Equal(2, messanger.GetGuildCupDay(1));
			Assert.Equal(3, messanger.GetGuildCupDay(2));
			Assert.Equal(7, messanger.GetGuildCupDay(3));
			Assert.Equal(0, messanger.GetGuildCupDay(4));
			Assert.Equal(0, messanger.GetGuildCupDay(5));
			Assert.Equal(1, messanger.GetGuildCupDay(0));
		}
	}

	// The bonus of a union cup win by the level gap: a stronger opponent's gap, in whole units
	// rounded up and capped at the highest bonus, picks GUILD_CUP_MATCH_LEVEL_DIFF_WIN_n; a
	// weaker one gives the WIN_0 bonus.
	[Fact]
	public void AWinOverAStrongerOpponentEarnsTheBonusOfItsLevelGap()
	{
		using (GameHost host = new GameHost())
		{
			Assert.True(GameConstantDataManager.GetInstance().Setup(
				"name,value\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_UNIT,5\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_MAX,40\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_0,0\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_1,10\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_2,20\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_3,30\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_4,40\n" +
				"GUILD_CUP_MATCH_LEVEL_DIFF_WIN_5,50\n", 1));
			Assert.Equal(0, UnionCupDataManager.GetWinLvBonus(20, 10));
			Assert.Equal(0, UnionCupDataManager.GetWinLvBonus(20, 20));
			Assert.Equal(10, UnionCupDataManager.GetWinLvBonus(20, 21));
			Assert.Equal(10, UnionCupDataManager.GetWinLvBonus(20, 25));
			Assert.Equal(20, UnionCupDataManager.GetWinLvBonus(20, 26));
			Assert.Equal(50, UnionCupDataManager.GetWinLvBonus(20, 50));
			Assert.Equal(50, UnionCupDataManager.GetWinLvBonus(1, 99));
		}
	}

	//------------------------------------------------------------------------------

	static string DayColumns()
	{
		List<string> columns = new List<string>();
		for (int day = 1; day <= 7; day++)
		{
			columns.Add("day_" + day + "_start_at");
			columns.Add("day_" + day + "_end_at");
		}
		return string.Join(",", columns);
	}

	/// <summary>A schedule of seven daily windows of 23 hours from the first day's start.</summary>
	static string Schedule(int id, DateTime firstDay)
	{
		List<string> cells = new List<string> { id.ToString(), "Union Week " + id, "0" };
		for (int day = 0; day < 7; day++)
		{
			cells.Add(firstDay.AddDays(day).ToString("yyyy-MM-dd HH:mm:ss"));
			cells.Add(firstDay.AddDays(day).AddHours(23).ToString("yyyy-MM-dd HH:mm:ss"));
		}
		return string.Join(",", cells);
	}
}
