/*
 * Lists the user's item stacks as a horizontally scrolling row of pooled buttons and lets the user
 * use, sell or gift them. Init resets the toggles and panels and requests the stacks from the
 * server. CallbackMessage stores the reply in mItems and sets State.Init. Update then builds the
 * buttons through SetParam, sizes the content, re-enables the button children, and settles in the
 * Item, Sell or Present state, where it updates the arrows, fades edge buttons and handles the
 * back key. Tapping a button starts a chain of dialogs that ends in a network message. Its reply
 * comes back through CallbackMessage, which shows a result and fetches the stacks again; fields
 * such as mItemId, mItemStack and mSelectOwnedFootballer carry the selection across these
 * asynchronous callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Network;

/**
 * @brief アイテム基底シーン
 */
public class ItemBaseScene : Dialog
{
	/* シーンステート */
	protected enum State
	{
		/// <summary>
		/// None leaves Update idle. Init, SizeSet and BackupEnable each last a single Update pass
		/// and then advance. Network waits for a server reply while only the arrows are updated.
		/// Item, Sell and Present are the settled states that run every frame.
		/// </summary>
		None = 0,
		Init,
		SizeSet,
		BackupEnable,
		Network,
		Item,
		Sell,
		Present,
	}

    /// <summary>
    /// Indexes into eToggle, eToggleLabel and eLabelToggle. NUM equals 6, the length of those
    /// arrays. Only ITEM and SELL are read in this class.
    /// </summary>
    protected enum TOGGLE_TYPE
    {
        ITEM = 0,
        SELL,
        PRESENT_ITEM,
        PRESENT_AVATAR_FP,
        PRESENT_AVATAR_GK,
        PRESENT_EMBLEM,
        NUM,
    }

	// ボタン押下時の処理
	public enum Result
	{
		/// <summary>
		/// The value passed to Finish. OnButtonClickClose sets Close, and Kind is only the initial
		/// value of mResult.
		/// </summary>
		Close,		// 閉じるボタン	
		Kind,		// 種類変更ボタン
	}

	// 表示状態
	protected enum DrawType
	{
		/// <summary>
		/// Chooses which stacks SetParam lists, which button set OnButtonClick gives the item
		/// dialog, and which settled State BackupEnable moves to.
		/// </summary>
		Item,			// アイテムモード
		Sell,			// 売却モード
        PresentItem,    // アイテム・贈り物モード
        PresentAvatarFP, // アバター・贈り物モード
        PresentAvatarGK, // ゲームキャラ・贈り物モード
        PresentEmblem,  // エンブレム・贈り物モード
	}

	public UnityEngine.UI.Text eTitleText;
	public GameObject eImageWindowItem;

	/// <summary>
	/// Each array has one slot per TOGGLE_TYPE value up to NUM; Init and the toggle handlers reach
	/// them only through those indexes.
	/// </summary>
	public UnityEngine.UI.Toggle[] eToggle = new UnityEngine.UI.Toggle[6];
	public UnityEngine.UI.Text[] eToggleLabel = new UnityEngine.UI.Text[6];
    public LabelToggle[] eLabelToggle = new LabelToggle[6];
	
	public GameObject eItemPrefab;
	public GameObject ePageArrowL;
	public GameObject ePageArrowR;


	public GameObject eButtonItem;

	public CampaignTelopScroll eCampaignTelopScroll;

	public GameObject eScrollWindow;
	public GameObject eScrollMask;
	/// <summary>
	/// Both are resolved lazily by the first AddObjectItem call. Until a button has been added they
	/// stay null, and ArrowProc, PanelAlphaProc and SetGridLayoutGroup do nothing.
	/// </summary>
	private UnityEngine.UI.ScrollRect scrollRect = null;
	private RectTransform scrollRectTransform;

	public GameObject eCanvasUseSellItem;
	public GameObject eCanvasUseItem;

	//アイテムなし文言
	public Text eTextEmpty;

	//アイテム説明文
	public Text eInfoText;

	/// <summary>
	/// Pool of button instances that is never shrunk. AllHideObject returns every entry to the
	/// pool, and AddObjectItem reuses inactive entries before it instantiates new ones. mIsUse
	/// marks entries that hold an item, because activeSelf is also switched by PanelAlphaProc when
	/// it culls off-screen buttons.
	/// </summary>
	protected List<ButtonItem> mButtonItemList = new List<ButtonItem>();
	
	/// <summary>
	/// Replaced on every successful GetUserItemStacks reply. SetParam sorts it in place in Item and
	/// Sell modes.
	/// </summary>
	public List<ItemStack> mItems;

	/// <summary>
	/// Set in the OnButtonClick dialog callbacks. Every later confirmation, message and result
	/// dialog in the chain reads the item from here, not from its own parameters.
	/// </summary>
	private int mItemId;
	private int mSellNum;

	/// <summary>
	/// Item id of the skill in the selected footballer's current slot, looked up while choosing a
	/// SKILL_SPOIT target. If no skill is found it keeps its previous value.
	/// </summary>
	private int mSkillBallItemId;

	/// <summary>
	/// Category that the first build scrolls to. It is cleared after the focus pass in Item mode.
	/// </summary>
	private ItemCategoryId mFocusItemCategoryId;

    /// <summary>
    /// Gift recipient read by itemPresentCheckDialog and by the SendGift reply. This class never
    /// assigns it, so it stays -1 and empty unless a subclass or caller sets it.
    /// </summary>
    protected int         m_targetUserId    = -1;
    protected string      m_targetClubName  = string.Empty;
    private   int         m_presentNum      = 0;
    /// <summary>
    /// Stack last passed to CheckItemUse. The cancel paths of the later dialogs pass it to
    /// OnButtonClick to reopen the item dialog.
    /// </summary>
    private   ItemStack   mItemStack = null;

	/// <summary>
	/// Cached on the first SetGridLayoutGroup call after scrollRect exists.
	/// </summary>
	private GridLayoutGroup mGridLayoutGroup = null;

	/// <summary>
	/// One-based slot index chosen in SkillSlotSelectDialog and sent with the give-skill message.
	/// </summary>
	private int mSelectSkillSlotNum = 0;

	private OwnedFootballerData mSelectOwnedFootballer = null;

	/// <summary>
	/// Footballers who may receive the current skill ball. CheckItemUse rebuilds it and
	/// FootballerSelectDialog displays it.
	/// </summary>
	private List<OwnedFootballerData> mOwnedList = new List<OwnedFootballerData>();

	/// <summary>
	/// When true, the next SizeSet moves the content back to its start. Init and the toggle
	/// handlers set it. The result dialogs clear it before they fetch again, so a refresh keeps the
	/// scroll position.
	/// </summary>
	protected bool mScrollInit = false;

	/* 更新ステート */
	protected State		mState = State.None;
	protected DrawType	mDrawType = DrawType.Item;

	public GameObject eButtonClose;

	public bool mIsDialog = false;
	/// <summary>
	/// Starts as Kind and becomes Close only when the close button is pressed.
	/// </summary>
	private int mResult = (int)Result.Kind;

	/// <summary>
	/// Only used in dialog mode, where Init resets its scale to 1.
	/// </summary>
	public RectTransform eCanvasItemTransform;

