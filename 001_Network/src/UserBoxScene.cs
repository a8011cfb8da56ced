/*
 * Runs a gift-box screen with three tabs: pending gifts, a received history and a sent history.
 * Each tab's data comes from a network request, and every reply comes back through
 * callbackMessage. That callback stores the list, counts and page numbers, then calls setParam to
 * lay out pooled PresentPanel rows in the scroll content. Receiving or selling a gift runs
 * confirmation dialogs, sends a request, and shows a result dialog whose close calls
 * selectItemHide. Update then slides the rows below the removed one upward and refetches the page.
 * m_state is NETWORK while a request is pending, and the back button is handled only in NONE.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class UserBoxScene : SceneBaseInMenuCommon
{
	/// <summary>
	/// Tab index. NUM sizes the toggle arrays, and (int)m_type also indexes TITLE_ID_LIST and
	/// numbers the empty-list message.
	/// </summary>
	public enum Type : int
	{
		PRESENT = 0,
		RECEIPT,
		DISPATCH,
		NUM,
	}

	/// <summary>
	/// Starts at 1 and is sent as an int with the history request, so RECEIPT goes out as 1 and
	/// DISPATCH as 2.
	/// </summary>
	public enum HistoriesType : int
	{
		RECEIPT = 1,
		DISPATCH,
	}

	public enum FilterType : int
	{
		ALL = 1,
		ITEM,
		FOOTBALLER,
	}

	/// <summary>
	/// Screen phase. NONE is idle, NETWORK waits for a reply, LIST_OUT pauses after a row is
	/// hidden, MOVE waits for rows to finish sliding, and RELOAD refetches the current page.
	/// </summary>
	private enum State : int
	{
		NONE = 0,
		NETWORK,
		LIST_OUT,
		MOVE,
		RELOAD,
	}

	private enum SelectItemType : int
	{
		GET,
		SELL,
	}

	/// <summary>
	/// Sent as an int with a receive request to choose where a footballer gift goes; item gifts
	/// leave it at NONE.
	/// </summary>
	public enum ReceiveType : int
	{
		NONE = 0,
		RESERVE,
		CLUB_HOUSE,
	}

	private static float	DIFF_HEIGHT;

	//	ステータスデータ
	[SerializeField]
	public Toggle[]		eToggle					= new Toggle[(int)Type.NUM];
	[SerializeField]
	public LabelToggle[]	eToggleText				= new LabelToggle[(int)Type.NUM];

	[SerializeField]
	public ScrollRect		eScrollObj				= null;
	[SerializeField]
	public RectTransform	eScrollRect				= null;
	[SerializeField]
	public GameObject		eWindowScrollbar		= null;

	[SerializeField]
	public GameObject		ePanelPrefab			= null;

	[SerializeField]
	public GameObject		ePageArrowL				= null;
	[SerializeField]
	public GameObject		ePageArrowR				= null;

	[SerializeField]
	public Text			eTextTitle				= null;

	[SerializeField]
	public Text			ePageNumber				= null;
	[SerializeField]
	public Text			ePageNumberSlash		= null;
	[SerializeField]
	public Text			ePageNumberMax			= null;

	[SerializeField]
	public Text			eTextItem				= null;
	[SerializeField]
	public Text			eTextItemNumber			= null;
	[SerializeField]
	public Text			eTextPlayer				= null;
	[SerializeField]
	public Text			eTextPlayerNumber		= null;
	[SerializeField]
	public Text			eTextAll				= null;
	[SerializeField]
	public Text			eTextAllNumber			= null;

	[SerializeField]
	public GameObject		eItemAllBtn				= null;

	[SerializeField]
	public GameObject		eSaveBtn				= null;
	
	[SerializeField]
	public GameObject      eBtnHelp				= null;

	[SerializeField]
	public Text			eTextItemAll			= null;
	[SerializeField]
	public Text			eTextSave				= null;

	[SerializeField]
	public Text			e_TextListEmpty			= null;

	[SerializeField]
	public GameObject		eCanvasDragPanel		= null;

	/// <summary>
	/// Countdown for the LIST_OUT pause. It is decremented with unscaled delta time, so it still
	/// runs when the time scale is zero.
	/// </summary>
	private float			m_waitTime				= 0f;
	private readonly float	WAIT_TIME				= 0.1f;

	/// <summary>
	/// Pool of every panel instantiated for this screen. Panels are only deactivated here, and
	/// inactive ones are reused by the AddObject methods.
	/// </summary>
	private List<PresentPanel>		m_presentPanelList	= new List<PresentPanel>();
	/// <summary>
	/// Visible panels lying below the removed row; they are animated in MOVE and cleared in RELOAD.
	/// </summary>
	private List<PresentPanel>		m_movePanelList		= new List<PresentPanel>();

	[SerializeField]
	public GameObject		eCanvasList				= null;
	[SerializeField]
	public GraphicRaycaster eRaycaster				= null;

	/// <summary>
	/// Total gift or history count reported by the server for all pages, not just the page on
	/// screen.
	/// </summary>
	private int				m_totalCount			= 0;

	private List<UserBox>	m_userBoxList			= new List<UserBox>();
	/// <summary>
	/// Set when a bulk receive skipped a gem item or the server reported an over result. It
	/// switches dialogProcItemAll to its two-line text.
	/// </summary>
	private bool			m_getItemOver			= false;
	private int				m_itemNum				= 0;
	private int				m_footballerCount		= 0;
	/// <summary>
	/// Zero-based index of the first gift on the requested page; RELOAD refetches from it.
	/// </summary>
	private int				m_offset				= 0;
	private int				m_countPerPage			= 0;
	/// <summary>
	/// Id of the gift currently being received or sold. Dialog callbacks, hideObjectId and the
	/// receive reply all read it.
	/// </summary>
	private int				m_selectItemId			= 0;

	private List<UserBoxHistory> m_userBoxHistories	= new List<UserBoxHistory>();
	/// <summary>
	/// When true, a successful reply scrolls back to the top. The reload after the slide animation
	/// passes false to keep the scroll position.
	/// </summary>
	private bool			m_isReset				= false;

	/// <summary>
	/// Scratch list built and drained inside receiveItemAll.
	/// </summary>
	private List<UserBox>	m_getAllUserBoxList		= new List<UserBox>();

	/// <summary>
	/// True from a bulk receive until a later items reply that has rows on its page or a zero
	/// total. While true, selectItemHide does nothing and the receive reply shows
	/// dialogProcItemAll.
	/// </summary>
	private bool			m_isAll					= false;

	/// <summary>
	/// Gift looked up by the last ReceiveItem or SellItem call; used for names in dialogs and error
	/// texts.
	/// </summary>
	private UserBox			m_selectUserBox			= null;

	private ReceiveType		m_receiveType			= ReceiveType.NONE;

	/// <summary>
	/// Absorb result from the last successful receive reply, or null when the reply carried none.
	/// </summary>
	private AbsorbResult	m_absorbResult			= null;

	/// <summary>
	/// Sale value computed by SellItem before its dialog, then read by the over-limit checks and by
	/// dialogProcSell.
	/// </summary>
	private int				m_sellPrice				= 0;
	private int				m_sellMedal				= 0;

	/// <summary>
	/// Page size for gift requests. It defaults to 1 and is replaced in init from a game constant.
	/// It is the divisor for all page maths.
	/// </summary>
	private int				m_userBoxListOnePageNum	= 1;

	/// <summary>
	/// m_page is the page on screen, m_nextPage is computed before a request and applied when the
	/// reply arrives, and m_pageMax is the last page.
	/// </summary>
	private int				m_page					= 1;
	private int				m_nextPage				= 1;
	private int				m_pageMax				= 1;
	private static readonly string[] TITLE_ID_LIST	= {"MSG_USERBOX_T_TITLE_01", "MSG_USERBOX_T_TITLE_02", "MSG_USERBOX_T_TITLE_03",};

	/// <summary>
	/// receive_result value that the receive reply treats as an over result.
	/// </summary>
	private static readonly int RECEIVE_RESULT_OVER	= 2;

	/// <summary>
	/// True only while init runs; OnButtonClickPresent checks it to skip the decide sound.
	/// </summary>
	private bool			m_isInit				= false;

	private State			m_state					= State.NONE;

	private Type			m_type					= Type.PRESENT;

	//	====================================================================================================
	//	共通関数
	//	----------------------------------------------------------------------------------------------------
	void Awake()
	{
		// Registers this scene with SceneChanger and keeps it inactive until it is entered.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.USER_BOX, this);
		ActivateScene(false);
	}
	
	/// <summary>
	/// Entry setup: loads master data, reads the page size, writes labels with zero counts, then
	/// requests the first page. The page size must be read before getUserBoxItems(0), because that
	/// call divides by it.
	/// </summary>
	protected override void init()
	{
		base.init();

		m_isInit = true;

		// Loaded only when empty; exit resets both managers, so each entry loads them again.
		if (PresentReasonsDataManager.Count == 0)
		{
			PresentReasonsDataManager.Instance.Load(-1);
		}
		if (MaxFootballerDataManager.Count == 0)
		{
			MaxFootballerDataManager.Instance.Load(-1);
		}

		// Without this constant the page size stays at 1.
		if (GameConstantDataManager.Get("GET_USER_BOX_LIST_NUMBER") != null) {
			m_userBoxListOnePageNum = GameConstantDataManager.Get("GET_USER_BOX_LIST_NUMBER").intValue;
		}

		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);

		m_page = 1;
		m_pageMax = 1;

		m_type = Type.PRESENT;
		// Selects the PRESENT toggle and title before any data arrives.
		setToggleType(m_type);

		eToggleText[0].view.text		= TextDataManager.Change("MSG_COMMON_B_PRESENTBOX");
		eToggleText[1].view.text		= TextDataManager.Change("MSG_COMMON_B_GETHISTORY");
		eToggleText[2].view.text		= TextDataManager.Change("MSG_COMMON_B_SENDHISTORY");
		eTextItemAll.text				= TextDataManager.Change("MSG_USERBOX_B_GETLUMP");
		eTextSave.text					= TextDataManager.Change("MSG_USERBOX_B_RETENTIONPERRIOD");

		eTextItemNumber.text			= TextDataManager.Change("MSG_USERBOX_T_TOTALITEMNUM_01").Replace("{NUM}", "0");
		eTextPlayerNumber.text			= TextDataManager.Change("MSG_USERBOX_T_TOTALPLAYERNUM_01").Replace("{NUM}", "0");
		eTextAllNumber.text				= TextDataManager.Change("MSG_USERBOX_T_TOTALPRESENTNUM_01").Replace("{NUM}", "0");

		ePageNumber.text				= TextDataManager.Change("MSG_COMMON_T_PAGENUM01").Replace("{0}", "1");
		ePageNumberSlash.text			= TextDataManager.Change("MSG_COMMON_T_PARTITION4FRACTION");
		ePageNumberMax.text				= TextDataManager.Change("MSG_COMMON_T_PAGENUM02").Replace("{0}", "1");

		ePageArrowL.SetActive(false);
		ePageArrowR.SetActive(false);

		e_TextListEmpty.gameObject.SetActive(false);

		eTextItem.text					= TextDataManager.Change("MSG_USERBOX_T_TOTALITEMNUM");
		eTextPlayer.text				= TextDataManager.Change("MSG_USERBOX_T_TOTALPLAYERNUM");
		eTextAll.text					= TextDataManager.Change("MSG_USERBOX_T_TOTALPRESENTNUM");

		// Only sends the request; the list is drawn later in callbackMessage, after init has
		// returned.
		getUserBoxItems(0);

		m_isInit = false;
	}

	/// <summary>
	/// Leaving the screen restores the normal menu, frees cached panel textures, resets both
	/// master-data managers and deactivates the panels, which stay in the pool.
	/// </summary>
	protected override void exit()
	{
		base.exit();

		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);

		PresentPanel.ClearItemTextureCache();

		if( PresentReasonsDataManager.IsExistInstance )
		{
			PresentReasonsDataManager.Instance.Reset();
		}
		if( MaxFootballerDataManager.IsExistInstance )
		{
			MaxFootballerDataManager.Instance.Reset();
		}

		hideAllObject();
	}

	void Start()
	{
		if( eCanvasDragPanel != null )
		{
			eCanvasDragPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Drives the remove-and-reload sequence that selectItemHide starts. LIST_OUT waits WAIT_TIME,
	/// MOVE waits for every moving panel, and RELOAD refetches. NETWORK has no case, so nothing
	/// happens here while a request is pending.
	/// </summary>
	void Update()
	{
		switch (m_state)
		{
		case State.NONE:
			BackButtonManager.Instance.BackButtonProc(this.gameObject);
			break;
		case State.LIST_OUT:
			// For example, with WAIT_TIME 0.1 the slide starts on the first frame after about 0.1
			// seconds of real time.
			m_waitTime -= Time.unscaledDeltaTime;
			if (m_waitTime < 0f)
			{
				m_waitTime = WAIT_TIME;
				m_state = State.MOVE;

				// The timer is reset to WAIT_TIME before the state moves on, so the next LIST_OUT
				// starts from a full wait.
				foreach(PresentPanel panel in m_movePanelList)
				{
					panel.SetMove();
				}
			}
			break;
		case State.MOVE:
			// Returns from Update while any panel is still moving. An empty move list passes
			// straight to RELOAD.
			foreach(PresentPanel panel in m_movePanelList)
			{
				if (!panel.IsMoveEnd())
				{
					return;
				}
			}
			m_state = State.RELOAD;
			break;
		// Re-enables the raycaster that selectItemHide turned off, then refetches the same offset
		// without scrolling to the top.
		case State.RELOAD:
			if( eRaycaster != null )
			{
				eRaycaster.enabled = true;
			}
			m_movePanelList.Clear();
			m_state = State.NONE;
			getUserBoxItems(m_offset, false);
			break;
		}
	}

	/// <summary>
	/// Linear search of the current page only; returns null for an id not on the loaded page.
	/// </summary>
	private UserBox getUserBoxData(int id)
	{
		UserBox data = null;

		for (int i = 0; i < m_userBoxList.Count; i++)
		{
			UserBox ubData = m_userBoxList[i];
			if (ubData.id == id)
			{
				data = ubData;
				break;
			}
		}

		return data;
	}

	/// <summary>
	/// Returns RESERVE when the target footballer is already owned and CLUB_HOUSE when
	/// clubhouse_level is positive, with the second check winning. For example, an owned footballer
	/// with clubhouse_level 3 gives CLUB_HOUSE.
	/// </summary>
	private ReceiveType receiveCheck(UserBox data)
	{
		ReceiveType receiveType = ReceiveType.NONE;

		OwnedFootballerData ownedData = getFootballer(data.target_value);

		if (ownedData != null)
		{
			receiveType = ReceiveType.RESERVE;
		}

		if (data.clubhouse_level > 0)
		{
			receiveType = ReceiveType.CLUB_HOUSE;
		}

		return receiveType;
	}

	/// <summary>
	/// Scans every owned footballer without stopping, so with duplicate footballer_id values the
	/// last one found is returned; null if none matches.
	/// </summary>
	private OwnedFootballerData getFootballer(int footballer_id)
	{
		OwnedFootballerData getData = null;
		
		foreach(OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
		{
			if (footballer.footballer_id == footballer_id)
			{
				getData = footballer;
			}
		}

		return getData;
	}

	/// <summary>
	/// Starts the fetch for the chosen tab and zeroes scroll position and velocity at once, before
	/// the reply arrives.
	/// </summary>
	private void setType(Type type)
	{
		m_type = type;

		switch (m_type)
		{
		case Type.PRESENT:
			getUserBoxItems(0);
			break;
		case Type.RECEIPT:
			getUserBoxHistories(1, HistoriesType.RECEIPT);
			break;
		case Type.DISPATCH:
			getUserBoxHistories(1, HistoriesType.DISPATCH);
			break;
		}

		eScrollObj.content.anchoredPosition3D = new Vector3 (0, 0, 0);
		eScrollObj.velocity = new Vector2 (0, 0);
	}

	/// <summary>
	/// Rebuilds the visible rows from whichever list matches m_type, then updates the counters, the
	/// empty text and the page arrows. It is called only from successful list replies.
	/// </summary>
	private void setParam()
	{
		// Content height is zeroed here; each AddObject call then grows it to cover its row.
		float width = eScrollObj.content.sizeDelta.x;
		eScrollObj.content.sizeDelta = new Vector2(width, 0);

		switch (m_type)
		{
		case Type.PRESENT:
			eItemAllBtn.SetActive(true);
			eSaveBtn.SetActive(true);
			eBtnHelp.SetActive(true);

			hideAllObject();

			m_itemNum = 0;
			var index = 0;

			// These constants are read without a null check. The bulk-receive button stays locked
			// unless the loaded page holds a gift of one of these three types.
			var itemType = GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue;
			var titleType = GameConstantDataManager.Get("TARGET_TYPE_TITLE").intValue;
			var formationType = GameConstantDataManager.Get("TARGET_TYPE_FORMATION").intValue;
			var lockItemAll = true;

			foreach (UserBox data in m_userBoxList)
			{
				AddObjectUserBox(index, data);
				index++;
				if (lockItemAll)
				{
					if (data.target_type == itemType || data.target_type == titleType || data.target_type == formationType)
					{
						lockItemAll = false;
					}
				}
			}

			// Item count is derived as everything that is not a footballer, so total 12 with 5
			// footballers shows 7 items.
			m_itemNum = m_totalCount - m_footballerCount;

			// ボタン有効無効処理アセット側で誤っていたので、現時点でデータ側から判定して再度ロックを設定する
			eItemAllBtn.GetComponent<LockButton>().mLocked = lockItemAll;
			break;
		// Both history tabs hide the bulk-receive and retention buttons and draw rows from
		// m_userBoxHistories.
		case Type.RECEIPT:
			eBtnHelp.SetActive(true);
			eSaveBtn.SetActive(false);
			eItemAllBtn.SetActive(false);

			hideAllObject();

			m_itemNum = 0;
			int index2 = 0;

			foreach (UserBoxHistory data in m_userBoxHistories)
			{
				AddObjectUserBoxHistory(index2, data);
				index2++;
			}

			m_itemNum = m_totalCount - m_footballerCount;
			break;
		case Type.DISPATCH:
			eBtnHelp.SetActive(true);
			eSaveBtn.SetActive(false);
			eItemAllBtn.SetActive(false);

			hideAllObject();

			m_itemNum = 0;
			int index3 = 0;

			foreach (UserBoxHistory data in m_userBoxHistories)
			{
				AddObjectUserBoxHistory(index3, data);
				index3++;
			}

			m_itemNum = m_totalCount - m_footballerCount;
			break;
		}

		eTextItemNumber.text = TextDataManager.Change("MSG_USERBOX_T_TOTALITEMNUM_01").Replace("{NUM}", m_itemNum.ToString());
		eTextPlayerNumber.text = TextDataManager.Change("MSG_USERBOX_T_TOTALPLAYERNUM_01").Replace("{NUM}", m_footballerCount.ToString());
		eTextAllNumber.text = TextDataManager.Change("MSG_USERBOX_T_TOTALPRESENTNUM_01").Replace("{NUM}", m_totalCount.ToString());

		// An empty list shows the message for the current tab, numbered with two digits, so
		// RECEIPT (1) reads MSG_USERBOX_T_EMPTY01.
		if( m_totalCount == 0 )
		{
			e_TextListEmpty.gameObject.SetActive( true );

			e_TextListEmpty.text = TextDataManager.Change( string.Format( "MSG_USERBOX_T_EMPTY{0:D2}", (int)m_type ) );
		}
		else
		{
			e_TextListEmpty.gameObject.SetActive( false );
		}

		ePageNumber.text = TextDataManager.Change("MSG_COMMON_T_PAGENUM01").Replace("{0}", m_page.ToString());
		ePageNumberSlash.text = TextDataManager.Change("MSG_COMMON_T_PARTITION4FRACTION");
		ePageNumberMax.text = TextDataManager.Change("MSG_COMMON_T_PAGENUM02").Replace("{0}", m_pageMax.ToString());

		// Arrows follow the page bounds; on page 1 of 3 the left arrow is hidden and the right one
		// shown.
		if (m_page <= 1) {
			ePageArrowL.SetActive(false);
		} else {
			ePageArrowL.SetActive(true);
		}

		if (m_page >= m_pageMax) {
			ePageArrowR.SetActive(false);
		} else {
			ePageArrowR.SetActive(true);
		}
	}

	//=========================================================
	//	ユーザーボックスデータ取得
	//---------------------------------------------------------
	private void getUserBoxItems(int offset, bool is_reset = true)
	{
		// Negative offsets are clamped to 0. The offset alone sets the window of gifts, because
		// the request always asks for page 1.
		if (offset < 0)
		{
			offset = 0;
		}

		m_offset = offset;
		m_state = State.NETWORK;
		m_isReset = is_reset;

		// Page number of the offset; for example offset 20 with page size 10 gives 20/10 + 1 = 3.
		// It is applied only when the reply arrives.
		m_nextPage = m_offset / m_userBoxListOnePageNum;
		m_nextPage = m_nextPage + 1;

		if (m_nextPage <= 0) {
			m_nextPage = 1;
		}

		new Network.MessageGetUserBoxItems(
			callbackMessage,
			m_userBoxListOnePageNum,
			1,/*1ページ目で良い*/
			m_offset
		).Send();
	}
	//=========================================================
	//	ユーザーボックス履歴データ取得
	//---------------------------------------------------------
	private void getUserBoxHistories(int page, HistoriesType type)
	{
		// History paging is by page number; the reply supplies the real page, so m_nextPage is not
		// read for histories. m_isReset is left as the last items request set it.
		m_nextPage = page;

		if (m_nextPage <= 0) {
			m_nextPage = 1;
		}

		m_state = State.NETWORK;

		new Network.MessageGetUserBoxHistories(
			callbackMessage,
			page,
			(int)type
		).Send();
	}

	/// <summary>
	/// Builds the text shown after a successful single receive and hides the received row once the
	/// dialog closes. It returns without a dialog if any of the three type constants is missing.
	/// </summary>
	private void dialogProcReceive()
	{
		string str = string.Empty;
		string name = string.Empty;
		string age = string.Empty;

		if (GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER") == null
			|| GameConstantDataManager.Get("TARGET_TYPE_ITEM") == null
			|| GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER") == null)
		{
			return;
		}

		// The name and age come from master data by target type: a footballer directly, an item by
		// name, or a max footballer through its pc_footballer_id.
		if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue )
		{
			CommonFootballerData cfData = PcFootballerDataManager.Get( m_selectUserBox.target_value );
			if( cfData != null )
			{
				name = cfData.name;
				age = cfData.playing_year;
			}
		}
		else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
		{
			name = GameCommonManager.GetItemName( m_selectUserBox.target_value );
		}
		else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
		{
			MaxFootballerData mfData = MaxFootballerDataManager.Get( m_selectUserBox.target_value );
			if( mfData != null )
			{
				CommonFootballerData cfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
				if( cfData != null )
				{
					name = cfData.name;
					age = cfData.playing_year;
				}
			}
		}

		// An absorb result with a nonzero footballer_id takes priority and shows experience and
		// level before and after. Otherwise the text depends on m_receiveType, and plain items
		// show their count.
		if (m_absorbResult != null && m_absorbResult.footballer_id != 0)
		{
			if (m_absorbResult.become_presentable == 0)
			{
				str = TextDataManager.Change("MSG_USERBOX_D_WINDOW7");
			}
			else
			{
				str = TextDataManager.Change("MSG_USERBOX_D_WINDOW7A");
			}

			str = str.Replace("{ITEM}", name);
			str = str.Replace("{AGE}", age);
			str = str.Replace("{EXPE_OLD}", m_absorbResult.before_experience.ToString());
			str = str.Replace("{EXPE_NEW}", m_absorbResult.after_experience.ToString());
			str = str.Replace("{LV_OLD}", m_absorbResult.before_level.ToString());
			str = str.Replace("{LV_NEW}", m_absorbResult.after_level.ToString());
		}
		else if (m_receiveType == ReceiveType.RESERVE)
		{
			str = TextDataManager.Change("MSG_USERBOX_D_WINDOW2");
			str = str.Replace("{ITEM}", name);
			str = str.Replace("{AGE}", age);
		}
		else if (m_receiveType == ReceiveType.CLUB_HOUSE)
		{
			str = TextDataManager.Change("MSG_USERBOX_D_WINDOW3");
			str = str.Replace("{ITEM}", name);
			str = str.Replace("{AGE}", age);
		}
		else
		{
			str = TextDataManager.Change("MSG_USERBOX_D_WINDOW9");
			str = str.Replace("{ITEM}", name);
			str = str.Replace("{NUM}", m_selectUserBox.cnt.ToString());
		}

		// Closing the dialog starts the row-removal animation through selectItemHide.
		DialogManager.mInstance.CallAppliDialogBase(
			str,
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
				//受け取ったアイテムのパネルを非表示に
				selectItemHide(SelectItemType.GET);
			},
			true
		);
	}

	/// <summary>
	/// Shows the result of a successful sale and then removes the row. Only item sales show old and
	/// new game points; every other target gets one fixed message.
	/// </summary>
	private void dialogProcSell()
	{
		string str = string.Empty;
		string name = string.Empty;

		if (GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER") == null
			|| GameConstantDataManager.Get("TARGET_TYPE_ITEM") == null
			|| GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER") == null
			|| GameConstantDataManager.Get("MAX_GAME_POINT") == null
			|| GameConstantDataManager.Get("MAX_MEDAL") == null)
		{
			return;
		}

		if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue )
		{
			CommonFootballerData cfData = PcFootballerDataManager.Get( m_selectUserBox.target_value );
			if( cfData != null )
			{
				name = cfData.name;
			}
		}
		else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
		{
			name = GameCommonManager.GetItemName( m_selectUserBox.target_value );
		}
		else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
		{
			MaxFootballerData mfData = MaxFootballerDataManager.Get( m_selectUserBox.target_value );
			if( mfData != null )
			{
				CommonFootballerData cfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
				if( cfData != null )
				{
					name = cfData.name;
				}
			}
		}

		UserData userData = GameStateManager.mUserData.mValue;

		long maxPoint = GameConstantDataManager.Get("MAX_GAME_POINT").longValue;
		long maxMedal = GameConstantDataManager.Get("MAX_MEDAL").intValue;

		// The new value is capped for display; for example game_point 990 with price 50 and a
		// maximum of 1000 shows 1000.
		long overPoint = userData.game_point + m_sellPrice;
		if (overPoint > maxPoint)
		{
			overPoint = maxPoint;
		}

		long overMedal = userData.medal + m_sellMedal;
		if (overMedal > maxMedal)
		{
			overMedal = maxMedal;
		}

		if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
		{
			str = TextDataManager.Change("MSG_USERBOX_D_WINDOW13");
			str = str.Replace("{ITEM}", name);
			str = str.Replace("{NUM}", m_selectUserBox.cnt.ToString());
			str = str.Replace("{GAME_POINT_OLD}", userData.game_point.ToString());
			str = str.Replace("{GAME_POINT_NEW}", overPoint.ToString());
		}
		else
		{
			str = TextDataManager.Change("MSG_GACHARESULT_D_CHECK09");
		}

		DialogManager.mInstance.CallAppliDialogBase(
			str,
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
				//受け取ったアイテムのパネルを非表示に
				selectItemHide(SelectItemType.SELL);
			},
			true
		);
	}

	/// <summary>
	/// Picks a limit warning by target: the item text, the medal text, or the point text. A yes
	/// sells the gift in m_selectItemId.
	/// </summary>
	private void dialogProcPointOver(bool is_medal)
	{
		string str = string.Empty;

		if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
		{
			str = "MSG_COMMON_D_LIMITOVER01";
		}
		else if ( is_medal )
		{
			str = "MSG_COMMON_D_LIMITOVER02";
		}
		else
		{
			str = "MSG_COMMON_D_LIMITOVER03";
		}

		DialogManager.mInstance.CallAppliDialogBase(
			TextDataManager.Change(str),
			BaseDialog.ButtonType.YesNoClose,
			delegate(Dialog dialog, int result)
			{
				if(result == 1)
				{
					//売却確定
					new Network.MessageSellUserBoxItem(
						callbackMessage,
						m_selectItemId
					).Send();
				}
			},
			true
		);
	}

	/// <summary>
	/// Bulk-receive result dialog. On close it refetches the current page with a scroll reset; for
	/// example page 3 with page size 10 reloads from offset 20.
	/// </summary>
	private void dialogProcItemAll()
	{
		string str = "MSG_USERBOX_D_WINDOW18";

		str = TextDataManager.Change(str);

		// When some gifts were not received, both warning texts replace the normal message, joined
		// by a newline.
		if (m_getItemOver)
		{
			string msg = string.Empty;
			msg = TextDataManager.Change("MSG_USERBOX_D_WINDOW19A");
			msg += "\n";
			msg += TextDataManager.Change("MSG_USERBOX_D_WINDOW19B");
			str = msg;
		}

		DialogManager.mInstance.CallAppliDialogBase(
			str,
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
				int offset = (m_page - 1) * m_userBoxListOnePageNum;
				getUserBoxItems(offset);

				if( eRaycaster != null )
				{
					eRaycaster.enabled = true;
				}
			},
			true
		);
	}

	/// <summary>
	/// Same reload-on-close as dialogProcItemAll, but always with the single over message.
	/// </summary>
	private void dialogProcItemOver()
	{
		string str = "MSG_USERBOX_D_WINDOW19B";
		
		str = TextDataManager.Change(str);
		
		DialogManager.mInstance.CallAppliDialogBase(
			str,
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
				int offset = (m_page - 1) * m_userBoxListOnePageNum;
				getUserBoxItems(offset);

				if( eRaycaster != null )
				{
					eRaycaster.enabled = true;
				}
			},
			true
		);
	}

	/// <summary>
	/// Informational only; closing it sends nothing.
	/// </summary>
	private void dialogProcMoneyOver()
	{
		string str = "MSG_ERROR_79";
		
		str = TextDataManager.Change(str);
		
		DialogManager.mInstance.CallAppliDialogBase(
			str,
			BaseDialog.ButtonType.Ok,
			delegate(Dialog dialog, int result)
			{
			},
			true
		);
	}

	//=========================================================
	//	アイテム受取りボタン処理
	//---------------------------------------------------------
	public void ReceiveItem(int id)
	{
		// Entry for receiving one gift. Item gifts are sent at once after a gem-limit check.
		// Footballers already owned or tied to a club-house level need a yes first. New
		// footballers are routed to RESERVE or CLUB_HOUSE. When m_isAll is set, all checks are
		// skipped.
		m_selectItemId = id;

		// Cleared so a single receive starts without an over result from an earlier bulk receive.
		m_getItemOver = false;

		if (m_isAll == false)
		{
			//エラーハンドリング
			UserBox data = getUserBoxData(m_selectItemId);
			m_selectUserBox = data;

			if (data != null)
			{
				//	交換する品物に確認ダイアログを表示
				string str = string.Empty;

				if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
				{
					if (data.target_value == GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue
						|| data.target_value == GameConstantDataManager.Get("TOLL_MONEY_ITEM_ID").intValue)
					{
						//アイテム受取りのアイテムの所持上限チェック（GEMのアイテムのみ）
						//UserDataだけどアイテムIDでチェックしない値で判定すると所有上限判定漏れが出る可能性あり
						UserData userData = GameStateManager.mUserData.mValue;
						// For example toll 400 + free 550 + count 100 = 1050 exceeds a limit of
						// 1000, so only the limit dialog appears and nothing is sent.
						if (userData.toll_money + userData.free_money + data.cnt > GameConstantDataManager.Get("MAX_MONEY").longValue)
						{
							dialogProcMoneyOver();
							return;
						}
					}

					//	アイテム取得
					m_receiveType = ReceiveType.NONE;
					var items = new List<int> () { m_selectItemId };
					new Network.MessageReceiveUserBoxItem(
						callbackMessage,
						items
					).Send();
				}
				else
				{
					// When no name resolves, no dialog opens and nothing is sent. After a yes,
					// isReceiveFootballer can still refuse with its own dialog.
					ReceiveType receiveType = receiveCheck(data);

					if (receiveType != ReceiveType.NONE)
					{
						str = TextDataManager.Change("MSG_USERBOX_D_WINDOW5");

						string name = null;

						if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue )
						{
							PcFootballerData pfData = PcFootballerDataManager.Get( data.target_value );
							if( pfData != null )
							{
								name = pfData.name;
							}
						}
						else if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
						{
							MaxFootballerData mfData = MaxFootballerDataManager.Get( data.target_value );
							if( mfData != null )
							{
								PcFootballerData pfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
								if( pfData != null )
								{
									name = pfData.name;
								}
							}
						}

						if (name != null)
						{
							str = str.Replace("{ITEM}", name);
							DialogManager.mInstance.CallAppliDialogBase(
								str,
								BaseDialog.ButtonType.YesNoClose,
								delegate(Dialog dialog, int result)
								{
									if(result == 1)
									{
										//プレゼント受取確定
										var items = new List<int> () { m_selectItemId };
										if (isReceiveFootballer(data))
										{
											new Network.MessageReceiveUserBoxItem(
												callbackMessage,
												items,
												(int)receiveType
											).Send();
										}
									}
								},
								true
							);
						}
					}
					else if (isReceiveFootballer(data))
					{
						//クラブハウスの情報取得
						ClubLevelData clubData = ClubLevelDataManager.Get(GameStateManager.mUserData.mValue.level);
						// The reserve is chosen while the owned count is below the club level's
						// footballer cap; a full squad or missing level data sends the footballer
						// to the club house.
						if (clubData != null)
						{
							if (GameStateManager.mOwnedFootballerData.mValue.Values.Count < clubData.footballer_cnt_max)
							{
								m_receiveType = ReceiveType.RESERVE;
							}
							else
							{
								m_receiveType = ReceiveType.CLUB_HOUSE;
							}
						}
						else
						{
							m_receiveType = ReceiveType.CLUB_HOUSE;
						}

						//	アイテム取得
						var items = new List<int> () { m_selectItemId };
						new Network.MessageReceiveUserBoxItem(
							callbackMessage,
							items,
							(int)m_receiveType
						).Send();
					}
				}
			}
		}
		else
		{
			//	アイテム取得
			var items = new List<int> () { m_selectItemId };
			new Network.MessageReceiveUserBoxItem(
				callbackMessage,
				items
			).Send();
		}
	}

	//=========================================================
	//	選択アイテムの非表示
	//---------------------------------------------------------
	private void selectItemHide (SelectItemType type = SelectItemType.GET)
	{
		// SELL also asks the common menu to refresh its values. For single gifts it hides the row,
		// queues the rows below for the slide, and disables raycasts until RELOAD re-enables them.
		if (type != SelectItemType.GET)
		{
			MenuCommon.Instance.m_isUpdateParam = true;
		}

		if (m_isAll == false)
		{
			m_state = State.LIST_OUT;
			m_waitTime = WAIT_TIME;

			hideObjectId(m_selectItemId);

			if( eRaycaster != null )
			{
				eRaycaster.enabled = false;
			}
		}
	}

	//=========================================================
	//	アイテム売却ボタン処理
	//---------------------------------------------------------
	public void SellItem(int id)
	{
		// Looks up the gift, prices it, and shows a confirm dialog. That is followed, as needed,
		// by point-limit and medal-limit warnings, each needing a yes before the sale request goes
		// out. Nothing happens if the id is not on the loaded page.
		m_selectItemId = id;

		//エラーハンドリング
		UserBox data = getUserBoxData(m_selectItemId);
		m_selectUserBox = data;

		if (data != null)
		{
			//	売却確認ダイアログを表示
			string str = string.Empty;

			if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue)
			{
				PcFootballerData pfData = PcFootballerDataManager.Get( data.target_value );
				if( pfData != null )
				{
					// For a plain footballer gift the count is used as the level, so the price is
					// base sell price plus that level's add_sell_price; for example 100 + 50 =
					// 150.
					FootballerLevelData levelData = FootballerLevelDataManager.Get(pfData.rarity_id, data.cnt);

					string name = pfData.name;
					string age = pfData.playing_year;
					m_sellPrice = pfData.other_sell_price;
					if( levelData != null )
					{
						m_sellPrice += levelData.add_sell_price;
					}
					
					m_sellMedal = pfData.other_sell_medal;
					
					// Text choice: medals only, points and medals, or points only. The last case
					// also covers a price and medal of zero.
					if (m_sellPrice == 0 && m_sellMedal != 0 )
					{
						str = TextDataManager.Change("MSG_USERBOX_D_WINDOW22");
						str = str.Replace("{ITEM}", name);
						str = str.Replace("{AGE}", age);
						str = str.Replace("{MEDAL}", m_sellMedal.ToString());
					}
					else if (m_sellPrice != 0 && m_sellMedal != 0)
					{
						str = TextDataManager.Change("MSG_GACHARESULT_D_CHECK16");
						str = str.Replace("{ITEM}", name);
						str = str.Replace("{AGE}", age);
						str = str.Replace("{LEVEL}", data.cnt.ToString());
						str = str.Replace("{GAME_POINT}", m_sellPrice.ToString());
						str = str.Replace("{MEDAL}", m_sellMedal.ToString());
					}
					else
					{
						str = TextDataManager.Change("MSG_USERBOX_D_WINDOW10");
						str = str.Replace("{ITEM}", name);
						str = str.Replace("{AGE}", age);
						str = str.Replace("{GAME_POINT}", m_sellPrice.ToString());
					}
				}
			}
			else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
			{
				string name = GameCommonManager.GetItemName( m_selectUserBox.target_value );

				str = TextDataManager.Change("MSG_COMMON_D_ITEMSSALE");

				ItemData itemData = ItemDataManager.Get(data.target_value);
				if (itemData != null)
				{
					// Item value is unit price times count; for example 30 × 4 = 120 points and no
					// medals.
					m_sellPrice = itemData.sell_price * data.cnt;
					m_sellMedal = 0;

					str = str.Replace("{ITEM}", name);
					str = str.Replace("{NUM}", data.cnt.ToString());

					str = str + "\n" + TextDataManager.Change("MSG_USERBOX_D_WINDOW12").Replace("{PRICE}", m_sellPrice.ToString());
				}
			}
			else if ( data.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
			{
				MaxFootballerData mfData = MaxFootballerDataManager.Get( m_selectUserBox.target_value );
				if( mfData != null )
				{
					PcFootballerData pfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
					if( pfData != null )
					{
						// A max footballer uses its own stored level for the level lookup instead
						// of the gift count.
						FootballerLevelData levelData = FootballerLevelDataManager.Get(pfData.rarity_id, mfData.level);

						string name = pfData.name;
						string age = pfData.playing_year;
						m_sellPrice = pfData.other_sell_price;
						if( levelData != null )
						{
							m_sellPrice += levelData.add_sell_price;
						}
						
						m_sellMedal = pfData.other_sell_medal;
						
						if (m_sellPrice == 0 && m_sellMedal != 0 )
						{
							str = TextDataManager.Change("MSG_USERBOX_D_WINDOW22");
							str = str.Replace("{ITEM}", name);
							str = str.Replace("{AGE}", age);
							str = str.Replace("{MEDAL}", m_sellMedal.ToString());
						}
						else if (m_sellPrice != 0 && m_sellMedal != 0)
						{
							str = TextDataManager.Change("MSG_GACHARESULT_D_CHECK16");
							str = str.Replace("{ITEM}", name);
							str = str.Replace("{AGE}", age);
							str = str.Replace("{LEVEL}", mfData.level.ToString());
							str = str.Replace("{GAME_POINT}", m_sellPrice.ToString());
							str = str.Replace("{MEDAL}", m_sellMedal.ToString());
						}
						else
						{
							str = TextDataManager.Change("MSG_USERBOX_D_WINDOW10");
							str = str.Replace("{ITEM}", name);
							str = str.Replace("{AGE}", age);
							str = str.Replace("{GAME_POINT}", m_sellPrice.ToString());
						}
					}
				}
			}

			bool isMoneyMax = GameStateManager.IsMoneyMax();

			// The sale is refused outright when points are already full and it pays no medals, or
			// when points and medals are both full.
			if(isMoneyMax && m_sellMedal==0 
				|| isMoneyMax && GameStateManager.IsMedalMax())
			{
				DialogManager.mInstance.CallAppliDialogBase(
					TextDataManager.Change("MSG_ERROR_64"),
					BaseDialog.ButtonType.Ok,
					delegate(Dialog dialog, int result)
				    {
					},
					true
				);
			}
			else
			{
				string msg_id = string.Empty;
				DialogManager.mInstance.CallAppliDialogBase(
					str,
					BaseDialog.ButtonType.YesNoClose,
					delegate(Dialog dialog, int result)
					{
						if(result == 1)
						{
							//売却確定
							if ( GameStateManager.IsOverMoney( m_sellPrice ) )
							{
								//	いっぱいになる場合は警告メッセージをだす
								if (m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
								{
									msg_id = "MSG_COMMON_D_LIMITOVER01";
								}
								else
								{
									msg_id = "MSG_COMMON_D_LIMITOVER03";
								}

								DialogManager.mInstance.CallAppliDialogBase(
									TextDataManager.Change(msg_id),
									BaseDialog.ButtonType.YesNoClose,
									delegate(Dialog _dialog, int _result)
								    {
										if(_result == 1)
										{
											if ( GameStateManager.IsOverMedal( m_sellMedal ) )
											{
												//	いっぱいになる場合は警告メッセージをだす
												if (m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
												{
													msg_id = "MSG_COMMON_D_LIMITOVER01";
												}
												else
												{
													msg_id = "MSG_COMMON_D_LIMITOVER02";
												}
											
												DialogManager.mInstance.CallAppliDialogBase(
													TextDataManager.Change(msg_id),
													BaseDialog.ButtonType.YesNoClose,
													delegate(Dialog __dialog, int __result)
													{
														if(__result == 1)
														{
															//売却確定
															new Network.MessageSellUserBoxItem(
																callbackMessage,
																id
															).Send();
														}
													},
													true
												);
											}
											else
											{
												new Network.MessageSellUserBoxItem(
													callbackMessage,
													id
												).Send();
											}
										}
									},
									true
								);
							}
							else if ( GameStateManager.IsOverMedal( m_sellMedal ) )
							{
								DialogManager.mInstance.CallAppliDialogBase(
									TextDataManager.Change("MSG_COMMON_D_LIMITOVER02"),
									BaseDialog.ButtonType.YesNoClose,
									delegate(Dialog _dialog, int _result)
								    {
										if(_result == 1)
										{
											//売却確定
											new Network.MessageSellUserBoxItem(
												callbackMessage,
												id
											).Send();
										}
									},
									true
								);
							}
							else
							{
								new Network.MessageSellUserBoxItem(
									callbackMessage,
									id
								).Send();
							}
						}
					},
					true
				);
			}
		}
	}

	//=========================================================
	//	アイテム全て受取りボタン処理
	//---------------------------------------------------------
	private void receiveItemAll()
	{
		// Bulk receive collects every item-type gift on the loaded page. A gem gift is skipped
		// whenever it would push the running gem total past MAX_MONEY. For example, with 950 owned
		// and a limit of 1000, a 100 gift is skipped while a later 30 gift is taken (980).
		m_isAll = true;

		m_getItemOver = false;

		//取得できるアイテムのリストを作る
		m_getAllUserBoxList.Clear();

		UserData userData = GameStateManager.mUserData.mValue;
		long nowTotalGem = userData.toll_money + userData.free_money;				// 現在所有量

		foreach (UserBox data in m_userBoxList)
		{
			if ( data.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue)
			{
				//アイテム受取りのアイテムの所持上限チェック
				if (data.target_value == GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue
					|| data.target_value == GameConstantDataManager.Get("TOLL_MONEY_ITEM_ID").intValue)
				{
					// 有償無償GEM合計値を加算
					if(nowTotalGem + data.cnt > GameConstantDataManager.Get("MAX_MONEY").longValue)
					{
						//あふれるのでメッセージフラグだけたてて、リストにはつめない
						m_getItemOver = true;
						// A skipped gift does not stop the scan, so smaller gem gifts further on
						// can still fit.
						continue;
					}
					
					nowTotalGem += data.cnt;
				}
				
				//取得アイテムを貯める
				m_getAllUserBoxList.Add(data);
			}
		}

		List<int> items = new List<int>();

		if (m_getAllUserBoxList.Count > 0)
		{
			int count = m_getAllUserBoxList.Count;
			// Moves ids out of the scratch list front-first, leaving it empty once the request is
			// built.
			for (int i = 0; i < count; i++)
			{
				UserBox data = m_getAllUserBoxList[0];
				items.Add(data.id);

				// 取得に入れたアイテムリストを消去
				m_getAllUserBoxList.Remove(data);
			}

			new Network.MessageReceiveUserBoxItem(
				callbackMessage,
				items
			).Send();
		}
		else
		{
			//あふれるのでメッセージを表示してreturn
			dialogProcItemAll();
		}
	}

	//=========================================================
	//	表示オブジェクトの非表示
	//---------------------------------------------------------
	private void hideAllObject()
	{
		// Deactivates every pooled panel; none is destroyed, so later layouts reuse them.
		for (int i = 0; i < m_presentPanelList.Count; i++)
		{
			PresentPanel panelData = m_presentPanelList[i];
			panelData.gameObject.SetActive(false);
		}
	}

	//=========================================================
	//	指定表示オブジェクトの非表示
	//---------------------------------------------------------
	private void hideObjectId(int id)
	{
		// Hides the panel whose id matches and records its y. Visible panels with a smaller y then
		// join the move list; rows are placed at negative y, so smaller means lower on screen.
		// Panels with id -1 are ignored.
		float target_y = 0f;

		for (int i = 0; i < m_presentPanelList.Count; i++)
		{
			PresentPanel panelData = m_presentPanelList[i];
			if (panelData.GetId() != -1)
			{
				if (panelData.GetId() == id)
				{
					panelData.gameObject.SetActive(false);
					target_y = panelData.GetPos().y;
				}
			}
		}

		foreach(PresentPanel panelData in m_presentPanelList)
		{
			if (panelData.GetId() != -1)
			{
				if (panelData.GetPos().y < target_y
					&& panelData.gameObject.activeSelf)
				{
					m_movePanelList.Add(panelData);
				}
			}
		}
	}

	//=========================================================
	//	表示オブジェクトの追加
	//---------------------------------------------------------
	public void AddObjectUserBox(int index, UserBox data)
	{
		// Reuses the first inactive pooled panel, or instantiates the prefab under the scroll
		// content and adds it to the pool.
		PresentPanel panel = null;

		foreach(PresentPanel panelData in m_presentPanelList)
		{
			if (panelData.gameObject.activeSelf == false)
			{
				panel = panelData;
				panel.gameObject.SetActive(true);
				break;
			}
		}

		if (panel == null)
		{
			GameObject panelObj = (GameObject)Instantiate(ePanelPrefab);
			panel = panelObj.GetComponent<PresentPanel>();
			
			if(panel == null)
			{
				return;
			}

			panelObj.transform.SetParent(eScrollObj.content.transform, false);
			
			m_presentPanelList.Add(panel);
		}

		panel.SetUser(this);
		panel.SetType(m_type);
		panel.SetUserBoxData(data);

		// Rows are spaced by contents height plus an 8-unit gap from an 8-unit top margin. With
		// height 100, index 2 sits at y = -(8 + 108 × 2) = -224 and the content grows to 8 + 108 ×
		// 3 = 332.
		float y = 8f + (panel.GetContentsHeight() + 8f) * index;

		panel.SetPos(0f, -y);
		
		float width = eScrollObj.content.sizeDelta.x;

		y = 8f + (panel.GetContentsHeight() + 8f) * (index + 1);

		eScrollObj.content.sizeDelta = new Vector2(width, y);
		eScrollObj.velocity = new Vector2 (0, 0);

		// The scrollbar shows only once the content is at least as tall as the viewport.
		if (y >= eScrollRect.sizeDelta.y)
		{
			eWindowScrollbar.SetActive(true);
		}
		else
		{
			eWindowScrollbar.SetActive(false);
		}
	}

	//=========================================================
	//	表示オブジェクトの追加
	//---------------------------------------------------------
	public void AddObjectUserBoxHistory(int index, UserBoxHistory data)
	{
		// History version of AddObjectUserBox, with the same pooling and row layout but without
		// the scrollbar toggle.
		PresentPanel panel = null;

		foreach(PresentPanel panelData in m_presentPanelList)
		{
			if (panelData.gameObject.activeSelf == false)
			{
				panel = panelData;
				panel.gameObject.SetActive(true);
				break;
			}
		}

		if (panel == null)
		{
			GameObject panelObj = (GameObject)Instantiate(ePanelPrefab);
			panel = panelObj.GetComponent<PresentPanel>();

			panelObj.transform.SetParent(eScrollObj.content.transform, false);
			
			m_presentPanelList.Add(panel);
		}

		panel.SetUser(this);
		panel.SetType(m_type);
		panel.SetUserBoxHistoryData(data);

		float y = 8f + (panel.GetContentsHeight() + 8f) * index;

		panel.SetPos(0f, -y);
		
		float width = eScrollObj.content.sizeDelta.x;

		y = 8f + (panel.GetContentsHeight() + 8f) * (index + 1);

		eScrollObj.content.sizeDelta = new Vector2(width, y);
		eScrollObj.velocity = new Vector2 (0, 0);
	}

	private void setToggleType(Type type)
	{
		// The chosen tab is switched on and made non-interactable so it cannot be clicked off, and
		// its title is shown; the other tabs are switched off and left clickable.
		for (int i=0; i<(int)Type.NUM; i++)
		{
			if (eToggle[i] == null)
			{
				continue;
			}

			if (i==(int)type)
			{
				eToggle[i].isOn = true;
				eToggle[i].interactable = false;

				eTextTitle.text = TextDataManager.Change(TITLE_ID_LIST[i]);
			}
			else
			{
				eToggle[i].isOn = false;
				eToggle[i].interactable = true;
			}

			eToggleText[i].UpdateView();
		}
	}

	//	====================================================================================================
	//	アイテム全て受取りボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickItemAll()
	{
		// Asks for confirmation first; only a yes (result 1) starts receiveItemAll.
		Sound.PlayDecideSE();

		string str = "MSG_USERBOX_D_WINDOW17";

		DialogManager.mInstance.CallAppliDialogBase(
			TextDataManager.Change(str),
			BaseDialog.ButtonType.YesNoClose,
			delegate(Dialog dialog, int result)
			{
				//受け取り確定
				if(result == 1)
				{
					receiveItemAll();
				}
			},
			true
		);
	}

	//	====================================================================================================
	//	受取り箱ボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickPresent()
	{
		// Acts only while this tab's toggle is on; a call while it is off does nothing.
		if (eToggle[(int)Type.PRESENT].isOn)
		{
			setType(Type.PRESENT);
			setToggleType(m_type);

			if ( ! m_isInit )
			{
				Sound.PlayDecideSE();
			}
		}
	}
	
	//	====================================================================================================
	//	受取り履歴ボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickReceipt()
	{
		if (eToggle[(int)Type.RECEIPT].isOn)
		{
			setType(Type.RECEIPT);
			setToggleType(m_type);

			Sound.PlayDecideSE();
		}
	}

	//	====================================================================================================
	//	送信履歴ボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickDispatch()
	{
		if (eToggle[(int)Type.DISPATCH].isOn)
		{
			setType(Type.DISPATCH);
			setToggleType(m_type);

			Sound.PlayDecideSE();
		}
	}

	//	====================================================================================================
	//	前のページボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickPageAllowL()
	{
		Sound.PlayDecideSE();

		switch (m_type)
		{
		case Type.PRESENT:
			if (m_page > 1)
			{
				// Offset of the previous page; on page 3 with page size 10 it is (3 − 1 − 1) × 10
				// = 10, the first gift of page 2.
				int offset = ((m_page -1) - 1) * m_userBoxListOnePageNum;
				getUserBoxItems(offset);
			}
			break;
		case Type.RECEIPT:
			if (m_page > 1)
			{
				getUserBoxHistories(m_page -1, HistoriesType.RECEIPT);
			}
			break;
		case Type.DISPATCH:
			if (m_page > 1)
			{
				getUserBoxHistories(m_page -1, HistoriesType.DISPATCH);
			}
			break;
		}
	}

	//	====================================================================================================
	//	次のページボタン
	//	----------------------------------------------------------------------------------------------------
	public void OnButtonClickPageAllowR()
	{
		Sound.PlayDecideSE();

		switch (m_type)
		{
		case Type.PRESENT:
			if (m_page < m_pageMax)
			{
				// Offset of the next page; on page 2 with page size 10 it is 20, the first gift of
				// page 3.
				int offset = m_page * m_userBoxListOnePageNum;
				getUserBoxItems(offset);
			}
			break;
		case Type.RECEIPT:
			if (m_page < m_pageMax)
			{
				getUserBoxHistories(m_page +1, HistoriesType.RECEIPT);
			}
			break;
		case Type.DISPATCH:
			if (m_page < m_pageMax)
			{
				getUserBoxHistories(m_page +1, HistoriesType.DISPATCH);
			}
			break;
		}
	}

	private bool isReceiveFootballer(UserBox data)
	{
		// Decides whether a footballer gift may be received and, if not, shows why. For an owned
		// footballer it checks study abroad, trading and max level, and the last failing check
		// sets the message. A nonzero target_sub_type also refuses with the trading message. A
		// null gift returns false without a dialog.
		bool receiveFootballer = true;

		string message = string.Empty;

		if (data == null)
		{
			return false;
		}

		OwnedFootballerData ownedData = getFootballer(data.target_value);
		if (ownedData != null)
		{
			if (TeamManager.IsStudyingAbroad(ownedData.id))
			{
				message = TextDataManager.Change("MSG_USERBOX_D_WINDOW20");
				message = message.Replace("{ITEM}", ownedData.commonData.name);
				message = message.Replace("{AGE}", ownedData.commonData.playing_year);

				receiveFootballer = false;
			}

			if (TeamManager.IsTrading(ownedData.id))
			{
				message = TextDataManager.Change("MSG_USERBOX_D_WINDOW21");
				message = message.Replace("{ITEM}", ownedData.commonData.name);
				message = message.Replace("{AGE}", ownedData.commonData.playing_year);

				receiveFootballer = false;
			}
			
			if (ownedData.level >= ownedData.levelMax)
			{
				message = TextDataManager.Change("MSG_USERBOX_D_WINDOW6");
				message = message.Replace("{ITEM}", ownedData.commonData.name);
				message = message.Replace("{AGE}", ownedData.commonData.playing_year);
				
				receiveFootballer = false;
			}
		}
		else if(data.clubhouse_level > 0)
		{
			CommonFootballerData pcFData = PcFootballerDataManager.Get(data.target_value);
			if (pcFData != null)
			{
				int max = FootballerLevelDataManager.Instance.LevelMax[pcFData.rarity_id];
				if (data.clubhouse_level >= max)
				{
					message = TextDataManager.Change("MSG_USERBOX_D_WINDOW6");
				
					message = message.Replace("{ITEM}", pcFData.name);
					message = message.Replace("{AGE}", pcFData.playing_year);
				}
			}
		}

		if (data.target_sub_type != null && data.target_sub_type != 0)
		{
			string str = string.Empty;
			string name = string.Empty;
			string age = string.Empty;

			if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue )
			{
				PcFootballerData cfData = PcFootballerDataManager.Get( data.target_value );
				if( cfData != null )
				{
					name = cfData.name;
					age = cfData.playing_year;
				}
			}
			else if (data.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
			{
				MaxFootballerData mfData = MaxFootballerDataManager.Get( data.target_value );
				if( mfData != null )
				{
					PcFootballerData cfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
					if( cfData != null )
					{
						name = cfData.name;
						age = cfData.playing_year;
					}
				}
			}

			str = TextDataManager.Change("MSG_USERBOX_D_WINDOW21");
			str = str.Replace("{ITEM}", name);
			str = str.Replace("{AGE}", age);
			message = str;
			receiveFootballer = false;
		}

		if (receiveFootballer == false)
		{
			DialogManager.mInstance.CallAppliDialogBase(
				message,
				BaseDialog.ButtonType.Ok,
				delegate(Dialog dialog, int result)
				{
						// The refusal dialog resets the state to NONE when it closes.
						m_state = State.NONE;
				},
				true
			);
		}

		return receiveFootballer;
	}

	private void openSecretary()
	{
		// Tutorial advice popup. Closing it sets the flag that the items reply checks, so it
		// appears after every successful list fetch until then.
		DialogManager.mInstance.CallSecretaryDialogClear(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameStateManager.GetAssistantMessage("MSG_TUTORIAL_S_SECRETARY83000"),
			delegate(Dialog dialog, int result)
			{
				SaveDataManager.Data.m_TutorialEventData.SetFirstFlag("gift_guide_end");
			},
			false
		);
	}

	private bool callbackMessage(Core.NetworkMessage message)
	{
		// Handles the reply for each request this scene sends and returns true when the reply was
		// handled here.
		bool result = false;
		
		switch (message.Api)
		{
		case Common.ApiType.GetUserBoxItems:
			Network.MessageGetUserBoxItems msgDataGUBI = (Network.MessageGetUserBoxItems)message;
			
			if (msgDataGUBI.IsSuccess)
			{
				m_userBoxList = msgDataGUBI.mItems;
				m_totalCount = msgDataGUBI.mTotalCount;
				m_footballerCount = msgDataGUBI.mFootballerCount;

				// Last page is the total divided by the page size, rounded up, with a minimum of
				// 1. For example, total 25 with size 10 gives 2 + 1 = 3.
				m_pageMax = m_totalCount / m_userBoxListOnePageNum;
				if (m_totalCount % m_userBoxListOnePageNum > 0)
				{
					m_pageMax = m_pageMax + 1;
				}
				if (m_pageMax <= 0) {
					m_pageMax = 1;
				}
				//次に進むはずのページが計算上、最後ページをオーバーしていた場合の対応
				if (m_nextPage > m_pageMax) {
					m_nextPage = m_pageMax;					
				}
				m_page = m_nextPage;

				m_countPerPage = m_userBoxList.Count;
				
				setParam();

				m_state = State.NONE;

				if (m_isReset)
				{
					eScrollObj.content.anchoredPosition3D = new Vector3 (0, 0, 0);
				}
				eScrollObj.velocity = new Vector2 (0, 0);

				// In that case the fetch at offset 20 comes back empty while the total is still
				// positive, so page 2 is fetched from offset 10.
				if (m_totalCount > 0 && m_countPerPage == 0)
				{
					int offset = (m_page - 1) * m_userBoxListOnePageNum;
					getUserBoxItems(offset);
				}
				else
				{
					m_isAll = false;
				}

				bool first = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag("gift_guide_end");
				if (!first) {
					openSecretary();
				}

				result = true;
			}
			break;
		case Common.ApiType.GetUserBoxHistories:
			Network.MessageGetUserBoxHistories msgDataGUBH = (Network.MessageGetUserBoxHistories)message;
			
			if (msgDataGUBH.IsSuccess)
			{
				m_page = msgDataGUBH.mNowPage;
				m_pageMax = msgDataGUBH.mMaxPage;
				m_countPerPage = msgDataGUBH.mCountPerPage;
				m_userBoxHistories = msgDataGUBH.mUserBoxHistories;
				m_totalCount = msgDataGUBH.mTotalCount;
				m_footballerCount = msgDataGUBH.mFootballerCount;

				setParam();

				m_state = State.NONE;

				if (m_isReset)
				{
					eScrollObj.content.anchoredPosition3D = new Vector3 (0, 0, 0);
				}
				eScrollObj.velocity = new Vector2 (0, 0);

				result = true;
			}
			break;
		case Common.ApiType.ReceiveUserBoxItem:
			Network.MessageReceiveUserBoxItem msgDataRUB = (Network.MessageReceiveUserBoxItem)message;

			if (msgDataRUB.IsSuccess)
			{
				//一括受取りの時に取得アイテムに【オーバー】が含まれているかチェックする
				if (msgDataRUB.mReceiveItemResults != null) 
				{
					// Any over result in a bulk receive sets the flag that switches the bulk
					// dialog text.
					for (int i=0;i<msgDataRUB.mReceiveItemResults.Count;++i)
					{						
						ReceiveItemResult result_data = msgDataRUB.mReceiveItemResults[i];

						if (result_data.receive_result == RECEIVE_RESULT_OVER)
						{
							//フラグたてて抜ける
							m_getItemOver = true;
							break;
						}						
					}
				}

				if (msgDataRUB.mUserFootballers != null)
				{
					List<long> list = new List<long> ();

					// Owned footballers that the reply returns again are first taken out of the
					// reserves, then the owned data is updated and re-added. If the re-add fails,
					// the team parameters are reloaded.
					foreach (OwnedFootballerData data in GameStateManager.mOwnedFootballerData.mValue.Values)
					{
						foreach (OwnedFootballerData dfData in msgDataRUB.mUserFootballers)
						{
							if (data.id == dfData.id)
							{
								list.Add(data.id);
								break;
							}
						}
					}

					if (list.Count > 0) {
						TeamManager.mInstance.RemovePlayerReserves(list.ToArray());
					}

					List<OwnedFootballerData> footlist = msgDataRUB.mUserFootballers;

					Dictionary<long, OwnedFootballerData> userFootballerDic = footlist.ToDictionary(data => data.id, data => data);
					GameStateManager.mOwnedFootballerData.UpdateData (userFootballerDic);

					// 予備メンバーリストに追加
					bool result_reserve = TeamManager.mInstance.AddPlayerReserves (GameStateManager.mOwnedFootballerData.mValue.Values.ToList());
					if(!result_reserve)
					{
						// 追加できなかった人が居たら予備リストを補填するように再設定
						TeamManager.mInstance.ReloadPlayerTeamParameter();
					}
				}

				GameStateManager.UpdateTeamData(msgDataRUB.mUserTeams);

				if (msgDataRUB.mAbsordResult != null)
				{
					m_absorbResult = msgDataRUB.mAbsordResult;
				}
				else
				{
					m_absorbResult = null;
				}

				//保持リストから待消去
				foreach (UserBox data in m_userBoxList)
				{
					// Removes only the selected gift from the local list; the loop stops right
					// after, so the list is not iterated further once changed.
					if (m_selectItemId == data.id)
					{
						m_userBoxList.Remove(data);
						break;
					}
				}

				m_state = State.NONE;
				
				// A bulk receive reports through dialogProcItemAll, which reloads the page; a
				// single receive reports through dialogProcReceive, which animates the row away.
				if (m_isAll == true)
				{
					dialogProcItemAll();
				}
				else
				{
					dialogProcReceive();
				}

				result = true;
			}
			else
			{
				string str = string.Empty;
				string name = string.Empty;
				string age = string.Empty;
				// The gift name and age are resolved first so each failure text can include them.
				if (m_selectUserBox != null)
				{
					if (m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue )
					{
						CommonFootballerData cfData = PcFootballerDataManager.Get( m_selectUserBox.target_value );
						if( cfData != null )
						{
							name = cfData.name;
							age = cfData.playing_year;
						}
					}
					else if ( m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue )
					{
						name = GameCommonManager.GetItemName( m_selectUserBox.target_value );
					}
					else if (m_selectUserBox.target_type == GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue )
					{
						MaxFootballerData mfData = MaxFootballerDataManager.Get( m_selectUserBox.target_value );
						if( mfData != null )
						{
							CommonFootballerData cfData = PcFootballerDataManager.Get( mfData.pc_footballer_id );
							if( cfData != null )
							{
								name = cfData.name;
								age = cfData.playing_year;
							}
						}
					}
				}

				if (msgDataRUB.Status == Network.StatusCode.TOO_MANY_ITEM_STACK)
				{
					// In a bulk receive a stack-limit failure is not shown as an error; the over
					// flag is set and the normal bulk dialog reloads the page.
					if (m_isAll == true)
					{
						//一括受取りの場合は[提供オーバー]で止めず、最後まで取得できる内容を取得する
						m_getItemOver = true;
						dialogProcItemAll();
						return true;
					}
					else
					{
						str = TextDataManager.Change("MSG_USERBOX_D_WINDOW8");
						str = str.Replace("{ITEM}", name);
					}
					result = true;
				}
				if (msgDataRUB.Status == Network.StatusCode.USER_BOX_FOOTBALLER_MAX_LEVEL)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW6");
					
					str = str.Replace("{ITEM}", name);
					str = str.Replace("{AGE}", age);
					result = true;
				}
				if (msgDataRUB.Status == Network.StatusCode.CANNOT_ABSORB_ON_ABROAD)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW20");
					
					str = str.Replace("{ITEM}", name);
					str = str.Replace("{AGE}", age);
					result = true;
				}
				if (msgDataRUB.Status == Network.StatusCode.TOO_MANY_USER_FOOTBALLERS)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW4");
					result = true;
				}
				if (msgDataRUB.Status == Network.StatusCode.TOO_MANY_USER_STOCKS)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW4");
					result = true;
				}
				if (msgDataRUB.Status == Network.StatusCode.GIFT_NOT_FOUND)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW23");
					result = true;
				}

				// Each known status shows an error dialog that resets the state on close. Unknown
				// statuses reset the state at once and return false.
				if (result == true)
				{
					DialogManager.mInstance.CallAppliDialogError(
						str,
						BaseDialog.ButtonType.Ok,
						delegate(Dialog dialog, int result_)
						{
							m_state = State.NONE;
						},
						msgDataRUB.Status,
						false
					);
				}
				else
				{
					m_state = State.NONE;
				}
			}
			break;
		case Common.ApiType.SellUserBoxItem:
			Network.MessageSellUserBoxItem msgDataSUB = (Network.MessageSellUserBoxItem)message;
			
			if (msgDataSUB.IsSuccess)
			{
				// A successful sale shows its dialog, which hides the row when closed.
				dialogProcSell();
				
				m_state = State.NONE;
				
				result = true;
			}
			else
			{
				string str = string.Empty;

				// Only a missing gift gets a specific error dialog here; other failures leave
				// result false.
				if (msgDataSUB.Status == Network.StatusCode.GIFT_NOT_FOUND)
				{
					str = TextDataManager.Change("MSG_USERBOX_D_WINDOW14");
					result = true;
				}

				if (result == true)
				{
					DialogManager.mInstance.CallAppliDialogError(
						str,
						BaseDialog.ButtonType.Ok,
						delegate(Dialog dialog, int result_)
						{
							m_state = State.NONE;
						},
						msgDataSUB.Status,
						false
					);
				}
			}
			break;
		}
		
		return result;
	}
}
