using System;
using UnityEngine;
using Xunit;

// Medal trade (MedalTradeDialog, ExchangeDialog) and exchange tickets (ExchangeTicketsDialog).
public class ExchangeTests
{
	const int COACH = 301;
	const int SKILL_BALL = 501;
	const int TICKET = 901;			// exchange ticket, 3 held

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
			host.LogIn();
			OpenMedalTrade(host);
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
			OpenMedalTrade(host);
			ExchangeDialog exchange = host.Dialog<ExchangeDialog>();
			Assert.True(exchange.eLockButtonChange.mLocked);
		}
	}

	// Exchange tickets: the exchange screen lists the open exchanges; two tickets buy a skill ball.
	[Fact]
	public void ExchangingTicketsGivesTheItem()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.EXCHANGE_TICKETS);
			ExchangeButtonItem found = null;
			Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ExchangeButtonItem>(), b => b.mIsUse)) != null, 10));
			host.ReadSecretary();
			found.OnButtonClick();
			host.Dialog<ExchangeTicketsExchangeDialog>().OnButtonClickChange();
			host.WaitDialog(TextDataManager.Change("MSG_TICKET_D_CONFIRMATION")).OnButtonClickYes();
			host.WaitDialog(TextDataManager.Change("MSG_TICKET_D_COMPLETION02")).OnButtonClickOk();
			Assert.Equal(1, GameStateManager.mItemStack.mValue[TICKET].cnt);
			Assert.Equal(2, GameStateManager.mItemStack.mValue[SKILL_BALL].cnt);
		}
	}

	// The exchange quantity: at most what the medals pay for, what fits in the item's stack (999, 3
	// coaches held), what is left of the exchange's limit, and at least 1; the total is the
	// quantity times the medals each.
	[Theory]
	[InlineData(10, 1, 0, 2)]           // 5 medals each: the balance pays for 2
	[InlineData(100000, 1, 0, 996)]     // the coaches' stack has room for 996
	[InlineData(100000, 2, 1, 2)]       // exp tickets: 3 at most, 1 done
	public void ExchangeQuantityIsCappedByMedalsStackAndLimit(long medals, int exchangeId, int done, int most)
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["medal"] = medals;
			host.LogIn();
			bool? fetched = null;
			ItemManager.GetInstance().GetItemStacks(ItemCategoryId.COACH, ok => fetched = ok);
			Assert.True(host.RunUntil(() => fetched == true, 10));
			ExchangeMedalData data = ExchangeMedalDataManager.Get(exchangeId);
			GameObject go = DialogManager.mInstance.CallExchangeMedalDialog(ExchangeDialog.ButtonType.ChangeClose, data, done, (dialog, result) => { });
			ExchangeDialog exchange = go.GetComponent<ExchangeDialog>();
			exchange.eInputField.GetComponent<UnityEngine.UI.InputField>().text = "5000";
			exchange.InputLimitText();
			Assert.Equal(most, exchange.GetInputValue());
			Assert.Equal(most * data.exchange_num, exchange.GetTotal());
		}
	}
}
