/*
 * Handles the client side of using and buying items. It fetches the player's item stacks from the
 * server, picks one stack for a category, leads the player through confirm, shop and result
 * dialogs, and sends the use request. A use flow starts at ItemUse or ItemUseCategory, which store
 * the category and the caller's callback in static fields. CallbackMessage then gets the stack
 * list, merges it into GameStateManager's cache and calls ItemUseDialogDraw, whose dialogs lead to
 * CheckItemUse, the use request and finally ItemUseDialog. The flow's exits report to the stored
 * callback and clear it, and only a finished use reports true. GetItemStacks only refreshes the
 * cache through its own callback, and GetUseItemCategory picks a stack with no dialog or request.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// アイテム管理クラス
/// </summary>
public class ItemManager : MonoBehaviour
{
	#region variable
	/// <summary>
	/// アイテムリスト
	/// </summary>
	private List<ItemStack> mItems;
	/// <summary>
	/// アイテムID
	/// </summary>
	private static int mItemId;
	/// <summary>
	/// アイテムのカテゴリに買選択
	/// </summary>
	private static ItemCategoryId mCategoryId;
	/// <summary>
	/// 単体アイテムクリックのコールバック
	/// </summary>
	private static Callback mCallback;
	/// <summary>
	/// ItemListから確認バージョン
	/// </summary>
	private List<ItemStack> mItemList;
	/// <summary>
	/// Set by ItemUseTicket and kept until its next call, these flags decide which exp ticket types
	/// enter mItemList. For example, with only mPlayerTicket true, FOOTBALLER_EXP_UP_TICKET and
	/// SAME_GROUP_PLAYER_EXP stacks are kept and CLUB_EXP_UP_TICKET ones are dropped.
	/// </summary>
	private bool mPlayerTicket = false;
	private bool mUserTicket = false;
	private bool mGuildTicket = false;
	/// <summary>
	/// 所持アイテムリスト取得コールバック
	/// </summary>
	private Callback mGetItemStackCallback;

	/// <summary>
	/// Status of the last exp ticket reply. It starts at BEFORE_SEND and is read as the previous
	/// status when a failed reply asks for a confirmed retry, so one retry can carry two
	/// confirmations.
	/// </summary>
	public Network.StatusCode mUseTicketResultCode
		= Network.StatusCode.BEFORE_SEND;

	private static ItemManager m_instance = null;
	/// <summary>
	/// Goes through GetInstance, so the first read creates the GameObject.
	/// </summary>
	public static ItemManager mInstance
	{
		get { return GetInstance(); }
	}
	#endregion

	/// <summary>
	/// Lazily makes a GameObject named ItemManager with this component. Unity's overloaded null
	/// check also treats a destroyed component as null, so a new object is made after the old one
	/// is destroyed.
	/// </summary>
	public static ItemManager GetInstance()
	{
		if (m_instance == null) {
			GameObject go = new GameObject();
			m_instance = go.AddComponent<ItemManager>();
			go.name = "ItemManager";
		}
		return m_instance;
	}

	#region mothod
	/// <summary>
	/// Stores the ticket flags for the mItemList filters, then opens the EXP_UP_TICKET list dialog.
	/// The flags must be set before those filters run.
	/// </summary>
	public void ItemUseTicket(bool player_ticket, bool user_ticket = false, bool guild_ticket = false,  ItemManager.Callback callback = null)
	{
		mPlayerTicket = player_ticket;
		mUserTicket = user_ticket;
		mGuildTicket = guild_ticket;

        // 経験値経験値アップチケット一覧を表示
		DialogManager.mInstance.CallItemListDialog(ItemCategoryId.EXP_UP_TICKET,
			delegate(Dialog dialog, int result) {
				// The list dialog's result is ignored, so the caller always gets false.
				if( callback != null )
				{
					callback.Invoke(false);
				}
			}
		);
	}

	/// <summary>
	/// Opens the shop list for drawType and shop_item_id and reports false when it closes, whatever
	/// was bought.
	/// </summary>
	public void ItemShop(ItemShopDialog.DrawType drawType, int shop_item_id, ItemManager.Callback callback)
	{
		if (drawType == ItemShopDialog.DrawType.BELLEVO_POINT)
		{
			// BELLEVO_POINT shops first go through ShowYoungProtectIfNeed. Its first delegate goes
			// on to the shop, and the second ends with false without opening it.
			ItemShopDialog.ShowYoungProtectIfNeed(delegate() {
				DialogManager.mInstance.CallShopListDialog (drawType, shop_item_id, delegate(Dialog dialog, int result){
					if (callback != null) {
						callback.Invoke (false);
					}
				});
			}, delegate() {
				if (null != callback) {
					callback (false);
				}
			});
		}
		else
		{
			DialogManager.mInstance.CallShopListDialog (drawType, shop_item_id, delegate(Dialog dialog, int result){
				if (callback != null) {
					callback.Invoke (false);
				}
			});
		}
	}

	/// <summary>
	/// アイテム使用
	/// </summary>
	/// <param name="item_id">Item identifier.</param>
	/// <param name="callback">Callback.</param>
	public void ItemUse(int item_id, ItemManager.Callback callback)
	{
		// Remembers the item so the no-item and shop steps can name it, then starts the category
		// flow with the item's master category.
		mItemId = item_id;

		// アイテムのデータを所得
		ItemData item_data = ItemDataManager.Get(item_id);

		// 所持アイテムをリスト化しておこう
		// 使用できるアイテムのカテゴリを検索する
		// なかったら入手ページへ飛ばそう
		ItemUseCategory(item_data.category, callback);
	}

	/// <summary>
	/// 使用できるアイテムのカテゴリを検索する
	/// なかったら入手ページへ飛ばそう
	/// </summary>
	/// <param name="category">Category.</param>
	/// <param name="callback">Callback.</param>
	public void ItemUseCategory(ItemCategoryId category, ItemManager.Callback callback)
	{
		// Both fields are static, so a second call made before the first flow ends replaces its
		// category and callback.
		mCategoryId = category;
		mCallback = callback;
		Network.MessageGetUserItemStacks message = new Network.MessageGetUserItemStacks(CallbackMessage, (int)category);
		message.Send();
	}

	/// <summary>
	/// Only refreshes the stacks. CallbackMessageItemStack answers this request and opens no
	/// dialog.
	/// </summary>
	public void GetItemStacks(ItemCategoryId category_id, ItemManager.Callback callback)
	{
		mGetItemStackCallback = callback;
		Network.MessageGetUserItemStacks message = new Network.MessageGetUserItemStacks(CallbackMessageItemStack, (int)category_id);
		message.Send();
	}

	/// <summary>
	/// Picks a stack for category_id from the cached stacks without sending anything. If mItems is
	/// still null, it is built from GameStateManager's cached map.
	/// </summary>
	public ItemStack GetUseItemCategory(ItemCategoryId category_id)
	{
		ItemStack itemStack = null;

		if (mItems == null)
		{
			var itemStacksMap	= GameStateManager.mItemStack.mValue;
			mItems = itemStacksMap.Values.ToList();
		}
		switch (category_id)
		{
		case ItemCategoryId.EXP_UP_TICKET:
			if (mItemList == null)
			{
				mItemList = new List<ItemStack>();
			}
			// mItemList is rebuilt on each call from mItems, filtered by the ticket flags.
			mItemList.Clear();

			foreach (ItemStack data in mItems)
			{
				// Master exp ticket data is loaded on first need. A stack with no
				// ExperienceTicketsData is never added.
				if (ExperienceTicketsDataManager.Count == 0)
				{
					ExperienceTicketsDataManager.Instance.Load();
				}
				ExperienceTicketsData exp_data = ExperienceTicketsDataManager.GetItemId(data.item_id);
				if( exp_data != null )
				{
					switch((ExperienceTicketsData.ExperienceType)exp_data.experience_type)
					{
						case ExperienceTicketsData.ExperienceType.FOOTBALLER_EXP_UP_TICKET:
							if( mPlayerTicket )
							{
								mItemList.Add(data);
							}
							break;
						case ExperienceTicketsData.ExperienceType.CLUB_EXP_UP_TICKET:
							if( mUserTicket )
							{
								mItemList.Add(data);
							}
							break;
						case ExperienceTicketsData.ExperienceType.GUILD_POINT_UP_TICKET:
							if( mGuildTicket )
							{
								mItemList.Add(data);
							}
							break;
						case ExperienceTicketsData.ExperienceType.SAME_GROUP_PLAYER_EXP:
							if( mPlayerTicket )
							{
								mItemList.Add(data);
							}
							else if( mUserTicket )
							{
								mItemList.Add(data);
							}
							break;
						case ExperienceTicketsData.ExperienceType.SAME_GROUP_CLUB_EXP:
							if( mUserTicket )
							{
								mItemList.Add(data);
							}
							else if( mGuildTicket )
							{
								mItemList.Add(data);
							}
							break;
						// ALL_TICKET_1 and any type not listed are added whatever the flags are.
						case ExperienceTicketsData.ExperienceType.ALL_TICKET_1:
							mItemList.Add(data);
							break;
						default:
							mItemList.Add(data);
							break;
					}
				}
			}
			// The returned stack is the first of mItems, not of the filtered list. With no stacks,
			// it is made from mItemId and the count from GameStateManager.HaveItemStack.
			if( mItems.Count > 0 )
			{
				itemStack = mItems[0];
			}
			else
			{
				int item_count = GameStateManager.HaveItemStack(mItemId);
				itemStack = new ItemStack(mItemId, item_count);
			}
			break;
		default: 
			ItemData item_data = null;
			// The pairs are (other_can_present, other_can_trade) in priority order (0,0), (0,1),
			// (1,0), (1,1); new int[2] is the (0,0) pair. So a stack that can be neither presented
			// nor traded wins over one that can be both.
			int[][] priority_targets = new int[][] { new int[2], new int[] { 0, 1 }, new int[] { 1, 0 }, new int[] { 1, 1 } };

			foreach (int[] priority_target in priority_targets)
			{
				foreach (ItemStack item_stack in mItems)
				{
					if (item_stack.category != (int)category_id)
					{
						continue;
					}

					ItemData this_item_data = ItemDataManager.Get(item_stack.item_id);
					// Only exact 0/1 values match. A stack whose flags hold another value is never
					// picked in this pass.
					if (this_item_data.other_can_present == priority_target[0] && this_item_data.other_can_trade == priority_target[1])
					{
						itemStack = item_stack;
						item_data = this_item_data;
						break;
					}
				}
				if (itemStack != null)
				{
					break;
				}
			}
			// If no owned stack matched, mItems is replaced with zero-count stacks for each master
			// item of the category, and one of them is chosen.
			if (itemStack == null)
			{
				mItems.Clear();
				int count = ItemDataManager.GetItemCountFromCategoryID(category_id);
				for (int i = 0;i < count;++i)
				{
					ItemData item_data_item = ItemDataManager.GetItemFromCategoryID(category_id,i);
					ItemStack item = new ItemStack(item_data_item.id, 0);
					mItems.Add(item);
				}
				foreach (ItemStack item_stack in mItems)
				{
					if (itemStack == null)
					{
						itemStack = item_stack;
						item_data = ItemDataManager.Get(item_stack.item_id);
					}
					else
					{
						ItemData this_item_data = ItemDataManager.Get(item_stack.item_id);
						// The first entry is taken, then replaced only while it lacks a flag, by
						// an entry with both flags non-zero. For entries A(0,1), B(1,1), C(1,1), A
						// is taken and B replaces it; C does not, since B has both flags.
						if (item_data.other_can_present == 0 || item_data.other_can_trade == 0)
						{
							if (this_item_data.other_can_present != 0 && this_item_data.other_can_trade != 0)
							{
								itemStack = item_stack;
								item_data = this_item_data;
							}
						}
					}
				}
			}
			break;
		}
		return itemStack;
	}

	/// <summary>
	/// アイテムのカテゴリが決まり、アイテムを表示する
	/// </summary>
	private void ItemUseDialogDraw()
	{
		// Runs after CallbackMessage merges a successful stack reply, and branches on the category
		// stored by ItemUseCategory.
		ItemStack item_stack = null;

		// 大本カテゴリ取得に失敗した想定
		switch (mCategoryId)
		{
			// Same ticket-flag filter and stack choice as the EXP_UP_TICKET case of
			// GetUseItemCategory.
			case ItemCategoryId.EXP_UP_TICKET:
				if(mItemList == null)
				{
					mItemList = new List<ItemStack>();
				}
				mItemList.Clear();
				
				foreach (ItemStack data in mItems)
				{
					if (ExperienceTicketsDataManager.Count == 0)
					{
						ExperienceTicketsDataManager.Instance.Load();
					}
					ExperienceTicketsData exp_data = ExperienceTicketsDataManager.GetItemId(data.item_id);
					if( exp_data != null )
					{
						switch((ExperienceTicketsData.ExperienceType)exp_data.experience_type)
						{
							case ExperienceTicketsData.ExperienceType.FOOTBALLER_EXP_UP_TICKET:
								if( mPlayerTicket )
								{
									mItemList.Add(data);
								}
								break;
							case ExperienceTicketsData.ExperienceType.CLUB_EXP_UP_TICKET:
								if( mUserTicket )
								{
									mItemList.Add(data);
								}
								break;
							case ExperienceTicketsData.ExperienceType.GUILD_POINT_UP_TICKET:
								if( mGuildTicket )
								{
									mItemList.Add(data);
								}
								break;
							case ExperienceTicketsData.ExperienceType.SAME_GROUP_PLAYER_EXP:
								if( mPlayerTicket )
								{
									mItemList.Add(data);
								}
								else if( mUserTicket )
								{
									mItemList.Add(data);
								}
								break;
							case ExperienceTicketsData.ExperienceType.SAME_GROUP_CLUB_EXP:
								if( mUserTicket )
								{
									mItemList.Add(data);
								}
								else if( mGuildTicket )
								{
									mItemList.Add(data);
								}
								break;
							case ExperienceTicketsData.ExperienceType.ALL_TICKET_1:
								mItemList.Add(data);
								break;
							default:
								mItemList.Add(data);
								break;
						}
					}
				}
				if( mItems.Count > 0 )
				{
					item_stack = mItems[0];
				}
				else
				{
					int item_count = GameStateManager.HaveItemStack(mItemId);
					item_stack = new ItemStack(mItemId, item_count);
				}
				// mItemId now follows the shown stack, so later dialogs and retries name it.
				mItemId = item_stack.item_id;
				// Result 0 is the use button. Any other result ends the flow with false.
				DialogManager.mInstance.CallItemUseSell(ItemDialog.ButtonType.UseClose, item_stack,
					delegate(Dialog dialog, int result) {
						if (result == 0) {
							if (item_stack.cnt > 0) {
								CheckItemUse(item_stack);
							} else {
								NoItemDialog ();
							}
						} else { 
							if (mCallback != null) {
								mCallback.Invoke (false);
								mCallback = null;
							}
						}
					}
				);

				break;
			default:
				ItemData item_data = null;
				// Same priority order as GetUseItemCategory, but there is no category filter here.
				// The list is the reply to the request made for mCategoryId.
				int[][] priority_targets1 = new int[][] { new int[2], new int[] { 0, 1 }, new int[] { 1, 0 }, new int[] { 1, 1 } };

				foreach (int[] priority_target in priority_targets1)
				{
					foreach (ItemStack item_stack1 in mItems)
					{
						ItemData this_item_data1 = ItemDataManager.Get(item_stack1.item_id);
						if (this_item_data1.other_can_present == priority_target[0] && this_item_data1.other_can_trade == priority_target[1])
						{
							item_stack = item_stack1;
							item_data = this_item_data1;
							break;
						}
					}
					if (item_stack != null)
					{
						break;
					}
				}
				// Same zero-count fallback and both-flags preference as GetUseItemCategory.
				if (item_stack == null)
				{
					mItems.Clear();
					int count = ItemDataManager.GetItemCountFromCategoryID(mCategoryId);
					for (int i = 0;i < count;++i)
					{
						ItemData item_data_item = ItemDataManager.GetItemFromCategoryID(mCategoryId,i);
						ItemStack item = new ItemStack(item_data_item.id, 0);
						mItems.Add(item);
					}
					foreach (ItemStack item_stack1 in mItems)
					{
						if (item_stack == null)
						{
							item_stack = item_stack1;
							item_data = ItemDataManager.Get(item_stack1.item_id);
						}
						else
						{
							ItemData this_item_data1 = ItemDataManager.Get(item_stack1.item_id);
							if (item_data.other_can_present == 0 || item_data.other_can_trade == 0)
							{
								if (this_item_data1.other_can_present != 0 && this_item_data1.other_can_trade != 0)
								{
									item_stack = item_stack1;
									item_data = this_item_data1;
								}
							}
						}
					}
				}
				mItemId = item_stack.item_id;
				// A zero-count stack, such as one from the fallback, leads to the no-item dialog
				// instead of the use prompt.
				if (item_stack.cnt > 0)
				{
					UseSelectDialog(item_stack);
				}
				else
				{
					NoItemDialog();
				}
				break;
		}
	}

	/// <summary>
	/// 持っていないときの確認ダイアログ
	/// </summary>
	private void NoItemDialog()
	{
		// 確認ダイアログ
		string mes = TextDataManager.Change("MSG_TEAMTRAINING_D_NOITEM");

		// The message is filled with the name of mItemId. Result 1 (yes) opens the shop for that
		// item, and anything else ends with false.
		ItemData data = ItemDataManager.Get(mItemId);
		mes = StringUtility.Format(mes, data.name);
		DialogManager.mInstance.CallAppliDialogBase(mes, BaseDialog.ButtonType.YesNoClose,
			delegate(Dialog dialog, int result) {
				if (result == 1) {
					ItemShopDraw();
				}else {
					if (mCallback != null) {
						mCallback.Invoke (false);
						mCallback = null;
					}
				}
			}
		);
	}

	/// <summary>
	/// アイテムを取るためにショップをクリックさせる
	/// </summary>
	private void ItemShopDraw()
	{
		// Once the shop closes, the use flow ends with false, even if the item was bought.
		ItemShop(ItemShopDialog.DrawType.ITEM, mItemId,
			delegate(bool flg) {
				if (mCallback != null) {
					mCallback.Invoke (false);
					mCallback = null;
				}
			}
		);
	}

	/// <summary>
	/// アイテム使用を確認するダイアログ
	/// </summary>
	/// <param name="item_stack">Item stack.</param>
	private void UseSelectDialog(ItemStack item_stack)
	{
		// With a null stack, or an item with no master data, no dialog opens and mCallback is not
		// invoked.
		if (item_stack == null) {
			return;
		}

		ItemData item_data = ItemDataManager.Get(item_stack.item_id);
		if (item_data != null) {
			string mes = string.Empty;
			// The category is compared as a raw int here. The text key differs, and both messages
			// get the item name and the owned count.
			if (item_stack.category == 2) {
				mes = TextDataManager.Change("MSG_MATCH_BEFORE_D_USE_ITEM_CHECK1");
			} else {
				mes = TextDataManager.Change("MSG_PERSONALTRAINING_D_COSTRECOVERY");
			}

			mes = StringUtility.Format (mes, item_data.name, item_stack.cnt);
			DialogManager.mInstance.CallAppliDialogBase (mes, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result) {
				if (result == 1) {
					//はい
					CheckItemUse (item_stack);

				} else {

					// 確認 -> いいえ
					if (mCallback != null) {
						mCallback.Invoke (false);
						mCallback = null;
					}

				}
			});
		}
	}

	/// <summary>
	/// アイテム使用
	/// </summary>
	/// <param name="item_stack">Item stack.</param>
	private bool CheckItemUse(ItemStack item_stack)
	{
		// Returns true when a use request was sent. The reply then arrives in CallbackMessage.
		bool netFlg = false;
		string notUseMes = string.Empty;
		// アイテムのデータを所得
		ItemData item_data = ItemDataManager.Get(item_stack.item_id);

		// カテゴリーを元に、パラメータが最大キャップかのチェックを行う
		if (item_data != null) {
			switch (item_data.category) {
			case ItemCategoryId.FOR_TRAINING:
				UserData category_data = GameStateManager.mUserData.mValue;
				ClubLevelData levelData = ClubLevelDataManager.Get(category_data.level);
				// Training items are sent only below the club level's cap. For example, with 100
				// of 100 training points, no request is sent and the MSG_ITEM_D_COSTCHEAK1 text is
				// shown.
				if( GameStateManager.mUserData.mValue.training_point < levelData.training_point_max )
				{
					netFlg = true;
					new Network.MessageUseItem(CallbackMessage, item_stack.item_id).Send();
				}
				else
				{
					notUseMes = "MSG_ITEM_D_COSTCHEAK1";
				}
				break;
			case ItemCategoryId.FOR_MATCH:
				UserData userData = GameStateManager.mUserData.mValue;
				ClubLevelData clubLevelData = ClubLevelDataManager.Get(userData.level);
				if( GameStateManager.mUserData.mValue.match_point < clubLevelData.match_point_max )
				{
					netFlg = true;
					new Network.MessageUseItem(CallbackMessage, item_stack.item_id).Send();
				}
				else
				{
					notUseMes = "MSG_ITEM_D_COSTCHEAK2";
				}
				break;
			// Exp tickets are sent with no local check. The server's refusal statuses are handled
			// in CallbackMessage.
			case ItemCategoryId.EXP_UP_TICKET:
				new Network.MessageUseExpTicket(CallbackMessage, item_stack.item_id).Send();
				netFlg = true;
			break;
			default:
				break;
			}
		}

		// When nothing was sent, an OK dialog ends the flow with false.
		if (netFlg == false) {
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(notUseMes), BaseDialog.ButtonType.Ok,  delegate(Dialog dialog, int result) {
					if (mCallback != null) {
						mCallback.Invoke (false);
						mCallback = null;
					}
				}
			);
		}

		return netFlg;
	}

	/// <summary>
	/// アイテム使用中ダイアル
	/// </summary>
	private void ItemUseDialog(int id)
	{
		// The used-item text is built only for the three usable categories. The flow then ends
		// with true.
		string mes = string.Empty;

		// アイテムのデータを所得
		ItemData data = ItemDataManager.Get(id);
		if (data != null) {
			switch (data.category) {
				case ItemCategoryId.FOR_TRAINING:
				case ItemCategoryId.FOR_MATCH:
					mes = "MSG_COMMON_D_USEITEM";
					mes = TextDataManager.Change(mes);
					mes = StringUtility.Format(mes, data.name);
					break;
				case ItemCategoryId.EXP_UP_TICKET:
					mes = "MSG_COMMON_D_USEITEM";
					mes = TextDataManager.Change(mes);
					mes = StringUtility.Format(mes, data.name);
					break;
			}
		}

		DialogManager.mInstance.CallAppliDialogBase(mes, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
			if (mCallback != null) {
				mCallback.Invoke (true);
				mCallback = null;
			}
		}
		);
	}

	#endregion

	#region delegate
	/// <summary>
	/// 処理が終わったときに呼ばれるデリゲート
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	public delegate void Callback(bool isSuccess);
	#endregion
	#region callback
	/// <summary>
	/// ネットワークのコールバック
	/// </summary>
	/// <returns>処理に成功したらtrue</returns>
	/// <param name="message">Message.</param>
	private bool CallbackMessage(Core.NetworkMessage message)
	{
		// isApi becomes true when a reply was handled by success or by a follow-up dialog. Plain
		// failures leave it false after reporting false.
		bool isApi = false;

		switch (message.Api) {
		case Common.ApiType.GetUserItemStacks:
            // レスポンスを読み込むー＞エラー回収
            Network.MessageGetUserItemStacks get_stack_message = (Network.MessageGetUserItemStacks)message;
			if (get_stack_message.IsSuccess) {
				//最新のアイテムストックを持つ
				mItems = get_stack_message.mItems;
				// ToDictionary throws on a duplicate item_id in the reply.
				Dictionary<int, ItemStack> dicItemStack = mItems.ToDictionary(data => data.item_id, data => data);

				Dictionary<int, ItemStack> current = GameStateManager.mItemStack.mValue;
				// Only ids already in the cached map are overwritten, and ids new to the reply are
				// not added. If there is no cached map yet, the whole reply becomes the cache.
				// Then the use dialogs open.
				if (current != null) {
					foreach (var key in dicItemStack.Keys) {
						if(current.ContainsKey(dicItemStack[key].item_id))
						{
							ItemStack itemStack = current [dicItemStack[key].item_id];
							if (itemStack.item_id == dicItemStack[key].item_id) {
								current [dicItemStack[key].item_id] = dicItemStack[key];
							}
						}
					}
				} else {
					GameStateManager.mItemStack.UpdateData (dicItemStack);
				}
				//アイテムのカテゴリに大本が決まる
				ItemUseDialogDraw();
				isApi = true;
			} else {
				// A failed stack fetch ends the use flow with false.
				if (mCallback != null) {
					mCallback.Invoke (false);
					mCallback = null;
				}
			}
			break;
		case Common.ApiType.UseItem:
            // レスポンスを読み込むー＞エラー回収
            Network.MessageUseItem use_item_message = (Network.MessageUseItem)message;
			// A successful use shows the result dialog for mItemId, which reports true.
			if (use_item_message.IsSuccess) {
				ItemUseDialog (mItemId);
				isApi = true;
			} else if (use_item_message.Status == Network.StatusCode.ITEM_NEED_NOT_BE_USED) {
				// The server refused because the item is not needed. The cap text is chosen by
				// category, and the error dialog ends with false.
				isApi = true;
				var mes = string.Empty;
				// アイテムのデータを所得
				ItemData data = ItemDataManager.Get(mItemId);
				// カテゴリーを元に、パラメータが最大キャップかのチェックを行う
				if (data.category == ItemCategoryId.FOR_TRAINING) {
					mes = "MSG_ITEM_D_COSTCHEAK1";
				} else if (data.category == ItemCategoryId.FOR_MATCH) {
					mes = "MSG_ITEM_D_COSTCHEAK2";
				}

				DialogManager.mInstance.CallAppliDialogError(TextDataManager.Change(mes), BaseDialog.ButtonType.OkClose, delegate(Dialog dialog, int result) {
					if (mCallback != null) {
						mCallback.Invoke (false);
						mCallback = null;
					}
				}, use_item_message.Status);
			} else {
				if (mCallback != null) {
					mCallback.Invoke (false);
					mCallback = null;
				}
			}
			break;
		case Common.ApiType.UseExpTicket:
            // レスポンスを読み込むー＞エラー回収
            Network.MessageUseExpTicket use_ticket_message = (Network.MessageUseExpTicket)message;
			if(use_ticket_message.IsSuccess) {                                               
				ItemUseDialog (mItemId);

				// Stored so a later failed reply can tell what came before it.
				mUseTicketResultCode = use_ticket_message.Status;
				isApi = true;
			} else {

				// The previous status is kept before being overwritten. The retry dialogs use it
				// to repeat the confirmation given on the preceding reply.
				Network.StatusCode preResult = mUseTicketResultCode;
				mUseTicketResultCode = use_ticket_message.Status;
				var mes = string.Empty;
				// アイテムのデータを所得
				string itemName = string.Empty;
				ItemData itemData = ItemDataManager.Get(mItemId);
				if (itemData != null) {
					itemName = itemData.name;
				}
				// The ticket would replace one already running. The running ticket's item is found
				// so the dialog can name both it and the new one.
				if(use_ticket_message.Status == Network.StatusCode.REWRITING_TICKET ) {
					if (ExperienceTicketsDataManager.Count == 0)
					{
						ExperienceTicketsDataManager.Instance.Load();
					}
					ExperienceTicketsData exp_data = ExperienceTicketsDataManager.GetItemId(mItemId);
					string resetName = string.Empty;
					if( exp_data != null )
					{
						// Each type reads the user's stored ticket item ids. The grouped types
						// take the first slot whose id is above zero and for which IsBeforeTimeUtc
						// holds for its up time. If no case sets resetID, it stays 0.
						int resetID = 0;
						switch((ExperienceTicketsData.ExperienceType)exp_data.experience_type)
						{
							case ExperienceTicketsData.ExperienceType.FOOTBALLER_EXP_UP_TICKET:
								resetID = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							break;
						case ExperienceTicketsData.ExperienceType.CLUB_EXP_UP_TICKET:
							resetID = GameStateManager.mUserData.mValue.club_exp_item_id;
								break;
							case ExperienceTicketsData.ExperienceType.GUILD_POINT_UP_TICKET:
								resetID = GameStateManager.mUserData.mValue.guild_point_item_id;
								break;
							case ExperienceTicketsData.ExperienceType.SAME_GROUP_PLAYER_EXP:
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 && 
								GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.footballer_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							}
							else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 && 
									GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.club_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.club_exp_item_id;
							}
								break;
							case ExperienceTicketsData.ExperienceType.SAME_GROUP_CLUB_EXP:
							if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 && 
								GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.club_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.club_exp_item_id;
							}
							else
							{
								resetID = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
								break;
							case ExperienceTicketsData.ExperienceType.ALL_TICKET_1:
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 && 
								GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.footballer_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							}
							else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 && 
									GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.club_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.club_exp_item_id;
							}
							else
							{
								resetID = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
								break;
							case ExperienceTicketsData.ExperienceType.ALL_TICKET_2:
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 && 
								GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.footballer_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							}
							else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 && 
									GameStateManager.IsBeforeTimeUtc(GameStateManager.mUserData.mValue.club_exp_up_time) )
							{
								resetID = GameStateManager.mUserData.mValue.club_exp_item_id;
							}
							else
							{
								resetID = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
								break;
						}
						ItemData resetItemData = ItemDataManager.Get(resetID);
						// If no master data is found, resetName stays empty and the dialog still
						// opens.
						if (resetItemData != null) {
							resetName = resetItemData.name;
						}
					}
					mes = string.Empty;
					mes = "MSG_ITEM_D_UPTIMERESET";
					mes = TextDataManager.Change(mes);
					mes = StringUtility.Format(mes, resetName, itemName);
					DialogManager.mInstance.CallAppliDialogBase(mes, BaseDialog.ButtonType.YesNoClose,  delegate(Dialog dialog, int result) {
							if (result == 1) {

								int? isIgnoreMaintenance = null;

								// Example: the first send gets ITEM_NOT_USE_BEFORE_MAINTENANCE and
								// the player agrees. The resend then gets REWRITING_TICKET, so
								// preResult is the maintenance status, and this retry sends 1 in
								// both extra arguments.
								if (preResult == Network.StatusCode.ITEM_NOT_USE_BEFORE_MAINTENANCE) {
									isIgnoreMaintenance = 1;
								}

								// The retry reuses CallbackMessage, so its reply goes through this
								// same switch again.
								new Network.MessageUseExpTicket (CallbackMessage, mItemId, 1, isIgnoreMaintenance).Send ();

							} else {
								if (mCallback != null) {
									mCallback.Invoke (false);
									mCallback = null;
								}
							}
						}
					);
					isApi = true;
				} else if(use_ticket_message.Status == Network.StatusCode.ITEM_NOT_USE_BEFORE_MAINTENANCE ) {
					// The maintenance start time from the reply and the item name fill the warning
					// text.
					mes = TextDataManager.Change("MSG_ITEM_D_USE_MAINTECHECK");                                   
					mes = StringUtility.Format (mes, use_ticket_message.GetMaintenanceStartAt(), itemName);
					DialogManager.mInstance.CallAppliDialogBase(mes, BaseDialog.ButtonType.YesNoClose,  delegate(Dialog dialog, int result) {
							if (result == 1) {
								int? isIgnoreMaintenance = null;
								// This mirrors the rewrite branch with the argument positions
								// swapped. The just-given confirmation goes in the fourth
								// argument, and the earlier rewrite confirmation goes in the
								// third.
								if (preResult == Network.StatusCode.REWRITING_TICKET) {
									isIgnoreMaintenance = 1;
								}
								new Network.MessageUseExpTicket( CallbackMessage, mItemId, isIgnoreMaintenance, 1 ).Send(); 
							} else {
								if (mCallback != null) {
									mCallback.Invoke (false);
									mCallback = null;
								}
							}
						}
					);
					isApi = true;
				}else{
					// Any other failure status ends the flow with false.
					if (mCallback != null) {
						mCallback.Invoke (false);
						mCallback = null;
					}
				}
			}
			break;

		}

		return isApi;
	}

	/// <summary>
	/// ネットワークのコールバック
	/// </summary>
	/// <returns><c>true</c>, if message was callbacked, <c>false</c> otherwise.</returns>
	/// <param name="message">Message.</param>
	private bool CallbackMessageItemStack(Core.NetworkMessage message)
	{
		// Same merge into GameStateManager's cache as CallbackMessage, but it reports only to the
		// GetItemStacks callback and opens no dialog.
		bool isApi = false;

		switch (message.Api) {
		case Common.ApiType.GetUserItemStacks:
            // レスポンスを読み込むー＞エラー回収
            Network.MessageGetUserItemStacks get_stack_message = (Network.MessageGetUserItemStacks)message;
			if (get_stack_message.IsSuccess) {
				//最新のアイテムストックを持つ
				mItems = get_stack_message.mItems;
				Dictionary<int, ItemStack> dicItemStack = mItems.ToDictionary(data => data.item_id, data => data);

				Dictionary<int, ItemStack> current = GameStateManager.mItemStack.mValue;
				if (current != null) {
					foreach (var key in dicItemStack.Keys) {
						if(current.ContainsKey(dicItemStack[key].item_id))
						{
							ItemStack itemStack = current [dicItemStack[key].item_id];
							if (itemStack.item_id == dicItemStack[key].item_id) {
								current [dicItemStack[key].item_id] = dicItemStack[key];
							}
						}
					}
				} else {
					GameStateManager.mItemStack.UpdateData (dicItemStack);
				}

				// コールバックを呼ぶ
				if (mGetItemStackCallback != null) {
					// The callback is cleared after one call, so each GetItemStacks request
					// reports once.
					mGetItemStackCallback.Invoke (true);
					mGetItemStackCallback = null;
				}
				isApi = true;
			} else {
				if (mGetItemStackCallback != null) {
					mGetItemStackCallback.Invoke (false);
					mGetItemStackCallback = null;
				}
			}
			break;

		}

		return isApi;
	}
	#endregion

	/// <summary>
	/// Values start at 1, so zero has no named member.
	/// </summary>
	public enum SkillSlotNumber
	{
		SLOT_1 = 1,
		SLOT_2 = 2,
		SLOT_3 = 3,
	}

}
