using System.Collections.Generic;
using System.Linq;
using FormationMenu;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class StockyardTests
{
	// The formation screen's club house mode, as its sub-menu's "send to the club house" button opens
	// it: the reserve list shows the reserves, and the club house panel has asked how full the club
	// house is (MessageGetUserFootballerStocks).
	static ClubHousePanel OpenClubHouseMode(GameHost host)
	{
		Assert.True(host.RunUntil(() => TeamManager.mInstance.IsTeamManagerSettingFinish));
		host.Enter(SceneChanger.SceneName.FORMATION);
		FormationEditMenu edit = UnityEngine.Object.FindObjectOfType<FormationEditMenu>();
		Assert.True(host.RunUntil(() => DragAndDrop.mPanel == edit.eDragObj));
		host.Settle();
		Assert.True(Program.Command("send FormationMenu OnClickSendClubHouseBtn"));
		Assert.True(host.RunUntil(() => Panel<PlayerPanel>(8) != null));
		host.Settle();
		return edit.e_ClubHousePanel;
	}

	// The club house screen as TOP's team menu opens it (the footer's Team, then its club house panel),
	// once its list has shown the page.
	static Stockyard OpenStockyard(GameHost host, int stocks)
	{
		host.Enter(SceneChanger.SceneName.TOP);
		host.Settle();
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickFooterMenu", (int)MenuCommon.FOOTER_MENUS.TEAM);
		TitleSteps.Send("e_FooterSubMenu[" + (int)MenuCommon.FOOTER_MENUS.TEAM + "]/animCtrl", "OnAnimationFinish");
		TitleSteps.Send("MenuCommon(Clone)", "OnButtonClickTeam", (int)MenuCommon.SUBMENU_TEAM_PANELS.STOCKYARD);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.STOCKYARD && !SceneChanger.Instance.IsSceneChanging && !Fader.Instance.IsFade()));
		Stockyard stockyard = UnityEngine.Object.FindObjectOfType<Stockyard>();
		Assert.True(host.RunUntil(() => Panels<StockPanel>().Count() == stocks));
		host.Settle();
		return stockyard;
	}

	// The club house's sell mode, as the player sell screen's club house tab opens it, once its list
	// has shown the page.
	static Stockyard OpenSellMode(GameHost host, int panels)
	{
		Assert.True(host.RunUntil(() => TeamManager.mInstance.IsTeamManagerSettingFinish));
		host.Enter(SceneChanger.SceneName.PLAYER_SELL_LIST);
		UnityEngine.Object.FindObjectOfType<PlayerSellList>().gameObject.SendMessage("OnValueChangeClubHouse", true);
		Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.STOCKYARD && Panels<PlayerSellPanel>().Count() == panels));
		host.Settle();
		return UnityEngine.Object.FindObjectOfType<Stockyard>();
	}

	// The shown panels of a kind (not a drag proxy's).
	static IEnumerable<T> Panels<T>() where T : PlayerPanelBase
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(panel => panel.gameObject.activeInHierarchy
			&& panel.ePanelCategory != PlayerPanelBase.Category.Drag && panel.GetComponent<DragAndDrop>() != null && panel.mPlayer != null);
	}

	// The shown panel of the footballer (owned id), or null.
	static T Panel<T>(long footballerId) where T : PlayerPanelBase
	{
		return Panels<T>().FirstOrDefault(panel => panel.mPlayer.mNumberInTheClub == footballerId);
	}

	// The user's drag of a panel onto a drop target.
	static void Drag(Component panel, Component target)
	{
		EngineHost.Drag(panel.gameObject, target.gameObject);
		EngineHost.RunFrame();
	}

	// Club house: a reserve dragged onto the formation's club house panel is sent there
	// (MessageSendUserFootballerStocks): he leaves the reserve list and the club's footballers on the
	// server and in the client. On the club house screen his panel, dragged onto the reserve panel,
	// brings him back (MessageReceiveUserFootballerStocks) and the club is read again
	// (MessageGetUserTeam).
	[Fact]
	public void AReserveSentToTheClubHouseIsBroughtBack()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			ClubHousePanel clubHouse = OpenClubHouseMode(host);
			Assert.True(clubHouse.mActionEnable);
			Drag(Panel<PlayerPanel>(8), clubHouse);
			Assert.True(host.RunUntil(() => !GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8)));
			host.Settle();
			Assert.Null(Panel<PlayerPanel>(8));
			Assert.Null(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballer_stocks"), "id", 8));

			Stockyard stockyard = OpenStockyard(host, 1);
			Drag(Panel<StockPanel>(8), stockyard.e_ReservePanel);
			Assert.True(host.RunUntil(() => GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8)));
			host.Settle();

			Assert.Empty(Panels<StockPanel>());
			Assert.Empty(host.Server.State.List("user_footballer_stocks"));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
		}
	}

	// Club house: the reserve list's first footballer sent there; the list's panel left in his place
	// shows the reserve after him, and reads that footballer's name.
	[Fact]
	public void TheReserveListsPanelNamesTheFootballerNowInItsPlace()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			ClubHousePanel clubHouse = OpenClubHouseMode(host);
			ReserveManager reserves = UnityEngine.Object.FindObjectOfType<ReserveManager>();
			long next = reserves.eScroll.GetPlayer(1).mNumberInTheClub;
			Drag(reserves.GetPlayerPanel(0), clubHouse);
			Assert.True(host.RunUntil(() => reserves.eScroll.mLength == 1));
			host.Settle();

			PlayerPanel panel = (PlayerPanel)reserves.GetPlayerPanel(0);
			Assert.Equal(next, panel.mPlayer.mNumberInTheClub);
			Assert.Contains(panel.mPlayer.mName, panel.eFooter.GetComponent<FormationPanel.Footer>().eName.GetComponent<UnityEngine.UI.Text>().text);
		}
	}

	// A full club house: with MAX_FOOTBALLER_STOCK footballers stored it takes no more, so a reserve
	// dragged onto it stays in the club and nothing is sent; his panel shows him again and the drag's
	// proxy is put away.
	[Fact]
	public void AFullClubHouseTakesNoMoreFootballers()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				for (int i = 0; i < 100; i++)
				{
					state.List("user_footballer_stocks").Add(new Dictionary<string, object> { { "id", 5000L + i }, { "footballer_type", 1L }, { "footballer_id", 1L }, { "level", 1L } });
				}
			});
			Assert.Equal(100, GameConstantDataManager.Get("MAX_FOOTBALLER_STOCK").intValue);
			ClubHousePanel clubHouse = OpenClubHouseMode(host);

			Assert.False(clubHouse.mActionEnable);
			Drag(Panel<PlayerPanel>(8), clubHouse);
			host.Settle();

			Assert.NotNull(Panel<PlayerPanel>(8));
			Assert.True(Panel<PlayerPanel>(8).transform.Find("Panel").gameObject.activeInHierarchy);
			Assert.False(UnityEngine.Object.FindObjectOfType<FormationEditMenu>().eDragObj.gameObject.activeInHierarchy);
			Assert.True(GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
		}
	}

	// A full club (42 footballers, club level 1's most): the club house's reserve panel refuses a stock
	// dropped on it; his panel shows him again and the drag's proxy is put away.
	[Fact]
	public void AStockDroppedOnTheFullClubGoesBackToItsPanel()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				StoreStocks(state, new[] { 5000L, 3L, 1L });
				for (long id = 19; id <= 42; id++)
				{
					Dictionary<string, object> copy = new Dictionary<string, object>((IDictionary<string, object>)Served.Find(state.List("user_footballers"), "id", 8L));
					copy["id"] = id;
					state.List("user_footballers").Add(copy);
				}
			});
			Stockyard stockyard = OpenStockyard(host, 1);
			Assert.False(stockyard.e_ReservePanel.mActionEnable);
			StockPanel stock = Panel<StockPanel>(5000);
			Drag(stock, stockyard.e_ReservePanel);
			host.Settle();

			Assert.True(stock.eInfo.eNameText.gameObject.activeInHierarchy);
			Assert.False(((DragStockPanel)UnityEngine.Object.FindObjectOfType<StockyardScene>().eDragObj).ePanel.eInfo.eNameText.gameObject.activeInHierarchy);
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballer_stocks"), "id", 5000L));
		}
	}

	// A reserve of the edited deck who plays in another deck (footballer 8 in the second deck's
	// line-up): dropped on the club house he is refused with the deck notice that names that deck, and
	// stays in the club.
	[Fact]
	public void AFootballerOfAnotherDeckIsNotSentToTheClubHouse()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				Dictionary<string, object> deck = new Dictionary<string, object>((IDictionary<string, object>)Served.Find(state.List("user_teams"), "deck_num", 1));
				deck["deck_num"] = 2L;
				deck["deck_name"] = "Cup";
				deck["main_deck_flag"] = 0L;
				deck["user_footballer_id_bench1"] = 8L;
				state.List("user_teams").Add(deck);
			});
			ClubHousePanel clubHouse = OpenClubHouseMode(host);

			Drag(Panel<PlayerPanel>(8), clubHouse);
			host.Settle();

			Assert.Equal("This footballer is in a deck: Cup    ", GameHost.DialogMessage());
			Assert.NotNull(Panel<PlayerPanel>(8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
			Assert.Empty(host.Server.State.List("user_footballer_stocks"));
		}
	}

	// The club house shows its stocks a page at a time (FOOTBALLER_STOCK_LIST_NUMBER, 20): of 23 stored
	// the first page shows 20 and the next page the other 3; with the player list's saved filter on
	// keepers, only the 2 keepers stored (pc footballer 1) are listed, on one page.
	[Fact]
	public void TheClubHouseListsItsStocksAPageAtATime()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				GameHost.SeenEveryGuide(state);
				for (int i = 0; i < 23; i++)
				{
					state.List("user_footballer_stocks").Add(new Dictionary<string, object> { { "id", 5000L + i }, { "footballer_type", 1L }, { "footballer_id", i < 2 ? 1L : 3L }, { "level", 1L } });
				}
			});
			Stockyard stockyard = OpenStockyard(host, 20);
			Assert.Equal(1, stockyard.ePageManager.MaxPage);
			Assert.Contains(Panels<StockPanel>(), panel => panel.mPlayer.mNumberInTheClub == 5019);

			stockyard.ePageManager.gameObject.SendMessage("OnClickNextPage");
			Assert.True(host.RunUntil(() => Panels<StockPanel>().Count() == 3 && Panel<StockPanel>(5022) != null));

			SaveDataManager.Data.m_PlayerSortSettingPlayerList.mDefault = false;
			SaveDataManager.Data.m_PlayerSortSettingPlayerList.mKeeper = true;
			stockyard = OpenStockyard(host, 2);
			Assert.Equal(0, stockyard.ePageManager.MaxPage);
			Assert.NotNull(Panel<StockPanel>(5001));
		}
	}

	// Stocks of pc footballers 3 (no skill), 20 (Power Shot, skill logic 1) and 17, at their levels.
	static void StoreStocks(Served state, params long[][] stocks)
	{
		GameHost.SeenEveryGuide(state);
		foreach (long[] stock in stocks)
		{
			state.List("user_footballer_stocks").Add(new Dictionary<string, object> { { "id", stock[0] }, { "footballer_type", 1L }, { "footballer_id", stock[1] }, { "level", stock[2] } });
		}
	}

	// The ids of the club house's page, in the order it shows them.
	static long[] PageOrder(Stockyard stockyard)
	{
		return stockyard.ePageManager.ePanelManager.eScroll.eContentPanel.GetComponentsInChildren<StockPanel>()
			.Where(panel => panel.mPlayer != null).Select(panel => panel.mPlayer.mNumberInTheClub).ToArray();
	}

	// With the player list's saved filter on the first skill of the sort's skill choices (skill
	// logic 1), the club house lists only its stocks who have that skill, in the default order;
	// the sort window's level (its label the text of its key), highest first, lists them again in that order.
	[Fact]
	public void TheClubHouseListsTheSkillFiltersStocksInTheSortWindowsOrder()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => StoreStocks(state, new[] { 5000L, 3L, 5L }, new[] { 5001L, 20L, 2L }, new[] { 5002L, 17L, 9L }, new[] { 5003L, 20L, 4L }));
			SaveDataManager.Data.m_PlayerSortSettingPlayerList.mDefault = false;
			SaveDataManager.Data.m_PlayerSortSettingPlayerList.mUniqueFilter = PlayerSort.Define.UniqueFilter.Skill;
			SaveDataManager.Data.m_PlayerSortSettingPlayerList.mFilterType = 0;
			Stockyard stockyard = OpenStockyard(host, 2);
			Assert.Equal(new[] { 5001L, 5003L }, PageOrder(stockyard));

			stockyard.OnClickSortBtn();
			PlayerSort.SortManager sort = null;
			Assert.True(host.RunUntil(() => (sort = UnityEngine.Object.FindObjectOfType<PlayerSort.SortManager>()) != null
				&& sort.eSortWindow.eScroll.eContentPanel.transform.childCount == PlayerSort.Define.SortTypeAll, 10), "no sort window");
			Assert.Equal("Level", sort.eSortWindow.eScroll.GetItemObject((int)PlayerSort.Define.SortType.Lv).GetComponentInChildren<UnityEngine.UI.Text>().text);
			sort.eSortWindow.eScroll.GetItemObject((int)PlayerSort.Define.SortType.Lv).GetComponent<UnityEngine.UI.Toggle>().isOn = true;
			sort.eSortWindow.eToggles[(int)PlayerSort.Define.SortRole.Down].isOn = true;
			sort.OnClickDecide();
			Assert.True(host.RunUntil(() => PageOrder(stockyard).SequenceEqual(new[] { 5003L, 5001L })));
		}
	}

	// The club house's sell mode, from the player sell screen's club house tab: a stock dragged onto
	// the sell box and sold (MessageSellItem names him by his pc footballer) leaves the club house
	// for his price (pc footballer 17: 300, with the level 1 bonus 10), and the page is read again
	// without him.
	[Fact]
	public void AStockIsSoldFromTheClubHousesSellMode()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => StoreStocks(state, new[] { 5000L, 3L, 1L }, new[] { 5001L, 17L, 1L }));
			long money = GameStateManager.mUserData.mValue.game_point;
			Stockyard stockyard = OpenSellMode(host, 2);

			Drag(Panel<PlayerSellPanel>(5001), stockyard.eSellManager.eIconPanel);
			stockyard.gameObject.SendMessage("OnClickSellBtn");
			stockyard.eSellManager.eCheckWindow.gameObject.SendMessage("OnClickSellBtn");
			Assert.True(host.RunUntil(() => Panel<PlayerSellPanel>(5001) == null && Panel<PlayerSellPanel>(5000) != null));

			Assert.Null(Served.Find(host.Server.State.List("user_footballer_stocks"), "id", 5001));
			Assert.Equal(money + 310, Served.Long(host.Server.State.User, "game_point"));
			Assert.Equal(money + 310, GameStateManager.mUserData.mValue.game_point);
		}
	}

	// The sell mode's choices from two pages (21 stocks, 20 a page): one of the first page and one of
	// the next, sold together; the sale's check shows the money the sale pays.
	[Fact]
	public void TheSaleCheckShowsWhatTheSalePaysForChoicesFromTwoPages()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => StoreStocks(state, Enumerable.Range(0, 21).Select(i => new[] { 5000L + i, i < 20 ? 17L : 3L, 1L }).ToArray()));
			long money = GameStateManager.mUserData.mValue.game_point;
			Stockyard stockyard = OpenSellMode(host, 20);

			Drag(Panels<PlayerSellPanel>().First(), stockyard.eSellManager.eIconPanel);
			stockyard.ePageManager.gameObject.SendMessage("OnClickNextPage");
			Assert.True(host.RunUntil(() => Panels<PlayerSellPanel>().Count() == 1));
			host.Settle();
			Drag(Panels<PlayerSellPanel>().First(), stockyard.eSellManager.eIconPanel);
			stockyard.gameObject.SendMessage("OnClickSellBtn");
			long shown = stockyard.eSellManager.eCheckWindow.AfterMoney;
			stockyard.eSellManager.eCheckWindow.gameObject.SendMessage("OnClickSellBtn");
			Assert.True(host.RunUntil(() => GameStateManager.mUserData.mValue.game_point != money));

			Assert.Equal(19, host.Server.State.List("user_footballer_stocks").Count);
			Assert.Equal(money + shown, Served.Long(host.Server.State.User, "game_point"));
		}
	}

	// A stock panel swiped straight up scrolls the club house's list (the drag goes to the scroll
	// view); a tap on that panel afterwards still opens his profile.
	[Fact]
	public void AStockPanelSwipedUpStillOpensHisProfileWhenTapped()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => StoreStocks(state, new[] { 5000L, 3L, 1L }));
			OpenStockyard(host, 1);
			StockPanel stock = Panel<StockPanel>(5000);

			EngineHost.Swipe(stock.gameObject, new Vector2(0, 100), 3);
			host.Settle();
			Assert.Null(UnityEngine.Object.FindObjectOfType<ProfileWindow>());
			EngineHost.Tap(stock.gameObject);

			ProfileWindow profile = null;
			Assert.True(host.RunUntil(() => (profile = UnityEngine.Object.FindObjectOfType<ProfileWindow>()) != null && profile.gameObject.activeInHierarchy, 10), "no profile");
		}
	}

	// The sell mode with the sell list's saved filter on keepers: of 42 stocks 21 are keepers (pc
	// footballer 1), 20 on the first page and one on the next; that one sold, the list goes back to
	// the first page and shows its 20.
	[Fact]
	public void SellingTheLastPageOfAFilteredListShowsThePageBefore()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => StoreStocks(state, Enumerable.Range(0, 42).Select(i => new[] { 5000L + i, i < 21 ? 1L : 3L, 1L }).ToArray()));
			SaveDataManager.Data.m_PlayerSortSettingSellList.mDefault = false;
			SaveDataManager.Data.m_PlayerSortSettingSellList.mKeeper = true;
			Stockyard stockyard = OpenSellMode(host, 20);
			stockyard.ePageManager.gameObject.SendMessage("OnClickNextPage");
			Assert.True(host.RunUntil(() => Panels<PlayerSellPanel>().Count() == 1));
			host.Settle();

			Drag(Panels<PlayerSellPanel>().First(), stockyard.eSellManager.eIconPanel);
			stockyard.gameObject.SendMessage("OnClickSellBtn");
			stockyard.eSellManager.eCheckWindow.gameObject.SendMessage("OnClickSellBtn");
			Assert.True(host.RunUntil(() => host.Server.State.List("user_footballer_stocks").Count == 41));

			Assert.True(host.RunUntil(() => Panels<PlayerSellPanel>().Count() == 20, 10), "the list shows " + Panels<PlayerSellPanel>().Count() + " on page " + stockyard.ePageManager.CurrentPage);
			Assert.Equal(0, stockyard.ePageManager.CurrentPage);
		}
	}

	// The club house screen's player-list tab leaves it for the player sell screen.
	[Fact]
	public void ThePlayerListTabOpensThePlayerSellScreen()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(GameHost.SeenEveryGuide);
			Stockyard stockyard = OpenStockyard(host, 0);

			stockyard.gameObject.SendMessage("OnValueChangePlayerList", true);

			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.PLAYER_SELL_LIST && !SceneChanger.Instance.IsSceneChanging));
		}
	}
}