	/**
	 * @brief  初期化メソッド
	 * @return なし
	 */
	public void Init( ItemCategoryId focusItemCategoryId = ItemCategoryId.NONE )
	{
		// The two modes diverge here. As a full scene this plays the BGM and may return early. As
		// a dialog it only resets the canvas scale.
		if( mIsDialog == false )
		{
			Sound.Play( Sound.BGM.ID_000, true );

			// With club information open, Init returns before any reset or fetch, so mState keeps
			// its earlier value (None on a fresh object) and Update does nothing.
			if( GameStateManager.mIsClubInformation == true )
			{
				return;
			}
		}
		else
		{
			if( eCanvasItemTransform != null )
			{
				eCanvasItemTransform.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
		}

        if ( eTitleText != null )
        {
			//アイテム
            eTitleText.text = TextDataManager.Change("MSG_ITEM_T_POSSESSED_TITLE");
        }

		if( eInfoText != null )
		{
			eInfoText.gameObject.SetActive( false );
		}

		// Clears the empty-list message. SetParam sets it again after the buttons are built.
		SetEmptyText( string.Empty );

		// Puts the ITEM toggle on and disables it, so the active tab cannot be switched off by
		// tapping it again. OnButtonClickToggleSell enables it again when it switches to Sell.
		if( eToggle[ (int)TOGGLE_TYPE.ITEM ] != null )
		{
			eToggle[ (int)TOGGLE_TYPE.ITEM ].isOn = true;
			eToggle[ (int)TOGGLE_TYPE.ITEM ].enabled = false;

			if( eToggleLabel[ (int)TOGGLE_TYPE.ITEM ] != null )
            {
				eToggleLabel[ (int)TOGGLE_TYPE.ITEM ].text = TextDataManager.Change("MSG_COMMON_B_POSSESSEDITEM");
            }

			if( eLabelToggle[ (int)TOGGLE_TYPE.ITEM ] != null )
            {
				eLabelToggle[ (int)TOGGLE_TYPE.ITEM ].UpdateView();
			}
		}

		if( eToggle[ (int)TOGGLE_TYPE.SELL ] != null )
		{
			eToggle[ (int)TOGGLE_TYPE.SELL ].isOn = false;

			if( eToggleLabel[ (int)TOGGLE_TYPE.SELL ] != null )
            {
				eToggleLabel[ (int)TOGGLE_TYPE.SELL ].text = TextDataManager.Change("MSG_COMMON_B_SALE");
			}

			if( eLabelToggle[ (int)TOGGLE_TYPE.SELL ] != null )
			{
				eLabelToggle[ (int)TOGGLE_TYPE.SELL ].UpdateView();
			}
		}

		if( eButtonItem != null )
		{
			eButtonItem.SetActive( false );
		}

		if( eCanvasUseSellItem != null )
		{
			eCanvasUseSellItem.SetActive( false );
		}

		if( eCanvasUseItem != null )
		{
			eCanvasUseItem.SetActive( false );
		}

		// Every Init starts in Item mode, whatever mode was shown before.
		mDrawType = DrawType.Item;
		mFocusItemCategoryId = focusItemCategoryId;

		// Hides buttons left from a previous opening before the new data arrives.
		AllHideObject();

		ePageArrowL.SetActive( false );
		ePageArrowR.SetActive( false );

		// Restarts the scrolling banner with its single message.
		CampaignInit();

		// The first SizeSet after this reply scrolls back to the start.
		mScrollInit = true;

		// The reply goes to CallbackMessage, which moves the state to Init on success. If the
		// reply fails, the state stays Network.
		new Network.MessageGetUserItemStacks( CallbackMessage ).Send();
		mState = State.Network;
	}

	/**
	 * @brief  更新メソッド
	 * @return なし
	 */
	private void Update()
	{
		// A state machine driven by Unity's per-frame Update. The build runs as Init, SizeSet,
		// BackupEnable and then a settled state, each step one frame apart, so that layout work
		// happens across frames.
		switch( mState )
		{
		case State.None:
			break;
		
		case State.Init:
			// The loading circle stays on from here until the end of the BackupEnable pass, two
			// frames later.
			GameStateManager.GetInstance().SetLoadingCircle( true );
			SetParam();
			mState = State.SizeSet;
			// Runs after the state has changed, so the arrows already reflect any content reset
			// done in SetParam.
			ArrowProc();
			break;

		case State.SizeSet:
			// Switches the grid off and on before SizeSet reads its minWidth and minHeight. The
			// settled states keep it switched off every frame.
			SetGridLayoutGroup( false );
			SetGridLayoutGroup( true );
			SizeSet();
			mState = State.BackupEnable;
			break;
			
		case State.BackupEnable:
			// AddObjectItem hides each button's eButtonItem child. Here, one frame after layout,
			// the child and eParamBackUpper are switched on again, but only on visible buttons.
			foreach( ButtonItem data in mButtonItemList ){
				if( data.gameObject.activeSelf ){
					if( data.eButtonItem != null ){
						data.eButtonItem.SetActive( true );
					}
					if( data.eParamBackUpper != null ){
						data.eParamBackUpper.enabled = true;
					}
				}
			}

// ボールフォーカス
			if( mFocusItemCategoryId != ItemCategoryId.NONE )
			{
				// The focus pass runs only in Item mode. In other modes mFocusItemCategoryId stays
				// set and is applied the next time Item mode is built.
				if( mDrawType == DrawType.Item )
				{
					foreach( ButtonItem data in mButtonItemList ){
						if( data.gameObject.activeSelf == false ){
							continue;
						}

						int itemId = data.GetItemId();

						// The lookup result is dereferenced at once, so every listed item id must
						// have an ItemData entry.
						ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemId );

						if( itemData.category == mFocusItemCategoryId ){
							// Moves the content so that the first visible button of the focused
							// category lands at the left edge. For example, a focus position of
							// 300 puts the content at x = -300.
							scrollRect.content.anchoredPosition3D = new Vector3(
								-data.GetFocusPosX(), 0.0f, 0.0f
							);
							break;
						}
					}
					// Cleared whether or not a matching button was found, so the focus is tried
					// only once.
					mFocusItemCategoryId = ItemCategoryId.NONE;
				}
			}

			// 選ばれている描画タイプによって切り分け
			switch( mDrawType ){
			case DrawType.Item:
				mState = State.Item;
				// This check runs on every build in Item or Sell mode, including rebuilds after a
				// refresh. The hint keeps appearing until OpenSecretary's dialog closes and sets
				// the flag.
				bool flg = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("item_guide_end");
				if (flg == false)
				{
					// 一度も開いていない場合のみ、ヒントを表示して終了
					OpenSecretary();
				}
				break;
			case DrawType.Sell:
				mState = State.Sell;
				bool flg2 = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("item_guide_end");
				if (flg2 == false)
				{
					// 一度も開いていない場合のみ、ヒントを表示して終了
					OpenSecretary();
				}
				break;
            // The gift modes show no hint.
            case DrawType.PresentItem:
            case DrawType.PresentAvatarFP:
            case DrawType.PresentAvatarGK:
            case DrawType.PresentEmblem:
                mState = State.Present;
                break;
            }
            
			// Called after the focus scroll, so the arrows match the new position.
			ArrowProc();
			GameStateManager.GetInstance().SetLoadingCircle( false );
			break;

		case State.Network:
			// While waiting for the server only the arrows are updated. No fading and no back-key
			// handling take place.
			ArrowProc();
			break;
			
		case State.Item:
			// Settled states run every frame: the grid stays disabled, the arrows and edge fading
			// follow the scroll position, and the back key is polled.
			SetGridLayoutGroup( false );
			ArrowProc();
			PanelAlphaProc();
			// In dialog mode the back key closes through OnButtonClickClose. As a scene,
			// BackButtonManager's default handling for this object is used. Present mode always
			// uses OnButtonClickClose.
			if( mIsDialog == true )
			{
				BackButtonManager.Instance.BackButtonProc( this.gameObject, OnButtonClickClose );
			} else {
				BackButtonManager.Instance.BackButtonProc( this.gameObject );
			}
			break;
			
		case State.Sell:
			SetGridLayoutGroup( false );
			ArrowProc();
			PanelAlphaProc();
			if( mIsDialog == true )
			{
				BackButtonManager.Instance.BackButtonProc( this.gameObject, OnButtonClickClose );
			} else {
				BackButtonManager.Instance.BackButtonProc( this.gameObject );
			}
			break;

        case State.Present:
            SetGridLayoutGroup( false );
            ArrowProc();
            PanelAlphaProc();
            BackButtonManager.Instance.BackButtonProc( this.gameObject, OnButtonClickClose );
            break;
        }
	}

	/**
	 * @brief キャンペーンテロップ初期化
	 * @return なし
	 */
	private void CampaignInit()
	{
		// Without a banner object this does nothing.
		if( null == eCampaignTelopScroll )
		{
			return;
		}

		// Cleared first, so repeated Init calls leave only one message in the banner.
		eCampaignTelopScroll.AllClear();
		eCampaignTelopScroll.AddString(TextDataManager.Change("MSG_ITEM_T_POSSESSEDITEMTEXT1"));
		eCampaignTelopScroll.startTelop(0);
	}

	/**
	 * @breif スクロールのタッチ状態によるアルファ値の調整
	 * @return なし
	 */
	private void PanelAlphaProc()
	{
		// Does nothing until AddObjectItem has cached the scroll references.
		if( scrollRect == null ){
			return;
		}

		// -content.x is the left visible edge in content space, and the viewport width comes from
		// scrollRectTransform.sizeDelta.x. Buttons more than 100 units beyond either edge are
		// deactivated, and the others are reactivated with their scale reset.
		foreach( ButtonItem item in mButtonItemList ){
			// Pooled buttons that hold no item are skipped, so culling never shows them again.
			if( item.mIsUse == false ){
				continue;
			}

			if(-scrollRect.content.anchoredPosition.x - 100.0f > item.GetPosX() ){
				if( item.gameObject.activeSelf ){
					item.gameObject.SetActive( false );
				}
			} else if( -scrollRect.content.anchoredPosition.x + scrollRectTransform.sizeDelta.x + 100.0f < item.GetPosX() ){
				if( item.gameObject.activeSelf ){
					item.gameObject.SetActive( false );
				}
			} else {
				if( item.gameObject.activeSelf == false ){
					item.ResetScale();
					item.gameObject.SetActive( true );
				}
			}

			if( item.gameObject.activeSelf == true ){
				// Inside 100 units of an edge the alpha falls linearly. With the content at x =
				// -500, the left edge is 500: a button at 550 gets 100 - (600 - 550) = 50, which
				// gives alpha 0.5, and a button at 500 gets 0.
				if( -scrollRect.content.anchoredPosition.x + 100.0f > item.GetPosX() ){
					float value = 100.0f - ( ( -scrollRect.content.anchoredPosition.x + 100.0f ) - item.GetPosX() );
					item.SetSellAlpha( value / 100.0f );
				} else if( -scrollRect.content.anchoredPosition.x + scrollRectTransform.sizeDelta.x - 100.0f < item.GetPosX() ){
					float value = 100.0f - ( item.GetPosX() - ( -scrollRect.content.anchoredPosition.x + scrollRectTransform.sizeDelta.x - 100.0f ) );
					item.SetSellAlpha( value / 100.0f );
				} else {
					// Fully inside the viewport, away from both edges.
					item.SetSellAlpha( 1.0f );
				}
			}
		}
	}

	/**
	 * @brief ページ矢印の表示切り替え
	 * @return なし
	 */
	private void ArrowProc()
	{
		// Does nothing until the scroll references exist.
		if( scrollRectTransform != null && scrollRect != null ){
			// Arrows appear only when the content is wider than the viewport. Otherwise both are
			// hidden.
			if( scrollRectTransform.sizeDelta.x < scrollRect.content.sizeDelta.x ){
				// The left arrow hides at the start position. The 0.1 tolerance absorbs float
				// drift around x = 0.
				if( scrollRect.content.anchoredPosition3D.x >= -0.1f ){
					ePageArrowL.SetActive( false );
				} else {
					ePageArrowL.SetActive( true );
				}

				// The right arrow hides at the end position. With content 2000 wide and a viewport
				// of 1000, it hides once x <= -999.9.
				if( scrollRect.content.anchoredPosition3D.x <= -( scrollRect.content.sizeDelta.x - scrollRectTransform.sizeDelta.x - 0.1f ) ){
					ePageArrowR.SetActive( false );
				} else {
					ePageArrowR.SetActive( true );
				}
			} else {
				ePageArrowL.SetActive( false );
				ePageArrowR.SetActive( false );
			}
		}
	}

