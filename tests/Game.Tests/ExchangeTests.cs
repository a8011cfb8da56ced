using System;
using UnityEngine;
using Xunit;

// Medal trade (MedalTradeDialog, ExchangeDialog) and exchange tickets (ExchangeTicketsDialog).
public class ExchangeTests : IDisposable
{
	const int COACH = 301;
	const int SKILL_BALL = 501;
	const int TICKET = 901;			// exchange ticket, 3 held

	public void Dispose()
	{
		DataBase.DataDefine.IsUseLocal = false;
	}

	// The medal trade list (its scene root is missing, so the screen is made as the scene would hold it).
	static void OpenMedalTrade(GameHost host)
	{
		MedalTradeDialog trade = (MedalTradeDialog)EngineHost.CreateRoot("MedalTrade", typeof(MedalTradeDialog));
		trade.Init();
		ButtonItem found = null;
		Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ButtonItem>(), b => b.mIsUse)) != null, 10));
		EngineHost.RunFrames(3);
		found.OnButtonClick();
	}

	// Medal trade: two coaches for five medals each.
	[Fact]
	public void TradingMedalsGivesTheItems()
	{
		using (GameHost host = new GameHost())
		{
			LoggedIn.Start(host);
			OpenMedalTrade(host);
			ExchangeDialog exchange = LoggedIn.Dialog<ExchangeDialog>(host);
			exchange.OnButtonClickRight();
			Assert.Equal(10, exchange.GetTotal());
			exchange.OnButtonClickChange();
			LoggedIn.Message(host, TextDataManager.Change("MSG_MEDAL_D_EXCHANGECOMPLETE")).OnButtonClickOk();
			Assert.Equal(0, GameStateManager.mUserData.mValue.medal);
			Assert.Equal(5L, LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", COACH), "cnt"));
		}
	}

	// Mistake: fewer medals than one exchange costs. The exchange button is locked.
	[Fact]
	public void TradingWithTooFewMedalsIsLocked()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["medal"] = 4L;
			LoggedIn.Start(host);
			OpenMedalTrade(host);
			ExchangeDialog exchange = LoggedIn.Dialog<ExchangeDialog>(host);
			Assert.True(exchange.eLockButtonChange.mLocked);
		}
	}

	// Exchange tickets: the exchange screen lists the open exchanges; two tickets buy a skill ball.
	[Fact]
	public void ExchangingTicketsGivesTheItem()
	{
		using (GameHost host = new GameHost())
		{
			LoggedIn.Start(host);
			// The exchange list as its scene holds it; the list's button prefab holds an ExchangeButtonItem.
			ExchangeTicketsDialog list = (ExchangeTicketsDialog)EngineHost.CreateRoot("ExchangeTickets", typeof(ExchangeTicketsDialog));
			list.eItemPrefab.AddComponent<ExchangeButtonItem>();
			list.Init();
			ExchangeButtonItem found = null;
			Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ExchangeButtonItem>(), b => b.mIsUse)) != null, 10));
			LoggedIn.ReadSecretary(host);
			found.OnButtonClick();
			LoggedIn.Dialog<ExchangeTicketsExchangeDialog>(host).OnButtonClickChange();
			LoggedIn.Message(host, TextDataManager.Change("MSG_TICKET_D_CONFIRMATION")).OnButtonClickYes();
			LoggedIn.Message(host, TextDataManager.Change("MSG_TICKET_D_COMPLETION02")).OnButtonClickOk();
			Assert.Equal(1, GameStateManager.mItemStack.mValue[TICKET].cnt);
			Assert.Equal(2, GameStateManager.mItemStack.mValue[SKILL_BALL].cnt);
		}
	}
}
