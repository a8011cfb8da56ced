/*
 * Drives one Unity UI list button that shows an owned item stack, a shop item (normal or IAP) or a
 * medal exchange entry, and forwards taps to the dialog that owns it. Callers pass data through
 * one of the SetParam methods, which stores it, clears the other shop-side data fields and sets
 * mState to Init. On the next Update the button hides its optional widgets with InitObjectActive,
 * then runs the Init routine chosen by mType to fill in image, name, price, time limit, stock and
 * lock state. Player pictures arrive asynchronously: CreateAvatarImage builds an off-screen avatar
 * and asks RenderPlayer to render it, and SetFaceImage or SetBonusFaceImage receive the texture
 * and destroy the avatar. Textures replaced on the RawImages are released with
 * Resources.UnloadAsset, and DeleteTexture releases whatever is still assigned.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// アイテムボタン
/// </summary>
public class ButtonItem : MonoBehaviour {

	/// <summary>
	/// Chooses which Init routine Update runs after a SetParam call, so it decides both the layout
	/// and which data field the routine reads.
	/// </summary>
	public enum Type
	{
		Select = 0,		// 選択
		Use = 1,		// 使用
		Sell = 2,		// 売却
		Buy = 3,		// 購入
		Medal = 4,		// メダル交換
	}

	public GameObject	eButtonItem;			// ボタンアイテム

	public Text  		eTextItemName;			// 名前
	public Text  		eTextItemNumber;		// 個数
	public Text  		eTextItemNumberBellevo;	// BELLEVO コイン
	public RawImage  	eRawImageItem;			// アイテム画像
	public RawImage  	eRawImagePlayer;		// プレイヤー画像
	public Image  		eDummyImagePlayer;		// プレイヤーダミー
	public Image 		eImageSale;				// 現在セール価格表示
	public Image 		eImageBonus;			// ボーナス表示
	public RawImage		eRawImageItemDrink;		// ボーナスプレイヤー画像

	protected ItemBaseScene			mItemScene; 	// シーン
	protected ItemStack				mItemStack;		// アイテムスタック情報

	private ItemShopDialog			mShopScene;		// ショップシーン
	private ShopItemData			mShopItemData;	// ショップアイテム情報
	private UserShop				m_UserShop;		// 購入情報
	private IapShopItemData			mIapShopItemData;// ショップ(IAP)アイテム情報

	private MedalTradeDialog		mMedalScene;	// メダルシーン
	private ExchangeMedalData		mExchangeMedalData; // メダル交換アイテム
	/// <summary>
	/// Remaining medal exchanges, computed by SetParamMedalExchangeCount as limit_number minus
	/// exchanges already made. It stays 0 until that method runs, and InitMedal reads it to decide
	/// whether to show the remaining label and lock the button.
	/// </summary>
	private int						mExchangeCount;		// メダル交換回数

	public Image					eImageBfbCoinUp;	// 上がったSPRO画像
	public Image					eImageBfbCoin;		// 現在のSPRO画像
	public Image 					eImageClubMoney;	// クラブマネー

	public GameObject				e_TimeIcon;			// 時間管理アイコン表示

	/// <summary>
	/// Init marks a pending refresh that Update performs once and then clears back to None.
	/// </summary>
	protected enum State
	{
		None = 0,
		Init,
	}

	protected State		mState = State.None;
	/// <summary>
	/// Defaults to Use, but every SetParam method overwrites it, so the default only matters if
	/// Update runs an Init pass without a SetParam call.
	/// </summary>
	protected Type		mType = Type.Use;

	/// <summary>
	/// Cached in Start. GetPosX and GetFocusPosX return 0 until then.
	/// </summary>
	private RectTransform mRectTransform;
	public RectTransform e_ButtonItemRectTransform;
	public bool mIsUse = false;

	public ParamBackUpper eParamBackUpper;

	/// <summary>
	/// Captured in Start from e_ButtonItemRectTransform so ResetScale can restore the authored
	/// scale after other code changes it. It stays 1,1,1 when no transform is assigned.
	/// </summary>
	private Vector3 m_buttonItemScale = new Vector3( 1f, 1f, 1f );

	/// <summary>
	/// The avatar currently being rendered. CreateAvatarImage destroys any previous one before
	/// making a new one, and the render callbacks destroy it once the texture arrives.
	/// </summary>
	private PlayerAvatar.AvatarController m_avatar;

	public Image		e_SpConditions;		// 条件スプライト
	public Text			e_TextConditions;	// 条件テキスト
	public Outline		e_TextConditionsOutline;	// 条件テキストOutline

	public GameObject	e_BaseLimitSet;		// 期間限定
	public RemainingTime e_TextLimit;		// 期間限定テキスト

	public GameObject	e_BaseRemaining;	// 残り
	public Text			e_TextRemaining;	// 残りテキスト

	public GameObject	e_BasePeriod;		// 交換可能期間
	public Text			e_TextPeriod;		// 交換可能期間テキスト

	public LockImage	e_LockImage;		// Lock画像
	/// <summary>
	/// Quantity the user is about to buy. SetBuyNumLimit subtracts it from the remaining stock, and
	/// every SetParam method resets it to 0.
	/// </summary>
	private int			mBuyNum = 0;


	/// <summary>
	/// Start this instance.
	/// </summary>
	protected void Start () {
		// Start can run after SetParam calls, so each cached value is filled only when still
		// missing.
		if( mRectTransform == null ){
			mRectTransform = gameObject.GetComponent<RectTransform>();
		}
		if (e_ButtonItemRectTransform != null) {
			m_buttonItemScale = e_ButtonItemRectTransform.localScale;
		}

		// Hides every optional widget until the first Update refresh fills them, so a new button
		// never shows widgets left from the prefab.
		InitObjectActive();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
	{
		// The refresh is deferred to Update, so several SetParam calls in one frame cause a single
		// rebuild using the last data given.
		switch( mState ) {
		case State.None:
			break;
		case State.Init:
			// Clears everything shown for the previous data first, so each Init routine only has
			// to switch on what its own layout needs.
			InitObjectActive();
		
			switch( mType ) {
			case Type.Select:
				InitSelect();
				break;
			case Type.Use:
				InitUse();
				break;
			case Type.Sell:
				InitSell();
				break;
			case Type.Buy:
				InitBuy();
				break;
			case Type.Medal:
				InitMedal();
				break;
			}
			// Setting None here ends the refresh. The Init routines also set it, so a refresh
			// never repeats until the next SetParam call.
			mState = State.None;
			break;
		}
	}

	public void SetItemScene( ItemBaseScene scene )
	{
		mItemScene = scene;
	}
	public void SetShopScene(ItemShopDialog scene)
	{
		mShopScene = scene;
	}
	public void SetMedalScene(MedalTradeDialog scene)
	{
		mMedalScene = scene;
	}


	/// <summary>
	/// パラメータ設定　アイテム
	/// </summary>
	/// <param name="data"></param>
	public void SetParamItemStack( ItemStack data, Type type )
	{
		// Clearing the shop and IAP fields makes InitSelect fall through to its item-stack branch.
		// OnButtonClick later passes this stack to the item scene.
		mItemStack = data;
		mShopItemData = null;
		m_UserShop = null;
		mIapShopItemData = null;
		mState = State.Init;
		mType = type;
		mBuyNum = 0;
	}

	/// <summary>
	/// パラメータ設定　ショップ
	/// </summary>
	/// <param name="data"></param>
	public void SetParamShopItem(ShopItemData data, UserShop user_shop, Type type = Type.Buy)
	{
		// Item stack and IAP data are cleared so InitSelect and InitBuy take the normal-shop
		// branch. user_shop supplies buy_count for the stock and lock checks.
		mShopItemData = data;
		m_UserShop = user_shop;
		mIapShopItemData = null;
		mItemStack = null;
		mState = State.Init;
		mType = type;
		mBuyNum = 0;
	}

	/// <summary>
	/// IAPアイテムのパラメータ設定
	/// </summary>
	/// <param name="data"></param>
	/// <param name="type"></param>
	public void SetParamIapShopItem(IapShopItemData data, Type type = Type.Buy)
	{
		// With the normal shop data cleared, InitSelect and InitBuy take their IAP branch, and
		// GetShopItemId returns 0.
		mIapShopItemData = data;
		mItemStack = null;
		mShopItemData = null;
		m_UserShop = null;
		mState = State.Init;
		mType = type;
		mBuyNum = 0;
	}

	/// <summary>
	/// パラメータ設定　メダル交換
	/// </summary>
	/// <param name="data"></param>
	public void SetParamMedal(ExchangeMedalData data)
	{
		// Type is forced to Medal, so Update always runs InitMedal for this data.
		mExchangeMedalData = data;
		mIapShopItemData = null;
		mItemStack = null;
		mShopItemData = null;
		m_UserShop = null;
		mState = State.Init;
		mType = Type.Medal;
		mBuyNum = 0;

		// Only the first exchange item is examined because the loop breaks after one pass.
		// Footballer rewards hide the item and player images, and item rewards hide the dummy
		// player image.
		if (mExchangeMedalData != null) { 
			foreach (var item in mExchangeMedalData.exchange_item) { 
				if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) {
					if (eRawImageItem != null) {
						eRawImageItem.gameObject.SetActive(false); // 画像非表示
					}
					if (eRawImagePlayer != null) {
						eRawImagePlayer.gameObject.SetActive(false); // 画像非表示
					}
				} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) {
					if (eDummyImagePlayer != null) {
						eDummyImagePlayer.gameObject.SetActive(false); // 画像非表示
					}
				} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) {
					if (eRawImageItem != null) {
						eRawImageItem.gameObject.SetActive(false); // 画像非表示
					}
					if (eRawImagePlayer != null) {
						eRawImagePlayer.gameObject.SetActive(false); // 画像非表示
					}
				}
				break;
			}
		}

		// InitObjectActive hides this label again on the next Update, after which InitMedal
		// decides its final visibility from mExchangeCount and limit_number.
		if (e_BaseRemaining != null) {
			e_BaseRemaining.SetActive(true); // "残り"表示
		}
	}

	/// <summary>
	/// パラメータ設定　メダル交換　交換済み回数
	/// </summary>
	/// <param name="exchange_count"></param>
	public void SetParamMedalExchangeCount(int exchange_count)
	{
		// Expects SetParamMedal to have been called with non-null data first. Example: limit 10, 3
		// exchanges made gives 7 left. With limit 0 the value goes negative (0 - 3 = -3) and the
		// label is hidden instead.
		mExchangeCount = mExchangeMedalData.limit_number - exchange_count;
		if (mExchangeMedalData.limit_number > 0) {

			if (e_BaseRemaining != null) {
				e_BaseRemaining.SetActive(true); // "残り"表示
				if (e_TextRemaining != null) {
					// The label text persists, so it remains correct when InitMedal later shows
					// the label during the next Update.
					e_TextRemaining.text = string.Format( TextDataManager.Change("MSG_SHOP_T_ITEMINFO_LIMITED_QUANTITY"), mExchangeCount );
				}
			}

		} else {
			if (e_BaseRemaining != null) {
				e_BaseRemaining.SetActive(false); // "残り"非表示
			}
		}
	}

	/// <summary>
	/// オブジェクト非表示
	/// </summary>
	public void InitObjectActive()
	{
		// Resets visibility and unlocks the button. The dummy player image, coin, club money and
		// time icon widgets are not touched here and are managed by the Init routines or callers.
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false); // 画像非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // 画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive(false); // ボーナスプレイヤー画像非表示
		}
		if (eRawImageItem != null) {
			eRawImageItem.gameObject.SetActive(false); // 画像非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive(false); // 画像非表示
		}
		if (eTextItemName != null) {
			eTextItemName.gameObject.SetActive(false); // テキスト非表示
		}
		if (eTextItemNumber != null) {
			eTextItemNumber.gameObject.SetActive(false); // テキスト非表示
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (e_SpConditions != null) {
			e_SpConditions.gameObject.SetActive(false); // 条件背景非表示
		}

		if (e_BaseLimitSet != null) {
			e_BaseLimitSet.SetActive(false); // 期間限定非表示
		}
		if (e_BaseRemaining != null) {
			e_BaseRemaining.SetActive(false); // 残り非表示
		}
		if (e_BasePeriod != null) {
			e_BasePeriod.SetActive(false); // 交換可能期間非表示
		}
		if (e_LockImage != null) {
			// Unlocking here prevents a lock set for the previous data from carrying over to new
			// data.
			e_LockImage.mLocked = false;
		}
	}

	/// <summary>
	/// 初期化　選択
	/// </summary>
	private void InitSelect()
	{
		// Data is checked in order: normal shop, then IAP, then item stack. The SetParam methods
		// clear the other fields, so only one branch applies.
		if (mShopItemData != null) {
			// A dedicated icon wins. Only when none loads is the image derived from the first
			// content entry of the shop item.
			Texture icon = mShopItemData.LoadIcon();

			if( icon != null && eRawImageItem != null ) {
				if (eRawImageItem.texture != null) {
					// Releases the texture being replaced so repeated refreshes do not keep old
					// icons loaded.
					Resources.UnloadAsset(eRawImageItem.texture);
				}
				eRawImageItem.texture = icon;
				eRawImageItem.gameObject.SetActive( true ); // 画像表示
			} else {
				// Only the first content entry decides the picture because the loop breaks after
				// one pass.
				foreach (var item in mShopItemData.shop_item_contents_list) { 
					if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) { 
						// Footballer rewards are rendered asynchronously, and SetFaceImage later
						// puts the result on eRawImagePlayer.
						StartCoroutine(CreateAvatarImage(item.target_value, false));
					} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) { 
						// The item id is mapped through the substitute table before the image
						// lookup. SetItemImage reports success, and only then is the image shown.
						int item_id = SubstituteItemDataManager.Substitute (item.target_value);
						if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, item_id ) ) {
							eRawImageItem.gameObject.SetActive( true ); // 画像表示
						}
					} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) { 
						// Loads the max-footballer table on demand when it is empty, then renders
						// the footballer the entry points to through pc_footballer_id.
						if (MaxFootballerDataManager.Count == 0) {
							MaxFootballerDataManager.Instance.Load(-1);
						}
						MaxFootballerData data = MaxFootballerDataManager.Get(item.target_value);
						if (data != null) {
							StartCoroutine(CreateAvatarImage(data.pc_footballer_id, false));
						}

					}
					break;
				}
			}

			if ( eTextItemName != null ) {
				string name = mShopItemData.name;
				if( name != null ) {
					eTextItemName.text = string.Format(TextDataManager.Change("MSG_FRIENDSHIP_T_ITEMNAME"), name );
					eTextItemName.gameObject.SetActive( true ); // 名前表示
				}
			}

			// 条件 
			if (e_SpConditions != null && mShopItemData.limit_level > 0) {
				e_SpConditions.gameObject.SetActive(true); // 条件背景
				if (e_TextConditions != null) {
					// The level condition is shown only for a positive limit_level, for example 20
					// gives the Lv text formatted with 20.
					e_TextConditions.text = string.Format(TextDataManager.Change("MSG_SHOP_T_ITEMINFO_LIMITED_LV"), mShopItemData.limit_level); // Lv
				}
			}

			// 期間限定 
			TimeSpan rest_time = new TimeSpan(0);
			// Set when end_at parses as a date. In this routine a parseable end date alone enters
			// the limit check even if IsWithinTheTime returns false, and IsInLimitTime then
			// decides from rest_time.
			bool tmp_bool_val = false;
			DateTime set_date;
			set_date = new DateTime();

			if (mShopItemData.end_at != null
				&& DateTime.TryParse (mShopItemData.end_at, out set_date)
			) {
				tmp_bool_val = true;
			}
			if (GameStateManager.IsWithinTheTime (mShopItemData.time_zone_type, mShopItemData.start_at, mShopItemData.end_at, out rest_time) || tmp_bool_val) {
				if (GameStateManager.IsInLimitTime (rest_time)) {
					if (e_BaseLimitSet != null) {
						e_BaseLimitSet.SetActive(true); // 表示
						if (e_TextLimit != null) {
							e_TextLimit.SetString(null, null, null, TextDataManager.Change("MSG_COMMON_DAYSLEFT_FOR_SHOP")); // あと一
							// Configures the countdown style and end time that the RemainingTime
							// component displays.
							e_TextLimit.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
							e_TextLimit.SetTime(mShopItemData.time_zone_type, mShopItemData.end_at, true);
						}
					}
				}
			}
			// 在庫限り
			if (e_BaseRemaining != null && mShopItemData.limit_number > 0 && m_UserShop != null) {
				e_BaseRemaining.SetActive(true); // 表示
				SetBuyNumLimit(mBuyNum);
			}

		} else if (mIapShopItemData != null) {
			// IAPショップ

			Texture icon = mIapShopItemData.LoadIcon();
			if( icon != null && eRawImageItem != null ) {
				if (eRawImageItem.texture != null) {
					Resources.UnloadAsset(eRawImageItem.texture);
				}
				eRawImageItem.texture = icon;
				eRawImageItem.gameObject.SetActive( true ); // 画像表示
			}

			// IAP entries have no content list to fall back on, so without an icon the item image
			// stays hidden.
			if (eTextItemName != null) {
				string name = mIapShopItemData.name;
				if (name != null) {
					eTextItemName.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name);
					eTextItemName.gameObject.SetActive(true); // 名前表示
				}
			}


		} else if (mItemStack != null) { 

			if (eTextItemName != null) {
				string name = GameCommonManager.GetItemName( mItemStack.item_id );
				if (name != null) {
					eTextItemName.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name);
					eTextItemName.gameObject.SetActive(true); // 名前表示
				}
			}
			// Owned stacks take their image and name from the item id directly, with no
			// substitution.
			if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, mItemStack.item_id ) ) {
				eRawImageItem.gameObject.SetActive( true ); // 画像表示
			}
		}

		// Selection layout never shows price, count, sale or bonus widgets, whatever the data
		// type.
		if (eTextItemNumber != null) {
			eTextItemNumber.gameObject.SetActive(false); // 数量非表示
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false); // セール非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // ボーナス非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive( false ); // プレイヤー画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive( false ); // ボーナスプレイヤー画像非表示
		}

		mState = State.None;
	}

	/// <summary>
	/// 初期化　使用
	/// </summary>
	private void InitUse()
	{
		// Use layout shows image, name and owned count, but the count is hidden in the otherwise
		// identical sell layout.
		if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, mItemStack.item_id ) ) {
			eRawImageItem.gameObject.SetActive( true ); // 画像表示
		}
		if ( eTextItemName != null ) {
			string name = GameCommonManager.GetItemName( mItemStack.item_id );
			if( name != null ) {
				eTextItemName.text = string.Format( TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name );
				eTextItemName.gameObject.SetActive( true ); // 名前表示
			}
		}
		if (eTextItemNumber != null) {
			// cnt is the owned quantity, inserted into the count message.
			eTextItemNumber.text = string.Format( TextDataManager.Change("MSG_FRIENDSHIP_T_ITEMNUM"), mItemStack.cnt.ToString() );
			eTextItemNumber.gameObject.SetActive(true); // 個数
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false); // セール非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // ボーナス非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive( false ); // プレイヤー画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive( false ); // ボーナスプレイヤー画像非表示
		}

		mState = State.None;
	}

	/// <summary>
	/// 初期化　売却
	/// </summary>
	private void InitSell()
	{
		// Same as InitUse except the count text stays hidden.
		if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, mItemStack.item_id ) ) {
			eRawImageItem.gameObject.SetActive( true ); // 画像表示
		}
		if ( eTextItemName != null ) {
			string name = GameCommonManager.GetItemName( mItemStack.item_id );
			if( name != null ) {
				eTextItemName.text = string.Format( TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name );
				eTextItemName.gameObject.SetActive( true ); // 名前表示
			}
		}
		if (eTextItemNumber != null) {
			eTextItemNumber.gameObject.SetActive(false); // 個数非表示
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false); // セール非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // ボーナス非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive( false ); // プレイヤー画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive( false ); // ボーナスプレイヤー画像非表示
		}

		mState = State.None;
	}

	/// <summary>
	/// 初期化　購入
	/// </summary>
	private void InitBuy()
	{
		// Same image and name logic as InitSelect, followed by the price section further down.
		if (mShopItemData != null) {
			Texture icon = mShopItemData.LoadIcon();

			if( icon != null && eRawImageItem != null ) {
				if (eRawImageItem.texture != null) {
					Resources.UnloadAsset(eRawImageItem.texture);
				}
				eRawImageItem.texture = icon;
				eRawImageItem.gameObject.SetActive( true ); // 画像表示
			} else {
				foreach (var item in mShopItemData.shop_item_contents_list) { 
					if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) { 
						
						StartCoroutine(CreateAvatarImage(item.target_value, false));

					} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) { 
						
						int item_id = SubstituteItemDataManager.Substitute (item.target_value);
						if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, item_id ) ) {
							eRawImageItem.gameObject.SetActive( true ); // 画像表示
						}
					} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) { 
						if (MaxFootballerDataManager.Count == 0) {
							MaxFootballerDataManager.Instance.Load(-1);
						}
						MaxFootballerData data = MaxFootballerDataManager.Get(item.target_value);
						if (data != null) {
							StartCoroutine(CreateAvatarImage(data.pc_footballer_id, false));
						}
					}
					break;
				}
			}

			if ( eTextItemName != null ) {
				string name = mShopItemData.name;
				if( name != null ) {
					eTextItemName.text = string.Format( TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name );
					eTextItemName.gameObject.SetActive( true ); // 名前表示
				}
			}

			// 残り時間リミット
			TimeSpan rest_time = new TimeSpan(0);
			// Unlike InitSelect, only IsWithinTheTime opens the countdown check here. A parseable
			// end_at alone is not enough.
			if (GameStateManager.IsWithinTheTime (mShopItemData.time_zone_type, mShopItemData.start_at, mShopItemData.end_at, out rest_time)) {
				if (GameStateManager.IsInLimitTime (rest_time)) {
					if (e_BaseLimitSet != null) {
						e_BaseLimitSet.SetActive(true); // 表示
						if (e_TextLimit != null) {
							e_TextLimit.SetString(null, null, null, TextDataManager.Change("MSG_COMMON_DAYSLEFT_FOR_SHOP")); // あと一
							e_TextLimit.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
							e_TextLimit.SetTime(mShopItemData.time_zone_type, mShopItemData.end_at, true);
						}
					}
				}
			}
			// 条件
			if (e_SpConditions != null && mShopItemData.limit_level > 0) {
				e_SpConditions.gameObject.SetActive(true); // 条件背景
				if (e_TextConditions != null) {
					e_TextConditions.text = string.Format(TextDataManager.Change("MSG_SHOP_T_ITEMINFO_LIMITED_LV"), mShopItemData.limit_level); // Lv
				}
			}
			// 在庫限り
			if (e_BaseRemaining != null && mShopItemData.limit_number > 0 && m_UserShop != null) {
				e_BaseRemaining.SetActive(true); // "残り"表示
				SetBuyNumLimit(mBuyNum);

				// Locks the button once stock is used up, e.g. limit 3 with buy_count 3 gives 0.
				// mBuyNum is not part of this test, and OnButtonClick then reports the lock
				// instead of opening the purchase.
				if (e_LockImage != null && mShopItemData.limit_number - m_UserShop.buy_count <= 0) {
					e_LockImage.mLocked = true;
				}
			}


		} else if (mIapShopItemData != null) {
			// IAPショップ

			Texture icon = mIapShopItemData.LoadIcon();
			if( icon != null && eRawImageItem != null ) {
				if (eRawImageItem.texture != null) {
					Resources.UnloadAsset(eRawImageItem.texture);
				}
				eRawImageItem.texture = icon;
				eRawImageItem.gameObject.SetActive( true ); // 画像表示
			}

			if (eTextItemName != null) {
				string name = mIapShopItemData.name;
				if (name != null) {
					eTextItemName.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name);
					eTextItemName.gameObject.SetActive(true); // 名前表示
				}
			}
		}

		// Hides all price widgets so the price section below can show only the ones matching the
		// currency.
		if (eTextItemNumber != null) {
			eTextItemNumber.gameObject.SetActive(false); // 個数非表示
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (eImageBfbCoinUp != null) {
			eImageBfbCoinUp.gameObject.SetActive(false); // 上がったBFBコイン非表示
		}
		if (eImageBfbCoin != null) {
			eImageBfbCoin.gameObject.SetActive(false); // BFBコイン非表示
		}
		if (eImageClubMoney != null) {
			eImageClubMoney.gameObject.SetActive(false); // クラブマネー非表示
		}
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false);	 // セール非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // ボーナス非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive( false ); // プレイヤー画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive( false ); // ボーナスプレイヤー画像非表示
		}

		// 価格
		string f_value = string.Empty; //表示する値の前に付ける記号
		// Stays "0" only when neither shop data nor IAP data is set, in which case text stays null
		// and nothing is shown.
		string value = "0";　// 価格

		Text text = null; // 金額TEXTのオブジェクト

		if (mShopItemData != null) {
			bool is_campaign_sale_id = false;
			// A campaign sale on this shop item id switches the price to cost_sale_value and shows
			// the sale badge.
			if (CampaignSchedulesDataManager.IsSaleItemId(GetShopItemId())) {
				is_campaign_sale_id = true;
			}

			if (is_campaign_sale_id) {
				value = mShopItemData.cost_sale_value.ToString (); 
				if (eImageSale != null) {
					eImageSale.gameObject.SetActive (true);
				}
			} else {
				value = mShopItemData.cost_value.ToString (); 
			}

			// cost_type selects both the currency icon and the label. Types 1 and 2 use the normal
			// number text, type 3 uses the BELLEVO text, and any other value leaves the price hidden.
			switch (mShopItemData.cost_type) {
			case 1:
				// クラブマネーの場合には画像を付ける
				if (eImageClubMoney != null) {
					eImageClubMoney.gameObject.SetActive(true);
				}

				text = eTextItemNumber;
				f_value = "";
				break;
			case 2:
				if (eImageBfbCoin != null) {
					eImageBfbCoin.gameObject.SetActive (true);
				}
				text = eTextItemNumber;
				f_value = "";
				break;
			case 3:
				text = eTextItemNumberBellevo;
				f_value = "";
				break;
			}

		} else if (mIapShopItemData != null) {
			// IAP prices come as a ready-made string and always use the BELLEVO text.
			value = mIapShopItemData.price_str;
			text = eTextItemNumberBellevo;
			f_value = "";

			// Addition data lists extra rewards bundled with the IAP item. A bonus badge is shown
			// only when one of them is not the free-money item.
			IapShopItemAdditionsData addition_data = IapShopItemAdditionsDataManager.GetIapShopItemAdditionsData(mIapShopItemData.id);
			if (addition_data != null) {
				// フリーマネー以外の関連アイテムがあるかどうか
				bool is_other_addition = false;
				int addition_index = 0;
				// Finds the first addition that is not free money, e.g. a list [free money,
				// footballer] gives index 1, and that entry supplies the bonus image.
				for (int i=0; i<addition_data.shop_addition_items_list.Count; i++) {
					AwardItem itemAddition = addition_data.shop_addition_items_list[i];
					if (itemAddition.target_type != GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue
						|| itemAddition.target_value != GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue
					) {
						// フリーマネー以外の関連アイテムがある
						is_other_addition = true;
						addition_index = i;
						break;
					}
				}
				if (is_other_addition) {
					// ボーナス表示
					if (eImageBonus != null) {
						eImageBonus.gameObject.SetActive(true);
					}
					// ボーナス表示の画像
					if (eRawImageItemDrink != null) {
						// Kept hidden until an image is ready. Footballer bonuses appear through
						// SetBonusFaceImage, and items appear when SetItemImage succeeds.
						eRawImageItemDrink.gameObject.SetActive(false);
						if (addition_data.shop_addition_items_list != null && addition_data.shop_addition_items_list.Count > 0) {
							AwardItem itemAddition = addition_data.shop_addition_items_list[addition_index];
							if (itemAddition.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) { 
								StartCoroutine(CreateAvatarImage(itemAddition.target_value, true));
							} else if (itemAddition.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) { 
								int item_id = SubstituteItemDataManager.Substitute (itemAddition.target_value);
								if (GameCommonManager.SetItemImage (eRawImageItemDrink.gameObject, item_id)) {
									eRawImageItemDrink.gameObject.SetActive (true); // 画像表示
								}
							}
						}
					}
				}
			}
		}

		if (text != null) {
			text.gameObject.SetActive(true); // 数量表示
			// f_value is prefixed to the price, but every branch sets it empty, so the label shows
			// only the value.
			text.text = string.Format(TextDataManager.Change("MSG_SHOP_T_PRICE"), f_value + value );
		}

		mState = State.None;
	}

	/// <summary>
	/// 初期化　メダル交換
	/// </summary>
	private void InitMedal()
	{
		// As in SetParamMedal, only the first exchange item decides the picture.
		if (mExchangeMedalData != null) { 
			foreach (var item in mExchangeMedalData.exchange_item) { 
				if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue) { 

					StartCoroutine(CreateAvatarImage(item.target_value, false));

				} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue) { 

					// For item rewards the medal entry's own icon is preferred, and the
					// substituted item image is only a fallback.
					Texture icon = mExchangeMedalData.LoadIcon();

					if( icon != null && eRawImageItem != null ) {
						if (eRawImageItem.texture != null) {
							Resources.UnloadAsset(eRawImageItem.texture);
						}
						eRawImageItem.texture = icon;
						eRawImageItem.gameObject.SetActive( true ); // 画像表示
					} else {
						int item_id = SubstituteItemDataManager.Substitute (item.target_value);
						if( GameCommonManager.SetItemImage( eRawImageItem.gameObject, item_id ) ) {
							eRawImageItem.gameObject.SetActive( true ); // 画像表示
						}
					}
					// The dummy player placeholder is hidden only for item rewards. Footballer
					// rewards keep it until SetFaceImage replaces it.
					if (eDummyImagePlayer != null) {
						eDummyImagePlayer.gameObject.SetActive(false); // 画像非表示
					}
				} else if (item.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue) { 
					if (MaxFootballerDataManager.Count == 0) {
						MaxFootballerDataManager.Instance.Load(-1);
					}
					MaxFootballerData data = MaxFootballerDataManager.Get(item.target_value);
					if (data != null) {
						StartCoroutine(CreateAvatarImage(data.pc_footballer_id, false));
					}
				}
				break;
			}

			if (eTextItemName != null) {
				string name = mExchangeMedalData.name;
				if (name != null) {
					eTextItemName.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_PRIZE_ITEMNAME"), name);
					eTextItemName.gameObject.SetActive(true); // 名前表示
				}
			}

			// 残り時間リミット
			TimeSpan rest_time = new TimeSpan(0);
			if (GameStateManager.IsWithinTheTime (mExchangeMedalData.time_zone_type, mExchangeMedalData.start_at, mExchangeMedalData.end_at, out rest_time)) {
				if (GameStateManager.IsInLimitTime (rest_time)) {
					if (e_BaseLimitSet != null) {
						e_BaseLimitSet.SetActive(true); // 表示
						if (e_TextLimit != null) {
							e_TextLimit.SetString(null, null, null, TextDataManager.Change("MSG_COMMON_DAYSLEFT_FOR_SHOP")); // あと一
							e_TextLimit.SetType(RemainingTime.RemainingType.DETAIL_DAY_2, RemainingTime.WarningType.HOUR_1);
							e_TextLimit.SetTime(mExchangeMedalData.time_zone_type, mExchangeMedalData.end_at, true);
						}
					}
				}
			}
		}

		if (eTextItemNumber != null) {
			eTextItemNumber.gameObject.SetActive(false); // 個数非表示
		}
		if (eTextItemNumberBellevo != null) {
			eTextItemNumberBellevo.gameObject.SetActive(false); // テキスト非表示
		}
		if (eImageBfbCoinUp != null) {
			eImageBfbCoinUp.gameObject.SetActive(false); // 上がったBFBコイン非表示
		}
		if (eImageBfbCoin != null) {
			eImageBfbCoin.gameObject.SetActive(false); // BFBコイン非表示
		}
		if (eImageClubMoney != null) {
			eImageClubMoney.gameObject.SetActive(false); // クラブマネー非表示
		}
		if (eImageSale != null) {
			eImageSale.gameObject.SetActive(false);	 // セール非表示
		}
		if (eImageBonus != null) {
			eImageBonus.gameObject.SetActive(false); // ボーナス非表示
		}
		if (eRawImagePlayer != null) {
			eRawImagePlayer.gameObject.SetActive( false ); // プレイヤー画像非表示
		}
		if (eRawImageItemDrink != null) {
			eRawImageItemDrink.gameObject.SetActive( false ); // ボーナスプレイヤー画像非表示
		}

		// 価格
		Text text = null; // 金額TEXTのオブジェクト

		// Medals required for one exchange, shown in the count text.
		int value = 0; // 交換メダル数

		if (mExchangeMedalData != null) {
			value = mExchangeMedalData.exchange_num;
			text = eTextItemNumber;
		}

		if (text != null) {
			text.gameObject.SetActive(true); // 数量表示
			text.text = string.Format(TextDataManager.Change("MSG_MEDAL_T_EXCHANGERATE01"), value.ToString());
		}

		// 残り
		if (e_BaseRemaining != null) {
			// Exchanges left show the remaining label. None left on a limited entry shows it and
			// locks the button. An unlimited entry (limit 0) keeps it hidden.
			if (mExchangeCount > 0) {
				e_BaseRemaining.SetActive(true); // 表示
			} else {
				if (mExchangeMedalData.limit_number > 0) {
					e_BaseRemaining.SetActive(true); // 表示
					if (e_LockImage != null) {
						e_LockImage.mLocked = true;
					}
				}
			}
		}
		// A positive exchange_type adds the exchange-period text supplied by PeriodMessageId.
		if (e_BasePeriod != null && mExchangeMedalData.exchange_type > 0 ) {
			e_BasePeriod.SetActive(true); // 表示
			e_TextPeriod.text = mExchangeMedalData.PeriodMessageId();
		}

		// 条件
		if (e_SpConditions != null && mExchangeMedalData.limit_level > 0) {
			e_SpConditions.gameObject.SetActive(true); // 条件背景
			if (e_TextConditions != null) {
				e_TextConditions.text = string.Format(TextDataManager.Change("MSG_SHOP_T_ITEMINFO_LIMITED_LV"), mExchangeMedalData.limit_level); // Lv
			}
		}


		mState = State.None;
	}

	/// <summary>
	/// ボタン非アクティブ化(残りの交換可能回数が０のときに使用)
	/// </summary>
	public void SetButtonDisable() {
	}

	/// <summary>
	/// ボタンを押されたときの処理を書く
	/// </summary>
	public virtual void OnButtonClick() {
		// Plays the decide sound, then notifies every registered scene, so a button registered
		// with more than one scene triggers each of them.
		Sound.PlayDecideSE();

		if (mItemScene != null) {
			mItemScene.OnButtonClick(mItemStack);
		}
		if ( mShopScene != null ) {
			bool is_lock_up = false;
			// A locked button sends an error message key to the dialog instead of the selected
			// data.
			if (e_LockImage != null && e_LockImage.mLocked) {
				is_lock_up = true;
			}
			if (is_lock_up) {
				mShopScene.OnButtonClickLock("MSG_ERROR_76");
			} else {
				mShopScene.OnButtonClick(mShopItemData, mIapShopItemData);
			}
		}
		if (mMedalScene != null) {
			bool is_lock_up = false;
			if (e_LockImage != null && e_LockImage.mLocked) {
				is_lock_up = true;
			}
			if (is_lock_up) {
				mMedalScene.OnButtonClickLock("MSG_ERROR_72");
			} else {
				mMedalScene.OnButtonClick(mExchangeMedalData);
			}
		}

	}

	/// <summary>
	/// α値設定
	/// </summary>
	/// <param name="alpha">Alpha.</param>
	public void SetSellAlpha( float alpha )
	{
		// Keeps each colour's RGB and replaces only alpha on the overlay widgets. The item and
		// player images themselves are not faded.
		if( eImageSale != null ) {
			Color rgb = eImageSale.color;
			eImageSale.color = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
		if( eImageBonus != null ) {
			Color rgb = eImageBonus.color;
			eImageBonus.color = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
		if( eRawImageItemDrink != null ) {
			Color rgb = eRawImageItemDrink.color;
			eRawImageItemDrink.color = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
		if( e_SpConditions != null ) {
			Color rgb = e_SpConditions.color;
			e_SpConditions.color = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
		if( e_TextConditions != null ) {
			Color rgb = e_TextConditions.color;
			e_TextConditions.color = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
		if( e_TextConditionsOutline != null ) {
			Color rgb = e_TextConditionsOutline.effectColor;
			e_TextConditionsOutline.effectColor = new Color( rgb.r, rgb.g, rgb.b, alpha );
		}
	}

	/// <summary>
	/// 現在Pos.x取得
	/// </summary>
	/// <returns>The position x.</returns>
	public float GetPosX()
	{
		if( mRectTransform != null ){
			return mRectTransform.anchoredPosition.x;
		}
		return 0.0f;
	}

	/// <summary>
	/// 中心位置に来たときのPos.x取得
	/// </summary>
	/// <returns>The focus position x.</returns>
	public float GetFocusPosX()
	{
		if( mRectTransform != null ){
			// Subtracts the pivot offset to get the left edge. Example: anchored x 300, width 200,
			// pivot 0.5 gives 300 - 100 = 200.
			return mRectTransform.anchoredPosition.x - mRectTransform.rect.width * mRectTransform.pivot.x;
		}
		return 0.0f;
	}

	/// <summary>
	/// アイテムユニークID取得
	/// </summary>
	/// <returns>The item identifier.</returns>
	public int GetItemId()
	{
		if( mItemStack != null ) {
			return mItemStack.item_id;
		}
		// Returns 0 when the button is not showing an item stack.
		return 0;
	}

	/// <summary>
	/// ショップアイテムユニークID取得
	/// </summary>
	/// <returns>The shop item identifier.</returns>
	public int GetShopItemId()
	{
		if( mShopItemData != null ) {
			return mShopItemData.id;
		}
		// InitBuy uses this id for the campaign sale check, so IAP and medal entries (id 0) take
		// the normal-price path.
		return 0;
	}

	/// <summary>
	/// アバター生成
	/// </summary>
	/// <returns>The avatar image.</returns>
	/// <param name="_player_id">Player identifier.</param>
	protected IEnumerator CreateAvatarImage( int _player_id, bool is_bonus = false ) {

		// 選手データ取得
		int chage_player_id = SubstituteFootballerDataManager.Substitute(_player_id, true);
		// The id is mapped through the footballer substitute table before the lookup. If no
		// footballer is found, id 1 is used.
		CommonFootballerData footballer = PcFootballerDataManager.Get( chage_player_id );
		if (footballer == null) { // なければデフォルト選手
			footballer = PcFootballerDataManager.Get( 1 ); 
		}
		
		// 情報
		PlayerAvatar.AvatarInfomation avatar_info = new PlayerAvatar.AvatarInfomation();
		avatar_info.SetInfomation(footballer.GetPersonAvatarInfomation());
		
		UniformAvatarInfomation unif = new UniformAvatarInfomation();
		avatar_info.SetInfomation(unif, footballer.position_id);
		//背番号設定
		switch (footballer.position_id) {
		case Player.category.FW:
			avatar_info.uniformNumber = 9;
			break;
		case Player.category.MF:
			avatar_info.uniformNumber = 7;
			break;
		case Player.category.DF:
			avatar_info.uniformNumber = 5;
			break;
		case Player.category.GK:
			avatar_info.uniformNumber = 1;
			break;
		}
		// Keeps at most one avatar per button by destroying any earlier one that has not yet been
		// rendered.
		if( m_avatar != null ) {
			Destroy( m_avatar.gameObject );
			m_avatar = null;
		}
		// アバター生成
		m_avatar = PlayerAvatar.AvatarController.Create(avatar_info, true, false);
		
		// Passing false keeps the avatar's local transform instead of preserving its world
		// position.
		m_avatar.transform.SetParent( this.transform, false );
		m_avatar.PlayAnimation (PlayerAvatar.AnimationId.F_Halfspeed);
		m_avatar.gameObject.name = footballer.name;
		// The avatar is hidden and moved off screen, so only the rendered texture ever appears in
		// the UI.
		m_avatar.SetVisible( false );
		Transform _transform = m_avatar.GetComponent<Transform>();
		_transform.localPosition = new Vector3( 0.0f, -1000, 0.0f ); // 画面外に出しておく
		
		RenderPlayer.RenderSetting setting = new RenderPlayer.RenderSetting();
		// パーツの初期化、モーション指定
		setting.mMotion = "StatusStandB";
		// モーションの時点指定( 0.0f - 1.0f )
		setting.mMotionNormalizedTime = 0.5f;
		
		// カメラ
		setting.mCameraType = RenderPlayer.CameraType.SHOP_ICON;
		// 生成サイズ
		setting.mSize = RenderPlayer.ResolutionSize.SIZE_256;

		// 生成待ち
		if (!is_bonus) {
			// Requests the render at lowest priority. Normal pictures go to SetFaceImage and bonus
			// pictures to SetBonusFaceImage.
			RenderPlayer.mInstance.RenderRequest( m_avatar, setting, SetFaceImage, false, RenderPlayer.Priority.LAST );
		} else {
			RenderPlayer.mInstance.RenderRequest( m_avatar, setting, SetBonusFaceImage, false, RenderPlayer.Priority.LAST );
		}

		// Yields once after queuing the request. The result arrives later through the callback,
		// not through this coroutine.
		yield return true;
	}
	/// <summary>
	/// 顔画像を設定
	/// </summary>
	/// <param name="_texture">Texture.</param>
	private void SetFaceImage( Texture2D _texture ) {
		if( eRawImagePlayer != null ) {

			// ダミーのときに消してしまわないよう、テクスチャは消さない
			if (eRawImagePlayer.texture != null && eDummyImagePlayer.mainTexture != eRawImagePlayer.texture) {
				Resources.UnloadAsset(eRawImagePlayer.texture); // テクスチャ破棄
				eRawImagePlayer.texture = eDummyImagePlayer.mainTexture; // こうしておかないと、ショップ一覧・使用するのアイテムセレクトがリスト挙動した際におかしくなる
			}
			eRawImagePlayer.gameObject.SetActive( true ); // 画像表示
			// Shows the freshly rendered texture, and the dummy placeholder is hidden right after.
			eRawImagePlayer.texture = _texture;

		}
		if( eDummyImagePlayer != null ) {
			eDummyImagePlayer.gameObject.SetActive(false); // ダミー非表示
		}

		// The avatar was needed only for rendering, so it is cleaned and destroyed once the
		// texture has been delivered.
		if ( m_avatar != null ) {
			m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
			Destroy( m_avatar.gameObject );
			m_avatar = null;					
		}
	}

	/// <summary>
	/// ボーナスのアイテム or 選手顔画像を設定
	/// </summary>
	/// <param name="_texture">Texture.</param>
	private void SetBonusFaceImage( Texture2D _texture ) {
		if( eRawImageItemDrink != null ) {
			eRawImageItemDrink.gameObject.SetActive( true ); // 画像表示
			// Releases the old bonus texture before taking the new render, matching how item icons
			// are replaced.
			if (eRawImageItemDrink.texture != null) {
				Resources.UnloadAsset(eRawImageItemDrink.texture); // テクスチャ破棄
			}
			eRawImageItemDrink.texture = _texture;

		}
		if ( m_avatar != null ) {
			m_avatar.CleanAvatar(PlayerAvatar.AvatarController.AccessFlag.Normal);
			Destroy( m_avatar.gameObject );
			m_avatar = null;					
		}
	}

	public void DeleteTexture() {
		// Releases every texture still held and nulls each reference, so a later refresh does not
		// unload the same asset a second time.
		if (eRawImageItem != null && eRawImageItem.texture != null) {
			Resources.UnloadAsset(eRawImageItem.texture);
			eRawImageItem.texture = null;
		}
		if (eRawImagePlayer != null && eRawImagePlayer.texture != null) {
			Resources.UnloadAsset(eRawImagePlayer.texture);
			eRawImagePlayer.texture = null;
		}
		if (eRawImageItemDrink != null && eRawImageItemDrink.texture != null) {
			Resources.UnloadAsset(eRawImageItemDrink.texture);
			eRawImageItemDrink.texture = null;
		}
	}

	public void ResetScale() {
		if (e_ButtonItemRectTransform != null) {
			// Restores the scale captured in Start, or 1,1,1 if no transform was assigned then.
			e_ButtonItemRectTransform.localScale = m_buttonItemScale;
		}
	}

	/// <summary>
	/// 時間管理アイコン表示切り替え
	/// </summary>
	/// <param name="flg"></param>
	public void SetTimeIconActive(bool flg){ 
		// Only toggles the time icon. No other widget or state changes.
		if (e_TimeIcon != null) {
			e_TimeIcon.SetActive(flg); // 表示
		}
	}

	/// <summary>
	/// 残り個数の表示を切り替える
	/// </summary>
	/// <param name="num"></param>
	public void SetBuyNumLimit(int num) {
		// Applies only to normal shop items. Calls for IAP, medal or stack data return without
		// storing the count.
		if (mShopItemData == null) {
			return;
		}
		// Stored even when the label is hidden, so the next InitSelect or InitBuy refresh reuses
		// it.
		mBuyNum = num;
		if (e_BaseRemaining != null && mShopItemData.limit_number > 0 && m_UserShop != null) {
			if (e_TextRemaining != null) {
				// Example: limit 10, already bought 4, buying 3 gives 3 left. A result below zero
				// is shown as 0.
				int remaining_num = mShopItemData.limit_number - m_UserShop.buy_count - mBuyNum;
				if (remaining_num < 0) { // 念の為の０処理
					remaining_num = 0;
				}
				e_TextRemaining.text = string.Format(TextDataManager.Change("MSG_SHOP_T_ITEMINFO_LIMITED_QUANTITY"), remaining_num); // あと一
			}
		}
	}

}