	/**
	 * @brief 全ボタン非表示処理
	 * @return なし
	 */
	public void AllHideObject()
	{
		// Frees each button's texture, hides it and marks it unused. The objects stay in the pool
		// for reuse.
		foreach( ButtonItem data in mButtonItemList ){
			data.DeleteTexture();
			data.gameObject.SetActive( false );
			data.mIsUse = false;
		}
	}

	/**
	 * @brief ボタン追加
	 * @return なし
	 */
	public void AddObjectItem( ItemStack data )
	{
		// Null stacks are ignored and no button is added.
		if( data == null ){
			return;
		}

		ButtonItem item = null;
		// Takes the first inactive pooled button. It is activated and marked used here, and its
		// parameters are set again further down.
		foreach( ButtonItem data1 in mButtonItemList ){
			if( data1.gameObject.activeSelf == false ){
				item = data1;
				if( item.GetItemId() != data.item_id ){
					SetButtonItem( data, item );
				}
				item.gameObject.SetActive( true );
				item.mIsUse = true;
				break;
			}
		}

		// With no inactive button left, a new one is instantiated from the prefab and added to the
		// pool.
		if( item == null ){
			var obj = Instantiate( eItemPrefab ) as GameObject;
			item = obj.GetComponent< ButtonItem >();
			mButtonItemList.Add( item );
			item.mIsUse = true;
		}

		// The ScrollRect is looked up on the mask first and then on the window. The first button
		// added fixes these references for the life of the object.
		if( eScrollWindow != null ){
			if( scrollRectTransform == null ){
				scrollRectTransform = eScrollWindow.GetComponent< RectTransform >();
			}
		}

		if( eScrollMask != null ){
			if( scrollRect == null ){
				scrollRect = eScrollMask.GetComponent< UnityEngine.UI.ScrollRect >();
			}
		}

		if( scrollRect == null ){
			if( eScrollWindow != null ){
				scrollRect = eScrollWindow.GetComponent< UnityEngine.UI.ScrollRect >();
			}
		}

		// Parented under the scroll content with worldPositionStays false, so the button keeps its
		// prefab-local layout and the content's GridLayoutGroup can place it.
		item.gameObject.transform.SetParent( scrollRect.content.transform, false );

		// Passes this scene to the button.
		item.SetItemScene( this );

		// 選ばれている描画タイプによって切り分け
		SetButtonItem( data, item );
		// The action child stays hidden until the BackupEnable pass shows it again after layout.
		if( item.eButtonItem != null ){
			item.eButtonItem.SetActive( false );
		}
	}

	/**
	 * @brief 描画タイプによってボタン設定の切り替え
	 * @return なし
	 */
	private void SetButtonItem( ItemStack data, ButtonItem buttonItem ){
		// Every draw type currently configures the button as ButtonItem.Type.Use. The switch only
		// keeps the modes separate.
		switch( mDrawType ){
		
		case DrawType.Item:
			buttonItem.SetParamItemStack( data, ButtonItem.Type.Use );
			break;
		
		case DrawType.Sell:
			buttonItem.SetParamItemStack( data, ButtonItem.Type.Use );
			break;

		case DrawType.PresentItem:
		case DrawType.PresentAvatarFP:
		case DrawType.PresentAvatarGK:
		case DrawType.PresentEmblem:
			buttonItem.SetParamItemStack( data, ButtonItem.Type.Use );
			break;
		}
	}

	/**
	 * @brief ボタンのサイズ設定
	 * @return なし
	 */
	private void SizeSet()
	{
		// Counts active buttons. With none, the content size and position are left unchanged.
		int num = 0;
		foreach( ButtonItem data in mButtonItemList ){
			if( data.gameObject.activeSelf == true ){
				num++;
			}
		}

		if( num > 0 ){
			// Sizes the content to the grid's preferred minimum, so the scroll range matches the
			// number of buttons.
			GridLayoutGroup gridLayGroup = scrollRect.content.GetComponent< GridLayoutGroup >();
			float width  = gridLayGroup.minWidth;
			float height = gridLayGroup.minHeight;
			scrollRect.content.sizeDelta = new Vector2( width, height );
			// Stops any inertia left from before the rebuild.
			scrollRect.velocity = new Vector2( 0.0f, 0.0f );
			// The start position is restored only once per request. Refreshes after a result keep
			// the current scroll position.
			if( mScrollInit == true ){
				mScrollInit = false;
				scrollRect.content.anchoredPosition3D = new Vector3( 0.0f, 0.0f, 0.0f );
			}
		}
	}

	/**
	 * @brief クローズボタンを押した時の処理
	 * @return なし
	 */
	public void OnButtonClickClose()
	{
		// Hides all pooled buttons and finishes the dialog through the base class with Close.
		AllHideObject();

		mResult = (int)Result.Close;
		Finish(mResult);
	}

	/**
	 * @brief アイテムの所持ボタンを押した時の処理
	 * @return なし
	 */
	public void OnButtonClickToggleItem()
	{
		// Unity calls this handler for both on and off changes. Only the toggle that is turning on
		// acts.
		if( eToggle[ (int)TOGGLE_TYPE.ITEM ].isOn == false ){
			return;
		}

        eTitleText.text = TextDataManager.Change("MSG_ITEM_T_POSSESSED_TITLE");

		eImageWindowItem.SetActive( true );

		// Disabling the active toggle and enabling the other makes the pair act like a radio
		// group.
		eToggle[ (int)TOGGLE_TYPE.ITEM ].enabled = false;
		if( eLabelToggle[ (int)TOGGLE_TYPE.ITEM ] != null ){
			eLabelToggle[ (int)TOGGLE_TYPE.ITEM ].UpdateView();
		}

		eToggle[ (int)TOGGLE_TYPE.SELL ].isOn = false;
		eToggle[ (int)TOGGLE_TYPE.SELL ].enabled = true;
		if( eLabelToggle[ (int)TOGGLE_TYPE.SELL ] != null ){
			eLabelToggle[ (int)TOGGLE_TYPE.SELL ].UpdateView();
		}

		mDrawType = DrawType.Item;

		// Rebuilds from the cached mItems through State.Init. No new fetch is made.
		mScrollInit = true;

		mState = State.Init;

		// Switched on before the rebuild, so the new buttons are laid out by the grid.
		SetGridLayoutGroup( true );

		Sound.PlayDecideSE();
	}

	/**
	 * @brief 売却ボタンを押した時の処理
	 * @return なし
	 */
	public void OnButtonClickToggleSell()
	{
		// Mirrors OnButtonClickToggleItem, with the roles of the two toggles swapped.
		if( eToggle[ (int)TOGGLE_TYPE.SELL ].isOn == false ){
			return;
		}

        eTitleText.text = TextDataManager.Change("MSG_ITEM_T_SELL_TITLE");

		eImageWindowItem.SetActive( true );

		eToggle[ (int)TOGGLE_TYPE.SELL ].enabled = false;
		if( eLabelToggle[ (int)TOGGLE_TYPE.SELL ] != null ){
			eLabelToggle[ (int)TOGGLE_TYPE.SELL ].UpdateView();
		}

		eToggle[ (int)TOGGLE_TYPE.ITEM ].isOn = false;
		eToggle[ (int)TOGGLE_TYPE.ITEM ].enabled = true;
		if( eLabelToggle[ (int)TOGGLE_TYPE.ITEM ] != null ){
			eLabelToggle[ (int)TOGGLE_TYPE.ITEM ].UpdateView();
		}

		// Same rebuild path as the Item toggle, with Sell filtering in SetParam.
		mDrawType = DrawType.Sell;

		mScrollInit = true;

		mState = State.Init;

		SetGridLayoutGroup( true );

		Sound.PlayDecideSE();
	}

