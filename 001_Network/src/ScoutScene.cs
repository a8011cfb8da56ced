/*
 * Runs the gacha (scout) screen as a state machine that advances once per frame. Button handlers
 * and callbacks choose the next screen by setting m_nextState, and some also set m_requestState as
 * a follow-up target for after a send, a cost dialog or a sale. Each frame, Update runs the
 * handler for m_nowState in its INIT, MAIN or TERM phase. When the target changes during MAIN,
 * that handler gets one TERM pass in the same frame before the states are swapped and the phase
 * goes back to INIT. Views are instantiated from the eScoutObject templates into m_scoutBase by
 * the SCENE_* index when a state starts, and destroyed when the scene deactivates. Server calls,
 * result lists and the retry/step-up timer live in a Scout.Messanger whose fields the handlers
 * poll, while dialog answers arrive through the static s_dialogResult, where -1 means no answer
 * yet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataTable;
using Scout;

/// <summary>
/// ガチャシーンクラス.
/// </summary>
public class ScoutScene : SceneBaseInMenuCommon
{
	//! コンスタント.
    private static readonly int SCENE_TOP        = 0; // トップ.
    /// <summary>
    /// These indices address both eScoutObject (the templates) and m_scoutBase (the live copies),
    /// so they must follow the template order set in the inspector.
    /// </summary>
    private static readonly int SCENE_DETAIL     = 1; // 詳細.
    private static readonly int SCENE_RESULT     = 2; // ガチャ結果.
    private static readonly int SCENE_CANDIDATE  = 3; // 選手候補.
    private static readonly int SCENE_HISTORIES  = 4; // 履歴.
    private static readonly int SCENE_NUM        = 5; // シーンの数.
	public static readonly string[] CAMPAIGN_TYPE_0800_LIST =
	{
		"CAMPAIGN_TYPE_GACHA_CHANCE_UP"
	};

	public static readonly string[] CAMPAIGN_TYPE_2800_LIST =
	{
		"CAMPAIGN_TYPE_GACHA_TELOP",
		"CAMPAIGN_TYPE_GACHA_TELOP_LIMIT"
	};

	/// <summary>
	/// 状態.
	/// </summary>
	public enum State
	{
		/// <summary>
		/// NON means "no follow-up pending" for m_requestState. The numeric order also matters:
		/// ClickBackButton tests a value range between ACQUISITION and CANDIDATE, and
		/// backButtonProc treats the value 0 as the top screen.
		/// </summary>
		NON = -1,
		TOP = 0,
		DETAIL = 1,
		VERSION_CHECK = 2,
		HELD = 3,
		COST = 4,
		RECEIVE = 5,
		ACQUISITION = 6,
		STEP_UP = 7,
		BONUS = 8,
		RESULT = 9,
		RELEASE_CONFIRM = 10,
		GAME_POINT_OVER = 11,
		MEDAL_OVER = 12,
		RELEASE = 13,
		RELEASED = 14,
		RETRY = 15,
		RETRY_GO = 16,
		SEND = 17,
		BOX_RESET = 18,
		ERROR = 19,
		CANDIDATE = 20,
		HISTORY = 21,
		NUM = 22,
	}

	/// <summary>
	/// 内部状態.
	/// </summary>
	public enum InternalState
	{
		/// <summary>
		/// Update compares the phase with "&lt; TERM", so INIT and MAIN must stay below TERM.
		/// </summary>
		INIT = 0,
		MAIN = 1,
		TERM = 2,
		NUM = 3,
	}

    //! チュートリアル5連ガチャのスケジュールID.
    public static int TutorialFiveGachaScheduleId { get { return GameConstantDataManager.Get("TUTORIAL_FIVE_GACHA_SCHEDULE_ID").intValue; } }

    //! チュートリアルリトライガチャのスケジュールID.
    public static int TutorialRetryGachaScheduleId { get { return GameConstantDataManager.Get("TUTORIAL_RETRY_GACHA_SCHEDULE_ID").intValue; } }

    //! 実演ガチャ.
    public static int DemoFootballerRarityThreshold { get { return GameConstantDataManager.Get("SCOUT_FOOTBALLER_DEMO_RARITY_THRESHOLD").intValue; } }

    //! 実演ガチャ.
	public static int DemoFootballerSpecialThreshold { get { return GameConstantDataManager.Get("SCOUT_FOOTBALLER_DEMO_SPECIALTY_THRESHOLD").intValue; } }

    //! 実演ガチャ.
	public static int DemoItemRarityThreshold { get { return GameConstantDataManager.Get("SCOUT_ITEM_DEMO_RARITY_THRESHOLD").intValue; } }

	//コストタイプ	スカウトチケット
	public static int CostTypeTicket { get { return GameConstantDataManager.Get("COST_TYPE_TICKET").intValue; } }
	//コストタイプ	ゲームポイント
	public static int CostTypeGamePoint { get { return GameConstantDataManager.Get("COST_TYPE_GAME_POINT").intValue; } }
	//コストタイプ	金
	public static int CostTypeMoney { get { return GameConstantDataManager.Get("COST_TYPE_MONEY").intValue; } }
	//コストタイプ	メダル
	public static int CostTypeMedal { get { return GameConstantDataManager.Get("COST_TYPE_MEDAL").intValue; } }
	
	//	対象タイプ	固定選手
	public static int TargetTypePcFootballer { get { return GameConstantDataManager.Get("TARGET_TYPE_PC_FOOTBALLER").intValue; } }
	//	対象タイプ	アイテム
	public static int TargetTypeItem { get { return GameConstantDataManager.Get("TARGET_TYPE_ITEM").intValue; } }
	//	対象タイプ	MAX選手
	public static int TargetTypeMaxFootballer { get { return GameConstantDataManager.Get("TARGET_TYPE_MAX_FOOTBALLER").intValue; } }
	//	対象タイプ	称号
	public static int TargetTypeTitle { get { return GameConstantDataManager.Get("TARGET_TYPE_TITLE").intValue; } }
	//	対象タイプ	フォーメーション
	public static int TargetTypeFormation { get { return GameConstantDataManager.Get("TARGET_TYPE_FORMATION").intValue; } }

	//アイテム	ゲームポイントアイテムID
	public static int ItemIdGamePoint { get { return GameConstantDataManager.Get("GAME_POINT_ITEM_ID").intValue; } }
	//アイテム	フリーマネーアイテムID
	public static int ItemIdFreeMoney { get { return GameConstantDataManager.Get("FREE_MONEY_ITEM_ID").intValue; } }
	//アイテム	有料マネーアイテムID
	public static int ItemIdTollMoney { get { return GameConstantDataManager.Get("TOLL_MONEY_ITEM_ID").intValue; } }
	//アイテム	ボール交換券アイテムID
	public static int ItemIdMedal { get { return GameConstantDataManager.Get("MEDAL_ITEM_ID").intValue; } }
	//アイテム	コーチカテゴリ
	public static int ItemCategoryCoach { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_COACH").intValue; } }
	//アイテム	ミサンガLV7カテゴリ
	public static int ItemCategoryMisanga7 { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_MISANGA_7").intValue; } }
	//アイテム	ミサンガLV6カテゴリ
	public static int ItemCategoryMisanga6 { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_MISANGA_6").intValue; } }
	//アイテム	ミサンガLV5カテゴリ
	public static int ItemCategoryMisanga5 { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_MISANGA_5").intValue; } }
	//アイテム	ミサンガLV4カテゴリ
	public static int ItemCategoryMisanga4 { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_MISANGA_4").intValue; } }
	//アイテム	ゲームポイントカテゴリ
	public static int ItemCategoryGamePoint { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_GAME_POINT").intValue; } }
	//アイテム	フリーマネーカテゴリ
	public static int ItemCategoryFreeMoney { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_FREE_MONEY").intValue; } }
	//アイテム	有料マネーカテゴリ
	public static int ItemCategoryTollMoney { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_TOLL_MONEY").intValue; } }
	//アイテム	ボール交換券カテゴリ
	public static int ItemCategoryMedal { get { return GameConstantDataManager.Get("HEAL_ITEM_CATEGORY_MEDAL").intValue; } }
	//アイテム	ガチャチケットシリーズ
	public static int ItemCategoryGachaTicket { get { return GameConstantDataManager.Get("GACHA_TICKET_SERIES_ITEM_CATEGORY").intValue; } }

	//特技	なし
	public static int SpecialtyIdNone { get { return GameConstantDataManager.Get(GameCommonManager.SPECIALTIEY_ID_NONE).intValue; } }
	//特技	スペシャル
	public static int SpecialtyIdSpecial { get { return GameConstantDataManager.Get(GameCommonManager.SPECIALTIEY_ID_SP).intValue; } }
	
	//追加対象	所持一覧に追加
	public static int AddFootballerToUserFootballer { get { return GameConstantDataManager.Get("ADD_FOOTBALLER_TO_USER_FOOTBALLER").intValue; } }
	//追加対象	戦績室に追加
	public static int AddFootballerToClubHouse { get { return GameConstantDataManager.Get("ADD_FOOTBALLER_TO_CLUB_HOUSE").intValue; } }
	//追加対象	プレゼントBOX
	public static int AddFootballerToBox { get { return GameConstantDataManager.Get("ADD_FOOTBALLER_TO_PRESENT_BOX").intValue; } }
	//追加対象	プレゼントBOX2
	public static int AddFootballerToBox2 { get { return GameConstantDataManager.Get("ADD_FOOTBALLER_TO_PRESENT_BOX2").intValue; } }
	//追加対象	プレゼントBOX3
	public static int AddFootballerToBox3 { get { return GameConstantDataManager.Get("ADD_FOOTBALLER_TO_PRESENT_BOX3").intValue; } }
	//追加対象	アイテム一覧に追加
	public static int AddItemToStacks { get { return GameConstantDataManager.Get("ADD_ITEM_TO_STAKS").intValue; } }
	//追加対象	アイテムをプレゼントBOX1へ
	public static int AddItemToBox1 { get { return GameConstantDataManager.Get("ADD_ITEM_TO_PRESENT_BOX1").intValue; } }
	//追加対象	アイテムをプレゼントBOX2へ
	public static int AddItemToBox2 { get { return GameConstantDataManager.Get("ADD_ITEM_TO_PRESENT_BOX2").intValue; } }
	//追加対象	ポイント
	public static int AddPoint { get { return GameConstantDataManager.Get("ADD_POINT").intValue; } }
	//追加対象	ニックネーム
	public static int AddNickName { get { return GameConstantDataManager.Get("ADD_NICKNAME").intValue; } }
	//追加対象	フォーメーション権限
	public static int AddFormation { get { return GameConstantDataManager.Get("ADD_FORMATION").intValue; } }
	
	/// <summary>
	/// Like every constant property above, each read does a new lookup in GameConstantDataManager,
	/// and nothing is cached in this class. MaxGamePoint and MaxMedal bound the totals checked
	/// before a sale.
	/// </summary>
	public static int MaxGamePoint { get { return GameConstantDataManager.Get("MAX_GAME_POINT").intValue; } }
	public static int MaxMoney { get { return GameConstantDataManager.Get("MAX_MONEY").intValue; } }
	public static int MaxMedal { get { return GameConstantDataManager.Get("MAX_MEDAL").intValue; } }
	//! 履歴件数.
	public static int GachaHistoryNumber { get { return GameConstantDataManager.Get("GACHA_HISTORY_NUMBER").intValue; } }

    //! 表示(TEXT)用バッジの最大値.
	public readonly int BADGE_MAX_NUMBER = 9999;

    //! 選択中のガチャ番号(ユーザーガチャ一覧のインデックス).
	[System.NonSerialized]
	public int mGachaId = -1;
	//! シーンオブジェクト.
	public GameObject eScoutBackGround;
	//! チュートリアル.
	public ScoutTutorial eScoutTutorial;

    /**
     * シーンオブジェクト (Instantiate元)
     * 0 : トップ.
     * 1 : 詳細.
     * 2 : 結果.
     * 3 : 候補.
     * 4 : 履歴.
     */
	public ScoutBase[] eScoutObject = new ScoutBase[5];
    //! 生成される.
	private ScoutBase[] m_scoutBase;

	//! 状態関係.
	private State m_nowState = State.NON;
	/// <summary>
	/// Target state requested by handlers. Update swaps it in once the current state has passed
	/// through TERM.
	/// </summary>
	private State m_nextState = State.NON;
	/// <summary>
	/// State that was current before the last swap. Several handlers overwrite it with TOP or
	/// DETAIL during MAIN, so it is reliable only during the INIT pass that follows a swap.
	/// </summary>
	private State m_prevState = State.NON;
	/// <summary>
	/// Follow-up destination consumed by procCost, procSend and procReleased. It is reset to NON
	/// once used.
	/// </summary>
	private State m_requestState  = State.NON;
	/// <summary>
	/// Saved by most button handlers so that procError can return to the screen the failed request
	/// came from.
	/// </summary>
	private State m_beforeState = State.NON;
	/// <summary>
	/// Phase within the current state. ScoutDirectorCallback and some handlers set it directly to
	/// TERM to end a state early.
	/// </summary>
	private InternalState m_internalState = InternalState.INIT;
	
	/// <summary>
	/// Starts true so that the first TOP or DETAIL entry skips fading and rebuilding. procCost sets
	/// it again after a cancelled dialog, so DETAIL is re-entered without a fade.
	/// </summary>
	private bool m_skipFadeIn = true;
	/// <summary>
	/// Set by tutorial() on STEP_UP, BONUS and RESULT and cleared on other states. Cost-check
	/// dialogs use it to decide whether cancelling returns to RESULT or to DETAIL.
	/// </summary>
	private bool m_resulted = false;
	/// <summary>
	/// One-shot back request. Update consumes it by fading out and forcing the next state to TOP.
	/// </summary>
	private bool m_back = false;
	/// <summary>
	/// Set by the page buttons when a new history page was requested. procHistory then rebuilds the
	/// history view and clears it.
	/// </summary>
	private bool m_refresh = false;
	/// <summary>
	/// Last history page requested. It is kept between mMinPage and mMaxPage by the page buttons.
	/// </summary>
	private int m_reqPage = 0;
	/// <summary>
	/// Set when leaving for TOP with a fade-out. Update uses it to force one instant fade-in if the
	/// top screen is still waiting on the server with a dialog up.
	/// </summary>
	private bool m_topFade = false;
	/// <summary>
	/// Set on every switch to TOP. procTop re-fetches the gacha list, and tutorial() postpones
	/// rebuilding the top view until the flag is cleared.
	/// </summary>
	private bool m_reqGetPlayGachas = false;

	//! メッセンジャー.
	private Scout.Messanger m_messanger;

	//! ダイアログ関係.
	private bool m_dialogOpen = false;
	/// <summary>
	/// Static because CallBackDialogCommon is static. Every dialog here writes into this one slot,
	/// so only one answer can be pending at a time; 2 and 3 are both treated as going back.
	/// </summary>
	private static int s_dialogResult = -1;
	/// <summary>
	/// When true, acknowledging the cost-check dialog returns to TOP instead of to the
	/// m_requestState target.
	/// </summary>
	private bool m_gotoTop = false;
	/// <summary>
	/// Marks a shortage of the money cost type. procCost then follows the first dialog with a
	/// yes/no dialog that can open the item shop.
	/// </summary>
	private bool m_gotoBfb = false;
	/// <summary>
	/// Cleared by ClickScoutButton and refilled asynchronously by callbackMessageGetFriendships.
	/// </summary>
	public List<OtherUser> m_FriendList = new List<OtherUser>();
	//! リトライ関係.
	private bool m_retryResume = false;
	/// <summary>
	/// Open marks a bonus-item panel still owed for a multi-draw step. Close is set once that panel
	/// has been shown and dismissed, so it is not shown twice.
	/// </summary>
	private bool m_retryAdditionOpen = false;
	private bool m_retryAdditionClose = false;

	//! レビュー関係.
	private bool m_retryScoutReview = false;
	/// <summary>
	/// Set by StartReview and procBonus to allow a review prompt on a later call. ResetReviewFlag
	/// clears them on each visit to TOP.
	/// </summary>
	public bool m_elevenScoutReview = false;
	public bool m_additionScoutReview = false;
	/// <summary>
	/// Limits the review prompt to one attempt per visit to TOP.
	/// </summary>
	private bool m_showReviewPrompt = false;
	
	//! 11連.
	[System.NonSerialized]
	public int mElevenNo = 0;
	/// <summary>
	/// Number of results whose presentation has finished. ScoutDirectorCallback sets it to the
	/// result count, and "mElevenCount &gt;= mGachaResults.Count" is the test for "everything
	/// shown".
	/// </summary>
	[System.NonSerialized]
	public int mElevenCount = 0;

	//! アイテム売却関係.
	[System.NonSerialized]
	public int mSellNo = 0;
	/// <summary>
	/// Filled by procReleaseConfirm and read by procGamePointOver and procMedalOver to predict the
	/// balances after the sale.
	/// </summary>
	private int m_sellPrice;
	private int m_sellMedal;
	/// <summary>
	/// Owned-player view of the result being sold. SetActive(false) clears its fields and drops it.
	/// </summary>
	private OwnedFootballerData m_sellPlayerData = null;
    //! チケット所持判定
	public bool m_UsedMyTicket = false;

	//! ガチャショートカット.
	private bool m_jumpGacha = false; // 指定番号へジャンプ.
	/// <summary>
	/// Shared by JumpGachaSchedule and ScrollGachaSchedule, so the last call decides the target.
	/// </summary>
	private int m_jumpGachaScheduleId = 0;
	private bool m_scrollGacha = false; // 指定項目までスクロール.

	//! ガチャ演出.
	private ScoutDirectorController m_director = null;

	//! ステップアップ制限オーバー.
	private bool m_stepupLimitOver = false;
	//! ステップアップ制限オーバー.
	public bool mStepupLimitOver { get { return m_stepupLimitOver; } private set { m_stepupLimitOver = value; } }

	//! ディレクター.
	private bool m_directorLoad = false;

	//! フェード.
	private bool m_fadeWait = false;
	
	//! ヘッダーアクティブのリクエスト.
	private bool m_requestHeaderEnable = false;

	/// <summary>
	/// 起動時処理.
	/// </summary>
	void Awake()
	{
		// シーン初期化.
		SceneChanger.Instance.SetSceneObject(SceneChanger.SceneName.SCOUT, this);

		// 一旦シーンを非表示に.
		ActivateScene( false );

		// If allocation fails, m_messanger stays null. initialize() below then tries once more,
		// and every later use is guarded against null.
		try
		{
			m_messanger = new Scout.Messanger();
			m_messanger.SetScoutScene( this );
		}
		catch (System.OutOfMemoryException)
		{

		}
		
		// 初期化.
		initialize();
		
		// initialize() does not touch these flags; they are set here so that OnEnable, which runs
		// after Awake, can set them before its own initialize() call.
		m_jumpGacha = false;
		m_jumpGachaScheduleId = 0;
		
		m_scrollGacha = false;

		// ヘッダーアクティブのリクエスト.
		m_requestHeaderEnable = false;
	}

    void Start()
    {
        // Starts the scene's background music looping (the second argument is true).
        Sound.Play(Sound.BGM.ID_000, true);
    }

	void OnApplicationQuit()
	{
		// Destroys every instantiated view on quit and then this component itself.
		if( m_scoutBase != null )
		{
			for( int i = 0; i < m_scoutBase.Length; ++i )
			{
				if( m_scoutBase[i] != null )
				{
					m_scoutBase[i].SetActive(false);
					Destroy(m_scoutBase[i].gameObject);
				}
				m_scoutBase[i] = null;
			}
			m_scoutBase = null;
		}

		Destroy( this );
	}

	void OnEnable()
	{
		// Master tables are loaded only when not set up yet. SetActive(false) resets the same
		// managers, so each activation loads them again.
		if ( ! GachaSchedulesDataManager.IsSetup() )
		{
			GachaSchedulesDataManager.Instance.Load(-1);
		}
		if ( ! GachaStepsDataManager.IsSetup() )
		{
			GachaStepsDataManager.Instance.Load(-1);
		}
		if ( ! GachaUnitsDataManager.IsSetup() )
		{
			GachaUnitsDataManager.Instance.Load(-1);
		}
		if ( ! MaxFootballerDataManager.IsSetup() )
		{
			MaxFootballerDataManager.Instance.Load(-1);
		}
		if ( ! ScoutEffectDataManager.IsSetup() )
		{
		    ScoutEffectDataManager.Instance.LocalSetup();
		}

		// Jump and scroll requests left by other screens in GameStateManager are copied here and
		// cleared, so each applies only once.
		if( GameStateManager.mGachaJumpScheduleId != 0 )
		{
			JumpGachaSchedule( GameStateManager.mGachaJumpScheduleId );
			GameStateManager.mGachaJumpScheduleId = 0;
		}

		if( GameStateManager.mGachaScrollScheduleId != 0 )
		{
			ScrollGachaSchedule( GameStateManager.mGachaScrollScheduleId );
			GameStateManager.mGachaScrollScheduleId = 0;
		}

		// The background is hidden while the view array and state are rebuilt, then shown again.
		if( eScoutBackGround != null )
		{
			eScoutBackGround.SetActive(false);
		}

		try
		{
			// Creates a fresh slot array the size of the template array. Its entries stay null
			// until tutorial() instantiates each view on the INIT pass of its state.
			m_scoutBase = new ScoutBase[ eScoutObject.Length ];
		}
		catch (System.OutOfMemoryException)
		{

		}
		// 初期化.
		initialize();

		// Background and tutorial object are turned on only after initialize() has reset every
		// state field.
		if( eScoutBackGround != null )
		{
			eScoutBackGround.SetActive(true);
		}
		if( eScoutTutorial != null )
		{
			eScoutTutorial.gameObject.SetActive(true);
		}

		// マイページ情報更新.
		if( m_messanger != null )
		{
			// Requests the current gacha list. Update pauses while the messenger is connecting, so
			// procTop sees the answer on its first pass.
			m_messanger.GetPlayGachas();
		}

		// Switches the shared menu to the layout used by this scene.
		MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
	}

	public override void SetActive( bool active )
	{
		gameObject.SetActive(active);

		// Deactivation frees everything OnEnable builds: views, background, master tables, friend
		// list and sell data.
		if(! active)
		{
			// チュートリアルを無効に.
			if( eScoutTutorial != null )
			{
				// Stops the tutorial overlay before the views under it are destroyed.
				eScoutTutorial.ScreenOff();
			}
			// Instantiateを破棄してメモリを解放する.
			if( m_scoutBase != null )
			{
				for( int i = 0; i < m_scoutBase.Length; ++i )
				{
					if( m_scoutBase[i] != null )
					{
						m_scoutBase[i].SetActive(false);
						Destroy(m_scoutBase[i].gameObject);
					}
					m_scoutBase[i] = null;
				}
			}
			m_scoutBase = null;
			eScoutBackGround.SetActive(false);
			// Master tables are reset in the reverse order of their loading in OnEnable.
			if ( ScoutEffectDataManager.IsExistInstance )
			{
			    ScoutEffectDataManager.Instance.Reset();
			}
			if ( MaxFootballerDataManager.IsExistInstance )
			{
				MaxFootballerDataManager.Instance.Reset();
			}
			if ( GachaUnitsDataManager.IsExistInstance )
			{
				GachaUnitsDataManager.Instance.Reset();
			}
			if ( GachaStepsDataManager.IsExistInstance )
			{
				GachaStepsDataManager.Instance.Reset();
			}
			if ( GachaSchedulesDataManager.IsExistInstance )
			{
				GachaSchedulesDataManager.Instance.Reset();
			}
			if (m_FriendList != null)
			{
				m_FriendList.Clear();
			}
			if (m_sellPlayerData != null)
			{
				// Clears the sell data's references so that the UnloadUnusedAssets call below can
				// reclaim what they held.
				m_sellPlayerData.pcData = null;
				m_sellPlayerData.commonData = null;
				m_sellPlayerData.dynamicData = null;
				m_sellPlayerData.levelData = null;
				m_sellPlayerData = null;
			}
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickScoutButton( int kind, bool _is_se = true )
	{
		// Every click handler returns early while a header button is being handled, so two inputs
		// in one frame cannot both change the state.
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		// Header buttons stay disabled until tutorial() re-enables them in the MAIN phase of the
		// next screen.
		SetHeaderButtonEnable(false);
		// mGachaId is an index into mUserGachas, not a schedule id. Every handler checks it
		// against mUserGachas.Count before use.
		m_nextState = State.DETAIL;
		mGachaId = kind;
        m_fadeWait = true;
		// 通信待ち開始.
		DialogManager.GetInstance().AddNetworkAccess();
		if( _is_se )
		{
			Sound.PlayDecideSE();
		}
		if (m_FriendList != null) 
		{
				m_FriendList.Clear();
		}
		// Friend list request. The callback fills m_FriendList while the state machine moves on.
		new Network.MessageGetFriendships(callbackMessageGetFriendships).Send();

	}

	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickHistoriesButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
        SetHeaderButtonEnable(false);
        // Saved so that a failed history request can return to this state through procError.
        m_beforeState = m_nowState;
		if( m_messanger != null )
		{
			// The history always starts at page 1; procHistory then copies mNowPage into
			// m_reqPage.
			m_messanger.GachaFootballerHistories(1);
		}
		m_nextState = State.HISTORY;
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickNextPageButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
        SetHeaderButtonEnable(false);
        m_beforeState = m_nowState;
		if( m_messanger != null )
		{
			// Clamped at the last page. With mNowPage 3 and mMaxPage 3, m_reqPage stays 3, no
			// request is sent and m_refresh stays false.
			m_reqPage = m_messanger.mNowPage + 1;
			if( m_reqPage > m_messanger.mMaxPage )
			{
				m_reqPage = m_messanger.mMaxPage;
			}
			if( m_reqPage != m_messanger.mNowPage )
			{
				m_messanger.GachaFootballerHistories(m_reqPage);
				m_refresh = true;
			}
		}
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickPrevPageButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
        SetHeaderButtonEnable(false);
        m_beforeState = m_nowState;
		if( m_messanger != null )
		{
			// Clamped at the first page in the same way, so pressing "previous" on mMinPage does
			// nothing but play the sound.
			m_reqPage = m_messanger.mNowPage - 1;
			if( m_reqPage < m_messanger.mMinPage )
			{
				m_reqPage = m_messanger.mMinPage;
			}
			if( m_reqPage != m_messanger.mNowPage )
			{
				m_messanger.GachaFootballerHistories(m_reqPage);
				m_refresh = true;
			}
		}
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickDetailButton(int kind)
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
        // Opens the candidate list for the chosen gacha without a fade. procTop treats a return
        // from CANDIDATE as needing no re-setup.
        m_nextState = State.CANDIDATE;
        mGachaId = kind;
		// Lowered again by procCandidate INIT.
		DialogManager.GetInstance().AddNetworkAccess();
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickReleaseButton(int sell_no)
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		// Selects which entry of mGachaResults is sold, then runs the shared path.
		mSellNo = sell_no;
		ClickReleaseButton();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickReleaseButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
        m_beforeState = m_nowState;
		// 売却前処理.
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			// Reached only when mGachaId is valid; otherwise only the sound plays.
			m_nextState = State.RELEASE_CONFIRM;
			// 売却後に結果へ戻る.
			if(m_messanger != null && m_messanger.mGachaResults != null && (m_messanger.mGachaResults.Count > 1 || (m_retryAdditionOpen && !m_retryAdditionClose)))
			{
				// After the sale, procReleased returns to RESULT when more than one result remains
				// or a bonus panel is still owed. With one result and no bonus, it falls back to
				// DETAIL.
				m_requestState = State.RESULT;
			}
		}
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickOkButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		// Saved for procError.
		m_beforeState = m_nowState;
		// During the tutorial retry gacha, only the SEND follow-up is requested and the tutorial
		// step is advanced; m_nextState is left unchanged.
		if( eScoutTutorial != null && eScoutTutorial.IsTutorialRetryGacha() )
		{
			m_requestState = State.SEND;
			eScoutTutorial.TutorialStartPremiumGachaFinish();
			Sound.PlayDecideSE();
			return;
		}		
		// sendの次の動作を指定.
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			// 受取指定.
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			// 11連結果あり AND トランザクションあり AND リトライ回数内
			if(m_messanger != null && m_messanger.mOriginalGachaResults != null && m_messanger.mOriginalGachaResults.Count > 1 && m_messanger.mTransactionKey != null && schedule != null  && m_messanger.mRetryNum < schedule.retry_num )
			{
				// A multi-result draw with an open transaction and retries left (mRetryNum <
				// retry_num) comes back to RESULT after the send instead of to TOP.
				m_requestState = State.RESULT;
			}
			else
			{
				// Otherwise, a step with bonus items routes to BONUS after the send.
				GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
				// 追加景品あり.
				if( step != null && step.addition_item_data != null && step.addition_item_data.Count>0)
				{
					m_requestState = State.BONUS;
				}
			}
		}
		// SEND then either follows m_requestState or, with none set, fades out to TOP.
		m_nextState = State.SEND;
		
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickRetryButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
        m_beforeState = m_nowState;
		// procRetry shows the remaining-retry dialog before anything is sent.
		m_nextState = State.RETRY;
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickQuitButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		// Leaves for the top screen; Update sets m_reqGetPlayGachas on arrival, so the list is
		// refreshed.
		m_nextState = State.TOP;
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickCandidateCloseButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		// Candidate close and OK both return to TOP; only the sound differs.
		m_nextState = State.TOP;
		Sound.PlayCancelSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickCandidateOkButton()
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		m_nextState = State.TOP;
		Sound.PlayDecideSE();
	}
	/// <summary>
	/// ボタンイベント
	/// </summary>
	public void ClickBackButton()
	{
		// A negative mGachaId means no gacha is selected, so back goes straight to TOP. This
		// handler has no IsHeaderButton guard, unlike the click handlers.
		if( mGachaId < 0 )
		{
			m_back = true;
		}
		else if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);

			// On the result screen with the multi-result panel open, back acts as that panel's OK
			// button and does not leave the state.
			if ( m_nowState == State.RESULT )
			{
				// Index 2 is SCENE_RESULT.
				ScoutResult scoutResult = ( this.m_scoutBase[2] ).GetComponent<ScoutResult>();
				if ( scoutResult != null )
				{
					if( scoutResult.eScoutResultEleven.gameObject.activeSelf)
					{
						scoutResult.eScoutResultEleven.ClickOkButton();
						return;
					}
				}
			}
		
			// Back is ignored in the request and dialog states listed here. Of the states that
			// remain, only RESULT lies in the ACQUISITION-to-CANDIDATE range tested next, so the
			// "commit by SEND" rule applies only on the result screen.
			if( m_nowState == State.VERSION_CHECK ||
				m_nowState == State.HELD ||
				m_nowState == State.COST ||
				m_nowState == State.RECEIVE ||
				m_nowState == State.ACQUISITION ||
				m_nowState == State.STEP_UP ||
				m_nowState == State.BONUS ||
				m_nowState == State.SEND ||
				m_nowState == State.RELEASE_CONFIRM ||
				m_nowState == State.GAME_POINT_OVER ||
				m_nowState == State.MEDAL_OVER ||
				m_nowState == State.RELEASE ||
				m_nowState == State.RELEASED ||
				m_nowState == State.RETRY ||
				m_nowState == State.RETRY_GO ||
				m_nowState == State.BOX_RESET ||
				m_nowState == State.ERROR
				)
			{
				return;
			}
			// 演出以降 かつ リトライ回数オーバー.
			if( (int)m_nowState >= (int)State.ACQUISITION && (int)m_nowState < (int)State.CANDIDATE &&
				schedule != null && step != null && this.m_messanger != null && m_messanger.mTransactionKey != null && 
				this.m_messanger.mRetryNum >= schedule.retry_num )
			{
				// 送信待ちへ.
				m_nextState = State.SEND;
			}
			else
			{
				// All other cases return to TOP with a fade through m_back.
				m_back = true;
			}
		}
	}

	/// <summary>
	/// 戻るボタン
	/// </summary>
	private void OnButtonClickReturn()
	{
		ClickBackButton();
	}

	/// <summary>
	/// アップデートイベント
	/// </summary>
	void Update()
	{
		// 戻るボタンのコールバック設定.
		if( m_internalState <  InternalState.TERM )
		{
			// The top screen uses the menu's default return action; every other state routes the
			// header return button to ClickBackButton.
			MenuCommon menuCommon = MenuCommon.Instance;
			if(menuCommon != null)
			{
				if (m_nowState == State.TOP)
				{
					menuCommon.SetOnButtonClickReturnCallback(menuCommon.DefaultOnButtonClickReturn);
				}
				else
				{
					menuCommon.SetOnButtonClickReturnCallback(OnButtonClickReturn);
				}
			}
		}

		// The whole state machine pauses while a fade runs, the messenger is connecting, or the
		// tutorial is saving user data. Each "wait for reply" handler relies on this to see the
		// reply on its next pass.
		if( Fader.Instance.IsFade() ||
		    ( (m_messanger != null && m_messanger.IsConnect()) ||
			eScoutTutorial.IsSendUserSaveData()) )
		{
			// サーバと通信中に戻るボタンで、一番上のシーンに戻れるように対策.
			if( m_messanger != null && m_messanger.IsConnect() && DialogManager.GetInstance().IsExistBaseDialog && m_nowState == State.TOP && 
					m_internalState == InternalState.INIT && m_topFade == true )
			{
				Fader.Instance.FadeStart(Fader.Type.FADE_IN, 0f, true);
				m_topFade = false;
			}
			return;
		}
		// A pending master download takes over the frame until it finishes.
		if( m_messanger != null && m_messanger.mMasterDownload == true )
		{
			m_messanger.MasterDownload();
			return;
		}

		// Registers the device back-button handler only when not connecting and in MAIN;
		// backButtonProc checks both itself.
		backButtonProc();

		// A change of target during MAIN, or a back request, turns this frame's pass into TERM.
		if( ( m_nowState != m_nextState && m_internalState == InternalState.MAIN ) || m_back )
		{
			m_internalState = InternalState.TERM;
		}

		// チュートリアル関係.
		tutorial();

		// 状態別処理.
		switch( m_nowState )
		{
		// tutorial() has already run this frame, so on INIT passes the view for the new state has
		// been instantiated before its handler uses it.
		case State.TOP:
			procTop();
			break;
		case State.DETAIL:
			procDetail();
			break;
		case State.VERSION_CHECK:
			procVersionCheck();
			break;
		case State.HELD:
			procHeld();
			break;
		case State.COST:
			procCost();
			break;
		case State.RECEIVE:
			procReceive();
			break;
		case State.ACQUISITION:
			procAcquisition();
			break;
		case State.STEP_UP:
			procStepUp();
			break;
		case State.BONUS:
			procBonus();
			break;
		case State.RESULT:
			procResult();
			break;
		case State.SEND:
			procSend();
			break;
		case State.RELEASE_CONFIRM:
			procReleaseConfirm();
			break;
		case State.GAME_POINT_OVER:
			procGamePointOver();
			break;
		case State.MEDAL_OVER:
			procMedalOver();
			break;
		case State.RELEASE:
			procRelease();
			break;
		case State.RELEASED:
			procReleased();
			break;
		case State.RETRY:
			procRetry();
			break;
		case State.RETRY_GO:
			procRetryGo();
			break;
		case State.BOX_RESET:
			procResetBox();
			break;
		case State.ERROR:
			procError();
			break;
		case State.CANDIDATE:
			procCandidate();
			break;
		case State.HISTORY:
			procHistory();
			break;
		}

		// 変更開始時&メイン表示中に非アクティブ.
		if( m_nowState != m_nextState || m_internalState != InternalState.MAIN )
		{
			// Header buttons stay disabled during any transition or non-MAIN phase; tutorial()
			// turns them back on in MAIN.
			SetHeaderButtonEnable(false);
		}

		// 変更開始時.
		if( ( m_nowState != m_nextState && m_internalState == InternalState.TERM ) || m_back )
		{
			// Back overrides whatever target was pending: fade out, force TOP, and clear
			// m_skipFadeIn so that procTop does the full re-setup with a fade-in.
			if( m_back )
			{
				startFadeOut();
				
				m_nextState = State.TOP;
				m_back = false;
				m_skipFadeIn = false;
				m_topFade = true;
			}
			if( m_nextState == State.TOP )
			{
				// Every arrival at TOP re-fetches the gacha list in procTop INIT.
				m_reqGetPlayGachas = true;
			}
			// The swap happens after the TERM pass, so the old state's TERM code and this swap
			// occur in the same frame.
			m_prevState = m_nowState;
			m_nowState = m_nextState;
			m_internalState = InternalState.INIT;
		}
	}

	/// <summary>
	/// ガチャ開始
	/// </summary>
	public void GachaStart( bool continued = false )
	{
		if( MenuCommon.Instance.IsHeaderButton() )
		{
			return;
		}
		SetHeaderButtonEnable(false);
		m_beforeState = m_nowState;
		// A "continue" draw first commits the current transaction through SEND, then comes back to
		// VERSION_CHECK through m_requestState.
		if( continued )
		{
			// 送信後に再度ガチャ.
			m_nextState = State.SEND;
			m_requestState = State.VERSION_CHECK;
		}
		else
		{
			m_nextState = State.VERSION_CHECK;
		}
		// A new draw starts with no result selected and nothing presented yet.
		mElevenNo = 0;
		mElevenCount = 0;
	}

	/// <summary>
	/// 指定スケジュールのガチャへジャンプ
	/// </summary>
	public void JumpGachaSchedule( int schedule_id )
	{
		// Only records the request; procTop MAIN resolves the schedule id into an index and moves
		// to DETAIL.
		m_jumpGacha = true;
		m_jumpGachaScheduleId = schedule_id;
	}

	/// <summary>
	/// 指定スケジュールのガチャまでスクロール
	/// </summary>
	public void ScrollGachaSchedule( int schedule_id )
	{
		// Scrolls the top list to the schedule without opening it; it shares the id field with
		// JumpGachaSchedule.
		m_scrollGacha = true;
		m_jumpGachaScheduleId = schedule_id;
	}

	/// <summary>
	/// トップ
	/// </summary>
	private void procTop()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Waits in INIT until the team data is complete, raising the network-access
				// counter once (it is checked first) so that a wait indicator covers the delay.
				if (isPlayerLoading())
				{
					if (!DialogManager.GetInstance().IsNetworkAccess)
					{
						DialogManager.GetInstance().AddNetworkAccess();
					}
					break;
				}
				// Balances the raise above once loading is over.
				if (DialogManager.GetInstance().IsNetworkAccess)
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}

				// マイページ情報更新.
				if( m_reqGetPlayGachas )
				{
					// A pending refresh sends GetPlayGachas and stays in INIT. Update pauses
					// during the request, so the next INIT pass skips this branch and either
					// reports an error or sets up the screen.
					if( m_messanger != null )
					{
						m_messanger.GetPlayGachas();
					}
					m_reqGetPlayGachas = false;
				}
				else if( m_messanger != null && m_messanger.mSuccess == false )
				{
					// A failed list request goes to ERROR, which decides the exit from the status
					// code.
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					// The first entry skips the fade and the view reset, because OnEnable and
					// tutorial() have just built everything.
					if( m_skipFadeIn )
					{
						m_skipFadeIn = false;
					}
					else
					{
						// 候補下に戻る場合は、フェードなしでもどる.
						if( m_prevState == State.CANDIDATE )
						{
							// Returning from the candidate list keeps the top view as it was, with
							// no fade and no campaign request.
							m_internalState = InternalState.MAIN;
							break;
						}
						
						// Hides every view before the fade-in, so that only the top view is shown
						// again below.
						allScreenDisable();
						startFadeIn();
						
						int id;
						// Coming back from the history screen scrolls the list to the history
						// entry; otherwise it scrolls to the gacha that was open.
						if( m_prevState == State.HISTORY )
						{
							id = Scout.ScoutTop.HISTORY_ID;
						}
						else
						{
							id = mGachaId;
						}
						Scout.ScoutTop.SetJumpGachaId(id);
						if( m_messanger != null )
						{
							// Clears the schedule the messenger was working on, since no gacha is
							// open at the top.
							m_messanger.mScheduleId = 0;
						}
					}
					Scout.ScoutTop.ApplyScroll();
					if( m_scoutBase != null && SCENE_TOP < m_scoutBase.Length &&  m_scoutBase[ SCENE_TOP ] != null )
					{
						m_scoutBase[ SCENE_TOP ].SetActive( true );
						if( m_messanger != null && m_prevState != State.CANDIDATE )
						{
							// Campaign schedule ids are refreshed on each full entry to the top
							// screen, but not when returning from the candidate list.
							m_messanger.GetGachaCampaignScheduleIDs();
						}
					}
		
					// チュートリアル用にロック.
					if( eScoutTutorial != null )
					{
						// Lets the tutorial lock parts of the top screen for the current state.
						eScoutTutorial.TutorialLock( m_nowState );
					}
					
					if( m_scoutBase != null && SCENE_TOP < m_scoutBase.Length &&  m_scoutBase[ SCENE_TOP ] != null )
					{
						ScoutTop scoutTop = m_scoutBase[ SCENE_TOP ].transform.GetComponent< ScoutTop >();
						if( scoutTop != null )
						{
							scoutTop.AllButtonEnable();
						}
					}

					// A new visit to TOP allows one new review prompt.
					ResetReviewFlag();
					
					m_internalState = InternalState.MAIN;
				}
				break;
			case InternalState.MAIN:
				// A retry transaction still open (for example left from an earlier session) sends
				// the user straight back to its result screen.
				if( HaveRetryGachaStatus() )
				{
					// searchGachaId returns -1 when the schedule is not in the list; the index
					// check below then fails and the timer is switched off.
					mGachaId = searchGachaId( m_messanger.mRetryGachaStatus.gacha_schedule_id);
					if(m_messanger != null)
					{
					  m_messanger.mScheduleId = m_messanger.mRetryGachaStatus.gacha_schedule_id;
					}
					if(m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
					{
						GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
						if(m_messanger != null && m_messanger.mGachaResults != null)
						{
							// Marks every result as already presented, so the result and bonus
							// logic does not wait for a presentation.
							mElevenCount = m_messanger.mGachaResults.Count;
						}
						// リトライリダイレクト
						m_retryResume = true;
						// Restarts the countdown to the retry deadline in the schedule's time
						// zone.
						m_messanger.TimerSetLimitRetry(m_messanger.mRetryEndTime,schedule.time_zone_type);
						m_messanger.TimerStart();
					}
					else
					{
					   	m_messanger.TimerOff();
					}
					// A resumed retry has no bonus panel pending.
					m_retryAdditionOpen = false;
					m_retryAdditionClose = false;

					m_nextState = State.RESULT;
				}
				else if( m_jumpGacha || m_scrollGacha )
				{
					// Resolves the stored schedule id into a list index; -1 when the schedule is
					// absent, in which case only scrolling is attempted.
					mGachaId = searchGachaId( m_jumpGachaScheduleId );
					Scout.ScoutTop.SetJumpGachaId(mGachaId);

					// ジャンプ.
					if( m_jumpGacha && mGachaId >= 0 )
					{
						// Only a jump with a found gacha opens its detail screen; a scroll just
						// positions the list.
						m_nextState = State.DETAIL;
						// ダイアログ一時排斥.
						DialogManager.GetInstance().AddNetworkAccess();
					}

					// Both flags are one-shot.
					m_jumpGacha = false;
					m_scrollGacha = false;
				}
				break;
			case InternalState.TERM:
					// Going to the candidate list keeps the top view as it is; other exits fade
					// out (once the first tutorial gacha is done) and disable the top buttons.
					if( m_nextState != State.CANDIDATE )
					{
						// 最初のガチャを終えていればフェードアウト
						bool tutorialFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
						if( tutorialFlag )
						{
							startFadeOut();
						}
						if( m_scoutBase != null && SCENE_TOP < m_scoutBase.Length && m_scoutBase[ SCENE_TOP ] != null )
						{
							m_scoutBase[ SCENE_TOP ].transform.GetComponent< ScoutTop >().AllButtonDisable();
						}
					}
				break;
		}
	}
	
	/// <summary>
	/// 詳細
	/// </summary>
	private void procDetail()
	{
		// Looked up before the switch because both INIT and MAIN use the schedule's time zone.
		GachaSchedulesData schedule = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
		}

		switch( m_internalState )
		{
			case InternalState.INIT:
				// tutorial() has already read m_prevState on this INIT pass, so overwriting it
				// with TOP only affects later checks.
				m_prevState = State.TOP;
				// When m_skipFadeIn is set (first entry, or back from a cancelled cost dialog),
				// the existing detail view is kept visible and not reset.
				if( !m_skipFadeIn )
				{
					allScreenDisable();
				}

				// A step-up gacha with a step end time shows a countdown; every other gacha turns
				// the timer off.
				if(m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null && m_messanger.mUserGachas[ mGachaId ].step_end_time != null )
				{
					m_messanger.TimerSetLimitStepUp(m_messanger.mUserGachas[ mGachaId ].step_end_time, schedule.time_zone_type);
					m_messanger.TimerStart();
				}
				else
				{
					m_messanger.TimerOff();
				}
				if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length && m_scoutBase[ SCENE_DETAIL ] != null )
				{
					ScoutDetail scoutDetail = m_scoutBase[ SCENE_DETAIL ].transform.GetComponent< ScoutDetail >();
					if( scoutDetail != null )
					{
						if( !m_skipFadeIn )
						{
							m_scoutBase[ SCENE_DETAIL ].SetActive( true );
						}
						if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
						{
							if( !m_skipFadeIn )
							{
								// The gacha id is re-applied only on a full entry; Reset runs in
								// either case.
								scoutDetail.SetGachaId( mGachaId );
							}
							scoutDetail.Reset();
						}
						// The mask raised in VERSION_CHECK or SEND is dropped so that the detail
						// view accepts input again.
						if( scoutDetail.eMaskObject != null )
						{
							scoutDetail.eMaskObject.SetActive( false );
						}
					}					
				}

				// Lowers the counter raised by ClickScoutButton, procBonus, procReleased or the
				// jump in procTop.
				if( DialogManager.GetInstance().IsNetworkAccess )
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}
				if( !m_skipFadeIn )
				{
					startFadeIn();
				}
				// One-shot: later returns to DETAIL fade normally unless procCost sets it again.
				m_skipFadeIn = false;

				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				if( m_fadeWait )
				{
					m_fadeWait = false;
				}
				// timerCheck opened a deadline dialog and the user acknowledged it.
				if( m_dialogOpen && s_dialogResult == 0 )
				{
					m_dialogOpen = false;
					s_dialogResult = -1;

					// A step-up that ran out of time refreshes the gacha list so that the step
					// shown is current.
					if( m_stepupLimitOver )
					{
						// 一覧を最新に.
						if( m_messanger != null )
						{
							m_messanger.GetPlayGachas();
						}
						m_stepupLimitOver = false;
					}

					// With a transaction still open, the countdown switches to the retry deadline.
					if(m_messanger != null && m_messanger.mTransactionKey != null && schedule != null)
					{
						// タイマー.
						m_messanger.TimerSetLimitRetry(m_messanger.mRetryEndTime, schedule.time_zone_type);
						m_messanger.TimerStart();
					}
					else if(m_messanger != null)
					{
						m_messanger.TimerOff();
					}
				}
				if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length && m_scoutBase[ SCENE_DETAIL ] != null )
				{
					// Badge counts are recomputed every frame while the detail screen is idle.
					m_scoutBase[ SCENE_DETAIL ].transform.GetComponent< ScoutDetail >().BadgeUpdate();
				}
				break;
			case InternalState.TERM:
				break;
		}// タイマーのイベント
		// The deadline check runs in every phase of the detail state.
		timerCheck();
	}
	/// <summary>
	/// バージョンチェック
	/// </summary>
	private void procVersionCheck()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Both views are masked so that nothing can be tapped while the draw is being
				// prepared.
				if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length &&  m_scoutBase[ SCENE_DETAIL ] != null )
				{
					ScoutDetail scoutDetail = m_scoutBase[ SCENE_DETAIL ].transform.GetComponent< ScoutDetail >();
					if( scoutDetail != null && scoutDetail.eMaskObject != null )
					{
						scoutDetail.eMaskObject.SetActive( true );
					}
				}
				// The result view is activated here, so a draw started from the result screen
				// keeps it visible under the mask.
				if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
				{
					m_scoutBase[ SCENE_RESULT ].SetActive( true );
					ScoutResult result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
					if( result != null && result.eMaskObject != null )
					{
						result.eMaskObject.SetActive( true );
					}
				}
				
				if( m_messanger != null )
				{
					// Runs only in INIT; MAIN runs after the reply because Update pauses while
					// connecting.
					m_messanger.GetMasterVersions();
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// Failure goes to ERROR; success moves on to the open-period check.
				if( m_messanger != null && ! m_messanger.mSuccess )
				{
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					m_nextState = State.HELD;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// 開催チェック
	/// </summary>
	private void procHeld()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// 開催期間のチェック
				if( isHeldExit() )
				{
					// 期間外
					m_internalState = InternalState.MAIN;
					// Outside the open period, an OK dialog is shown; MAIN waits for answer 0, and
					// TERM then sends the user to the title screen.
					s_dialogResult = -1;
					DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK05"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
				}
				else
				{
					// 正常
					s_dialogResult = -1;
					// Inside the open period, s_dialogResult stays -1, which TERM reads as "go to
					// COST".
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.MAIN:
				if( s_dialogResult == 0 )
				{
				 	m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// TERM tells the two paths apart only through s_dialogResult: -1 continues, any
				// answer leaves.
				if( s_dialogResult == -1 )
				{
					// 正常
					m_nextState = State.COST;
				}
				else
				{
					// 異常
					s_dialogResult = -1;
					// Acknowledging the "period over" dialog ends at the title screen.
					GameStateManager.GotoTitle();
				}
				break;
		}
	}

	/// <summary>
	/// コスト
	/// </summary>
	private void procCost()
	{
		GachaSchedulesData schedule = null;
		GachaStepsData step = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
		}
		// May be null; the checks below that need it test it first.
		UserData userData = GameStateManager.mUserData.mValue;
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Clears any stale answer before the checks decide whether to open a dialog.
				s_dialogResult = -1;
				
				// TERM is preset, so a path that opens no dialog goes straight to TERM with
				// s_dialogResult -1, and TERM reads that as "go to RECEIVE".
				m_internalState = InternalState.TERM;
				// Each failure branch below sets its own return target.
				m_requestState = State.NON;
				
				// 箱ガチャ.
				if( schedule.ex_gacha_type == (int)ExGachaType.BOX && !isBoxRemain(mGachaId) )
				{
					// A box gacha with no prizes left shows an OK dialog, then returns to RESULT
					// or DETAIL through m_requestState, depending on m_resulted.
					s_dialogResult = -1;
					m_gotoTop = false;
					if( m_resulted )
					{
						m_requestState = State.RESULT;
						m_prevState = State.RESULT;
					}
					else
					{
						m_requestState = State.DETAIL;
						m_prevState = State.DETAIL;
					}
					DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK36"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
					m_internalState = InternalState.MAIN;
				}
				else if( schedule != null && step != null && userData != null )
				{
					// 制限ガチャ(レベル).
					if( schedule.ex_gacha_type == (int)ExGachaType.LIMIT && schedule.limit_level > 0 && userData.level > schedule.limit_level )
					{
						// A level-limited gacha that the user's level exceeds shows a dialog and
						// returns to TOP once acknowledged.
						s_dialogResult = -1;
						m_gotoTop = true;
						DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK32"),
						                                                                    new object[]{schedule.name, schedule.limit_level} ),
						                                            BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
						m_internalState = InternalState.MAIN;
					}
					// 制限ガチャ(回数).
					else if( schedule.ex_gacha_type == (int)ExGachaType.LIMIT && schedule.limit_number > 0 && m_messanger.mUserGachas[ mGachaId ].play_total >= schedule.limit_number )
					{
						// A count-limited gacha already played limit_number times shows a dialog
						// and also returns to TOP.
						s_dialogResult = -1;
						m_gotoTop = true;
						DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK33"), new object[]{ schedule.name } ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
						m_internalState = InternalState.MAIN;
					}
					else if( ! isCostEnough( true, true ) )
					{
						// Neither the tickets nor the currency cover the step; the message depends
						// on the schedule's cost type.
						if( schedule.cost_type == CostTypeGamePoint )
						{
							s_dialogResult = -1;
							m_gotoTop = false;
							if( m_resulted )
							{
								m_requestState = State.RESULT;
								m_prevState = State.RESULT;
							}
							else
							{
								m_requestState = State.DETAIL;
								m_prevState = State.DETAIL;
							}
							DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_COMMON_D_SHORTAGE_MONEY"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
							m_internalState = InternalState.MAIN;
						}
						else if( schedule.cost_type == CostTypeMoney )
						{
							s_dialogResult = -1;
							// For the money cost type, m_gotoBfb makes MAIN follow the OK with a
							// second dialog offering the item shop.
							m_gotoBfb = true;
							if( m_resulted )
							{
								m_requestState = State.RESULT;
								m_prevState = State.RESULT;
							}
							else
							{
								m_requestState = State.DETAIL;
								m_prevState = State.DETAIL;
							}
							DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK01"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
							m_internalState = InternalState.MAIN;
						}
						else if( schedule.cost_type == CostTypeMedal )
						{
							s_dialogResult = -1;
							m_gotoTop = false;
							if( m_resulted )
							{
								m_requestState = State.RESULT;
								m_prevState = State.RESULT;
							}
							else
							{
								m_requestState = State.DETAIL;
								m_prevState = State.DETAIL;
							}
							DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK35"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
							m_internalState = InternalState.MAIN;
						}
						else if( schedule.ticket_item_category != 0 )
						{
							// For a ticket-only gacha, a dialog names the ticket that is short.
							if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
							{
								int ticket = searchGachaTicketId( mGachaId );
								if( ticket != -1 )
								{
									s_dialogResult = -1;
									m_gotoTop = false;
									if( m_resulted )
									{
										m_requestState = State.RESULT;
										m_prevState = State.RESULT;
									}
									else
									{
										m_requestState = State.DETAIL;
										m_prevState = State.DETAIL;
									}
									DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK04"), new object[]{ GetCostName( ticket ) } ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
									m_internalState = InternalState.MAIN;
								}
							}
						}
					}
					else if( SaveDataManager.Data.m_ScoutUseTicket == true )
					{
						// ガチャチケットを使う.
						if( !useTicket( ref schedule, ref step ) )
						{
							// ないので通貨でガチャ.
							useCurrency( ref schedule, ref step );
						}
						// useTicket or useCurrency opens the confirmation dialog (or, for the
						// tutorial's free draw, sets the answer directly); MAIN then waits for it.
						m_internalState = InternalState.MAIN;
					}
					else
					{
						// 通貨を使う.
						if( !useCurrency( ref schedule, ref step ) )
						{
							// ないのでガチャチケットを.
							useTicket( ref schedule, ref step );
						}
						// The save-data flag decides whether tickets or currency are tried first;
						// the other one is the fallback.
						m_internalState = InternalState.MAIN;
					}
				}
				break;
			case InternalState.MAIN:
				if( s_dialogResult == 0 )
				{
					// After the shortage OK, this replaces the dialog with a yes/no shop offer.
					// m_gotoBfb stays set, so a "yes" (1) opens the shop below.
					if (m_gotoBfb)
					{
						s_dialogResult = -1;
						m_gotoTop = false;
						DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_GACHA_D_CHECK02"), new object[]{}), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true);
					}
					else
					{
						if ( m_gotoTop )
						{
							m_nextState = State.TOP;
						}
						else if ( m_requestState != State.NON )
						{
							m_nextState = m_requestState;
							m_requestState = State.NON;
						}
						else
						{
							s_dialogResult = -1;
							m_internalState = InternalState.TERM;
						}
						m_gotoTop = false;
					}
				}
				else if( s_dialogResult == 1 )
				{
				 	// ショップへ.
					if( m_gotoBfb )
					{
					    // The callback clears m_gotoBfb again when the shop reports success.
					    ItemManager.Callback callback = (bool flg) =>
                        {
                            if (flg)
                            {
                                m_gotoBfb = false;
                            }
                        };
                        ItemManager.mInstance.ItemShop(ItemShopDialog.DrawType.BELLEVO_POINT, 0, callback);
                        
                        m_gotoBfb = false;// アイテム購入画面に入ったらフラグOFFにする
                        
						if( m_resulted )
						{
							m_nextState = State.RESULT;
							m_gotoTop = false;
						}
						else
						{
							m_nextState = State.DETAIL;
							m_gotoTop = false;
						}
					}
					else
					{
						// A "yes" on the draw confirmation goes through TERM with -1, which
						// continues to RECEIVE.
						s_dialogResult = -1;
						m_internalState = InternalState.TERM;
					}
				}
				else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
				{
					// Cancelling returns to the screen the draw was started from, without a draw.
					m_gotoBfb = false;
					// 結果から入ったか.
					if( m_resulted )
					{
						m_nextState = State.RESULT;
						m_gotoTop = false;
					}
					else
					{
						m_nextState = State.DETAIL;
						m_gotoTop = false;
					}
				}
				break;
			case InternalState.TERM:
				// -1 means every check passed and the draw was confirmed.
				if( s_dialogResult == -1 )
				{
					// 正常
					m_nextState = State.RECEIVE;
				}
				else
				{
					// 異常
					s_dialogResult = -1;
					
					// Reached when the state leaves with an answer still stored, for example after
					// a cancel back to DETAIL. m_skipFadeIn then keeps procDetail from hiding and
					// fading the detail view again.
					m_skipFadeIn = true;
				}
				break;
		}
	}
	/// <summary>
	/// 受領準備
	/// </summary>
	private void procReceive()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Waits in INIT while team data is still loading.
				if (isPlayerLoading())
				{
					DialogManager.GetInstance().AddNetworkAccess();
					return;
				}
				if (DialogManager.GetInstance().IsNetworkAccess)
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}
			
				// The presentation scenes start loading before the draw request, so they can be
				// ready when the reply arrives. m_directorLoad tells procError to unload them if
				// the request fails.
				SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER);
				SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.SCOUT_DIRECTOR_A);
				m_directorLoad = true;
			
				// Sends the draw for the selected schedule and current step; the last argument is
				// 1 when tickets were chosen first.
				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					// ガチャリクエスト.
					m_messanger.PlayGacha( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step, ( SaveDataManager.Data.m_ScoutUseTicket == true ) ? 1 : 0 );
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// Runs after the reply, because Update pauses while connecting.
				if( m_messanger != null && ! m_messanger.mSuccess )
				{
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					// The screen fades out before the presentation; the network counter raised
					// below keeps the wait indicator up until procAcquisition has the presentation
					// ready.
					startFadeOut();
					m_internalState = InternalState.TERM;
					
					// A draw that opened a retry transaction starts the countdown to its deadline.
					if( m_messanger != null && m_messanger.mTransactionKey != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
					{
						GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
						if( schedule != null )
						{
							// リトライ試行タイマー.
							m_messanger.TimerSetLimitRetry( m_messanger.mRetryEndTime, schedule.time_zone_type );
							m_messanger.TimerStart();
						}
						else
						{
							m_messanger.TimerOff();
						}
					}
					
					// 準備完了.
					m_nextState = State.ACQUISITION;
					DialogManager.GetInstance().AddNetworkAccess();
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// 演出
	/// </summary>
	private void procAcquisition()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Activates the presentation controller scene, which SceneLoad in procReceive or
				// procRetryGo loaded.
				if( ! SceneChanger.Instance.IsActive(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER) )
				{
					SceneChanger.Instance.SceneSetActive( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER, true );
				}

				// Stays in INIT until the presentation reports that setup is done.
				if( m_director != null)
				{
					if(!m_director.IsInitEnd())
					{
						break;
					}
				}
				else
				{
					// First pass: find the controller, hand it every result and the completion
					// callback, then break so that later frames poll IsInitEnd.
					GameObject scene = SceneChanger.Instance.GetScene( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER );
					if( scene != null )
					{
						m_director = scene.GetComponent< ScoutDirectorController >();
						if( m_director != null )
						{
							//複数対応
							if( m_messanger != null && m_messanger.mGachaResults != null && mElevenNo < m_messanger.mGachaResults.Count && m_messanger.mGachaResults[ mElevenNo ] != null )
							{
								m_director.Init( m_messanger.mGachaResults , ScoutDirectorCallback, ScoutDirectorController.Part.A );
							}
						}
						break;
					}
				}
				// Once the presentation is ready, the menu, the views and the background are
				// hidden so that only the presentation is visible.
				MenuCommon.Instance.ChangeMenuType(MenuCommon.MENU_TYPE.HIDE);
				allScreenDisable();
				if( eScoutBackGround != null )
				{
					eScoutBackGround.SetActive(false);
				}
				if(DialogManager.GetInstance().IsNetworkAccess)
				{
                    DialogManager.GetInstance().SubNetworkAccess();
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// Idle while the presentation plays. ScoutDirectorCallback switches the phase to
				// TERM from outside Update, and the TERM pass then sets STEP_UP and is swapped in
				// the same frame.
				break;
			case InternalState.TERM:
				// Shuts the presentation scene down and restores the background before the results
				// are shown.
				SceneChanger.Instance.SceneSetActive( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER, false );
				m_directorLoad = false;
				m_director = null;
				if( eScoutBackGround != null )
				{
					eScoutBackGround.SetActive(true);
				}
				if(m_messanger != null)
				{
					// Results are sorted once, before any result screen reads them.
					m_messanger.GachaResultSort();
				}
				m_retryAdditionOpen = false;
				m_retryAdditionClose = false;
				m_nextState = State.STEP_UP;
				m_fadeWait = true;
				break;
		}
	}

	/// <summary>
	/// 次のステップ
	/// </summary>
	private void procStepUp()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Straight after the presentation, only the result view is shown, with the
				// multi-result panel hidden until later.
				if( m_prevState == State.ACQUISITION )
				{
					allScreenDisable();
					if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
					{
						m_scoutBase[ SCENE_RESULT ].SetActive( true );
						ScoutResult result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
						if( result != null )
						{
							// 選手結果は寝かせておく.
							result.eScoutResultEleven.SetActive( false );
						}
					}
					
					if( DialogManager.GetInstance().IsNetworkAccess )
					{
						DialogManager.GetInstance().SubNetworkAccess();
					}
					startFadeIn();
				}

				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
					GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
					// タイマー.
					if( m_messanger.mUserGachas[ mGachaId ].step_end_time != null )
					{
						// Timer priority: the step-up end time first, then the retry deadline of
						// an open transaction, otherwise no timer.
						m_messanger.TimerSetLimitStepUp(m_messanger.mUserGachas[ mGachaId ].step_end_time, schedule.time_zone_type);
						m_messanger.TimerStart();
					}
					else if( m_messanger.mTransactionKey != null )
					{
						m_messanger.TimerSetLimitRetry(m_messanger.mRetryEndTime, schedule.time_zone_type);
						m_messanger.TimerStart();
					}
					else
					{
						m_messanger.TimerOff();
					}

					// 全ての演出を見終わった場合
					if(m_messanger.mGachaResults != null && mElevenCount >= m_messanger.mGachaResults.Count)
					{
						// Runs only once every result has been presented.
						s_dialogResult = -1;
						
						// ダイアログ.
						if(step.text != null)
						{
							// A step with text shows it and waits in MAIN; without text, the state
							// moves on to BONUS directly.
							DialogManager.mInstance.CallAppliDialogBase( step.GetStepText(), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
						}
						else
						{
							m_nextState = State.BONUS;
						}

						// Plain gachas, or a user still on the plain step, do not step up and go
						// to TERM at once. Otherwise MAIN waits for the step text to be
						// acknowledged.
						if(schedule.step_num <= GachaStepsData.PLANE_STEP || (m_messanger != null && m_messanger.mUserGachas[mGachaId] !=null && m_messanger.mUserGachas[ mGachaId ].step <= GachaStepsData.PLANE_STEP))
						{
							// リトライ送信タイマーを始める
							if(m_messanger.mTransactionKey != null)
							{
								m_messanger.TimerSetLimitRetry(m_messanger.mRetryEndTime,schedule.time_zone_type);
								m_messanger.TimerStart();
							}
							else
							{
								m_messanger.TimerOff();
							}
							// ステップアップしない.
							m_internalState = InternalState.TERM;
						}
						else
						{
							// ステップアップする.
							m_internalState = InternalState.MAIN;
						}
					}
					else
					{
						// Results still unpresented skip the step handling and continue to BONUS.
						m_internalState = InternalState.TERM;
					}
				}
				break;
			case InternalState.MAIN:
				// Overwriting m_prevState here keeps procBonus INIT from treating the next entry
				// as "straight after the presentation".
				m_prevState = State.TOP;
				if( m_fadeWait )
				{
					m_fadeWait = false;
				}
                
				if( s_dialogResult == 0 )
				{
					s_dialogResult = -1;
					
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// Every path out of the step-up state leads to BONUS.
				m_nextState = State.BONUS;
				break;
		}
	}
	/// <summary>
	/// ボーナス
	/// </summary>
	private void procBonus()
	{
		GachaSchedulesData schedule = null;
		GachaStepsData step = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
		}
		switch( m_internalState )
		{
			case InternalState.INIT:
				if( m_prevState == State.ACQUISITION )
				{
					allScreenDisable();
					if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
					{
						m_scoutBase[ SCENE_RESULT ].SetActive( true );
						ScoutResult result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
						if( result != null )
						{
							// 選手結果は寝かせておく.
							result.eScoutResultEleven.SetActive( false );
						}
					}
					
					if( DialogManager.GetInstance().IsNetworkAccess )
					{
						DialogManager.GetInstance().SubNetworkAccess();
					}
					startFadeIn();
				}
			
				// The bonus panel opens only when: the step has bonus items, every result has been
				// presented, no retry transaction is open, and the step is a single draw
				// (continue_num 1) or a bonus owed after a multi-draw has not been shown yet.
				if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null &&
					schedule != null && step != null && step.addition_item_data != null && step.addition_item_data.Count > 0 && 
					m_messanger.mGachaResults != null && mElevenCount >= m_messanger.mGachaResults.Count && m_messanger.mTransactionKey == null
				    && ((step.continue_num == 1) || m_retryAdditionOpen && !m_retryAdditionClose))
				{
					ScoutResult result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
					result.eScoutResultAddition.SetActive( true );
					// 追加景品のみ通知可能
					m_additionScoutReview = true;
					m_internalState = InternalState.MAIN;
				}
				else if( step != null && step.continue_num > 1 && step.addition_item_data != null && step.addition_item_data.Count > 0 && !m_retryAdditionOpen && m_messanger.mTransactionKey == null )
				{
					// For a multi-draw step, the bonus is first only marked as owed; procResult
					// MAIN comes back to BONUS once the multi-result panel is closed.
					m_retryAdditionOpen = true;
					m_internalState = InternalState.TERM;
				}
				else
				{
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.MAIN:
				m_prevState = State.TOP;
				if( m_fadeWait )
				{
					m_fadeWait = false;
				}
                 
				// Waits until the bonus panel has closed itself; if that panel was the owed
				// multi-draw bonus, it is marked as done.
				if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null && 
					!m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >().eScoutResultAddition.gameObject.activeSelf)
				{
					if(m_retryAdditionOpen)
					{
						m_retryAdditionClose = true;
					}

					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// RESULT is the default next screen.
				m_nextState = State.RESULT;

				ScoutResult termResult = m_scoutBase[ SCENE_RESULT ].GetComponent< ScoutResult >();

				// 結果が残っていなければ詳細へ戻る
				if( m_messanger != null && m_messanger.mGachaResults.Count == 0 )
				{
					// With no results left (all sold), the draw view is skipped and the detail
					// screen opens instead.
					startFadeOut();
					m_nextState = State.DETAIL;
					DialogManager.GetInstance().AddNetworkAccess();
				}
				
				// 11連結果の表示.
				if(m_prevState == State.STEP_UP || m_prevState == State.BONUS)
				{
					// When the panel was shown, MAIN already set m_prevState to TOP, so the
					// multi-result panel opens here only when BONUS went straight from INIT to
					// TERM.
					if( termResult != null && m_messanger != null && m_messanger.mOriginalGachaResults != null && m_messanger.mOriginalGachaResults.Count > 1 )
					{
						termResult.eScoutResultEleven.SetActive( true );
					}
				}
				break;
		}
	}
	/// <summary>
	/// 結果
	/// </summary>
	private void procResult()
	{
		ScoutResult result = null;
		GachaStepsData step = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
		}
		switch( m_internalState )
		{
			case InternalState.INIT:
				// The result currently selected becomes the default target of a sale.
				mSellNo = mElevenNo;
				
				// Resuming an open retry from the top screen needs the result view rebuilt, shown
				// and faded in.
				if( m_retryResume )
				{
					allScreenDisable();
					if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
					{
						m_scoutBase[ SCENE_RESULT ].SetActive( true );
					}
					m_retryResume = false;

					if( DialogManager.GetInstance().IsNetworkAccess )
					{
						DialogManager.GetInstance().SubNetworkAccess();
					}
					startFadeIn();
				}

				result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
				if( result != null )
				{
					// 11連結果を表示.
					if( m_prevState == State.STEP_UP || m_prevState == State.BONUS )
					{
						// The multi-result panel opens only after the step-up and bonus screens,
						// for draws with more than one original result, and not once the owed
						// bonus has closed.
						if( m_messanger != null && m_messanger.mOriginalGachaResults != null && m_messanger.mOriginalGachaResults.Count > 1 && !m_retryAdditionClose )
						{
							result.eScoutResultEleven.SetActive( true );
						}
					}
					if( result.eMaskObject != null )
					{
						result.eMaskObject.SetActive( false );
					}
				}
				if( m_skipFadeIn )
				{
					m_skipFadeIn = false;
				}

				// StartReview with all flags false only prompts in the cases where the gacha type
				// allows a prompt on plain entry.
				StartReview( false, false, false );

				m_prevState = State.TOP;
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				if( m_fadeWait )
				{
					m_fadeWait = false;
				}
                result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();

				// A bonus still owed opens once the multi-result panel has been closed.
				if( m_retryAdditionOpen && !m_retryAdditionClose && result != null && !result.eScoutResultEleven.gameObject.activeSelf)
				{
					// 追加景品の表示.
					m_nextState = State.BONUS;
				}
                 
                // The deadline dialog opened by timerCheck has been acknowledged.
                if( m_dialogOpen && s_dialogResult == 0 )
                {
                    m_dialogOpen = false;
                    s_dialogResult = -1;

					if( m_stepupLimitOver )
					{
						// 一覧を最新に.
						if( m_messanger != null )
						{
							m_messanger.GetPlayGachas();
						}
						m_stepupLimitOver = false;
					}

					// If the retry deadline passed with a transaction open, the draw is committed
					// through SEND; the tutorial retry only sets the SEND follow-up.
					if(m_messanger != null && m_messanger.mTransactionKey != null)
					{
						// タイマー止める.
						m_messanger.TimerOff();

						if( eScoutTutorial != null && eScoutTutorial.IsTutorialRetryGacha() )
						{
							m_requestState = State.SEND;
							eScoutTutorial.TutorialStartPremiumGachaFinish();
							break;
						}
						else
						{
							// 送信.
									
							// 追加景品の表示.
							if( step != null && step.addition_item_data != null && step.addition_item_data.Count>0 && m_messanger.mGachaResults != null && mElevenCount >= m_messanger.mGachaResults.Count)
							{
								// A bonus owed after the commit makes SEND return to RESULT, from
								// where it is shown.
								m_retryAdditionOpen = true;
								m_requestState = State.RESULT;
							}

							m_nextState = State.SEND;
						}
					}

					if(m_messanger != null)
					{
						m_messanger.TimerOff();
					}
				}
				if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
				{
					// Badge counts on the result view are recomputed every idle frame.
					m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >().BadgeUpdate();
				}
				break;
			case InternalState.TERM:
				break;
		}

		// タイマーのイベント.
		timerCheck();
	}
	/// <summary>
	/// 送信
	/// </summary>
	private void procSend()
	{
		GachaSchedulesData schedule = null;
		GachaStepsData step = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step);
		}
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Both views are masked while the transaction is closed.
				if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length && m_scoutBase[ SCENE_DETAIL ] != null )
				{
					ScoutDetail scoutDetail = m_scoutBase[ SCENE_DETAIL ].transform.GetComponent< ScoutDetail >();
					if( scoutDetail != null && scoutDetail.eMaskObject != null )
					{
						scoutDetail.eMaskObject.SetActive( true );
					}
				}
				if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length &&  m_scoutBase[ SCENE_RESULT ] != null )
				{
					m_scoutBase[ SCENE_RESULT ].SetActive( true );
					ScoutResult result = m_scoutBase[ SCENE_RESULT ].transform.GetComponent< ScoutResult >();
					if( result != null && result.eMaskObject != null )
					{
						result.eMaskObject.SetActive( true );
					}
				}
				
				// With an open transaction, CancelRetryGacha is sent after the team data has
				// loaded, and the review logic is told that the draw was a retry draw.
				if( m_messanger.mTransactionKey != null )
				{
					// 選手データ待ち
					if (isPlayerLoading())
					{
						DialogManager.GetInstance().AddNetworkAccess();
						return;
					}
					else
					{
						if(DialogManager.GetInstance().IsNetworkAccess)
						{
						    DialogManager.GetInstance().SubNetworkAccess();
						}
					}

					if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
					{
						// トランザクションキャンセル.
						m_messanger.CancelRetryGacha( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id );
						m_retryScoutReview = true;
					}
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// MAIN runs only after the reply, because Update pauses while connecting; it just
				// moves to TERM.
				m_internalState = InternalState.TERM;
				break;
			case InternalState.TERM:
				// The retry countdown ends here; a step-up gacha with an end time starts its own
				// countdown again.
				m_messanger.TimerOff();
				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					if( m_messanger.mUserGachas[ mGachaId ].step_end_time != null && schedule != null )
					{
						m_messanger.TimerSetLimitStepUp(m_messanger.mUserGachas[ mGachaId ].step_end_time, schedule.time_zone_type);
						m_messanger.TimerStart();
					}
				}
				// A follow-up set by ClickOkButton, GachaStart or procResult decides where to go
				// next.
				if( m_requestState != State.NON )
				{
					// 結果の再表示の場合は、表示し直す.
					if( m_requestState == State.RESULT || m_requestState == State.BONUS )
					{
						ScoutResult result = m_scoutBase[ SCENE_RESULT ].GetComponent< ScoutResult >();
						if( result != null )
						{
							// Returning to RESULT or BONUS redraws the result view with the list
							// that is now committed.
							result.Refresh();
							// 追加景品の表示.
							if( m_requestState == State.RESULT )
							{
								// A committed draw whose results have all been presented and whose
								// step has bonus items owes the bonus panel.
								if( schedule != null && step != null && step.addition_item_data != null && step.addition_item_data.Count>0 && null !=m_messanger.mGachaResults && mElevenCount >= m_messanger.mGachaResults.Count && m_messanger.mTransactionKey == null)
								{
									m_retryAdditionOpen = true;
								}
							}
						}
					}
					m_nextState = m_requestState;
					m_requestState = State.NON;
				}
				else
				{
					// With no follow-up, the screen fades out, a review may be prompted as a retry
					// draw, and the state returns to TOP.
					startFadeOut();
					StartReview( true, false, false );
					m_nextState = State.TOP;
					m_topFade = true;
				}
				break;
		}
	}
	/// <summary>
	/// 売却確認
	/// </summary>
	private void procReleaseConfirm()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Price and medals are computed afresh for each sale.
				m_sellPrice = 0;
				m_sellMedal = 0;
				s_dialogResult = -1;
	
			
				if( m_messanger != null && m_messanger.mGachaResults != null && mSellNo < m_messanger.mGachaResults.Count &&  m_messanger.mGachaResults[ mSellNo ] != null )
				{
					m_sellPlayerData = null;
					// Only players have a sell dialog; items return straight to RESULT.
					if( IsCategoryFootballer( m_messanger.mGachaResults[ mSellNo ].target_type ) )
					{
						// Builds a temporary owned-player view of the result, using the ticket
						// flag recorded when the draw was confirmed.
						m_sellPlayerData = GetOwnedFootballerData( m_messanger.mGachaResults[ mSellNo ], m_UsedMyTicket );
						if( m_sellPlayerData != null )
						{
							// The base price plus any level bonus; see getPlayerSellPrice.
							m_sellPrice = getPlayerSellPrice( ref m_sellPlayerData );
							m_sellMedal = getPlayerSellMedal( ref m_sellPlayerData );

							// Whether money is already at its cap.
							bool money = GameStateManager.IsMoneyMax();
							UserData userData = GameStateManager.mUserData.mValue;

							// A player marked as not sellable gets an OK dialog; answer 0 then
							// returns to RESULT.
							if( m_sellPlayerData.pcData.other_can_sell == 0 )
							{
								DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHARESULT_D_CHECK18"),
									new object[]{m_sellPlayerData.commonData.name,
									m_sellPlayerData.commonData.playing_year} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
							}
							else if( m_messanger.mGachaResults[ mSellNo ].user_box_id != null && userData != null &&
							    ( ( money && GameStateManager.IsMedalMax() ) || (money && m_sellMedal == 0) ) )
							{
								// If a result destined for the box would add nothing (money at its
								// cap and either medals at their cap or no medal payout), an error
								// dialog is shown instead.
								DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_ERROR_64"),
							  		new object[]{m_sellPlayerData.commonData.name,
									 	m_sellPlayerData.commonData.playing_year} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
							}
							else if( m_sellMedal > 0 )
							{
								// With a medal payout, the dialog lists both the price and the
								// medals.
								DialogManager.mInstance.CallAppliDialogBase( 
									string.Format( TextDataManager.Change("MSG_GACHARESULT_D_CHECK16"),
									new object[]{m_sellPlayerData.commonData.name,
									m_sellPlayerData.commonData.playing_year,
									m_sellPlayerData.level,
									m_sellPrice,
									m_sellMedal} ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
							}
							else
							{
								DialogManager.mInstance.CallAppliDialogBase( 
									string.Format( TextDataManager.Change("MSG_GACHARESULT_D_CHECK08"),
									new object[]{m_sellPlayerData.commonData.name,
									m_sellPlayerData.commonData.playing_year,
									m_sellPlayerData.level,
									m_sellPrice} ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
							}
						}
						else
						{
							// A result that cannot be turned into a player returns to RESULT with
							// no dialog.
							m_nextState = State.RESULT;
						}
					}
					else if( m_messanger.mGachaResults[ mSellNo ].target_type == TargetTypeItem )
					{
						m_nextState = State.RESULT;
					}
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// "Yes" (1) starts the limit checks (game points, then medals, then the sale); any
				// other answer returns to RESULT.
				if( s_dialogResult == 1 )
				{
					s_dialogResult = -1;
					m_nextState = State.GAME_POINT_OVER;
				}
				else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				else if( s_dialogResult == 0 )
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// ゲームポイント上限オーバー
	/// </summary>
	private void procGamePointOver()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				s_dialogResult = -1;
				UserData userData = GameStateManager.mUserData.mValue;
				// A warning appears only if the sale would pass the cap. For example, 900 points
				// plus a price of 200 against a cap of 1000 gives 1100, so the yes/no dialog is
				// shown.
				if( userData != null && userData.game_point + m_sellPrice > MaxGamePoint )
				{
					DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_COMMON_D_LIMITOVER03"), new object[]{} ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
				}
				else
				{
					m_nextState = State.MEDAL_OVER;
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// "Yes" accepts the excess and moves on to the medal check; cancelling returns to
				// RESULT.
				if( s_dialogResult == 1 )
				{
					s_dialogResult = -1;
					m_nextState = State.MEDAL_OVER;
				}
				else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				else if( s_dialogResult == 0 )
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// メダル上限オーバー
	/// </summary>
	private void procMedalOver()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				s_dialogResult = -1;
				UserData userData = GameStateManager.mUserData.mValue;
				// Same check for medals: the current medals plus m_sellMedal are compared with
				// MaxMedal.
				if( userData != null && userData.medal + m_sellMedal > MaxMedal )
				{
					DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_COMMON_D_LIMITOVER02"), new object[]{} ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
				}
				else
				{
					m_nextState = State.RELEASE;
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// "Yes" proceeds to the sale itself.
				if( s_dialogResult == 1 )
				{
					s_dialogResult = -1;
					m_nextState = State.RELEASE;
				}
				else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				else if( s_dialogResult == 0 )
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// 売却実施
	/// </summary>
	private void procRelease()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Waits for team data before selling.
				if (isPlayerLoading())
				{
					DialogManager.GetInstance().AddNetworkAccess();
					return;
				}
				if (DialogManager.GetInstance().IsNetworkAccess)
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}
				if( m_messanger != null && m_messanger.mGachaResults != null && mSellNo < m_messanger.mGachaResults.Count &&  m_messanger.mGachaResults[ mSellNo ] != null )
				{
					GachaResult result = m_messanger.mGachaResults[ mSellNo ];
					// Sells the result chosen through mSellNo.
					m_messanger.SellItem( ref result );
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// The reply is read after Update's connection pause; failure goes to ERROR.
				if( m_messanger != null && ! m_messanger.mSuccess )
				{
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					m_nextState = State.RELEASED;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// 売却完了後
	/// </summary>
	private void procReleased()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				s_dialogResult = -1;
				// Confirms the sale, and TERM waits for the OK.
				DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHARESULT_D_CHECK09"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				if( s_dialogResult == 0 )
				{
					s_dialogResult = -1;
					
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// With a follow-up set by ClickReleaseButton, the sold entry is removed from the
				// result list; without one, the list is left as it is and DETAIL opens.
				if( m_requestState != State.NON )
				{
					if( m_messanger != null )
					{
						m_messanger.GachaResultRemoveAt( mSellNo );
					}
					// 結果に戻るか.
					if( m_requestState == State.RESULT )
					{
						ScoutResult result = m_scoutBase[ SCENE_RESULT ].GetComponent< ScoutResult >();
						// Results remain, so the result view is redrawn without the sold entry.
						if( m_messanger != null && m_messanger.mGachaResults.Count > 0 )
						{
							if( result != null )
							{
								result.Refresh();
							}
							m_nextState = m_requestState;
							m_requestState = State.NON;
							break;
						}
						else if(m_messanger != null && m_messanger.mGachaResults.Count == 0 && m_retryAdditionOpen && !m_retryAdditionClose)
						{
							// The last result was sold but a bonus is still owed: the multi-result
							// panel is hidden and the bonus is shown.
							if( result != null )
							{
								result.Refresh();
								// 表示状態をOFFに.
								result.eScoutResultEleven.SetActive( false );
							}

							// 追加景品の表示.
							m_nextState = State.BONUS;
							break;
						}
						else
						{
							// Nothing remains to show, so the detail screen opens with a fade.
							startFadeOut();
							m_nextState = State.DETAIL;
					        DialogManager.GetInstance().AddNetworkAccess();
							break;
						}
					}
					// A follow-up other than RESULT is taken as it is.
					m_nextState = m_requestState;
					m_requestState = State.NON;
				}
				else
				{
					// A single-result sale returns to the detail screen.
					startFadeOut();
					m_nextState = State.DETAIL;
					DialogManager.GetInstance().AddNetworkAccess();
				}
				break;
		}
	}
	/// <summary>
	/// リトライ
	/// </summary>
	private void procRetry()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Clears any stale answer before the retry dialog.
				s_dialogResult = -1;
				int num = 0;
				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
					if( schedule != null )
					{
						// Retries still available; for example, retry_num 3 and mRetryNum 1 show
						// 2.
						num = schedule.retry_num - m_messanger.mRetryNum;
					}
					if( m_messanger.mGachaResults != null && mElevenNo < m_messanger.mGachaResults.Count &&  m_messanger.mGachaResults[ mElevenNo ] != null )
					{
						// The dialog is shown only when the current result resolves to a player or
						// an item; otherwise the state returns to RESULT.
						if( IsCategoryFootballer( m_messanger.mGachaResults[ mElevenNo ].target_type ) )
						{
							OwnedFootballerData player = GetOwnedFootballerData( m_messanger.mGachaResults[ mElevenNo ], m_UsedMyTicket );
							if( player != null )
							{
								DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK10"),	new object[]{ num } ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
								// The player object was built only to confirm the result resolves,
								// so its references are dropped at once.
								player.pcData = null;
								player.commonData = null;
								player.dynamicData = null;
								player.levelData = null;
								player = null;
							}
							else
							{
								m_nextState = State.RESULT;
							}
						}
						else if( m_messanger.mGachaResults[ mElevenNo ].target_type == TargetTypeItem )
						{
							ItemData item = GetItemData( m_messanger.mGachaResults[ mElevenNo ] );
							if( item != null )
							{
								DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK10"),	new object[]{ num } ), BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
								item = null;
							}
							else
							{
								m_nextState = State.RESULT;
							}

						}
					}
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// "Yes" redraws; cancelling returns to RESULT. Answer 0 is not handled in this
				// state.
				if( s_dialogResult == 1 )
				{
					s_dialogResult = -1;
					m_nextState = State.RETRY_GO;
				}
				else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
				{
					s_dialogResult = -1;
					m_nextState = State.RESULT;
				}
				break;
			case InternalState.TERM:
				break;
		}
	}
	/// <summary>
	/// リトライ準備
	/// </summary>
	private void procRetryGo()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// The redraw also waits for team data.
				if (isPlayerLoading())
				{
					DialogManager.GetInstance().AddNetworkAccess();
					return;
				}
				if (DialogManager.GetInstance().IsNetworkAccess)
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}
				
				// Sends the draw for the same schedule and step, keeping the ticket-first
				// preference.
				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					// ガチャリクエスト.
					m_messanger.PlayGacha( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step, ( SaveDataManager.Data.m_ScoutUseTicket == true ) ? 1 : 0 );
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				if( m_messanger != null && ! m_messanger.mSuccess )
				{
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					// After a successful redraw, the screen fades out, the presentation counter
					// restarts and the presentation scenes are loaded again, as in procReceive.
					startFadeOut();
					mElevenCount = 0;
				
					SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER);
					SceneChanger.Instance.SceneLoad(SceneChanger.SceneName.SCOUT_DIRECTOR_A);
					m_directorLoad = true;
					
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// Restarts the retry countdown for the new transaction.
				if( m_messanger != null && m_messanger.mTransactionKey != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
					if( schedule != null )
					{
						// リトライ試行タイマー.
						m_messanger.TimerSetLimitRetry( m_messanger.mRetryEndTime, schedule.time_zone_type );
						m_messanger.TimerStart();
					}
					else
					{
						m_messanger.TimerOff();
					}
				}
				
				// 準備完了.
				m_nextState = State.ACQUISITION;
				// Lowered by procAcquisition once the presentation is ready.
				DialogManager.GetInstance().AddNetworkAccess();
				break;
		}
	}
	/// <summary>
	/// 選手候補
	/// </summary>
	private void procCandidate()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// tutorial() has just rebuilt the candidate view; it receives the gacha index
				// here.
				if( m_scoutBase != null && SCENE_CANDIDATE < m_scoutBase.Length && m_scoutBase[ SCENE_CANDIDATE ] != null )
				{
					m_scoutBase[ SCENE_CANDIDATE ].SetActive( true );
					if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
					{
						m_scoutBase[ SCENE_CANDIDATE ].transform.GetComponent< ScoutCandidate >().SetGachaId( mGachaId );
					}
				}
				// Lowers the counter raised by ClickDetailButton.
				if( DialogManager.GetInstance().IsNetworkAccess )
				{
					DialogManager.GetInstance().SubNetworkAccess();
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				break;
			case InternalState.TERM:
				// Only the candidate view is hidden; the top view below it is left intact.
				if( m_scoutBase != null && SCENE_CANDIDATE < m_scoutBase.Length && m_scoutBase[ SCENE_CANDIDATE ] != null )
				{
					m_scoutBase[ SCENE_CANDIDATE ].SetActive( false );
				}
				break;
		}
	}
	/// <summary>
	/// 履歴
	/// </summary>
	private void procHistory()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Hides all views before showing the history view and fading in.
				allScreenDisable();
				
				if( m_scoutBase != null && SCENE_HISTORIES < m_scoutBase.Length && m_scoutBase[ SCENE_HISTORIES ] != null )
				{
					m_scoutBase[ SCENE_HISTORIES ].SetActive( true );
				}
				
				if( m_messanger != null )
				{
					// Starts from the page the messenger currently holds.
					m_reqPage = m_messanger.mNowPage;
				}
				
				startFadeIn();
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// A page change destroys and re-instantiates the history view, so that the new
				// page is drawn from scratch.
				if( m_refresh )
				{
					if( m_scoutBase != null && SCENE_HISTORIES < m_scoutBase.Length && m_scoutBase[ SCENE_HISTORIES ] != null )
					{
						m_scoutBase[ SCENE_HISTORIES ].SetActive( false );
						Destroy( m_scoutBase[ SCENE_HISTORIES ].gameObject );
						m_scoutBase[ SCENE_HISTORIES ] = null;
						Resources.UnloadUnusedAssets();
					}
					if( eScoutObject != null && SCENE_HISTORIES < eScoutObject.Length && eScoutObject[ SCENE_HISTORIES ] != null )
					{
						m_scoutBase[ SCENE_HISTORIES ] = Instantiate( eScoutObject[ SCENE_HISTORIES ] );
					}
					if( m_scoutBase != null && SCENE_HISTORIES < m_scoutBase.Length && m_scoutBase[ SCENE_HISTORIES ] != null )
					{
						m_scoutBase[ SCENE_HISTORIES ].transform.SetParent( this.transform );
						m_scoutBase[ SCENE_HISTORIES ].SetActive( true );
					}
					if( m_messanger != null )
					{
						m_reqPage = m_messanger.mNowPage;
					}
					m_refresh = false;
				}
				break;
			case InternalState.TERM:
                      
				// Any exit from the history screen goes to TOP.
				m_nextState = State.TOP;
				break;
		}
	}
	/// <summary>
	/// リセット
	/// </summary>
	private void procResetBox()
	{
		switch( m_internalState )
		{
			case InternalState.INIT:
				// Asks the server to reset the box for the selected schedule.
				if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
				{
					m_messanger.ResetBoxGacha( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id );
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				if( m_messanger != null && ! m_messanger.mSuccess )
				{
					m_internalState = InternalState.TERM;
					m_nextState = State.ERROR;
				}
				else
				{
					// After success, an OK dialog is shown; once it is acknowledged, the state
					// returns to TOP.
					if (m_dialogOpen)
					{
						if ( s_dialogResult == 0 )
						{
							m_dialogOpen = false;
							s_dialogResult = -1;
							m_internalState = InternalState.TERM;
						}
					}
					else
					{
						m_dialogOpen = true;
						s_dialogResult = -1;
						DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK12"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
					}
				}
				break;
			case InternalState.TERM:
				m_nextState = State.TOP;
				break;
		}
	}

	/// <summary>
	/// エラー
	/// </summary>
	private void procError()
	{
		SceneChanger scene = SceneChanger.Instance;
		// UNKNOWN_ERROR is used when there is no messenger, which routes to the title screen
		// through the default case.
		Network.StatusCode status = Network.StatusCode.UNKNOWN_ERROR;
		if( m_messanger != null )
		{
			status = m_messanger.mStatusCode;
		}

		switch( m_internalState )
		{
			case InternalState.INIT:
				// A failed draw leaves the screen faded out from the result or detail flow, so it
				// fades back in unless the draw came from TOP or CANDIDATE.
				if(m_messanger.mCommand == Common.ApiType.PlayGacha)
				{
					if( m_prevState != State.TOP && m_prevState != State.CANDIDATE )
					{
						startFadeIn();
					}
				}
				m_internalState = InternalState.MAIN;
				break;
			case InternalState.MAIN:
				// Waits until any answer arrives or the messenger reports that its own error
				// dialog closed.
				if( s_dialogResult == 0 || s_dialogResult == 1 || s_dialogResult == 2 || s_dialogResult == 3 ||
					( m_messanger != null && m_messanger.mErrDialogClose )
				)
				{
					m_internalState = InternalState.TERM;
				}
				break;
			case InternalState.TERM:
				// If presentation scenes were loaded for the failed draw, TERM waits while neither
				// has finished loading, then ends the presentation and deletes both.
				if( m_directorLoad )
				{
					if( ! scene.IsLoaded( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER ) && ! scene.IsLoaded( SceneChanger.SceneName.SCOUT_DIRECTOR_A ) )
					{
						break;
					}
					if( m_director == null )
					{
						GameObject directorController = scene.GetScene( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER );
						if( directorController != null )
						{
							m_director = directorController.GetComponent< ScoutDirectorController >();
						}
					}
					if( m_director != null )
					{
						m_director.End();
					}
					scene.DeleteScene( SceneChanger.SceneName.SCOUT_DIRECTOR_CONTROLLER );
					scene.DeleteScene( SceneChanger.SceneName.SCOUT_DIRECTOR_A );
					m_directorLoad = false;
				}
				// The status code decides the exit: title screen, back to the screen before the
				// request, the top scene, or the shops.
				switch( status )
				{
					case Network.StatusCode.USER_FOOTBALLER_NOT_FOUND:
					case Network.StatusCode.INVALID_REQUEST_PARAMETER:
					case Network.StatusCode.INVALID_REQUEST_BODY:
						GameStateManager.GotoTitle();
						break;
					case Network.StatusCode.USER_ITEM_NOT_FOUND:
					case Network.StatusCode.NOT_ENOUGH_MEDAL:
					case Network.StatusCode.GACHA_UPPER_LIMIT_LEVEL:
					case Network.StatusCode.GACHA_UPPER_LIMIT_TIME_STEP:
					case Network.StatusCode.GACHA_UPPER_LIMIT_NUMBER:
					case Network.StatusCode.GACHA_UPPER_LIMIT_NUMBER_RETRY:
					case Network.StatusCode.GIFT_NOT_FOUND:
					case Network.StatusCode.ITEM_CANNOT_SELL:
					case Network.StatusCode.ITEM_CANNOT_SELL_ON_TRADE:
					case Network.StatusCode.LIMIT_GAME_POINT:
					case Network.StatusCode.ITEM_CANNOT_SELL_ON_DECK:
					case Network.StatusCode.ITEM_CANNOT_SELL_ON_ABROAD:
					case Network.StatusCode.NOT_ENOUGH_ITEM_COUNT:
						// Recoverable shortages and limits return to the state saved in
						// m_beforeState.
						m_nextState = m_beforeState;
						break;
					case Network.StatusCode.CAMPAIGN_EXPIRED:
					case Network.StatusCode.TRANSACTION_NOT_FOUND:
					case Network.StatusCode.TRANSACTION_ALREADY_COMMITTED:
					case Network.StatusCode.INVALID_TRANSACTION_STATE:
					case Network.StatusCode.INVALID_TRANSACTION_PARAM:
					case Network.StatusCode.GACHA_EXPIRED:
					case Network.StatusCode.GACHA_EXPIRED_RETRY:
					case Network.StatusCode.GACHA_BOX_NON_RESERT_ERROR:
					case Network.StatusCode.GACHA_MASTER_NOT_MATCH:
						// Expired gachas, campaigns and transactions restart the app's top scene.
						scene.SceneChange( SceneChanger.SceneName.TOP, true );
						break;
					case Network.StatusCode.NOT_ENOUGH_GAME_POINT:
						// Short on game points: "yes" opens the player sell list and cancelling
						// returns to the previous state.
						if( s_dialogResult == 1 )
						{
							scene.SceneChange( SceneChanger.SceneName.PLAYER_SELL_LIST, true );
						}
						else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
						{
							m_nextState = m_beforeState;
						}
						break;
					case Network.StatusCode.NOT_ENOUGH_MONEY:
						if( s_dialogResult == 1 )
						{
						    // Short on money: "yes" opens the item shop with an empty callback,
						    // and both answers return to the previous state.
						    ItemManager.Callback callback = delegate(bool flg) {};
						    ItemManager.mInstance.ItemShop(ItemShopDialog.DrawType.BELLEVO_POINT, 0, callback);
                        
							m_nextState = m_beforeState;
						}
						else if( s_dialogResult == 2 || s_dialogResult == 3 ) // 戻る.
						{
							m_nextState = m_beforeState;
						}
						break;
					case Network.StatusCode.GACHA_UPPER_LIMIT_TIME_RETRY:
						// A retry whose time ran out goes back to this scene's top screen.
						m_nextState = State.TOP;
						break;
					default:
						// Any other status code ends at the title screen.
						GameStateManager.GotoTitle();
						break;
				}
				break;
		}
	}

	/// <summary>
	/// 制限時間判定
	/// </summary>
	private void timerCheck()
	{
		// Runs only while no deadline dialog is open; m_dialogOpen stays true until procDetail or
		// procResult sees the OK, so the dialog is opened once per deadline.
		if( ! m_dialogOpen && m_messanger != null && m_messanger.mTimer != null )
		{
			// TotalSeconds at or below zero means the deadline has passed.
			if( m_messanger.TimerGetElapsedLimit( true ).TotalSeconds <= 0 )
			{
				m_dialogOpen = true;
				s_dialogResult = -1;
				// An open transaction gets the retry-deadline message; a step-up step past the
				// plain step gets the step-up message and sets m_stepupLimitOver.
				if(m_messanger.mTransactionKey != null) DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHA_D_CHECK13"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
				else if( m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null && m_messanger.mUserGachas[mGachaId].step > GachaStepsData.PLANE_STEP)
				{
					DialogManager.mInstance.CallAppliDialogBase( string.Format( TextDataManager.Change("MSG_GACHARESULT_D_CHECK21"), new object[]{} ), BaseDialog.ButtonType.Ok, CallBackDialogCommon, true );
					m_stepupLimitOver = true;
				}
			}
		}
	}

	/// <summary>
	/// フェードイン開始
	/// </summary>
	private void startFadeIn()
	{
		// Both fades take a quarter of a second.
		Fader.Instance.FadeStart( Fader.Type.FADE_IN, 0.25f, false );
	}

	/// <summary>
	/// フェードアウト開始
	/// </summary>
	private void startFadeOut()
	{
		Fader.Instance.FadeStart( Fader.Type.FADE_OUT, 0.25f, false );
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void initialize()
	{
		// Called from Awake and again from each OnEnable; the messenger is created only if the
		// earlier attempt failed.
		if( m_messanger == null )
		{
			try
			{
				m_messanger = new Scout.Messanger();
			}
			catch (System.OutOfMemoryException)
			{
			}
		}
		if( m_messanger != null )
		{
			// Clears the messenger's data from the previous visit.
			m_messanger.Reset();
		}
		// Every activation starts at the top screen in INIT.
		m_nowState = State.TOP;
		m_nextState = State.TOP;
		m_prevState = State.TOP;
		m_requestState = State.NON;
		m_internalState = InternalState.INIT;

		// Jump and scroll flags are deliberately left alone, so a request set in OnEnable survives
		// this reset.
		m_skipFadeIn = true;
		m_resulted = false;
		m_back = false;
		m_refresh = false;
		m_reqPage = 0;
		m_reqGetPlayGachas = false;
		m_dialogOpen = false;
		s_dialogResult = -1;
		m_gotoTop = false;
		m_retryResume = false;
		m_retryAdditionOpen = false;
		m_retryAdditionClose = false;
		mElevenNo = 0;
		mElevenCount = 0;
		m_UsedMyTicket = false;
		m_stepupLimitOver = false;
		m_retryScoutReview = false;
		m_elevenScoutReview = false;
		m_additionScoutReview = false;

		// Hides every view and unloads assets no longer used.
		allScreenDisable();
	}

	/// <summary>
	/// メッセンジャー取得
	/// </summary>
	public Scout.Messanger GetMessanger()
	{
		return m_messanger;
	}

	/// <summary>
	/// リトライガチャ保有判定
	/// </summary>
	private bool HaveRetryGachaStatus()
	{
		// A retry is pending only when both the transaction key and the saved retry status exist.
		if( m_messanger != null && m_messanger.mTransactionKey != null && m_messanger.mRetryGachaStatus != null )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 全画面を非アクティブ化
	/// </summary>
	private void allScreenDisable()
	{
		if( m_scoutBase != null )
		{
			// Hides the live views; the templates are hidden as well below.
			for( int i = 0; i < m_scoutBase.Length; ++i )
			{
				if( m_scoutBase[i] != null )
				{
					m_scoutBase[i].SetActive(false);
				}
			}
		}
		if( eScoutObject != null )
		{
			for( int i = 0; i < eScoutObject.Length; ++i )
			{
				if( eScoutObject[i] != null )
				{
					eScoutObject[i].SetActive(false);
				}
			}
		}
		// Frees assets that no live object references any more.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// 画面を解放
	/// </summary>
	private void destroy( int scene_no )
	{
		// Destroys every live view except the one at scene_no. The callers in tutorial() then
		// destroy and recreate that slot themselves.
		if( m_scoutBase != null )
		{
			for( int i = 0; i < m_scoutBase.Length; ++i )
			{
				if( m_scoutBase[i] != null && scene_no != i )
				{
					m_scoutBase[i].SetActive(false);
					Destroy(m_scoutBase[i].gameObject);
					m_scoutBase[i] = null;
				}
			}
		}
	}

	/// <summary>
	/// 開催期間外チェック
	/// </summary>
	private bool isHeldExit()
	{
		// Returns true (treated as outside the open period) when the gacha or its schedule cannot
		// be found.
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
			if( schedule != null )
			{
				return ! GameStateManager.IsWithinTheTime(schedule.time_zone_type, schedule.start_at, schedule.end_at );
			}
		}
		return true;
	}
	
	/// <summary>
	/// BOXチェック
	/// </summary>
	private bool isBoxRemain( int id )
	{
		if( m_messanger != null && m_messanger.mUserGachas != null && id < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ id ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ id ].gacha_schedule_id);
			if( schedule != null )
			{
				// Compares the prizes in the box with those already drawn, summed over every
				// rarity. For example, 10 prizes with 10 drawn gives 0, so nothing remains.
				int all = schedule.rare7s_amount + schedule.rare7_amount + schedule.rare6_amount + schedule.rare5_amount + schedule.rare4_amount + schedule.rare3_amount + schedule.rare2_amount + schedule.rare1_amount;
				int count = m_messanger.mUserGachas[ id ].rare7s_num + m_messanger.mUserGachas[ id ].rare7_num + m_messanger.mUserGachas[ id ].rare6_num + m_messanger.mUserGachas[ id ].rare5_num + m_messanger.mUserGachas[ id ].rare4_num + m_messanger.mUserGachas[ id ].rare3_num + m_messanger.mUserGachas[ id ].rare2_num + m_messanger.mUserGachas[ id ].rare1_num;
				return (all - count) > 0;
			}
		}
		return false;
	}
	
	/// <summary>
	/// コスト充足判定
	/// </summary>
	private bool isCostEnough( bool ticket = true, bool cost = true )
	{
		// ticket and cost choose which resources are counted; useTicket passes false for cost to
		// test tickets alone.
		bool enough = false;
		if( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			// チケットの確認.
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id );
			GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step );
			if( schedule != null && step != null )
			{
				if( ticket && schedule.ticket_item_category != 0 )
				{
					// A ticket price of 0 counts as covered.
					if( step.ticket_value == 0 )
					{
						enough = true;
					}
					else
					{
                        // Integer division: 5 tickets for a price of 3 gives 1, which is enough; 2
                        // tickets give 0, which is not.
                        enough = ((GetTicketNum( schedule.ticket_item_category ) / step.ticket_value) > 0);
					}
				}
				// Enough tickets already settles it, and currency is not checked.
				if( enough )
				{
					return enough;
				}

				// 通貨の確認.
				if( cost )
				{
					UserData userData = GameStateManager.mUserData.mValue;
					if( userData != null )
					{
						if( schedule.cost_type == CostTypeGamePoint )
						{
							if( step.cost_value == 0 )
							{
								enough = true;
							}
							else
							{
                                enough = ((userData.game_point / step.cost_value) > 0);
							}
						}
						else if( schedule.cost_type == CostTypeMoney )
						{
							if( step.cost_value == 0 )
							{
								enough = true;
							}
							else
							{
                                // The money cost type counts free and paid money together.
                                enough = (((userData.free_money + userData.toll_money) / step.cost_value) > 0);
							}
						}
						else if( schedule.cost_type == CostTypeMedal )
						{
							if( step.cost_value == 0 )
							{
								enough = true;
							}
							else
							{
                                enough = ((userData.medal / step.cost_value) > 0);
							}
						}
					}
				}
			}
		}
		return enough;
	}

	/// <summary>
	/// チケット種類数取得
	/// </summary>
	public int GetTicketCategoryNum( int category_id )
	{
		// Counts held ticket entries in the category (kinds), not their quantity; useTicket uses
		// it to tell one kind from several.
		int num = 0;
		if( m_messanger != null && m_messanger.mUserTickets != null )
		{
			for( int i = 0; i < m_messanger.mUserTickets.Count; ++i )
			{
				ItemData item;
				item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get(m_messanger.mUserTickets[i].item_id);
				if(item != null)
				{
					if( (int)item.category == category_id ) ++num;
					item = null;
				}
			}
		}
		return num;
	}
	
	/// <summary>
	/// チケット数取得
	/// </summary>
	public int GetTicketNum( int category_id )
	{
		// Sums the quantity of every held ticket in the category, whether or not it is an own
		// ticket.
		int num = 0;
		for( int i = 0; i < m_messanger.mUserTickets.Count; ++i )
		{
            ItemData item;
            item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get(m_messanger.mUserTickets[i].item_id);
			if(item != null)
			{
				if( (int)item.category == category_id ) num += m_messanger.mUserTickets[i].cnt;
				item = null;
			}
		}
		return num;
	}
	
	/// <summary>
	/// 自前チケット数取得
	/// </summary>
	public int GetMyTicketNum( int category_id )
	{
		// Like GetTicketNum, but only tickets flagged as own tickets count.
		int num = 0;
		if( m_messanger != null && m_messanger.mUserTickets != null )
		{
			for( int i = 0; i < m_messanger.mUserTickets.Count; ++i )
			{
				ItemData item;
				item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get(m_messanger.mUserTickets[i].item_id);
				if(item != null)
				{
					if( (int)item.category == category_id && item.is_my_gacha_ticket != 0 ) num += m_messanger.mUserTickets[i].cnt;
					item = null;
				}				
			}
		}
		return num;
	}
	
	/// <summary>
	/// 通貨数取得
	/// </summary>
	public int GetCostNum( int cost_type )
	{
		// Returns 0 for any other cost type or when there is no user data.
		int count = 0;
		UserData userData = GameStateManager.mUserData.mValue;
		if( userData != null )
		{
			if( cost_type == CostTypeGamePoint )
			{
				count = userData.game_point;
			}
			else if( cost_type == CostTypeMoney )
			{
				count = userData.free_money + userData.toll_money;
			}
			else if( cost_type == CostTypeMedal )
			{
				count = userData.medal;
			}
		}
		return count;
	}

	/// <summary>
	/// ガチャインデックス取得
	/// </summary>
	private int searchGachaId( int gacha_schedule_id )
	{
		// Returns the first list index with that schedule id, or -1.
		if( m_messanger != null && m_messanger.mUserGachas != null )
		{
			for( int  i = 0; i < m_messanger.mUserGachas.Count; ++i )
			{
				if( m_messanger.mUserGachas[ i ].gacha_schedule_id == gacha_schedule_id )
				{
					return i;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// ガチャチケットカテゴリ取得
	/// </summary>
	private int searchGachaTicketId( int id )
	{
		// Returns the schedule's ticket category, not an item id, or -1 when the gacha, schedule
		// or step is missing or the category is 0.
		if( m_messanger != null && m_messanger.mUserGachas != null && id < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ id ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ id ].gacha_schedule_id);
			GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ id ].gacha_schedule_id, m_messanger.mUserGachas[ id ].step);
			if( schedule != null && step != null && schedule.ticket_item_category != 0 )
			{
				return schedule.ticket_item_category;
			}
		}
		return -1;
	}

	/// <summary>
	/// 自前スカウトチケット取得
	/// </summary>
	private int searchMyGachaTicketItemId( int category_id )
	{
        // Returns the first item, in catalog order, in the category that is flagged as an own
        // ticket and held at least once; -1 if none.
        List<ItemData> ScoutTicketList = ItemDataManager.GetItemListFromCategoryID((ItemCategoryId)category_id);
        if (ScoutTicketList != null)
		{
			for( int i = 0; i < ScoutTicketList.Count; ++i )
			{
                ItemData itemData = ScoutTicketList[i];
                if (itemData != null && (int)itemData.category == category_id && itemData.is_my_gacha_ticket != 0 && m_messanger != null && m_messanger.mUserTickets != null)
                {
					for( int j = 0; j < m_messanger.mUserTickets.Count; ++j )
					{
						if( ScoutTicketList[i].id == m_messanger.mUserTickets[j].item_id && m_messanger.mUserTickets[j].cnt > 0 )
						{
							return m_messanger.mUserTickets[j].item_id;
						}
					}
				}
			}
            ScoutTicketList = null;
		}
		return -1;
	}

	/// <summary>
	/// スカウトチケット取得
	/// </summary>
	private int searchGachaTicketItemId( int category_id )
	{
        // Same search restricted to tickets not flagged as own tickets.
        List<ItemData> ScoutTicketList = ItemDataManager.GetItemListFromCategoryID((ItemCategoryId)category_id);
        if (ScoutTicketList != null)
		{
			for( int i = 0; i < ScoutTicketList.Count; ++i )
			{
                ItemData itemData = ScoutTicketList[i];
				if( itemData!=null&& (int)itemData.category == category_id && itemData.is_my_gacha_ticket == 0  && m_messanger != null && m_messanger.mUserTickets != null)
				{
					for( int j = 0; j < m_messanger.mUserTickets.Count; ++j )
					{
                        if (ScoutTicketList[i].id == m_messanger.mUserTickets[j].item_id && m_messanger.mUserTickets[j].cnt > 0)
						{
							return m_messanger.mUserTickets[j].item_id;
						}
					}
				}
			}
            ScoutTicketList = null;
		}
		return -1;
	}

	/// <summary>
	/// ダイアログコールバック
	/// </summary>
	public static void CallBackDialogCommon( Dialog _dialog, int _result )
	{
		// Shared by every dialog in this class; the polling handlers reset it to -1 after reading
		// it.
		s_dialogResult = _result;
	}

	/// <summary>
	/// スカウト演出終了コールバック
	/// </summary>
	public void ScoutDirectorCallback()
	{
		// Called by the presentation when it finishes: marks every result as presented and ends
		// ACQUISITION by setting TERM from outside Update.
		if(m_messanger.mGachaResults != null)
		{
			mElevenCount = m_messanger.mGachaResults.Count;
		}
		m_internalState = InternalState.TERM;
	}

	/// <summary>
	/// 景品BOXの残り確認
	/// </summary>
	public bool IsBoxGachaRemaining( int gacha_id )
	{
		GachaSchedulesData schedule = null;
		if( m_messanger != null && m_messanger.mUserGachas != null && gacha_id < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ gacha_id ] != null )
		{
			schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ gacha_id ].gacha_schedule_id);
		}
		if( schedule != null )
		{
			// Unlike isBoxRemain, which compares totals, this checks each rarity separately and is
			// true if any rarity still has prizes left.
			if(		schedule.rare7s_amount   > m_messanger.mUserGachas[ gacha_id ].rare7s_num   ||
					schedule.rare7_amount    > m_messanger.mUserGachas[ gacha_id ].rare7_num    ||
					schedule.rare6_amount    > m_messanger.mUserGachas[ gacha_id ].rare6_num    ||
					schedule.rare5_amount    > m_messanger.mUserGachas[ gacha_id ].rare5_num    ||
					schedule.rare4_amount    > m_messanger.mUserGachas[ gacha_id ].rare4_num    ||
					schedule.rare3_amount    > m_messanger.mUserGachas[ gacha_id ].rare3_num    ||
					schedule.rare2_amount    > m_messanger.mUserGachas[ gacha_id ].rare2_num    ||
					schedule.rare1_amount    > m_messanger.mUserGachas[ gacha_id ].rare1_num    )
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// ガチャを回せる回数を取得.
	/// </summary>
	public int GetCount(int index , bool badge = false)
	{
		// Accumulated as long because BADGE_MAX_NUMBER can be added more than once.
		long count = 0;
		if(m_messanger != null && m_messanger.mUserGachas != null && index < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ index ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ index ].gacha_schedule_id);
			// The plain step supplies the first-draw price; for step-up gachas, next_step is the
			// user's current step, or step 2 while the user is still on the plain step.
			GachaStepsData first_step = GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ index ].gacha_schedule_id, GachaStepsData.PLANE_STEP);
			GachaStepsData next_step = null;
			if( schedule != null && first_step != null )
			{
				if ( schedule.step_num > GachaStepsData.PLANE_STEP )
				{
					next_step =GachaStepsDataManager.GetGachaStepsDataWithGroupId(m_messanger.mUserGachas[ index ].gacha_schedule_id,
					                                                              m_messanger.mUserGachas[ index ].step > GachaStepsData.PLANE_STEP ? 
					                                                              m_messanger.mUserGachas[ index ].step : 2);
				}
				// チケットの充足数
				if(schedule.ticket_item_category != 0)
				{
					int ticket_count = 0;
					int num = GetTicketNum(schedule.ticket_item_category);
					// For step-up gachas, the first draw is counted once at the plain price and
					// the rest at the next step's price. For example, 7 tickets, price 1 then 3,
					// give 1 + 6/3 = 3.
					if ( schedule.step_num > GachaStepsData.PLANE_STEP && first_step.step <= GachaStepsData.PLANE_STEP )
					{
						if( num >= first_step.ticket_value )
						{
							ticket_count ++;
							num -= first_step.ticket_value;
						}
						if ( next_step != null && num >= next_step.ticket_value )
						{
							// A free next step is shown as the badge maximum instead of dividing
							// by zero.
							if( next_step.ticket_value <= 0 )
							{
								ticket_count += BADGE_MAX_NUMBER;
							}
							else
							{
								ticket_count += num / next_step.ticket_value;
							}
						}
					}
					else if( num >= first_step.ticket_value )
					{
						// Non-step-up gachas divide the tickets by the plain price.
						if( first_step.ticket_value <= 0 )
						{
							ticket_count += BADGE_MAX_NUMBER;
						}
						else
						{
							ticket_count += num / first_step.ticket_value;
						}
					}
					count += ticket_count;
				}

				// 通貨の充足数
				UserData userData = GameStateManager.mUserData.mValue;
				// Currency draws are added to the ticket draws computed above.
				if( userData != null )
				{
					int cost_count = 0;
					int cost = 0;
					if( schedule.cost_type == CostTypeGamePoint )
					{
						cost = userData.game_point;
					}
					else if( schedule.cost_type == CostTypeMoney )
					{
						cost = userData.free_money + userData.toll_money;
					}
					else if( schedule.cost_type == CostTypeMedal )
					{
						cost = userData.medal;
					}
					if( schedule.cost_type == CostTypeGamePoint ||
						schedule.cost_type == CostTypeMoney ||
						schedule.cost_type == CostTypeMedal )
					{
						if ( schedule.step_num > GachaStepsData.PLANE_STEP && first_step.step <= GachaStepsData.PLANE_STEP )
						{
							// The cheaper first draw counts only while the user is on the plain
							// step. With 1000 coins, price 100 then 300, and on step 1: 1 +
							// 900/300 = 4. On a later step: 1000/300 = 3.
							if( cost >= first_step.cost_value && m_messanger.mUserGachas[ index ].step == GachaStepsData.PLANE_STEP )
							{
								cost_count ++;
								cost -= first_step.cost_value;
							}
							if ( next_step != null && cost >= next_step.cost_value )
							{
								if( next_step.cost_value <= 0 )
								{
									cost_count += BADGE_MAX_NUMBER;
								}
								else
								{
									cost_count += cost / next_step.cost_value;
								}
							}
						}
						else if( cost >= first_step.cost_value )
						{
							if( first_step.cost_value <= 0 )
							{
								cost_count += BADGE_MAX_NUMBER;
							}
							else
							{
								cost_count += cost / first_step.cost_value;
							}
						}
					}
					count += cost_count;
				}
				//回せる数 上限確認
				if( schedule.limit_number <= count && schedule.limit_number != 0 )
				{
					// Caps the count at the draws left under limit_number. For example, a limit of
					// 5, a count of 8 and 2 played give 3; the result never goes below 0.
					count = schedule.limit_number - m_messanger.mUserGachas[ index ].play_total ;
					if( count < 0 ) count = 0;
				}
			}
		}
		// Badge display is capped at BADGE_MAX_NUMBER.
		if (badge && count > BADGE_MAX_NUMBER)
		{
			count = BADGE_MAX_NUMBER;
		}
		return unchecked((int)count);
	}

	/// <summary>
	/// 結果ですか？
	/// </summary>
	public bool IsScoutResult()
	{
		// True only when the result screen has finished its setup.
		if( m_nowState == State.RESULT && m_internalState == InternalState.MAIN )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// ガチャリトライ猶予ありですか？
	/// </summary>
	public bool IsRetryScout()
	{
		// A retry is still possible while a transaction is open, retries remain and the deadline
		// timer has time left.
		GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id);
		System.TimeSpan span = m_messanger.TimerGetElapsedLimit( true );
		if( schedule != null && m_messanger != null && m_messanger.mTransactionKey != null && m_messanger.mRetryNum < schedule.retry_num && span.TotalSeconds > 0 )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 送信をこの時点で行う
	/// </summary>
	public void GoToSend()
	{
		// Other components can force the commit at once.
		m_nextState = State.SEND;
	}

	/// <summary>
	/// トップ画面取得
	/// </summary>
	public ScoutTop GetScoutTop()
	{
		// The length checks keep the index inside the array before the SCENE_* slot is read.
		if( m_scoutBase != null && m_scoutBase.Length > 0 && m_scoutBase[ SCENE_TOP ] != null )
		{
			return m_scoutBase[ SCENE_TOP ].transform.GetComponent<ScoutTop>();
		}
		return null;
	}
	/// <summary>
	/// 詳細画面取得
	/// </summary>
	public ScoutDetail GetScoutDetail()
	{
		if( m_scoutBase != null && m_scoutBase.Length > 1 && m_scoutBase[ SCENE_DETAIL ] != null )
		{
			return m_scoutBase[ SCENE_DETAIL ].transform.GetComponent<ScoutDetail>();
		}
		return null;
	}

	/// <summary>
	/// 結果画面取得
	/// </summary>
	public ScoutResult GetScoutResult()
	{
		if( m_scoutBase != null && m_scoutBase.Length > 2 && m_scoutBase[ SCENE_RESULT ] != null )
		{
			return m_scoutBase[ SCENE_RESULT ].transform.GetComponent<ScoutResult>();
		}
		return null;
	}

	/// <summary>
	/// チームの選手データ読み込み中か
	/// </summary>
	private bool isPlayerLoading()
	{
		// Reports "loading" while any required slot is still empty; no team at all counts as "not
		// loading".
		Team team = TeamManager.mInstance.mPlayerTeam;
		
		if( team == null )
		{
			return false;
		}
		
		// The team has not finished setup.
		if( ! team.mTeamSetUp )
		{
			return true;
		}

		// 先発、途中、控えの存在確認
		if( team.mGoalKeeper == null )
		{
			return true;
		}
		if( team.mFieldPlayers != null )
		{
			// Checks the first ten field-player slots.
			for( int i = 0; i < 10; ++i )
			{
				if( team.mFieldPlayers[ i ] == null )
				{
					return true;
				}
			}
		}
		// 途中
		if( isSubPlayer() && team.mSubPlayers != null )
		{
			// Substitute slots are checked only when every substitute id in the saved team data is
			// non-zero.
			for( int i = 0; i < team.mSubPlayers.Length; ++i )
			{
				if( team.mSubPlayers[ i ] == null )
				{
					return true;
				}
			}
		}
		// Any empty reserve slot also counts as loading.
		if( team.mReserves != null )
		{
			for( int i = 0; i < team.mReserves.Length; ++i )
			{
				if( team.mReserves[ i ] == null )
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// 途中出場選手が全て設定されているか
	/// </summary>
	private bool isSubPlayer()
	{
		// Reads team 1 from GameStateManager; any zero id means "not all set". No team data counts
		// as all set.
		TeamData teamData = GameStateManager.GetTeamData( 1 );
		if( teamData != null )
		{
			for(int i=0; i < teamData.subPlayers.Length; ++i)
			{
				long id = teamData.subPlayers[i];
				if(id == 0){
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// チュートリアル処理
	/// </summary>
	private void tutorial()
	{
		// Each state's view is built on the INIT passes after a transition, before the state
		// handler runs in the same frame.
		MenuCommon menuCommon = MenuCommon.Instance;
		// 初期状態以外.
		if( (int)m_nowState != (int)State.TOP ||
			! m_reqGetPlayGachas )
		{
			// 遷移終わり.
			if( (int)m_internalState == (int)InternalState.INIT )
			{
				// Skipped at TOP while a list refresh is pending; once procTop clears
				// m_reqGetPlayGachas during INIT, this block runs on the next frame.
				switch( m_nowState )
				{
					case State.TOP:
						if(menuCommon != null)
						{
							// Top screen: full menu with footer buttons enabled.
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER);
							menuCommon.setFooterBtnDisable(false);
						}
						// ヘッダーアクティブのリクエスト.
						bool cls = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
						// The header stays disabled between the second tutorial gacha and the
						// first coach use; otherwise it is re-enabled once MAIN begins.
						bool ctc = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_USE_COACH");
						if (cls && !ctc)
						{
						  m_requestHeaderEnable = false;
						}
						else
						{
						  m_requestHeaderEnable = true;
						}
						
						m_resulted = false;
						// The top view is rebuilt once team data and the list refresh are ready,
						// except when returning from CANDIDATE, where the old view is kept.
						if( ! isPlayerLoading() &&
							! m_reqGetPlayGachas &&
							m_prevState != State.CANDIDATE )
						{
							// All other views are destroyed, then the top slot is recreated from
							// its template.
							destroy( SCENE_TOP );
							if( m_scoutBase != null && SCENE_TOP < m_scoutBase.Length && m_scoutBase[ SCENE_TOP ] != null )
							{
								m_scoutBase[ SCENE_TOP ].SetActive(false);
								Destroy(m_scoutBase[ SCENE_TOP ].gameObject);
								m_scoutBase[ SCENE_TOP ] = null;
							}
							if( eScoutObject != null && SCENE_TOP < eScoutObject.Length && eScoutObject[ SCENE_TOP ] != null )
							{
								// Each state's view is a fresh copy of its template, parented
								// under this scene.
								m_scoutBase[ SCENE_TOP ] = Instantiate( eScoutObject[ SCENE_TOP ] );
							}
							if( m_scoutBase != null && SCENE_TOP < m_scoutBase.Length && m_scoutBase[ SCENE_TOP ] != null )
							{
								m_scoutBase[ SCENE_TOP ].transform.SetParent( this.transform );
							}
							// チュートリアル用を最後に
							if( eScoutTutorial != null )
							{
								// The tutorial overlay is refreshed after the view is built.
								eScoutTutorial.ScreenOff();
							}
						}
						// The back button is registered again for the top screen.
						backButtonProc();
						break;
					case State.DETAIL:
						if(menuCommon != null)
						{
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
						}
						// ヘッダーアクティブのリクエスト.
						m_requestHeaderEnable = true;

						m_resulted = false;
						// Returning from a failed cost check keeps the existing detail view, so
						// the dialog closes onto the same screen.
						if(  m_prevState != State.COST )
						{
							destroy( SCENE_DETAIL );
							if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length && m_scoutBase[ SCENE_DETAIL ] != null )
							{
								m_scoutBase[ SCENE_DETAIL ].SetActive(false);
								Destroy(m_scoutBase[ SCENE_DETAIL ].gameObject);
								m_scoutBase[ SCENE_DETAIL ] = null;
							}
							if( eScoutObject != null && SCENE_DETAIL < eScoutObject.Length && eScoutObject[ SCENE_DETAIL ] != null )
							{
								m_scoutBase[ SCENE_DETAIL ] = Instantiate( eScoutObject[ SCENE_DETAIL ] );
							}
							if( m_scoutBase != null && SCENE_DETAIL < m_scoutBase.Length && m_scoutBase[ SCENE_DETAIL ] != null )
							{
								m_scoutBase[ SCENE_DETAIL ].transform.SetParent( this.transform );
							}
							// チュートリアル用を最後に
							if( eScoutTutorial != null )
							{
								eScoutTutorial.ScreenOff();
							}
						}
						break;
					case State.ACQUISITION:
						// The presentation is not a result screen, so cost dialogs opened after it
						// return to DETAIL.
						m_resulted = false;
						break;
					case State.STEP_UP:
						if(menuCommon != null)
						{
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
						}
						// ヘッダーアクティブのリクエスト.
						m_requestHeaderEnable = true;

						// From here on, cost dialogs return to RESULT.
						m_resulted = true;
						// The result view is rebuilt only straight after the presentation;
						// re-entering from other states reuses it.
						if(  m_prevState == State.ACQUISITION )
						{
							destroy( SCENE_RESULT );
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].SetActive(false);
								Destroy(m_scoutBase[ SCENE_RESULT ].gameObject);
								m_scoutBase[ SCENE_RESULT ] = null;
							}
							if( eScoutObject != null && SCENE_RESULT < eScoutObject.Length && eScoutObject[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ] = Instantiate( eScoutObject[ SCENE_RESULT ] );
							}
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].transform.SetParent( this.transform );
							}
							// チュートリアル用を最後に
							if( eScoutTutorial != null )
							{
								eScoutTutorial.ScreenOff();
							}
						}
						break;
					case State.BONUS:
						if(menuCommon != null)
						{
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
						}
						// ヘッダーアクティブのリクエスト.
						m_requestHeaderEnable = true;

						// Same rebuild rule as STEP_UP.
						m_resulted = true;
						if(  m_prevState == State.ACQUISITION )
						{
							destroy( SCENE_RESULT );
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].SetActive(false);
								Destroy(m_scoutBase[ SCENE_RESULT ].gameObject);
								m_scoutBase[ SCENE_RESULT ] = null;
							}
							if( eScoutObject != null && SCENE_RESULT < eScoutObject.Length && eScoutObject[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ] = Instantiate( eScoutObject[ SCENE_RESULT ] );
							}
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].transform.SetParent( this.transform );
							}
							// チュートリアル用を最後に
							if( eScoutTutorial != null )
							{
								eScoutTutorial.ScreenOff();
							}
						}
						break;
					case State.RESULT:
						if(menuCommon != null)
						{
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
						}
						// ヘッダーアクティブのリクエスト.
						m_requestHeaderEnable = true;

						m_resulted = true;
						// The result view is rebuilt only when resuming a retry from the top
						// screen, not when returning from another result-flow state.
						if(  m_retryResume && m_prevState != State.COST )
						{
							destroy( SCENE_RESULT );
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].SetActive(false);
								Destroy(m_scoutBase[ SCENE_RESULT ].gameObject);
								m_scoutBase[ SCENE_RESULT ] = null;
							}
							if( eScoutObject != null && SCENE_RESULT < eScoutObject.Length && eScoutObject[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ] = Instantiate( eScoutObject[ SCENE_RESULT ] );
							}
							if( m_scoutBase != null && SCENE_RESULT < m_scoutBase.Length && m_scoutBase[ SCENE_RESULT ] != null )
							{
								m_scoutBase[ SCENE_RESULT ].transform.SetParent( this.transform );
							}
							// チュートリアル用を最後に
							if( eScoutTutorial != null )
							{
								eScoutTutorial.ScreenOff();
							}
						}
						break;
					case State.CANDIDATE:
						// The candidate view is rebuilt without destroying the other views, so the
						// top view stays beneath it.
						m_resulted = false;
						if( m_scoutBase != null && SCENE_CANDIDATE < m_scoutBase.Length && m_scoutBase[ SCENE_CANDIDATE ] != null )
						{
							m_scoutBase[ SCENE_CANDIDATE ].SetActive(false);
							Destroy(m_scoutBase[ SCENE_CANDIDATE ].gameObject);
							m_scoutBase[ SCENE_CANDIDATE ] = null;
						}
						if( eScoutObject != null && SCENE_CANDIDATE < eScoutObject.Length && eScoutObject[ SCENE_CANDIDATE ] != null )
						{
							m_scoutBase[ SCENE_CANDIDATE ] = Instantiate( eScoutObject[ SCENE_CANDIDATE ] );
						}
						if( m_scoutBase != null && SCENE_CANDIDATE < m_scoutBase.Length && m_scoutBase[ SCENE_CANDIDATE ] != null )
						{
							m_scoutBase[ SCENE_CANDIDATE ].transform.SetParent( this.transform );
						}
						// チュートリアル用を最後に
						if( eScoutTutorial != null )
						{
							eScoutTutorial.ScreenOff();
						}
						break;
					case State.HISTORY:
						if(menuCommon != null)
						{
							menuCommon.ChangeMenuType(MenuCommon.MENU_TYPE.OTHER_NOFOOTER);
						}
						// ヘッダーアクティブのリクエスト.
						m_requestHeaderEnable = true;

						m_resulted = false;
						// The history view is always rebuilt; all other views are destroyed first.
						destroy( SCENE_HISTORIES );
						if( m_scoutBase != null && SCENE_HISTORIES < m_scoutBase.Length && m_scoutBase[ SCENE_HISTORIES ] != null )
						{
							m_scoutBase[ SCENE_HISTORIES ].SetActive(false);
							Destroy(m_scoutBase[ SCENE_HISTORIES ].gameObject);
							m_scoutBase[ SCENE_HISTORIES ] = null;
						}
						if( eScoutObject != null && SCENE_HISTORIES < eScoutObject.Length && eScoutObject[ SCENE_HISTORIES ] != null )
						{
							m_scoutBase[ SCENE_HISTORIES ] = Instantiate( eScoutObject[ SCENE_HISTORIES ] );
						}
						if( m_scoutBase != null && SCENE_HISTORIES < m_scoutBase.Length && m_scoutBase[ SCENE_HISTORIES ] != null )
						{
							m_scoutBase[ SCENE_HISTORIES ].transform.SetParent( this.transform );
						}
						// チュートリアル用を最後に
						if( eScoutTutorial != null )
						{
							eScoutTutorial.ScreenOff();
						}
						break;
				}
				if( eScoutTutorial != null )
				{
					// The tutorial processes every INIT frame of every state.
					eScoutTutorial.TutorialProc( m_nowState );
				}
			}
			// 入力受付.
			else if( m_internalState == InternalState.MAIN )
			{
				// Header buttons are re-enabled once, on the first MAIN frame, if the INIT code
				// requested it.
				if(m_requestHeaderEnable == true)
				{
					m_requestHeaderEnable = false;

					// ヘッダーリクエスト通知.
					SetHeaderButtonEnable(true);
				}
			}

		}
	}

	/// <summary>
	/// バックボタン処理.
	/// </summary>
	private void backButtonProc()
	{
		// 通信中.
		if( m_messanger == null || m_messanger.mConnect == true )
		{
			// No back-button handling while a request is running or without a messenger.
			return;
		}

		// 終了.
		if( m_internalState != InternalState.MAIN )
		{
			// Back is registered only in MAIN, so it cannot interrupt a transition.
			return;
		}

		// バックボタン処理不要コマンド.
		if( (int)m_nowState == 0 )
		{
			// リトライガチャ所持中.
			if( HaveRetryGachaStatus() )
			{
				// At the top screen, back is not registered while a retry resume or a jump is
				// pending, since procTop is about to leave.
				return;
			}
			if (m_jumpGacha || m_scrollGacha )
			{
				return;
			}
		}
		// The delegate re-checks the state when the button is pressed. During the presentation it
		// does nothing.
		BackButtonManager.Instance.BackButtonProc( this.gameObject, delegate()
		{
			// 演出中は無効.
			if(m_nowState != State.ACQUISITION)
			{
				Sound.PlayDecideSE();
				
				if( (int)m_nowState == 0 )
				{
					// At the top screen, the default return action runs unless the tutorial is at
					// a gacha step where leaving is not allowed.
					if( eScoutTutorial == null ||
						( ! eScoutTutorial.IsTutorialPlayGacha() &&
							! eScoutTutorial.IsTutorialPremiumGachaDescription() &&
							! eScoutTutorial.IsTutorialEndPlayGachaAndGoToCareerMode() &&
							! eScoutTutorial.IsTutorialEndPremiumGachaAndGoToTraining())
					)
					{
						MenuCommon.Instance.DefaultOnButtonClickReturn();
					}
				}
				else
				{
					// On any other screen, the device back button behaves like the header back
					// button.
					ClickBackButton();
				}
			}
		});
	}

	/// <summary>
	/// プレイヤ売却価格取得
	/// </summary>
	private int getPlayerSellPrice( ref OwnedFootballerData player )
	{
		// Base price from the player data, plus the level table bonus once the level is above 1.
		// For example, a base of 100 and a bonus of 50 give 150.
		int price = 0;
		if( player != null )
		{
			if( player.pcData != null )
			{
				price = player.pcData.other_sell_price;
			}
			if( player.level > 1 && player.commonData != null )
			{
				FootballerLevelData levelData = FootballerLevelDataManager.Get(player.commonData.rarity_id , player.level);
				if(levelData != null)
				{
					price += levelData.add_sell_price;
				}
			}
		}
		return price;
	}
	/// <summary>
	/// プレイヤ売却メダル取得
	/// </summary>
	private int getPlayerSellMedal( ref OwnedFootballerData player )
	{
		int medal = 0;
		if( player != null && player.pcData != null )
		{
			// Medal payout comes only from the player data and does not depend on level.
			medal = player.pcData.other_sell_medal;
		}
		return medal;
	}
	/// <summary>
	/// アイテム売却価格取得
	/// </summary>
	private int getItemSellPrice( ref ItemData item, int count )
	{
		int price = 0;
		if( item != null )
		{
			// Total price is the unit price times the count.
			price = item.sell_price * count;
		}
		return price;
	}
	/// <summary>
	/// アイテム売却メダル取得
	/// </summary>
	private int getItemSellMedal( ref ItemData item, int count )
	{
		int medal = 0;
		if( item != null )
		{
			// The medal payout for items is always 0 here.
			medal = 0 * count;
		}
		return medal;
	}

	/// <summary>
	/// フレンド一覧取得コールバック
	/// </summary>
	private bool callbackMessageGetFriendships(Core.NetworkMessage message)
	{
		// Appends the friends from the reply; ClickScoutButton has already cleared the list, so
		// repeated opens do not duplicate entries.
		Network.MessageGetFriendships mess = (Network.MessageGetFriendships)message;
		bool res = true;

		if (mess.IsSuccess)
		{
			for (int i = 0; i < mess.mFriends.Count ; ++i)
			{
				Friend f = mess.mFriends[i];
				OtherUser user = f.other_user;
				if (m_FriendList != null)
				{
					m_FriendList.Add(user);
				}
			}
		}
		else
		{
			// A failed reply leaves the list empty and returns false.
			res = false;
		}
		return res;
    }

	/// <summary>
	/// ガチャチケットで
	/// </summary>
	private bool useTicket( ref GachaSchedulesData schedule, ref GachaStepsData step )
	{
		ItemData ticketItem = null;
		int has = 0;
		int need = 0;
		bool res = false;
		bool my = false;
		// A schedule without a ticket category cannot be paid with tickets, so the method returns
		// false.
		if( schedule.ticket_item_category != 0 )
		{
			// Number of ticket kinds held versus number of kinds in the catalog for the category.
			int category_num  = GetTicketCategoryNum( schedule.ticket_item_category );
			int category_item = ItemDataManager.GetItemCountFromCategoryID( (ItemCategoryId)schedule.ticket_item_category );
			// Holding tickets that do not cover the price counts as holding none, which leads to
			// the single-kind path below.
			if( category_num >= 1 && ! isCostEnough( true, false ) )
			{
				category_num = 0;	// チケット不足
			}
			// Several kinds held: an own ticket is preferred, then a regular one; this also
			// records which kind was picked.
			if( category_num > 1 )
			{
				// 複数種類のチケットを所持.
                s_dialogResult = -1;
				my = true;
				// -1 means no own ticket is held.
				int ticket = searchMyGachaTicketItemId( schedule.ticket_item_category );
				if( ticket == -1 )
				{
					my = false;
					ticket = searchGachaTicketItemId( schedule.ticket_item_category );
				}
				if( ticket != -1 )
				{
					ticketItem = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( ticket );
				}
				has = GetTicketNum( schedule.ticket_item_category );
				need = step.ticket_value;
			}
			else if( category_num == 1 && category_item > 1 )
			{
				// 自分のチケットを使用するか.
                s_dialogResult = -1;
				// One kind held but several in the catalog: the same preference decides which item
				// names the dialog.
				my = true;

				int ticket = searchMyGachaTicketItemId( schedule.ticket_item_category );
				if( ticket == -1 )
				{
					my = false;
					ticket = searchGachaTicketItemId( schedule.ticket_item_category );
				}
				if( ticket != -1 )
				{
					ticketItem = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( ticket );
				}
				has = GetTicketNum( schedule.ticket_item_category );
				need = step.ticket_value;
			}
			else
			{
				// 通常チケットを使用
				ticketItem = ItemDataManager.GetItemFromCategoryID( (ItemCategoryId)schedule.ticket_item_category, 0 );
				// Otherwise the category's first catalog item names the ticket.
				has = GetTicketNum( schedule.ticket_item_category );
				need = step.ticket_value;
			}
			// 確認ダイアログ.
			if(ticketItem != null && has >= need)
			{
				// 複数種類のチケットあり
				if( category_item > 1 )
				{
					// 選択可能ダイアログ
					dispUseMultiCostMessage( ref schedule, ref ticketItem, need );
				}
				else
				{
					// 固定ダイアログ.
					dispUseSingleCostMessage( ref schedule, ref ticketItem, need, has );
				}
				// True only when a dialog was opened (or the free draw was auto-answered). A
				// category with several catalog items uses the split-count dialog. m_UsedMyTicket
				// is later passed to GetOwnedFootballerData.
				res = true;
				m_UsedMyTicket = my;
			}
		}
		ticketItem = null;
		return res;
	}

	/// <summary>
	/// 通貨で
	/// </summary>
	private bool useCurrency( ref GachaSchedulesData schedule, ref GachaStepsData step )
	{
		ItemData costItem = null;
		int cost = 0;
		int num = 0;
		bool res = false;
		// Each cost type names its currency item for the dialog; money uses the paid-money item.
		if( schedule.cost_type == CostTypeGamePoint )
		{
			costItem = GetCostItemData( ItemCategoryGamePoint );
			num = GetCostNum( schedule.cost_type );
		}
		else if( schedule.cost_type == CostTypeMoney )
		{
			costItem = GetCostItemData( ItemCategoryTollMoney );
			num = GetCostNum( schedule.cost_type );
		}
		else if( schedule.cost_type == CostTypeMedal )
		{
			costItem = GetCostItemData( ItemCategoryMedal );
			num = GetCostNum( schedule.cost_type );
		}
		// The step sets the price; the schedule sets the currency.
		cost = step.cost_value;
		// 確認ダイアログ.
		if( costItem != null && num >= cost )
		{
			// Opens the confirmation dialog only if the balance covers the price; the draw then
			// never mixes in own tickets.
			dispUseSingleCostMessage( ref schedule, ref costItem, cost, num );
			res = true;
			m_UsedMyTicket = false;
		}
		costItem = null;
		return res;
	}

	/// <summary>
	/// 決め打ちダイアログ
	/// </summary>
	private void dispUseSingleCostMessage( ref GachaSchedulesData schedule, ref ItemData itemData, int cost, int now_cost )
	{
		if(schedule != null && itemData != null)
		{
			// Tutorial flags decide whether the price is shown as a ticket price and whether this
			// is the tutorial's free first draw.
			bool compul_end		   = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_COMPULSORY_END");
			bool tutorial_sign_up  = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_SIGN_UP");
			bool tutorial_play_1   = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_1");
			bool tutorial_play_2   = SaveDataManager.Data.m_TutorialEventData.GetEventFlag("TUTORIAL_STATUS_PLAY_GACHA_2");
			
			// The ticket-price display applies until the second tutorial gacha or the end of the
			// compulsory tutorial.
			bool is_ticket_price	= !compul_end && !tutorial_play_2;
			// チュートリアル中の最初のガチャ
			bool is_free_gacha		= !compul_end && tutorial_sign_up && !tutorial_play_1;

			// The free tutorial draw gets a stored "yes" (1) with no dialog, so procCost MAIN goes
			// on to the draw in the same flow.
			if(is_free_gacha)
			{
				// 決め打ち.
				s_dialogResult = 1;
				m_internalState = InternalState.MAIN;
				// Clears the caller's reference through ref.
				itemData = null;
				return;
			}

			string arg4 = string.Empty;
			// Own tickets add an extra line naming the ticket.
			if(itemData.is_my_gacha_ticket != 0)
			{
				arg4 = string.Format( TextDataManager.Change( "MSG_GACHA_D_CHECK31" ),
				                              new object[]{ itemData.name } );
			}

			s_dialogResult = -1;
			// Arguments for the dialog: price, current balance and balance after the draw. For
			// example, a price of 5 and 12 held leave 7.
			int arg2 = cost;
			int arg3 = now_cost - cost;
				DialogManager.mInstance.CallAppliDialogBase(
					string.Format( TextDataManager.Change( "MSG_GACHA_D_CHECK18" ),
					                       new object[]{
					itemData.name,
					schedule.name,
					arg2,
					now_cost,
					arg3,
					arg4 } ),
					BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true ,null, is_ticket_price );
		}
	}

	/// <summary>
	/// コーチガチャ時チケットダイアログ.
	/// </summary>
	private void dispUseMultiCostMessage( ref GachaSchedulesData schedule, ref ItemData itemData, int cost )
	{
		// Only used when the category has more than one catalog item; it splits the price between
		// own and regular tickets.
		if(schedule != null && itemData != null)
		{
			string arg4 = string.Empty;
			if(itemData.is_my_gacha_ticket != 0)
			{
				arg4 = string.Format( TextDataManager.Change( "MSG_GACHA_D_CHECK31" ),new object[]{ itemData.name } );
			}
		
			// 自分のコーチチケット.
			ItemData itemMyCoach = ItemDataManager.GetItemFromCategoryID( (ItemCategoryId)schedule.ticket_item_category, false );
			// 通常のコーチチケット.
			ItemData itemCoach   = ItemDataManager.GetItemFromCategoryID( (ItemCategoryId)schedule.ticket_item_category, true );

			// Without both kinds of catalog item, no dialog is shown.
			if( itemMyCoach != null && itemCoach != null )
			{
				s_dialogResult = -1;

				// 選択ダイアログ、それぞれの枚数.
				int my    = GetMyTicketNum( schedule.ticket_item_category );
				// Regular tickets are the category total minus the own tickets.
				int coach = (GetTicketNum( schedule.ticket_item_category ) - my);

				// 自分のコーチチケットを使う枚数を算出.
				int useMyCount;
				// Own tickets are spent first, up to the price.
				if(cost > my) useMyCount = my;
				else          useMyCount = cost;

				// 各チケットを使用する枚数.
				int use2myCount = useMyCount;
				// The rest comes from regular tickets. For example, a price of 5 with 3 own and 10
				// regular uses 3 and 2, leaving 0 and 8.
				int use2costCount = (cost - use2myCount);

				// 各チケットの残り.
				int rem2MyCount   = (my    - use2myCount);
				int rem2CostCount = (coach - use2costCount);

				// 両方のチケットを使う場合は内訳を表示する
				if( use2myCount > 0 && use2costCount > 0 )
				{
					// When both kinds are used, the dialog lists each kind's count before, use and
					// remainder.
					DialogManager.mInstance.CallAppliDialogBase(
						string.Format( TextDataManager.Change( "MSG_GACHA_D_CHECK18_TICKET" ),
						                       new object[]{
						cost,
						schedule.name,
						itemCoach.name,
						use2myCount,
						my,
						rem2MyCount,
						itemMyCoach.name,
						use2costCount,
						coach,
						rem2CostCount,
						arg4 } ),
						BaseDialog.ButtonType.YesNoClose, CallBackDialogCommon, true );
				}
				else if( use2myCount > 0 )
				{
					// ひとつの項目だけのダイアログで送信.
					dispUseSingleCostMessage( ref schedule, ref itemCoach, cost, my );
				}
				else if( use2costCount > 0 )
				{
					// ひとつの項目だけのダイアログで送信.
					dispUseSingleCostMessage( ref schedule, ref itemMyCoach, cost, coach );
				}

			}
			// The local references are dropped before leaving.
			itemCoach   = null;
			itemMyCoach = null;
		}
	}

	/// <summary>
	/// ステートを返す.
	/// </summary>
	public State GetNowState()
	{
		return m_nowState;
	}
	/// <summary>
	/// サブステートを返す.
	/// </summary>
	public InternalState GetInternalState()
	{
		return m_internalState;
	}

	/// <summary>
	/// ヘッダーのボタン抑止.
	/// </summary>
	public void SetHeaderButtonEnable( bool is_active )
	{
		// During the first and second tutorial scouts, the header is left as the tutorial set it.
		if( !eScoutTutorial.IsFirstScout() && !eScoutTutorial.IsSecondScout() )
		{
			MenuCommon menu = MenuCommon.Instance;
			if( menu != null )
			{
				menu.SetHeaderCoinChatButtonEnable(is_active);
				menu.SetEmblemButtonEnable(is_active);
				menu.SetHeaderGaugeEnable(is_active);
				// Disabling also disables the footer; enabling does not re-enable it here.
				if(! is_active) menu.DisableFooterMenu();
			}
		}
	}
	//------------------------------------
	//				レビュー
	//------------------------------------
	/// <summary>
	/// レビュー表示呼び出し
	/// </summary>
	public void StartReview( bool isRetryGacha, bool isElevenGacha, bool isAddition )
	{
		// 表示済みなら何もしない.
		if( m_showReviewPrompt ) return;

		// No review prompt before the tutorial ends.
		if( eScoutTutorial != null && !eScoutTutorial.IsTutorialEnd())
		{
			return;
		}

		// tapWait is passed to the prompt as the "wait for a tap" choice; each branch below sets
		// it.
		bool tapWait = false;
		// ガチャデータ取得
		if ( m_messanger != null && m_messanger.mUserGachas != null && mGachaId < m_messanger.mUserGachas.Count &&  m_messanger.mUserGachas[ mGachaId ] != null )
		{
			GachaSchedulesData schedule = GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id );
			GachaStepsData step = GachaStepsDataManager.GetGachaStepsDataWithGroupId( m_messanger.mUserGachas[ mGachaId ].gacha_schedule_id, m_messanger.mUserGachas[ mGachaId ].step );
			if ( schedule == null || step == null )
			{
				return;
			}
			// True for multi-draw steps whose original results are not all items.
			bool bool_11 = step.IsElevenGacha()
			                    && ! IsGachaResultAllItem( m_messanger.mOriginalGachaResults );
			// Most exits below leave without setting m_showReviewPrompt, so a later call with
			// other flags can still prompt.
			switch ( (ExGachaType)schedule.ex_gacha_type )
			{
			// Non-retry types: a retry flag never prompts.
			case ExGachaType.NORMAL:
			case ExGachaType.BOX:
			case ExGachaType.STEPUP_LOOP:
			case ExGachaType.STEPUP:
			case ExGachaType.LIMIT:
					// リトライ0の通常ガチャ
				if ( isRetryGacha )
				{
					return;
				}
				// Without a flag, the prompt comes only after BONUS.
				if ( m_prevState != State.BONUS && !isAddition && !isElevenGacha )
				{
					return;
				}
				// A qualifying multi-draw is postponed until the multi-result panel closes, or
				// until the bonus if one is owed.
				if ( !isElevenGacha && bool_11 )
				{
					m_elevenScoutReview = true;
					if ( !isAddition )
					{
						return;
					}
				}
				// A multi-draw with bonus items defers to the bonus call; otherwise it prompts
				// only if an earlier call allowed it.
				if ( isElevenGacha )
				{
					if( step.addition_item_data != null && step.addition_item_data.Count > 0)
					{
					    return;
					}
					if ( m_elevenScoutReview == true )
					{
						tapWait = false;
					}
					else
					{
						return;
					}
				}
				else if ( isAddition )
				{
					if ( m_additionScoutReview == true )
					{
						tapWait = false;
					}
					else
					{
						return;
					}
				}
				else
				{
					// Plain entry after BONUS waits for a tap before prompting.
					tapWait = true;
				}
				break;
			// Retry gachas prompt after a cancelled transaction when m_retryScoutReview is set,
			// and otherwise only once no transaction is open.
			case ExGachaType.RETRY:
					// A cancelled retry goes straight to the target search below.
					if ( isRetryGacha && m_retryScoutReview == true )
					{
					}
					else if ( bool_11 )
					{
						// A multi-draw with no bonus items allows the multi-draw prompt at once.
						if ( step.addition_item_data == null || step.addition_item_data.Count <= 0 )
						{
							m_elevenScoutReview = true;
						}
						if ( m_messanger.mTransactionKey == null )
						{
							if ( isElevenGacha && m_elevenScoutReview == true )
							{
								tapWait = false;
							}
							else if ( isAddition && m_additionScoutReview == true )
							{
								tapWait = false;
							}
							else
							{
								return;
							}
						}
						else
						{
							return;
						}
					}
					else
					{
						// A single retry draw prompts only after commit, and not before an owed
						// bonus.
						if ( m_messanger.mTransactionKey == null )
						{
							if ( m_additionScoutReview == true )
							{
								if ( isAddition )
								{
									tapWait = false;
								}
								else
								{
									return;
								}
							}
							else
							{
								tapWait = true;
							}
						}
						else
						{
							return;
						}
					}
				break;
			}

			// 通知対象を決める.
			int targetPlayerID = -1;
			// Counts the results with a player of rarity_id 7 or more and picks the one to
			// feature, through CheckReviewTargetPlayer.
			int getNum = 0;
			if ( m_messanger.mGachaResults != null )
			{
				for ( int i = 0; i < m_messanger.mGachaResults.Count; ++i )
				{
					GachaResult result = m_messanger.mGachaResults[i];
					if ( result != null )
					{
						PcFootballerData pcFootballerData = null;
						// Fixed players map directly; max players are resolved to their fixed
						// player id first.
						if ( result.target_type == TargetTypePcFootballer )
						{
							pcFootballerData = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get( result.target_value );
						}
						else if ( result.target_type == TargetTypeMaxFootballer )
						{
							MaxFootballerData maxFootballerData = MaxFootballerDataManager.Get ( result.target_value );
							if ( maxFootballerData != null )
							{
								pcFootballerData = DataBase.ManagerBase < PcFootballerDataManager, PcFootballerData>.Get ( maxFootballerData.pc_footballer_id );
								maxFootballerData = null;
							}
						}

						// ７以上の選手のみ通知対象になる.
						if ( pcFootballerData != null  )
						{
							// Only players with rarity_id 7 or more count toward the prompt.
							if ( pcFootballerData.rarity_id >= 7 )
							{
								targetPlayerID = CheckReviewTargetPlayer( targetPlayerID, pcFootballerData.id );
								++getNum;
							}
						}
						pcFootballerData = null;
					}
					result = null;
				}
			}

			// レビュー処理.
			if ( getNum > 0 )
			{
				// The review prompt singleton checks the version before the count is saved.
				ReviewPrompt<BelleVoReviewPrompt>.s_Instance.CheckVersion();
				// The saved total grows by the number counted and is saved at once.
				SaveDataManager.Data.m_RarePlayerScoutNum += getNum;
				SaveDataManager.Save();
				// The prompt runs as a coroutine so that it can wait for its dialog to close.
				StartCoroutine( showReviewPrompt( getNum, targetPlayerID, tapWait ) );
			}

			// Set even when nothing qualified, so each visit to TOP reaches this point at most
			// once.
			m_showReviewPrompt = true;
		}
	}

	/// <summary>
	/// レビュー表示フラグ初期化.
	/// </summary>
	public void ResetReviewFlag()
	{
		// Called on each full entry to TOP.
		m_retryScoutReview = false;
		m_elevenScoutReview = false;
		m_additionScoutReview = false;
		m_showReviewPrompt = false;
	}

	/// <summary>
	/// レビュー表示コルーチン
	/// </summary>
	private IEnumerator showReviewPrompt( int getNum, int playerID, bool tapWait )
	{
		// Shows the prompt, then yields each frame until its dialog is gone.
		ReviewPrompt<BelleVoReviewPrompt>.s_Instance.ShowReviewPrompt(BelleVoReviewPrompt.ReviewEventKind.SCOUT_RESULT, tapWait, getNum, playerID);

		// ダイアログが閉じられるまで.
		while( ReviewPrompt<BelleVoReviewPrompt>.s_Instance.IsExistDialog )
		{
			yield return null;
		}

		yield break;
	}

	/// <summary>
	/// 通知対象判定
	/// </summary>
	private int CheckReviewTargetPlayer( int playerID1, int playerID2 )
	{
		// Ids at or below 0 mean "none"; if both are none, the first is returned.
		if ( playerID1 <= 0 && playerID2 <= 0 )
		{
			return playerID1;
		}
		if ( playerID1 <= 0 )
		{
			return playerID2;
		}
		if ( playerID2 <= 0 )
		{
			return playerID1;
		}
		// A higher rarity wins; on equal rarity, the lower specialty seq wins, then the smaller
		// id. For example, both rarity 7 with seq 2 and 5 picks the first.
		PcFootballerData pcFootballerData1 = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get( playerID1 );
		PcFootballerData pcFootballerData2 = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get( playerID2 );

		if ( pcFootballerData1.rarity_id < pcFootballerData2.rarity_id )
		{
			return playerID2;
		}
		if ( pcFootballerData1.rarity_id  > pcFootballerData2.rarity_id )
		{
			return playerID1;
		}

		// The specialty rows are assumed to exist for both players.
		int seq1 = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get( pcFootballerData1.other_pc_footballers_specialty_id ).seq;
		int seq2 = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get( pcFootballerData2.other_pc_footballers_specialty_id ).seq;

		if ( seq1 > seq2 )
		{
			return playerID2;
		}
		if ( seq1 < seq2 )
		{
			return playerID1;
		}

		if ( playerID1 > playerID2 )
		{
			return playerID2;
		}
		if ( playerID1 < playerID2 )
		{
			return playerID1;
		}
		return playerID1;
	}

	//------------------------------------
	//			スカウト用処理
	//------------------------------------
	/// <summary>
	/// アイテム種別は通貨かどうか
	/// </summary>
	public static bool IsCategoryMoney( int category )
	{
		// Free and paid money count as one currency.
		return category == ItemCategoryFreeMoney || category == ItemCategoryTollMoney;
	}
	/// <summary>
	/// アイテム通貨かどうか
	/// </summary>
	public static bool IsCategoryMoney( ref ItemData item_data )
	{
		if( item_data != null )
		{
			int category = (int)item_data.category;
			return category == ItemCategoryFreeMoney || category == ItemCategoryTollMoney;
		}
		return false;
	}
	/// <summary>
	/// アイテム種別はゲームポイントかどうか
	/// </summary>
	public static bool IsCategoryGamePoint( int category )
	{
		return category == ItemCategoryGamePoint;
	}

	/// <summary>
	/// アイテムはゲームポイントかどうか
	/// </summary>
	public static bool IsCategoryGamePoint( ref ItemData item_data )
	{
        if (item_data != null)
        {
            int category = (int)item_data.category;
            return category == ItemCategoryGamePoint;
        }
        return false;
	}
	/// <summary>
	/// アイテム種別はメダルかどうか
	/// </summary>
	public static bool IsCategoryMedal( int category )
	{
		return category == ItemCategoryMedal;
	}

	/// <summary>
	/// アイテムはメダルかどうか
	/// </summary>
	public static bool IsCategoryMedal( ref ItemData item_data )
	{
		if( item_data != null )
		{
			int category = (int)item_data.category;
			return category == ItemCategoryMedal;
		}
		return false;
	}
	/// <summary>
	/// アイテム種別はコーチかどうか
	/// </summary>
	public static bool IsCategoryCoach( ref ItemData item_data )
	{
		if( item_data != null )
		{
			int category = (int)item_data.category;
			return category == ItemCategoryCoach;
		}
		return false;
	}
	/// <summary>
	/// アイテム種別はトレーナーかどうか
	/// </summary>
	public static bool IsCategoryTrainer( ref ItemData item_data )
	{
		if( item_data != null )
		{
			int category = (int)item_data.category;
			// Any of the four misanga categories counts as trainer.
			return category == ItemCategoryMisanga7 || category == ItemCategoryMisanga6 || category == ItemCategoryMisanga5 || category == ItemCategoryMisanga4;
		}
		return false;
	}

	/// <summary>
	/// 種別はアイテムかどうか
	/// </summary>
	/// <param name="target_type">対象種別</param>
	public static bool IsCategoryItem( int target_type ) // アイテム
	{
		if( target_type == TargetTypeItem )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 種別は選手かどうか
	/// </summary>
	/// <param name="target_type">対象種別</param>
	public static bool IsCategoryFootballer( int target_type )
	{
		// Fixed and max players both count as players.
		if( target_type == TargetTypePcFootballer || target_type == TargetTypeMaxFootballer )
		{
			return true;
		}
		return false;
	}

	//消費アイテム
	/// <summary>
	/// 種別から関係するアイテムを取得
	/// </summary>
	public static ItemData GetCostItemData( int item_category )
	{
		// Money categories map to the paid-money item.
		ItemData item_data = null;
		if( IsCategoryMoney( item_category ) )
		{
			return DataBase.ManagerBase< ItemDataManager, ItemData >.Get( ItemIdTollMoney );
		}
		// The first item is taken, then any later item not flagged as an own ticket replaces it.
		// For [own A, regular B, regular C], the result is C; with only own items, it is the
		// first.
		if( ItemDataManager.GetItemCountFromCategoryID( (ItemCategoryId)item_category ) > 0 )
		{
            List<ItemData> costList = ItemDataManager.GetItemListFromCategoryID((ItemCategoryId)item_category);
            if (costList != null)
			{
				for( int i = 0; i < costList.Count; ++i )
				{
					if( item_data == null )
					{
                        item_data = costList[i];
					}
					else if( costList[i].is_my_gacha_ticket == 0 )
					{
                        item_data = costList[i];
					}
				}
			}
            costList = null;
		}
		return item_data;
	}
	/// <summary>
	/// アイテムからガチャチケットの種別を取得
	/// </summary>
	public static ItemData GetCostItemData( ref ItemData item_data )
	{
		if( item_data != null )
		{
			return GetCostItemData( (int)item_data.category );
		}
		return null;
	}
	/// <summary>
	/// ガチャで消費する名称を取得
	/// </summary>
	public static string GetCostName( int item_category )
	{
		// Money uses a fixed text key; other categories use the item name, or an empty string if
		// none is found.
		if( IsCategoryMoney( item_category ) )
		{
			return TextDataManager.Change( "MSG_COMMON_T_CATEGORY4" );
		}
		ItemData item = GetCostItemData( item_category );
		if( item != null )
		{
			return item.name;
		}
		return string.Empty;
	}
	/// <summary>
	/// ガチャチケットから名称を取得
	/// </summary>
	public static string GetCostName( ref ItemData item_data )
	{
		if( item_data != null )
		{
			return GetCostName( (int)item_data.category );
		}
		return string.Empty;
	}
	/// <summary>
	/// ガチャで消費するアイコンを取得
	/// </summary>
	public static Texture GetCostIcon( int item_category )
	{
		ItemData item = null;
		// Money uses the paid-money icon; other categories use the icon of the item that
		// GetCostItemData picks.
		if( IsCategoryMoney( item_category ) )
		{
			item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( ItemIdTollMoney );
			if( item != null )
			{
				return item.LoadIcon(); 
			}
		}
		item = GetCostItemData( item_category );
		if( item != null )
		{
            return item.LoadIcon(); 
		}
		return null;
	}
	/// <summary>
	/// ガチャチケットからアイコンを取得
	/// </summary>
	public static Texture GetCostIcon( ref ItemData item_data )
	{
		if( item_data != null )
		{
			return GetCostIcon( (int)item_data.category );
		}
		return null;
	}

	/// <summary>
	/// ガチャの結果は選手だけかどうか
	/// </summary>
	public static bool IsGachaResultAllPlayer( List<GachaResult> gacha_results )
	{
		// Entries whose gacha_result is AddFootballerToBox3 or AddItemToBox2 are skipped. A null
		// or empty list returns false.
		if( gacha_results != null && gacha_results.Count > 0 )
		{
			for( int i = 0; i < gacha_results.Count; ++i )
			{
				if( gacha_results[ i ].gacha_result != AddFootballerToBox3
				    && gacha_results[ i ].gacha_result != AddItemToBox2 && ! IsCategoryFootballer( gacha_results[ i ].target_type ) )
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// ガチャの結果はアイテムだけかどうか
	/// </summary>
	public static bool IsGachaResultAllItem( List<GachaResult> gacha_results )
	{
		// Same rule as IsGachaResultAllPlayer, but for items.
		if( gacha_results != null && gacha_results.Count > 0 )
		{
			for( int i = 0; i < gacha_results.Count; ++i )
			{
				if( gacha_results[ i ].gacha_result != AddFootballerToBox3
				    && gacha_results[ i ].gacha_result != AddItemToBox2 && ! IsCategoryItem( gacha_results[ i ].target_type ) )
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// ガチャの結果がアイテムと選手の混合かどうか
	/// </summary>
	public static bool IsGachaResultMixture( List<GachaResult> gacha_results )
	{
		if( gacha_results != null && gacha_results.Count > 0 )
		{
			// True as soon as one counted player and one counted item are found; the same entries
			// are skipped as above.
			bool bool_player = false;
			bool bool_item = false;
			for( int i = 0; i < gacha_results.Count; ++i )
			{
				// Skipped destinations count toward neither kind.
				if( gacha_results[ i ].gacha_result != AddFootballerToBox3 && gacha_results[ i ].gacha_result != AddItemToBox2 )
				{
					if( IsCategoryFootballer( gacha_results[ i ].target_type ) )
					{
						bool_player = true;
					}
					else if( IsCategoryItem( gacha_results[ i ].target_type ) )
					{
						bool_item = true;
					}
					if( bool_player && bool_item )
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// ガチャ選手件数取得
	/// </summary>
	public static int GetGachaResultPlayerCount( List<GachaResult> gacha_results )
	{
		// Counts players, ignoring the same two destinations; a null list gives 0.
		int count = 0;
		if( gacha_results != null )
		{
			for( int i = 0; i < gacha_results.Count; ++i )
			{
				if( gacha_results[ i ].gacha_result != AddFootballerToBox3
							&& gacha_results[ i ].gacha_result != AddItemToBox2
							&& IsCategoryFootballer( gacha_results[ i ].target_type ) )
				{
					++count;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// ガチャアイテム件数取得
	/// </summary>
	public static int GetGachaResultItemCount( List<GachaResult> gacha_results )
	{
		int count = 0;
		if( gacha_results != null )
		{
			for( int i = 0; i < gacha_results.Count; ++i )
			{
				if( gacha_results[ i ].gacha_result != AddFootballerToBox3
							&& gacha_results[ i ].gacha_result != AddItemToBox2
							&& IsCategoryItem( gacha_results[ i ].target_type ) )
				{
					++count;
				}
			}
		}
		return count;
	}

	/// <summary>
	/// ガチャ結果の入り先名称取得
	/// </summary>
	public static string GetPayeeText( int gacha_result )
	{
		// Returns null for destinations not listed and an empty string for item destinations, so
		// callers can tell "no text" apart from "unknown".
		if( gacha_result == AddFootballerToUserFootballer )
		{
			return TextDataManager.Change( "MSG_COMMON_B_RESERVE" );
		}
		else if( gacha_result == AddFootballerToClubHouse )
		{
			return TextDataManager.Change( "MSG_COMMON_B_CLUBHOUSE" );
		}
		else if( gacha_result == AddFootballerToBox || gacha_result == AddFootballerToBox2 )
		{
			return TextDataManager.Change( "MSG_COMMON_T_PRESENTBOX" );
		}
		else if( gacha_result == AddItemToStacks )
		{
			// 書かないので無視.
			return string.Empty;
		}
		else if( gacha_result == AddItemToBox1 )
		{
			// 書かないので無視.
			return string.Empty;
		}
		return null;
	}

	/// <summary>
	/// GachaResult から OwnedFootballerData を生成
	/// </summary>
	public static OwnedFootballerData GetOwnedFootballerData( GachaResult result, bool my_ticket = false )
	{
		OwnedFootballerData player = null;
		// The user id stays 0 when no user data is loaded.
		int user_id = 0;
		if( GameStateManager.mUserData.mValue != null )
		{
			user_id = GameStateManager.mUserData.mValue.user_id;
		}
		if( result != null && IsCategoryFootballer( result.target_type ) )
		{
			try
			{
				// Builds a fixed-player record with id 0 from the result's target value; if
				// allocation fails, null is returned.
				player = new OwnedFootballerData( 0, user_id, OwnedFootballerType.Pc, result.target_value );
			}
			catch (System.OutOfMemoryException)
			{

			}
			// Copies the draw details and the own-ticket flag into the new player.
			if( player != null )
			{
				// ガチャ結果を設定.
				player.SetupUserGachaResult( result, my_ticket );
			}
		}
		return player;
	}

	/// <summary>
	/// GachaResult から ItemData を取得
	/// </summary>
	public static ItemData GetItemData( GachaResult result )
	{
		ItemData item = null;
		if( result != null && IsCategoryItem( result.target_type ) )
		{
			// Item results map to their catalog entry by target value; other results give null.
			item = DataBase.ManagerBase< ItemDataManager, ItemData >.Get( result.target_value );
		}
		return item;
	}

	/// <summary>
	/// 実演用の選手かどうか
	/// </summary>
	public static bool IsDemoFootballerSpecial( int speciality_id )
	{
		// A specialty ranks as demo-worthy when its seq is at or below the threshold specialty's
		// seq; a missing row gives false.
		PcFootballerSpecialtiesData data = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get (speciality_id);
		PcFootballerSpecialtiesData threshold = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get(DemoFootballerSpecialThreshold);
		if( data != null && threshold != null )
		{
			return data.seq <= threshold.seq;
		}
		return false;
	}
}
