using System.Collections;
using System.Linq;
using Network;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class ScoutTests
{
	internal const int CLUB_SCOUT = 1;
	const int PREMIUM_SCOUT = 4;

	// The scout screen, entered from the menus once the club's team is set up, at its top with a
	// panel for each scout.
	internal static ScoutScene OpenScout(GameHost host)
	{
		Assert.True(host.RunUntil(() => TeamManager.mInstance.mPlayerTeam != null && TeamManager.mInstance.mPlayerTeam.mTeamSetUp, 20));
		host.Enter(SceneChanger.SceneName.SCOUT);
		ScoutScene scout = SceneChanger.Instance.GetScene(SceneChanger.SceneName.SCOUT).GetComponent<ScoutScene>();
		Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Scout.TopButton>().Any(panel => panel.gameObject.activeInHierarchy), 20), "no scout listed");
		return scout;
	}

	// The scout's panel on the top, then the detail page's draw button, confirmed.
	internal static void Draw(GameHost host, ScoutScene scout, int scheduleId)
	{
		Scout.TopButton panel = UnityEngine.Object.FindObjectsOfType<Scout.TopButton>().First(button => button.gameObject.activeInHierarchy
			&& scout.GetMessanger().mUserGachas[button.m_Index].gacha_schedule_id == scheduleId);
		panel.ClickScoutButton();
		Assert.True(host.RunUntil(() => scout.GetScoutDetail() != null && scout.GetScoutDetail().gameObject.activeInHierarchy, 20), "no detail page");
		host.Frames(2);
		scout.GetScoutDetail().ClickScoutButton();
		string check = TextDataManager.Change("MSG_GACHA_D_CHECK18");
		host.Press(host.Dialog<BaseDialog>(d => d.GetMessage().StartsWith(check.Substring(0, check.IndexOf('{')))), BaseDialog.Result.Yes);
	}

	// The direction scenes play (their skip button ends them) and the result screen shows (with no
	// step's message: the scouts here have none).
	internal static Scout.ScoutResult Result(GameHost host, ScoutScene scout)
	{
		ScoutDirectorController director = null;
		Assert.True(host.RunUntil(() => (director = UnityEngine.Object.FindObjectOfType<ScoutDirectorController>()) != null && director.gameObject.activeInHierarchy, 20), "no direction");
		host.Frames(40);
		director.ClickSkipButton();
		Assert.True(host.RunUntil(() => scout.IsScoutResult(), 10), "no result");
		return scout.GetScoutResult();
	}

	// Scout: the club scout drawn from the scout screen (its panel, the detail's draw button, the
	// confirmation; MessagePlayGacha), its direction scenes and result: the drawn footballer joins the
	// club on the server and in the client, and sits on the bench's first free slot, the fourth (the
	// seed's deck with its fourth and fifth bench slots empty, user_footballer_id_bench4 and 5 0); the
	// result's scout button draws again, and that footballer takes the fifth: the formation screen's
	// bench panels show them. A third draw, with 50 game points left for a scout of 100, is refused by
	// the screen: its shortage message, nothing sent.
	[Fact]
	public void AScoutDrawnTwiceFromTheScreenIsRefusedForWantOfPoints()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				state.User["game_point"] = 250L;
				IDictionary deck = Served.Find(state.List("user_teams"), "deck_num", 1);
				deck["user_footballer_id_bench4"] = 0L;
				deck["user_footballer_id_bench5"] = 0L;
			});
			int owned = GameStateManager.mOwnedFootballerData.mValue.Count;
			ScoutScene scout = OpenScout(host);

			Draw(host, scout, CLUB_SCOUT);
			Scout.ScoutResult result = Result(host, scout);
			GachaResult drawn = Assert.Single(scout.GetMessanger().mGachaResults);
			Assert.Equal(owned + 1, GameStateManager.mOwnedFootballerData.mValue.Count);
			long first = GameStateManager.mOwnedFootballerData.mValue.Values.Last().id;
			Assert.Equal(drawn.target_value, GameStateManager.mOwnedFootballerData.mValue.Values.Last().footballer_id);
			Assert.Equal(150, Served.Long(host.Server.State.User, "game_point"));

			result.ClickScoutButton();
			string check = TextDataManager.Change("MSG_GACHA_D_CHECK18");
		host.Press(host.Dialog<BaseDialog>(d => d.GetMessage().StartsWith(check.Substring(0, check.IndexOf('{')))), BaseDialog.Result.Yes);
			result = Result(host, scout);
			Assert.Equal(owned + 2, host.Server.State.List("user_footballers").Count);
			Assert.Equal(owned + 2, GameStateManager.mOwnedFootballerData.mValue.Count);
			long second = GameStateManager.mOwnedFootballerData.mValue.Values.Last().id;
			Assert.Equal(50, GameStateManager.mUserData.mValue.game_point);

			result.ClickScoutButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_COMMON_D_SHORTAGE_MONEY")), BaseDialog.Result.Ok);
			host.Settle();
			Assert.Equal(owned + 2, host.Server.State.List("user_footballers").Count);
			Assert.Equal(50, Served.Long(host.Server.State.User, "game_point"));

			host.Enter(SceneChanger.SceneName.FORMATION);
			GameObject[] bench = UnityEngine.Object.FindObjectOfType<FormationMenu.FormationEditMenu>().eBenchList.GetComponent<BenchManager>().ePlayer;
			PlayerPanel fourth = bench[3].GetComponent<PlayerPanel>(), fifth = bench[4].GetComponent<PlayerPanel>();
			Assert.True(host.RunUntil(() => bench.All(panel => panel.GetComponent<PlayerPanel>().mPlayer != null), 20), "a bench panel shows nobody");
			Assert.Equal(new[] { first, second }, new[] { fourth.mPlayer.mNumberInTheClub, fifth.mPlayer.mNumberInTheClub });
		}
	}

	// A scout with retries (the premium scout): its draw stays pending on the server; the result's
	// retry button draws again in the same transaction without paying (the result tells the retries
	// left), and its OK takes the draw (MessageCancelRetryGacha): only then does the footballer join
	// the club.
	[Fact]
	public void APremiumScoutIsTakenOnlyWhenItsResultIsAccepted()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			int owned = GameStateManager.mOwnedFootballerData.mValue.Count;
			long points = Served.Long(host.Server.State.User, "game_point");
			ScoutScene scout = OpenScout(host);

			Draw(host, scout, PREMIUM_SCOUT);
			Scout.ScoutResult result = Result(host, scout);
			Assert.NotNull(host.Server.State["retry_gacha_status"]);
			Assert.Equal(owned, host.Server.State.List("user_footballers").Count);

			result.ClickRetryButton();
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_GACHA_D_CHECK10"), new object[] { 3 })), BaseDialog.Result.Yes);
			result = Result(host, scout);
			Assert.Equal(1, scout.GetMessanger().mRetryNum);
			Assert.Equal("Retries left: 2", result.eTextRetry.text);
			GachaResult drawn = Assert.Single(scout.GetMessanger().mGachaResults);

			result.ClickOkButton();
			Assert.True(host.RunUntil(() => host.Server.State["retry_gacha_status"] == null && GameStateManager.mOwnedFootballerData.mValue.Count == owned + 1, 20), "the draw was not taken");
			Assert.Equal(drawn.target_value, GameStateManager.mOwnedFootballerData.mValue.Values.Last().footballer_id);
			Assert.Equal(owned + 1, host.Server.State.List("user_footballers").Count);
			Assert.Equal(points - 100, Served.Long(host.Server.State.User, "game_point"));
		}
	}

	// A footballer's scout result (the premium scout's, with its Keep) shows the footballer's buttons
	// only: none of the item result's buttons.
	[Fact]
	public void AFootballersScoutResultShowsNoItemResultButton()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			ScoutScene scout = OpenScout(host);

			Draw(host, scout, PREMIUM_SCOUT);
			Scout.ScoutResult result = Result(host, scout);

			Scout.ScoutResult.ResultButton item = result.eResultButtonItem;
			Assert.DoesNotContain(new Component[] { item.buttonScout, item.buttonOK, item.buttonRelease, item.buttonRetry, item.buttonBox, item.buttonList, item.buttonQuit }, button => button.gameObject.activeInHierarchy);
			Assert.True(result.eResultButtonPlayer.buttonOK.gameObject.activeInHierarchy);
		}
	}

	// An item's draw (the club scout's pool left with its Coach alone): its direction scenes play and
	// end by themselves, with no tap of the skip, and the result shows.
	[Fact]
	public void AnItemsScoutDirectionEndsWithoutATap()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => { GameHost.SeenEveryGuide(state); Served.ListOf((IDictionary)((IDictionary)state["gacha_pool"])["1"], "units").RemoveRange(0, 20); });
			ScoutScene scout = OpenScout(host);

			Draw(host, scout, CLUB_SCOUT);
			Assert.True(host.RunUntil(() => scout.IsScoutResult(), 60), "the direction did not end");
			Assert.Equal(ScoutScene.TargetTypeItem, Assert.Single(scout.GetMessanger().mGachaResults).target_type);
		}
	}

	// The scout history (the top's history panel, MessageGetGachaHistories): the draws made, newest
	// first (the club scout's, then the premium scout's, kept), each with its scout, what it gave, its
	// cost and date, on the first of one page.
	[Fact]
	public void TheScoutHistoryListsTheDrawsNewestFirst()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			ScoutScene scout = OpenScout(host);
			Draw(host, scout, CLUB_SCOUT);
			Scout.ScoutResult result = Result(host, scout);
			string club = PcFootballerDataManager.Get(Assert.Single(scout.GetMessanger().mGachaResults).target_value).name;
			result.ClickQuitButton();
			Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<Scout.TopButton>().Any(panel => panel.gameObject.activeInHierarchy), 20), "no scout top");
			Draw(host, scout, PREMIUM_SCOUT);
			result = Result(host, scout);
			string premium = PcFootballerDataManager.Get(Assert.Single(scout.GetMessanger().mGachaResults).target_value).name;
			result.ClickOkButton();
			Assert.True(host.RunUntil(() => scout.GetScoutTop() != null && scout.GetScoutTop().gameObject.activeInHierarchy, 20), "no scout top");

			scout.GetScoutTop().ClickHistoriesButton();
			Scout.ScoutHistory history = null;
			Assert.True(host.RunUntil(() => (history = UnityEngine.Object.FindObjectOfType<Scout.ScoutHistory>()) != null && history.gameObject.activeInHierarchy, 20), "no history");
			Scout.ScoutHistoryPanel[] rows = history.eLayout.GetComponentsInChildren<Scout.ScoutHistoryPanel>();
			Assert.Equal(new[] { "Premium Scout " + premium, "Club Scout " + club }, rows.Select(row => row.eScoutNameText.text + " " + row.eNameText.text));
			Assert.All(rows, row => Assert.Equal("100", row.eCostText.text));
			Assert.Equal(host.Server.State.List("gacha_histories").Select(row => (string)((IDictionary)row)["created"]), rows.Select(row => row.eDateText.text));
			Assert.Equal(new[] { "1", "1" }, new[] { history.ePageNumber.text, history.ePageNumberMax.text });
		}
	}

	static bool Play(GameHost host, Scout.Messanger scout, int scheduleId, int step)
	{
		Assert.True(scout.PlayGacha(scheduleId, step));
		Assert.True(host.RunUntil(() => !scout.IsConnect()));
		return scout.mSuccess;
	}

	// Scout: the scout screen's messenger plays one draw of the club scout (MessagePlayGacha); the
	// drawn footballer joins the club on the server and in the client's footballers, and the scout's
	// cost in game points is paid. The history (MessageGetGachaHistories) then lists the draw.
	[Fact]
	public void PlayingAScoutDrawsAFootballerIntoTheClub()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Scout.Messanger scout = new Scout.Messanger();
			long points = Served.Long(host.Server.State.User, "game_point");

			Assert.True(Play(host, scout, CLUB_SCOUT, 1), "status " + scout.mStatusCode);

			GachaResult result = Assert.Single(scout.mGachaResults);
			Assert.Equal(ScoutScene.TargetTypePcFootballer, result.target_type);
			Assert.Equal(ScoutScene.AddFootballerToUserFootballer, result.gacha_result);
			OwnedFootballerData drawn = GameStateManager.mOwnedFootballerData.mValue.Values.Last();
			Assert.Equal(result.target_value, drawn.footballer_id);
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", drawn.id));
			Assert.Equal(points - 100, Served.Long(host.Server.State.User, "game_point"));

			Assert.True(scout.GachaFootballerHistories(1));
			Assert.True(host.RunUntil(() => !scout.IsConnect()) && scout.mSuccess);
			GachaHistory history = Assert.Single(scout.mGachaHistories);
			Assert.Equal(CLUB_SCOUT, history.gacha_schedule_id);
			Assert.Equal(drawn.footballer_id, history.target_value);
			Assert.Equal(100, history.cost_value);
			Assert.Equal(1, scout.mMaxPage);
			Assert.Equal(GameConstantDataManager.Get("GACHA_HISTORY_NUMBER").intValue, scout.mMaxPageCnt);
		}
	}

	// A box scout's reset (MessageResetBoxGacha): the emptied box is refilled to its schedule's
	// amount of each rarity on the server, and the messenger reads the reply as a success.
	[Fact]
	public void ResettingABoxScoutRefillsIt()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Server.State.List("user_gachas").Add(new System.Collections.Generic.Dictionary<string, object> { { "gacha_schedule_id", (long)CLUB_SCOUT }, { "step", 1L }, { "play_total", 100L } });
			Scout.Messanger scout = new Scout.Messanger();

			Assert.True(scout.ResetBoxGacha(CLUB_SCOUT));
			Assert.True(host.RunUntil(() => !scout.IsConnect()) && scout.mSuccess);

			IDictionary box = Served.Find(host.Server.State.List("user_gachas"), "gacha_schedule_id", CLUB_SCOUT);
			Assert.Equal(new[] { 30L, 40L, 30L }, new[] { Served.Long(box, "rare1_num"), Served.Long(box, "rare2_num"), Served.Long(box, "rare3_num") });
		}
	}

	// A scout the club cannot afford: the server refuses it for want of game points, and the
	// messenger answers with its game-point shortage dialog; nobody joins the club.
	[Fact]
	public void AScoutTheClubCannotAffordShowsTheShortageDialog()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Server.State.User["game_point"] = 50L;
			int owned = GameStateManager.mOwnedFootballerData.mValue.Count;
			Scout.Messanger scout = new Scout.Messanger();

			Assert.False(Play(host, scout, CLUB_SCOUT, 1));

			Assert.Equal(StatusCode.NOT_ENOUGH_GAME_POINT, scout.mStatusCode);
			Assert.NotNull(GameHost.FindDialog(TextDataManager.Change("MSG_SHOP_D_GAMEPOINTSHORT")));
			Assert.Equal(owned, GameStateManager.mOwnedFootballerData.mValue.Count);
			Assert.Equal(owned, host.Server.State.List("user_footballers").Count);
		}
	}

	// The order of a scout's results on the result screen: footballers before items, then the higher
	// rarity, the lower position id and the higher level first (pc_footballers rows: 1 rarity 2, 2
	// rarity 3, 3 and 6 rarity 1 defenders, 9 rarity 1 midfielder).
	[Theory]
	[InlineData(1, 2, 1, 1, 1, 1, -1)]
	[InlineData(1, 3, 1, 1, 2, 1, 1)]
	[InlineData(1, 6, 1, 1, 9, 1, 1)]
	[InlineData(1, 3, 1, 1, 3, 2, 1)]
	[InlineData(2, 301, 1, 1, 3, 1, 1)]
	[InlineData(1, 3, 1, 2, 301, 1, -1)]
	[InlineData(2, 301, 1, 2, 401, 1, 0)]
	public void ScoutResultsListFootballersFirstByRarityPositionAndLevel(int aType, int aValue, int aCnt, int bType, int bValue, int bCnt, int expected)
	{
		using (GameHost host = new GameHost())
		{
			host.UseTables();
			GachaResult a = new GachaResult { target_type = aType, target_value = aValue, cnt = aCnt };
			GachaResult b = new GachaResult { target_type = bType, target_value = bValue, cnt = bCnt };

			Assert.Equal(expected, System.Math.Sign(new GachaResultRearitySort().Compare(a, b)));
		}
	}
}
