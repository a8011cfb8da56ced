using System.Linq;
using UnityEngine;
using Xunit;
using Served = LocalServer.PlayerState;

public class PlayerSellTests
{
	// The player sell screen as the team menu opens it, once its list shows every footballer of the
	// club.
	static PlayerSellList OpenSellList(GameHost host)
	{
		Assert.True(host.RunUntil(() => TeamManager.mInstance.IsTeamManagerSettingFinish));
		host.Enter(SceneChanger.SceneName.PLAYER_SELL_LIST);
		PlayerSellList list = UnityEngine.Object.FindObjectOfType<PlayerSellList>();
		Assert.True(host.RunUntil(() => GameStateManager.mOwnedFootballerData.mValue.Keys.All(id => Panel(id) != null)));
		host.Settle();
		return list;
	}

	// The panel of the list that shows the footballer (owned id), or null.
	static PlayerSellPanel Panel(long footballerId)
	{
		foreach (PlayerSellPanel panel in UnityEngine.Object.FindObjectsOfType<PlayerSellPanel>())
		{
			if (panel.gameObject.activeInHierarchy && panel.ePanelCategory != PlayerPanelBase.Category.Drag
				&& panel.mPlayer != null && panel.mPlayer.mNumberInTheClub == footballerId)
			{
				return panel;
			}
		}
		return null;
	}

	// The user's drag of the footballer's panel onto the sell box.
	static void DragToSellBox(PlayerSellList list, long footballerId)
	{
		EngineHost.Drag(Panel(footballerId).gameObject, list.eSellManager.eIconPanel.gameObject);
		EngineHost.RunFrame();
	}

	// Player sell: the two reserves dragged onto the sell box are on the sell list with their prices,
	// each with the sell bonus of his rarity and level, and their medals (footballers 8 and 14: rarity
	// 3, 300 and 3 medals; 14 at level 3, bonus 30); one taken off and put back, the sell button and
	// the check window's sell (MessageSellItem) sell both: they leave the club on the server and in
	// the list, and the club's money goes up by the total.
	[Fact]
	public void TwoReservesDraggedToTheSellBoxAreSold()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state => Served.Find(state.List("user_footballers"), "id", 14)["level"] = 3L);
			long money = GameStateManager.mUserData.mValue.game_point;
			PlayerSellList list = OpenSellList(host);
			SellListManager sell = list.eSellManager;

			DragToSellBox(list, 8);
			DragToSellBox(list, 14);
			Assert.Equal(310 + 330, sell.AfterMoney);
			Assert.Equal(6, sell.AfterMedal);
			Panel(14).gameObject.SendMessage("OnClickCancelBtn");
			Assert.Equal(310, sell.AfterMoney);
			DragToSellBox(list, 14);

			list.gameObject.SendMessage("OnClickSellBtn");
			Assert.True(sell.eCheckWindow.gameObject.activeSelf);
			sell.eCheckWindow.gameObject.SendMessage("OnClickSellBtn");
			Assert.True(host.RunUntil(() => !GameStateManager.mOwnedFootballerData.mValue.ContainsKey(14)));
			host.Settle();

			Assert.False(GameStateManager.mOwnedFootballerData.mValue.ContainsKey(8));
			Assert.Null(Served.Find(host.Server.State.List("user_footballers"), "id", 8));
			Assert.Null(Served.Find(host.Server.State.List("user_footballers"), "id", 14));
			Assert.Equal(money + 640, Served.Long(host.Server.State.User, "game_point"));
			Assert.Equal(money + 640, GameStateManager.mUserData.mValue.game_point);
			Assert.True(host.RunUntil(() => Panel(8) == null && Panel(14) == null && Panel(2) != null));
			Assert.Equal(0, sell.PlayerCount);
		}
	}

	// A footballer in a deck: his panel is marked unsellable with the deck notice, and dragging it
	// to the sell box puts nothing on the sell list (footballer 3 starts in the main deck).
	[Fact]
	public void AFootballerInADeckIsNotPutUpForSale()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			PlayerSellList list = OpenSellList(host);
			PlayerSellPanel starter = Panel(3);

			Assert.False(starter.CanSell);
			Assert.True(starter.eInfo.eNgText.gameObject.activeInHierarchy);
			Assert.Equal(TextDataManager.Change("MSG_PLAYERLIST_D_INFO_01"), starter.eInfo.eNgText.text);
			DragToSellBox(list, 3);
			Assert.Equal(0, list.eSellManager.PlayerCount);
			Assert.Equal(0, list.eSellManager.AfterMoney);
		}
	}

	// The sell button with nothing chosen opens the check window with its notice and nothing to
	// sell; its cancel closes it and nothing is sold.
	[Fact]
	public void TheSellButtonWithNothingChosenSellsNothing()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			int owned = host.Server.State.List("user_footballers").Count;
			PlayerSellList list = OpenSellList(host);
			SellCheckWindow check = list.eSellManager.eCheckWindow;

			list.gameObject.SendMessage("OnClickSellBtn");
			host.Frames(2);

			Assert.True(check.gameObject.activeSelf);
			Assert.Equal(TextDataManager.Change("MSG_PLAYERRELEASE_D_RELEASE_01"), check.eInfomationText.text);
			Assert.Equal(0, check.PlayerCount);
			check.gameObject.SendMessage("OnClickCancelBtn");
			host.Settle();
			Assert.False(check.gameObject.activeSelf);
			Assert.Equal(owned, host.Server.State.List("user_footballers").Count);
		}
	}
}
