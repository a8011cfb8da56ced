using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// Present box (UserBoxScene, PresentPanel). Seed box: 1 = two coaches, 2 = footballer 19, 3 = ten coins.
public class PresentBoxTests
{
	const int COACH = 301;

	// The present box scene with its gifts listed; the panel of the gift with that box id.
	static PresentPanel Open(GameHost host, int boxId)
	{
		SceneChanger.Instance.SceneChange(SceneChanger.SceneName.USER_BOX, true);
		Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PresentPanel>().Length >= 3, 10));
		EngineHost.RunFrames(3);
		return UnityEngine.Object.FindObjectsOfType<PresentPanel>().First(p => p.GetId() == boxId);
	}

	static long Held(GameHost host, int itemId)
	{
		return LocalServer.PlayerState.Long(LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", itemId), "cnt");
	}

	// Receive: the two coaches of gift 1 join the stacks and the gift leaves the box. The receipt
	// history (MessageGetUserBoxHistories) then lists gift 1 alone and counts it (not the gifts left),
	// on its one page, with no receive all (its button and label hidden).
	[Fact]
	public void ReceivingAGiftTakesItOutOfTheBox()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Open(host, 1).OnButtonClickReceive();
			host.WaitDialog(TextDataManager.Change("MSG_USERBOX_D_WINDOW9").Replace("{ITEM}", "Coach").Replace("{NUM}", "2")).OnButtonClickOk();
			Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PresentPanel>().Count(p => p.gameObject.activeInHierarchy) == 2, 10));
			Assert.Equal(5L, Held(host, COACH));
			Assert.Null(LocalServer.PlayerState.Find(host.Server.State.List("user_boxes"), "id", 1));

			UserBoxScene scene = UnityEngine.Object.FindObjectOfType<UserBoxScene>();
			scene.eToggle[(int)UserBoxScene.Type.RECEIPT].isOn = true;
			scene.OnButtonClickReceipt();
			Assert.True(host.RunUntil(() => UnityEngine.Object.FindObjectsOfType<PresentPanel>().Count(p => p.gameObject.activeInHierarchy) == 1, 10));
			Assert.Equal(1, UnityEngine.Object.FindObjectsOfType<PresentPanel>().Single(p => p.gameObject.activeInHierarchy).GetId());
			Assert.Equal(TextDataManager.Change("MSG_USERBOX_T_TOTALPRESENTNUM_01").Replace("{NUM}", "1"), scene.eTextAllNumber.text);
			Assert.Equal(new[] { "1", "1" }, new[] { scene.ePageNumber.text, scene.ePageNumberMax.text });
			Assert.False(scene.eTextItemAll.gameObject.activeInHierarchy);

			// Back at TOP, the box's badge counts the two gifts left.
			host.Enter(SceneChanger.SceneName.TOP);
			Assert.True(host.RunUntil(() => GameStateManager.mUserBadge.user_box_cnt == 2, 10));
		}
	}

	// Sell: the two coaches of gift 1 for their sale price; the message tells the club money before
	// and after the sale.
	[Fact]
	public void SellingAGiftTellsTheMoneyBeforeAndAfter()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Open(host, 1).OnButtonClickSell();
			host.Press(host.Dialog<BaseDialog>(), BaseDialog.Result.Yes);
			host.WaitDialog(TextDataManager.Change("MSG_USERBOX_D_WINDOW13").Replace("{ITEM}", "Coach").Replace("{NUM}", "2")
				.Replace("{GAME_POINT_OLD}", "10000").Replace("{GAME_POINT_NEW}", "10100")).OnButtonClickOk();
			Assert.Equal(10100, GameStateManager.mUserData.mValue.game_point);
		}
	}

	// Sell: the footballer of gift 2 (Player Hunter, level 1) for his sale price and his medals
	// (pc_footballers other_sell_medal 2), as a footballer's sale gives; the user's medals go up.
	[Fact]
	public void SellingAFootballerGiftGivesHisMedals()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Open(host, 2).OnButtonClickSell();
			host.Press(host.Dialog<BaseDialog>(), BaseDialog.Result.Yes);
			host.WaitDialog(TextDataManager.Change("MSG_GACHARESULT_D_CHECK09")).OnButtonClickOk();
			Assert.Equal(12, GameStateManager.mUserData.mValue.medal);
			Assert.Equal(10210, GameStateManager.mUserData.mValue.game_point);
		}
	}

	// Receive: the ten coins of gift 3 add to the user's coins, the client's and the server's.
	[Fact]
	public void ReceivingCoinsAddsThemToTheCoins()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			Open(host, 3).OnButtonClickReceive();
			host.WaitDialog(TextDataManager.Change("MSG_USERBOX_D_WINDOW9").Replace("{ITEM}", "Coin").Replace("{NUM}", "10")).OnButtonClickOk();
			Assert.Equal(110, GameStateManager.mUserData.mValue.free_money);
			Assert.Equal(110L, host.Server.State.User["free_money"]);
		}
	}

	// Mistake: coins that would pass the coin limit (MAX_MONEY). The box says so and keeps the gift.
	[Fact]
	public void ReceivingCoinsOverTheLimitIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["free_money"] = 999995L;
			host.LogIn();
			Open(host, 3).OnButtonClickReceive();
			host.WaitDialog(TextDataManager.Change("MSG_ERROR_79")).OnButtonClickOk();
			EngineHost.RunFrames(5);
			Assert.NotNull(LocalServer.PlayerState.Find(host.Server.State.List("user_boxes"), "id", 3));
			Assert.Equal(999995, GameStateManager.mUserData.mValue.free_money);
		}
	}
}
