using System.Collections;
using System.Collections.Generic;
using FormationMenu;
using Served = LocalServer.PlayerState;
using UnityEngine;
using Xunit;

public class FormationTests
{
	// The formation screen as the team menu opens it, once its field and bench panels show the deck.
	static FormationEditMenu OpenFormation(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.FORMATION);
		FormationEditMenu edit = UnityEngine.Object.FindObjectOfType<FormationEditMenu>();
		PlayerPanel field = edit.eFieldList.GetComponent<FieldPlayerManager>().ePlayer[1].GetComponent<PlayerPanel>();
		PlayerPanel bench = edit.eBenchList.GetComponent<BenchManager>().ePlayer[1].GetComponent<PlayerPanel>();
		Assert.True(host.RunUntil(() => field.mPlayer != null && bench.mPlayer != null));
		host.Settle();
		return edit;
	}

	// Team edit: a starter dragged onto a substitute's bench panel swaps their places, and the save
	// button saves the deck (MessageSaveUserTeam, after the confirmation); the server and the client
	// hold the new line-up.
	[Fact]
	public void AStarterSwappedWithASubstituteIsSavedInTheDeck()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			FormationEditMenu edit = OpenFormation(host);
			long starterId = GameStateManager.GetTeamData(1).fieldPlayers[3];
			long substituteId = GameStateManager.GetTeamData(1).subPlayers[1];

			Assert.True(Program.Command("drag eFieldList/ePlayer[3] eBenchList/ePlayer[1]"));
			Assert.True(Program.Command("send eStartBtn OnClickSaveBtn"));
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_01")), BaseDialog.Result.Yes);
			host.Settle();

			Assert.NotNull(GameHost.FindDialog(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_05")));
			Assert.Equal(substituteId, GameStateManager.GetTeamData(1).fieldPlayers[3]);
			Assert.Equal(starterId, GameStateManager.GetTeamData(1).subPlayers[1]);
			IDictionary served = Served.Find(host.Server.State.List("user_teams"), "deck_num", 1);
			Assert.Equal(substituteId, Served.Long(served, "user_footballer_id4"));
			Assert.Equal(starterId, Served.Long(served, "user_footballer_id_bench2"));
		}
	}

	// The header's team board shows the shown team's sums (total; base, the total less the bonus; bonus)
	// once the screen has laid the team out, and the new total after a starter swapped with a substitute.
	[Fact]
	public void TheHeadersTeamBoardShowsTheLineUpsTotals()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenFormation(host);
			TeamStatus board = MenuCommon.Instance.eFrontFormation;
			Team team = TeamManager.mInstance.mPlayerTeam;
			int total = team.mTotalParameter;
			Assert.True(host.RunUntil(() => board.eTotalParam.text == total.ToString()));
			Assert.Equal((total - team.mTotalBonus).ToString(), board.eBaseParam.text);
			Assert.Equal("+" + team.mTotalBonus, board.eBonusParam.text);

			Assert.True(Program.Command("drag eFieldList/ePlayer[3] eBenchList/ePlayer[1]"));
			Assert.NotEqual(total, team.mTotalParameter);
			Assert.True(host.RunUntil(() => board.eTotalParam.text == team.mTotalParameter.ToString()));
		}
	}

	// Team edit: the deck switch's right arrow, on a deck that does not exist, offers to make it; yes
	// saves it as a copy of the main deck (MessageSaveUserTeam): the server and the client both hold
	// it, under its default name and with no deck role.
	[Fact]
	public void CreatingADeckSavesACopyOfTheMainDeck()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenFormation(host);
			Assert.True(Program.Command("send eDeckSwitchBtn OnClickDeckRight"));
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_COPY"), new object[] { 2 })), BaseDialog.Result.Yes);
			Assert.True(host.RunUntil(() => GameStateManager.GetTeamData(2) != null));
			host.Settle();

			TeamData main = GameStateManager.GetTeamData(1);
			TeamData copy = GameStateManager.GetTeamData(2);
			Assert.Equal(main.fieldPlayers, copy.fieldPlayers);
			Assert.Equal(main.goalKeeper, copy.goalKeeper);
			Assert.Equal("Team 2", copy.deck_name);
			Assert.False(copy.CheckDeckType(GameConstantDataManager.Get("DECK_TYPE_MAIN").intValue));
			IDictionary served = Served.Find(host.Server.State.List("user_teams"), "deck_num", 2);
			Assert.NotNull(served);
			Assert.Equal(main.goalKeeper, Served.Long(served, "user_footballer_id_keeper"));
		}
	}

	// The deck name button renames the deck: the name typed in its dialog, OK, shows at once on the
	// deck switch's label.
	[Fact]
	public void ARenamedDecksNameIsTheDeckSwitchsLabel()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			FormationEditMenu edit = OpenFormation(host);
			Assert.True(Program.Command("send eTacticalList OnClickDeckName"));
			BaseDialog dialog = host.WaitDialog(TextDataManager.Change("MSG_FORMATION_T_TEAM_NAME"));
			Assert.True(Program.Command("type eInputField First XI"));
			host.Press(dialog, BaseDialog.Result.Ok);

			Assert.Equal("First XI", edit.eDeckSwitchBtn.e_DeckLabel.text);
		}
	}

	// The formation button opens the list of the club's formations (the formation screen's front
	// canvas); the second one chosen sets the team's formation and the button's label, and the save
	// keeps it in the deck.
	[Fact]
	public void AFormationChosenFromTheListIsSavedInTheDeck()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => state.List("user_formations").Add(new Dictionary<string, object> { { "formation_id", 2L } }));
			FormationEditMenu edit = OpenFormation(host);

			Assert.True(Program.Command("send eTacticalList OnClickFormation"));
			Assert.True(host.RunUntil(() => GameObject.Find("FormationItem(Clone)") != null));
			host.Frames(2);
			Assert.NotNull(Program.Find("FormationItem(Clone)@2"));
			Assert.Null(Program.Find("FormationItem(Clone)@3"));
			Assert.True(Program.Command("send FormationItem(Clone)@2 OnClick true"));
			Assert.True(Program.Command("send FormationWindow OnClickClose"));
			host.Frames(2);

			Assert.Null(GameObject.Find("FormationWindow"));
			Assert.Equal(1, TeamManager.mInstance.mPlayerTeam.mSelectedFormationID);
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_FORMATION_B_NOW_FORMATION"), new object[] { Formation.mNames[1] }), edit.eTacticalList.e_FormationBtn.eFormationText.text);
			Assert.True(Program.Command("send eStartBtn OnClickSaveBtn"));
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_01")), BaseDialog.Result.Yes);
			host.Settle();
			Assert.Equal(2, Served.Long(Served.Find(host.Server.State.List("user_teams"), "deck_num", 1), "formation_id"));
		}
	}

	// The formation screen reads the team afresh as it opens (MessageGetUserTeam): a formation the
	// club gained and a deck renamed since the login show in the client's formations and decks; its
	// field and bench panels show the deck, and leaving it puts the bench away.
	[Fact]
	public void TheFormationScreenReadsTheTeamAfresh()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Server.State.List("user_formations").Add(new Dictionary<string, object> { { "formation_id", 2L } });
			Served.Find(host.Server.State.List("user_teams"), "deck_num", 1)["deck_name"] = "Renamed";

			SceneChanger.Instance.SceneChange(SceneChanger.SceneName.FORMATION, true);
			Assert.True(host.RunUntil(() => GameStateManager.GetTeamData(1).deck_name == "Renamed"));

			Assert.Equal(new List<int> { 1, 2 }, GameStateManager.mFomationData.mValue);
			Assert.Equal(host.Server.State.List("user_footballers").Count, GameStateManager.mOwnedFootballerData.mValue.Count);

			// The field's panels and the bench's show the deck's footballers; the formation button
			// names the team's formation.
			FormationEditMenu edit = UnityEngine.Object.FindObjectOfType<FormationEditMenu>();
			PlayerPanel field = edit.eFieldList.GetComponent<FieldPlayerManager>().ePlayer[9].GetComponent<PlayerPanel>();
			PlayerPanel bench = edit.eBenchList.GetComponent<BenchManager>().ePlayer[0].GetComponent<PlayerPanel>();
			Assert.True(host.RunUntil(() => field.mPlayer != null && bench.mPlayer != null));
			Assert.Equal(GameStateManager.GetTeamData(1).fieldPlayers[9], field.mPlayer.mNumberInTheClub);
			Assert.Equal(GameStateManager.GetTeamData(1).subPlayers[0], bench.mPlayer.mNumberInTheClub);
			string formation = Formation.mNames[TeamManager.mInstance.mPlayerTeam.mSelectedFormationID];
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_FORMATION_B_NOW_FORMATION"), new object[] { formation }), edit.eTacticalList.e_FormationBtn.eFormationText.text);

			// Leaving the screen resets its panels and puts the bench away.
			host.Enter(SceneChanger.SceneName.TOP);
			Assert.False(edit.eBenchList.GetComponent<BenchManager>().eBenchObject.activeSelf);
		}
	}

	// The formation screen's sub-menu (its menu button) opens over the screen; once the screen has
	// faded in, the back key closes it.
	[Fact]
	public void TheBackKeyClosesTheSubMenu()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			FormationEditMenu edit = OpenFormation(host);
			Assert.True(host.RunUntil(() => !Fader.Instance.IsFade()));
			Assert.True(Program.Command("send FormationMenu OnClickSubMenu"));
			host.Frames(2);
			Assert.True(edit.eSubMenu.gameObject.activeInHierarchy);

			Assert.True(Program.Command("back"));
			host.Frames(2);

			Assert.False(edit.eSubMenu.gameObject.activeInHierarchy);
		}
	}

	// The formation screen's regulation list: the regulation button reads the career status
	// (MessageGetCareerStats) and the leagues of each open area (MessageGetCareerLeagues), and the list
	// shows the rule of the career league (area 1) after the running cups' (the regulation cup's; the
	// normal cup has none).
	[Fact]
	public void TheRegulationListShowsTheCareerLeaguesRuleWithTheRunningCups()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FORMATION);
			TacticalManager tactical = UnityEngine.Object.FindObjectOfType<FormationEditMenu>().eTacticalList;
			// The screen has set its tactical list up for the deck edit (its edit button shows).
			Assert.True(host.RunUntil(() => tactical.eStartBtn.eButtons[(int)FormationMenu.Type.Edit].gameObject.activeSelf));
			host.Settle();

			tactical.gameObject.SendMessage("OnClickRegulationBtn");
			Assert.True(host.RunUntil(() => tactical.eRegWindow != null && tactical.eRegWindow.eMessage.text != null));

			string text = tactical.eRegWindow.eMessage.text;
			Assert.Equal("\n" + TextDataManager.Change("MSG_FORMATION_D_REGULATION_26") + "Rarity 2 or lower" + "Five footballers of one club at most", text);
		}
	}

	// A line-up one starter short, as he is studying abroad (footballer 5 starts in the main deck):
	// after a change by hand the save button's regulation check refuses the deck, with no
	// confirmation, and nothing is sent.
	[Fact]
	public void ALineUpWithAStarterAbroadIsNotSaved()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => Served.Find(state.List("user_footballers"), "id", 5)["other_abroad"] = 1L);
			OpenFormation(host);
			long substituteId = GameStateManager.GetTeamData(1).subPlayers[1];

			Assert.True(Program.Command("drag eFieldList/ePlayer[1] eBenchList/ePlayer[1]"));
			Assert.True(TeamManager.mInstance.mEditTeam.m_IsEditing);
			Assert.True(Program.Command("send eStartBtn OnClickSaveBtn"));
			host.Settle();

			Assert.Null(GameHost.DialogMessage());
			IDictionary served = Served.Find(host.Server.State.List("user_teams"), "deck_num", 1);
			Assert.Equal(substituteId, Served.Long(served, "user_footballer_id_bench2"));
			Assert.Equal(substituteId, GameStateManager.GetTeamData(1).subPlayers[1]);
		}
	}

	// The deck regulation the save and the entries check: a keeper and ten field players, none of
	// the starters away on a trade or studying abroad (footballer 1 keeps goal, 5 starts).
	[Theory]
	[InlineData("complete", true)]
	[InlineData("no keeper", false)]
	[InlineData("a field player missing", false)]
	[InlineData("a starter on a trade", false)]
	[InlineData("a starter abroad", false)]
	[InlineData("a reserve on a trade", true)]
	public void ADeckNeedsAFullLineUpPresent(string deck, bool valid)
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				IDictionary starter = Served.Find(state.List("user_footballers"), "id", 5);
				IDictionary reserve = Served.Find(state.List("user_footballers"), "id", 8);
				if (deck == "a starter on a trade") { starter["other_trade"] = 1L; }
				if (deck == "a starter abroad") { starter["other_abroad"] = 1L; }
				if (deck == "a reserve on a trade") { reserve["other_trade"] = 1L; }
			});
			EditTeamData edit = TeamManager.mInstance.mEditTeam;
			edit.ChangeCurrentDeck(EditTeamData.SelectType.MAIN);
			if (deck == "no keeper") { edit.m_CurrentTeamData.goalKeeper = 0; }
			if (deck == "a field player missing") { edit.m_CurrentTeamData.fieldPlayers[9] = 0; }

			DeckRegulation regulation = new DeckRegulation();
			regulation.Setup(false);

			Assert.Equal(valid, regulation.IsValid());
		}
	}
}
