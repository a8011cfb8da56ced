/*
 * Runs the career screen where the player moves through a horizontal row of panels: categories,
 * then difficulties or areas, then leagues, and finally enters a league. Update is a state
 * machine. INIT calls initProc. IN waits for the entry animations. The selectable states resize
 * the centred panel and handle the back key. OUT rebuilds the row for m_nextType. The ADD_* states
 * reveal newly unlocked panels one at a time. Tap handlers first scroll a small panel to the
 * centre through SELECT_FOCUS and replay themselves; a tap on the centred panel sends a request
 * whose callback updates CareerDataManager and calls changeObject. Panels are pooled in
 * m_objectList, and m_prevType is the stack used by back navigation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------------------.
//	キャリアエリア選択設定クラス.
//
//	CareerAreaSelect.cs
//----------------------------------------------------.

/// <summary>
/// キャリアエリア選択クラス
/// </summary>
public class CareerAreaSelect : MonoBehaviour
{
	//---------------------------------------------------------.
	/// エリアのタイプ
	public enum AreaType
	{
		/// <summary>
		/// NORMAL is 1 and EVENT is 2. These integers are passed to getSeasonData, used as indices
		/// into mSelectAreaNo and compared with mSelectTypeNo, whose values are the category panel
		/// ids 1 and 2.
		/// </summary>
		NONE = 0, // なし
		NORMAL, // 通常
		EVENT, // イベント
		//
		MAX = EVENT,
	}

	// 状態
	enum State
	{
		/// <summary>
		/// Init sets this state. The next Update calls initProc, which always moves on to IN or
		/// WAIT, or starts OUT through changeObject, so initProc runs only once per Init.
		/// </summary>
		INIT = 0,
		/// <summary>
		/// Idle state while a network reply is pending; Update does nothing until a callback
		/// changes m_state.
		/// </summary>
		WAIT,
		/// <summary>
		/// Category row is interactive. Taps go to OnButtonClickSelect, and the back key or return
		/// button goes to OnButtonClickBack.
		/// </summary>
		AREA_TYPE,
		DIFFICULTY_SELECT,
		NORMAL_AREA,
		EVENT_AREA,
		LEAGUE,
		/// <summary>
		/// Waits in inUpdate for the scroll animation and every active panel to settle, then moves
		/// to m_nextState or to ADD_WAIT when newly added panels must be revealed.
		/// </summary>
		IN,
		/// <summary>
		/// Waits in outUpdate for the Out animation, then rebuilds the row for m_nextType and
		/// switches back to IN.
		/// </summary>
		OUT,
		/// <summary>
		/// States 40 to 44 form the reveal sequence for one new panel: wait, scroll to its slot,
		/// slide neighbours aside, scale it in, then show a secretary dialog.
		/// </summary>
		ADD_WAIT,
		ADD_FOCUS,
		ADD_MOVE,
		ADD_SCALE,
		ADD_SECRETARY,
		/// <summary>
		/// Entered from setFocusParam. It scrolls a tapped small panel to the centre, then restores
		/// the saved state and replays the tap.
		/// </summary>
		SELECT_FOCUS,
	};

	/// <summary>
	/// Indexes m_texture, which caches one background per kind of row so back navigation can
	/// restore it. NUM is 4, matching the array length.
	/// </summary>
	enum BgTexturePattern
	{
		SELECT = 0,
		AREA,
		LEAGUE,
		DIFFICULTY,
		//
		NUM,
	};

	/// <summary>
	/// The kind of list the row shows. changeObject treats BACK as a command to return to the last
	/// entry of m_prevType; no code here stores BACK in m_type.
	/// </summary>
	public enum Type
	{
		SELECT = 0, // Top
		NORMAL, // 通常
		EVENT,  // 特別
		LEAGUE, // リーグ
		DIFFICULTY, // 難易度選択
		BACK, // 戻る
	};

	/// <summary>
	/// The values index TITLE_NAME_TBL, so the order of this enum and of that table must stay in
	/// step.
	/// </summary>
	enum TitleName
	{
		CATEGORY = 0, // 大会を選択してください。
		DIFICULTY,
		AREA, // エリアを選択してください。
		EVENT, // イベントエリアを選択してください。
		LEAGUE, // 大会を選択してください。
		//
		NUM,
	}

	static int DEFAULT_SELECT_MODE_ID;	// cursor default select mode id.
	static int DEFAULT_CLEAR_NUM;	// ２度とランキング対象にならないクリア状態

	/// <summary>
	/// The {0} placeholder is filled with the background asset bundle number in changeScrollObject.
	/// For example, bundle 3 gives "career_background_image3".
	/// </summary>
	static string IMAGE_ASSET_BUNDLE_FILE_NAME	= "career_background_image{0}";

	/// <summary>
	/// Panel images for the two category panels, both loaded from asset bundle number 1 in
	/// changeScrollObject.
	/// </summary>
	static string WORLDTOUR_PANEL_FILE_NAME		= "career_worldtour_panel";
	static string EVENT_PANEL_FILE_NAME			= "career_event_panel";

	// アニメーション
	static string IN_ANIMATION_NAME				= "In";
	/// <summary>
	/// Animator state names played on the scroll area and on each active panel by SetAnimation, and
	/// on the background animator.
	/// </summary>
	static string WAIT_ANIMATION_NAME			= "Wait";
	static string OUT_ANIMATION_NAME			= "Out";
	static string BG_FADE_OUT_ANIMATION_NAME	= "BgFadeOut";

	/// <summary>
	/// Extra margin, in content units, beyond the viewport edges. panelAlphaProc hides a panel only
	/// once it is further out than this.
	/// </summary>
	static float DISABLE_WIDTH_SIZE		= 100.0f;
	/// <summary>
	/// Turns the distance to the target into a ScrollRect velocity while a new panel is revealed.
	/// For example, a distance of -500 gives a velocity of -2000.
	/// </summary>
	static float FOCUS_MOVE_SPEED		= 4.0f;
	static float FOCUS_MOVE_END;

	/// <summary>
	/// Same conversion as FOCUS_MOVE_SPEED, used when a tapped panel is brought to the centre, so
	/// that scroll is three times faster.
	/// </summary>
	static float SELECT_FOCUS_MOVE_SPEED = 12.0f;

	static int TUTORIAL_JUNIOR_CLASS_ID;

	/// <summary>
	/// Text keys resolved through TextDataManager.Change by setTitleNameChange, indexed by
	/// TitleName.
	/// </summary>
	readonly string[] TITLE_NAME_TBL =
	{
		"MSG_CATEGORY_T_TITLE",		// 大会を選択してください。
		"MSG_DIFFICULTY_T_TITLE",
		"MSG_AREA_T_AREA",			// エリアを選択してください。
		"MSG_AREA_T_EVENT",			// イベントエリアを選択してください。
		"MSG_LEAGUE_T_LEAGUE",		// 大会を選択してください。
	};

	// キャンペーンのテロップ
	List<string> m_campaignString = new List<string>();
	/// <summary>
	/// Set when an area panel is tapped. Its mId picks the leagues through getLeagueData and is
	/// stored as the remembered area once GetAreaStats succeeds.
	/// </summary>
	AreaObject.AreaParam m_selectArea	= new AreaObject.AreaParam();	// 選択エリア情報
	/// <summary>
	/// Set when a league panel is tapped. Once SaveEntryLeague succeeds it is copied into
	/// CareerDataManager.mSelectLeague.
	/// </summary>
	AreaObject.AreaParam m_selectLeague	= new AreaObject.AreaParam();	// 選択リーグ情報

	/// <summary>
	/// Signature shared by the tap handlers. setFocusParam stores one of them in m_callback so the
	/// tap can be replayed after scrolling.
	/// </summary>
	public delegate void Callback(AreaObject.AreaParam param);	// コールバック

	//---- serialize field ----------------------------------------------.

	[SerializeField] public RawImage eImageBg;	// 背景画像
	/// <summary>
	/// Receives the previous background before a new one is set, so the BgFadeOut animation can
	/// cross-fade between them.
	/// </summary>
	[SerializeField] public RawImage eImageFadeBg;	// フェード用背景画像
	[SerializeField] public Animator eBgAnim;	// アニメーション
	/// <summary>
	/// Its m_IsFinish flag is reset to false each time a background animation is started.
	/// </summary>
	[SerializeField] public AnimationControler eBgAnimCtrl;	// アニメーション制御

	[SerializeField] public GameObject eAreaObjectPrefab;	// エリアオブジェクトプレハブ
	/// <summary>
	/// Panels are parented to eScrollRect.content. eScrollRectTransform.sizeDelta.x is the viewport
	/// width used for the centring padding.
	/// </summary>
	[SerializeField] public GameObject eAreaScroll;	// エリアオブジェクト置き場
	[SerializeField] public ScrollRect eScrollRect;	// オブジェクト移動
	[SerializeField] public RectTransform eScrollRectTransform;	// スクロールエリア

	/// <summary>
	/// Locked while the tutorial flags checked in Init are in the states listed there.
	/// </summary>
	[SerializeField] public LockButton eHelpButton;	// ヘルプボタン

	/// <summary>
	/// Disabled during transitions so that taps cannot start a second transition. inUpdate and the
	/// reveal dialog enable it again.
	/// </summary>
	[SerializeField] public GraphicRaycaster eRaycaster;	// ボタンタップ禁止用

	/// <summary>
	/// inUpdate and outUpdate poll e_ScrollAnimCtrl.m_IsFinish, and SetAnimation resets it to
	/// false.
	/// </summary>
	[SerializeField] public Animator e_ScrollAnim;	// スクロールエリアアニメーション
	[SerializeField] public AnimationControler e_ScrollAnimCtrl;	// スクロールエリアアニメーション制御

	/// <summary>
	/// Set when SaveEntryLeague returns a version list. While it is true, masterSetupUpdateProc
	/// takes over the LEAGUE state each frame.
	/// </summary>
	bool m_isSetupMaster = false;	// マスタ変更しているか.

	[SerializeField] public Text eTitleNameText;	// タイトル名

	[SerializeField] public CampaignTelopScroll eCampaignTelopScroll;	// キャンペーンのテロップ
	[SerializeField] public RaidBattleLogWindow eRaidBattleLogWindow;

	/// <summary>
	/// The parameter handed to m_callback when SELECT_FOCUS reaches its target.
	/// </summary>
	AreaObject.AreaParam m_selectFocusParam	= new AreaObject.AreaParam();	// 焦点に移動するパネル

	// エリア選択モード
	int m_selectModeId = -1;
	/// <summary>
	/// m_selectModeId filters normal areas by career_mode_id in getSeasonData, with -1 meaning no
	/// filter. m_selectModeIdCursor is the difficulty id that changeScrollObject centres on.
	/// </summary>
	int m_selectModeIdCursor = -1;

	/// <summary>
	/// Stays NORMAL_AREA until Init sets INIT.
	/// </summary>
	State m_state = State.NORMAL_AREA;
	State m_nextState = State.NORMAL_AREA;
	Type m_type = Type.NORMAL;
	/// <summary>
	/// Stack of the row types left behind. changeObject pushes the current type on forward moves
	/// and reads the last entry on BACK.
	/// </summary>
	List<Type> m_prevType = new List<Type>();
	Type m_nextType = Type.NORMAL;
	/// <summary>
	/// Background cache indexed by BgTexturePattern. Init fills every slot with the default
	/// texture.
	/// </summary>
	Texture[] m_texture = new Texture[4];	// 0:SELECT 1:AREA 2:LEAGUE 3:DIFFICULTY

	// 大会一覧
	List<AreaObject> m_objectList = new List<AreaObject>();

	/// <summary>
	/// Set while building a row for each panel whose data still has isAdd. Each closed reveal
	/// dialog decrements m_addAnimeCnt, and the sequence ends at zero.
	/// </summary>
	bool m_isAddAnimation = false;	// アニメーションの有無
	int m_addAnimeCnt = 0;	// アニメーションの数

	/// <summary>
	/// m_focusX is the scroll velocity and m_focusPoxX the target content x. m_focusId is the id of
	/// the leftmost panel that shifts in addObject, and m_focusNo is the slot index to centre.
	/// </summary>
	float m_focusX = 0.0f;
	float m_focusPoxX = 0.0f;
	int m_focusId = 0;
	int m_focusNo = 0;

	/// <summary>
	/// Panel width, taken from the first panel seen and then cached. The slot stride is this width
	/// plus OBJECT_DEFF, which is negative, so neighbours overlap. A width of 400 gives a stride of
	/// 323.2.
	/// </summary>
	float m_contentsOneWidth = 0.0f;
	/// <summary>
	/// Counts down in unscaled seconds in addWaitUpdate. WAIT_TIME is the 0.3 s pause before each
	/// reveal.
	/// </summary>
	float m_waitTime = 0.0f;
	readonly float OBJECT_DEFF = -76.8f;
	readonly float WAIT_TIME = 0.3f;

	/// <summary>
	/// Panels that must slide right to make room for the panel being revealed. addFocusUpdate
	/// starts them moving, and addMoveUpdate waits for them.
	/// </summary>
	System.Collections.Generic.List<AreaObject> m_moveAreaObjList = new List<AreaObject>();
	/// <summary>
	/// The panel being revealed, and the name used in its announcement message.
	/// </summary>
	AreaObject m_scaleAreaObj = null;
	string m_scaleAreaObjName = string.Empty;

	/// <summary>
	/// The tap handler to replay after SELECT_FOCUS. It is cleared after one call.
	/// </summary>
	Callback m_callback = null;

	// セクレタリーメッセージ
	readonly string[] TUTORIAL_MESSAGE_TBL =
	{
		"MSG_TUTORIAL_S_SECRETARY00050",
		"MSG_TUTORIAL_S_SECRETARY00051",
		"MSG_TUTORIAL_S_SECRETARY00054",
	};

	/// <summary>
	/// Guide shown once after the excellence flag, until the career_guide_end first flag is set.
	/// </summary>
	readonly string[] TUTORIAL_MESSAGE_FIRST_TBL =
	{
		"MSG_TUTORIAL_S_SECRETARY82000",
		"MSG_TUTORIAL_S_SECRETARY82001",
	};

	readonly string[] TUTORIAL_MESSAGE_CUP_TBL =
	{
		"MSG_TUTORIAL_S_RESTART08",
	};

	//---- public function ----------------------------------------------.

	//---------------------------------
	/// <summary>
	/// ページ表示
	/// </summary>
	[SerializeField] public GameObject ePanelPage;
	/// <summary>
	/// Page indicator. setPanelPageNum fills the current and total panel counts and shows the
	/// slash.
	/// </summary>
	[SerializeField] public Text ePanelPageNum1;
	[SerializeField] public Text ePanelPageSlash;
	[SerializeField] public Text ePanelPageNum2;

	/// <summary>
	/// Set by changeObject(BACK) and read by the next changeScrollObject, which restores the cached
	/// background and then clears the flag.
	/// </summary>
	bool m_isBack = false;
	/// <summary>
	/// Captured from eImageBg on the first Init and restored on every later Init.
	/// </summary>
	Texture m_defaultBgTexture = null;

	// チュートリアルの強調対象
	GameObject m_emphasisObject = null;

	//---------------------------------.
	// 開始時コール.
	public void Init()
	{	
		// Registers this object for back-key handling. Exit removes it.
		BackButtonManager.Instance.AddList(this.gameObject);

		// メニュー共通の取得
		var menu = MenuCommon.Instance;
		// Without MenuCommon, Init returns before setting INIT, so Update keeps its previous
		// state.
		if( menu == null )
		{
			return;
		}

		// クラブの情報画面から戻ってきたなら処理をはしょる
		if( GameStateManager.mIsClubInformation)
		{
			// Returning from the club information screen only rebuilds the return-button target.
			// Every case below sets OnButtonClickBack, so a non-empty m_prevType ends with that
			// callback, while an empty one keeps the default.
			menu.SetOnButtonClickReturnCallback( menu.DefaultOnButtonClickReturn );	// 情報画面に入った時は必ずデフォルトの戻り先

			// タイプから戻り先を組み立て
			foreach( var p in m_prevType )
			{
				switch ( p )
				{
				case CareerAreaSelect.Type.SELECT:
					menu.SetOnButtonClickReturnCallback( OnButtonClickBack );
					break;
				case CareerAreaSelect.Type.NORMAL:
					menu.SetOnButtonClickReturnCallback( OnButtonClickBack );
					break;
				case CareerAreaSelect.Type.EVENT:
					menu.SetOnButtonClickReturnCallback( OnButtonClickBack );
					break;
				case CareerAreaSelect.Type.LEAGUE:
					menu.SetOnButtonClickReturnCallback( OnButtonClickBack );
					break;
				case CareerAreaSelect.Type.DIFFICULTY:
					menu.SetOnButtonClickReturnCallback( OnButtonClickBack );
					break;
				}
			}

			return;
		}

		// The next Update runs initProc.
		m_state = State.INIT;

		// ＢＧＭ（アリーナ用）
		Sound.Play( Sound.BGM.ID_005 , true);

		// データ読み込み
		CareerDataManager.GetInstance();
		// After loading, the current league is cleared and the leagues list is made non-null,
		// because later code iterates it and reads its Count.
		CareerDataManager.Instance.ParamLoad();

		CareerDataManager.Instance.mAreaStatusResponse.current_league_id = null;
		if( CareerDataManager.Instance.mAreaStatusResponse.leagues == null )
		{
			CareerDataManager.Instance.mAreaStatusResponse.leagues = new List<CareerDataManager.PanelData>();
		}

		// 背景
		if( m_defaultBgTexture == null )
		{
			// The first Init remembers the scene's own background. Later Inits put it back, so a
			// background from an earlier visit does not remain.
			m_defaultBgTexture = eImageBg.texture;
		}
		else
		{
			eImageBg.texture = m_defaultBgTexture;
		}

		// Every cache slot starts with the default, so back navigation before any bundle
		// background has loaded still has a texture to restore.
		for( int i=0 ; i<(int)BgTexturePattern.NUM ; ++i )
		{
			m_texture[i] = m_defaultBgTexture;
		}

		// タブタップ禁止
		bool isEmphasis = false;
		// While the compulsory tutorial is unfinished, and in the two later flag windows below,
		// the help button is locked and the title is set to the league prompt. isEmphasis then
		// stops that title from being cleared further down.
		if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" ) ){
			if( eHelpButton != null )
			{
				// チュートリアルだった場合
				if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_PLAY_GACHA_1" ) && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_3_END"))
				{
					// Between the first gacha and the end of match 3 the footer menu is also
					// disabled.
					MenuCommon.Instance.DisableFooterMenu();
				}
				eHelpButton.mLocked = true;
				Image image = eHelpButton.GetComponent <Image>();
				if( image != null )
				{
					image.color = Color.white;
					setTitleNameChange( TitleName.LEAGUE );
					isEmphasis = true;
				}

			}
		}
		else if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SENIOR_AREA_END" ) && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION" ))
		{
			if( eHelpButton != null )
			{
				eHelpButton.mLocked = true;
				Image image = eHelpButton.GetComponent <Image>();
				if( image != null )
				{
					image.color = Color.white;
					setTitleNameChange( TitleName.LEAGUE );
					isEmphasis = true;
				}
			}
		}
		else if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" ) && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_TUTORIAL_CUP_START" ) )
		{
			if( eHelpButton != null )
			{
				eHelpButton.mLocked = true;
				Image image = eHelpButton.GetComponent <Image>();
				if( image != null )
				{
					image.color = Color.white;
					setTitleNameChange( TitleName.LEAGUE );
					isEmphasis = true;
				}
			}
		}
		else
		{
			// その他の場合はロックを戻しておく。
			if( eHelpButton != null )
			{
				// Outside the tutorial windows the help button is unlocked, because a previous
				// visit may have left it locked.
				eHelpButton.mLocked = false;
			}
		}
		// 追加ドラフトの途中だったらヘッダー、フッターを操作禁止に.
		if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SENIOR_AREA_END" ) && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_ENTIRE_TRAINING_DESCRIPTION" ) )
		{
			// During the window between the senior-area end and the entire-training description,
			// the header gauge, back button and emblem button are disabled.
			MenuCommon.Instance.SetHeaderGaugeEnable( false) ;	// ゲージボタン.
			MenuCommon.Instance.SetBackButtonEnable( false, false) ;	// 戻るボタン.
			MenuCommon.Instance.SetEmblemButtonEnable( false, false) ;	// エンブレムボタン.
		}

		// The back button is disabled before the compulsory tutorial ends and between the
		// excellence-area end and the tutorial cup start.
		if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" ) ||
			( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" ) && !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_TUTORIAL_CUP_START" ) ) )
		{
			menu.SetBackButtonEnable( false, false );
		}

		if( ePanelPageSlash != null )
		{
			ePanelPageSlash.text = TextDataManager.Change( "MSG_CAREER_FRACTION" );
		}

		// Clears the mode filter and empties the page indicator. The slash stays hidden until
		// setPanelPageNum shows it.
		m_selectModeId = -1;
		ePanelPageNum1.text = string.Empty;
		ePanelPageNum2.text = string.Empty;
		ePanelPageSlash.gameObject.SetActive( false );

		// The title stays empty here unless a tutorial branch above has set it.
		if( !isEmphasis )
		{
			eTitleNameText.text = string.Empty;
		}

		// WebViewUrlDataを読み込み
		if( DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Count == 0 )
		{
			// Loads the web view URL data only when none is loaded. Exit resets it.
			DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Load();
		}
	}

	//---------------------------------
	public void Exit()
	{
		BackButtonManager.Instance.DeleteList(this.gameObject);

		// WebViewUrlDataを解放
		if( DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.IsExistInstance )
		{
			// Resets the web view URL data only when an instance exists.
			DataBase.ManagerBase<WebViewUrlDataManager, WebViewUrlData>.Instance.Reset();
		}
	} // Exit()

	//---------------------------------.
	/// 初期化処理.
	void initProc()
	{
		// mIsLeagueClear marks a return after finishing a league. The stack is reset to a single
		// SELECT entry so that back navigation leads to the category row.
		if( CareerDataManager.Instance.mIsLeagueClear )
		{
			CareerDataManager.Instance.mIsLeagueClear = false;

			m_prevType.Clear();
			m_prevType.Add( Type.SELECT );

			// 勝ち進めなくなった
			if( CareerDataManager.Instance.mIsEventLeagueTimeUp )
			{
				CareerDataManager.Instance.mIsEventLeagueTimeUp = false;
				// With m_prevType holding only SELECT, BACK sets m_type to SELECT and m_nextState
				// to AREA_TYPE, and empties the stack. The return skips campaignInit.
				changeObject( Type.BACK );
				return;
			}
			else
			{
				// 要望があったので最新の状態を取得
				clearObject();
				// Fetches fresh career stats. The panels are cleared and the state waits until
				// callbackMessage handles GetCareerStats.
				TutorialManager.GetInstance().SetMaskClear( 0, 0, 0, 0 );
				new Network.MessageGetCareerStats( callbackMessage, null ).Send();
				m_state = State.WAIT;
			}
		}
		else
		{

			// Normal entry: the two category panels are built and the In animation plays. inUpdate
			// then switches to AREA_TYPE.
			m_state = State.IN;
			m_nextState = State.AREA_TYPE;
			m_type = Type.SELECT;
			m_prevType.Clear();

			int num = 2;
			changeScrollObject(num);
			setTitleNameChange(TitleName.CATEGORY);
			SetAnimation(IN_ANIMATION_NAME);
			// Taps stay blocked until inUpdate finds everything settled.
			if( eRaycaster != null ) eRaycaster.enabled = false;
		}

		campaignInit();
	}

	//---------------------------------.
	/// キャンペーン情報の初期化.
	void campaignInit()
	{
		// キャンペーンの情報取得
		m_campaignString.Clear();
		// Collects the text of each campaign in CAMPAIGN_NO that has a schedule. The fixed
		// information message is appended last, so the telop always has at least one string.
		foreach ( var campaignNo in CareerDataManager.CAMPAIGN_NO )
		{
			var schedule = CampaignSchedulesDataManager.GetSchduleData( campaignNo );
			if( schedule != null )
			{
				m_campaignString.Add( schedule.text );
			}
		}
		m_campaignString.Add( TextDataManager.Change( "MSG_CAREERMODE_T_INFORMATION" ) );

		// スクロールに追加
		for( int i=0 ; i<m_campaignString.Count ; ++i )
		{
			eCampaignTelopScroll.AddString( m_campaignString[i] );
		}
		// Starts scrolling the telop from its first string.
		eCampaignTelopScroll.startTelop( 0 );
	}

	//---------------------------------
	/// <summary>
	/// 未使用のオブジェクトを返す
	/// </summary>
	AreaObject getObject()
	{
		AreaObject areaObject = null;

		// 使っていない
		foreach ( AreaObject obj in m_objectList )
		{
			// Reuses a panel only when it is both not in use and inactive. Otherwise a new one is
			// instantiated, so the pool only grows.
			if( !obj.mIsUse && !obj.gameObject.activeSelf )
			{
				areaObject = obj;
				areaObject.SetActive( true );
				break;
			}
		}

		if( areaObject == null )
		{
			GameObject newObject = GameObject.Instantiate( eAreaObjectPrefab ) as GameObject ;
			if( newObject != null )
			{
				areaObject = newObject.GetComponent <AreaObject>();
				areaObject.SetActive( true );
				// Passing false keeps the prefab's local layout under the scroll content instead
				// of its world position.
				areaObject.gameObject.transform.SetParent( eScrollRect.content.transform, false );
				m_objectList.Add( areaObject );
			}
		}
		return areaObject;
	}


	//---------------------------------.
	/// 一個追加.
	void addObject()
	{
		// Called from addWaitUpdate to reveal exactly one new panel. The fields below are defaults
		// that each type overrides.
		AreaObject addObj = getObject();

		AreaObject.AreaParam param = new AreaObject.AreaParam();

		param.mId = 0;
		param.mMode = 0;
		param.mName = string.Empty;
		param.mClear = 0;
		param.mPanelImage = null;
		param.mAssetbundleNo = 0;
		param.mAwardItems = null;
		param.mEntryAwardItems = null;
		param.mIsArea = false;
		param.mPanelType = AreaObject.PanelType.CATEGORY;

		CareerDataManager.PanelData panelData = null;
		AreaObject.Callback callback = null;
		switch( m_type )
		{
		case Type.SELECT:
			param.mPanelType = AreaObject.PanelType.CATEGORY;
			break;

		case Type.NORMAL:
		case Type.EVENT:
			{
				CareerAreasData[] dataArray = null;
				int type = (int)CareerAreaSelect.AreaType.NORMAL;
				param.mPanelType = AreaObject.PanelType.AREA;
				if( m_type == Type.EVENT ){
					type = (int)CareerAreaSelect.AreaType.EVENT;
					param.mPanelType = AreaObject.PanelType.AREA_EVENT;
				}

				dataArray = getSeasonData(type);

				// Picks the first open area flagged isAdd whose id is still in the remaining
				// season list. Normal open areas are searched before event open areas.
				if( dataArray != null && dataArray.Length > 0 )
				{
					// 情報を取得
					foreach( var data in CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas )
					{
						if( isCareerSeasonDataId(dataArray, data.id) && data.isAdd )
						{
							panelData = data;
							break;
						}
					}
					if( panelData == null )
					{
						foreach( var data in CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas )
						{
							if( isCareerSeasonDataId(dataArray, data.id) && data.isAdd )
							{
								panelData = data;
								break;
							}
						}
					}
					// Copies name, text, image, awards and bundle number from the master entry
					// with the same id onto the response entry.
					for( int i=0 ; i<dataArray.Length ; ++i)
					{
						if( dataArray[i].id == panelData.id )
						{
							panelData.name = dataArray[i].name;
							panelData.text = dataArray[i].text;
							panelData.panel_image = dataArray[i].panel_image;
							panelData.awards = dataArray[i].area_awards;
							panelData.panel_image_assetbundle_no = dataArray[i].panel_image_assetbundle_no;
							break;
						}
					}
					// Only event area panels show a description text.
					if( m_type == Type.EVENT )
					{
						addObj.SetText( panelData.text );
					}
					else
					{
						addObj.SetText( string.Empty );
					}
					addObj.SetEnable( false );
					addObj.SetLock( false );
					param.mEntryAwardItems = null;
					param.mIsArea = true;

					// The menu return button goes back through the stack for every row type except
					// SELECT.
					callback = new AreaObject.Callback( OnButtonClickArea );

					// メニュー共通で戻る
					MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );
				}
			}
			break;
		case Type.LEAGUE:
			{
				CareerLeaguesData[] dataArray = null;
				// Leagues come from the area tapped last, and only leagues flagged isAdd are
				// taken.
				dataArray = getLeagueData(m_selectArea.mId);
				param.mPanelType = AreaObject.PanelType.LEAGUE;

				if( dataArray != null && dataArray.Length > 0 )
				{
					// 情報を取得
					foreach( var data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
					{
						if( isCareerLeagueDataId(dataArray, data.id) && data.isAdd )
						{
							panelData = data;
							break;
						}
					}
					for( int i=0 ; i<dataArray.Length ; ++i)
					{
						if( dataArray[i].id == panelData.id )
						{
							panelData.name = dataArray[i].name;
							panelData.panel_image = dataArray[i].panel_image;
							panelData.awards = dataArray[i].league_awards;
							// Entry award items exist only in league master data, so they go
							// straight into param.
							param.mEntryAwardItems = dataArray[i].entry_award_items;
							panelData.panel_image_assetbundle_no = dataArray[i].panel_image_assetbundle_no;
							break;
						}
					}
					addObj.SetText( string.Empty );
					addObj.SetEnable( false );
					addObj.SetLock( false );
					param.mAwardItems = panelData.awards;
					param.mIsArea = false;

					callback = new AreaObject.Callback( OnButtonClickLeague );

					MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );
				}
			}
			break;
		case Type.DIFFICULTY:
			{
				CareerDataManager.PanelData[] dataArray = null;
				// Difficulty entries come from the shared mDifficultyDataList, whose ids are the
				// positional ids made by getDifficultyData.
				dataArray = getDifficultyData();
				param.mPanelType = AreaObject.PanelType.DIFFICULTY;

				if( dataArray != null && dataArray.Length > 0 )
				{
					// 情報を取得
					foreach( var data in CareerDataManager.Instance.mDifficultyDataList )
					{
						if( isCareerDifficultyDataId(dataArray, data.id) && data.isAdd )
						{
							panelData = data;
							break;
						}
					}
					addObj.SetText( panelData.text );
					addObj.SetEnable( false );
					addObj.SetLock( false );
					param.mAwardItems = null;
					param.mEntryAwardItems = null;
					param.mIsArea = false;
					// -1 marks a panel that has no clear state, as for category panels.
					param.mClear = -1;

					callback = new AreaObject.Callback( OnButtonClickDifficulty );

					MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );
				}
			}
			break;
		}

		if( panelData != null )
		{
			float x = 0;
			bool isEnd = true;
			bool isReverse = false;

			switch( m_type )
			{
			case Type.NORMAL:
				// isReverse is false for every type here, so every in-use panel with a smaller id
				// than the new one is shifted.
				isReverse = false;				// 逆向きか（true: 新しいエリアの追加  false: 古いシナリオの追加）
				break;
			case Type.EVENT:
				isReverse = false;				// 逆向きか（true: 新しいエリアの追加  false: 古いシナリオの追加）
				break;
			case Type.LEAGUE:
				isReverse = false;
				break;
			case Type.DIFFICULTY:
				isReverse = false;
				break;
			}

			// 後ろの確認
			m_moveAreaObjList.Clear();
			int moveCnt = 0;
			foreach( AreaObject obj in m_objectList )
			{
				// Only in-use panels other than the new one can shift.
				if( !obj.mIsUse ){ continue; }

				if( addObj == obj ){ continue; }

				moveCnt++;
				AreaObject areaObject = obj;

				if( m_contentsOneWidth == 0.0f )
				{
					m_contentsOneWidth = obj.eRectTransform.rect.width;
				}

				bool isMove = false;

				if( !isReverse )
				{
					if( panelData.id > areaObject.GetId() )	// シナリオ追加の時はIDが大きければ後
					{
						isMove = true;
					}
				}
				else
				{
					if( panelData.id < areaObject.GetId() )	// エリア追加の時はIDが小さければ後
					{
						isMove = true;
					}
				}

				if( isMove )
				{
					// Each shifted panel moves right by one stride, which opens a gap for the new
					// panel.
					areaObject.SetMoveWidth( m_contentsOneWidth + OBJECT_DEFF );
					m_moveAreaObjList.Add( areaObject );

					RectTransform rect = areaObject.eRectTransform;
					bool isSort = false;
					// Tracks the leftmost shifted panel. The new panel takes its x, and m_focusId
					// records its id. For example, shifted panels at 600 and 923.2 give x = 600.
					if( isEnd || x > rect.localPosition.x )
					{
						isEnd = false;
						isSort = true;
					}

					if( isSort )
					{
						x = rect.localPosition.x;
						m_focusId = areaObject.GetId();
					}
				}
			}

			RectTransform rectTransform = addObj.eRectTransform;
			// The position is set here, before the end-of-row adjustment below changes x.
			rectTransform.anchoredPosition = new Vector2(x, 0);

			// エリアの更新
			param.mId = panelData.id;
			param.mName = panelData.name;
			param.mPanelImage = panelData.panel_image;
			param.mAssetbundleNo = panelData.panel_image_assetbundle_no;
			param.mAwardItems = panelData.awards;
			param.mClear = panelData.clear;
			addObj.SetParam( param, m_type, callback );
			addObj.SetAnimation( WAIT_ANIMATION_NAME );
			addObj.SetScale();
			m_scaleAreaObj = addObj;
			m_scaleAreaObjName = panelData.name;

			// isEnd stays true when no panel had a smaller id. With isReverse false, m_focusNo
			// becomes 0.
			if( isEnd )
			{
				// 追加したのが最後尾
				if( isReverse )
				{
					m_focusNo = moveCnt;
				}
				else
				{
					m_focusNo = 0;
				}
				x += this.eScrollRectTransform.sizeDelta.x / 2.0f - this.m_contentsOneWidth / 2.0f;
				x += ( m_contentsOneWidth + OBJECT_DEFF  ) * m_focusNo;
			}
			else
			{
				// 焦点の番号取得
				m_focusNo = getForcusNo( m_focusId, addObj.GetId() );
			}
		}

		// スクロール幅の調整
		float size = this.eScrollRect.content.sizeDelta.x + ( m_contentsOneWidth + OBJECT_DEFF );
		this.eScrollRect.content.sizeDelta = new Vector2( size, this.eScrollRect.content.sizeDelta.y );
		this.eScrollRect.velocity = new Vector2( 0, 0 );

		// Re-sorts by x, truncated to int, because getForcusNo reordered the list by id. The page
		// indicator and tap handlers count slots in list order.
		m_objectList.Sort((AreaObject a, AreaObject b) => { return (int)a.eRectTransform.anchoredPosition.x - (int)b.eRectTransform.anchoredPosition.x; });
	}

	//---------------------------------.
	/// オブジェクトの状態を作る.
	/// <param name="num">いくつオブジェクトを作るか</param>
	void changeScrollObject(int num)
	{
		// 初期設定
		clearObject();

		// x is the running left edge of the next panel, and scrollNo is the slot to centre on. no
		// is the data index, counting down from the last entry; for SELECT it is a category id
		// counting up from 1.
		float x = 0;
		int scrollNo = 0;
		int no = 0;
		int type = 0;
		m_isAddAnimation = false;
		m_addAnimeCnt = 0;
		string bgTextureName = string.Empty;
		int bgTextureAssetbundleNo = 0;
		BgTexturePattern bgPattern = BgTexturePattern.SELECT;

		switch( m_type )
		{
		case Type.SELECT:
			{
				no = 1;
				bgPattern = BgTexturePattern.SELECT;
			}
			break;
		case Type.NORMAL:
		case Type.EVENT:
			{
				type = (int)CareerAreaSelect.AreaType.NORMAL;
				if( m_type == Type.EVENT )
				{
					type = (int)CareerAreaSelect.AreaType.EVENT;
				}

				CareerAreasData[] dataArray = getSeasonData(type);
				// An empty list gives no = -1, so the creation loop below deactivates every panel
				// it takes.
				no = dataArray.Length - 1;
				bgPattern = BgTexturePattern.AREA;
			}
			break;
		case Type.LEAGUE:
			{
				CareerLeaguesData[] dataArray = getLeagueData(m_selectArea.mId);
				no = dataArray.Length - 1;
				bgPattern = BgTexturePattern.LEAGUE;
			}
			break;
		case Type.DIFFICULTY:
			{
				CareerDataManager.PanelData[] dataArray = getDifficultyData();
				no = dataArray.Length - 1;
				bgPattern = BgTexturePattern.DIFFICULTY;
			}
			break;
		}
		// Takes one pooled panel per iteration. Iterations that find nothing to show deactivate it
		// and do not advance x.
		for( int cnt=0 ; cnt < num ; cnt++ )
		{
			AreaObject areaObject = getObject();

			bool isCreate = true;
			if( m_contentsOneWidth == 0.0f )
			{
				m_contentsOneWidth = areaObject.eRectTransform.rect.width;
			}
			AreaObject obj = areaObject;
			AreaObject.AreaParam param = new AreaObject.AreaParam();

			switch( m_type )
			{
			case Type.SELECT:
				{
					// The while loop runs once. isClear is true only when getSeasonData for this
					// category id returns nothing, and it then becomes the panel's enable flag.
					bool end = true;
					bool isClear = false;
					while( end )
					{
						CareerAreasData[] data = getSeasonData(no);
						if( data.Length > 0 )
						{
							isClear = false;	// ノーマルかイベントで１個でも完了してない場合解放
							break;
						}
						isClear = true;
						break;
					}

					// データがもうないので作らない)
					if( !end )
					{
						areaObject.SetActive( false );
					}
					else
					{
						param.mId = no;
						param.mMode = 0;
						no++;
						param.mName = string.Empty;
						param.mPanelImage = null;
						param.mAssetbundleNo = 0;
						param.mPanelType = AreaObject.PanelType.CATEGORY;

						bool tutorialLock = false;

						// Category id 1 is the world tour (normal) panel and id 2 is the event
						// panel. Panel 1 becomes the tutorial emphasis target.
						switch( param.mId )
						{
						case 1:
							{
								param.mName = TextDataManager.Change("MSG_CATEGORY_T_NORMAL");
								param.mPanelImage = WORLDTOUR_PANEL_FILE_NAME;
								param.mAssetbundleNo = 1;

								obj.SetText( TextDataManager.Change("MSG_CATEGORY_T_CATEGORYNOMAL"));

								m_emphasisObject = obj.eBgImage.gameObject;
							}
							break;

						case 2:
							{
								param.mName = TextDataManager.Change("MSG_CATEGORY_T_EVENT");
								param.mPanelImage = EVENT_PANEL_FILE_NAME;
								param.mAssetbundleNo = 1;

								obj.SetText( TextDataManager.Change("MSG_CATEGORY_T_CATEGORYEVENT"));

								// チュートリアルでイベントカテゴリ完了前はタップさせない
								bool isExcellence = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
								// The event category stays locked until the excellence-area
								// tutorial step is done.
								if( !isExcellence )
								{
									tutorialLock = true;
								}
							}
							break;
						}

						// エリア以外のコンテンツ選択用
						param.mAwardItems = null;
						param.mEntryAwardItems = null;
						param.mIsArea = false;
						param.mClear = -1;

						obj.SetParam( param, m_type, new AreaObject.Callback( OnButtonClickSelect ) );
						if( !tutorialLock ){
							obj.SetEnable( isClear );
							obj.SetLock( false );
						}else{
							obj.SetEnable( false );
							obj.SetLock( tutorialLock );
						}

						// メニュー共通で戻る
						MenuCommon.Instance.SetOnButtonClickReturnCallback( MenuCommon.Instance.DefaultOnButtonClickReturn );

						// スクロールの初期位置のID
						if( CareerDataManager.Instance.mSelectTypeNo != 0 && CareerDataManager.Instance.mSelectTypeNo == param.mId )
						{
							scrollNo = cnt;
						}
					}
				}
				break;

			case Type.NORMAL:
			case Type.EVENT:
				{
					// Walks no downward and skips entries whose open-area data still has isAdd,
					// because addObject inserts those later. An entry is shown when its open data
					// is found without isAdd, or when it has no unlock evaluations.
					CareerAreasData[] dataArray = getSeasonData(type);

					bool end = true;
					while( end )
					{
						if( no <= -1 ){
							end = false;
							isCreate = false;
							break;
						}
						if( m_type == Type.NORMAL )
						{
							foreach( CareerDataManager.PanelData areaData in CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas )
							{
								if( dataArray[no].id == areaData.id )
								{
									if( areaData.isAdd )
									{
										m_isAddAnimation = true;
										m_addAnimeCnt++;
										break;
									}
									end = false;
									break;
								}
							}

							// エリアレベルで表示判定を行う
							if( dataArray[no].unlock_area_evaluations == null )
							{
								end = false;
							}
						}
						else if( m_type == Type.EVENT )
						{
							foreach( CareerDataManager.PanelData areaData in CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas )
							{
								if( dataArray[no].id == areaData.id )
								{
									// An event area without unlock evaluations never gets a reveal
									// animation, so its isAdd is cleared here.
									if( dataArray[no].unlock_area_evaluations == null )
									{
										areaData.isAdd = false;
									}

									if( areaData.isAdd )
									{
										m_isAddAnimation = true;
										m_addAnimeCnt++;
										break;
									}
									end = false;
									break;
								}
							}

							if( dataArray[no].unlock_area_evaluations == null )
							{
								end = false;
							}
						}
						if( !end ){
							break;
						}
						// The entry was skipped, so the next lower index is tried.
						no--;	// なかった

						if( no < 0 ){
							isCreate = false;
							break;
						}
					}

					// データがもうないので作らない
					if( !isCreate )
					{
						areaObject.SetActive( false );
					}
					else
					{
						param.mId = dataArray[no].id;
						param.mMode = 0;
						// Formats the panel name from the area name using the MSG_AREA_T_PANELNAME
						// template.
						param.mName = StringUtility.Format( TextDataManager.Change("MSG_AREA_T_PANELNAME"), dataArray[no].name );

						param.mPanelImage = dataArray[no].panel_image ;
						param.mAssetbundleNo = dataArray[no].panel_image_assetbundle_no ;

						if( m_type == Type.NORMAL )
						{
							param.mPanelType = AreaObject.PanelType.AREA;
						}
						else
						{
							param.mPanelType = AreaObject.PanelType.AREA_EVENT;
						}

						// 背景画像
						if(dataArray[no].background_image != null )
						{
							bgTextureName = dataArray[no].background_image;
							bgTextureAssetbundleNo = dataArray[no].background_image_assetbundle_no;
						}

						// 通常のエリア選択
						param.mAwardItems = dataArray[no].area_awards;
						param.mEntryAwardItems = null;
						param.mIsArea = true;

						// The clear state comes from the open-area response, or 0 when the area
						// has no response entry.
						CareerDataManager.PanelData data = this.getResponseSeasonData(param.mId);
						if( data != null )
						{
							param.mClear = data.clear;
						}
						else
						{
							param.mClear = 0;
						}

						if( m_type == Type.EVENT )
						{
							obj.SetText( dataArray[no].text );
						}
						else
						{
							obj.SetText( string.Empty );
						}

						obj.SetParam( param, m_type, new AreaObject.Callback( OnButtonClickArea ) );

						// エクセレンス
						bool isExcellence = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
						if( !isExcellence )
						{
							// チュートリアル
							if( no == dataArray.Length - 1 )
							{
								obj.SetEnable( false );
							}
							else
							{
								obj.SetEnable( true );
							}
							obj.SetLock( false );
							
						}
						else
						{
							// 通常
							obj.SetEnable( false );
							obj.SetLock( false );
						}

						// Moves to the next lower index so the next iteration continues from
						// there.
						no--;

						// メニュー共通で戻る
						MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );

						// スクロールの初期位置のID
						if( param.mId == CareerDataManager.Instance.mSelectAreaNo[type] )
						{
							scrollNo = cnt;
						}
					}
				}
				break;

			case Type.LEAGUE:
				{
					// The increment clause sets rep to false, so this body runs once and skips at
					// most one league flagged isAdd per panel. An empty leagues list shows
					// dataArray[no] directly.
					CareerLeaguesData[] dataArray = getLeagueData(m_selectArea.mId);

					// エリアの情報から実際に使うエリア情報を取得
					for( bool rep = true ; rep ; rep = false )
					{
						if( no <= -1 ){
							rep = false;
							isCreate = false;
							break;
						}
						if( CareerDataManager.Instance.mAreaStatusResponse.leagues.Count == 0 ){
							rep = false;
							break;
						}

						foreach( CareerDataManager.PanelData areaData in CareerDataManager.Instance.mAreaStatusResponse.leagues )
						{
							if( dataArray[no].id == areaData.id )
							{
								if( areaData.isAdd )
								{
									m_isAddAnimation = true;
									m_addAnimeCnt++;
									break;
								}

								rep = false;
								break;
							}
						}

						if( !rep ){
							break;
						}
						no--;	// なかった

						if( no < 0 ){
							isCreate = false;
							break;
						}
					}

					// データがもうないので作らない
					if( !isCreate )
					{
						areaObject.SetActive( false );
					}
					else
					{
						param.mId = dataArray[no].id;
						param.mMode = 0;
						param.mName = StringUtility.Format( TextDataManager.Change("MSG_LEAGUE_T_PANEL_LEAGUE"), dataArray[no].name );

						param.mPanelImage = dataArray[no].panel_image ;
						param.mAssetbundleNo = dataArray[no].panel_image_assetbundle_no ;
						param.mPanelType = AreaObject.PanelType.LEAGUE;

						obj.SetText( string.Empty );

						// 背景画像
						if(dataArray[no].background_image != null )
						{
							bgTextureName = dataArray[no].background_image;
							// The background bundle number here is taken from
							// panel_image_assetbundle_no.
							bgTextureAssetbundleNo = dataArray[no].panel_image_assetbundle_no;
						}

						// 通常のエリア選択
						param.mAwardItems = dataArray[no].league_awards;
						param.mEntryAwardItems = dataArray[no].entry_award_items;
						param.mIsArea = false;

						CareerDataManager.PanelData data = CareerDataManager.Instance.GetResponseLeagueData(param.mId);
						if( data != null )
						{
							param.mClear = data.clear;
						}
						else
						{
							param.mClear = 0;
						}

						obj.SetParam( param, m_type, new AreaObject.Callback( OnButtonClickLeague ) );

						bool isTutorialGet = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_TUTORIAL_CUP_START" );	// チュートリアルカップ開始
						if( !isTutorialGet )
						{
							bool isMatch3 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_3_END" );		// 3試合目終了後
							bool isAchivementEnd = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD" );	// 実績文確認終了後
							bool isExcellence = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
							bool isCup = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_TUTORIAL_CUP_START" );

							// Until the tutorial cup starts, panels are enabled between match 3
							// and the achievement award or after the excellence step, or once
							// cleared. Otherwise only the first panel built (index Length-1) gets
							// SetEnable(false).
							if( ( isMatch3 && !isAchivementEnd ) || ( isExcellence && !isCup ) )
							{
								obj.SetEnable( true );
							}
							else if( param.mClear != 0 )	// ２度とランキング対象にならないクリア状態
							{
								obj.SetEnable( true );
							}
							else if( no == dataArray.Length - 1 )
							{
								obj.SetEnable( false );
							}
							else
							{
								obj.SetEnable( true );
							}
							obj.SetLock( false );
						}
						else
						{
							obj.SetEnable( false );
							obj.SetLock( false );
						}

						no--;

						// メニュー共通で戻る
						MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );

						// スクロールの初期位置のID
						if( param.mId == CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] )
						{
							scrollNo = cnt;
						}

						// 強調対象設定（最初のイベントエリアの選択）
						bool isExcellence2 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
						// Before the excellence step, the first league panel built becomes the
						// tutorial emphasis target.
						if( !isExcellence2 && m_emphasisObject == null )
						{
							m_emphasisObject = obj.eBgImage.gameObject;
						}

						// The remembered league is reset after the first created panel, so later
						// panels in the same build compare against 0.
						CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = 0;
					}
				}
				break;

			case Type.DIFFICULTY:
				{
					// Seeds mDifficultyDataList with every entry when it is empty, then skips
					// entries flagged isAdd, as the area loop does.
					CareerDataManager.PanelData[] dataArray = getDifficultyData();

					bool end = true;
					while( end )
					{
						if( no <= -1 ){
							end = false;
							isCreate = false;
							break;
						}
						if( CareerDataManager.Instance.mDifficultyDataList.Count <= 0 )
						{
							// なかったら全部登録
							foreach( CareerDataManager.PanelData areaData in dataArray )
							{
								CareerDataManager.Instance.mDifficultyDataList.Add( areaData );
							}
						}
						foreach( CareerDataManager.PanelData areaData in CareerDataManager.Instance.mDifficultyDataList )
						{
							if( dataArray[no].id == areaData.id )
							{
								if( areaData.isAdd )
								{
									m_isAddAnimation = true;
									m_addAnimeCnt++;
									break;
								}

								end = false;
								break;
							}
						}

						if( !end ){
							break;
						}
						no--;	// なかった

						if( no < 0 ){
							isCreate = false;
							break;
						}
					}

					// データがもうないので作らない)
					if( !isCreate )
					{
						areaObject.SetActive( false );
					}
					else
					{
						param.mId = dataArray[no].id;
						// mMode carries the career_mode_id that the difficulty stands for.
						param.mMode = dataArray[no].career_mode_id;
						param.mName = StringUtility.Format(TextDataManager.Change("MSG_AREA_T_PANELNAME"), dataArray[no].name );
						param.mPanelImage = dataArray[no].panel_image;
						param.mAssetbundleNo = dataArray[no].panel_image_assetbundle_no;
						param.mPanelType = AreaObject.PanelType.DIFFICULTY;

						// 背景画像
						if(dataArray[no].background_image != null )
						{
							bgTextureName = dataArray[no].background_image;
							bgTextureAssetbundleNo = dataArray[no].panel_image_assetbundle_no;
						}

						// 通常のエリア選択
						obj.SetText( dataArray[no].text );
						obj.SetEnable( false );
						obj.SetLock( false );
						param.mAwardItems = null;
						param.mEntryAwardItems = null;
						param.mIsArea = false;

						no--;

						param.mClear = -1;
						obj.SetParam( param, m_type, new AreaObject.Callback( OnButtonClickDifficulty ) );

						// メニュー共通で戻る
						MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );

						// スクロールの初期位置のID
						if( param.mId == m_selectModeIdCursor )
						{
							scrollNo = cnt;
						}

						// Clears the remembered league for the current category.
						CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = 0;
					}
				}
				break;
			}

			// Left padding, so the first panel is centred when the content is at 0. A viewport of
			// 1280 and a width of 400 give 440.
			if( cnt == 0 )
			{
				x += this.eScrollRectTransform.sizeDelta.x / 2.0f - this.m_contentsOneWidth / 2.0f;
			}

			// Advances by one stride only for panels actually created.
			if( isCreate )
			{
				RectTransform rectTransform = areaObject.eRectTransform;
				rectTransform.localPosition = new Vector2(x, 0);
				x += this.m_contentsOneWidth;
				x += OBJECT_DEFF;
			}
		}
		// Removes the trailing overlap and adds right padding. With two panels (width 400,
		// viewport 1280): x is 1086.4 after the loop, 1163.2 after the subtraction, and the
		// content width is 1603.2.
		x -= OBJECT_DEFF;
		x += this.eScrollRectTransform.sizeDelta.x / 2.0f - this.m_contentsOneWidth / 2.0f;
		this.eScrollRect.content.sizeDelta = new Vector2( x, this.eScrollRect.content.sizeDelta.y);
		// Resets the scroll so that scrollNo below is measured from the first slot.
		this.eScrollRect.content.anchoredPosition3D = new Vector3( 0, 0, 0);
		this.eScrollRect.velocity = new Vector2( 0, 0 );

		// 背景画像
		bool isEnd = false;
		// Loads the row background from its asset bundle. The old texture moves to the fade image
		// and BgFadeOut cross-fades them.
		if( bgTextureName.Length > 0 && AssetBundleLoader.mInstance)
		{
			// ファイル名
			string fileName = StringUtility.Format( CareerAreaSelect.IMAGE_ASSET_BUNDLE_FILE_NAME, bgTextureAssetbundleNo );

			if( AssetBundleLoader.mInstance.IsExistFile( fileName ) )
			{
				AssetBundle assetBundle = AssetBundleLoader.mInstance.LoadAssetBundleFromLocal( fileName );
				if( assetBundle != null )
				{
					//アイコン用テクスチャをロードする
					int anisoLevel = this.eImageBg.texture.anisoLevel;
					Texture2D assetTexture = assetBundle.LoadAsset( bgTextureName, typeof(Texture2D) ) as Texture2D;
					if( assetTexture != null )
					{
						assetTexture.anisoLevel = anisoLevel;

						this.eImageFadeBg.texture = this.eImageBg.texture;
						this.eImageBg.texture = assetTexture;
						// On a forward move, the texture that was showing before this row is
						// cached under this row's slot. The chosen name is also stored in
						// mLeagueBgName.
						if( !m_isBack )
						{
							m_texture[(int)bgPattern] = this.eImageFadeBg.texture;
							CareerDataManager.Instance.mLeagueBgName = bgTextureName;
						}
						isEnd = true;

						eBgAnim.enabled = true;
						eBgAnim.Play( BG_FADE_OUT_ANIMATION_NAME );
						eBgAnimCtrl.m_IsFinish = false;
					}
				}
			}
		}
		// Going back with no bundle background loaded, the cached texture for this row's slot is
		// restored with the same fade.
		if( m_isBack && !isEnd )
		{
			Texture texture = null;
			texture = m_texture[(int)bgPattern];
			if( texture != null )
			{
				this.eImageFadeBg.texture = this.eImageBg.texture;
				this.eImageBg.texture = texture;

				eBgAnim.enabled = true;
				eBgAnim.Play( BG_FADE_OUT_ANIMATION_NAME );
				eBgAnimCtrl.m_IsFinish = false;
			}
		}
		// Only the one rebuild after a BACK uses the flag.
		m_isBack = false;

		// Scrolls so that slot scrollNo is centred: a stride of 323.2 and scrollNo 2 give x =
		// -646.4.
		if( scrollNo != 0 )
		{
			float moveX = -(m_contentsOneWidth + OBJECT_DEFF ) * scrollNo;
			this.eScrollRect.content.anchoredPosition3D = new Vector3( moveX, 0, 0);
		}

		// ページ番号の初期化
		panelPageUpdate();

		// チュートリアル用カーソル表示
		tutorialDispTapCursor();
	}

	//---------------------------------.
	// チュートリアル用カーソル表示.
	void tutorialDispTapCursor()
	{
		// Before the compulsory tutorial ends, the tap icon goes on the first active panel in list
		// order whose m_IsEnable is false. Difficulty rows get no cursor.
		switch( m_type )
		{
		case Type.SELECT:
			bool isTutorial = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" );
			if( !isTutorial )
			{
				foreach ( AreaObject obj in m_objectList )
				{
					if( obj.gameObject.activeSelf )
					{
						AreaObject areaObject = obj;
						if( !areaObject.m_IsEnable ){
							areaObject.SetTapIcon(true);
							break;
						}
					}
				}
			}
			break;
		case Type.NORMAL:
		case Type.EVENT:
			bool isTutorial2 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" );
			if( !isTutorial2 )
			{
				foreach ( AreaObject obj in m_objectList )
				{
					if( obj.gameObject.activeSelf )
					{
						AreaObject areaObject = obj;
						if( !areaObject.m_IsEnable ){
							areaObject.SetTapIcon(true);
							break;
						}
					}
				}
			}
			break;
		case Type.LEAGUE:
			bool isTutorial3 = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COMPULSORY_END" );
			if( !isTutorial3 )
			{
				foreach ( AreaObject obj in m_objectList )
				{
					if( obj.gameObject.activeSelf )
					{
						AreaObject areaObject = obj;
						if( !areaObject.m_IsEnable ){
							areaObject.SetTapIcon(true);
							break;
						}
					}
				}
			}
			break;
		}
	}

	//---------------------------------.
	/// 焦点移動するIDを取得する.
	int getForcusNo( int id, int addId )
	{
		int no = 0;

		// Sorts the shared list by id, descending, and counts the in-use panels before id,
		// skipping the new panel. With ids 5, 4, 2 and new id 3, id 2 gives 2.
		m_objectList.Sort((AreaObject a, AreaObject b) => { return b.GetId() - a.GetId(); });
		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse || obj.GetId() == addId ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.GetId() == id )
			{
				break;
			}
			no++;
		}

		if( no < 0 )
		{
			no = 0;
		}

		return no;
	}


	//---------------------------------
	/// <summary>
	/// ＵＩ更新処理（対象の大きさを変える）
	/// </summary>
	void panelUpdate()
	{
		// 画面中央
		float centerX = -this.eScrollRect.content.anchoredPosition3D.x;

		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.IsStateNone() )
			{
				RectTransform rectTransform = obj.eRectTransform;
				float posX = rectTransform.localPosition.x;
				posX -= this.eScrollRectTransform.sizeDelta.x / 2.0f - this.m_contentsOneWidth / 2.0f;

				// The panel is big while the scroll offset lies within half its width plus half
				// OBJECT_DEFF of that point. A half width of 200 gives ±161.6.
				if( centerX >= posX - ( areaObject.GetHalfWidth() + OBJECT_DEFF / 2.0f )
						&& centerX < posX + ( areaObject.GetHalfWidth() + OBJECT_DEFF / 2.0f ) )
				{
					areaObject.SetBigPanel();
				}
				else
				{
					areaObject.SetSmallPanel();
				}
			}
		}

		// パネルの表示非表示
		panelAlphaProc();

		// ページ番号の変更
		panelPageUpdate();
	}

	//---------------------------------
	/// <summary>
	/// パネルの表示非表示
	/// </summary>
	void panelAlphaProc()
	{
		if( this.eScrollRect != null )
		{
			foreach ( AreaObject obj in m_objectList )
			{
				if( !obj.mIsUse ){ continue; }

				// A panel is hidden once its x passes the scroll offset minus half the viewport
				// and the margin on the left, or the scroll offset plus the viewport and the
				// margin on the right. Hidden panels get MoveWidth before they are switched off.
				if( -eScrollRect.content.anchoredPosition.x - this.eScrollRectTransform.sizeDelta.x / 2.0f - DISABLE_WIDTH_SIZE
					> obj.GetPosX() )
				{
					if( obj.gameObject.activeSelf )
					{
						obj.MoveWidth();
						obj.SetOnOff( false );
					}
				}
				else if( -eScrollRect.content.anchoredPosition.x + this.eScrollRectTransform.sizeDelta.x + DISABLE_WIDTH_SIZE
							< obj.GetPosX() )
				{
					if( obj.gameObject.activeSelf )
					{
						obj.MoveWidth();
						obj.SetOnOff( false );
					}
				}
				else
				{
					if( !obj.gameObject.activeSelf )
					{
						obj.SetOnOff( true );
					}
				}
			}
		}
	}

	//---------------------------------.
	/// 状態管理.
	void inUpdate()
	{

		// Returns each frame until the scroll animation has finished and every active panel is
		// idle with its animation done.
		if( this.e_ScrollAnimCtrl.m_IsFinish )
		{
			foreach ( AreaObject obj in m_objectList )
			{
				if( !obj.gameObject.activeSelf ){ continue; }

				AreaObject areaObject = obj;

				if( !areaObject.IsStateNone() )
				{
					return;
				}
				else if( !areaObject.IsAnimeFinish() ){
					return;
				}
			}

			// With nothing to reveal, the row becomes interactive. Otherwise taps stay blocked and
			// ADD_WAIT starts the first reveal after 0.3 s.
			if( !m_isAddAnimation && m_addAnimeCnt <= 0 )
			{
				m_state = m_nextState;
				if( eRaycaster != null ) eRaycaster.enabled = true;

				// チュートリアルの時用の処理
				TutorialManager.GetInstance().EndMask();
			}
			else
			{
				if( eRaycaster != null ) eRaycaster.enabled = false;
				m_state = State.ADD_WAIT;
				m_waitTime = WAIT_TIME;

				// チュートリアルの時用の処理
				TutorialManager.GetInstance().SetMaskClear( 0, 0, 0, 0 );
			}

			eBgAnim.enabled = true;
			eBgAnim.Play( WAIT_ANIMATION_NAME );
			eBgAnimCtrl.m_IsFinish = false;

			// m_state has already changed, so these tutorial steps run only when no reveal is
			// pending. On the category row the emphasis is dropped until match 1 ends and in the
			// windows between matches 1 and 2 and between matches 2 and 3.
			if( m_state == State.AREA_TYPE )
			{
				bool isMatch = false;

				isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_1_END" );
				if( !isMatch )
				{
					m_emphasisObject = null;
				}
				else
				{
					isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_1_END" );
					isMatch &= !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_2_END" );
					if( isMatch )
					{
						m_emphasisObject = null;
					}
					else
					{
						isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_2_END" );
						isMatch &= !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_3_END" );
						if( isMatch )
						{
							m_emphasisObject = null;
						}
					}
				}
			}
			else if( m_state == State.NORMAL_AREA )
			{
				bool isMatch = false;

				isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_1_END" );
				if( !isMatch )
				{
					// Before match 1 ends, the normal area with id 1 is emphasised and the
					// tutorial dialog is shown. The dialog's close handler passes it to
					// TutorialManager.SetButton.
					foreach ( AreaObject obj in m_objectList )
					{
						if( obj.mIsUse && obj.GetId() == 1 )
						{
							m_emphasisObject = obj.eBgImage.gameObject;
						}
					}
					// 二重表示しないようにする。
					tutorialMessage();
				}
				else
				{
					isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
					
					// エリア個別画面のガイダンス終了
					bool isGuideEnd = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag( "career_guide_end" );
					
					// After the excellence step the first-time guide is shown until its close
					// handler sets the career_guide_end flag, so it appears once.
					if( isMatch && !isGuideEnd )
					{
						// 追加分
						tutorialMessageFirst();
					}
				}
			}
			else if( m_state == State.LEAGUE )
			{
				bool isMatch = false;

				isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_1_END" );
				if( !isMatch )
				{
					// Before match 1 ends, the league panel stored in m_emphasisObject is
					// emphasised.
					TutorialManager.GetInstance().SetButton( m_emphasisObject, true );
				}
				else
				{
					isMatch = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
					
					// エリア個別画面のガイダンス終了
					bool isGuideEnd = SaveDataManager.Data.m_TutorialEventData.GetFirstFlag( "career_guide_end" );
					if( isMatch && !isGuideEnd )
					{
						// 追加分
						tutorialMessageFirst();
					}
				}
			}
		}

	}

	//---------------------------------
	/// タイトル名を差し替え
	void setTitleNameChange( TitleName title )
	{
		// Resolves the title text through TITLE_NAME_TBL, indexed by TitleName.
		this.eTitleNameText.text = TextDataManager.Change( TITLE_NAME_TBL[(int)title] );
	}

	//---------------------------------.
	/// <summary>
	/// 消滅演出
	/// </summary>
	void outUpdate()
	{
		// Once the Out animation finishes, the In animation starts and the row is rebuilt for
		// m_nextType in the same frame. The panel count comes from that type's data list.
		if( this.e_ScrollAnimCtrl.m_IsFinish )
		{
			SetAnimation( IN_ANIMATION_NAME );
			if( eRaycaster != null ) eRaycaster.enabled = false;
			m_state = State.IN;
			switch( m_nextType )
			{
			case Type.SELECT:
				{
					// カテゴリ選択
					const int num = 2;	// ノーマルとイベントカテゴリだけOPEN
					changeScrollObject( num );
					setTitleNameChange( TitleName.CATEGORY );
				}
				break;

			case Type.NORMAL:
				{
					// エリア一覧
					CareerAreasData[] areaData = getSeasonData( (int)CareerAreaSelect.AreaType.NORMAL );
					changeScrollObject( areaData.Length );
					setTitleNameChange( TitleName.AREA );
				}
				break;

			case Type.EVENT:
				{
						// エリア一覧
					CareerAreasData[] areaData = getSeasonData( (int)CareerAreaSelect.AreaType.EVENT );
					changeScrollObject( areaData.Length );
					setTitleNameChange( TitleName.EVENT );
				}
				break;

			case Type.LEAGUE:
				{
					CareerLeaguesData[] leagueData = getLeagueData( m_selectArea.mId );
					changeScrollObject( leagueData.Length );
					setTitleNameChange( TitleName.LEAGUE );
				}
				break;

			case Type.DIFFICULTY:
				{
					// The mode filter is cleared so that getSeasonData returns every normal area
					// before they are grouped into difficulties.
					m_selectModeId = -1;
					CareerDataManager.PanelData[] areaData = getDifficultyData();
					changeScrollObject( areaData.Length );
					setTitleNameChange( TitleName.DIFICULTY );
				}
				break;
			}
		}
	}

	//---------------------------------
	/// <summary>
	/// 追加ウェイト
	/// </summary>
	void addWaitUpdate()
	{
		// Uses unscaled time, so the 0.3 s pause does not depend on Time.timeScale.
		m_waitTime -= Time.unscaledDeltaTime;
		if( m_waitTime < 0.0f )
		{
			m_state = State.ADD_FOCUS;
			this.addObject();

			// Target and velocity for bringing the new slot into view. m_focusNo 2 with a stride
			// of 323.2 gives -646.4, and from x 0 the velocity is -2585.6.
			m_focusPoxX = -( m_contentsOneWidth + OBJECT_DEFF ) * m_focusNo;
			m_focusX = ( this.m_focusPoxX - this.eScrollRect.content.anchoredPosition3D.x ) * FOCUS_MOVE_SPEED;
			this.eScrollRect.velocity = new Vector2( m_focusX, 0 );
		}
	}

	//---------------------------------
	/// <summary>
	/// 焦点を中央に持ってくるアニメーション
	/// </summary>
	void addFocusUpdate()
	{
		bool isEnd = true;
		// The sign of m_focusX gives the direction of travel. The move ends once the content is
		// within one unit of the target or has passed it.
		if( m_focusX > 0 )
		{
			if( eScrollRect.content.anchoredPosition3D.x < m_focusPoxX - 1.0f ){
				isEnd = false;
			}
		}
		else
		{
			if( eScrollRect.content.anchoredPosition3D.x > m_focusPoxX + 1.0f ){
				isEnd = false;
			}
		}
		if( isEnd )
		{
			m_state = State.ADD_MOVE;
			// Snaps to the exact target and starts the neighbours' slide.
			this.eScrollRect.velocity = new Vector2( 0, 0 );
			this.eScrollRect.content.anchoredPosition3D = new Vector3( m_focusPoxX, 0, 0);

			foreach( AreaObject areaObject in m_moveAreaObjList )
			{
				areaObject.StartMove();
			}
		}
		else
		{
			// The velocity is applied again every frame, so it stays constant instead of decaying.
			this.eScrollRect.velocity = new Vector2( m_focusX, 0 );
		}
	}

	//----------------------------------------------------------------------.
	/// <summary>
	/// 焦点を中央に持ってくるアニメーション
	/// </summary>
	void selectFocusUpdate()
	{
		bool isEnd = true;
		if( m_focusX > 0 )
		{
			if( eScrollRect.content.anchoredPosition3D.x < m_focusPoxX - 1.0f ){
				isEnd = false;
			}
		}
		else
		{
			if( eScrollRect.content.anchoredPosition3D.x > m_focusPoxX + 1.0f ){
				isEnd = false;
			}
		}
		if( isEnd )
		{
			// Restores the saved state before calling the handler, because each handler ignores
			// taps outside its own interactive state.
			m_state = m_nextState;

			if( m_callback != null )
			{
				// Replays the stored tap once. The handler now sees the panel centred and acts on
				// it.
				m_callback( this.m_selectFocusParam );
				m_callback = null;
			}
			this.eScrollRect.velocity = new Vector2( 0, 0 );
			this.eScrollRect.content.anchoredPosition3D = new Vector3( m_focusPoxX, 0, 0);

			foreach( AreaObject areaObject in m_moveAreaObjList )
			{
				areaObject.StartMove();
			}
		}
		else
		{
			this.eScrollRect.velocity = new Vector2( m_focusX, 0 );
		}
	}

	//---------------------------------
	/// <summary>
	/// 移動のアニメーション
	/// </summary>
	void addMoveUpdate()
	{
		// Waits until every shifted panel is idle or inactive, then scales in the new panel.
		bool isMoveEnd = true;
		foreach( AreaObject areaObject in m_moveAreaObjList )
		{
			if( !areaObject.IsStateNone() && areaObject.gameObject.activeSelf )
			{
				isMoveEnd = false;
				break;
			}
		}
		if( isMoveEnd )
		{
			m_state = State.ADD_SCALE;
			m_moveAreaObjList.Clear();
			m_scaleAreaObj.StartScale();
		}
	}

	//---------------------------------
	/// <summary>
	/// 拡大のアニメーション
	/// </summary>
	void addScaleUpdate()
	{
		// After the scale ends, a secretary dialog announces the new area, league or function with
		// the panel name. ADD_SECRETARY then idles until the dialog closes.
		if( m_scaleAreaObj.IsStateNone() )
		{
			// 追加メッセージ
			string scale = string.Empty;
			switch( m_type )
			{
			case Type.NORMAL:
			case Type.EVENT:
				scale = GameStateManager.GetAssistantMessage( "MSG_AREA_S_AREAOPEN" );
				scale = StringUtility.Format( scale, m_scaleAreaObjName );
				break;
			case Type.LEAGUE:
				scale = GameStateManager.GetAssistantMessage( "MSG_LEAGUE_S_LEAGUEOPEN" );
				scale = StringUtility.Format( scale, m_scaleAreaObjName );
				break;
			case Type.DIFFICULTY:
				scale = GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_OPENFUNCTION" );
				scale = StringUtility.Format( scale, m_scaleAreaObjName );
				break;
			}
			DialogManager.mInstance.CallSecretaryDialog(
				TextDataManager.Change("MSG_TOP_S_ADVICE"),
				scale,
				( Dialog dialog , int result ) =>
				{
					// Each closed dialog counts one reveal as done. The row becomes interactive at
					// zero, or else ADD_WAIT starts the next reveal.
					m_addAnimeCnt--;
					if( m_addAnimeCnt <= 0 )
					{
						m_state = m_nextState;
						m_isAddAnimation = false;
						if( eRaycaster != null ) eRaycaster.enabled = true;

						// チュートリアルの時用の処理
						TutorialManager.GetInstance().EndMask();
					}
					else
					{
						m_state = State.ADD_WAIT;
						m_waitTime = WAIT_TIME;	//.
					}

					// モデルのアニメーションが終わったフラグを立てる
					System.Collections.Generic.List<CareerDataManager.PanelData> dataList = null;
					// Clears isAdd on the matching response entry, so the panel is not revealed
					// again and later rebuilds show it normally.
					switch( m_type )
					{
					case Type.NORMAL:
					case Type.EVENT:
						if( m_type == Type.NORMAL )
						{
							dataList = CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas;
						}
						else
						{
							dataList = CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas;
						}
						break;
					case Type.LEAGUE:
						dataList = CareerDataManager.Instance.mAreaStatusResponse.leagues;
						break;
					case Type.DIFFICULTY:
						dataList = CareerDataManager.Instance.mDifficultyDataList;
						break;
					}
					if( dataList != null )
					{
						foreach( CareerDataManager.PanelData data in dataList )
						{
							if( this.m_scaleAreaObj.GetId() == data.id )
							{
								data.isAdd = false;
								break;
							}
						}
					}
					m_scaleAreaObj = null;
				},
				false,
				false
				);

			m_state = State.ADD_SECRETARY;
		}
	}

	//---------------------------------
	/// <summary>
	/// オブジェクトの移動
	/// </summary>
	void changeObject( Type type )
	{
		// Forward moves push the current type, record the target type and state, and start the Out
		// animation with taps blocked.
		switch( type )
		{
		case Type.NORMAL:
		case Type.EVENT:
		case Type.LEAGUE:
		case Type.DIFFICULTY:
			m_prevType.Add(m_type); 
			m_type = type;
			m_nextType = type;
			m_state = State.OUT;
			switch( type )
			{
			case Type.NORMAL:
				m_nextState = State.NORMAL_AREA;
				break;
			case Type.EVENT:
				m_nextState = State.EVENT_AREA;
				break;
			case Type.LEAGUE:
				m_nextState = State.LEAGUE;
				break;
			case Type.DIFFICULTY:
				m_nextState = State.DIFFICULTY_SELECT;
				break;
			}
			SetAnimation( OUT_ANIMATION_NAME );
			if( eRaycaster != null ) eRaycaster.enabled = false;
			break;

		// BACK makes the last stack entry both current and target. For example, from the league
		// row with the stack [SELECT, NORMAL], m_type becomes NORMAL, m_nextState becomes
		// NORMAL_AREA and the stack becomes [SELECT]. The stack must not be empty here.
		case Type.BACK:
			m_isBack = true;
			m_type = m_prevType[m_prevType.Count-1];
			m_nextType = m_prevType[m_prevType.Count-1];
			m_state = State.OUT;
			// A LEAGUE entry has no case here, so m_nextState keeps its previous value.
			switch( m_prevType[m_prevType.Count-1] )
			{
			case Type.SELECT:
				m_nextState = State.AREA_TYPE;
				break;
			case Type.NORMAL:
				m_nextState = State.NORMAL_AREA;
				break;
			case Type.EVENT:
				m_nextState = State.EVENT_AREA;
				break;
			case Type.DIFFICULTY:
				m_nextState = State.DIFFICULTY_SELECT;
				break;
			}
			// List.Remove deletes the first entry equal to m_type.
			m_prevType.Remove( m_type );
			SetAnimation( OUT_ANIMATION_NAME );
			if( eRaycaster != null ) eRaycaster.enabled = false;
			break;
		}
	}

	//---------------------------------
	/// <summary>
	/// エリアオブジェクトをクリアする
	/// </summary>
	void clearObject()
	{
		// Deactivates every pooled panel and resets the content width to 0 before a rebuild.
		foreach ( AreaObject obj in m_objectList )
		{
			obj.SetActive( false );
		}
		this.eScrollRect.content.sizeDelta = new Vector2( 0, this.eScrollRect.content.sizeDelta.y);
	}

	//---------------------------------
	void Update()
	{
		switch( m_state )
		{
		// initProc always changes m_state, so it runs once.
		case State.INIT:
			initProc();
			break;
		case State.WAIT:
			break;
		case State.AREA_TYPE:
			{
				// バックキー対応
				BackButtonManager.Instance.BackButtonProc(this.gameObject);

				panelUpdate();
			}
			break;
		case State.DIFFICULTY_SELECT:
			{
				// バックキー対応
				BackButtonManager.Instance.BackButtonProc(this.gameObject);

				panelUpdate();
			}
			break;

		case State.NORMAL_AREA:
			{
				// バックキー対応
				BackButtonManager.Instance.BackButtonProc(this.gameObject);

				// 見栄えの演出
				panelUpdate();
			}
			break;

		case State.EVENT_AREA:
			{
				// バックキー対応
				BackButtonManager.Instance.BackButtonProc(this.gameObject);

				// 見栄えの演出
				panelUpdate();
			}
			break;

		case State.LEAGUE:
			// While master data setup is pending, the league row takes no input.
			if( masterSetupUpdateProc() ){
				return;
			}

			// バックキー対応
			BackButtonManager.Instance.BackButtonProc(this.gameObject);

			// 見栄えの演出
			panelUpdate();
			break;

		case State.IN:
			{
				this.inUpdate();

				// 見栄えの演出
				panelUpdate();
			}
			break;

		case State.OUT:
			this.outUpdate();
			break;

		// The tutorial tap cursor is refreshed while reveals are queued.
		case State.ADD_WAIT:
			{
				this.addWaitUpdate();

				// 見栄えの演出
				panelUpdate();

				// セレクトのチュートリアル用
				tutorialDispTapCursor();
			}
			break;

		case State.ADD_FOCUS:
			// 追加するオブジェクトを前に持ってくる
			this.addFocusUpdate();

			// 見栄えの演出
			panelUpdate();
			break;

		// panelUpdate is skipped here, so panel sizes are not recomputed while neighbours slide.
		case State.ADD_MOVE:
			this.addMoveUpdate();
			break;

		case State.ADD_SCALE:
			this.addScaleUpdate();

			// 見栄えの演出
			panelUpdate();
			break;

		// Waits for the reveal dialog's callback to change the state.
		case State.ADD_SECRETARY:
			break;

		case State.SELECT_FOCUS:
			// 拡大するオブジェクトを中央に持ってくる
			this.selectFocusUpdate();

			panelUpdate();
			break;
		}
	}

	//---------------------------------
	/// <summary>
	/// ノーマル・イベントエリアの切り替え
	/// </summary>
	public void OnButtonClickAreaChange()
	{
		// Only on area rows. The normal row switches to the event row only when no normal areas
		// remain, and the event row always switches to the normal row.
		if( m_state != State.NORMAL_AREA && m_state != State.EVENT_AREA ){
			return;
		}
		switch( m_type )
		{
		case Type.NORMAL:
			{
				CareerAreasData[] areaData = getSeasonData( (int)CareerAreaSelect.AreaType.NORMAL );
				if( areaData.Length <= 0 )
				{
					changeObject(Type.EVENT);
				}
			}
			break;

		case Type.EVENT:
			changeObject(Type.NORMAL);
			break;
		}
	}

	//---------------------------------
	/// <summary>
	/// ヘルプボタン
	/// </summary>
	public void OnButtonClickHelp()
	{
		// Every row except the league row uses the same help page.
		HelpDefine.HelpID helpID = HelpDefine.HelpID.top;
		switch( m_type )
		{
		case Type.SELECT:
		case Type.NORMAL:
		case Type.EVENT:
		case Type.DIFFICULTY:
			helpID = HelpDefine.HelpID.help_47;
			break;
		case Type.LEAGUE:
			helpID = HelpDefine.HelpID.help_50;
			break;
		}
		StartCoroutine( HelpWindowManager.mInstance.Open( helpID ));
	}

	//---------------------------------
	/// スクロールのアニメーション
	public void SetAnimation( string str )
	{
		// Starts the same animation on the scroll area and on each active panel, and resets the
		// finish flag that inUpdate and outUpdate poll.
		e_ScrollAnim.enabled = true;
		e_ScrollAnim.Play(str);
		e_ScrollAnimCtrl.m_IsFinish = false;

		foreach ( AreaObject obj in m_objectList )
		{
			if( obj.gameObject.activeSelf )
			{
				AreaObject areaObject = obj;
				areaObject.SetAnimation( str );
			}
		}
	}

	//---------------------------------
	/// <summary>
	/// クリックされたらアニメーションして対応する処理を実施
	/// </summary>
	public void OnButtonClickSelect( AreaObject.AreaParam param )
	{
		// Ignores taps during transitions and animations, because they arrive only through the
		// category row's state.
		if( param == null ){
			return;
		}

		if( m_state != State.AREA_TYPE )	// 画面遷移中だったら
		{
			return;
		}


		int no = 0;
		AreaObject clickObj = null;
		// Sorts by x, so no becomes the tapped panel's slot index counted over in-use panels.
		this.m_objectList.Sort((AreaObject a, AreaObject b) => { return (int)a.eRectTransform.anchoredPosition.x - (int)b.eRectTransform.anchoredPosition.x; });
		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.GetId() == param.mId )
			{
				clickObj = areaObject;
				break;
			}
			no++;
		}
		if( clickObj == null ) return;

		// A tap on a small panel only scrolls it to the centre. SELECT_FOCUS then calls this
		// handler again.
		if( clickObj.GetIsSmall() )
		{
			// 焦点の位置調整
			this.setFocusParam( param, no );
			m_callback = new Callback( OnButtonClickSelect );
			return;
		}

		// Remembers and saves the category, then asks for career stats. callbackMessageStart
		// decides which row or league to open.
		CareerDataManager.Instance.mSelectTypeNo = param.mId;
		SaveDataManager.Data.career_select_type = CareerDataManager.Instance.mSelectTypeNo;
		m_selectModeIdCursor = -1;
		BellevoFlurryManager.FlurryLogEventCareer( SaveDataManager.Data.career_select_type );
		Sound.PlayDecideSE();

		new Network.MessageGetCareerStats( this.callbackMessageStart, null ).Send();

	}

	public void OnButtonClickDifficulty( AreaObject.AreaParam param )
	{
		if( param == null ){
			return;
		}

		if( m_state != State.DIFFICULTY_SELECT )	// 画面遷移中だったら
		{
			return;
		}


		int no = 0;
		AreaObject clickObj = null;
		this.m_objectList.Sort((AreaObject a, AreaObject b) => { return (int)a.eRectTransform.anchoredPosition.x - (int)b.eRectTransform.anchoredPosition.x; });
		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.GetId() == param.mId )
			{
				clickObj = areaObject;
				break;
			}
			no++;
		}
		if( clickObj == null ) return;

		if( clickObj.GetIsSmall() )
		{
			// 焦点の位置調整
			this.setFocusParam( param, no );
			m_callback = new Callback( OnButtonClickDifficulty );
			return;
		}

		// Category 1 opens the normal area row and 2 the event row. The mode filter is set before
		// the rebuild runs in outUpdate on a later frame.
		switch( CareerDataManager.Instance.mSelectTypeNo )
		{
		case 1:
			this.changeObject(Type.NORMAL);
			break;
		case 2:
			this.changeObject(Type.EVENT);
			break;
		}

		m_selectModeId = param.mId;
		m_selectModeIdCursor = param.mId;
		Sound.PlayDecideSE();

	}

	/// <summary>
	/// エリアのクリックされたらアニメーションして対応する処理を実施
	/// </summary>
	public void OnButtonClickArea( AreaObject.AreaParam param )
	{
		// Only area rows accept the tap. The tapped panel is located and centred in the same way
		// as in OnButtonClickSelect.
		if( param == null ){
			return;
		}

		switch( m_state )
		{
		case State.NORMAL_AREA:
		case State.EVENT_AREA:
			break;
		default:
			return;
		}

		int no = 0;
		AreaObject clickObj = null;
		this.m_objectList.Sort((AreaObject a, AreaObject b) => { return (int)a.eRectTransform.anchoredPosition.x - (int)b.eRectTransform.anchoredPosition.x; });
		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.GetId() == param.mId )
			{
				clickObj = areaObject;
				break;
			}
			no++;
		}
		if( clickObj == null ) return;

		if( clickObj.GetIsSmall() )
		{
			this.setFocusParam( param, no );
			m_callback = new Callback( OnButtonClickArea );
			return;
		}

		// The GetAreaStats reply in callbackMessage switches to the league row for this area.
		m_selectArea = param;
		new Network.MessageGetAreaStatus( this.callbackMessage, param.mId ).Send();

		Sound.PlayDecideSE();
	}

	//---------------------------------
	/// <summary>
	/// TOPに戻る
	/// </summary>
	public void OnButtonClickBack()
	{
		// Back is allowed only in interactive states, so it cannot interrupt a transition or
		// reveal.
		switch( m_state )
		{
		case State.AREA_TYPE:		// 一つ前が表示できる状態に入っている
		case State.DIFFICULTY_SELECT:
		case State.NORMAL_AREA:
		case State.EVENT_AREA:
		case State.LEAGUE:
			break;
		default:
			return;
		}
		changeObject(Type.BACK);
	}

	/// <summary>
	/// エリアのクリックされたらアニメーションして対応する処理を実施
	/// </summary>
	public void OnButtonClickLeague( AreaObject.AreaParam param )
	{
		// 画面遷移中だったら(エリア状態かどうか)
		if( m_state != State.LEAGUE )
		{
			return;
		}

		// タップしたオブジェクトが非アクティブ状態であれば処理しない
		int no = 0;
		AreaObject clickObj = null;
		this.m_objectList.Sort((AreaObject a, AreaObject b) => { return (int)a.eRectTransform.anchoredPosition.x - (int)b.eRectTransform.anchoredPosition.x; });
		foreach ( AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			AreaObject areaObject = obj;
			if( areaObject.GetId() == param.mId )
			{
				clickObj = areaObject;
				break;
			}
			no++;
		}
		if( clickObj == null ) return;

		// タップしたオブジェクトがセンターにいなかったら、センターにきてもらう
		if( clickObj.GetIsSmall() )
		{
			this.setFocusParam( param, no );
			m_callback = new Callback( OnButtonClickLeague );
			return;
		}


		bool isTutoCnt = false;
		// リーグ未選択で1回でも本登録したか？
		bool isTutoGet = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SAVE_USER_TEAM_1" );
		// isTutoCnt is passed as the dialog's last argument while no user team has been saved.
		if( !isTutoGet ){
			isTutoCnt = true;
		}

		m_selectLeague = param;

		// リーグ説明
		CareerLeaguesData data = DataBase.ManagerBase<CareerLeaguesDataManager, CareerLeaguesData>.Get( m_selectLeague.mId );
		if( data != null )
		{
			string text = string.Empty;
			// Leagues with a regulation use the second message, which is formatted with the league
			// name and the regulation name. Without regulation data the text stays unformatted.
			if( data.regulation_id != 0 )
			{
				text = "MSG_LEAGUE_D_PARTICIPATION02";
			}
			else
			{
				text = "MSG_LEAGUE_D_PARTICIPATION01";
			}
			text = TextDataManager.Change( text );

			if( data.regulation_id != 0 )
			{
				RegulationData regulationData = DataBase.ManagerBase<RegulationDataManager, RegulationData>.Get( data.regulation_id );
				if( regulationData != null ){
					text = StringUtility.Format( text, param.mName, regulationData.name );
				}
			}
			else
			{
				text = StringUtility.Format( text, param.mName );
			}


			DialogManager.mInstance.CallAppliDialogBase(text,
				BaseDialog.ButtonType.YesNoClose,
				( Dialog dialog , int result ) =>
				{
				    // Yes registers the entry through SaveEntryLeague. Any other answer emphasises
				    // the league panel again while match 1 is unfinished.
				    if( result == (int)BaseDialog.Result.Yes )
					{
						new Network.MessageSaveEntryLeague( this.callbackMessage, param.mId , SceneDefine.m_MasterCheckList[32] ).Send();

						// 強調対象破棄（最初のイベントエリアの選択）
						m_emphasisObject = null;
					}
					else
					{
						if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_MATCH_1_END" ) )
						{
							TutorialManager.GetInstance().SetButton( m_emphasisObject, true );
						}
					}
				},
				true,
				null,
				isTutoCnt
				);
			// The decision sound plays only when league master data exists.
			Sound.PlayDecideSE();
		}
	}

	//---------------------------------
	/// <summary>
	/// 残りのシーズンデータ
	/// helpフラグを立てているのがあれば、そこから落としていく
	/// </summary>
	/// <returns>The area data.</returns>
	CareerAreasData[] getSeasonData( int type )
	{
		// Returns the areas of one type that can be shown now. Normal areas are first filtered by
		// m_selectModeId when it is not -1.
		CareerAreasData[] dataArray = CareerAreasDataManager.MakeList( type );

		List<CareerAreasData> setList = new List<CareerAreasData>();
		for( int i=0 ; i<dataArray.Length ; ++i)
		{
			if( type == (int)AreaType.NORMAL && m_selectModeId != -1 && dataArray[i].career_mode_id != m_selectModeId ){
				continue;
			}

			// Areas without unlock evaluations are always included.
			if( dataArray[i].unlock_area_evaluations == null )
			{
				// 条件に使われたことがないエリアはリストに入れるだけ
				setList.Add( dataArray[i] );
				continue;
			}

			// An area with evaluations is included only when at least one open area appears in its
			// unlock list and none of the matching ones has clear 0. With the unlock list {10,
			// 11}, where 10 is cleared and 11 is not, it is excluded.
			bool rep = true;
			List<CareerDataManager.PanelData> clearList = null;
			if( type == (int)AreaType.NORMAL )
			{
				clearList = CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas;
			}
			else if( type == (int)AreaType.EVENT )
			{
				clearList = CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas;
			}

			// 条件に使われているエリアの最初が最終エリアになることがあるため、フラグを立てる。
			// 最後の確認でフラグがあったら出現させる
			bool isSelect = false;
			if( clearList != null ) {
				// An empty open list excludes every area that has evaluations. A type other than 1
				// or 2 leaves clearList null, and isSelect false excludes them too.
				if( clearList.Count == 0 )
				{
					rep = false;
				}
				foreach( CareerDataManager.PanelData data in clearList )
				{
					// 条件内の判定を行う
					foreach( UnlockAreaEvaluations unlockData in dataArray[i].unlock_area_list )
					{
						if( unlockData.career_area_id == data.id )
						{
							isSelect = true;
							if( data.clear == 0 )
							{
								rep = false;
								break;
							}
						}
					}
					if( !rep ){
						break;						// [完了]でなかったらそれ以前のリストに入れない
					}
				}
			}

			// 条件を満たしている、かつ条件で使われているエリアの最終エリアである事があるためフラグを立てる
			// 最後の確認でフラグがあったら出現させる
			if( rep && isSelect )
			{
				// trueで修了ならリストに追加
				setList.Add( dataArray[i] );
			}
		}

		return setList.ToArray();
	}

	//---------------------------------
	/// <summary>
	/// 残り配列の中にシーズンがあるか
	/// </summary>
	bool isCareerSeasonDataId( CareerAreasData[] data, int id )
	{
		// Linear search by id. It returns false for an empty array.
		bool is_same_id = false;
		for( int i=0 ; i<data.Length ; ++i )
		{
			if( data[i].id == id )
			{
				is_same_id = true;
				break;
			}
		}

		return is_same_id;
	}

	//---------------------------------
	/// <summary>
	/// 残り配列の中にリーグがあるか
	/// </summary>
	bool isCareerLeagueDataId( CareerLeaguesData[] data, int id )
	{
		bool is_same_id = false;
		for( int i=0 ; i<data.Length ; ++i )
		{
			if( data[i].id == id )
			{
				is_same_id = true;
				break;
			}
		}

		return is_same_id;
	}

	//---------------------------------
	/// <summary>
	/// 残り配列の中に難易度があるか
	/// </summary>
	bool isCareerDifficultyDataId( CareerDataManager.PanelData[] data, int id )
	{
		bool is_same_id = false;
		for( int i=0 ; i<data.Length ; ++i )
		{
			if( data[i].id == id )
			{
				is_same_id = true;
				break;
			}
		}

		return is_same_id;
	}

	//---------------------------------
	/// レスポンスの配列から一個情報取ってきてしまうやつ
	CareerDataManager.PanelData getResponseSeasonData(int id)
	{
		// 開始時のエリア
		CareerDataManager.PanelData setData = null;
		// Normal open areas are searched before event open areas, and null is returned when
		// neither has the id.
		foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas )
		{
			if( data.id == id )
			{
				setData = data;
				break;
			}
		}

		if( setData == null )
		{
			foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas )
			{
				if( data.id == id )
				{
					setData = data;
					break;
				}
			}
		}
		return setData;
	}

	//---------------------------------
	/// <summary>
	/// モード選択しているかどうか
	/// </summary>
	public bool IsAddDificulty()
	{
		// Only the normal category has difficulties. True when any difficulty entry still waits to
		// be revealed.
		bool isAdd = false;

		// 通常で判定
		if( CareerDataManager.Instance.mSelectTypeNo == 1 )
		{
			foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mDifficultyDataList )
			{
				if( data.isAdd )
				{
					isAdd = true;
					break;
				}
			}
		}
		return isAdd;
	}

	//---------------------------------
	/// <summary>
	/// 除外したエリアの数だけ回す
	/// </summary>
	/// <returns>The area data.</returns>
	CareerDataManager.PanelData[] getDifficultyData()
	{
		// 残りのノーマルシーズン
		CareerAreasData[] dataArray = this.getSeasonData((int)CareerAreaSelect.AreaType.NORMAL);

		// 被ってるやつを外す
		List<CareerDataManager.PanelData> setDataList = new List<CareerDataManager.PanelData>();
		// Builds one entry per distinct career_mode_id among the remaining normal areas, in
		// first-seen order. Ids are positional: modes 3, 3, 5 give id 1 for mode 3 and id 2 for
		// mode 5.
		foreach( CareerAreasData data in dataArray )
		{
			bool isSet = true;
			foreach( CareerDataManager.PanelData setData in setDataList )
			{
				if( setData.career_mode_id == data.career_mode_id )
				{
					isSet = false;
					break;
				}
			}

			if( isSet  )
			{
				CareerDataManager.PanelData panelData = new CareerDataManager.PanelData();

				// Loads the mode master data when it is empty. A mode missing from it is skipped
				// and uses no id.
				if( 0 >= DataBase.ManagerBase<CareerModesDataManager, CareerModeData>.Count )
				{
					DataBase.ManagerBase<CareerModesDataManager, CareerModeData>.Instance.Load( -1 );
				}
				CareerModeData career_mode_data = DataBase.ManagerBase<CareerModesDataManager, CareerModeData>.Get(data.career_mode_id);
				if( career_mode_data != null )
				{
					// The id is the next position, 1-based.
					panelData.id 							= setDataList.Count + 1;
					panelData.career_mode_id 				= data.career_mode_id;
					panelData.name 							= career_mode_data.name;
					panelData.text 							= career_mode_data.text;
					panelData.panel_image					= career_mode_data.panel_image;
					panelData.panel_image_assetbundle_no 	= career_mode_data.panel_image_assetbundle_no;
					panelData.background_image 				= career_mode_data.background_image;
					panelData.background_assetbundle_no		= career_mode_data.background_image_assetbundle_no;
					panelData.awards 						= null;
					// -1 marks no clear state, as on other non-area panels.
					panelData.clear							= -1;

					setDataList.Add( panelData );
				}
			}
		}

		return setDataList.ToArray();
	}

	//---------------------------------
	/// <summary>
	/// 残りのシーズンデータ
	///  クリアの条件を無視してエリアの対象のリーグを取得する
	/// </summary>
	/// <returns>The area data.</returns>
	CareerLeaguesData[] getLeagueData( int area_id )
	{
		// Returns an area's leagues that can be shown now, regardless of the area's own clear
		// conditions.
		CareerLeaguesData[] dataArray = CareerLeaguesDataManager.MakeList(area_id);

		// 残りのシーズン取ってくる
		List<CareerLeaguesData> setList = new List<CareerLeaguesData>();
		for( int i=0 ; i<dataArray.Length ; ++i)
		{

			// Leagues with no unlocking league are always shown.
			if( dataArray[i].unlock_league_id == 0 )
			{
				// 条件に使われたことがないエリアはリストに入れるだけ
				setList.Add( dataArray[i] );
				continue;
			}

			bool isSelect = false;
			bool rep = true;
			// Otherwise the unlocking league must be in the cached leagues with a non-zero clear
			// state. If it is missing, or the cache is empty, the league is excluded.
			foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
			{
				if( dataArray[i].unlock_league_id == data.id )
				{
					isSelect = true;
					if( data.clear == 0 )
					{
						rep = false;
						break;						// [完了]でなかったらそれ以前のリストに入れない
					}
				}
			}

			if( CareerDataManager.Instance.mAreaStatusResponse.leagues.Count == 0 )
			{
				rep = false;
			}

			// trueで修了ならリストに追加
			if( rep && isSelect )
			{
				setList.Add( dataArray[i] );
			}
		}

		return setList.ToArray();
	}

	//---------------------------------.
	/// フォーカス移動する項目のセット.
	void setFocusParam( AreaObject.AreaParam param, int no )
	{
		// 焦点の位置調整
		m_selectFocusParam = param;
		// Saves the current state in m_nextState so SELECT_FOCUS can return to it. no 3 with a
		// stride of 323.2 targets -969.6; from -323.2 the velocity is -7756.8.
		m_focusNo = no;

		m_nextState = m_state;
		m_state = State.SELECT_FOCUS;

		m_focusPoxX = -( m_contentsOneWidth + OBJECT_DEFF ) * m_focusNo;
		m_focusX = ( m_focusPoxX - this.eScrollRect.content.anchoredPosition3D.x ) * SELECT_FOCUS_MOVE_SPEED;
		this.eScrollRect.velocity = new Vector2( m_focusX, 0 );
	}

	//---------------------------------.
	/// ページ更新.
	void panelPageUpdate()
	{
		// The current page is one plus the index, among in-use panels, of the last active panel
		// that is not small. The total is the number of in-use panels. Four in use with the third
		// one big gives 3 and 4.
		int getNo = 0;
		int maxCnt = 0;

		foreach (AreaObject obj in m_objectList )
		{
			if( !obj.mIsUse ){ continue; }

			if( obj.gameObject.activeSelf && !obj.GetIsSmall() )
			{
				getNo = maxCnt;
			}
			maxCnt++;
		}

		setPanelPageNum( getNo + 1, maxCnt );
	}
	void setPanelActive( bool value )
	{
		if( ePanelPage != null ) ePanelPage.SetActive( value );
	}

	void setPanelPageNum( int num1, int num2 )
	{
		// Formats both numbers with their message templates and shows the slash.
		if( ePanelPageNum1 != null ) ePanelPageNum1.text = StringUtility.Format( TextDataManager.Change( "MSG_CAREER_NOWPANEL" ), num1 );
		if( ePanelPageNum2 != null ) ePanelPageNum2.text = StringUtility.Format( TextDataManager.Change( "MSG_CAREER_ALLPANEL" ), num2 );
		if( ePanelPageSlash != null ) ePanelPageSlash.gameObject.SetActive( true );
	}
	//---------------------------------

	//---------------------------------
	/// <summary>
	/// 通信コールバック
	/// </summary>
	bool callbackMessage( Core.NetworkMessage message )
	{
		// Returns true only for a successful reply that was handled.
		bool is_draw = false;

		switch(message.Api)
		{			
		//-----------------------------------------------------------------
		case Common.ApiType.GetAreaStats:	// リーグリソース取得
			bool is_add = false;
			{
				Network.MessageGetAreaStatus status_message = (Network.MessageGetAreaStatus)message;
				if( status_message.IsSuccess == true)
				{
					// Starts the move to the league row first. The rebuild happens in outUpdate on
					// a later frame, after the leagues below have been merged.
					this.changeObject(Type.LEAGUE);
					CareerDataManager.Instance.mSelectAreaNo[CareerDataManager.Instance.mSelectTypeNo] = m_selectArea.mId;
					if( CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.NORMAL )
					{
						SaveDataManager.Data.career_select_normal_area = CareerDataManager.Instance.mSelectAreaNo[(int)AreaType.NORMAL];
					}
					else if( CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.EVENT ){
						SaveDataManager.Data.career_select_event_area = CareerDataManager.Instance.mSelectAreaNo[(int)AreaType.EVENT];
					}

					CareerDataManager.Instance.mAreaStatusResponse.current_league_id = status_message.mCurrentLeagueId;

					// isCheck is true when the cache already holds one of the returned leagues,
					// meaning this area was loaded before. Only then are newly returned leagues
					// flagged isAdd, so the first visit reveals nothing.
					if( status_message.mLeagues != null )
					{
						// 一個目が有るなら追加判定をOKにする
						bool isCheck = false;
						foreach( var data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
						{
							for( int no=0 ; no<status_message.mLeagues.Count ; ++no )
							{
								if( status_message.mLeagues[no].career_league_id == data.id )
								{
									isCheck = true;
									break;
								}
							}
							if( isCheck ){
								break;
							}
						}
						if( CareerDataManager.Instance.mAreaStatusResponse.leagues.Count <= 0 ){
							isCheck = false;
						}

						for( int no=0 ; no<status_message.mLeagues.Count ; ++no )
						{
							bool is_list_add = true;
							CareerDataManager.PanelData panelData = null;

							if( CareerDataManager.Instance.mAreaStatusResponse.leagues.Count <= 0 )
							{
								is_list_add = false;
							}
							// A known league is removed and appended again with fresh values.
							// Leagues not yet cached are appended as new entries.
							foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
							{
								if( data.id == status_message.mLeagues[no].career_league_id )
								{
									panelData = data;
									CareerDataManager.Instance.mAreaStatusResponse.leagues.Remove(data);
									is_list_add = false;
									break;
								}
							}
							if( panelData == null )
							{
								panelData = new CareerDataManager.PanelData();
							}
							panelData.id = status_message.mLeagues[no].career_league_id;
							panelData.clear = 0;
							panelData.evaluations = status_message.mLeagues[no].league_evaluations;
							panelData.league_drops = status_message.mLeagues[no].league_drops;

							// The clear state is derived from the league's evaluations and
							// replaces the 0 set above.
							panelData.clear = CareerDataManager.GetClearParam( panelData.evaluations );
							if( isCheck && is_list_add )
							{
								panelData.isAdd = true;
								is_add = true;
							}
							else
							{
								panelData.isAdd = false;
							}

							CareerDataManager.Instance.mAreaStatusResponse.leagues.Add(panelData);
						}
					}

					// With nothing to reveal, the tutorial mask ends here.
					if( !is_add )
					{
						TutorialManager.GetInstance().EndMask();
					}

					is_draw = true;
				}
			}
			break;

		//-----------------------------------------------------------------
		case Common.ApiType.SaveEntryLeague:	// リーグ参加情報登録
			{
				Network.MessageSaveEntryLeague lesi = (Network.MessageSaveEntryLeague)message;
				if(lesi.IsSuccess == true)
				{
					// リーグ選択
					CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = 
						m_selectLeague.mId;
					CareerDataManager.Instance.mUserCareerLeagueResult = lesi.mUserCareerLeagueResult;
					CareerDataManager.Instance.SetLeagueRanking( lesi.mLeagueRankings );
					CareerDataManager.Instance.mNextMatchUser = lesi.mNextMatchUser;
					CareerDataManager.Instance.mSelectLeague = this.m_selectLeague;
					CareerDataManager.Instance.mSelectLeague = this.m_selectLeague;

					// リーグ選択したので、1回でも本登録をしているのでフラグを立てておく（リーグを参加する時にリーグリストで表示を変更する）
					SaveDataManager.Save();

					// A version list means master data must be refreshed before the scene change.
					// masterSetupUpdateProc then finishes the move to LEAGUE_SITUATION.
					if( lesi.VersionList != null )
					{
						GameTotalDataManager.mInstance.SetupAll( lesi.VersionList, true );
						GameStateManager.GetInstance().SetLoadingCircle( true, true );
						m_isSetupMaster = true;
					}
					else
					{
						SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION,true);
					}
					is_draw = true;
				}
			}
			break;

		//-----------------------------------------------------------------
		case Common.ApiType.GetCareerStats :	// キャリアのエリア・難易度一覧取得
			{
				// This reply arrives after a league clear. It restores the remembered category and
				// area, or falls back to the category row.
				Network.MessageGetCareerStats status_message = (Network.MessageGetCareerStats)message;
				if(status_message.IsSuccess == true)
				{
					CareerDataManager.Instance.SetCareerStatusResonse(
						status_message.mCurrentNormalAreaId,
						status_message.mCurrentEventAreaId,
						status_message.mOpenNormalAreas,
						status_message.mOpenEventAreas,
						status_message.mChallengeRaid);
					MenuCommon.Instance.SetOnButtonClickReturnCallback( MenuCommon.Instance.DefaultOnButtonClickReturn );

					// 記憶しているキャリアを選択する
					int type = CareerDataManager.Instance.mSelectTypeNo;
					CareerAreasData[] area_data_array = this.getSeasonData(type);
					m_selectArea.mId = CareerDataManager.Instance.GetAreaId();

					bool cup = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_TUTORIAL_CUP_START" );
					if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" ) )
					{
						difficultyListUpdate();
					}

					if( area_data_array != null && area_data_array.Length > 0 )
					{
						bool	bMove	= false;	//trueならmessageが副作用で呼び出された

						// 情報を更新しておく
						for( int i=0 ; i<area_data_array.Length ; ++i)
						{
							if( area_data_array[i].id == CareerDataManager.Instance.mSelectAreaNo[type] )
							{
								CareerAreasData area_data = DataBase.ManagerBase<CareerAreasDataManager, CareerAreasData>.Get( CareerDataManager.Instance.mSelectAreaNo[type] );
								if( area_data != null )
								{
									this.m_selectModeId = area_data.career_mode_id;
									m_selectModeIdCursor = m_selectModeId;
									// By C# precedence this reads as (nothing new to reveal in
									// areas or difficulties) or (tutorial cup not started).
									if( !CareerDataManager.Instance.IsAddArea() && !IsAddDificulty()	|| !cup )
									{
										switch( type )
										{
										case (int)AreaType.NORMAL:
											m_type = CareerAreaSelect.Type.NORMAL;
											// チュートリアルの追加～難易度選択へのキャッチ処理
											bool isExcellence = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" );
											if( isExcellence )
											{
												// With the stack [SELECT, DIFFICULTY] from here, the
												// GetAreaStats reply pushes NORMAL, so back from
												// leagues returns to areas, then to difficulties.
												m_prevType.Add(Type.DIFFICULTY);
											}
											break;
										case (int)AreaType.EVENT:
											m_type = CareerAreaSelect.Type.EVENT;
											break;
										}

										MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );
										m_state = State.WAIT;
										bMove = true;
									}
								}

								if( !CareerDataManager.Instance.IsAddArea() && !IsAddDificulty()	|| !cup ){
									new Network.MessageGetAreaStatus( this.callbackMessage, CareerDataManager.Instance.mSelectAreaNo[type] ).Send();
								}
								break;
							}
						}

						// The remembered area is not shown directly. New difficulties open the
						// difficulty row with SELECT pushed; otherwise the area row opens.
						if( !bMove )
						{
							if( IsAddDificulty() )
							{
								m_type = CareerAreaSelect.Type.SELECT;
								switch( type )
								{
								case (int)AreaType.NORMAL:
									this.changeObject(Type.DIFFICULTY);
									break;
								case (int)AreaType.EVENT:
									break;
								}
							}
							else
							{
								m_state = State.WAIT;
								MenuCommon.Instance.SetOnButtonClickReturnCallback( OnButtonClickBack );
								switch( type )
								{
								case (int)AreaType.NORMAL:
									if( SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" ) )
									{
										// After the excellence step, DIFFICULTY is pushed so that
										// back from the area row returns to the difficulty row.
										m_type = CareerAreaSelect.Type.DIFFICULTY;
									}
									changeObject(Type.NORMAL);
									break;
								case (int)AreaType.EVENT:
									m_type = CareerAreaSelect.Type.SELECT;
									changeObject(Type.EVENT);
									break;
								}
							}
						}
					}
					else
					{
						// No area remains for the remembered category, so the category row is
						// built as in initProc.
						m_state = State.IN;
						m_nextState = State.AREA_TYPE;
						m_type = Type.SELECT;
						m_prevType.Clear();

						area_data_array = getSeasonData((int)CareerAreaSelect.AreaType.EVENT);
						int num = 2;
						changeScrollObject(num);
						setTitleNameChange(TitleName.CATEGORY);
						SetAnimation(IN_ANIMATION_NAME);
						if( eRaycaster != null ) eRaycaster.enabled = false;
					}
					is_draw = true;
				}
			}
			break;
		}

		return is_draw;
	}

	//---------------------------------
	/// <summary>
	/// 決定通信コールバック
	/// </summary>
	bool callbackMessageStart( Core.NetworkMessage message )
	{
		// Chains requests after a category tap: career stats, then the current area's leagues,
		// then the current league's status, and finally the league scene. A missing current id
		// stops the chain or opens a row instead.
		bool isCall = false;
		switch(message.Api)
		{			
		case Common.ApiType.GetCareerStats:	// キャリア
			{
				Network.MessageGetCareerStats status_message = (Network.MessageGetCareerStats)message;
				if(status_message.IsSuccess == true)
				{
					CareerDataManager.GetInstance();

					{
						// 再度古い情報を取れる
						CareerDataManager.Instance.SetCareerStatusResonse(
							status_message.mCurrentNormalAreaId,
							status_message.mCurrentEventAreaId,
							status_message.mOpenNormalAreas,
							status_message.mOpenEventAreas,
							status_message.mChallengeRaid);


						// 選択エリアIDが入っていない
						int areaId = 0;
						if( CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.NORMAL   )
						{
							// The current area id is nullable, so both null and 0 mean no current
							// area.
							if( status_message.mCurrentNormalAreaId != null && status_message.mCurrentNormalAreaId != 0 )
							{
								areaId = (int)status_message.mCurrentNormalAreaId;
								// エリアが入っていないので受け取る
								CareerDataManager.Instance.mSelectTypeNo = (int)AreaType.NORMAL;
								CareerDataManager.Instance.mSelectAreaNo[CareerDataManager.Instance.mSelectTypeNo] = areaId;
								SaveDataManager.Data.career_select_normal_area = areaId;

								// チュートリアルの時だけ入るリストの設定
								difficultyListUpdate();
							}
							else
							{
								// 難易度選択対象追加よりも前にセレクト画面を挟むので、リストを強制的に作る
								if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_EXCELLENCE_AREA_END" ) )
								{
									// Before the excellence step the mode filter is 0, so only
									// normal areas with career_mode_id 0 are listed.
									m_selectModeId = 0;
									changeObject(Type.NORMAL);
								}
								else
								{
									// After the excellence step, difficulties are refreshed and
									// their row is opened.
									difficultyListUpdate();

									changeObject(Type.DIFFICULTY);
								}
							}
						}
						else if( CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.EVENT )
						{
							if( status_message.mCurrentEventAreaId != null && status_message.mCurrentEventAreaId != 0 && CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.EVENT )
							{
								areaId = (int)status_message.mCurrentEventAreaId;
								// エリアが入っていないので受け取る
								CareerDataManager.Instance.mSelectTypeNo = (int)AreaType.EVENT;
								CareerDataManager.Instance.mSelectAreaNo[CareerDataManager.Instance.mSelectTypeNo] = areaId;
								SaveDataManager.Data.career_select_event_area = areaId;
							}
							else
							{
								changeObject( Type.EVENT );
							}
						}
						if( areaId != 0 )
						{
							new Network.MessageGetAreaStatus( this.callbackMessageStart, areaId ).Send();
						}
					}

					isCall = true;
				}
			}
			break;

		case Common.ApiType.GetAreaStats:	// リーグリソース取得
			{
				Network.MessageGetAreaStatus status_message = (Network.MessageGetAreaStatus)message;
				if(status_message.IsSuccess == true)
				{
					CareerDataManager.Instance.mAreaStatusResponse.current_league_id = status_message.mCurrentLeagueId;

					if( status_message.mLeagues != null )
					{
						// 一個目が有るなら追加判定をOKにする
						bool isCheck = false;
						// Creates the leagues list if it is null, so the merge below can read and
						// add to it.
						if( CareerDataManager.Instance.mAreaStatusResponse.leagues == null )
						{
							CareerDataManager.Instance.mAreaStatusResponse.leagues = new List<CareerDataManager.PanelData>();
						}
						foreach( var data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
						{
							for( int no=0 ; no<status_message.mLeagues.Count ; ++no )
							{
								if( status_message.mLeagues[no].career_league_id == data.id )
								{
									isCheck = true;
									break;
								}
							}
							if( isCheck ){
								break;
							}
						}
						if( CareerDataManager.Instance.mAreaStatusResponse.leagues.Count <= 0 ){
							isCheck = false;
						}

						for( int no=0 ; no<status_message.mLeagues.Count ; ++no )
						{
							bool is_list_add = true;
							CareerDataManager.PanelData panelData = null;

							foreach( CareerDataManager.PanelData data in CareerDataManager.Instance.mAreaStatusResponse.leagues )
							{
								if( data.id == status_message.mLeagues[no].career_league_id )
								{
									panelData = data;
									CareerDataManager.Instance.mAreaStatusResponse.leagues.Remove(data);
									is_list_add = false;
									break;
								}
							}
							if( panelData == null )
							{
								panelData = new CareerDataManager.PanelData();
							}
							panelData.id = status_message.mLeagues[no].career_league_id;
							panelData.clear = 0;
							panelData.evaluations = status_message.mLeagues[no].league_evaluations;
							panelData.league_drops = status_message.mLeagues[no].league_drops;

							panelData.clear = CareerDataManager.GetClearParam( panelData.evaluations );
							if( isCheck && is_list_add )
							{
								panelData.isAdd = true;
							}
							else{
								panelData.isAdd = false;
							}

							CareerDataManager.Instance.mAreaStatusResponse.leagues.Add(panelData);
						}
					}

					// 予定中のリーグテーブルのデータを取ってくる
					if( status_message.mCurrentLeagueId != null && status_message.mCurrentLeagueId != 0 ){
						CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = (int)status_message.mCurrentLeagueId;
						new Network.MessageGetLeagueStatus( this.callbackMessageStart, (int)status_message.mCurrentLeagueId ).Send();
					}

					isCall = true;
				}
			}
			break;

		case Common.ApiType.GetLeagueStats:	// リーグ状態取得
			{
				Network.MessageGetLeagueStatus status_message = (Network.MessageGetLeagueStatus)message;
				if(status_message.IsSuccess == true){
					// Reads current_league_id as stored by the preceding GetAreaStats step of this
					// chain.
					CareerDataManager.Instance.mSelectLeagueNo[CareerDataManager.Instance.mSelectTypeNo] = (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id;
					CareerLeaguesData data = CareerLeaguesDataManager.Get( (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id );
					if( data != null )
					{
						AreaObject.AreaParam param = new AreaObject.AreaParam();
						param.mId = (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id;
						param.mMode = 0;
						param.mName = data.name;
						param.mPanelImage = data.panel_image;
						param.mAssetbundleNo = data.panel_image_assetbundle_no;
						param.mAwardItems = data.league_awards;
						param.mEntryAwardItems = null;
						param.mIsArea = false;
						param.mPanelType = AreaObject.PanelType.LEAGUE;

						CareerDataManager.PanelData panelData = CareerDataManager.Instance.GetResponseLeagueData( (int)CareerDataManager.Instance.mAreaStatusResponse.current_league_id );
						if( panelData != null ){
							param.mClear = panelData.clear;
						}else{
							param.mClear = 0;
						}

						CareerDataManager.Instance.mSelectLeague = param;
					}

					CareerDataManager.Instance.mUserCareerLeagueResult = status_message.mUserCareerLeagueResult;
					CareerDataManager.Instance.SetLeagueRanking( status_message.mLeagueRankings );
					CareerDataManager.Instance.mNextMatchUser = status_message.mNextMatchUser;

					// リーグ情報まで取得した
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION, true );	

					isCall = true;
				}
			}
			break;
		}
		return isCall;
	}
	//---------------------------------

	// 追加する物が有ったら
	void difficultyListUpdate()
	{
		// Only the normal category has difficulties. The first fill adds every entry without
		// isAdd, and later calls add entries whose positional id is absent, flagged isAdd for a
		// reveal.
		if( CareerDataManager.Instance.mSelectTypeNo == (int)AreaType.NORMAL )
		{
			CareerDataManager.PanelData[] difficultyDataArray = getDifficultyData();
			if( CareerDataManager.Instance.mDifficultyDataList.Count <= 0 )
			{
				// なかったら全部登録
				foreach( var data in difficultyDataArray)
				{
					CareerDataManager.Instance.mDifficultyDataList.Add( data );
				}
			}
			else
			{
				// あったら追加分だけを登録する
				foreach( var difficultyData in difficultyDataArray )
				{
					bool isAdd = true;
					foreach( var setData in CareerDataManager.Instance.mDifficultyDataList )
					{
						if( difficultyData.id == setData.id )
						{
							isAdd = false;
							break;
						}
					}
					if( isAdd )
					{
						difficultyData.isAdd = true;
						CareerDataManager.Instance.mDifficultyDataList.Add( difficultyData );
					}
				}
			}
		}
	}

	//---------------------------------
	/// <summary>
	/// 秘書メッセージ
	/// </summary>
	void tutorialMessage()
	{
		// Shows the concatenated tutorial messages. On close the emphasis target goes to
		// TutorialManager.SetButton and is cleared.
		DialogManager.mInstance.CallSecretaryDialogClear(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameCommonManager.SecretaryMessageConcat(this.TUTORIAL_MESSAGE_TBL),
			( Dialog dialog , int result ) =>
			{
				TutorialManager.GetInstance().SetButton( m_emphasisObject, true );
				m_emphasisObject = null;
			},
			false
			);
	}

	//---------------------------------
	/// <summary>
	/// 秘書メッセージ
	/// </summary>
	void tutorialMessageFirst()
	{
		// Closing the guide sets the career_guide_end flag, which inUpdate checks so the guide
		// appears once.
		DialogManager.mInstance.CallSecretaryDialogClear(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameCommonManager.SecretaryMessageConcat(this.TUTORIAL_MESSAGE_FIRST_TBL),
			( Dialog dialog , int result ) =>
			{
				SaveDataManager.Data.m_TutorialEventData.SetFirstFlag( "career_guide_end" );
			},
			false
			);
	}

	//---------------------------------
	/// <summary>
	/// 秘書メッセージ
	/// </summary>
	void tutorialMessageCup()
	{
		// On close, the footer buttons are disabled through MenuCommon.setFooterBtnDisable(true).
		DialogManager.mInstance.CallSecretaryDialogClear(
			TextDataManager.Change("MSG_TOP_S_ADVICE"),
			GameCommonManager.SecretaryMessageConcat(this.TUTORIAL_MESSAGE_CUP_TBL),
			( Dialog dialog , int result ) =>
			{
				MenuCommon.Instance.setFooterBtnDisable(true);
			},
			false
			);
	}

	//---------------------------------
	/// リーグのマスタ更新完了待ち
	bool masterSetupUpdateProc()
	{
		// Returns true every frame while setup is pending, so Update skips league input until the
		// setup succeeds.
		if( m_isSetupMaster)
		{
			if( GameTotalDataManager.mInstance.IsSetupSuccess())
			{
				m_isSetupMaster = false;
				// When a newer client is required, the OK button returns to the title; otherwise
				// the league scene opens.
				if( GameTotalDataManager.mInstance.mIsDlAstMaster )
				{
					// クライアントアプリのダウンロードが必要です
					DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_COMMON_D_VER_UP_02"),
						BaseDialog.ButtonType.Ok,
						( Dialog dialog , int result ) =>
						{
							if( result == (int)BaseDialog.Result.Ok  )
							{
								GameStateManager.GotoTitle();
							}
						},
						true
						);
				}
				else
				{
					SceneChanger.Instance.SceneChange(SceneChanger.SceneName.LEAGUE_SITUATION,true);			
				}
			}

			return true;
		}
		return false;
	}
}
