using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Item shop and paid coins (ItemShopDialog, InAppPurchaseManager). Store billing answers paid only where the test opened the store.
public class ShopTests
{
	const int COACH_SET = 1;		// shop item: one coach (301) for 500 game points
	const int COACH = 301;
	const int EXP_TICKETS_SET = 2;	// shop item: three exp tickets (401, 5 held) for 10 coins
	const int EXP_TICKET = 401;
	const int COIN_PACK = 0;		// a coin pack's button holds no shop item

	// Buy, in the shop of SCOUT › Shop: the scene opens on the coin tab, its item tab lists the
	// shop's items; a coach bought for club money and exp tickets bought for coins join the stacks,
	// and the header shows what is left of both.
	[Fact]
	public void BuyingInTheShopPaysClubMoneyAndCoins()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.ITEM_SHOP);
			ItemShopDialog shop = UnityEngine.Object.FindObjectOfType<ItemShopScene>().eItemShopDialog;
			host.ReadSecretary();
			shop.eToggle[1].isOn = true;
			shop.OnButtonClickToggleItem();
			Buy(host, COACH_SET);
			Assert.True(host.RunUntil(() => GameStateManager.mItemStack.mValue[COACH].cnt == 4, 10));
			Buy(host, EXP_TICKETS_SET);
			Assert.True(host.RunUntil(() => GameStateManager.mItemStack.mValue[EXP_TICKET].cnt == 5 + 3, 10));
			Assert.Equal(10000 - 500, GameStateManager.mUserData.mValue.game_point);
			Assert.Equal(100 - 10, GameStateManager.mUserData.mValue.free_money);
			string money = string.Format(TextDataManager.Change("MSG_HEADER_T_009"), 10000 - 500);
			string coins = string.Format(TextDataManager.Change("MSG_HEADER_T_010"), 100 - 10);
			Assert.True(host.RunUntil(() => MenuCommon.Instance.e_MoneyText.text == money && MenuCommon.Instance.e_PointText.text == coins, 10));
		}
	}

	// Mistake: too few game points, in the shop of the header's coin button. The shop says so (and
	// offers the sell screen) without buying.
	[Fact]
	public void BuyingWithoutEnoughGamePointsIsRefused()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.User["game_point"] = 100L;
			host.LogIn();
			MenuCommon.Instance.OnButtonClickBfbCoin();
			ItemShopDialog shop = host.Dialog<ItemShopDialog>();
			shop.eToggle[1].isOn = true;
			shop.OnButtonClickToggleItem();
			ShopButton(host, COACH_SET).OnButtonClick();
			host.Dialog<ItemDialog>().OnButtonClickPurchase();
			host.Dialog<ItemBuyDialog>().OnButtonClickYes();
			host.WaitDialog(TextDataManager.Change("MSG_SHOP_D_GAMEPOINTSHORT")).OnButtonClickNo();
			EngineHost.RunFrames(5);
			Assert.Equal(3, GameStateManager.mItemStack.mValue[COACH].cnt);
			Assert.Equal(100L, LocalServer.PlayerState.Long(host.Server.State.User, "game_point"));
		}
	}

	// Paid coins, in the shop of the header's coin button: its coin tab settles the store's
	// leftovers (RECOVERY) and lists the coin packs; a pack bought where the store cannot take
	// payments ends in the shop's purchase error, and no coins arrive.
	[Fact]
	public void PaidCoinPurchaseIsNotCredited()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			MenuCommon.Instance.OnButtonClickBfbCoin();
			ShopButton(host, COIN_PACK).OnButtonClick();
			host.Dialog<ItemDialog>().OnButtonClickPurchase();
			host.WaitDialog(string.Format(TextDataManager.Change("MSG_ERROR_89"), (int)InAppPurchaseManager.ERROR_TYPE.E_UNKNOWN));
			Assert.Equal(0L, GameStateManager.mUserData.mValue.toll_money);
			Assert.Equal(0L, LocalServer.PlayerState.Long(host.Server.State.User, "toll_money"));
		}
	}

	// Paid coins where the test opened the store: the coin tab lists the pack at the store's price;
	// bought, the server takes the purchase with the payload it issued and gives the pack's coins and
	// its addition (free coins), which the shop's result reports; the store's purchase is consumed.
	[Fact]
	public void PaidCoinPurchaseIsCredited()
	{
		using (GameHost host = new GameHost())
		{
			Prime31.GoogleIAB.openStore(new Dictionary<string, int> { { "coin_100", 120 } });
			host.LogIn();
			MenuCommon.Instance.OnButtonClickBfbCoin();
			ButtonItem pack = ShopButton(host, COIN_PACK);
			Assert.Equal(string.Format(TextDataManager.Change("MSG_SHOP_T_PRICE"), "¥120"), pack.eTextItemNumberBellevo.text);
			pack.OnButtonClick();
			host.Dialog<ItemDialog>().OnButtonClickPurchase();
			BfbCoinBuyDialog result = host.Dialog<BfbCoinBuyDialog>();
			Assert.Equal(TextDataManager.Change("MSG_SHOP_T_PURCHASE6_BFBCOIN").Replace("{0}", "10"), result.e_FreeNumText.text);
			Assert.Equal(100L, GameStateManager.mUserData.mValue.toll_money);
			Assert.Equal(100 + 10, GameStateManager.mUserData.mValue.free_money);
			Assert.Equal(100L, LocalServer.PlayerState.Long(host.Server.State.User, "toll_money"));
			Assert.Empty(((Miladex.Bfb.InAppPurchase.AndroidGooglePlayIapManager)Miladex.Bfb.InAppPurchase.IapManager.Instance).UnconsumedPurchases);
		}
	}

	// Buys one of a shop item: its button, the item window's purchase, the "buy?" window's yes and
	// the "bought" list's ok; then the shop's list is built again.
	static void Buy(GameHost host, int shopItemId)
	{
		ShopButton(host, shopItemId).OnButtonClick();
		host.Dialog<ItemDialog>().OnButtonClickPurchase();
		ItemBuyDialog ask = host.Dialog<ItemBuyDialog>();
		ask.OnButtonClickYes();
		ItemBuyDialog bought = host.Dialog<ItemBuyDialog>(d => d != ask);
		bought.OnButtonClickOk();
		Assert.True(host.RunUntil(() => bought == null, 10));
		host.Settle();
	}

	// The shop's button of a shop item, once the list has built it and laid it out.
	static ButtonItem ShopButton(GameHost host, int shopItemId)
	{
		ButtonItem found = null;
		Assert.True(host.RunUntil(() => (found = Array.Find(UnityEngine.Object.FindObjectsOfType<ButtonItem>(),
			b => b.mIsUse && b.GetShopItemId() == shopItemId)) != null, 10));
		EngineHost.RunFrames(3);
		return found;
	}
}
