using System.Collections;
using Network;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class PlayerSellTests
{
	// The sell list of the player sell screen (its check window, icon panel and sell button are
	// placeholders, the check window sells club members and its list of them has its panel and
	// scroll view; on this screen it has no stockyard) with one footballer put on it, as dropping his panel does.
	static SellListManager SellList(long footballerId)
	{
		SellListManager sell = EngineHost.CreatePlaceholder("SellListManager", null).AddComponent<SellListManager>();
		sell.eStockyard = null;
		sell.eCheckWindow.eItemType = MessageSellItem.ItemType.DECK_MEMBER;
		sell.eCheckWindow.ePanelManager = EngineHost.CreatePlaceholder("ePanelManager", null).AddComponent<PlayerPanelManager>();
		sell.eCheckWindow.ePanelManager.eScroll = EngineHost.CreatePlaceholder("eScroll", null).AddComponent<ScrollPlayerGridViewControl>();
		sell.eCheckWindow.ePanelManager.ePlayerPanel.AddComponent<PlayerPanelBase>();
		PlayerPanelBase panel = new GameObject("PlayerPanel").AddComponent<PlayerPanelBase>();
		panel.mPlayer = new GameObject("Player").AddComponent<FieldPlayer>();
		panel.mPlayer.SetParameter(GameStateManager.mOwnedFootballerData.mValue[footballerId]);
		sell.AddPanelInfo(panel);
		return sell;
	}

	// Player sell: a reserve footballer on the sell list is sold through the check window
	// (MessageSellItem); he leaves the club on the server and in the client, and the club gets the
	// price the list showed.
	[Fact]
	public void SellingAReserveFootballerPaysTheListedPrice()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			// Footballer 8: a rarity 3 defender at level 1, not in the deck.
			long points = Served.Long(host.Server.State.User, "game_point");
			SellListManager sell = SellList(8);
			Assert.Equal(300 + 10, sell.AfterMoney);

			bool? sold = null;
			sell.OnClickSellBtn(result => sold = result);
			sell.eCheckWindow.OnClickSellBtn();
			Assert.True(host.RunUntil(() => sold != null));

			Assert.True(sold.Value);
			Assert.False(GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8));
			Assert.Null(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
			Assert.Equal(points + 310, Served.Long(host.Server.State.User, "game_point"));
		}
	}

	// The sale's totals on the sell list: each footballer's sell price with the sell bonus of his
	// rarity and level, and his medals; taking one off the list takes his share off (footballers 8
	// and 14: rarity 3, 300 and 3 medals; 14 at level 3, bonus 30).
	[Fact]
	public void TheSellListTotalsPricesWithTheLevelBonus()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => Served.Find(state.List("user_footballers"), "id", 14)["level"] = 3L);
			SellListManager sell = SellList(8);
			PlayerPanelBase panel = new GameObject("PlayerPanel").AddComponent<PlayerPanelBase>();
			panel.mPlayer = new GameObject("Player").AddComponent<FieldPlayer>();
			panel.mPlayer.SetParameter(GameStateManager.mOwnedFootballerData.mValue[14]);
			sell.AddPanelInfo(panel);

			Assert.Equal(310 + 330, sell.AfterMoney);
			Assert.Equal(6, sell.AfterMedal);

			PlayerPanelBase first = new GameObject("PlayerPanel").AddComponent<PlayerPanelBase>();
			first.mPlayer = sell.mSellPlayers[0];
			sell.DeletePanelInfo(first);
			Assert.Equal(330, sell.AfterMoney);
			Assert.Equal(3, sell.AfterMedal);
		}
	}

	// Selling a footballer who is in a deck: his panel on the sell screen's list is marked unsellable
	// with the deck notice, so it cannot be dragged to the sell box.
	[Fact]
	public void AFootballerInADeckCannotBePutUpForSale()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			// Footballer 3 starts in the main deck; 8 is a reserve.
			PlayerSellPanel starter = SellPanel(3);
			PlayerSellPanel reserve = SellPanel(8);

			Assert.False(starter.CanSell);
			Assert.True(starter.eInfo.eNgText.gameObject.activeSelf);
			Assert.Equal(TextDataManager.Change("MSG_PLAYERLIST_D_INFO_01"), starter.eInfo.eNgText.text);
			Assert.True(reserve.CanSell);
		}
	}

	// A panel of the sell screen's footballer list (not the stockyard's), with its information part.
	static PlayerSellPanel SellPanel(long footballerId)
	{
		PlayerSellPanel panel = EngineHost.CreatePlaceholder("PlayerSellPanel", null).AddComponent<PlayerSellPanel>();
		panel.eInfo = EngineHost.CreatePlaceholder("eInfo", null).AddComponent<PlayerSellPanelInfo>();
		panel.SetAddInfo(null, false);
		Player player = new GameObject("Player").AddComponent<FieldPlayer>();
		player.SetParameter(GameStateManager.mOwnedFootballerData.mValue[footballerId]);
		panel.SetPlayer(player);
		return panel;
	}
}
