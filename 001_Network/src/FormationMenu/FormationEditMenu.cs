/*
 * Runs the formation and tactics edit screen: it loads the teams, lays out the field, bench and
 * reserve panels, and decides how leaving the screen ends. Init sets up the loading image, finds
 * any running TheGame and picks the edit Type. It then either requests the user's team from the
 * server or reuses the teams already loaded. Either way, coroutines fill the panels. When the
 * fade-in finishes, InitTutorial starts; Update then steps the tutorial state machines each frame
 * and handles the back button. Most state is shared through singletons:
 * TeamManager.mInstance.mNowShowing picks the displayed team, the static DragAndDrop flags gate
 * input, and the Global layer of ButtonExclusiveControl is locked by one handler and unlocked by a
 * later callback. Leaving sets mNext and, on give-up paths, the static mSuspendNextScene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Master = MasterData;
using A;
using Network;
using Viewer;
using PlayerAvatar;
using RequestParameter;
using HoverEventListeners;
using static SceneChanger;

namespace FormationMenu
{
	//------------------------------------------------------------------------------
	// Main
	//------------------------------------------------------------------------------
	// Formation,戦術編集画面 メイン
	//
	public class FormationEditMenu : Base
	{
		/// <summary>
		/// Working copy of the saved formation sort settings, copied out in Init. GetSortList, the
		/// reserve filter display and the sort screen all read it. ClickSortBtn writes it back to
		/// SaveDataManager after the user changes it.
		/// </summary>
		public PlayerSort.SettingData	mSortSetting;	// テキスト用

		//--UI
		public GameObject			eFieldList;
		public GameObject			eBenchList;
		public DragPanel			eDragObj;
		public GameObject			eFormationGroup;
		public GameObject			eReserveList;
		public DeckSwitchBtn		eDeckSwitchBtn;

		//--Manager
		public TacticalManager		eTacticalList;
		public FrontBoardManager	m_frontboard;

		//--汎用
		public GameObject			eAwayTeamChangeBtn;
		public GameObject			eHomeTeamChangeBtn;
		public SubMenuWindow		eSubMenu;

		// サブメニューボタン
		public LockButton			e_ReserveSubMenuBtn;

		//--部室関係
		public ClubHousePanel		e_ClubHousePanel = null;	// 部室パネルクラス

		//--サイクルメンバ
		FieldPlayerManager				m_field;		// フィールド
		BenchManager					m_bench;		// 控え
		ReserveManager					m_reserve;		// リザーブ
		/// <summary>
		/// Counts finished panel moves for the current SetFormation run. It is reset to -1, and
		/// after eleven OnMoveEnded calls (the keeper plus ten field players) it reaches 10, which
		/// ends the move.
		/// </summary>
		int								m_moveCompleted;// 全体移動完了数
		/// <summary>
		/// The TheGame object found in the scene by Init; null when no match object exists.
		/// DestroyGameInfo destroys it and clears this reference, so later null checks see no
		/// match.
		/// </summary>
		TheGame							m_game;			// 前半の入力状態(ハーフタイム時のみ)
		bool							m_isHalf;		// ハーフタイム中
		/// <summary>
		/// Chosen once by SetEditType. It controls the club house, the deck switch button, the team
		/// change buttons, the tutorial check and which back-navigation branch BackToScene takes.
		/// </summary>
		Type							m_type;			// 開く種類
		bool							m_isActiveClubHouse; // 部室が機能するか？
		/// <summary>
		/// Handle of the running LoadPlayerTeam coroutine. It is kept so a later successful team
		/// fetch can stop a load that has not finished before starting a new one.
		/// </summary>
		Coroutine						m_loadPlayerTeamCoroutine = null; // 自チーム読み込み

		/// <summary>戻り先のシーン</summary>
		public static SceneName mSuspendNextScene = SceneName.TOP;

		#region 試合の準備のチュートリアル
		/// <summary>チュートリアル</summary>
		public static FormationSceneTutorial mTutorial = null;
		/// <summary>ドラッグ用アニメーション1(こっち側から開始)</summary>
		public GameObject			eTutorialExchangeAnim1 = null;
		/// <summary>ドラッグ用アニメーション2(こっち側から開始)</summary>
		public GameObject			eTutorialExchangeAnim2 = null;
		// チュートリアル用ドラッグアニメ用
		private GameObject			m_animCloneObj = null;
		// チュートリアル用ドラッグアニメ用
		private GameObject			m_targetCloneObj = null;
		// チュートリアル用画面ロック
		private LockCanvas			m_lockCanvas = null;
		/// <summary>強制チュートリアルか？</summary>
		private bool				m_isForcingTutorial = false;
		/// <summary>模様替え周りのビューが含まれるオブジェクト</summary>
		public GameObject			e_TutorialFormationBtn = null;
		/// <summary>模様替え周りのビューが含まれるオブジェクト</summary>
		public GameObject			e_TutorialDeckBtn = null;
		/// <summary>模様替えを初めから狙っている演出</summary>
		public GameObject			e_TutorialRegulationBtn = null;
		/// <summary>ドラッグ用アニメーション3</summary>
		public GameObject			e_TutorialExchangeAnim3 = null;
		/// <summary>指差しポインター1</summary>
		public GameObject			e_TutorialDragPointer1 = null;
		/// <summary>指差しポインター2</summary>
		public GameObject			e_TutorialDragPointer2 = null;
		/// <summary>指差しポインター3</summary>
		public GameObject			e_TutorialDragPointer3 = null;
		/// <summary>キーパーのフォーカス</summary>
		public GameObject			e_TutorialFocusKeeper = null;
		/// <summary>疲れプレイヤーのフォーカス</summary>
		public GameObject			e_TutorialFocusTiredPlayer = null;
		/// <summary>リザーブのタップ指示フォーカス</summary>
		public GameObject			e_TutorialFocusReserveBtn = null;
		/// <summary>リザーブフォーカス</summary>
		public GameObject			e_TutorialFocusReserveFrame = null;
		/// <summary>模様替えフォーカス</summary>
		public GameObject			e_TutorialFocusRegulationBtn = null;
		/// <summary>模様替えフォーカス</summary>
		public GameObject			e_TutorialFocusMainDeckIcon = null;
		/// <summary>デッキフォーカス</summary>
		public GameObject			e_TutorialFocusDeckChange = null;
		/// <summary>デッキフォーカス</summary>
		public GameObject			e_TutorialFocusDeckBtn = null;
		/// <summary>スタメン登録フォーカス</summary>
		public GameObject			e_TutorialFocusStartMemberBtn = null;
		/// <summary>キックオフタップ指示</summary>
		public GameObject			e_TutorialTapKickOff = null;
		/// <summary>キックオフフォーカス</summary>
		public GameObject			e_TutorialFocusKickOff = null;
		/// <summary>リザーブの戻るタップ指示</summary>
		public GameObject			e_TutorialTapReserveBtn = null;
		/// <summary>模様替え画面へのタップ指示</summary>
		public GameObject			e_TutorialTapFormation = null;
		/// <summary>デッキ変更用モーダルを出すボタン押下指示</summary>
		public GameObject			e_TutorialTapDeckBtn = null;
		/// <summary>スタメン登録ボタン押下指示</summary>
		public GameObject			e_TutorialTapStartMember = null;
		/// <summary>相手チーム画面タップ指示</summary>
		public GameObject			e_TutorialTapEnemyBtn = null;
		/// <summary>自分チーム画面タップ指示</summary>
		public GameObject			e_TutorialTapHomeBtn = null;
		#endregion

		#region 実行時にオブジェクトをインスタンス化
		/// <summary>チュートリアル用画面</summary>
		private GameObject m_Tutorial = null;
		/// <summary>リザーブ用画面</summary>
		private GameObject	m_ReserveList = null;
		/// <summary>サブメニューボタンのロック状態</summary>
		private bool m_currentSubMenuBtnLocked = false;
		private LockButton	m_formationListSubMenuBtn = null;
		/// <summary>
		/// Assigning a different, non-null button copies the remembered lock state onto it, so a
		/// button created after setSubMenuBtnLock ran still matches the other sub-menu buttons.
		/// Assigning the same button again changes nothing.
		/// </summary>
		public LockButton FormationListSubMenuBtn
		{
			set
			{
				if( m_formationListSubMenuBtn != value )
				{
					m_formationListSubMenuBtn = value;

					if( m_formationListSubMenuBtn != null )
					{
						m_formationListSubMenuBtn.mLocked = m_currentSubMenuBtnLocked;
					}
				}
			}

			get
			{
				return m_formationListSubMenuBtn;
			}
		}

		#endregion 実行時にオブジェクトをインスタンス化

		///<overrides type="FormationMenu/Base">
		public override void awake()
		{
			// The field and bench managers are found on their list objects here, before Init, and
			// activated when found so that later panel filling can use them.
			base.awake();
			m_field = Util.GetComponentSafe<FieldPlayerManager>(eFieldList);
			m_bench = Util.GetComponentSafe<BenchManager>(eBenchList);

			//--開始演出用フラグを設定している？？
			if ( m_field )
			{ m_field.gameObject.SetActive(true); }
			if ( m_bench )
			{ m_bench.gameObject.SetActive(true); }
		}


		///<summary>
		/// 初期化
		/// </summary>
		private void Start()
		{
		}
		
		///<summary>
		/// 初期化
		/// </summary>
		public override void Init()
		{
			// ロード開始
			NowLoadingImage.Instance.SetProgressActive(false);
			// The loading image is configured and enabled before any team work. InitTutorial is
			// registered as the fade-in callback, so the tutorial starts only once the screen is
			// covered.
			NowLoadingImage.Instance.SetTipsActive(true);
			NowLoadingImage.Instance.SetTipsType((int)NowLoadingImage.TipsType.FORMATION_ETC);
			// ローディングイメージのフェードインが終了が完了->次へのコールバックを設定
			NowLoadingImage.Instance.SetFadeInTimingCallback(InitTutorial);
			NowLoadingImage.Instance.Enable();
			// レンダーテクスチャを戻す
			RenderPlayer.mInstance.RenderEnable = false;
			// アバター生成を停止
			AvatarGenerator.Instance.GenerateEnable = false;
			
			// When no front board is assigned in the inspector, it is taken from the
			// FrontBoardManager on the front formation that MenuCommon holds, if there is one.
			if (m_frontboard == null)
			{
				TeamStatus team = MenuCommon.Instance.eFrontFormation;
				if (team != null)
				{
					m_frontboard = team.gameObject.GetComponent<FrontBoardManager>();
				}
			}
			
			// The settings are copied out rather than shared, so the screen edits its own instance
			// and saves it back explicitly.
			SaveDataManager.Data.m_PlayerSortSettingFormation.Copy(out mSortSetting);
			m_game = FindObjectOfType(typeof(TheGame)) as TheGame;
			// Started even when m_game is null, which is the case outside a match.
			StartCoroutine(TeamManager.mInstance.InitOpposingTeam(m_game));
			
			bool game = (null != m_game);
			// Half time is true only when a match object exists and reports the second half.
			m_isHalf = game && m_game.is2ndHalf;
			
			SetEditType(m_isHalf);
			
			// チームシフト
			bool b_team_shift = (Type.Survey != m_type) ? game : false;
			// Team change buttons appear only during a match and never in Survey mode, where only
			// the other club is shown.
			SetTeamChangeBtn(b_team_shift, false);
			
			bool isReMatch = GameStateManager.mIsReMatch;
			// The debug flag overrides the rematch state, so a debug session always takes the
			// fresh-fetch path below.
			if (GameStateManager.isdebugFlg)
			{
				isReMatch = false;
			}
			
			// A fresh server fetch happens only outside half time, outside a rematch and when no
			// other club is being viewed. The other cases reuse teams that are already loaded and
			// only rebuild the display.
			if(!m_isHalf && !isReMatch && !TeamManager.mOtherClubInfo)
			{
				// 情報更新
				InitTeamData();
				// 部室画面初期化
				e_ClubHousePanel.Init();
			}
			else
			{
				TeamManager man = TeamManager.mInstance;
				
				// 数値を合わせておく
				if (TeamManager.mOtherClubInfo)
				{
					// mNowShowing is set to the team that InitTeamInfo is about to display,
					// because InitTeamInfo and the panel builders read the team from there.
					man.mNowShowing = man.mOpposingTeam;
				}
				else
				{
					man.mNowShowing = man.mPlayerTeam;
				}
				// The argument is true only when viewing another club. That makes InitTeamInfo
				// wait for the opposing team's setup instead of resetting stamina and reloading
				// panels.
				StartCoroutine(InitTeamInfo(TeamManager.mOtherClubInfo));
			}
			
			//--BackButton
			BackButtonManager.Instance.AddList(gameObject,false);
			
			//--OnButtonClickReturn
			MenuCommon.Instance.SetOnButtonClickReturnCallback(BackToScene);
			
			// 通常
			m_isForcingTutorial = false;
		}
		/// <summary>
		/// Undoes what Init and the panel builders set up. It removes the Formation-tagged render
		/// requests, resets the panels, closes the sub-menu and club house, ends tutorial masks,
		/// restores the back button and canvas lock, and turns rendering and avatar generation back
		/// on.
		/// </summary>
		public override void Exit()
		{
			//--古いドラッグ情報を廃棄
			RenderPlayer.mInstance.RemoveRequest(RenderPlayer.RequestTag.Formation);
			m_field.ResetPanel();
			m_bench.ResetPanel();
			// When another club was being viewed, its flag is cleared and the opposing team
			// destroyed. Otherwise the player's team refreshes its uniform numbers.
			if(TeamManager.mOtherClubInfo)
			{
				TeamManager.mOtherClubInfo = false;
				TeamManager.mInstance.DestroyOpposingTeam();
			}
			else
			{
				//具合をメニュー表示で確認するため、常に最新情報にしておく
				Team team = TeamManager.GetInstance().mPlayerTeam;
				if(team != null) team.UpdateFieldUniformNumber();
			}
			//サブメニューを終了しておく
			if (eSubMenu != null)
			{
				eSubMenu.Exit();
			}
			//部室を終了
			if(e_ClubHousePanel != null)
			{
				e_ClubHousePanel.finalize();
			}
			
			//選手登用ボタンのチュートリアルを切る
			TutorialManager.GetInstance().EndButton();
			TutorialManager.GetInstance().EndMask();
			
			//--ヘッダー＆戻るを有効に
			MenuCommon.Instance.SetBackButtonEnable(true, false);
			// Removes any LockCanvas component that a tutorial step added to this object.
			DestoryCanvasLock();
			
			//--BackButton
			BackButtonManager.Instance.DeleteList(gameObject);
			if(m_bench != null)
			{
				m_bench.SetInactive();
			}
			// レンダーテクスチャを戻す
			RenderPlayer.mInstance.RenderEnable = true;
			// アバター生成を再開
			AvatarGenerator.Instance.GenerateEnable = true;
		}

		///<summary>
		/// 上の情報を読みなおしたときに、表示も切り替える
		/// </summary>
		IEnumerator InitTeamInfo(bool _update_list)
		{
			// Waits one frame first, so the caller's Init finishes before any display work starts.
			yield return null;
			TeamManager man = TeamManager.mInstance;
			
			// The true path follows a server fetch or an other-club view: it waits for the shown
			// team's setup flag and builds the panels with animation. The false path is for half
			// time or a rematch and works on teams that are already loaded.
			if(_update_list)
			{
				// チーム情報の読み込み完了まで待機
				while (!man.mNowShowing.mTeamSetUp)
				{
					yield return null;
				}
				man.mNowShowing.SetupPosition(true);
				
				yield return StartCoroutine(InitPanelData()); // Panel
			}
			else
			{
				// At half time the stamina and in-game parameters are left alone, so first-half
				// fatigue carries into the edit screen.
				if(!m_isHalf)
				{
					Team player_team = man.mPlayerTeam;
					if(player_team != null)
					{
						while(!player_team.IsExistPlayerScript())
						{
							yield return null;
						}
						
						player_team.ResetPlayersStamina();
						player_team.ResetPlayersParamInGame();
					}
					Team compe_team = man.mOpposingTeam;
					if(compe_team != null)
					{
						while(!compe_team.IsExistPlayerScript())
						{
							yield return null;
						}
						
						bool is_rematch = GameStateManager.mIsReMatch;
						if(GameStateManager.isdebugFlg)
						{
							is_rematch = false;
						}
						
						// The opponent's stamina is reset unless this is a real rematch with debug
						// off. For example, mIsReMatch true with isdebugFlg false makes both sides
						// of the test false, so the reset is skipped.
						if(is_rematch == false || GameStateManager.mIsReMatch == false)
						{
							compe_team.ResetPlayersStamina();
						}
						compe_team.ResetPlayersParamInGame();
					}
				}
				
				// ReloadPanel is started without waiting for it, so the view setup below runs
				// while the panels are still being filled.
				StartCoroutine(ReloadPanel());
			}
			
			
			// These steps run after either path: reset the panel view, init the drag panel, apply
			// the per-Type layout, refresh the board, and resume rendering that Init paused.
			PlayerPanel.ResetView();
			if(eDragObj)eDragObj.Init();
			
			InitViewSetting();
			
			//--前日コメントを再読み込み
			if (m_frontboard != null) m_frontboard.SetBoard();
			
			// フィールドボードパネル生成完了
			// レンダーテクスチャを戻す
			RenderPlayer.mInstance.RenderEnable = true;
			// アバター生成を再開
			AvatarGenerator.Instance.GenerateEnable = true;
		}

		/// <summary>
		/// チュートリアル初期化（ロード画面のフェードイン完了時）
		/// </summary>
		private void InitTutorial()
		{
			// Both button locks are cleared first, so a screen without a tutorial never keeps a
			// lock left by an earlier visit.
			setSubMenuBtnLock(false);
			setRegulationBtnLock(false);
			
			mTutorial = new FormationSceneTutorial();
			if( !mTutorial.TutorialCheck(m_type) )
			{
				// チュートリアルなし
				mTutorial = null;
				return;
			}
			
			createTutorial();
			
			FormationSceneTutorial tutorial = mTutorial;
			bool is_lock_regulation = tutorial.IsLockRegulationBtn();
			setRegulationBtnLock(is_lock_regulation);
			
			// Only one sequence starts here, in this order of priority: first tutorial, then
			// first-entry tutorial, then force tutorial. The force tutorial does not step here;
			// updateTutorial runs it from Update.
			if( tutorial.m_first_tutorial_seq != FirstTutorialSeq.END )
			{
				tutorial.StepUpTutorial();
			}
			else if( tutorial.m_first_entry_tutorial_seq != FirstEntryTutorialSeq.END )
			{
				tutorial.StepUpTutorial();
			}
			else if( tutorial.m_force_tutorial_seq != ForceTutorialSeq.END )
			{
				// スタミナを戻しておく
				if( (int)tutorial.m_force_tutorial_seq <= 19 )
				{
					// Reached only when the force sequence value is 19 or less in enum order. Both
					// teams' stamina is then reset before the tutorial shows the field.
					Team team = TeamManager.mInstance.mPlayerTeam;
					if( team != null )
					{
						team.ResetPlayersStamina();
					}
					team = TeamManager.mInstance.mOpposingTeam;
					if( team != null )
					{
						team.ResetPlayersStamina();
					}
				}
				
				// 疲れた選手を演出
				if( tutorial.m_force_tutorial_seq == ForceTutorialSeq.SECOND_MATCH_HALF_MSG )
				{
					Team player_team = TeamManager.mInstance.mPlayerTeam;
					if( player_team != null )
					{
						// Puts the player in field slot 8 at half energy, so the tutorial has a
						// tired player to point at. For example, a max energy of 100 gives 50.
						// UpdateParam then redraws the field panels with the new value.
						Player tired = player_team.mFieldPlayers[8].GetComponent<Player>();
						tired.mEnergy = tired.mMaxEnergy * 0.5f;
					}
				}
				
				// Runs for any active force sequence, so the field panels show whatever stamina
				// changes were made above.
				m_field.UpdateParam();
			}
		}

		/// <summary>
		/// 選手パネル上書き
		/// </summary>
		IEnumerator ReloadPanel()
		{
			//--これから切り替える表示チームを取り出し
			TeamManager man = TeamManager.mInstance;
			// Rebuild order matters: reload the team parameters, hide all players, fill the field
			// without animation, then the bench. Only after that is the starting-member view shown
			// and the loading image closed.
			Team team = man.mNowShowing;
			
			man.ReloadPlayerTeamParameter();
			
			// Waits for the hide cut scene to finish, so no stale player is visible while the
			// panels are refilled.
			yield return StartCoroutine( CutScene.HideAllPlayers() );
			
			//--フィールド
			yield return StartCoroutine( InitFieldPanel(team, false) );
			
			//--控え
			yield return StartCoroutine( InitBenchPanel(team) );
			
			// スタメン
			clickStartMemberBtn();
			
			// ロード終了
			NowLoadingImage.Instance.Disable(true);
			
			// レンダーテクスチャを戻す
			RenderPlayer.mInstance.RenderEnable = true;
			// アバター生成を再開
			AvatarGenerator.Instance.GenerateEnable = true;
			
		}
		
		///<summary>
		 /// オブジェクト削除時エラー回避
		/// </summary>
		private void OnDisable()
		{

			// Destroys the tutorial canvas and the reserve list that were instantiated at runtime,
			// and lets the drag panel release its window first.
			if (eDragObj)
			{
				eDragObj.OnDestroyWindow();
			}
			Destroy(m_Tutorial);
			Destroy(m_ReserveList);
		}
		
		/// <summary>
		 /// チュートリアル作成
		/// </summary>
		private void createTutorial()
		{
			// Runs only once per screen: when the canvas has not been created here and the first
			// drag animation has not been assigned. An existing clone found by its scene path is
			// reused instead of instantiating a second one.
			if (m_Tutorial == null 
			    && eTutorialExchangeAnim1 == null )
			{
				string prefabPathTutorial = "Scene/Formation/Prefab/CanvasTutorial";
				GameObject prefabTutorial = Resources.Load(prefabPathTutorial) as GameObject;
				
				string createPathTutorial = "Formation/FormationMenu/CanvasTutorial(Clone)";
				GameObject obj = GameObject.Find(createPathTutorial);
				if (obj == null)
				{
					m_Tutorial = GameObject.Instantiate(prefabTutorial, Vector3.zero, Quaternion.identity) as GameObject;

					if (m_Tutorial != null)
					{
						GameObject gameObject = GameObject.Find("Formation/FormationMenu");
						m_Tutorial.transform.SetParent(gameObject.transform);

						// The instantiated canvas is parented under the menu and given the
						// formation scene's main camera as its world camera, so it renders in that
						// camera space.
						Camera camera = GameObject.Find("Formation/Camera/Main Camera").GetComponent<Camera>();
						m_Tutorial.GetComponent<Canvas>().worldCamera = camera;
					}
				}
				
				// サブパーツの取得
				string c = createPathTutorial + "/";
				// All tutorial parts are looked up by path under the clone, whether it was created
				// now or earlier. GameObject.Find returns null for inactive objects, so some of
				// these can stay null, and the tutorial steps check several of them before use.
				eTutorialExchangeAnim1 = GameObject.Find(c+"TutorialDragAndDrop1");
				eTutorialExchangeAnim2 = GameObject.Find(c+"TutorialDragAndDrop2");
				
				e_TutorialExchangeAnim3 = GameObject.Find(c+"TutorialDragAndDrop3");
				e_TutorialDragPointer1 = GameObject.Find(c+"TutorialDragFinger1");
				e_TutorialDragPointer2 = GameObject.Find(c+"TutorialDragFinger2");
				e_TutorialDragPointer3 = GameObject.Find(c+"TutorialDragFinger3");
				e_TutorialFocusKeeper = GameObject.Find(c+"FocusKeeper");
				e_TutorialFocusTiredPlayer = GameObject.Find(c+"FocusTiredPlayer");
				e_TutorialFocusReserveBtn = GameObject.Find(c+"ReserveBtnFocus");
				e_TutorialFocusReserveFrame = GameObject.Find(c+"ReserveFocus");
				e_TutorialFocusRegulationBtn = GameObject.Find(c+"RegulationFocus");
				e_TutorialFocusMainDeckIcon = GameObject.Find(c+"RegulationIconFocus");
				e_TutorialFocusDeckChange = GameObject.Find(c+"DeckFocus");
				e_TutorialFocusDeckBtn = GameObject.Find(c+"DeckBtnFocus");
				e_TutorialFocusStartMemberBtn = GameObject.Find(c+"StartingMemberBtnFocus");
				e_TutorialTapKickOff = GameObject.Find(c+"TapKickOff");
				e_TutorialFocusKickOff = GameObject.Find(c+"FocusKickOff");
				e_TutorialTapReserveBtn = GameObject.Find(c+"TapReserve");
				e_TutorialTapFormation = GameObject.Find(c+"TapFormationBtn");
				e_TutorialTapDeckBtn = GameObject.Find(c+"TapDeckBtn");
				e_TutorialTapStartMember = GameObject.Find(c+"StartingMemberBtnTapHere");
				e_TutorialTapEnemyBtn = GameObject.Find(c+"TapClubInfo");
				e_TutorialTapHomeBtn = GameObject.Find(c+"TapClubInfo");
			}
		}

		/// <summary>
		 /// リザーブ作成
		/// </summary>
		private void createReserveList()
		{
			// Builds the reserve list on first use only. An existing clone at the scene path is
			// reused. Button listeners are added only inside this one-time guard, which keeps them
			// from being registered twice.
			if ( eReserveList == null 
			    && m_ReserveList == null )
			{
				string prefabPath = "Scene/Formation/Reserve/ReserveList";
				GameObject prefab = Resources.Load(prefabPath) as GameObject;

				// 存在確認
				string createPath = "Formation/FormationMenu/Canvas/ReserveList(Clone)";
				GameObject obj = GameObject.Find(createPath);
				if( obj != null )
				{
					m_ReserveList = obj;
				}
				else
				{
					m_ReserveList = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

					if (m_ReserveList != null)
					{
						GameObject gameObject = GameObject.Find("Formation/FormationMenu/Canvas");
						m_ReserveList.transform.SetParent(gameObject.transform);
						// SetParent keeps the world transform by default, so the scale is forced
						// back to 1 after moving the list under the canvas.
						m_ReserveList.transform.localScale = new Vector3(1, 1, 1);
					}
				}
				// リザーブー用リスト
				eReserveList = m_ReserveList;

				if( eReserveList != null )
				{
					// サブメニュー

					// 表示ボタン
					GameObject btn_sub_menu = GameObject.Find( createPath+"/Reserve_Group/Menu_Btn" );
					// The reserve sub-menu button is stored and given the remembered lock state,
					// because it may be created after a tutorial has already locked the other
					// sub-menu buttons.
					e_ReserveSubMenuBtn = btn_sub_menu.gameObject.GetComponent<LockButton>(); 
					setSubMenuBtnLock( m_currentSubMenuBtnLocked );
					
					UnityEngine.UI.Button btn_sub_menu_select = btn_sub_menu.gameObject.GetComponent<UnityEngine.UI.Button>();
					btn_sub_menu_select.onClick.AddListener(()=>{OnClickSubMenu();});
					
					// ソートボタン
					GameObject btn_sort = GameObject.Find( createPath+"/Reserve_Group/Sort_Btn" );
					UnityEngine.UI.Button btn_sort_select = btn_sort.gameObject.GetComponent<UnityEngine.UI.Button>();
					btn_sort_select.onClick.AddListener(()=>{OnClickSortBtn();});
					
					// スタメン登録ボタン
					GameObject btn_start_member = GameObject.Find( createPath+"/Reserve_Group/Reserve_Btn" );
					UnityEngine.UI.Button btn_star_member_select = btn_start_member.gameObject.GetComponent<UnityEngine.UI.Button>();
					btn_star_member_select.onClick.AddListener(()=>{OnClickStartMemberBtn();});
				}

				if( eReserveList )
				{
					m_reserve = Util.GetComponentSafe<ReserveManager>(eReserveList);
				}

				// ソート
				if( m_reserve )
				{
					m_reserve.gameObject.SetActive(true);
					m_reserve.transform.localPosition = Vector3.zero;
					// The reserve manager is activated, moved to the local origin and told whether
					// a sort filter is active before the panel is filled.
					m_reserve.UpdateSortFiltering( mSortSetting.IsFiltering() );
				}
				TeamManager man = TeamManager.mInstance;
				Team team = man.mNowShowing;
				// Fills the reserve panel for whichever team is currently shown.
				StartCoroutine(InitReservePanel(team));
			}
		}
		
		/// <summary>
		/// チームデータを初期化
		/// 試合を終了していないなら呼ばない
		/// 情報更新　＝　呼ばない
		/// </summary>
		private void InitTeamData()
		{
			// Requests the user's team from the server. On success the callback refreshes owned
			// footballers, formations and team data, reloads the edit team, chooses the current
			// deck, starts loading the player team and starts InitTeamInfo(true). Its boolean
			// return is passed back to the message system.
			MessageGetUserTeam msg = new MessageGetUserTeam( ( message ) =>
			                            {
				if(message.IsSuccess)
				{
					MessageGetUserTeam getter = (MessageGetUserTeam )message;
					
					// フットボーラー情報
					GameStateManager.OwnedFootballerDataReSetup( getter.mUserFootballers );
					
					// フォーメーション情報
					GameStateManager.mFomationData.UpdateData( getter.mFormationIds );
					
					// チーム情報
					GameStateManager.UpdateTeamData( getter.mUserTeams );
					
					// 編集用チームデータの初期化
					EditTeamData edit_team = TeamManager.mInstance.mEditTeam;
					edit_team.Reload();
					// During a match the deck depends on the match type. Representation games look
					// up a cup deck number from the current cup data, and 0 from that lookup means
					// the main deck. Every other match type uses the main deck.
					if( null != m_game )
					{
						switch( m_game.matchType )
						{
						case TheGame.MatchType.CareerMatch:
						case TheGame.MatchType.CareerRaidMatch:	// C.R.
						case TheGame.MatchType.GuildMatch:		// 大会（ギルド大会）
						default:
							edit_team.ChangeCurrentDeck(EditTeamData.SelectType.MAIN);
							break;
						case TheGame.MatchType.RepresentationGame:
						case TheGame.MatchType.RegulationRepresentationGame:
							int num = 0;
							switch( GameStateManager.mCurrentCupData.cup_type )
							{
							case CupType.REGULATION:	// 模様替え杯
								CurrentCup cup2 = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup( (int)GameStateManager.mCurrentCupData.cup_type );
								// Falls back to schedule value 0 when there is no entry cup or its
								// target schedule value is null.
								int targetScheduleValue2 = 0;
								if( ( null != cup2 ) &&
								   ( null != cup2.target_schedule_value ) )
								{
									targetScheduleValue2 = cup2.target_schedule_value.Value;
								}
								num = GameStateManager.GetRegulationCupDeckNum( targetScheduleValue2 );
								break;
							case CupType.CHALLENGE:	// チャレンジカップ
								num = GameStateManager.GetChallengeCupDeckNum();
								break;
							case CupType.CUP:	// 指定杯
								CurrentCup cup = GameStateManager.mCurrentCupData.possibilityCupInfo.GetEntryCup( (int)GameStateManager.mCurrentCupData.cup_type );
								int targetScheduleValue = 0;
								if( ( null != cup ) &&
								   ( null != cup.target_schedule_value ) )
								{
									targetScheduleValue = cup.target_schedule_value.Value;
								}
								num = GameStateManager.GetCupDeckNum( targetScheduleValue );
								break;
							default:
								num = 0;
								break;
							}
							
							// カップデッキ
							if( 0 != num  )
							{
								// A nonzero number selects that cup deck. For example, a cup
								// lookup that returns 2 makes deck 2 current.
								edit_team.ChangeCurrentDeck(num);
							}
							// メインデッキ
							else
							{
								edit_team.ChangeCurrentDeck(EditTeamData.SelectType.MAIN);
							}
							break;
						}
					}
					else if( Type.Entry == m_type )
					{
						// Outside a match in Entry mode, cup and regulation cups select their
						// entry decks. Other cup types keep the deck chosen by Reload.
						switch( GameStateManager.mCurrentCupData.cup_type )
						{
						case CupType.CUP:	// 指定杯
							edit_team.ChangeCurrentDeck(EditTeamData.SelectType.CUP_ENTRY);
							break;
						case CupType.REGULATION:	// 模様替え杯
							edit_team.ChangeCurrentDeck(EditTeamData.SelectType.REGULATION_ENTRY);
							break;
						}
					}
					
					// "この性能で試合に参加させますか？"の表記用にロック状態情報
					edit_team.m_CurrentTeamData.AfterSetup();
					
					TeamManager man = TeamManager.mInstance;
					

					// Records the cup type and schedule value that came back from the server on
					// the edit team.
					edit_team.mEntryCupType = getter.mCupType;
					edit_team.mEntryScheduleValue = getter.mTargetScheduleValue;
					
					// A previous LoadPlayerTeam run is stopped only when the player team is still
					// not set up, so a finished load is never interrupted.
					if(man.mPlayerTeam != null && !man.mPlayerTeam.mTeamSetUp && m_loadPlayerTeamCoroutine != null)
					{
						StopCoroutine(m_loadPlayerTeamCoroutine);
					}
					m_loadPlayerTeamCoroutine = StartCoroutine(TeamManager.mInstance.LoadPlayerTeam());
					// InitTeamInfo(true) waits for the shown team's mTeamSetUp before building
					// panels, so it can be started straight after the load coroutine.
					StartCoroutine(InitTeamInfo(true));
					return true;
				}
				else
				{
					// ロード終了
					NowLoadingImage.Instance.Disable(true);

					// On failure the loading image is closed. Unknown errors and missing user or
					// club errors also clear the entry edit flag and destroy game info; other
					// statuses only close the loading image.
					switch( message.Status )
					{
					case StatusCode.UNKNOWN_ERROR:
						// メニューへ
						GameStateManager.mIsEntryTeamEdit = false;
						DestroyGameInfo();
						return false; // 戻らない
						
					case StatusCode.USER_NOT_FOUND:
					case StatusCode.USER_CLUB_NOT_FOUND:
						GameStateManager.mIsEntryTeamEdit = false;
						DestroyGameInfo();
						return false; // 戻らない
						
					default:
						break;
					}
				}
				return false;
			} );
			
			// The request is sent after the callback is attached. All the work above happens only
			// when the reply arrives.
			msg.Send();
		}
		
		/// <summary>
		/// 編集タイプの決定
		/// </summary>
		/// /// <param name="_half"> 前半フラグ</param>
		private void SetEditType(bool _half)
		{
			// The checks run in a fixed order and the first match wins. For example, half time
			// during a rematch gives Score, because half time is checked first.
			if(_half)
			{
				m_type = Type.Score;
			}
			else if(!GameStateManager.isdebugFlg && GameStateManager.mIsReMatch)
			{
				m_type = Type.Rematch;
			}
			else if( GameStateManager.mIsEntryTeamEdit )
			{
				m_type = Type.Entry;
			}
			else if( TeamManager.mOtherClubInfo )
			{
				m_type = Type.Survey;
			}
			else if( null != m_game )
			{
				// When a match object exists but its type is not listed here, m_type keeps its
				// previous value.
				switch( m_game.matchType )
				{
				case TheGame.MatchType.FriendlyMatch:
				case TheGame.MatchType.CareerMatch:
				case TheGame.MatchType.CareerRaidMatch:	// C.R.
				case TheGame.MatchType.GuildMatch:		// 大会（ギルド大会）
					m_type = Type.Select;
					break;
				case TheGame.MatchType.RepresentationGame:
				case TheGame.MatchType.RegulationRepresentationGame:
					m_type = Type.Briefing;
					break;
				}
			}
			else
			{
				m_type = Type.Edit;
			}
			
			// 部室を使うかどうかだけ
			SetClubHouseActive(m_type);
		}

		/// <summary>
		/// チーム変更
		/// </summary>
		/// /// <param name="_next_team"> 次に表示するチーム</param>
		private void changeTeamLayout( Team _next_team)
		{
			// Switches the layout between own team and opponent. The opponent view hides the
			// bench, the formation group and the reserve list. A team equal to neither leaves
			// mNowShowing unchanged, but still sets up positions and the deck button for it.
			TeamManager man = TeamManager.mInstance;
			
			if( _next_team == man.mPlayerTeam)
			{
				eTacticalList.ChangeEnemyWindow(false);
				m_bench.SetDisp(true);
				eFormationGroup.SetActive(true);
				SetTeamChangeBtn(true, false);
				man.mNowShowing = man.mPlayerTeam;
			}
			else if( _next_team == man.mOpposingTeam)
			{
				eTacticalList.ChangeEnemyWindow(true);
				m_bench.SetDisp(false);
				eFormationGroup.SetActive(false);
				if( eReserveList )
				{
					eReserveList.SetActive(false);
				}
				SetTeamChangeBtn(true, true);
				man.mNowShowing = man.mOpposingTeam;
			}
			// Positions are set up without training reflection (false), and the deck button is
			// re-evaluated for the new team.
			man.mNowShowing.SetupPosition(false);
			SetDeckChange(m_type);
		}

		/// <summary>
		 /// 各メニューの表示状態を初期化
		/// </summary>
		private void InitViewSetting()
		{
			// The tactics list is initialized with the match and Type before changeTeamLayout,
			// which switches its enemy window.
			eTacticalList.Init(m_game, m_type);
			TeamManager man = TeamManager.mInstance;
			Team display_team = man.mNowShowing;
			changeTeamLayout(display_team);
			// Survey hides both team change buttons. Every other Type restores the own-team
			// layout, hides the reserve list and shows team buttons only during a match.
			if (m_type == Type.Survey)
			{
				SetTeamChangeBtn(false, false);
			}
			else
			{
				m_bench.SetDisp(true);
				if (eReserveList != null)
					eReserveList.SetActive(false);
				eFormationGroup.SetActive(true);

				bool game = (null != m_game);
				SetTeamChangeBtn(game, false);
			}
			
			// フィールドボードの表示を更新
			if (m_frontboard != null)
			{
				// The front board score display depends on the Type.
				m_frontboard.ShowScore(m_type);
			}
			
			// デッキチェンジを表示 or 非表示にする
			SetDeckChange(m_type);
		}
		
		/// <summary>
		 /// パネル配置
		/// </summary>
		/// <param name="_anim"> アニメーションするか</param>
		public IEnumerator InitPanelData(bool _anim=true)
		{
			//--リソースがロードされ切るまで待機
			TeamManager man = TeamManager.mInstance;

			// Waits until a team is being shown and has finished setting up, because the field and
			// bench builders read its player objects directly.
			while(man.mNowShowing == null)
			{
				yield return null;
			}
			Team team = man.mNowShowing;
			
			//--読み込み完了済みか待機
			while(!team.mTeamSetUp)
			{
				yield return null;
			}

			// Hides players, fills the field, then the bench, then the deck info, and finally
			// unloads unused assets. With _anim false the loading image is left up for the caller
			// to close.
			yield return StartCoroutine( CutScene.HideAllPlayers() );
			
			//--フィールド
			yield return StartCoroutine( InitFieldPanel(team, _anim) );
			
			//--控え
			yield return StartCoroutine( InitBenchPanel(team) );
			
			//--デッキ情報を設定
			eTacticalList.SetDeckInfo(TeamManager.mInstance.mEditTeam.m_OriginTeamData);

			// メモリ解放
			Resources.UnloadUnusedAssets();

			// アニメーションだった場合
			if(_anim)
			{
				// ロード終了
				NowLoadingImage.Instance.Disable(true);
			}
		}

		/// <summary>
		 /// パネル配置
		/// </summary>
		/// <param name="team"> 表示するチーム</param>
		/// <param name="_anim"> アニメーションするか</param>
		private IEnumerator InitFieldPanel(Team team, bool _anim)
		{
			// The keeper goes in first with index -1, then field slots 0 to 9. Each step waits for
			// its object to exist, so a partly loaded team delays the build instead of failing.
			while(team.mGoalKeeper == null)
			{
				yield return null;
			}
			
			//--GK
			GoalKeeper keeper = team.mGoalKeeper.GetComponent<GoalKeeper>();
			// Each SetPlayer is wrapped in a Formation request tag, so Exit can remove exactly
			// these render requests by tag.
			RenderPlayer.mInstance.BeginRequestTag(RenderPlayer.RequestTag.Formation);
			m_field.SetPlayer(keeper, -1);
			RenderPlayer.mInstance.EndRequestTag();
			
			//--選手10
			for(int i=0; i<10; ++i)
			{
				while(team.mFieldPlayers[i] == null)
				{
					yield return null;
				}
				FieldPlayer field = team.mFieldPlayers[i].GetComponent<FieldPlayer>();

				// A field player is placed only after its own positioning has finished.
				while(!field.mIsPositioningEnd)
				{
					yield return null;
				}

				RenderPlayer.mInstance.BeginRequestTag(RenderPlayer.RequestTag.Formation);
				m_field.SetPlayer(field, i);
				RenderPlayer.mInstance.EndRequestTag();
			}
			
			//--総合
			m_field.UpdateParam();
			
			//--選手配置
			SetFormation(team.mSelectedFormationID, _anim );
		}

		/// <summary>
		 /// パネル配置（ベンチ)
		/// </summary>
		/// <param name="team"> 表示するチーム</param>
		private IEnumerator InitBenchPanel(Team team)
		{
			// Fills the bench only while its list object is active. Each of the five slots shows a
			// field player or keeper by tag. A slot that is empty or holds any other tag is
			// hidden.
			if(eBenchList.activeSelf)
			{
				for(int i=0; i<5; ++i)
				{
					//--参照しちゃいかんタイミング対策フィルタ群
					GameObject mem = team.mSubPlayers[i];
					m_bench.SetDisp(i, true);
					if(mem)
					{
						if(mem.tag == "Field Player")
						{
							//-- FIELD
							Player field = mem.GetComponent<Player>();
							RenderPlayer.mInstance.BeginRequestTag(RenderPlayer.RequestTag.Formation);
							m_bench.SetPlayer(field, i);
							RenderPlayer.mInstance.EndRequestTag();
						}
						else if(mem.tag == "Goal Keeper")
						{
							//-- GK
							Player keeper = mem.GetComponent<Player>();
							RenderPlayer.mInstance.BeginRequestTag(RenderPlayer.RequestTag.Formation);
							m_bench.SetPlayer(keeper, i);
							RenderPlayer.mInstance.EndRequestTag();
						}
						else
						{
							//--イラン選手対策
							m_bench.SetDisp(i, false);
						}
					}
					else
					{
						//--イラン選手対策
						m_bench.SetDisp(i, false);
					}
				}
			}
			yield break;
		}

		/// <summary>
		 /// パネル配置（リザーブ)
		/// </summary>
		/// <param name="team"> 表示するチーム</param>
		private IEnumerator InitReservePanel(Team team)
		{
			// The member count is cleared before filling. It stays 0 when the team has no reserves
			// and the list is hidden.
			m_reserve.SetMemberNum(0,mSortSetting.IsFiltering());
			
			// レザーブなしのステージだったら
			if(team.mReserves == null)
			{
				//--予備メンバンを非アクティブにしておく
				eReserveList.SetActive(false);
			}
			else
			{
				// The list is cleared and refilled in sorted order inside one Formation request
				// tag. Only objects tagged as field players or keepers are added.
				m_reserve.ResetList();
				
				// 並べかえた情報を配置
				List<GameObject> sort_list = GetSortList();
				RenderPlayer.mInstance.BeginRequestTag(RenderPlayer.RequestTag.Formation);
				{
					for(int i = 0; i < sort_list.Count; i++)
					{
						GameObject ply = sort_list[i];
						if(ply)
						{
							if(ply.tag == "Field Player" || ply.tag == "Goal Keeper")
							{
								Player video = ply.GetComponent<Player>();
								m_reserve.SetPlayer(video);
							}
						}
					}
				}
				RenderPlayer.mInstance.EndRequestTag();
				
				// フィルターチェックで取り除かれた分の表示
				int filter_count = getFilterCount(sort_list);
				// The count passed on comes from getFilterCount. For example, a sorted list of 20
				// gives 36.
				m_reserve.SetMemberNum(filter_count, mSortSetting.IsFiltering());
			}
			yield break;
		}

		//---------[[ Scene Control API ]]---------

		/// <summary>
		 /// デッキ情報の切り替え
		/// </summary>
		/// <param name="deck_num"> デッキ番号</param>
		public void DeckChange(int deck_num)
		{
			// Switches the current deck, redraws the tactics info from its original data, then
			// rebuilds the field, bench and reserve display in ChangeTeamData.
			EditTeamData data = TeamManager.mInstance.mEditTeam;
			data.ChangeCurrentDeck(deck_num);

			// 情報再描画
			eTacticalList.SetDeckInfo(data.m_OriginTeamData);

			StartCoroutine(ChangeTeamData());
		}
		
		/// <summary>
		/// 終了要求（コルーチン終了条件）
		/// </summary>
		/// <param name="_state"> 次へ</param>
		public void ForceEnd(STATE _state)
		{
			// Only states from IAP through BACK, inclusive in enum order, are accepted as the next
			// state; any other value is ignored.
			if(_state >= STATE.IAP && _state <= STATE.BACK)
			{
				mNext = _state;
			}
		}
		
		/// <summary>
		 /// チーム状態変更
		/// </summary>		
		IEnumerator ChangeTeamData()
		{
			//--選手データを移動前に再読み込みする
			//--一瞬相手の配置になるので隠蔽する
			DragAndDrop.mClickable = false;
			
			// Clicks stay disabled for the whole rebuild. Panels are reset before
			// SwitchPlayerTeam, and one frame is waited so the switch takes effect before the team
			// is read again.
			ResetPanelPosition();

			// showplayerのマスター情報入れ替えたい
			TeamManager.mInstance.SwitchPlayerTeam();
			
			// 1フレーム待機
			yield return false;

			//--今から生成するチーム
			TeamManager man = TeamManager.mInstance;
			// The rebuild always shows the player's team, even if the opponent was on screen.
			TeamManager.mInstance.mNowShowing = TeamManager.mInstance.mPlayerTeam;
			Team team = man.mNowShowing;
			
			//--フォーメーション再定義
			team.DefineTheRole( team.mSelectedFormationID );
			
			//--トレーニング反映表示
			team.SetupPosition(true);
			
			//--フィールド
			yield return StartCoroutine( InitFieldPanel(team, true) );
			
			//--控え
			yield return StartCoroutine( InitBenchPanel(team) );

			// リザーブ
			if( null != m_reserve )
			{
				// 並べかえた情報を配置
				List<GameObject> sort_list = GetSortList();
				// The reserve list is re-sorted in place rather than rebuilt, and only if it was
				// created earlier.
				m_reserve.SetSortList( sort_list.ToArray() );
				int filter_count = getFilterCount( sort_list );
				m_reserve.SetMemberNum( filter_count, mSortSetting.IsFiltering() );
			}
			
			//--戦術ボタン
			eTacticalList.SetDeckInfo(TeamManager.mInstance.mEditTeam.m_OriginTeamData);
			
			// Only clicks are re-enabled here. Dragging comes back in OnMoveEnded, when the field
			// moves started by InitFieldPanel finish.
			DragAndDrop.mClickable = true;
		}
		
		/// <summary>
		 /// パネル位置をリセット
		/// </summary>
		private void ResetPanelPosition()
		{
			TeamManager man = TeamManager.mInstance;
			// Tells the field whether the opponent is being shown, so panel positions are reset
			// for that side.
			bool opposing = (man.mNowShowing == man.mOpposingTeam)? true : false;
			m_field.ResetPanelPosition(opposing);
		}		

		#region 部室・デッキ表示

		/// <summary>
		 /// 部室関連使うか？
		/// </summary>
		private void SetClubHouseActive(Type _type)
		{
			// Rematch, Briefing and Score turn the club house off; every other Type turns it on.
			// OnClickSubMenu and the club house cancel pass this flag to the sub-menu.
			switch( _type )
			{
			case Type.Rematch:
			case Type.Briefing:
			case Type.Score:
				m_isActiveClubHouse = false;
				break;
			default:
				m_isActiveClubHouse = true;
				break;
			}
		}
		
		/// <summary>
		 /// デッキチェンジの表示
		/// </summary>		
		private void SetDeckChange(Type _type)
		{
			// The deck button is hidden for the opponent and for Survey, Score and Rematch.
			// Otherwise it is set up with the current edit deck number and a flag that is true
			// when no friend players are set.
			if (eDeckSwitchBtn == null) return;
			
			TeamManager man = TeamManager.mInstance;
			Team team = man.mNowShowing;
			if (team == man.mOpposingTeam)
			{
				eDeckSwitchBtn.gameObject.SetActive(false);
			}
			else
			{
				switch (_type)
				{
				case Type.Survey:    // 部室偵察
				case Type.Score:
				case Type.Rematch:
					eDeckSwitchBtn.gameObject.SetActive(false);
					break;
				default:
					// 補助選手が設定されていないか
					bool flag = (TeamManager.mInstance.mPlayerTeam.GetSettingFriendPlayerNum() == 0) ? true : false;
					eDeckSwitchBtn.Init(TeamManager.mInstance.mEditTeam.GetCurrentEditDeckNum(), flag);
					eDeckSwitchBtn.gameObject.SetActive(true);
					break;
				}
			}
		}
		#endregion 部室・デッキ表示
		
		#region FormationID入力 
		/// <summary>
		 /// 選手配置
		/// </summary>
		/// <param name="_index"> フォーメーションのID</param>
		public void ChangeFormation(int _index , bool _anim=false)
		{
			// Only indices 0 to 31 are accepted, matching SetFormation. The change always applies
			// to the player's team and only when that formation is selectable.
			if( _index < 0 || _index >= 32 )
			{
				return;
			}
			

			//--振り分け
			Team team = TeamManager.mInstance.mPlayerTeam;

			
			// 配置可能なとき
			if(team.mSelectableFormatons[_index])
			{
				//--編集フラグ切り替え
				if( TeamManager.mInstance.mEditTeam.m_IsEditing == false )
				{
					// The edit flag is only ever turned on here. For example, choosing the
					// formation already selected leaves it false, and once true it stays true.
					TeamManager.mInstance.mEditTeam.m_IsEditing = (team.mSelectedFormationID != _index)? true : false;
				}
				team.mSelectedFormationID = _index;
				// The original ID is stored one-based; for example, index 4 stores 5.
				team.mOriginalFormationID = _index + 1;
				
				//--フォーメーション再定義
				team.DefineTheRole(_index);
				
				//--リサバ
				team.SetupPosition(false);
				
				// Roles and positions are redefined before SetFormation moves the panels to the
				// new layout.
				SetFormation( _index , _anim);
			}
		}
		
		/// <summary>
		 /// フォーメーション配置実行部
		/// </summary>	
		public void SetFormation(int _index , bool _anim)
		{
			if( _index < 0 || _index >= 32 )
			{
				return;
			}
			
			//--移動
			DragAndDrop.mDraggable = false;
			// Dragging and clicking stay off until OnMoveEnded counts every move as finished.
			DragAndDrop.mClickable = false;
			
			Formation inst = Formation.mInstance;

			// When a formation is stored at that index, eleven moves are requested, with i from -1
			// to 9. The keeper (-1) always targets (0,0) and each field slot takes its formation
			// coordinate. When no formation is stored there, nothing is moved.
			if( inst.mFormations[_index] != null )
			{
				//--位置補正完了カウント初期化
				m_moveCompleted = -1;
				
				//--配置初期位置は-1(GK)から開始
				for (int i = -1; i < 10; ++i)
				{
					//--迎え先の座標を取得
					Vector2 pos;
					if (i >= 0)
					{
						pos = inst.mFormations[_index][i];
					}
					else
					{
						pos = new Vector2(0f, 0f);
					}
					
					//--移動
					m_field.SetPos(pos, OnMoveEnded, _anim, i);
				}
			}
		}
		
		
		
		/// <summary>
		 /// フォーメーション移動終了コールバック(PositionData base)
		/// </summary>		
		public void OnMoveEnded()
		{
			//--選手10＋キーパー
			m_moveCompleted++;
			// Starting from -1, the eleventh callback brings the count to 10. For example, after
			// the keeper and nine field players report it is 9, and the last field player makes it
			// 10. The counter is then reset for the next run.
			if (m_moveCompleted == 10)
			{
				//--位置補正完了カウント初期化
				m_moveCompleted = -1;
				
				//--ドラッグ許可
				Team team = TeamManager.mInstance.mNowShowing;
				// Dragging is allowed only while the player's own team is shown; clicks are
				// restored either way.
				if (team ==TeamManager.mInstance.mPlayerTeam)
				{
					DragAndDrop.mDraggable = true;
				}
				else
				{
					DragAndDrop.mDraggable = false;
				}
				
				DragAndDrop.mClickable = true;
				
				team.UpdateTheTotal();
				// The front formation gets the team and its kind: player for the own team, other
				// in Survey mode, and opposite for a match opponent.
				MenuCommon.Instance.eFrontFormation.SetParam(team, team == TeamManager.mInstance.mPlayerTeam ? ItemIconUtil.TeamType.PLAYER : (m_type == Type.Survey ? ItemIconUtil.TeamType.OTHER : ItemIconUtil.TeamType.OPPOSITE));
				
				//--再計算
				m_field.UpdateParam();
				
				// Releases the Global button lock that handlers such as OnClickChangeOpposeBtn
				// take before starting a field rebuild.
				ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
			}
		}
		#endregion FormationID入力

		///<summary>
		/// 更新
		/// </summary>
		public void Update()
		{
			// The tutorial steps first, so m_isForcingTutorial is up to date before the back
			// button check below.
			updateTutorial();

			// The hardware back button is processed only when no dialog is open and no force
			// tutorial is running.
			if(!DialogManager.mInstance.IsExistDialogAll && !m_isForcingTutorial)
			{
				BackButtonManager.Instance.BackButtonProc(gameObject);
			}
			
			// The start button's completion flag is consumed once, then MenuCommon's return
			// handler is called.
			if( eTacticalList.eStartBtn.mIsCompletedEntry )
			{
				eTacticalList.eStartBtn.mIsCompletedEntry = false;
				MenuCommon.Instance.OnButtonClickReturn();
			}
		}

		///<summary>
		 /// 終了時
		/// </summary>
		/// /// <param name="_back"> 戻るときtrue</param>
		public void UpdateScene( bool _back , SceneName _next = SceneName.INVALID )
		{
			// The back path takes the Global lock, destroys game info and clears the entry edit
			// flag. The next scene comes from _next if given, or else from the game mode; modes
			// not listed leave mSuspendNextScene unchanged.
			if( _back )
			{
				ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global);
				
				// メニューへ
				DestroyGameInfo();
				GameStateManager.mIsEntryTeamEdit = false;
				
				if( _next != SceneName.INVALID )
				{
					mSuspendNextScene = _next;
				}
				else
				{
					switch( GameStateManager.mGameMode )
					{
					case GameStateManager.GameMode.Career:
						mSuspendNextScene = SceneName.CAREER;
						break;
					case GameStateManager.GameMode.Cup:
						mSuspendNextScene = SceneName.CUP;
						break;
					case GameStateManager.GameMode.FriendlyMatch:
						mSuspendNextScene = SceneName.TOP;
						break;
					case GameStateManager.GameMode.Guild:
						mSuspendNextScene = SceneName.TOP;
						break;
					}
				}
				// Give-up end is set for every back call, whichever scene was chosen.
				mNext = STATE.GIVEUPEND;
			}
			else
			{
				// When not going back, this only releases the lock taken by whoever called.
				ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
			}
		}

		///<summary>
		 /// 前の画面に戻る
		/// </summary>
		public void BackToScene()
		{
			// ボタンロック
			if( ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global) == false )
			{
				// If the lock is already held, another handler is in progress and this press is
				// ignored. Every path below either sets mNext or releases the lock when the user
				// declines.
				return;
			}

			// Three cases: in a match in the second half, in a match before the second half, and
			// outside any match. Each one ends, asks the user, or saves in its own way.
			if( m_game )
			{
				if( m_game.is2ndHalf )
				{
					string message = string.Empty;

					string arg1 = TeamManager.GetInstance().mOpposingTeam.mTeamName;

					// The confirmation text depends on the match type. Only the raid match version
					// fills in the opponent's team name.
					switch( m_game.matchType )
					{
					case TheGame.MatchType.CareerMatch:
						message = TextDataManager.Change( "MSG_FORMATION_D_EXIT_MATCH_01" );
						break;
					case TheGame.MatchType.CareerRaidMatch:
						message = StringUtility.Format( TextDataManager.Change( "MSG_FORMATION_D_EXIT_MATCH_02" ) ,arg1 );
						break;
					case TheGame.MatchType.GuildMatch:
						message = TextDataManager.Change( "MSG_GUILDCUP_D_GUILDCUPRESULT1" );
						break;
					default:
						message = TextDataManager.Change( "MSG_FORMATION_D_EXIT_MATCH_03" );
						break;
					}

					// タスク多重チェック回避の為リクエスト前に
					// ここからYesNo
					DialogManager.mInstance.CallAppliDialogBase(
								message
								,BaseDialog.ButtonType.YesNoClose
								,delegate(Dialog _dialog , int _result)
								{	//--ダイアログのコールバック
							// Yes starts a give-up request. Its callback destroys the opposing
							// team. The listed transaction and raid statuses only destroy game
							// info and return false. Any other status, including an expired event
							// area or a null message, goes through BackToSceneInHalfTime.
							if(_result == (int)BaseDialog.Result.Yes)
							{
							bool result = m_game.GiveUp( delegate( Core.NetworkMessage _message )
							                            {
								//--返事が真なら戻る
								TeamManager.mInstance.DestroyOpposingTeam();
								
								// エラー確認
								if( _message != null )
								{
									switch( _message.Status )
									{
									case StatusCode.TRANSACTION_NOT_FOUND:
									case StatusCode.TRANSACTION_ALREADY_COMMITTED:
									case StatusCode.INVALID_TRANSACTION_STATE:
									case StatusCode.CAREER_RAID_EXPIRED:
									case StatusCode.CAREER_RAID_STAY_TIME_OVER:// エラー時はメニューに戻る
										DestroyGameInfo();
										return false;
									case StatusCode.CAREER_EVENT_AREA_EXPIRED:
										break;
									}
								}
								
								BackToSceneInHalfTime();
								return true;
							}
							);
							// When GiveUp returns false, the callback is not relied on: the
							// opposing team is destroyed and the half-time return runs right away.
							if (!result)
							{
								TeamManager.mInstance.DestroyOpposingTeam();
								
								// 前の画面遷移
								BackToSceneInHalfTime();
							}
						}
						else
						{
							//--返事が継続なら何もしない
							// ボタンロック解除
							
							ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
						}
								
								return;
						}
							,true
							,null
							,false
							);
					// ここまでYesNo
				}
				else
				{
					//-- 戻るタイプがリマッチ
					if(m_type == Type.Rematch)
					{
						// タスク多重チェック回避の為リクエスト前に
						string message = TextDataManager.Change( "MSG_FORMATION_D_EXIT_REMATCH_01" );

						// In a rematch, confirming destroys the opponent and game info, clears the
						// rematch flag and ends with the game-stop state.
						DialogManager.mInstance.CallAppliDialogBase(
							message
								,BaseDialog.ButtonType.YesNo
								,delegate(Dialog _dialog , int _result)
								{	//--ダイアログのコールバック
									if(_result == (int)BaseDialog.Result.Yes)
									{
										TeamManager.mInstance.DestroyOpposingTeam();
										
										DestroyGameInfo();
										GameStateManager.mIsReMatch = false;
										
										mNext = STATE.GAMESTOPEND;
									}
									else
									{
										//--返事が継続なら何もしない
										
										// ボタンロック解除
										
										ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
									}
									
									return;
								}
								,true
								,null
								,false
						);
					}
					else if( TeamManager.mInstance.mEditTeam.m_IsEditing == true )
					{
						// 編集した場合は聞く
						// ログの通信が終了してたら処理に移る

						Team team = TeamManager.mInstance.mPlayerTeam;

						//--補助選手がいなければ保存
						if(team.GetSettingFriendPlayerNum() == 0)
						{
							// Only a team without friend players is saved through the dialog flow.
							// With friend players set, the screen is left without saving.
							saveTeam();
						}
						else
						{
							//--補助選手が設定されている場合は警告を出して即戻り
							TeamManager.mInstance.DestroyOpposingTeam();
							
							DestroyGameInfo();
							
							mNext = STATE.END;
						}
					}
					else if(GameStateManager.mIsEntryTeamEdit == false)
					{
						// No changes and no entry in progress: leave at once. The
						// entry-in-progress case below does the same cleanup.
						TeamManager.mInstance.DestroyOpposingTeam();
						
						DestroyGameInfo();
						// 即戻る
						mNext = STATE.END;
					}
					else	// 編集モードではないがエントリー中の場合、行くに編集モードだけど変化がない場合
					{
						TeamManager.mInstance.DestroyOpposingTeam();
						
						DestroyGameInfo();
						// 即戻る
						mNext = STATE.END;
					}
				}
			}
			// 試合外
			else
			{
				// 編集した状態で終了しようとしている場合
				if(m_type == Type.Entry)
				{
					// エントリー出来ていない
					if(!EditTeamData.IsEntryFlag() )
					{	
						// In Entry mode without a completed entry, the user is asked first. Yes
						// tries the entry through the start button, and result 2 opens a second
						// confirmation before leaving without entry.
						string message = TextDataManager.Change( "MSG_FORMATION_D_MATCH_ENTRY_03" );
						DialogManager.mInstance.CallAppliDialogBase(
							message
								,BaseDialog.ButtonType.YesNoClose
								,delegate(Dialog _dialog , int _result)
								{
									//--ダイアログのコールバック
									if(_result == (int)BaseDialog.Result.Yes)
									{
										// The entry callback ends the screen on success and
										// releases the lock on failure. If the entry cannot even
										// start, the lock is released immediately.
										bool is_start = eTacticalList.eStartBtn.EntryAction(
											delegate( bool _entry_result )
											{
												// 完了
												if( true == _entry_result )
												{
													mNext = STATE.END;
													GameStateManager.mIsEntryTeamEdit = false;
												}
												// 完了していない
												else 
												{
													ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
												}
											} );
										// 開始できない
										if( false == is_start )
										{
											ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
										}
									}
									else if( _result == 2 )
									{
										string title_message = TextDataManager.Change( "MSG_FORMATION_D_MATCH_ENTRY_04" );
										DialogManager.mInstance.CallAppliDialogBase(
											title_message
											,BaseDialog.ButtonType.YesNoClose
											,delegate(Dialog _dialog2 , int _result2)
											{
												if( _result2 == (int)BaseDialog.Result.Yes )
												{
													mNext = STATE.END;
													GameStateManager.mIsEntryTeamEdit = false;
												}
												else
												{
													ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
												}
											}
											,true
											,null
											,false);
									}
									//--返事が継続なら何もしない
									else
									{
										// ボタンロック解除
										ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
									}
									
									return;
								}
								,true
								,null
								,false
						);
					}
					// エントリー出来ている
					else
					{
						// エントリー中解除
						GameStateManager.mIsEntryTeamEdit = false;
						// With the entry already done, the entry flag is cleared and the screen
						// ends with no dialog.
						mNext = STATE.END;
					}
				}
				// 通常のモードの場合
				else
				{
					// デッキ編集中
					if( m_type != Type.Survey && TeamManager.mInstance.mEditTeam.m_IsEditing )
					{
						// Outside Entry mode, a changed deck is saved through saveTeam, except in
						// Survey. Otherwise the screen ends at once.
						saveTeam();
					}
					// 編集してない
					else
					{
						// 即戻る
						mNext = STATE.END;
					}

				}
			}
		}
		
		/// <summary>保存、危険な選手設定時は警告</summary>
		private void saveTeam()
		{
			string msg = "MSG_FORMATION_D_DECKCHECK_01";
			// Yes checks the regulation and then saves. If the regulation info cannot be obtained,
			// the lock is released and nothing is saved. Result 2 asks whether to reset the deck,
			// and any other answer only releases the lock.
			DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change( msg ) , BaseDialog.ButtonType.YesNoClose , delegate( Dialog dialog , int result) 
			{
				if (result == (int)BaseDialog.Result.Yes)
				{
					StartButton startBtn = eTacticalList.eStartBtn;
					int kind = -1; // 違反自体の個数
					bool result_regulation = false; // 違反しているか
					
					// レギュレーション情報とれへんかった
					if( !startBtn.CheckRegulationBeforeSaveTeam( out result_regulation, out kind ) )
					{

						ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
						return;
					}
					
					// The save receives the violation result and count from the check above. On
					// success it clears the entry flag, destroys the opponent and game info, and
					// ends the screen; on failure it releases the lock.
					startBtn.SaveTeam( result_regulation, kind,
						                  delegate( bool _result ) 
						                  {
										if( _result ) 
										{
								// メニューへ戻る
								GameStateManager.mIsEntryTeamEdit = false;	// エントリー中
								
								TeamManager.mInstance.DestroyOpposingTeam();
								
								DestroyGameInfo();
								
								mNext = STATE.END;
							}
							else
							{
								// ボタンロック解除
								ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
							}
						}
					);
				}
				else
				{
					if( result == 2 )
					{
						//--デッキを再初期化
						string resetMsg = "MSG_FORMATION_D_DECKCHECK_02";
						DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change( resetMsg ) , BaseDialog.ButtonType.YesNoClose , delegate( Dialog dialog2 , int result2 ) 
						{
							if (result2 == (int)BaseDialog.Result.Yes)
							{
								//--デッキ初期化
								TeamManager.mInstance.mEditTeam.Reset();
								//--戻る
								TeamManager.mInstance.DestroyOpposingTeam();
								
								// After the deck is reset, the screen is left the same way as a
								// successful save.
								DestroyGameInfo();
								
								mNext = STATE.END;
							}
							else
							{
								// ボタンロック解除
								ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
							}
						}
						, true
						, null
						, false);
					}
					else 
					{
						// ボタンロック解除
						ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
					}
				}
			} 
			,true
			,null
			,false);
		}
		
		/// <summary>
		 /// チーム変更ボタンの表示状態
		/// </summary>
		private void SetTeamChangeBtn(bool _disp, bool _opponent)
		{
			// When shown, exactly one button is visible. For example, while the own team is shown
			// (_opponent false) the away button appears, to switch to the opponent.
			if (!_disp)
			{
				// 無効化
				eAwayTeamChangeBtn.SetActive(false);
				eHomeTeamChangeBtn.SetActive(false);
			}
			else
			{
				// 切り替え
				eAwayTeamChangeBtn.SetActive(!_opponent);
				eHomeTeamChangeBtn.SetActive(_opponent);
				
			}
		}

		/// <summary>
		 /// リストを交換する
		/// </summary>
		public void ChangeReserveListMember(Player _pre, Player _next)
		{
			// Only acts when one of the two players has position ID 15 or more, which is the
			// reserve range used here. That player is looked up in the reserve list and replaced
			// by the other one.
			if(_pre == null || _next == null)
			{
				// 処理をしない
				return ;
			}
			
			// リザーブ対象のチェック
			bool isChange = false;
			bool isSwitch = false;
			// The first player wins when both are in the reserve range. For example, IDs 16 and 3
			// keep the order, while 3 and 16 swap, so the player with 16 is always the one looked
			// up.
			if(_pre.mPositionID >= 15)
			{
				isChange = true;
			}
			else if(_next.mPositionID >= 15)
			{
				isChange = true;
				isSwitch = true;
			}
			
			
			// 有効なら切り替え
			if(isChange)
			{
				Player view = (isSwitch)? _next:_pre;
				Player after = (isSwitch)? _pre:_next;
				
				// A player not found in the reserve list gives a negative index, and the swap is
				// skipped.
				int idx = m_reserve.GetPlayerIndex(view);
				if(idx < 0)
				{
					return;
				}
				
				m_reserve.ChangePlayer(idx, after);
			}
		}
		
		
		/// <summary>
		/// ハーフタイム中の場合、メニュー戻る
		/// </summary>
		/// <return></return>
		private bool BackToSceneInHalfTime()
		{
			// 試合をキャンセルしたらメニューに戻る
			bool ret = false;
			// Picks the return scene by match type, but only for a match in its second half. The
			// give-up state is set in every case. The method returns false when there is no match,
			// it is not the second half, or the type is not listed.
			if( null!=m_game )
			{
				if( m_game.is2ndHalf )
				{
					switch( m_game.matchType )
					{
					case TheGame.MatchType.CareerMatch:
					case TheGame.MatchType.CareerRaidMatch:	// C.R.
						ret = BackToSceneInCareer();
						break;
					case TheGame.MatchType.RepresentationGame:
					case TheGame.MatchType.RegulationRepresentationGame:
						ret = BackToSceneInCup();
						break;
					case TheGame.MatchType.GuildMatch:	// 大会（ギルド大会）
						ret = BackToSceneInUnion();
						break;
					case TheGame.MatchType.FriendlyMatch:
						ret = BackToSceneInFrendly();
						break;
					default:
						break;
					}
				}
			}
			mNext = STATE.GIVEUPEND;
			return ret;
		}
		
		/// <summary>
		/// ハーフタイム中の場合、キャリアに戻る
		/// </summary>
		/// <return></return>
		private bool BackToSceneInCareer()
		{
			CareerDataManager cdm = CareerDataManager.Instance;
			// After an official league match the ranking screen is shown. Otherwise a nonzero
			// event or normal area ID leads to the league situation screen; for example, a null
			// event ID with normal area ID 3 gives LEAGUE_SITUATION.
			if(cdm.IsPrevCareerLeagueOfficalGame())
			{
				CareerDataManager.Instance.mIsResultRanking = true;
				mSuspendNextScene = SceneName.LEAGUE_RANKING;
			}
			else
			{
				if( cdm.mCareerStatusResponse.mCurrentEventAreaId != null && cdm.mCareerStatusResponse.mCurrentEventAreaId != 0 )
				{
					mSuspendNextScene = SceneName.LEAGUE_SITUATION;
				}
				else if( cdm.mCareerStatusResponse.mCurrentNormalAreaId != null && cdm.mCareerStatusResponse.mCurrentNormalAreaId != 0 )
				{
					mSuspendNextScene = SceneName.LEAGUE_SITUATION;
				}
				else
				{
					mSuspendNextScene = SceneName.CAREER;
				}
			}
			
			DestroyGameInfo();
			return true;
		}
		
		/// <summary>
		/// ハーフタイム中の場合、カップに戻る
		/// </summary>
		/// <return></return>
		private bool BackToSceneInCup()
		{
			// The return scene is CUP whatever the step count.
			if(GameStateManager.mCurrentCupData.GetStepCount() == 0)
			{
				mSuspendNextScene = SceneName.CUP;
			}
			else
			{
				mSuspendNextScene = SceneName.CUP;
			}

			DestroyGameInfo();
			return true;
		}
		
		/// <summary>
		/// ハーフタイム中の場合、ユニオンに戻る
		/// </summary>
		/// <return></return>
		private bool BackToSceneInUnion()
		{		
			// 戻る画面の検出
			SceneName next = SceneName.UNION_CUP_USER_MENU;
			UnionCupDataManager instance = UnionCupDataManager.GetInstance();
			UnionCup.Messanger messanger = null;
			if( ( null != ( messanger = instance.mMessanger ) ) )
			{
				// A missing schedule ID is treated as 0. Day 0 returns to UNION, an interval
				// returns to the cup top menu, and otherwise to the user menu. Without a messenger
				// the default user menu is kept.
				int acquisitionScheduleValue = ( ( int? ) messanger.mCurrentGuildCupScheduleId ).HasValue ? messanger.mCurrentGuildCupScheduleId.Value : 0;
				if (messanger.GetGuildCupDay(acquisitionScheduleValue) == 0)
				{
					next = SceneName.UNION;
				}
				else if (messanger.GetGuildCupInterval(acquisitionScheduleValue))
				{
					next = SceneName.UNION_CUP_TOP_MENU;
				}
				else
				{
					next = SceneName.UNION_CUP_USER_MENU;
				}
			}
			mSuspendNextScene = next;
			// Marks the union match as finished before leaving.
			UnionCupDataManager.mFinishMatch = true;
			
			// ユニオン大会ユニフォームを使用しているならデフォルトのユニフォームに戻す
			if( TeamManager.mInstance.mPlayerTeam.mIsUseGuildUniform == true )
			{
				// A guild uniform in use is cleared, and the team uniform is updated in a
				// coroutine.
				GameStateManager.Instance.ClearGuildUniform();
				TeamManager.mInstance.mPlayerTeam.mIsUseGuildUniform = false;
				StartCoroutine( TeamManager.mInstance.UpdateTeamUniform() );
			}
			
			DestroyGameInfo();
			return true;
		}
		
		/// <summary>
		/// ハーフタイム中の場合、フレンドリーに戻る
		/// </summary>
		/// <return></return>
		private bool BackToSceneInFrendly()
		{
			mSuspendNextScene = SceneName.TOP;

			DestroyGameInfo();
			return true;
		}
		
		/// <summary>
		/// ゲーム情報解放
		/// TheGame、TeamData：クリーン
		/// </summary>
		private void DestroyGameInfo()
		{
			bool active = A.bv.csz();
			if( true == active )
			{
				A.bv.cta();
			}

			// TheGameで持っているTeamデータを削除
			if (m_game != null)
			{
				// Destroy is deferred by Unity, so the reference is cleared at once, and later
				// checks in this screen already treat the match as gone.
				Destroy( m_game.gameObject );
				m_game = null;
			}

			// プレイヤーのチームデータが変更されているまたは
			// 補助選手が設定されている場合はマスターから取ってくる
			Team player_team = TeamManager.mInstance.mPlayerTeam;
			EditTeamData edit_team = TeamManager.mInstance.mEditTeam;
			// The player team is reloaded from defaults when the edit team differs from its
			// original data or when friend players are set.
			if( !edit_team.IsEqualsOriginalTeamData() ||
			   player_team.GetSettingFriendPlayerNum() != 0 )
			{
				TeamManager.mInstance.LoadDefaultPlayerTeam();
			}
			
			A.bv.css();
			StadiumManager.DestroyStadium();			
		}
		#region ボタン系
		/// <summary>
		 /// ［OnClick］サブメニューを表示する
		/// </summary>
		public void OnClickSubMenu()
		{
			// The drag panel leaves club house mode before the sub-menu opens with the club house
			// flag and the current Type.
			Sound.PlayDecideSE();
			if (eDragObj != null)
			{
				eDragObj.SetClubHouseMode(false);
			}
			eSubMenu.Init(m_isActiveClubHouse, m_type, onClickClubHouseBtn);
		}

		private void onClickClubHouseBtn()
		{
			// Choosing the club house from the sub-menu ends this screen with the club house
			// state.
			mNext = STATE.CLUBHOUSEEND;
		}

		/// <summary>
		/// ［OnClick］部室に送る
		/// </summary>
		public void OnClickSendClubHouseBtn()
		{
			// Opens the reserve list, creating it the first time, hides the tactics list and
			// sub-menu, and puts the drag panel in club house mode, so that players can be dragged
			// to the club house.
			Sound.PlayDecideSE();

			// リザーブ画面を表示
			createReserveList();
			if (eReserveList != null) 
				eReserveList.SetActive(true);
			
			// 模様替え替えメニューを非表示
			if (eTacticalList != null) 
				eTacticalList.SetDisp(false);
			
			// メニューを非表示
			if( eSubMenu != null )
			{
				eSubMenu.Exit();
			}
			if (eDragObj != null)
			{
				eDragObj.SetClubHouseMode(true);
			}
		}

		/// <summary>
		/// ［OnClick］部室に送る終了
		/// </summary>
		public void OnClickCancelSendClubHouseBtn()
		{
			// Leaves club house mode and reopens the sub-menu; both the reserve and tactics lists
			// stay hidden.
			Sound.PlayCancelSE();
			
			// リザーブ画面を非表示
			if (eReserveList != null) eReserveList.SetActive(false);
			
			// 模様替えメニューを非表示
			if (eTacticalList != null) eTacticalList.SetDisp(false);
			
			// メニューを表示
			if( eSubMenu != null )
			{
				eSubMenu.Init( m_isActiveClubHouse , m_type , onClickClubHouseBtn);
			}
			if (eDragObj != null)
			{
				eDragObj.SetClubHouseMode(false);
			}
		}
		
		/// <summary>
		/// ［OnClick］ステ情報表示切り替えボタン
		/// </summary>
		public void OnClickChangeStatusBtn()
		{
			Sound.PlayDecideSE();
			PlayerPanel.NextView();
		}
		
		/// <summary>
		/// ［OnClick］相手先情報表示切り替えボタン
		/// </summary>
		public void OnClickChangeOpposeBtn()
		{
			Sound.PlayDecideSE();
			
			// The Global lock taken here is released in OnMoveEnded, once the field panels for the
			// new team have finished moving.
			if( ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global) == false )
			{
				return;
			}

			//--画面制御
			if( eReserveList != null )
				eReserveList.SetActive(false);
			
			if( eTacticalList != null )
				eTacticalList.SetDisp(false);
			
			if( eSubMenu != null )
			{
				eSubMenu.Exit();
			}
			
			if (eDragObj != null)
			{
				eDragObj.SetClubHouseMode(false);
			}
			
			TeamManager man = TeamManager.mInstance;
			
			// Toggles between the two teams, resets panel positions for the new side and rebuilds
			// the field with animation.
			if( man.mNowShowing == man.mPlayerTeam)
			{
				changeTeamLayout(man.mOpposingTeam);
			}
			else
			{
				changeTeamLayout(man.mPlayerTeam);
			}
			
			ResetPanelPosition();
			
			StartCoroutine(InitFieldPanel(man.mNowShowing,true));
		}
		
		/// <summary>
		/// ［OnClick］控えメンバーボタン
		/// </summary>
		public void OnClickStartMemberBtn()
		{
			Sound.PlayDecideSE();
			// Shows the tactics list and hides the reserve list, the sub-menu and club house mode.
			// ReloadPanel calls the same helper without the sound.
			clickStartMemberBtn();
		}
		
		/// <summary>
		/// 控えメンバーボタンを押した場合の処理
		/// </summary>
		private void clickStartMemberBtn()
		{
			if( eReserveList != null )
				eReserveList.SetActive(false);
			
			if( eTacticalList != null )
				eTacticalList.SetDisp(true);

			if( eSubMenu != null )
			{
				eSubMenu.Exit();
			}
			
			if( eDragObj != null)
			{
				eDragObj.SetClubHouseMode(false);
			}
		}
		
		/// <summary>
		/// ［OnClick］リザーブボタン
		/// </summary>
		public void OnClickReserveBtn()
		{
			Sound.PlayDecideSE();
			
			// リザーブメンバーパネル
			createReserveList();
			// 前半とハーフタイムの表示は共通仕様で
			if (!m_isHalf)
			{
				// At half time the list is created but not shown.
				if (eReserveList != null) 
					eReserveList.SetActive(true);
				
				if (eTacticalList != null) 
					eTacticalList.SetDisp(false);
			}

			// チュートリアルがあることが前提
			if( mTutorial != null )
			{
				FormationSceneTutorial tutorial = mTutorial;
				// While the first tutorial is waiting for this tap, tapping moves it to message 6
				// and checks the tutorial again.
				if( tutorial.m_first_tutorial_seq == FirstTutorialSeq.WAIT )
				{
					TutorialManager tutorial_manager = TutorialManager.GetInstance();
					tutorial_manager.EndButton();
					
					tutorial.m_first_tutorial_seq = FirstTutorialSeq.FORMATION_MSG_6;
					tutorial.TutorialCheck( m_type );
				}
			}
		}
		
		/// <summary>
		/// ［OnClick］ソートボタン
		/// </summary>
		public void OnClickSortBtn()
		{
			// Runs as a coroutine so the loading circle can appear for a frame before the sort
			// screen is instantiated.
			StartCoroutine( ClickSortBtn() );	
		}
		
		private IEnumerator ClickSortBtn()
		{
			// ソート画面のロード、表示
			GameStateManager.GetInstance().SetLoadingCircle(true, true);
			
			yield return 0;
			
			PlayerSort.SortManager man = PlayerSort.SortManager.InstantiateSort();
			// A null result leaves the settings alone. Otherwise they are copied, saved, and
			// applied to the reserve list, which is scrolled back to the top. The sort screen
			// object is destroyed in both cases.
			man.Init( mSortSetting , delegate(PlayerSort.SettingData _data) {
				if( null != _data )
				{
					// ソート画面から敷設データをコピー
					mSortSetting.CopyFrom( _data );
					
					// ソートデータ保存
					SaveDataManager.Data.m_PlayerSortSettingFormation.CopyFrom( mSortSetting );
					SaveDataManager.Save();
					
					// リザーブ内容更新
					List<GameObject> sort_list = GetSortList();
					m_reserve.SetSortList( sort_list.ToArray() );
					int filter_count = getFilterCount( sort_list );
					m_reserve.SetMemberNum( filter_count, mSortSetting.IsFiltering() );

					// 先頭までスクロール
					m_reserve.ResetScrollPosition();

					// ソートタブの反映
					m_reserve.UpdateSortFiltering( mSortSetting.IsFiltering() );
				}
				GameObject.Destroy( man.gameObject );
			} );
			
			yield return 0;
		}
		
		/// <summary>
		/// 並び替えたゲームオブジェクトのリストを取得
		/// </summary>
		private List<GameObject> GetSortList()
		{
			// Sorts through TeamManager with this screen's settings.
			List<GameObject> list = TeamManager.mInstance.Sort( mSortSetting , true );
			return list;
		}
		
		/// <summary>
		/// 現在登録されているゲームオブジェクトの数をカウント
		/// </summary>
		private int getFilterCount( List<GameObject> _list )
		{
			// Adds 16 to the list length; for example, 20 entries give 36, and a null list gives
			// 16.
			int _count = 16;
			// フィルターチェックで取り除かれた分の表示
			if( null != _list )
			{
				_count = _count + _list.Count;
			}
			return _count;
		}
		
		#endregion ボタン系
		
		#region フォーメーション用TP
		/// <summary>
		/// チュートリアルの更新
		/// </summary>
		private void updateTutorial()
		{
			// 追加ロジック
			if( mTutorial != null )
			{
				// The force flag is recalculated each frame. The priority order is first tutorial,
				// then force tutorial, then first-entry tutorial, which is not the order
				// InitTutorial uses to start them.
				m_isForcingTutorial = false;
				
				if( mTutorial.m_first_tutorial_seq != FirstTutorialSeq.END )
				{
					UpdateFirstTutorial();
				}
				else if( mTutorial.m_force_tutorial_seq != ForceTutorialSeq.END )
				{
					UpdateForceTutorial();
					m_isForcingTutorial = true;
				}
				else if( mTutorial.m_first_entry_tutorial_seq != FirstEntryTutorialSeq.END )
				{
					UpdateFirstEntryTutorial();
				}
			}
		}
		#region 試合前チュートリアル
		private void UpdateFirstEntryTutorial()
		{
			// INIT moves to START. START runs messages until they finish, then steps the tutorial;
			// when no step follows, the canvas lock is removed.
			FormationSceneTutorial tutorial = mTutorial;
			switch( tutorial.m_first_entry_tutorial_seq )
			{
			case FirstEntryTutorialSeq.INIT:
				tutorial.m_first_entry_tutorial_seq = FirstEntryTutorialSeq.START;
				break;

			case FirstEntryTutorialSeq.START:
				if( !tutorial.TutorialMsgProc() )
				{
					// 終了がfalse
					bool next = tutorial.StepUpTutorial();
					if( false == next )
					{
						DestoryCanvasLock();
					}
				}
				break;

			case FirstEntryTutorialSeq.END:
				// 処理なし
				break;
			}
		}
		private void UpdateForceTutorial()
		{
			#region 初期化
			MenuCommon menu_common = MenuCommon.Instance;
			TutorialManager tutorial_manager = TutorialManager.GetInstance();
			
			FormationSceneTutorial tutorial = mTutorial;
			#endregion
			
			// Message states run until their text is done. Focus states mask an object and wait
			// FOCUS_TIME before moving to the next message. Button states highlight a target and
			// park on WAIT until input moves the sequence on.
			switch( tutorial.m_force_tutorial_seq )
			{
				#region 前半戦開始前
				
			case ForceTutorialSeq.FIRST_MATCH_START_MSG:
			case ForceTutorialSeq.FIRST_MATCH_START_MSG_2:
			case ForceTutorialSeq.FIRST_MATCH_READY_MSG:
			case ForceTutorialSeq.FIRST_MATCH_HALF_MSG:
			case ForceTutorialSeq.SECOND_MATCH_START_MSG:
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG:
			case ForceTutorialSeq.SECOND_MATCH_HALF_MSG_2:
				
				menu_common.SetBackButtonEnable(false , true);
				// When another step follows, updateTutorial is called again right away, so the new
				// step is handled in the same frame.
				if( !tutorial.TutorialMsgProc() )
				{
					// 終了がfalse
					bool next = tutorial.StepUpTutorial();
					if( false == next )
					{
						tutorial_manager.EndMask();
						tutorial_manager.EndButton();
						DestoryCanvasLock();
					}
					else
					{
						// 波なし通話
						updateTutorial();
					}
				}
				break;
				
				// 試合開始
			case ForceTutorialSeq.FIRST_MATCH_INIT:
				// The first match starts by locking the canvas, focusing team power in the header
				// and disabling back, then moving to the start message.
				SetCanvasLock(true);
				menu_common.SetHeaderTutorialParts(MenuCommon.HeaderTutorialParts.FOCUS_TEAM_POWER,true);
				MenuCommon.Instance.SetBackButtonEnable(false, true);

				tutorial.m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_START_MSG;
				tutorial.TutorialCheck(m_type);
				break;
				
			case ForceTutorialSeq.FIRST_MATCH_SHOW_GOAL_KEEPER:
				SetCanvasLock(true);
				if( e_TutorialFocusKeeper != null )
				{
					tutorial_manager.SetMask(e_TutorialFocusKeeper);
					GameObject fkobj =tutorial_manager.SetMaskObject(e_TutorialFocusKeeper);
					fkobj.SetActive(true);
				}

				// After the keeper is masked, the wait coroutine switches to the second start
				// message.
				StartCoroutine( ForceTutorialWait(TutorialManager.FOCUS_TIME, ForceTutorialSeq.FIRST_MATCH_START_MSG_2) );
				break;
				#endregion 前半戦開始前
				#region 交代選手
			case ForceTutorialSeq.FIRST_MATCH_DRAG_START:
				// Sets up the swap demo: field panel 7 and bench panel 4 are made draggable, the
				// drag animation and pointer are cloned, and the whole drag panel is enabled.
				SetCanvasLock(true);
				// ドラッグして欲しい選手を光らせる
				m_targetCloneObj = tutorial_manager.SetDragButton(m_field.ePlayer[7], true);
				// 画面オブジェクトをクローンして使用する
				m_animCloneObj = tutorial_manager.CloneObject(eTutorialExchangeAnim1, false);
				m_animCloneObj.SetActive(true);
				// 控えからの交代要員
				tutorial_manager.SetDragButton(m_bench.ePlayer[4], true);
				GameObject cxcobj = tutorial_manager.CloneObject(e_TutorialDragPointer1, true);
				cxcobj.SetActive(true);
				// 交代が行われるピッチ全体を有効に
				tutorial_manager.SetDragButton(eDragObj.gameObject, true);
				
				// 試合メニューに移動して欲しい
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_DRAG_WAIT;
				// The main sequence waits here while the change sub-sequence runs from DRAG_START.
				tutorial.m_change_tutorial_seq = ChangeTutorialSeq.DRAG_START;
				break;
				
			case ForceTutorialSeq.FIRST_MATCH_DRAG_WAIT:
				// 指クリックを演出するまで
				switch(tutorial.m_change_tutorial_seq)
				{
				// This switch only moves the sub-state from DRAG_NAVI_START to DRAG_WAIT; the
				// other values are only read. The hint stays hidden at DRAG_START and is shown at
				// DRAG_NAVI_START.
				case ChangeTutorialSeq.DRAG_START:
					// 解説に入っていたらアニメを消しておく
					m_targetCloneObj.SetActive(false);
					break;
				case ChangeTutorialSeq.DRAG_NAVI_START:
					// 解説の演出に入ったらアニメを出す
					m_targetCloneObj.SetActive(true);
					tutorial.m_change_tutorial_seq = ChangeTutorialSeq.DRAG_WAIT;
					break;
				case ChangeTutorialSeq.END:
					// アナウンスが終わるまで
					MenuCommon.Instance.SetSkipTutorialButtonEnable(false);
					tutorial.m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_DRAG_AFTER_WAIT;
					tutorial_manager.EndButton();
					// When the swap finishes, the team is saved with no violation. On success the
					// tutorial panel is cleared, the force flag saved, and the ready message shown
					// after FOCUS_TIME.
					eTacticalList.eStartBtn.SaveTeam(false, 0,
						delegate( bool _result ) 
						                                 {
								if( _result ) 
								{
							eDragObj.mTutorialPanel = null;
											
							tutorial.SaveForceTutorialFlag();
											
											// クリアしたら、試合準備に戻す
											StartCoroutine( ForceTutorialWait(TutorialManager.FOCUS_TIME, ForceTutorialSeq.FIRST_MATCH_READY_MSG) );
							}
						} );
					break;
				}
				break;
				
			case ForceTutorialSeq.FIRST_MATCH_DRAG_AFTER_WAIT:
				// キックオフのタップを演出するまで
				break;
				#endregion 交代選手
				#region 前半戦
				
			case ForceTutorialSeq.FIRST_MATCH_SHOW_START_BTN:
				// キックオフのタップを演出
				DestoryCanvasLock();
				MenuCommon.Instance.SetSkipTutorialButtonEnable(true);
				tutorial_manager.SetButton(eTacticalList.eStartBtn.GetGameStart() , true);
				GameObject cxfobj = tutorial_manager.CloneObject(e_TutorialTapKickOff, true);
				cxfobj.SetActive(true);
				// 演出で止まる
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
				
				#endregion 前半戦
				#region ハーフタイム
			// Half time locks the canvas, focuses the header half-time part and moves to the
			// half-time message.
			case ForceTutorialSeq.FIRST_MATCH_HALF_INIT:
				SetCanvasLock(true);
				menu_common.SetHeaderTutorialParts(MenuCommon.HeaderTutorialParts.FOCUS_HALF_TIME,true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.FIRST_MATCH_HALF_MSG;
				tutorial.TutorialCheck(m_type);
				break;
				
			case ForceTutorialSeq.FIRST_MATCH_HALF_SHOW_START_BTN:
				// キックオフのタップを演出
				DestoryCanvasLock();
				tutorial_manager.SetButton(eTacticalList.eStartBtn.GetGameStart() , true);
				GameObject cxbobj = tutorial_manager.CloneObject(e_TutorialTapKickOff, true);
				cxbobj.SetActive(true);
				// 演出で止まる
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.FIRST_HALF_END:
				menu_common.SetBackButtonEnable(false, true);
				break;
				#endregion ハーフタイム
			case ForceTutorialSeq.FIRST_END:
				break;
				#region 後半戦開始前
			case ForceTutorialSeq.SECOND_MATCH_INIT:
				SetCanvasLock(true);
				menu_common.SetBackButtonEnable(false,true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.SECOND_MATCH_START_MSG;
				tutorial.TutorialCheck(m_type);
				break;
				#endregion
				#region 後半戦
			case ForceTutorialSeq.SECOND_MATCH_SHOW_START_BTN:
				// キックオフのタップを演出
				DestoryCanvasLock();
				tutorial_manager.SetButton(eTacticalList.eStartBtn.GetGameStart() , true);
				GameObject sxfobj = TutorialManager.mInstance.CloneObject(e_TutorialTapKickOff, true);
				sxfobj.SetActive(true);
				// 演出で止まる
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.SECOND_MATCH_SHOW_FIELD:
				// The tired-player frame is masked, and after FOCUS_TIME the second half-time
				// message follows.
				SetCanvasLock(true);
				// スクロールエリア以外を暗く
				tutorial_manager.SetMask(e_TutorialFocusTiredPlayer);
				GameObject sxfmaobj = TutorialManager.mInstance.SetMaskObject(e_TutorialFocusTiredPlayer);
				sxfmaobj.SetActive(true);
				StartCoroutine( ForceTutorialWait(TutorialManager.FOCUS_TIME, ForceTutorialSeq.SECOND_MATCH_HALF_MSG_2) );
				break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_SHOW_START_BTN:
				// スタートボタンのフォーカス
			    // キックオフのタップを演出
				DestoryCanvasLock();
				// The kickoff focus is shown and progress saved before parking on WAIT.
				e_TutorialFocusKickOff.SetActive(true);
				tutorial.SaveForceTutorialFlag();
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_HEADER_LOCK:
				// ヘッダー以外を暗く
				DestoryCanvasLock();
				menu_common.SetBackButtonEnable(false,true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.SECOND_MATCH_HALF_END:
				// プレイヤー欄を黒くする
				menu_common.SetBackButtonEnable(false,true);
				break;
				#endregion
			case ForceTutorialSeq.SECOND_END:
				break;
				#region 決勝戦前半開始
			// The third match start and half time disable back and header buttons and lock the
			// sub-menus; THIRD_MATCH_END below unlocks them.
			case ForceTutorialSeq.THIRD_MATCH_INIT:
				menu_common.SetBackButtonEnable(false,true);				
				menu_common.SetHeaderButtonDisable(true);
				setSubMenuBtnLock(true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.THIRD_MATCH_HALF_INIT:
				menu_common.SetBackButtonEnable(false,true);				
				menu_common.SetHeaderButtonDisable(true);
				setSubMenuBtnLock(true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
				#endregion
				#region 決勝戦前半
			case ForceTutorialSeq.THIRD_MATCH_END:
				setSubMenuBtnLock(false);
				break;
				#endregion
				#region 決勝戦後半
			// The final match saves the force flag and moves to FINAL_MATCH_START_WAIT, which this
			// switch leaves alone.
			case ForceTutorialSeq.FINAL_MATCH_APEAR_START_BTN:
				DestoryCanvasLock();
				menu_common.SetHeaderButtonDisable(true);
				tutorial.SaveForceTutorialFlag();
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.FINAL_MATCH_START_WAIT;
				break;
			case ForceTutorialSeq.FINAL_MATCH_HALF:
				menu_common.SetBackButtonEnable(false,true);
				menu_common.SetHeaderButtonDisable(true);
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				break;
			case ForceTutorialSeq.FINAL_MATCH_START_WAIT:
			case ForceTutorialSeq.FINAL_MATCH_HALF_END:
			case ForceTutorialSeq.WAIT:
				break;
				#endregion 決勝戦後半
			}	
		}
		
		#endregion
		/// <summary>サブメニュー表示ボタンをロック状態にしておく</summary>
		private void setSubMenuBtnLock( bool _lock )
		{
			// Applies the lock to the reserve sub-menu button, the formation list button and the
			// tactics sub-menu button, each if present. The state is stored so that buttons
			// created later can be set to match.
			if( null != e_ReserveSubMenuBtn )
			{
				e_ReserveSubMenuBtn.mLocked = _lock;
			}
			if( null != FormationListSubMenuBtn )
			{
				FormationListSubMenuBtn.mLocked = _lock;
			}
			
			// 戦術サブメニュー
			if( null != eTacticalList
			   && null != eTacticalList.eSubMenuBtn )
			{
				LockButton sub_btn = eTacticalList.eSubMenuBtn.GetComponent<LockButton>();
				if( null != sub_btn )
				{
					sub_btn.mLocked = _lock;
				}
			}
			
			// 状態を保持
			m_currentSubMenuBtnLocked = _lock;
		}

		/// <summary>模様替えボタンをロック状態にしておく</summary>
		private void setRegulationBtnLock( bool _lock )
		{
			// 戦術サブメニュー
			if( null != eTacticalList
			   && null != eTacticalList.eRegurationBtn )
			{
				// Only the tactics regulation button image is locked. No state is kept, so a
				// button created later is not updated.
				LockImage reg_img = eTacticalList.eRegurationBtn.GetComponent<LockImage>();
				if( null != reg_img )
				{
					reg_img.mLocked = _lock;
				}
			}
		}
/***********************************
	 
	 アドバイス
	 
***********************************/
		/// <summary>
		/// ゲーム開始時のチュートリアル
		/// </summary>
		private void UpdateFirstTutorial()
		{
			// Same pattern as the force tutorial: message states step on, focus states mask an
			// object and wait, and the reserve button state parks on WAIT until OnClickReserveBtn
			// moves it on.
			TutorialManager tutorial_manager = TutorialManager.GetInstance();
			FormationSceneTutorial tutorial = mTutorial;
			switch( tutorial.m_first_tutorial_seq )
			{
				// アドバイス
			case FirstTutorialSeq.FORMATION_MSG_1:
			case FirstTutorialSeq.FORMATION_MSG_2:
			case FirstTutorialSeq.FORMATION_MSG_3:
			case FirstTutorialSeq.FORMATION_MSG_4:
			case FirstTutorialSeq.FORMATION_MSG_5:
			case FirstTutorialSeq.FORMATION_MSG_6:
			case FirstTutorialSeq.FORMATION_MSG_7:
				// The messages run until done; then the tutorial steps, or, when no step follows,
				// masks, buttons and the canvas lock are cleared.
				if( !tutorial.TutorialMsgProc() )
				{
					// 終了がfalse

					bool next = tutorial.StepUpTutorial();
					if( false == next )
					{
						tutorial_manager.EndMask();
						tutorial_manager.EndButton();
						DestoryCanvasLock();
					}
					else
					{
						// 波なし通話
						updateTutorial();
					}
				}
				break;
				
			// The deck change mask is set even when the focus object is null; only the mask object
			// creation is guarded.
			case FirstTutorialSeq.SHOW_DECK_CHANGE:
				SetCanvasLock(true);
				GameObject new_dc = e_TutorialFocusDeckChange;
				tutorial_manager.SetMask( new_dc );
				if( e_TutorialFocusDeckChange != null )
				{
					GameObject dcobj = tutorial_manager.SetMaskObject(e_TutorialFocusDeckChange);
					dcobj.SetActive(true);
				}						
				StartCoroutine( FirstTutorialWait(TutorialManager.FOCUS_TIME, FirstTutorialSeq.FORMATION_MSG_2) );
				break;
				
			case FirstTutorialSeq.SHOW_DECK_NAME:
				SetCanvasLock(true);
				if( e_TutorialFocusDeckBtn != null )
				{
					tutorial_manager.SetMask( e_TutorialFocusDeckBtn );	
					GameObject db = tutorial_manager.SetMaskObject(e_TutorialFocusDeckBtn);
					db.SetActive(true);
				}
				

				StartCoroutine( FirstTutorialWait(TutorialManager.FOCUS_TIME, FirstTutorialSeq.FORMATION_MSG_3) );
				break;
				
			case FirstTutorialSeq.SHOW_DECK_ICON:
				SetCanvasLock(true);
				if( e_TutorialFocusMainDeckIcon != null )
				{
					GameObject di = e_TutorialFocusMainDeckIcon;
					tutorial_manager.SetMask( di );
					GameObject dmi = tutorial_manager.SetMaskObject(e_TutorialFocusMainDeckIcon);
					dmi.SetActive(true);
				}
				

				StartCoroutine( FirstTutorialWait(TutorialManager.FOCUS_TIME, FirstTutorialSeq.FORMATION_MSG_4) );
				break;
				
			case FirstTutorialSeq.SHOW_REGULATION_BTN:
				SetCanvasLock(true);
				if( e_TutorialFocusRegulationBtn != null )
				{
					tutorial_manager.SetMask( e_TutorialFocusRegulationBtn );	
					GameObject rdc = tutorial_manager.SetMaskObject(e_TutorialFocusRegulationBtn);
					rdc.SetActive(true);	
				}
				StartCoroutine( FirstTutorialWait(TutorialManager.FOCUS_TIME, FirstTutorialSeq.FORMATION_MSG_5) );
				break;
				
			// The reserve change button is highlighted and the tap hint cloned, then the sequence
			// parks on WAIT.
			case FirstTutorialSeq.SHOW_RESERVE_BTN:
				SetCanvasLock(true);
				tutorial_manager.SetButton( eTacticalList.eChangeBtn.gameObject, true );
				if( e_TutorialTapReserveBtn != null )
				{
					GameObject rb = tutorial_manager.CloneObject(e_TutorialTapReserveBtn, true);
					rb.SetActive(true);
				}
				tutorial.m_first_tutorial_seq = FirstTutorialSeq.WAIT;	
				break;
				
			case FirstTutorialSeq.SHOW_RESERVE_PANEL:
				SetCanvasLock(true);
				if( e_TutorialFocusReserveFrame!= null )
				{
					GameObject rdc = e_TutorialFocusReserveFrame;
					tutorial_manager.SetMask( rdc );	
					GameObject rf = tutorial_manager.SetMaskObject(e_TutorialFocusReserveFrame);
					rf.SetActive(true);
				}
				StartCoroutine( FirstTutorialWait(TutorialManager.FOCUS_TIME, FirstTutorialSeq.FORMATION_MSG_7) );
				break;

			case FirstTutorialSeq.WAIT:
				// 処理なし
				break;

			// INIT and END only remove the canvas lock.
			case FirstTutorialSeq.INIT:	
			case FirstTutorialSeq.END:
				DestoryCanvasLock();
				break;
			}

			tutorial_manager = null;
		}

		
		/// <summary>
		/// 強制チュートリアルでの待機処理
		/// </summary>
		private IEnumerator ForceTutorialWait( float _second , ForceTutorialSeq _next )
		{
			// Does nothing when no tutorial exists.
			FormationSceneTutorial tutorial = mTutorial;
			if( null != tutorial )
			{
				// WAIT is set before the delay, so the per-frame state machine idles during the
				// wait instead of starting the same step again.
				tutorial.m_force_tutorial_seq = ForceTutorialSeq.WAIT;
				yield return new WaitForSeconds(_second);	
				TutorialManager tutorial_manager = TutorialManager.GetInstance();
				tutorial_manager.EndButton();
				tutorial_manager.EndMask();
				// After the delay the masks and buttons are cleared, the next sequence is set and
				// checked, and it is processed at once instead of waiting for the next Update.
				tutorial.m_force_tutorial_seq = _next;
				tutorial.TutorialCheck( m_type );
				
				updateTutorial();
			}
			yield break;
		}
		
		/// <summary>
		/// 初回チュートリアルでの待機処理
		/// </summary>
		private IEnumerator FirstTutorialWait( float _second , FirstTutorialSeq _next )
		{
			// Same as ForceTutorialWait, applied to the first-tutorial sequence.
			FormationSceneTutorial tutorial = mTutorial;
			if( null != tutorial )
			{
				tutorial.m_first_tutorial_seq = FirstTutorialSeq.WAIT;
				yield return new WaitForSeconds(_second);	
				TutorialManager tutorial_manager = TutorialManager.GetInstance();
				tutorial_manager.EndButton();
				tutorial_manager.EndMask();
				tutorial.m_first_tutorial_seq = _next;
				tutorial.TutorialCheck( m_type );
				
				updateTutorial();
			}
			yield break;
		}
		
		public void SetCanvasLock( bool _lock )
		{
			// The LockCanvas component is added on first use. After DestoryCanvasLock removes it,
			// the next call adds a new one.
			if( m_lockCanvas == null )
			{
				m_lockCanvas = gameObject.AddComponent<LockCanvas>();
			}
			
			m_lockCanvas.mLocked = _lock;
		}
		
		public void DestoryCanvasLock()
		{
			// Safe to call repeatedly: the component is destroyed only if present, and the
			// reference is cleared so SetCanvasLock can recreate it.
			if( m_lockCanvas != null )
			{
				Destroy( m_lockCanvas );
				m_lockCanvas = null;
			}
		}
		#endregion フォーメーション用TP
	}


}
