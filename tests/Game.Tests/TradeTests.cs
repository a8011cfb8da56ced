using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TradeTests
{
	// A footballer of the seed's player who is in no deck (the first row of the select window with
	// its trade button; its footballer_id is its id); the seed's friend, Rival FC, and the footballer
	// he offers (pc_footballers 5, which the player has once).
	const long FREE_FOOTBALLER = 8;
	const long RIVAL_ID = 2, RIVAL_FOOTBALLER = 5;
	// The trade ticket (the seed's trade_ticket_item_id).
	const long TRADE_TICKET = 42;

	// The trade scene of a player who has seen its guide (seed changes the player further).
	static CanvasTrade OpenTrade(GameHost host, Action<LocalServer.PlayerState> seed = null)
	{
		host.LogIn(state => { GameHost.SeenEveryGuide(state); if (seed != null) { seed(state); } });
		host.Enter(SceneChanger.SceneName.TRADE);
		return Object.FindObjectOfType<TradeScene>().e_CanvasTrade;
	}

	// The trade tickets the server holds for the player.
	static long Tickets(GameHost host)
	{
		return LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", TRADE_TICKET), "cnt");
	}

	// The partner list, then the trade window opened from the friend's row (the seed's three trade tickets held).
	static CanvasTrade OpenTradeWithTheFriend(GameHost host)
	{
		CanvasTrade trade = OpenTrade(host);
		Assert.True(host.RunUntil(() => Object.FindObjectOfType<TradeScene>().e_CanvasFriend.e_Content.childCount == 1));
		TitleSteps.Frames(host, 2);
		TitleSteps.Send("e_FriendPanelPrefab(Clone)", "OnClickYes");
		Assert.True(host.RunUntil(() => trade.gameObject.activeSelf));
		host.Frames(3);
		return trade;
	}

	// The select window, opened from the trade's add button, once its rows are there.
	static void OpenSelectWindow(GameHost host)
	{
		TitleSteps.Send("e_CanvasTrade", "OnClickAddPlayerButton");
		Assert.True(host.RunUntil(() => Program.Find("e_PrefabPlayerSelect(Clone)/e_Content") != null && Program.Find("eButtonYes@1") != null));
	}

	// The player's trade with a friend: Rival FC's offer of his footballer, or, answered, the
	// player's own offer of FREE_FOOTBALLER with Rival FC's answer.
	static Action<LocalServer.PlayerState> TradeWithRival(bool answered)
	{
		return state =>
		{
			IDictionary rival = (IDictionary)((IDictionary)state.List("friends")[0])["other_user"];
			rival["trade_alive"] = 1L;
			Dictionary<string, object> trade = new Dictionary<string, object> { { "id", 900L }, { "other_user", rival } };
			if (answered)
			{
				IDictionary offered = LocalServer.PlayerState.Find(state.List("user_footballers"), "id", FREE_FOOTBALLER);
				offered["other_trade"] = 1L;
				trade["from_user_id"] = 1L;
				trade["advance"] = 2L;
				trade["from_pc_footballer_id1"] = offered["footballer_id"];
				trade["to_pc_footballer_id1"] = RIVAL_FOOTBALLER;
				trade["user_footballers"] = new List<object> { offered };
			}
			else
			{
				trade["from_user_id"] = RIVAL_ID;
				trade["advance"] = 1L;
				trade["from_pc_footballer_id1"] = RIVAL_FOOTBALLER;
				trade["user_footballers"] = new List<object>();
			}
			state["trade"] = trade;
		};
	}

	// Trade: a footballer chosen in the select window and an item chosen in the item list offered to
	// a friend; the server holds the offer with both, marks the footballer as on trade and takes his
	// trade ticket, the reply's footballers reach the player's data, the window reports the offer and
	// goes back to TOP.
	[Fact]
	public void OfferingAFootballerAndAnItemToAFriendMarksHimAsOnTrade()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTradeWithTheFriend(host);
			Assert.Equal("Choose what to offer and press Yes.", trade.e_CampaignTelop.e_TelopText.text);
			OpenSelectWindow(host);
			Assert.True(Program.Command("click eButtonYes"));
			TitleSteps.Send("e_CanvasTrade", "OnClickAddItemButton");
			Assert.True(host.RunUntil(() => GameObject.Find("eItemPrefab(Clone)") != null));
			TitleSteps.Frames(host);
			TitleSteps.Send("eItemPrefab(Clone)", "OnButtonClick");
			host.Dialog<ItemDialog>();
			TitleSteps.Send("DialogItem(Clone)", "OnButtonClickPresent");
			Assert.True(host.RunUntil(() => trade.e_ObjMyScrollArea.transform.childCount == 2));

			TitleSteps.Send("e_CanvasTrade", "OnClickYesButton");
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEAPPLYCOMPLETION"), "Rival FC")), BaseDialog.Result.Ok);

			IDictionary offer = (IDictionary)host.Server.State["trade"];
			Assert.Equal(RIVAL_ID, ((IDictionary)offer["other_user"])["user_id"]);
			Assert.Equal(FREE_FOOTBALLER, ((IDictionary)((IList)offer["user_footballers"])[0])["id"]);
			Assert.Single((IList)offer["from_user_trade_items"]);
			Assert.Equal(2, Tickets(host));
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER].IsTrade());
			Assert.True(host.RunUntil(() => SceneChanger.Instance.GetNowScene() == SceneChanger.SceneName.TOP));
		}
	}

	// The in-deck check: a footballer of a deck has no trade button in the select window, only the
	// info button, which names the deck he plays in.
	[Fact]
	public void ADeckMemberIsRefusedByTheInDeckCheck()
	{
		using (GameHost host = new GameHost())
		{
			OpenTradeWithTheFriend(host);
			OpenSelectWindow(host);
			TradePlayerPanel keeper = Program.Find("eButtonInfo@1").transform.parent.GetComponent<TradePlayerPanel>();
			Assert.False(keeper.eButtonYes.gameObject.activeSelf);

			Assert.True(Program.Command("click eButtonInfo@1"));

			host.WaitDialog(string.Format(TextDataManager.Change("MSG_TRADE_D_IMPOSSIBLE03"), "Main"));
		}
	}

	// An offer without a footballer: the window refuses it with its own dialog and sends nothing.
	[Fact]
	public void AnOfferWithoutAFootballerIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			OpenTradeWithTheFriend(host);

			TitleSteps.Send("e_CanvasTrade", "OnClickYesButton");
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADESTART")), BaseDialog.Result.Yes);

			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADESETTINGNOT")));
			Assert.Null(host.Server.State["trade"]);
		}
	}

	// A friend's offer answered: the trade opens on it, the player puts in a footballer from the
	// select window and answers; the trade waits for the friend with the footballer on trade, his
	// trade ticket taken.
	[Fact]
	public void AFriendsOfferIsAnsweredWithAFootballer()
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTrade(host, TradeWithRival(false));
			Assert.True(host.RunUntil(() => trade.gameObject.activeSelf && trade.e_ObjOtherScrollArea.transform.childCount == 1));
			host.Frames(3);
			OpenSelectWindow(host);
			Assert.True(Program.Command("click eButtonYes"));

			TitleSteps.Send("e_CanvasTrade", "OnClickYesButton");
			host.Press(host.WaitDialog(TextDataManager.Change("MSG_TRADE_D_TRADEREPLY")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TRADE_D_TRADEREPLYCOMPLETION"), "Rival FC")), BaseDialog.Result.Ok);

			IDictionary answer = (IDictionary)host.Server.State["trade"];
			Assert.Equal(2L, answer["advance"]);
			Assert.Equal(FREE_FOOTBALLER, answer["to_pc_footballer_id1"]);
			Assert.Equal(2, Tickets(host));
			Assert.True(GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER].IsTrade());
		}
	}

	// The player's offer that the friend answered, with the seed's tickets held: the trade made, the offered
	// footballer leaves the club and the friend's waits in the present box, where, received, he joins the
	// club, free to be traded; cancelled instead, the offered footballer is free again and his trade
	// ticket comes back.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AnAnsweredOfferIsMadeOrCancelled(bool made)
	{
		using (GameHost host = new GameHost())
		{
			CanvasTrade trade = OpenTrade(host, TradeWithRival(true));
			Assert.True(host.RunUntil(() => trade.gameObject.activeSelf));
			host.Frames(3);
			// The tickets held (the ticket stack's, not the other items') and the one the offer holds.
			Assert.Equal(StringUtility.Format(TextDataManager.Change("MSG_TRADE_T_TICKETNUM"), 1, 4), trade.e_TextTicketNum.text);

			TitleSteps.Send("e_CanvasTrade", made ? "OnClickYesButton" : "OnClickNoButton");
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change(made ? "MSG_TRADE_D_TRADE" : "MSG_TRADE_D_TRADECANCEL"), "Rival FC")), BaseDialog.Result.Yes);
			host.Press(host.WaitDialog(StringUtility.Format(TextDataManager.Change(made ? "MSG_TRADE_D_TRADECOMPLETION" : "MSG_TRADE_D_TRADECANCELREPORT2"), "Rival FC")), BaseDialog.Result.Ok);

			Assert.Null(host.Server.State["trade"]);
			Assert.Equal(made ? 3 : 4, Tickets(host));
			Assert.Equal(!made, GameStateManager.mOwnedFootballerData.mValue.ContainsKey(FREE_FOOTBALLER));
			if (made)
			{
				Assert.Equal(1, GameStateManager.mOwnedFootballerData.mValue.Values.Count(footballer => footballer.footballer_id == RIVAL_FOOTBALLER));
				IDictionary gift = (IDictionary)host.Server.State.List("user_boxes").Last();
				host.Enter(SceneChanger.SceneName.USER_BOX);
				Assert.True(host.RunUntil(() => Object.FindObjectsOfType<PresentPanel>().Any(panel => panel.GetId() == (long)gift["id"])));
				host.Frames(3);
				Object.FindObjectsOfType<PresentPanel>().First(panel => panel.GetId() == (long)gift["id"]).OnButtonClickReceive();
				host.Press(host.WaitDialog(TextDataManager.Change("MSG_USERBOX_D_WINDOW5").Replace("{ITEM}", "Player Block")), BaseDialog.Result.Yes);
				host.Press(host.Dialog<BaseDialog>(), BaseDialog.Result.Ok);
			}
			Assert.Equal(made ? 2 : 1, GameStateManager.mOwnedFootballerData.mValue.Values.Count(footballer => footballer.footballer_id == RIVAL_FOOTBALLER));
			Assert.True(made || !GameStateManager.mOwnedFootballerData.mValue[FREE_FOOTBALLER].IsTrade());
			// The friend's footballer who joined can be traded again.
			Assert.All(GameStateManager.mOwnedFootballerData.mValue.Values.Where(footballer => footballer.footballer_id == RIVAL_FOOTBALLER), footballer => Assert.True(footballer.IsCanTrade()));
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
