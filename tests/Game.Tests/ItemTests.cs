using System;
using System.Collections;
using UnityEngine;
using Xunit;

// Items: use, sell, gift, skill ball, exp tickets (ItemManager, ItemBaseScene and their dialogs).
public class ItemTests
{
	const int TRAINING_DRINK = 801;		// FOR_TRAINING, 2 held; the user has 10 of 11 training points
	const int MATCH_DRINK = 802;		// FOR_MATCH, none held
	const int COACH = 301;				// giftable, 3 held
	const int EXP_TICKET = 401;			// footballer exp boost for an hour, 5 held
	const int SKILL_BALL = 501;			// teaches skill 1 (any position), 1 held
	const int STATUS_RESET = 701;		// STATUS_RESET, none held
	const int FOOTBALLER = 3;			// no learned skill yet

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
			host.LogIn();
			bool? used = null;
			ItemManager.GetInstance().ItemUse(TRAINING_DRINK, ok => used = ok);
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_PERSONALTRAINING_D_COSTRECOVERY"), ItemDataManager.Get(TRAINING_DRINK).name, 2)).OnButtonClickYes();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_USEITEM"), ItemDataManager.Get(TRAINING_DRINK).name)).OnButtonClickOk();
			Assert.True(host.RunUntil(() => used != null, 10));
			Assert.True(used);
			Assert.Equal(1, Held(host, TRAINING_DRINK));
			Assert.Equal(11, GameStateManager.mUserData.mValue.training_point);
		}
	}

	// A match item (FOR_MATCH) asks the pre-match question to use it, not the training points' one.
	[Fact]
	public void UsingAMatchItemAsksThePreMatchQuestion()
	{
		using (GameHost host = new GameHost())
		{
			host.Server.State.AddItem(MATCH_DRINK, 1, (long)ItemCategoryId.FOR_MATCH);
			host.LogIn();
			ItemManager.GetInstance().ItemUse(MATCH_DRINK, ok => { });
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK1"), ItemDataManager.Get(MATCH_DRINK).name, 1)).OnButtonClickNo();
		}
	}

	// Mistake: an item the user does not hold. ItemManager offers the shop instead of sending a use.
	[Fact]
	public void UsingAnItemNotHeldOffersTheShop()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			bool? used = null;
			ItemManager.GetInstance().ItemUse(MATCH_DRINK, ok => used = ok);
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_TEAMTRAINING_D_NOITEM"), ItemDataManager.Get(MATCH_DRINK).name)).OnButtonClickNo();
			Assert.True(host.RunUntil(() => used != null, 10));
			Assert.False(used);
			Assert.Equal(10L, LocalServer.PlayerState.Long(host.Server.State.User, "match_point"));
		}
	}

	// Sell: on the item list's sell tab the held drinks are offered (a row shows no sale time limit); the
	// quantity stops at what is held, and the sale adds their sell price to the club's money, which the
	// header shows.
	[Fact]
	public void SellingItemsPaysTheirSellPrice()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			ItemBaseScene list = OpenItemList(host);
			list.eToggle[1].isOn = true;
			list.OnButtonClickToggleSell();
			ButtonItem row = Button(host, TRAINING_DRINK);
			row.OnButtonClick();
			ItemDialog sell = host.Dialog<ItemDialog>();
			Assert.False(row.e_TextLimit.gameObject.activeInHierarchy);
			sell.OnButtonClickRight();
			sell.OnButtonClickRight();
			Assert.Equal(2, sell.GetInputValue());
			sell.OnButtonClickSell();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_ITEM_D_ITEMSSALE"), ItemDataManager.Get(TRAINING_DRINK).name, 2)).OnButtonClickYes();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_ITEM_D_SELLCOMPLETION"), ItemDataManager.Get(TRAINING_DRINK).name, 2)).OnButtonClickOk();
			Assert.True(host.RunUntil(() => !GameStateManager.mItemStack.mValue.ContainsKey(TRAINING_DRINK), 10));
			Assert.Equal(0, Held(host, TRAINING_DRINK));
			Assert.Equal(10000 + 2 * 10, GameStateManager.mUserData.mValue.game_point);
			string money = string.Format(TextDataManager.Change("MSG_HEADER_T_009"), 10000 + 2 * 10);
			Assert.True(host.RunUntil(() => MenuCommon.Instance.e_MoneyText.text == money, 10), MenuCommon.Instance.e_MoneyText.text);
		}
	}

	// Gift: the present button of a friend's club (the friend list's row, its profile) opens the
	// present list of the giftable items; the chosen number of coaches goes to the friend.
	[Fact]
	public void GivingItemsToAFriendSendsThem()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			host.Enter(SceneChanger.SceneName.FRIEND);
			Assert.True(host.RunUntil(() => GameObject.Find("e_FriendPanelPrefab(Clone)") != null));
			TitleSteps.Send("e_FriendPanelPrefab(Clone)", "OnClickProfile");
			Assert.True(host.RunUntil(() => GameObject.Find("ClubInformation(Clone)") != null));
			TitleSteps.Send("ClubInformation(Clone)", "OnButtonClickPresent");
			Button(host, COACH).OnButtonClick();
			ItemDialog gift = host.Dialog<ItemDialog>();
			gift.OnButtonClickRight();
			gift.OnButtonClickPresent();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_GIFT_D_GIFTCHECK"), "Rival FC", ItemDataManager.Get(COACH).name, 2)).OnButtonClickYes();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_GIFT_D_GIFTCOMPLETION"), "Rival FC")).OnButtonClickOk();
			Assert.True(host.RunUntil(() => GameStateManager.mItemStack.mValue[COACH].cnt == 1, 10));
			Assert.Equal(1, Held(host, COACH));
		}
	}

	// Exp ticket: used from the item list, it starts the footballers' exp boost that the user shows.
	[Fact]
	public void UsingAnExpTicketStartsTheFootballerExpBoost()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenItemList(host);
			Button(host, EXP_TICKET).OnButtonClick();
			host.Dialog<ItemDialog>().OnButtonClickUse();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_COMMON_D_USEITEM"), ItemDataManager.Get(EXP_TICKET).name)).OnButtonClickOk();
			Assert.True(host.RunUntil(() => GameStateManager.mItemStack.mValue[EXP_TICKET].cnt == 4, 10));
			Assert.Equal(EXP_TICKET, GameStateManager.mUserData.mValue.footballer_exp_item_id);
			Assert.True(GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.footballer_exp_up_time));
		}
	}

	// The dialog of an item that can only be used (an exp ticket on the item list's use tab) shows its
	// use button's label, not the labels of the sell and buy buttons that it hides.
	[Fact]
	public void TheUseDialogShowsNoSellOrBuyLabel()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			OpenItemList(host);
			Button(host, EXP_TICKET).OnButtonClick();
			ItemDialog use = host.Dialog<ItemDialog>();
			Assert.True(use.eUseText.gameObject.activeInHierarchy);
			Assert.False(use.eSellText.gameObject.activeInHierarchy);
			Assert.False(use.ePurchaseText.gameObject.activeInHierarchy);
		}
	}

	// The item used from the item list (its button, the item dialog's use) on FOOTBALLER, chosen in the
	// footballer choice that it opens.
	static SkillBallDialog UseOnTheFootballer(GameHost host, int item)
	{
		OpenItemList(host);
		Button(host, item).OnButtonClick();
		host.Dialog<ItemDialog>().OnButtonClickUse();
		SkillBallDialog footballers = host.Dialog<SkillBallDialog>();
		host.AnimationEnds(footballers);
		footballers.OnButtonClickFootballer(FOOTBALLER);
		host.AnimationEnds(footballers);
		return footballers;
	}

	// Skill ball: used from the item list on a chosen footballer and skill slot, it teaches the ball's
	// skill in that slot.
	[Fact]
	public void UsingASkillBallTeachesTheSkill()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn();
			SkillBallDialog footballers = UseOnTheFootballer(host, SKILL_BALL);
			SkillBallDialog slots = host.Dialog<SkillBallDialog>(d => d != footballers);
			host.AnimationEnds(slots);
			slots.OnButtonClickSkill(0);
			host.AnimationEnds(slots);
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_ITEM_D_USECHEAK2"), ItemDataManager.Get(SKILL_BALL).name)).OnButtonClickYes();
			host.WaitDialog(StringUtility.Format(TextDataManager.Change("MSG_ITEM_D_SKILLSET"), SkillDataManager.GetFormSkillBallItemId(SKILL_BALL).name, SkillDataManager.GetFormSkillBallItemId(SKILL_BALL).level)).OnButtonClickOk();
			Assert.True(host.RunUntil(() => !GameStateManager.mItemStack.mValue.ContainsKey(SKILL_BALL), 10));
			OwnedFootballerData taught = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			Assert.Equal(1, taught.skill_slot_number);
			Assert.Equal(SkillDataManager.GetFormSkillBallItemId(SKILL_BALL).id, taught.skill_id1);
		}
	}

	// Status reset: used from the item list on a footballer with allocated points (3 on two
	// abilities, 5 bonus points left), it gives them back as his bonus points, his abilities as
	// before the allocation.
	[Fact]
	public void UsingAStatusResetGivesBackTheAllocatedPoints()
	{
		using (GameHost host = new GameHost())
		{
			host.LogIn(state =>
			{
				IDictionary footballer = LocalServer.PlayerState.Find(state.List("user_footballers"), "id", FOOTBALLER);
				footballer["ability_finish"] = 2L;
				footballer["ability_speed"] = 1L;
				state.AddItem(STATUS_RESET, 1, (long)ItemCategoryId.STATUS_RESET);
			});
			UseOnTheFootballer(host, STATUS_RESET);
			CommonFootballerData pc = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER].commonData;
			host.WaitDialog(string.Format(TextDataManager.Change("MSG_ITEM_D_USECHEAK1"), ItemDataManager.Get(STATUS_RESET).name)).OnButtonClickYes();
			host.WaitDialog(string.Format(TextDataManager.Change("MSG_ITEM_D_BONUSPOINTRESET"), pc.name, pc.playing_year)).OnButtonClickOk();
			Assert.True(host.RunUntil(() => !GameStateManager.mItemStack.mValue.ContainsKey(STATUS_RESET), 10));
			OwnedFootballerData reset = GameStateManager.mOwnedFootballerData.mValue[FOOTBALLER];
			Assert.Equal(new[] { 8, 0, 0 }, new[] { reset.ability_bonus_point, reset.ability_finish, reset.ability_speed });
		}
	}

	// Lookups over the item table's rows: by category, the n-th of a category in table order, and the
	// first of a category with the my-gacha-ticket flag.
	[Fact]
	public void ItemLookupsByCategoryFollowTheTableRows()
	{
		using (GameHost host = new GameHost())
		{
			Assert.True(ItemDataManager.GetInstance().Setup(
				"id,name,category,is_my_gacha_ticket,seq\n" +
				"11,Ticket A,24,0,1\n" +
				"12,Drink,7,0,2\n" +
				"13,Ticket B,24,1,3\n" +
				"14,Ticket C,24,0,4\n", 1));
			Assert.Equal(3, ItemDataManager.GetItemCountFromCategoryID((ItemCategoryId)24));
			Assert.Equal(0, ItemDataManager.GetItemCountFromCategoryID(ItemCategoryId.FOR_MATCH));
			Assert.Equal(13, ItemDataManager.GetItemFromCategoryID((ItemCategoryId)24, 1).id);
			Assert.Equal(14, ItemDataManager.GetItemFromCategoryID((ItemCategoryId)24, 2).id);
			Assert.Null(ItemDataManager.GetItemFromCategoryID((ItemCategoryId)24, 3));
			Assert.Equal(13, ItemDataManager.GetItemFromCategoryID((ItemCategoryId)24, true).id);
			Assert.Equal(11, ItemDataManager.GetItemFromCategoryID((ItemCategoryId)24, false).id);
			Assert.Equal(new[] { 11, 13, 14 }, ItemDataManager.GetItemListFromCategoryID((ItemCategoryId)24).ConvertAll(i => i.id).ToArray());
		}
	}

	// The item list of TEAM › ITEM; its first opening shows the secretary's hint, which the player reads.
	static ItemBaseScene OpenItemList(GameHost host)
	{
		host.Enter(SceneChanger.SceneName.ITEM);
		ItemBaseScene list = UnityEngine.Object.FindObjectOfType<ItemScene>().eItemBaseScene;
		Assert.True(host.RunUntil(() => list.mItems != null, 10));
		host.ReadSecretary();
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
