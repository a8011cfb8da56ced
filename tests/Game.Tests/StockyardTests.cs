using System.Collections;
using System.Collections.Generic;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Served = LocalServer.PlayerState;

public class StockyardTests
{
	// The club house drop target of the formation's reserve list, set up as its panel's prefab holds
	// it (a UI object; the reserve list beside it with its scroll view), and shown: it asks how
	// full the club house is (MessageGetUserFootballerStocks).
	static ClubHousePanel ShowClubHouse(GameHost host)
	{
		// The formation screen has its team set up and edits the main deck.
		Assert.True(host.RunUntil(() => TeamManager.mInstance.IsTeamManagerSettingFinish));
		TeamManager.mInstance.mEditTeam.ChangeCurrentDeck(EditTeamData.SelectType.MAIN);
		GameObject go = EngineHost.CreatePlaceholder("ClubHousePanel", null);
		go.AddComponent<RectTransform>();
		go.SetActive(false);
		ClubHousePanel clubHouse = go.AddComponent<ClubHousePanel>();
		clubHouse.eReserveManager = EngineHost.CreatePlaceholder("ReserveList", null).AddComponent<ReserveManager>();
		clubHouse.eReserveManager.eScroll = EngineHost.CreatePlaceholder("eScroll", null).AddComponent<ScrollPlayerGridViewControl>();
		clubHouse.eReserveManager.eScroll.gameObject.AddComponent<RectTransform>();
		clubHouse.Init();
		go.SetActive(true);
		host.Settle();
		return clubHouse;
	}

	// A reserve's panel on the formation's reserve list (its prefab's parts are placeholders), and
	// the drag that carries it, on the formation's canvas.
	static PlayerPanel ReservePanel(long footballerId, out DragPanel drag)
	{
		Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
		GameObject go = EngineHost.CreatePlaceholder("PlayerPanel", canvas);
		go.AddComponent<RectTransform>();
		PlayerPanel panel = go.AddComponent<PlayerPanel>();
		Player player = new GameObject("Player").AddComponent<FieldPlayer>();
		player.SetParameter(GameStateManager.mOwnedFootballerData.mValue[footballerId]);
		panel.SetPlayer(player, PlayerPanelBase.Category.Reserve);
		GameObject dragObject = new GameObject("DragPanel", typeof(RectTransform));
		dragObject.transform.SetParent(canvas, false);
		drag = dragObject.AddComponent<DragPanel>();
		return panel;
	}

	// The club house screen's reserve drop target (its prefab's parts are placeholders) on the club
	// house list, and a stored footballer's panel with the drag that carries it.
	static ReservePanel ReserveDropTarget(Player stored, out StockPanel panel, out DragStockPanel drag)
	{
		GameObject go = EngineHost.CreatePlaceholder("ReservePanel", null);
		go.SetActive(false);
		go.AddComponent<RectTransform>();
		go.AddComponent<Image>();
		ReservePanel reserve = go.AddComponent<ReservePanel>();
		Stockyard stockyard = new GameObject("Stockyard").AddComponent<Stockyard>();
		stockyard.e_ReservePanel = reserve;
		stockyard.eReleaseParts = EngineHost.CreatePlaceholder("ReleaseParts", null);
		stockyard.eChangeFormationBtn = EngineHost.CreatePlaceholder("ChangeFormationBtn", null).AddComponent<Button>();
		reserve.eStockyard = stockyard;
		stockyard.Init(false);
		GameObject dragObject = new GameObject("DragStockPanel", typeof(RectTransform));
		panel = dragObject.AddComponent<StockPanel>();
		panel.SetPlayerOnly(stored, PlayerPanelBase.Category.ScrollList);
		drag = dragObject.AddComponent<DragStockPanel>();
		return reserve;
	}

	// Club house: a reserve dropped on the club house is sent there (MessageSendUserFootballerStocks);
	// he leaves the club's footballers on the server and in the client and waits among the stocks.
	// Dropped on the club house screen's reserve target, he comes back
	// (MessageReceiveUserFootballerStocks) and the club is read again (MessageGetUserTeam).
	[Fact]
	public void AReserveDroppedOnTheClubHouseIsSentThere()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			ClubHousePanel clubHouse = ShowClubHouse(host);
			Assert.True(clubHouse.mActionEnable);
			bool? cancelled = null;
			clubHouse.SetAfterAction(reset => cancelled = reset);
			DragPanel drag;
			PlayerPanel panel = ReservePanel(8, out drag);

			clubHouse.IconAction(panel, drag);
			Assert.True(host.RunUntil(() => cancelled != null));

			Assert.False(cancelled.Value);
			Assert.False(GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8));
			Assert.Null(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballer_stocks"), "id", 8));

			StockPanel stock;
			DragStockPanel stockDrag;
			ReservePanel reserve = ReserveDropTarget(panel.mPlayer, out stock, out stockDrag);
			bool? kept = null;
			reserve.SetAfterAction(reset => kept = reset);
			reserve.IconAction(stock, stockDrag);
			Assert.True(host.RunUntil(() => GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8)));

			Assert.False(kept);
			Assert.Null(Served.Find(host.Server.State.List("user_footballer_stocks"), "id", 8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
		}
	}

	// A full club house: with MAX_FOOTBALLER_STOCK footballers stored it takes no more, so a drop
	// is handed back at once and nothing is sent.
	[Fact]
	public void AFullClubHouseTakesNoMoreFootballers()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			List<object> stocks = host.Server.State.List("user_footballer_stocks");
			for (int i = 0; i < GameConstantDataManager.Get("MAX_FOOTBALLER_STOCK").intValue; i++)
			{
				stocks.Add(new Dictionary<string, object> { { "id", 5000L + i }, { "footballer_type", 1L }, { "footballer_id", 1L }, { "level", 1L } });
			}
			ClubHousePanel clubHouse = ShowClubHouse(host);
			bool? cancelled = null;
			clubHouse.SetAfterAction(reset => cancelled = reset);
			DragPanel drag;
			PlayerPanel panel = ReservePanel(8, out drag);

			Assert.False(clubHouse.mActionEnable);
			clubHouse.IconAction(panel, drag);
			host.Settle();

			Assert.True(cancelled);
			Assert.True(GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8));
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
		}
	}

	// A starter dropped on the club house is refused with the deck notice that names his deck, and
	// stays in the club (footballer 3 starts in the main deck).
	[Fact]
	public void AStarterIsNotSentToTheClubHouse()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			ClubHousePanel clubHouse = ShowClubHouse(host);
			bool? cancelled = null;
			clubHouse.SetAfterAction(reset => cancelled = reset);
			DragPanel drag;
			PlayerPanel panel = ReservePanel(3, out drag);

			clubHouse.IconAction(panel, drag);
			host.Settle();

			Assert.True(cancelled);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<BaseDialog>(), dialog => dialog.GetMessage() == "This footballer is in a deck: Main    ");
			Assert.NotNull(Served.Find(host.Server.State.List("user_footballers"), "id", 3));
			Assert.Empty(host.Server.State.List("user_footballer_stocks"));
		}
	}
}
