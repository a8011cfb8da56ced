using System;
using System.Collections;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TradeTests
{
	// A footballer of the seed's player who is in no deck.
	const long FREE_FOOTBALLER = 8;

	// The trade scene of a player who has seen its guide: the partner list, then the trade window
	// opened from the seed's one friend (Rival FC).
	static CanvasTrade OpenTradeWithTheFriend(GameHost host)
	{
		host.LogIn();
		SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("trade_guide_end");
		host.Enter(SceneChanger.SceneName.TRADE);
		TradeScene scene = Object.FindObjectOfType<TradeScene>();
		Assert.True(host.RunUntil(() => scene.e_CanvasFriend.e_Content.childCount == 1));
		scene.e_CanvasFriend.e_Content.GetChild(0).GetComponent<FriendList.FriendImageWindow>().OnClickYes();
		Assert.True(host.RunUntil(() => scene.e_CanvasTrade.gameObject.activeSelf));
		host.Frames(3);
		return scene.e_CanvasTrade;
	}

	// Trade: a footballer offered to a friend; the server holds the offer and marks him as on
	// trade, the reply's footballers reach the player's data, the window reports the offer and
	// goes back to the top.
	[Fact]
	public void OfferingAFootballerToAFriendMarksHimAsOnTrade()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTradeWithTheFriend(host);
			Assert.Equal("Choose what to offer and press Yes.", trade.e_CampaignTelop.e_TelopText.text);
			trade.AddSendPlayer(new TradePlayerInfo(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER]));

			trade.OnClickYesButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEAPPLYCOMPLETION"), "Rival FC")), BaseDialog.Result.Ok);

			IDictionary offer = (IDictionary)host.Server.State["trade"];
			Assert.Equal(2L, ((IDictionary)offer["other_user"])["user_id"]);
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER].IsTrade());
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP));
		}
	}

	// An offer without a footballer: the window refuses it with its own dialog and sends nothing.
	[Fact]
	public void AnOfferWithoutAFootballerIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTradeWithTheFriend(host);

			trade.OnClickYesButton();
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADESETTINGNOT")));
			Assert.Null(host.Server.State["trade"]);
		}
	}

	// The trade tickets a player holds: the counts of the ticket stacks added up; none without
	// stacks.
	[Fact]
	public void TradeTicketsAreTheStacksAddedUp()
	{
		Assert.Equal(7, TradeUtil.CalcItemTotalNum(new System.Collections.Generic.List<ItemStack> { new ItemStack { cnt = 3 }, new ItemStack { cnt = 4 } }));
		Assert.Equal(0, TradeUtil.CalcItemTotalNum(null));
	}

	// Who can be offered a trade: a friend of the same publisher and division who is not trading
	// and has played at least PRESENT_LIMIT_LOGIN_DAY (7) days.
	[Fact]
	public void OnlyAnIdleFriendOfTheSameDivisionWithEnoughPlayDaysCanTrade()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Func<Action<OtherUser>, bool> canTrade = change =>
			{
				OtherUser user = new OtherUser { user_id = 2, division_id = 1, client_edition = 0, friendship = 3, trade_alive = 0, total_login_day = 7 };
				change(user);
				return TradeUtil.IsCanTrade(user);
			};
			Assert.True(canTrade(u => { }));
			Assert.False(canTrade(u => u.total_login_day = 6));
			Assert.False(canTrade(u => u.friendship = 1));
			Assert.False(canTrade(u => u.trade_alive = 1));
			Assert.False(canTrade(u => u.division_id = 2));
			Assert.False(canTrade(u => u.client_edition = 5));
		}
	}
}