	/**
	 * @brief アイテム使用チェック
	 * @return なし
	 */
	private bool CheckItemUse( ItemStack itemStack )
	{
		// Returns true when the use goes ahead, either because a message was sent or because a
		// selection dialog was opened. On false, the failure text in aMsgFail is shown. mItemStack
		// is stored first so that later cancel paths can reopen this item.
		bool result = false;
		string aMsgFail = string.Empty;
		mItemStack = itemStack;

		ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );
		if( itemData != null ){
			switch( itemData.category ){
			case ItemCategoryId.FOR_TRAINING:			// トレーニングポイント回復
				// Sends only when the current training points are below the maximum for the club
				// level. For example, 3 of 5 sends the message, while 5 of 5 fails with
				// COSTCHEAK1.
				if( GameStateManager.mUserData.mValue.training_point < DataBase.ManagerBase<ClubLevelDataManager, ClubLevelData>.Get(GameStateManager.mUserData.mValue.level).training_point_max ){
					result = true;

					new Network.MessageUseItem( CallbackMessage, itemStack.item_id ).Send();
					mState = State.Network;
				} else {
					aMsgFail = "MSG_ITEM_D_COSTCHEAK1";
				}
				break;

			case ItemCategoryId.FOR_MATCH:				// マッチポイント回復
				// Same rule for match points, failing with COSTCHEAK2.
				if( GameStateManager.mUserData.mValue.match_point < DataBase.ManagerBase<ClubLevelDataManager, ClubLevelData>.Get(GameStateManager.mUserData.mValue.level).match_point_max ){
					result = true;

					new Network.MessageUseItem( CallbackMessage, itemStack.item_id ).Send();
					mState = State.Network;
				} else {
					aMsgFail = "MSG_ITEM_D_COSTCHEAK2";
				}
				break;

			case ItemCategoryId.STATUS_RESET:			// ボーナスポイントリセット
			case ItemCategoryId.STATUS_RESET6:
			case ItemCategoryId.STATUS_RESET5:
			case ItemCategoryId.STATUS_RESET4:
				// Each reset variant reads its own rarity ceiling from the game constants.
				int rarity = 0;

				switch( itemData.category ){
				case ItemCategoryId.STATUS_RESET:
					rarity = GameConstantDataManager.Get("MISANGA_RESET_STATUS_FOOTBALLER_RARITY_SEVEN").intValue;
					break;

				case ItemCategoryId.STATUS_RESET6:
					rarity = GameConstantDataManager.Get("MISANGA_RESET_STATUS_FOOTBALLER_RARITY_SIX").intValue;
					break;

				case ItemCategoryId.STATUS_RESET5:
					rarity = GameConstantDataManager.Get("MISANGA_RESET_STATUS_FOOTBALLER_RARITY_FIVE").intValue;
					break;

				case ItemCategoryId.STATUS_RESET4:
					rarity = GameConstantDataManager.Get("MISANGA_RESET_STATUS_FOOTBALLER_RARITY_FOUR").intValue;
					break;
				}

				List<OwnedFootballerData> footballer = new List<OwnedFootballerData>();
				foreach( OwnedFootballerData data in GameStateManager.mOwnedFootballerData.mValue.Values ){
					// Candidates are footballers at or below the ceiling whose parameter total
					// exceeds their bonus points. For example, a total of 120 with 100 bonus
					// points leaves 20, so the footballer qualifies.
					if( ( data.commonData.rarity_id <= rarity )
						&& ( ( data.GetParamTotal() - data.ability_bonus_point ) > 0 ) ){
						result = true;
						footballer.Add( data );
					}
				}

				if( result == false ){
					aMsgFail = "MSG_ITEM_D_NOPLAYER";
				} else {
					// mItemId has already been set by OnButtonClick. Choosing a footballer leads
					// to the confirmation in ItemUseSelectDialog. Any other result reopens the
					// item dialog.
					DialogManager.mInstance.CallSkillBallUseFootballer(
						SkillBallDialog.ButtonType.SkillClose,
						TextDataManager.Change("MSG_ITEM_T_ITEMINFOTITLE_SKILLPOINT"),
						footballer.ToArray(),
						mItemId,
						( Dialog dialog, int res ) => {
							if ( res == (int)SkillBallDialog.Result.Footballer )
							{
								SkillBallDialog skillBallDialog = dialog as SkillBallDialog;
								mSelectOwnedFootballer = skillBallDialog.GetOwnedFootballerData();

								if( mSelectOwnedFootballer != null ){
									ItemUseSelectDialog( itemStack.item_id );
								}
							}
							else
							{
                                OnButtonClick(mItemStack);		// アイテムリストに戻る
							}
						});
				}

				break;

			case ItemCategoryId.SKILL_EEASER:			// 技リセット
			case ItemCategoryId.SKILL_SPOIT:			// 技リセットチケット
				List<OwnedFootballerData> footballerList = new List<OwnedFootballerData>();
				foreach( OwnedFootballerData data in GameStateManager.mOwnedFootballerData.mValue.Values ){
					// Only footballers with a non-zero skill_slot_number are offered.
					if( data.skill_slot_number != 0 ){
						result = true;
						footballerList.Add( data );
					}
				}

				if( result == false ){
					aMsgFail = "MSG_ITEM_D_NOPLAYER";
				} else {
					string title = "MSG_ITEM_T_ITEMINFOTITLE_SKILLERASER";

					// 技リセットチケットなら表示しているタイトルを変える
					if( itemData.category == ItemCategoryId.SKILL_SPOIT ){
						title = "MSG_ITEM_T_ITEMINFOTITLE_SKILLRESET";
					}

					DialogManager.mInstance.CallSkillBallUseFootballer(
						SkillBallDialog.ButtonType.SkillClose,
						TextDataManager.Change( title ),
						footballerList.ToArray(),
						mItemId,
						( Dialog dialog, int res ) => {
							if ( res == (int)SkillBallDialog.Result.Footballer )
							{
								SkillBallDialog skillBallDialog = dialog as SkillBallDialog;
								mSelectOwnedFootballer = skillBallDialog.GetOwnedFootballerData();

								if( mSelectOwnedFootballer != null ){

									// Slot numbers 1 to 3 map to skill_id1 to skill_id3. The item
									// id of that skill feeds the SKILL_SPOIT confirmation text.
									if( mSelectOwnedFootballer.skill_slot_number != 0 ){
										SkillData skillData = null;
										switch( mSelectOwnedFootballer.skill_slot_number ){
										case 1:
											skillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( mSelectOwnedFootballer.skill_id1 );
											break;
										case 2:
											skillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( mSelectOwnedFootballer.skill_id2 );
											break;
										case 3:
											skillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( mSelectOwnedFootballer.skill_id3 );
											break;
										}

										if( skillData != null ){
											mSkillBallItemId = skillData.item_id;
										}
									}
									ItemUseSelectDialog( itemStack.item_id );
								}
							}
							else
							{
                                OnButtonClick(mItemStack);		// アイテムリストに戻る
							}
						});
				}

				break;

			case ItemCategoryId.SKILL_BALL:				// 技玉
				// If no skill matches this ball, result stays false and the failure dialog is
				// shown with the empty aMsgFail.
				SkillData skill = SkillDataManager.GetFormSkillBallItemId( itemStack.item_id );
				if( skill == null ){
					break;
				}

				mOwnedList.Clear();
				foreach( OwnedFootballerData data in GameStateManager.mOwnedFootballerData.mValue.Values ){
					bool addFlag = false;
					// Footballers studying abroad or being traded are excluded. skill_type 1
					// excludes goalkeepers, and skill_type 2 accepts only goalkeepers.
					if( TeamManager.IsStudyingAbroad( data.id ) == true )
					{
						// 留学してたら候補には入れない
						continue;
					}
					if( TeamManager.IsTrading( data.id ) == true )
					{
						// 交易してたら候補には入れない
						continue;
					}

					if( skill.skill_type == 1 ){
						if( data.commonData.position_id == Player.category.GK ){
							continue;
						}
					} else if( skill.skill_type == 2 ){
						if( data.commonData.position_id != Player.category.GK ){
							continue;
						}
					}

					// With a slot set, the ball is compared with the skill in that slot: a
					// different skill qualifies, and the same skill qualifies only at a higher
					// level. For example, a level 3 ball qualifies over the same skill at level 2
					// but not at level 3.
					if( data.skill_slot_number != 0 ){
						SkillData skilldata = null;
						SkillData defaultSkillData = null;
						switch( data.skill_slot_number ){
						
						case 1:
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.skill_id1 );
							defaultSkillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.commonData.skill_id1 );
							break;
						
						case 2:
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.skill_id2 );
							defaultSkillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.commonData.skill_id2 );
							break;
						
						case 3:
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.skill_id3 );
							defaultSkillData = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.commonData.skill_id3 );
							break;
						}

						if( skilldata != null ){
							if( skill.skill_id == skilldata.skill_id ){
								if( skill.level > skilldata.level ){
									addFlag = true;
								}
							} else {
								addFlag = true;
							}
						}

						// A set-play skill with the same id rejects the footballer, even if the
						// slot check passed.
						if( data.setplay_skill_id != 0 ){
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.setplay_skill_id );
							if( skilldata != null && skill.skill_id == skilldata.skill_id ){
								addFlag = false;
							}
						}

						// ベースの技の方が大きかったら追加できない
						if( defaultSkillData != null &&
							skill.skill_id == defaultSkillData.skill_id && skill.level <= defaultSkillData.level ){
							addFlag = false;
						}
					} else {
						// With no slot set, the footballer qualifies unless one of the three
						// skills is the same skill at the same or a higher level.
						addFlag = true;

						int[] idList = { data.skill_id1, data.skill_id2, data.skill_id3 };

						SkillData skilldata = null;
						foreach( int id in idList ){
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( id );
							if( skilldata != null &&
								skill.skill_id == skilldata.skill_id && skill.level <= skilldata.level ){
								addFlag = false;
								break;
							}
						}

						if( data.setplay_skill_id != 0 ){
							skilldata = DataBase.ManagerBase<SkillDataManager, SkillData>.Get( data.setplay_skill_id );
						}

						// When setplay_skill_id is 0, skilldata still holds the loop's last
						// lookup, so a same-id match there also rejects.
						if( skilldata != null && skill.skill_id == skilldata.skill_id ){
							addFlag = false;
						}
					}

					if( addFlag == true ){
						mOwnedList.Add( data );
					}
				}

				// An empty candidate list fails with NOPLAYER. Otherwise the chain continues with
				// footballer selection.
				if( mOwnedList.Count == 0 ){
					aMsgFail = "MSG_ITEM_D_NOPLAYER";
				} else {
					result = true;
					FootballerSelectDialog();
				}

				break;

			case ItemCategoryId.EXP_UP_TICKET:		// 経験値アップチケット
				// Experience tickets are sent with no local check. Every outcome is handled in the
				// UseExpTicket reply.
				new Network.MessageUseExpTicket( CallbackMessage, itemStack.item_id ).Send();
				mState = State.Network;
				result = true;
				break;
			}
		}

		if( result == false ){
			// The failure dialog only informs the user. Its Ok callback does nothing, and the
			// state is left unchanged.
			DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change( aMsgFail ), 
			                                            BaseDialog.ButtonType.Ok, 
			                                            delegate( Dialog dialog, int dialogResult ) 
			                                            {
			                                                return;
			                                            }, true );
		}

		return result;
	}

	/**
	 * @brief ボタン押下
	 */
	public virtual void OnButtonClick( ItemStack data ){
		// Virtual entry point for a button tap, and also the target of every cancel path. The draw
		// type decides which button set the item dialog shows and what happens on confirm.
		switch( mDrawType ){
		case DrawType.Item:
			DialogManager.mInstance.CallItemUseSell(
				ItemDialog.ButtonType.UseClose,
				data,
				( Dialog dialog, int res ) => {
					if ( res == (int)ItemDialog.Result.Use )
					{
						// mItemId is recorded before CheckItemUse, because the selection dialogs
						// and the network replies read it.
						mItemId = data.item_id;
						CheckItemUse( data );
					}
				});
			break;

		case DrawType.Sell:
			DialogManager.mInstance.CallItemUseSell(
				ItemDialog.ButtonType.SellClose,
				data,
				( Dialog dialog, int res ) => {
					if ( res == (int)ItemDialog.Result.Sell )
					{
						ItemDialog itemDialog = dialog as ItemDialog;

						mItemId = data.item_id;
						// The quantity and total price come from the dialog's input at the moment
						// of confirmation.
						mSellNum = itemDialog.GetInputValue();
						long totalSell = itemDialog.GetTotalSell();
						ItemSellCheckDialog( mItemId, mSellNum, totalSell );
					}
				});
			break;
        case DrawType.PresentItem:
        case DrawType.PresentAvatarFP:
        case DrawType.PresentAvatarGK:
        case DrawType.PresentEmblem:
			DialogManager.mInstance.CallItemUseSell(
				ItemDialog.ButtonType.PresentClose,
				data,
				( Dialog dialog, int res ) => {
					if ( res == (int)ItemDialog.Result.Present )
					{
						ItemDialog itemDialog = dialog as ItemDialog;
						mItemId = data.item_id;
						// Stored in a field, because itemPresentCheckDialog sends m_presentNum,
						// not its own parameter.
						m_presentNum = itemDialog.GetInputValue();
						itemPresentCheckDialog( mItemId, m_presentNum );
					}
				});
            break;
        }
	}

	/**
	 * @brief ボタン押下時の使用ダイアログ
	 */
	private void ItemUseSelectDialog( int id )
	{
		// Final confirmation before messages that target a footballer. FOR_TRAINING and FOR_MATCH
		// fall through without a dialog, because CheckItemUse sends their message directly.
		string aCau = string.Empty;
		ItemData data = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( id );
		if( data != null ){
			switch( data.category ){
			case ItemCategoryId.FOR_TRAINING:
			case ItemCategoryId.FOR_MATCH:
				aCau = string.Empty;
				break;
			
			case ItemCategoryId.STATUS_RESET:
			case ItemCategoryId.STATUS_RESET6:
			case ItemCategoryId.STATUS_RESET5:
			case ItemCategoryId.STATUS_RESET4:
				aCau = "MSG_ITEM_D_USECHEAK1";
				aCau = TextDataManager.Change( aCau );
				aCau = string.Format( aCau, data.name );
				DialogManager.mInstance.CallAppliDialogBase( 
					aCau, 
					BaseDialog.ButtonType.YesNoClose,
				    delegate( Dialog dialog, int result ) 
					{
						// Yes sends the reset for the footballer chosen earlier. No reopens the
						// item dialog.
						if( result == (int)BaseDialog.Result.Yes ){

							new Network.MessageUseItemFootballerStatusReset(
								CallbackMessage,
								 (int)mSelectOwnedFootballer.id,
								 mItemId
							).Send();
							mState = State.Network;
						} else {
							OnButtonClick( mItemStack );				// アイテムリストに戻る
						}
					}, true );
				break;
				
			case ItemCategoryId.SKILL_EEASER:
				aCau = "MSG_ITEM_D_USECHEAK3";
				aCau = TextDataManager.Change( aCau );
				DialogManager.mInstance.CallAppliDialogBase( 
					aCau, 
					BaseDialog.ButtonType.YesNoClose,
				    delegate( Dialog dialog, int result ) 
					{
						if( result == (int)BaseDialog.Result.Yes ){
							// The eraser and the SKILL_SPOIT ticket both send the delete-skill
							// message.
							new Network.MessageUseItemFootballerDelSkill(
								CallbackMessage,
								(int)mSelectOwnedFootballer.id,
								mItemId
							).Send();

							mState = State.Network;
						} else {
							OnButtonClick( mItemStack );				// アイテムリストに戻る
						}
					}, true );
				break;
			case ItemCategoryId.SKILL_SPOIT:
				aCau = "MSG_ITEM_D_USECHEAK4";
				aCau = TextDataManager.Change( aCau );

				// The text names the item stored in mSkillBallItemId during footballer selection.
				ItemData itemdata = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( mSkillBallItemId );
				aCau = string.Format( aCau, itemdata.name );

				DialogManager.mInstance.CallAppliDialogBase( 

					aCau, 
					BaseDialog.ButtonType.YesNoClose,
				    delegate( Dialog dialog, int result ) 
					{
						if( result == (int)BaseDialog.Result.Yes ){
							new Network.MessageUseItemFootballerDelSkill(
								CallbackMessage,
								(int)mSelectOwnedFootballer.id,
								mItemId
							).Send();
							mState = State.Network;
						} else {
							OnButtonClick( mItemStack );				// アイテムリストに戻る
						}
					}, true );
				break;
			
			case ItemCategoryId.SKILL_BALL:
				aCau = "MSG_ITEM_D_USECHEAK2";
				aCau = TextDataManager.Change( aCau );
				aCau = string.Format( aCau, data.name );
				DialogManager.mInstance.CallAppliDialogBase(
					aCau, 
					BaseDialog.ButtonType.YesNoClose,
				    delegate( Dialog dialog, int result ) 
					{
						// Yes sends the one-based slot chosen earlier. No returns to slot
						// selection instead of the item dialog.
						if( result == (int)BaseDialog.Result.Yes ){
							new Network.MessageUseItemFootballerGiveSkill(
								CallbackMessage,
								(int)mSelectOwnedFootballer.id,
								mItemId,
								mSelectSkillSlotNum
							).Send();
							mState = State.Network;
						} else {
							SkillSlotSelectDialog();
						}
					}, true );
				break;
			}
		}
	}

	/**
	 * @brief アイテム確認ダイアログ
	 */
	private void ItemUseDialog( int id ){
		// Result dialog shown after a successful use. The text depends on the category: the
		// footballer's name and playing year for resets, and the skill's name and level for skill
		// balls.
		string aCau = string.Empty;
		ItemData data = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( id );
		if( data != null ){
			switch( data.category ){
			case ItemCategoryId.FOR_TRAINING:
			case ItemCategoryId.FOR_MATCH:
				aCau = "MSG_COMMON_D_USEITEM";
				aCau = TextDataManager.Change( aCau );
				aCau = string.Format( aCau, data.name );
				break;
			
			case ItemCategoryId.STATUS_RESET:
			case ItemCategoryId.STATUS_RESET6:
			case ItemCategoryId.STATUS_RESET5:
			case ItemCategoryId.STATUS_RESET4:
				aCau = "MSG_ITEM_D_BONUSPOINTRESET";
				aCau = TextDataManager.Change( aCau );
				aCau = string.Format( aCau, mSelectOwnedFootballer.commonData.name, mSelectOwnedFootballer.commonData.playing_year );
				break;
				
			case ItemCategoryId.SKILL_EEASER:
				aCau = "MSG_ITEM_D_SKILLBALLRESET";
				aCau = TextDataManager.Change( aCau );
				break;
			
			case ItemCategoryId.SKILL_SPOIT:
				aCau = "MSG_ITEM_D_SKILLBALLRESET2";
				aCau = TextDataManager.Change( aCau );
				ItemData itemdata = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( mSkillBallItemId );
				aCau = string.Format( aCau, itemdata.name);
				break;
			
			case ItemCategoryId.SKILL_BALL:
				aCau = "MSG_ITEM_D_SKILLSET";
				aCau = TextDataManager.Change( aCau );

				SkillData skillData = SkillDataManager.GetFormSkillBallItemId( id );
				aCau = string.Format( aCau, skillData.name, skillData.level );
				break;
				
			case ItemCategoryId.EXP_UP_TICKET:
				aCau = "MSG_COMMON_D_USEITEM";
				aCau = TextDataManager.Change( aCau );
				aCau = string.Format( aCau, data.name );
				break;
			}
		}

		// Whatever the category, Ok fetches the stacks again with mScrollInit false. The rebuild
		// then keeps the current scroll position.
		DialogManager.mInstance.CallAppliDialogBase(
			aCau, 
			BaseDialog.ButtonType.Ok,
		    delegate( Dialog dialog, int result ) 
			{
				mScrollInit = false;
				new Network.MessageGetUserItemStacks( CallbackMessage ).Send();
                mState = State.Network;
			    return;
			}, true );
	}

	/**
	 * @brief アイテム売却確認ダイアログ
	 */
	private void ItemSellCheckDialog( int id, int num, long total_sell_num )
	{
		// Two-step sale confirmation. After Yes, if IsOverMoney reports that the total would
		// exceed the limit, a second Yes/No warning must also be accepted before the sale is sent.
		string aCau = "MSG_ITEM_D_ITEMSSALE";
		aCau = TextDataManager.Change( aCau );
		aCau = string.Format( aCau, GameCommonManager.GetItemName( id ), num );
		DialogManager.mInstance.CallAppliDialogBase( 
			aCau, 
			BaseDialog.ButtonType.YesNoClose,
		    delegate( Dialog dialog, int resutl ) 
			{
				if ( resutl == (int)BaseDialog.Result.Yes )
				{
                    if (!GameStateManager.IsOverMoney(total_sell_num))
                    {
                        sendMessageSellItem(id, num);
                    }
                    else
                    {
                        DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_ITEM__D_LIMITOVER01"),
                            BaseDialog.ButtonType.YesNoClose,
                            delegate(Dialog _dialog, int _result){
                                if(_result == (int)BaseDialog.Result.Yes)
                                {
                                    sendMessageSellItem(id, num);
                                }
                            },
                            true);
                    }
				}
			}, true );
	}

	/**
	 * @brief アイテム売却メッセージ送信
	 */
	private void sendMessageSellItem( int id, int num ){
		List<SellItem> sendList = new List<SellItem>();
		// Sends a one-entry list for the chosen item and quantity. The reply is handled in the
		// SellItem case of CallbackMessage.
		SellItem sellItem = new SellItem( 1, id, num );
		sendList.Add( sellItem );
		new Network.MessageSellItem( CallbackMessage, sendList ).Send();
		mState = State.Network;
	}

	/**
	 * @brief アイテム売却完了ダイアログ
	 */
	private void ItemSellDialog( int id ){
		string aCau = "MSG_ITEM_D_SELLCOMPLETION";
		aCau = TextDataManager.Change( aCau );
		// The quantity comes from mSellNum, which was set when the sale was confirmed. Ok then
		// fetches the stacks again, keeping the scroll position.
		aCau = string.Format( aCau, GameCommonManager.GetItemName( id ), mSellNum );
		DialogManager.mInstance.CallAppliDialogBase(
			aCau, 
			BaseDialog.ButtonType.Ok,
		    delegate( Dialog dialog, int result ) 
			{
				mScrollInit = false;
				new Network.MessageGetUserItemStacks( CallbackMessage ).Send();
                mState = State.Network;
			    return;
			}, true );
	}

	/**
	 * @brief 技玉を使用する選手の選択ダイアログ
	 * @return なし
	 */
	private void FootballerSelectDialog()
	{
		// Shows the candidates in mOwnedList. Choosing one moves on to slot selection. Any other
		// result reopens the item dialog. Slot selection returns here on cancel, so the two
		// dialogs can loop.
		SkillBallDialog.ButtonType type = SkillBallDialog.ButtonType.SkillClose;
		
		DialogManager.mInstance.CallSkillBallUseFootballer(
			type,
			TextDataManager.Change( "MSG_ITEM_T_SKILLBALL_USE_TITLE" ),
			mOwnedList.ToArray(),
			mItemId,
			( Dialog dialog, int result ) => {
				if ( result == (int)SkillBallDialog.Result.Footballer )
				{
					SkillBallDialog skillBallDialog;
					skillBallDialog = dialog as SkillBallDialog;
                    mSelectOwnedFootballer = skillBallDialog.GetOwnedFootballerData();
					SkillSlotSelectDialog();
				}
				else
				{
                    OnButtonClick(mItemStack);
				}
			});
	}

	/**
	 * @brief 技スロット選択ダイアログ
	 * @return なし
	 */
	private void SkillSlotSelectDialog()
	{
		// The footballer is captured in a local, so the callback reads the footballer that was
		// shown even if the field changes.
		OwnedFootballerData owned = mSelectOwnedFootballer;
		if( owned != null ){
		
			DialogManager.mInstance.CallSkillBallUseSkill(
				SkillBallDialog.ButtonType.Close,
				owned,
				mItemId,
				( Dialog dialog, int result ) => {
					if ( result == (int)SkillBallDialog.Result.Skill )
					{
						SkillBallDialog skillBallDialog;
						skillBallDialog = dialog as SkillBallDialog;

						// プラス１
						mSelectSkillSlotNum = skillBallDialog.GetSelectId() + 1;
						// A footballer who already has a slot set first sees the overwrite
						// warning. Otherwise the confirmation opens directly.
						if( owned.skill_slot_number != 0 ){
							skillUpdateDialog();
						} else {
							ItemUseSelectDialog( mItemId );
						}
					}
					else
					{
						FootballerSelectDialog();
					}
				});
		}
	}

	/**
	 * @brief 技上書き確認ダイアログ
	 * @return なし
	 */
	private void skillUpdateDialog()
	{
		// The overwrite warning has only Ok, and closing it always continues to the confirmation.
		string aCau = TextDataManager.Change( "MSG_ITEM_D_USECHEAK5" );
		DialogManager.mInstance.CallAppliDialogBase( 
			aCau, 
			BaseDialog.ButtonType.Ok,
		    delegate( Dialog dialog, int result ) 
			{
				ItemUseSelectDialog( mItemId );
			    return;
			}, true );
	}

    private void itemPresentCheckDialog( int item_id, int item_num )
    {
        // The text shows the recipient club, the item name and the quantity.
        string aCau = TextDataManager.Change("MSG_GIFT_D_GIFTCHECK");
        aCau = string.Format(aCau, m_targetClubName, GameCommonManager.GetItemName( item_id ), item_num );
        DialogManager.mInstance.CallAppliDialogBase( 
            aCau, 
            BaseDialog.ButtonType.YesNoClose,
            delegate( Dialog dialog, int resutl ) 
            {
                if ( resutl == (int)BaseDialog.Result.Yes )
                {
                    // Sends the id and count stored in the fields. Its item_id and item_num
                    // parameters are used only in the text.
                    new Network.MessageSendGift( CallbackMessage, m_targetUserId, mItemId, m_presentNum ).Send();
                    mState = State.Network;
                }
            }, true );
    }



	/**
	 * @brief ページ左ボタンを押した時の処理
	 * @return なし
	 */
	public void OnButtonClickAllowL()
	{
	}

	/**
	 * @brief ページ右ボタンを押した時の処理
	 * @return なし
	 */
	public void OnButtonClickAllowR()
	{
	}

	public void OnButtonClickUse()
	{
	}

	public void OnButtonClickSell()
	{
	}

	/**
	 * @brief ボタン生成時のサイズの矯正、煩雑のため非表示
	 */
	protected void SetGridLayoutGroup( bool flg )
	{
		// Before any button exists, scrollRect is null and this does nothing. Afterwards the grid
		// component is cached once.
		if( scrollRect != null && mGridLayoutGroup == null ){
			mGridLayoutGroup = scrollRect.content.GetComponent< GridLayoutGroup >();
		}

		if( mGridLayoutGroup != null ){
			mGridLayoutGroup.enabled = flg;
		}
	}

	/// <summary>
	/// The same ten categories that CheckItemUse handles. Items of any other category are left out
	/// of Item mode.
	/// </summary>
	private bool IsUseItem( int item_id ){
		bool flg = false;

		ItemData data = DataBase.ManagerBase <ItemDataManager, ItemData>.Get( item_id );

		// data is dereferenced without a check, so every listed item id must have an ItemData
		// entry.
		switch( data.category ){
		case ItemCategoryId.FOR_TRAINING:			// トレーニングポイント回復
		case ItemCategoryId.FOR_MATCH:				// マッチポイント回復
		case ItemCategoryId.EXP_UP_TICKET:			// 経験値アップチケット
		case ItemCategoryId.SKILL_EEASER:			// 技リセット
		case ItemCategoryId.SKILL_BALL:				// 技玉
		case ItemCategoryId.SKILL_SPOIT:			// 技リセットチケット
		case ItemCategoryId.STATUS_RESET:			// ボーナスポイントリセット
		case ItemCategoryId.STATUS_RESET6:
		case ItemCategoryId.STATUS_RESET5:
		case ItemCategoryId.STATUS_RESET4:
			flg = true;
			break;
		}

		return flg;
	}

	/* 描画タイプに応じて表示するアイテムボタンを設定します。 */
	protected virtual void SetParam()
	{
		// Stays true until a button is added. It then decides whether the empty-list text is
		// shown.
		bool flgTextEmpty = true;

		switch( mDrawType ){
		case DrawType.Item:
			AllHideObject();

			if( mItems != null )
			{
				// Sorts by seq in ascending order. For example, seq 3 is placed before seq 7.
				mItems.Sort( delegate( ItemStack a, ItemStack b ) {
					ItemData data_a = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( a.item_id );
					ItemData data_b = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( b.item_id );

					return data_a.seq - data_b.seq;
				} );

				foreach( ItemStack data in mItems ){
					if( IsUseItem( data.item_id ) == false ){
						continue;
					}

					AddObjectItem( data );
					flgTextEmpty = false;
				}
			}

			if( eTextEmpty != null && flgTextEmpty == true ){
				eTextEmpty.text = TextDataManager.Change( "MSG_ITEM_T_NOITEM" );
			}
			break;

		case DrawType.Sell:
			AllHideObject();

			if( mItems != null )
			{
				mItems.Sort( delegate( ItemStack a, ItemStack b ) {
					ItemData data_a = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( a.item_id );
					ItemData data_b = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( b.item_id );

					return data_a.seq - data_b.seq;
				} );

				foreach( ItemStack data in mItems ){
					// Works on a copy, so the count change below leaves mItems intact.
					ItemStack itemStack = new ItemStack( data.item_id, data.category, data.cnt );
					ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );

					if( itemUse.can_sell > 0 ){
						// Sale of avatars and emblems keeps one in stock. A count of 3 shows 2 for
						// sale, and a count of 1 is skipped.
						if( itemUse.category == ItemCategoryId.AVATAR
						   || itemUse.category == ItemCategoryId.EMBLEM ){
							if( itemStack.cnt <= 1 ){
								continue;
							} else {
								itemStack.cnt--;
							}
						}
						AddObjectItem( itemStack );
						flgTextEmpty = false;
					}
				}
			}

			if( eTextEmpty != null && flgTextEmpty == true ){
				eTextEmpty.text = TextDataManager.Change( "MSG_ITEM_T_NOSELLITEM" );
			}
			break;

		case DrawType.PresentItem:
			AllHideObject();

			if( scrollRect != null && scrollRect.content != null ){
				// Width is reset to zero before filtering. The present modes set no empty-list
				// text, only its visibility.
				scrollRect.content.sizeDelta = new Vector2( 0.0f, scrollRect.content.sizeDelta.y );
			}

			ItemCategoryId[] igCategories0 = {
				ItemCategoryId.AVATAR,
				ItemCategoryId.EMBLEM
			};

			// Presentable items other than avatars and emblems, with no minimum count.
			ItemStack[] itemStacks0 = getFilterItems(
				null, igCategories0, null, false, false );

			if( itemStacks0 != null ){
				foreach( ItemStack data in itemStacks0 ){
					ItemStack itemStack = new ItemStack( data.item_id, data.category, data.cnt );
					ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );
					if( itemUse != null ){
						if( itemUse.category == ItemCategoryId.AVATAR
						   || itemUse.category == ItemCategoryId.EMBLEM ){
							itemStack.cnt--;
						}
					}
					AddObjectItem( itemStack );
					flgTextEmpty = false;
				}
			}

			break;

		case DrawType.PresentAvatarFP:
			AllHideObject();
			
			if( scrollRect != null && scrollRect.content != null ){
				scrollRect.content.sizeDelta = new Vector2( 0.0f, scrollRect.content.sizeDelta.y );
			}
			
			ItemCategoryId[] ccAvatarFPs1 = {
				ItemCategoryId.AVATAR,
			};
			PlayerAvatarType[] pcAvatarFPs1 = {
				PlayerAvatarType.FieldPlayer,
			};
			// With only set, field-player avatars with more than one in stock are listed. The copy
			// is reduced by one, so a count of 2 offers 1.
			ItemStack[] itemStacks1 = getFilterItems(
				ccAvatarFPs1, null, pcAvatarFPs1, true, false );
			
			if( itemStacks1 != null ){
				foreach( ItemStack data in itemStacks1 ){
					ItemStack itemStack = new ItemStack( data.item_id, data.category, data.cnt );
					ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );
					if( itemUse != null ){
						if( itemUse.category == ItemCategoryId.AVATAR
						   || itemUse.category == ItemCategoryId.EMBLEM ){
							itemStack.cnt--;
						}
					}
					AddObjectItem( itemStack );
					flgTextEmpty = false;
				}
			}
			
			break;
			
		case DrawType.PresentAvatarGK:
			AllHideObject();
			
			if( scrollRect != null && scrollRect.content != null ){
				scrollRect.content.sizeDelta = new Vector2( 0.0f, scrollRect.content.sizeDelta.y );
			}
			
			ItemCategoryId[] ccAvatarGKs1 = {
				ItemCategoryId.AVATAR,
			};
			PlayerAvatarType[] pcAvatarGKs1 = {
				PlayerAvatarType.GoalKeeper,
			};
			// Same rule for goalkeeper avatars.
			ItemStack[] itemStacks2 = getFilterItems(
				ccAvatarGKs1, null, pcAvatarGKs1, true, false );
			
			if( itemStacks2 != null ){
				foreach( ItemStack data in itemStacks2 ){
					ItemStack itemStack = new ItemStack( data.item_id, data.category, data.cnt );
					ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );
					if( itemUse != null ){
						if( itemUse.category == ItemCategoryId.AVATAR
						   || itemUse.category == ItemCategoryId.EMBLEM ){
							itemStack.cnt--;
						}
					}
					AddObjectItem( itemStack );
					flgTextEmpty = false;
				}
			}
			
			break;

		case DrawType.PresentEmblem:
			AllHideObject();

			if( scrollRect != null && scrollRect.content != null ){
				scrollRect.content.sizeDelta = new Vector2( 0.0f, scrollRect.content.sizeDelta.y );
			}

			ItemCategoryId[] ccCategories1 = {
				ItemCategoryId.EMBLEM,
			};

			// Emblems with more than one in stock are listed, minus the one that is kept.
			ItemStack[] itemStacks3 = getFilterItems(
				ccCategories1, null, null, true, false );

			if( itemStacks3 != null ){
				foreach( ItemStack data in itemStacks3 ){
					ItemStack itemStack = new ItemStack( data.item_id, data.category, data.cnt );
					ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( itemStack.item_id );
					if( itemUse != null ){
						if( itemUse.category == ItemCategoryId.AVATAR
						   || itemUse.category == ItemCategoryId.EMBLEM ){
							itemStack.cnt--;
						}
					}
					AddObjectItem( itemStack );
					flgTextEmpty = false;
				}
			}

			break;
		}

		// Applied after every mode, so the text is hidden whenever at least one button was added.
		if( eTextEmpty != null ){
			eTextEmpty.gameObject.SetActive( flgTextEmpty );
		}
	}

	//アイテム用のカテゴリのアイテムを取得する
	protected ItemStack[] getFilterItems( ItemCategoryId[] categorys, ItemCategoryId[] ignores, 
	                                    PlayerAvatarType[] avatars = null, bool only = false, 
	                                    bool is_trade = false ){
		// Returns the original stacks from mItems, not copies, so callers copy them before
		// changing counts.
		List<ItemStack> dataList = new List<ItemStack>();

		if( mItems != null )
		{
			foreach( ItemStack data in mItems ){
				// When only is set, a stack with one item or fewer is skipped.
				if( only == true && data.cnt <= 1 ){
					continue;
				}

				ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( data.item_id );

				bool flgFilter = false;
				// is_trade switches the permission field from other_can_present to
				// other_can_trade.
				if( is_trade == false ){
					if( itemData.other_can_present > 0 ){
						flgFilter = true;
					}
				} else {
					if( itemData.other_can_trade > 0 ){
						flgFilter = true;
					}
				}

				if( flgFilter == true ){
					bool flgFilter1 = false;

					// A null categorys accepts every category. A match in ignores then overrides
					// any inclusion.
					if( categorys != null ){
						foreach( ItemCategoryId ccData in categorys ){
							if( itemData.category == ccData ){
								flgFilter1 = true;
								break;
							}
						}
					} else {
						flgFilter1 = true;
					}

					if( ignores != null ){
						foreach( ItemCategoryId ccData in ignores ){
							if( itemData.category == ccData ){
								flgFilter1 = false;
								break;
							}
						}
					}

					if( flgFilter1 == true
					   && avatars != null ){
						// Each listed avatar type must equal the item's avatar_player_type. With
						// one entry this is an exact match.
						foreach( PlayerAvatarType pcData in avatars ){
							if( itemData.avatar_player_type != pcData ){
								flgFilter1 = false;
							}
						}
					}

					if( flgFilter1 == true ){
						dataList.Add( data );
					}
				}
			}
		}

		return dataList.ToArray();
	}

	//アイテムの使い方のヒントを表示する
	private void OpenSecretary()
	{
		// The flag that stops the hint is set only in the dialog's close callback.
		DialogManager.mInstance.CallSecretaryDialogClear(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY71000"),
			(Dialog dialog, int result ) =>
			{
				// 開いたフラグを立てておく
				SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("item_guide_end");
			}, false );
	}

	/**
	 * @brief 通信結果を受け取った時の処理
	 * @return 処理したかどうか
	 */
	protected bool CallbackMessage(Core.NetworkMessage msg)
	{
		// Returns whether the reply was handled. A null message returns false.
		if( msg == null ){
			return false;
		}

		bool result = false;

		switch (msg.Api)
		{
		// 全所持アイテム取得
		case Common.ApiType.GetUserItemStacks:
		{
			Network.MessageGetUserItemStacks getItemStacks = (Network.MessageGetUserItemStacks)msg;
			if( getItemStacks.IsSuccess == true )
			{
				// The stacks are also pushed to GameStateManager keyed by item_id, which requires
				// item ids to be unique in the reply.
				mItems = getItemStacks.mItems;
				List<ItemStack> list = getItemStacks.mItems;
				Dictionary<int, ItemStack> dataItems = list.ToDictionary(data => data.item_id, data => data);
				GameStateManager.mItemStack.UpdateData(dataItems);
				// Starts the build. On failure the state stays Network.
				mState = State.Init;
				SetGridLayoutGroup( true );
				result = true;
			}
		}
		break;
		
		// アイテム使用
		case Common.ApiType.UseItem:
		{
			Network.MessageUseItem useItem = (Network.MessageUseItem)msg;
			if( useItem.IsSuccess == true )
			{
				ItemUseDialog( mItemId );
				result = true;
			} else if( useItem.Status == StatusCode.ITEM_NEED_NOT_BE_USED ){
				result = true;
				string aMsgFail = string.Empty;
				ItemData itemUse = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( mItemStack.item_id );
				if( itemUse.category == ItemCategoryId.FOR_TRAINING ){
					aMsgFail = "MSG_ITEM_D_COSTCHEAK1";
				} else if( itemUse.category == ItemCategoryId.FOR_MATCH ){
					aMsgFail = "MSG_ITEM_D_COSTCHEAK2";
				}

				DialogManager.mInstance.CallAppliDialogError(
					TextDataManager.Change( aMsgFail ), 
					BaseDialog.ButtonType.OkClose, 
					( Dialog dialog, int res ) => {
					}, useItem.Status, true );
			}
			// Goes back to Item whether the use succeeded or failed.
			mState = State.Item;
		}
		break;
		
		case Common.ApiType.SellItem:
		{
			Network.MessageSellItem sellItem = (Network.MessageSellItem)msg;
			if( sellItem.IsSuccess == true )
			{
				// The footballer and team data in the reply replace the cached copies before the
				// completion dialog is shown.
				List<OwnedFootballerData> list = sellItem.mUserFootballers;
				Dictionary<long, OwnedFootballerData> dataFootballer = list.ToDictionary(data => data.id, data => data);
				GameStateManager.mOwnedFootballerData.UpdateData(dataFootballer);
				GameStateManager.UpdateTeamData( sellItem.mUserTeams );
				ItemSellDialog( mItemId );

				result = true;
			}
			// Back to Sell whatever the outcome. The completion dialog later fetches again.
			mState = State.Sell;
		}
		break;
		
		// The footballer-targeted results below update the cached footballer and team data the
		// same way, then show the result dialog, and always return to Item.
		case Common.ApiType.UseItemFootballerStatusReset:
		{
			Network.MessageUseItemFootballerStatusReset useItemStatusReset = (Network.MessageUseItemFootballerStatusReset)msg;
			if( useItemStatusReset.IsSuccess == true )
			{
				List<OwnedFootballerData> list = useItemStatusReset.mUserFootballers;
				Dictionary<long, OwnedFootballerData> dataFootballer = list.ToDictionary(data => data.id, data => data);
				GameStateManager.mOwnedFootballerData.UpdateData(dataFootballer);
				GameStateManager.UpdateTeamData( useItemStatusReset.mUserTeams );
				ItemUseDialog( mItemId );
				result = true;
			}
			mState = State.Item;
		}
		break;
		
		case Common.ApiType.UseItemFootballerGiveSkill:
		{
			Network.MessageUseItemFootballerGiveSkill useItemGiveSkill = (Network.MessageUseItemFootballerGiveSkill)msg;
			if( useItemGiveSkill.IsSuccess == true )
			{
				List<OwnedFootballerData> list = useItemGiveSkill.mUserFootballers;
				Dictionary<long, OwnedFootballerData> dataFootballer = list.ToDictionary(data => data.id, data => data);
				GameStateManager.mOwnedFootballerData.UpdateData(dataFootballer);
				GameStateManager.UpdateTeamData( useItemGiveSkill.mUserTeam );
				ItemUseDialog( mItemId );

				result = true;
			}
			mState = State.Item;
		}
		break;
		
		case Common.ApiType.UseItemFootballerDelSkill:
		{
			Network.MessageUseItemFootballerDelSkill useItemDelSkill = (Network.MessageUseItemFootballerDelSkill)msg;
			if( useItemDelSkill.IsSuccess == true )
			{
				List<OwnedFootballerData> list = useItemDelSkill.mUserFootballers;
				Dictionary<long, OwnedFootballerData> dataFootballer = list.ToDictionary(data => data.id, data => data);
				GameStateManager.mOwnedFootballerData.UpdateData(dataFootballer);
				GameStateManager.UpdateTeamData( useItemDelSkill.mUserTeams );
				ItemUseDialog( mItemId );
				result = true;
			}
			mState = State.Item;
		}
		break;

		case Common.ApiType.UseExpTicket:
		{
			Network.MessageUseExpTicket useExpTicket = (Network.MessageUseExpTicket)msg;
			if( useExpTicket.IsSuccess == true ){
				ItemUseDialog( mItemId );
				mState = State.Item;
				// Success records the status in ItemManager.
				ItemManager.GetInstance().mUseTicketResultCode = useExpTicket.Status;
				result = true;
			} else {
				ItemManager mItemManager = ItemManager.GetInstance();
				// The previous status is kept before it is overwritten. A resend then includes the
				// confirmation the user already gave to the other warning.
				StatusCode preResult = mItemManager.mUseTicketResultCode;
				mItemManager.mUseTicketResultCode = useExpTicket.Status;

				string itemName = string.Empty;
				ItemData itemData = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( mItemId );
				if( itemData != null ){
					itemName = itemData.name;
				}

				if( useExpTicket.Status == StatusCode.REWRITING_TICKET ){

					// The ticket table is loaded on demand if it is still empty.
					if( DataBase.ManagerBase< ExperienceTicketsDataManager, ExperienceTicketsData >.Count == 0 ){
						DataBase.ManagerBase< ExperienceTicketsDataManager, ExperienceTicketsData >.Instance.Load();
					}

					ExperienceTicketsData experienceTicket = ExperienceTicketsDataManager.GetItemId( mItemId );
					
					string UpItemName = string.Empty;

					if( experienceTicket != null ){
						int nUpItemId = 0;
						
						// Finds the currently active boost to name in the warning. A boost counts
						// as active when its item id is above 0 and IsBeforeTimeUtc holds for its
						// end time. Type 4 falls back from footballer to club, and leaves 0 if
						// neither is active. Type 5 falls back from club to guild. Types 6 and 7
						// fall back from footballer to club to guild.
						switch( experienceTicket.experience_type ) {
						case 1:
						{
							nUpItemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							break;
						}
						case 2:
						{
							nUpItemId = GameStateManager.mUserData.mValue.club_exp_item_id;
							break;
						}
						case 3:
						{
							nUpItemId = GameStateManager.mUserData.mValue.guild_point_item_id;
							break;
						}
						case 4:
						{
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.footballer_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							} else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.club_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.club_exp_item_id;
							}
							break;
						}
						case 5:
						{
							if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.club_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.club_exp_item_id;
							} else {
								nUpItemId = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
							break;
						}
						case 6:
						{
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.footballer_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							} else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.club_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.club_exp_item_id;
							} else {
								nUpItemId = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
							break;
						}
						case 7:
						{
							if( GameStateManager.mUserData.mValue.footballer_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.footballer_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.footballer_exp_item_id;
							} else if( GameStateManager.mUserData.mValue.club_exp_item_id > 0 &&
							   GameStateManager.IsBeforeTimeUtc( GameStateManager.mUserData.mValue.club_exp_up_time ) ){
								nUpItemId = GameStateManager.mUserData.mValue.club_exp_item_id;
							} else {
								nUpItemId = GameStateManager.mUserData.mValue.guild_point_item_id;
							}
							break;
						}
						}

						ItemData itemDataUp = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( nUpItemId );

						if( itemDataUp != null ){
							UpItemName = itemDataUp.name;
						}
					}

					string msg_aCau = string.Empty;
					msg_aCau = "MSG_ITEM_D_UPTIMERESET";
					msg_aCau = TextDataManager.Change( msg_aCau );
					msg_aCau = string.Format( msg_aCau, UpItemName, itemName );

					// While this warning is open the state stays Network, and the answer sets the
					// next state.
					DialogManager.mInstance.CallAppliDialogBase(
					msg_aCau, 
					BaseDialog.ButtonType.YesNoClose,
					    delegate( Dialog dialog, int select ) 
						{
							if( select == (int)BaseDialog.Result.Yes )
							{
								System.Int32? flag = null;

								if( preResult == StatusCode.ITEM_NOT_USE_BEFORE_MAINTENANCE )
								{
									flag = ( int )1;
								}

								// The resend passes 1 in the third argument, and passes 1 in the
								// fourth only when the previous reply was the maintenance warning,
								// so both acceptances are sent.
								new Network.MessageUseExpTicket( CallbackMessage, mItemId, ( int )1, flag ).Send();
								mState = State.Network;
							}
							else
							{
								OnButtonClick( mItemStack );
								mState = State.Item;
							}
						}, true );

					result = true;

				} else if( useExpTicket.Status == StatusCode.ITEM_NOT_USE_BEFORE_MAINTENANCE ){

					string aMsg = TextDataManager.Change( "MSG_ITEM_D_USE_MAINTECHECK" );
					aMsg = string.Format( aMsg, useExpTicket.GetMaintenanceStartAt(), itemName );

					// Mirror of the rewrite warning. Its resend passes 1 in the fourth argument,
					// and passes 1 in the third only when the previous reply was the rewrite
					// warning.
					DialogManager.mInstance.CallAppliDialogBase(
						aMsg, 
						BaseDialog.ButtonType.YesNoClose,
					    delegate( Dialog dialog, int select ) 
						{
							if( select == (int)BaseDialog.Result.Yes )
							{
								System.Int32? flag = null;
								
								if( preResult == StatusCode.REWRITING_TICKET )
								{
									flag = ( int )1;
								}

								new Network.MessageUseExpTicket( CallbackMessage, mItemId, flag, ( int )1 ).Send();
								mState = State.Network;
							}
							else
							{
								OnButtonClick( mItemStack );
								mState = State.Item;
							}
						}, true );

					result = true;
				} else {
					// Any other failure is left unhandled and returns the screen to Item.
					mState = State.Item;
				}
			}
		}
		break;

		case Common.ApiType.SendGift:
		{
			Network.MessageSendGift sendGift = (Network.MessageSendGift)msg;
			// Ok on the completion dialog fetches the stacks again, keeping the scroll position.
			if( sendGift.IsSuccess == true )
			{
				string aCaution = "MSG_GIFT_D_GIFTCOMPLETION";
				
				DialogManager.mInstance.CallAppliDialogBase( 
					string.Format(TextDataManager.Change( aCaution ), m_targetClubName ), 
					BaseDialog.ButtonType.Ok,
				    delegate( Dialog dialog, int select ) 
					{
						mScrollInit = false;
						new Network.MessageGetUserItemStacks( CallbackMessage ).Send();
                        mState = State.Network;
					}, true );

				result = true;
			} else {
				string aCaution = string.Empty;
				
				// Only these two statuses get an error dialog. Its Ok closes this screen and the
				// club information and changes to the top scene. Other failures return false.
				if( sendGift.Status == StatusCode.PUBLISHER_NOT_MATCH )
				{
					aCaution = string.Format( TextDataManager.Change( "MSG_ERROR_81" ), ( int )sendGift.Status );
				} else if( sendGift.Status == StatusCode.INCONSISTENT )
				{
					aCaution = string.Format( TextDataManager.Change( "MSG_ERROR_46" ), ( int )sendGift.Status );
				}

				if( aCaution.Length != 0 ){
					result = true;
					DialogManager.mInstance.CallAppliDialogError(
						aCaution, 
						BaseDialog.ButtonType.Ok,
						delegate( Dialog dialog, int select ) 
					    {
							OnButtonClickClose();
							ClubInformation.Close();
							SceneChanger.Instance.SceneChange( SceneChanger.SceneName.TOP, true );
						}, sendGift.Status, true );
				}
			}

			// Set after both success and failure. After a success the completion dialog later
			// moves the state to Network.
			mState = State.Present;
		}
		break;
		}

		return result;
	}

	/**
	 * @brief 文言『所持しているアイテムはありません。』の初期化
	 * @return なし
	 */
	public void SetEmptyText( string text )
	{
		if( eTextEmpty != null )
		{
			eTextEmpty.text = text;
		}
	}

	public void Exit()
	{
		// Unloads the arrow sprite textures and clears both references. After this, Init and
		// ArrowProc would use null arrow objects, so Exit belongs at teardown.
		if( ePageArrowL != null ){
			UnityEngine.UI.Image image = ePageArrowL.GetComponent< UnityEngine.UI.Image >();
			if( image.sprite != null ){
				Resources.UnloadAsset(image.sprite.texture);
			}
			ePageArrowL = null;
		}
		
		if( ePageArrowR != null ){
			UnityEngine.UI.Image image = ePageArrowR.GetComponent< UnityEngine.UI.Image >();
			if( image.sprite != null ){
				Resources.UnloadAsset(image.sprite.texture);
			}
			ePageArrowR = null;
		}
	}
}
