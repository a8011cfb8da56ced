using System;
using System.Collections;
using LocalServer;
using UnityEngine;
using Xunit;

// Items: use, sell, gift, skill ball, exp tickets (ItemManager, ItemBaseScene and their dialogs).
public class ItemTests : IDisposable
{
	const int TRAINING_DRINK = 801;		// FOR_TRAINING, 2 held; the user has 10 of 11 training points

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
}
