using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Medal trade (MedalTradeDialog, ExchangeDialog) and exchange tickets (ExchangeTicketsDialog).
public class ExchangeTests
{
	const int COACH = 301;
	const int SKILL_BALL = 501;
	const int TICKET = 901;			// exchange ticket, 3 held

	// The medal trade of SCOUT › Medal: its list of the open exchanges, in table order; the
	// exchange at the index is tapped.
	static void OpenMedalTrade(GameHost host, int index)
	{
		host.Enter(SceneChanger.SceneName.MEDAL_TRADE);
		Transform list = UnityEngine.Object.FindObjectOfType<MedalTradeScene>().eMedalTradeDialog.eScrollRect.content;
		Assert.True(host.RunUntil(() => list.childCount > index && list.GetChild(index).GetComponent<ButtonItem>().mIsUse, 10));
		EngineHost.RunFrames(3);
		list.GetChild(index).GetComponent<ButtonItem>().OnButtonClick();
	}

	// The ticket exchange of SCOUT › Ticket exchange: the first row of its list once it shows an exchange.
	static ExchangeButtonItem OpenTicketExchange(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.EXCHANGE_TICKETS);
		ExchangeButtonItem found = null;
		Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ExchangeButtonItem>(), b => b.mIsUse)) != null, 10));
		return found;
	}

	// Medal trade: two coaches for five medals each.
	[Fact]
	public void TradingMedalsGivesTheItems()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenMedalTrade(host, 0);
			ExchangeDialog exchange = host.Dialog<ExchangeDialog>();
			exchange.OnButtonClickRight();
			Assert.Equal(10, exchange.GetTotal());
			exchange.OnButtonClickChange();
			host.WaitDialog(TextDataManager.Change("MSG_MEDAL_D_EXCHANGECOMPLETE")).OnButtonClickOk();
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
			host.LogIn();
			OpenMedalTrade(host, 0);
			ExchangeDialog exchange = host.Dialog<ExchangeDialog>();
			Assert.True(exchange.eLockButtonChange.mLocked);
		}
	}

	// Exchange tickets: SCOUT › Ticket exchange lists the open exchanges; two tickets buy a skill ball (the
	// confirmation names the ticket).
	[Fact]
	public void ExchangingTicketsGivesTheItem()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			ExchangeButtonItem found = OpenTicketExchange(host);
			host.ReadSecretary();
			found.OnButtonClick();
			host.Dialog<ExchangeTicketsExchangeDialog>().OnButtonClickChange();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TICKET_D_CONFIRMATION"), "Skill Ball", 1, 2, "Exchange Ticket")).OnButtonClickYes();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TICKET_D_COMPLETION02"), "Skill Ball", 1)).OnButtonClickOk();
			Assert.Equal(1, GameStateManager.mItemStack.mValue[TICKET].cnt);
			Assert.Equal(2, GameStateManager.mItemStack.mValue[SKILL_BALL].cnt);
		}
	}

	// Exchange tickets: a row of the list shows its exchange's name (not the ticket's).
	[Fact]
	public void TicketExchangeRowShowsItsName()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			ExchangeButtonItem found = OpenTicketExchange(host);
			EngineHost.RunFrames(3);
			Assert.True(found.eTextItemName.gameObject.activeInHierarchy);
			Assert.Equal("Skill Ball", found.eTextItemName.text);
		}
	}

	// Exchange tickets: the filter button opens its list, all tickets and each ticket held; the ticket
	// tapped and OK filter the list by it (its check shows).
	[Fact]
	public void TicketExchangeFilterOpensItsList()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenTicketExchange(host);
			host.ReadSecretary();
			ExchangeTicketsDialog dialog = UnityEngine.Object.FindObjectOfType<ExchangeTicketsDialog>();
			dialog.OnButtonClickRefine();
			host.Frames(1);
			ChoiceOkWindow window = UnityEngine.Object.FindObjectOfType<ChoiceOkWindow>();
			ChoiceOkPanel[] rows = window.e_ObjScrollArea.GetComponentsInChildren<ChoiceOkPanel>();
			Assert.Equal(new[] { "All", "Exchange Ticket" }, Array.ConvertAll(rows, r => r.e_TextName.text));
			EngineHost.Tap(rows[1].e_Toggle.gameObject);
			EngineHost.Tap(window.transform.Find("ButtonOk").gameObject);
			Assert.True(host.RunUntil(() => dialog.e_refineImageCheck.gameObject.activeSelf && !window.gameObject.activeSelf));
		}
	}

	// The exchange quantity typed into the exchange window: at most what the medals pay for, what
	// fits in the item's stack (999, 3 coaches held), what is left of the exchange's limit (the
	// list reads the stacks and the exchanges done), and at least 1; the total is the quantity
	// times the medals each.
	[Theory]
	[InlineData(10, 0, 0, 2)]           // coaches, 5 medals each: the balance pays for 2
	[InlineData(100000, 0, 0, 996)]     // the coaches' stack has room for 996
	[InlineData(100000, 1, 1, 2)]       // exp tickets: 3 at most, 1 done
	public void ExchangeQuantityIsCappedByMedalsStackAndLimit(long medals, int index, long done, int most)
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["medal"] = medals;
			host.Server.State["exchange_medal_counts"] = new Dictionary<string, object> { { (index + 1).ToString(), done } };
			host.LogIn();
			OpenMedalTrade(host, index);
			ExchangeDialog exchange = host.Dialog<ExchangeDialog>();
			exchange.eInputField.GetComponent<UnityEngine.UI.InputField>().text = "5000";
			exchange.InputLimitText();
			Assert.Equal(most, exchange.GetInputValue());
			Assert.Equal(most * ExchangeMedalDataManager.Get(index + 1).exchange_num, exchange.GetTotal());
		}
	}
}
