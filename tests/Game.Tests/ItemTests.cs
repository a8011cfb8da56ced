using System;
using System.Collections;
using LocalServer;
using UnityEngine;
using Xunit;

// Items: use, sell, gift, skill ball, exp tickets (ItemManager, ItemBaseScene and their dialogs).
public class ItemTests : IDisposable
{
	const int TRAINING_DRINK = 801;		// FOR_TRAINING, 2 held; the user has 10 of 11 training points
	const int MATCH_DRINK = 802;		// FOR_MATCH, none held

	public void Dispose()
	{
		DataBase.DataDefine.IsUseLocal = false;
	}

	static long Held(GameHost host, int itemId)
	{
		IDictionary stack = LocalServer.PlayerState.Find(host.Server.State.List("user_item_stacks"), "item_id", itemId);
		return stack == null ? 0 : LocalServer.PlayerState.Long(stack, "cnt");
	}

	// Use: ItemManager asks for the held stacks of the item's category, confirms, sends UseItem and
	// reports success; the server spends one and fills the training points, which the client's user shows.
	[Fact]
	public void UsingATrainingItemFillsTheTrainingPoints()
	{
		using (GameHost host = new GameHost())
		{
			LoggedIn.Start(host);
			bool? used = null;
			ItemManager.GetInstance().ItemUse(TRAINING_DRINK, ok => used = ok);
			LoggedIn.Message(host, TextDataManager.Change("MSG_PERSONALTRAINING_D_COSTRECOVERY")).OnButtonClickYes();
			LoggedIn.Message(host, TextDataManager.Change("MSG_COMMON_D_USEITEM")).OnButtonClickOk();
			Assert.True(host.RunUntil(() => used != null, 10));
			Assert.True(used);
			Assert.Equal(1, Held(host, TRAINING_DRINK));
			Assert.Equal(11, GameStateManager.mUserData.mValue.training_point);
		}
	}

	// Mistake: an item the user does not hold. ItemManager offers the shop instead of sending a use.
	[Fact]
	public void UsingAnItemNotHeldOffersTheShop()
	{
		using (GameHost host = new GameHost())
		{
			LoggedIn.Start(host);
			bool? used = null;
			ItemManager.GetInstance().ItemUse(MATCH_DRINK, ok => used = ok);
			LoggedIn.Message(host, TextDataManager.Change("MSG_TEAMTRAINING_D_NOITEM")).OnButtonClickNo();
			Assert.True(host.RunUntil(() => used != null, 10));
			Assert.False(used);
			Assert.Equal(10L, LocalServer.PlayerState.Long(host.Server.State.User, "match_point"));
		}
	}

	// Sell: on the item list's sell tab the held drinks are offered; the quantity stops at what is
	// held, and the sale adds their sell price to the club's money.
	[Fact]
	public void SellingItemsPaysTheirSellPrice()
	{
		using (GameHost host = new GameHost())
		{
			LoggedIn.Start(host);
			ItemBaseScene list = OpenItemList(host);
			list.eToggle[1].isOn = true;
			list.OnButtonClickToggleSell();
			Button(host, TRAINING_DRINK).OnButtonClick();
			ItemDialog sell = LoggedIn.Dialog<ItemDialog>(host);
			sell.OnButtonClickRight();
			sell.OnButtonClickRight();
			Assert.Equal(2, sell.GetInputValue());
			sell.OnButtonClickSell();
			LoggedIn.Message(host, TextDataManager.Change("MSG_ITEM_D_ITEMSSALE")).OnButtonClickYes();
			LoggedIn.Message(host, TextDataManager.Change("MSG_ITEM_D_SELLCOMPLETION")).OnButtonClickOk();
			Assert.True(host.RunUntil(() => !GameStateManager.mItemStack.mValue.ContainsKey(TRAINING_DRINK), 10));
			Assert.Equal(0, Held(host, TRAINING_DRINK));
			Assert.Equal(10000 + 2 * 10, GameStateManager.mUserData.mValue.game_point);
		}
	}

	// The item list as a dialog, with the tab toggles its prefab wires (item, sell, four present tabs);
	// its first opening shows the secretary's hint, which the player reads.
	static ItemBaseScene OpenItemList(GameHost host)
	{
		GameObject go = DialogManager.mInstance.CallItemListDialog(ItemCategoryId.NONE, (dialog, result) => { });
		ItemBaseScene list = go.GetComponent<ItemBaseScene>();
		for (int i = 0; i < list.eToggle.Length; i++)
		{
			list.eToggle[i] = EngineHost.CreatePlaceholder("eToggle" + i, go.transform).AddComponent<UnityEngine.UI.Toggle>();
		}
		Assert.True(host.RunUntil(() => list.mItems != null, 10));
		LoggedIn.ReadSecretary(host);
		return list;
	}

	// The list's button of an item, once the list has built it.
	static ButtonItem Button(GameHost host, int itemId)
	{
		ButtonItem found = null;
		Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ButtonItem>(),
			b => b.mIsUse && b.GetItemId() == itemId)) != null, 10));
		return found;
	}
}
