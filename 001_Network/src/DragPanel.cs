/*
 * Runs drag-and-drop of player panels on the formation screen. OnBeginDrag stores the grabbed
 * panel in m_dragPanel, hides it and shows a floating copy: ePanel, or the panel held by
 * mTutorialPanel when one is set. OnPointerEnter and SetTargetPanel choose the drop target, and
 * LateUpdate waits eOverlapTime before it opens the compare window and moves the dragged player to
 * a dummy position. OnEndDrag calls DropAction, which swaps players through eEditMenu and
 * TeamManager, or passes cleanup to a club-house icon through EndDrag. m_dragNumberBackup is
 * shared across these calls and holds a player's real position ID while a dummy position is
 * applied.
 */
using UnityEngine;
using FormationMenu;

/// <summary>
/// フォーメーションドラッグパネルクラス.
/// </summary>
public class DragPanel : DragPanelBase
{
	public PlayerPanel				ePanel			= null;		//!< プレイヤーパネル
	public DragPanel				mTutorialPanel	= null;		//!< チュートリアル時の表示
	public MemberChangeWindow		eChangeWindow	= null;		//!< メンバ交代ウィンドウ
	/// <summary>
	/// Seconds the pointer must rest on a target before LateUpdate opens the next compare window.
	/// </summary>
	public float					eOverlapTime	= 0.2f;		//!< プレイヤーが重複している時間（ここを超えると重複状態になる）
	public ClubHousePanel			eStockYardPanel	= null;		//!< ストックヤードのアイコンを取得するためのクラス
	public FormationMenu.FormationEditMenu	eEditMenu		= null;

	/// <summary>
	/// True when the target is not a PlayerPanel. CalcTargetPositioning and ResetTarget then skip
	/// dummy positioning.
	/// </summary>
	private bool					m_targetNotPlayer	= false;	//!< ドロップ先がプレイヤーかどうかの判定
	/// <summary>
	/// checkReverse resets this to false for each player target. When it is true, DummyPositioning
	/// and DropAction swap the roles of the dragged and target players.
	/// </summary>
	private bool					m_isReverse			=false;		//!< （倉庫指定用）
	private bool					m_isClubHouseMode	= false;	//!< （倉庫指定用）
	/// <summary>
	/// Position ID the moved player had before DummyPositioning gave it a dummy one; -1 means no
	/// dummy position is applied. Example: dragged player at 3 over a target at 7 stores 3 and
	/// takes 7, and ResetTarget later puts 3 back.
	/// </summary>
	private int						m_dragNumberBackup	= -1;		//!< リバース位置順バックアップ用変数
	/// <summary>
	/// Set only when checkChangeWindow instantiates the canvas itself; OnDestroyWindow destroys it.
	/// </summary>
	private UnityEngine.GameObject	m_CanvasFrontWindow = null;		//!< 表示用貼付UIのキャッシュ保存用

	/// <summary>
	/// Lazily cached cast of the drag panel's base; Reset clears it so the next drag panel is read
	/// again.
	/// </summary>
	private PlayerPanel				m_playerDragPanel;				//!< プレイヤー選手情報に変換したパネル
	private float					m_time;							//!< タッチしている時間
	private bool					m_overlap;						//!< ウィンドウを開くかどうかの判定

	/// <summary>
	/// 指定座標に設定
	/// </summary>
	public override void SetPos( Vector3 _pos )
	{
		// When a tutorial panel is set, it is the visible floating copy, so it is the one that
		// moves.
		if( mTutorialPanel )
		{
			mTutorialPanel.SetPos(_pos);
		}
		else
		{
			base.SetPos(_pos);
		}
	}

	public bool mReverse{ get{ return m_isReverse; } }
	protected override void OnDestroy()
	{
		ePanel			= null;
		mTutorialPanel	= null;
		eChangeWindow	= null;
		eStockYardPanel	= null;
		eEditMenu		= null;

		base.OnDestroy();
	}

	/// <summary>
	/// クラブハウスのモードを設定
	/// </summary>
	/// <param name="active">有効状態</param>
	public void SetClubHouseMode( bool active )
	{
		m_isClubHouseMode = active;
		if( eStockYardPanel!=null )
		{
			eStockYardPanel.gameObject.SetActive( active );
		}
	}

	/// <summary>
	/// 補正をかけたプレイヤー情報のパネルを取得
	/// </summary>
	protected PlayerPanel		mDragPanel
	{
		get
		{
			// If the base is not a PlayerPanel the cache stays null, and the cast is repeated on
			// every access.
			if( m_playerDragPanel == null )
			{
				if( m_dragPanel!=null )
				{
					m_playerDragPanel = m_dragPanel.GetBase() as PlayerPanel;
				}
				else
				{
					m_playerDragPanel = null;
				}
			}
			return m_playerDragPanel;
		}
	}
	/// <summary>
	/// ドラッグパネルが設定されているかどうかを判定
	/// </summary>
	public bool IsSetValidDragPanel
	{
		get
		{
			// True only when a drag panel is set and its base is a PlayerPanel.
			return mDragPanel!=null && true;
		}
	}

	/// <summary>
	/// ポインター判定
	/// </summary>
	public override void OnPointerEnter( UnityEngine.EventSystems.PointerEventData ped, GameObject obj )
	{
		// While dragging, only droppable panels become targets. Panels that show the compare
		// window start the hover timer; Icon panels become targets without it. When no drag is in
		// progress, the face image is copied onto the floating panel.
		PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
		if( panel != null )
		{
			if ( IsSetDragPanel )
			{
				if ( isDroppable( panel ) )
				{
					if ( CheckDispChangeWindow( panel ) )
					{
						if (mTarget != null)
						{
							// Clears the previous target first, so its scale and any dummy
							// position are undone before the new target is taken.
							ResetTarget();
						}

						SetTargetPanel(panel);
						// Arms the countdown that LateUpdate runs; OnPointerExit cancels it if the
						// pointer leaves first.
						m_time		= eOverlapTime;
						m_overlap	= true;
					}
					else if ( panel.ePanelCategory == PlayerPanelBase.Category.Icon )
					{
						SetTargetPanel( panel );
					}
				}
			}
			else
			{
				if( mTutorialPanel )
				{
					mTutorialPanel.ePanel.CopyFaceImage( panel );
				}
				else
				{
					ePanel.CopyFaceImage( panel );
				}
			}
		}
	}

	/// <summary>
	/// メンバ交代ウィンドウを指定シーンのキャンバス下につける
	/// </summary>
	private void checkChangeWindow()
	{

		if ( eChangeWindow == null )
		{
			// Runs only when no window is assigned and no canvas is cached, so it loads and
			// searches the scene once.
			if( m_CanvasFrontWindow == null )
			{
				string path = "Scene/Formation/CanvasFrontWindow/CanvasFrontWindow";
				GameObject obj = Resources.Load(path) as GameObject;
	
				// If a canvas clone already exists under FormationMenu it is reused and not
				// instantiated again.
				GameObject findObj = GameObject.Find( "Formation/FormationMenu/CanvasFrontWindow(Clone)" );
				if( findObj==null )
				{
					// Unity names instantiated objects with a "(Clone)" suffix, so the Find call
					// below can locate this copy.
					m_CanvasFrontWindow = Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
					if( m_CanvasFrontWindow!=null ){
						GameObject parentObj = GameObject.Find( "Formation/FormationMenu" );
						m_CanvasFrontWindow.transform.SetParent( parentObj.transform );
						Camera OtherCamera = GameObject.Find( "Formation/Camera/Front Camera" ).GetComponent<Camera>();
						Canvas result = m_CanvasFrontWindow.GetComponent<Canvas>();
						// Binds the canvas to the front camera so the window draws through it.
						result.worldCamera = OtherCamera;
					}
				}
	
	
				GameObject go = UnityEngine.GameObject.Find( "Formation/FormationMenu/CanvasFrontWindow(Clone)/Window/Compare_window");
				eChangeWindow = go.GetComponent<MemberChangeWindow>();
			}
		}
	}

	/// <summary>
	/// ポインター判定
	/// </summary>
	public override void OnPointerExit( UnityEngine.EventSystems.PointerEventData ped, GameObject obj )
	{
		// If m_overlap is still set, the timer never ran out and no next window opened, so only
		// the timer is cancelled; otherwise the opened next window is closed.
		ResetTarget();
		if ( eChangeWindow != null && !m_overlap )
		{
			eChangeWindow.CloseNextWindow();
		}
		else {
			m_overlap = false;
		}

		// Clears the exited player panel's own hover state.
		if( obj == null ){ return; }
		PlayerPanel udi = obj.GetComponent<PlayerPanel>();
		if( udi != null )
		{
			udi.OnPointerExit();
		}
	}

	/// <summary>
	/// ドラッグ開始判定
	/// </summary>
	public override void OnBeginDrag( UnityEngine.EventSystems.PointerEventData ped, GameObject obj )
	{
		if( obj == null ){ return; }
		PlayerPanel playerPanel = obj.GetComponent<PlayerPanel>();
		if( playerPanel!=null )
		{
			// Players studying abroad or being traded cannot be dragged.
			if( playerPanel.IsStudyingAbroad || playerPanel.IsTrading )
			{
				return;
			}
		}

		PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
		if( panel==null ){ return; }

		PlayerPanelBase.Category category = panel.ePanelCategory;

		// Icons are never dragged. In club-house mode only Reserve panels can be dragged.
		if( category == PlayerPanelBase.Category.Icon ){ return; }
		if( m_isClubHouseMode && category != PlayerPanelBase.Category.Reserve ){ return; }

		if( mTutorialPanel )
		{
			mTutorialPanel.gameObject.SetActive( true );
			if( FormationMenu.FormationEditMenu.mTutorial != null )
			{
				FormationSceneTutorial tutorial = FormationMenu.FormationEditMenu.mTutorial;
				// Moves the tutorial from DRAG_START to DRAG_NAVI_START on the first drag.
				if( tutorial.m_change_tutorial_seq == ChangeTutorialSeq.DRAG_START ){
					tutorial.m_change_tutorial_seq = ChangeTutorialSeq.DRAG_NAVI_START;
				}
			}

		}
		else
		{
			gameObject.SetActive( true );
		}
		// Reset runs before SetDragPanel so the cached PlayerPanel from an earlier drag is
		// dropped.
		Reset();
		SetDragPanel( panel );

		// Cloned panels do not open the compare base window.
		if( playerPanel != null && eChangeWindow != null && !playerPanel.IsClone() )
		{
			Player player = playerPanel.GetBase().mPlayer;
			eChangeWindow.OpenBaseWindow( player );
			eChangeWindow.UpdatePos( ped.position );
		}
	}

	/// <summary>
	/// ドラッグ判定
	/// </summary>
	public override void OnDrag( UnityEngine.EventSystems.PointerEventData ped, GameObject obj )
	{
		if( eChangeWindow != null && IsSetValidDragPanel )
		{
			if( !mDragPanel.IsClone() ){
				eChangeWindow.UpdatePos( ped.position );
			}
		}
	}

	/// <summary>
	/// ドラッグ終了判定
	/// </summary>
	public override void OnEndDrag( UnityEngine.EventSystems.PointerEventData ped, GameObject obj )
	{
		// A drop that a club-house icon acts on finishes asynchronously, so cleanup is handed to
		// EndDrag as the icon's after-action instead of running here.
		ClubHousePanel clubDummy = m_targetPanel as ClubHousePanel;
		// The icon handles the drop only if its action is enabled, the target's base is an Icon
		// and the dragged base is Reserve; in every other case the dummy is cleared and cleanup
		// runs here.
		if ( clubDummy != null && !( clubDummy.mActionEnable && IsSetValidDragPanel
			&& clubDummy.GetBase().ePanelCategory == PlayerPanelBase.Category.Icon
			&& mDragPanel.GetBase().ePanelCategory == PlayerPanelBase.Category.Reserve ) ){
			clubDummy = null;
		}
		if ( clubDummy != null ){
			clubDummy.SetAfterAction( new IconPanel.AfterAction( EndDrag ) );
		}

		// DropAction runs in both cases; when clubDummy is set, it reaches IconAction.
		DropAction();

		if ( clubDummy == null && IsSetValidDragPanel )
		{
			mDragPanel.Disp( true );
			Reset();
			if( mTutorialPanel ){
				mTutorialPanel.gameObject.SetActive( false );
			}else
			{
				gameObject.SetActive( false );
			}
			if( eChangeWindow ) eChangeWindow.CloseWindow();
			m_overlap = false;

			// チュートリアル
			if( FormationMenu.FormationEditMenu.mTutorial != null )
			{
				FormationSceneTutorial tutorial = FormationMenu.FormationEditMenu.mTutorial;
				// A finished drop in the CHANGE step ends the tutorial; any other step sends it
				// back to DRAG_START.
				if( tutorial.m_change_tutorial_seq == ChangeTutorialSeq.CHANGE ){
					tutorial.m_change_tutorial_seq = ChangeTutorialSeq.END;
				}else
				{
					tutorial.m_change_tutorial_seq = ChangeTutorialSeq.DRAG_START;
				}
			}
		}
	}

	/// <summary>
	/// After-action called by the club-house icon. reset=true shows the original panel again. This
	/// object is always hidden here, even when a tutorial panel is set.
	/// </summary>
	private void EndDrag( bool reset )
	{
		if ( reset && IsSetValidDragPanel ) mDragPanel.Disp( true );
		TargetPanelScaleReset();
		m_dragPanel		= null;
		m_targetPanel	= null;
		gameObject.SetActive( false );
		if ( eChangeWindow ) eChangeWindow.CloseWindow();
		m_overlap = false;
	}

	/// <summary>
	/// 親コンテンツにPointerEventDataを流すかどうかを判定
	/// </summary>
	public override bool IsRouteToParent( UnityEngine.EventSystems.PointerEventData ped, UnityEngine.GameObject obj=null )
	{
		// Events go to the parent scroll content only for Reserve panels or objects without a
		// panel, and only when the move is mostly vertical. Example: delta (1, 5) passes and (5,
		// 1) does not.
		if( obj==null ){ return false; }

		PlayerPanelBase panel = obj.GetComponent<PlayerPanelBase>();
		if( panel != null )
		{
			PlayerPanelBase.Category category = panel.ePanelCategory;
			if( category != PlayerPanelBase.Category.Reserve ){ return false; }
		}

		return Mathf.Abs( ped.delta.x ) < Mathf.Abs( ped.delta.y ) && true;
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		// Club-house mode is turned off first, then InitLink runs, then the compare window is
		// found or created.
		SetClubHouseMode( false );
		InitLink();
		checkChangeWindow();
	}
	public void OnDestroyWindow(){
		Destroy( m_CanvasFrontWindow );
	}

	/// <summary>
	/// 計算をLateUpdateに ScrollContentsリストに対応させるため
	/// </summary>
	private void LateUpdate()
	{
		// Runs in LateUpdate so the countdown happens after the ScrollContents list updates.
		// Example: 0.2 seconds at 60 frames per second is about 12 frames.
		if( m_overlap )
		{
			m_time -= Time.deltaTime;
			if ( m_time <= 0f )
			{
				if ( eChangeWindow != null )
				{
					PlayerPanelBase target = mTarget;
					if( target != null )
					{
						eChangeWindow.OpendNextWindow( target.GetBase().mPlayer, mReverse  );
						// Dummy positioning is applied only when a Field panel is involved.
						if( needDummyPositioning( mDragPanel, mTarget ) )
						{
							CalcTargetPositioning();
						}
					}
				}
				// Cleared even when no window or target exists, so the timer fires only once per
				// hover.
				m_overlap = false;
			}
		}
	}

	/// <summary>
	/// ドラッグパネルを設定
	/// </summary>
	/// <param name="_panel">プレイヤーパネル</param>
	protected override void SetDragPanel( PlayerPanelBase _panel )
	{
		// キャッシュ保存
		if( _panel == null ){ return; }
		
		// The source panel is hidden while its player is shown in the Drag category on the
		// floating copy.
		m_dragPanel = _panel;
		
		// ポジションをサイドリストに変更
		m_dragPanel.Disp( false );
		
		if( mTutorialPanel )
		{
			m_dragPanel.GetBase().Disp(false);
			PlayerPanel mPanel = mTutorialPanel.ePanel;
			mPanel.SetPlayer( _panel.GetBase().mPlayer, PlayerPanelBase.Category.Drag, true );
			mPanel.UpdateParam();
		}
		else
		{
			ePanel.SetPlayer( _panel.GetBase().mPlayer, PlayerPanelBase.Category.Drag, true );
			ePanel.UpdateParam();
		}
	}
	
	/// <summary>
	/// ドロップターゲットパネルを設定
	/// </summary>
	/// <param name="_panel">プレイヤーパネル</param>
	protected override void SetTargetPanel( PlayerPanelBase _panel )
	{
		if( _panel != null && IsSetValidDragPanel )
		{
			// A dummy position left by the previous target is undone before the target is
			// switched.
			if ( m_targetPanel != null && m_dragNumberBackup != -1 )
			{
				ResetTarget();
			}
			
			m_targetPanel = _panel;
			
			// 倉庫アイコンの場合は拡大率を固定
			IconPanel iconPanel = _panel as IconPanel;
			// Icons whose action is disabled keep their scale. Every other target takes this drag
			// panel's scale, which TargetPanelScaleReset later restores.
			if( iconPanel==null || (iconPanel!=null && iconPanel.mActionEnable) ){
				m_targetPanel.gameObject.transform.localScale = gameObject.transform.localScale;
			}
			
			// 対象がプレイヤーかどうか
			PlayerPanel playerPanel = _panel as PlayerPanel;
			m_targetNotPlayer = playerPanel == null && true;
			if( m_targetNotPlayer ){ return; }
			
			// 同ポジション内での位置順交換かどうか
			checkReverse();
		}
	}
	
	/// <summary>
	/// 倉庫指定用
	/// </summary>
	private void checkReverse()
	{
		m_isReverse = false;
	}

	/// <summary>
	/// ターゲットパネルに対するダミー位置計算
	/// </summary>
	public void CalcTargetPositioning()
	{
		// Moves the dragged player (or the target player, when reversed) to the other's position
		// ID through DummyPositioning.
		if( m_targetNotPlayer ){ return; }
		
		if( IsSetValidDragPanel && m_targetPanel != null )
		{
			PlayerPanelBase player = mDragPanel.GetBase();
			PlayerPanelBase target = m_targetPanel.GetBase();
			
			if ( m_isReverse )
			{
				DummyPositioning( target.mPlayer, player.mPlayer );
			}
			else
			{
				DummyPositioning( player.mPlayer, target.mPlayer );
			}
		}	
	}
	
	/// <summary>
	/// パネルリセット
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		m_playerDragPanel = null;
	}
	
	/// <summary>
	/// ターゲットパネルのリセット
	/// </summary>
	public override void ResetTarget()
	{
		TargetPanelScaleReset();
		
		// プレイヤーのポジション調整を戻す
		if(!m_targetNotPlayer && IsSetValidDragPanel && m_targetPanel != null && m_dragNumberBackup != -1)
		{
			if ( m_isReverse ){
				DummyPositioning( m_targetPanel.GetBase().mPlayer, null, true );
			}else{
				DummyPositioning( m_dragPanel.GetBase().mPlayer, null, true );
			}
		}
		m_targetPanel = null;
	}
	
	/// <summary>
	/// ドロップのアクション
	/// </summary>
	public override void DropAction()
	{
		// Three cases: a Reserve panel dropped on an Icon runs the club-house action; a drop
		// involving a Field panel reassigns positions; anything else swaps the two players, except
		// Reserve onto Reserve.
		if( IsSetValidDragPanel && m_targetPanel != null )
		{
			PlayerPanelBase drag 	= mDragPanel.GetBase();
			PlayerPanelBase target 	= m_targetPanel.GetBase();
			
			PlayerPanelBase.Category dragCategory		= drag.ePanelCategory;
			PlayerPanelBase.Category targetCategory 	= target.ePanelCategory;
			PlayerPanel		targetPlayer				= target as PlayerPanel;
			
			// 倉庫への移動
			if ( targetCategory == PlayerPanelBase.Category.Icon )
			{
				switch ( dragCategory )
				{
				// A non-Reserve panel dropped on an Icon returns here, before the scale reset and
				// the tutorial update.
				default						: return;
				case PlayerPanelBase.Category.Reserve	: IconAction(); break;
				}
			}
			// フィールドからベンチもしくはベンチからフィールドへの移動（ポジションの割り振り）
			else if ( needDummyPositioning( drag, target ) )
			{
				// When a dummy position was applied, the moved player first gets its saved real
				// position ID back. Then both players are passed to ChangeReserveListMember and
				// ChangePlayer, and the backup is cleared.
				if ( m_dragNumberBackup >= 0 )
				{
					if ( m_isReverse )
					{
						target.mPlayer.mPositionID = m_dragNumberBackup;
						eEditMenu.ChangeReserveListMember(drag.mPlayer,target.mPlayer);
						TeamManager.mInstance.mNowShowing.ChangePlayer( drag.mPlayer, target.mPlayer, true );
					}
					else
					{
						mDragPanel.mPlayer.mPositionID = m_dragNumberBackup;
						eEditMenu.ChangeReserveListMember (target.mPlayer,drag.mPlayer);
						TeamManager.mInstance.mNowShowing.ChangePlayer( target.mPlayer, drag.mPlayer, true );
					}
					m_dragNumberBackup = -1;
				}
				else{
					eEditMenu.ChangeReserveListMember (target.mPlayer,drag.mPlayer);
					TeamManager.mInstance.mNowShowing.ChangePlayer( target.mPlayer, drag.mPlayer, true );
				}
				// Team totals and the front formation display are refreshed only in this field
				// case.
				TeamManager.mInstance.mNowShowing.UpdateTeamData();
				TeamManager.mInstance.mNowShowing.UpdateTheTotal();
				MenuCommon.Instance.eFrontFormation.SetParam(TeamManager.mInstance.mNowShowing, ItemIconUtil.TeamType.PLAYER);
 
				mDragPanel.ExchangeViewPlayer( target );
			}
			// ベンチとベンチ、フィールドとフィールドの場合は位置交換
			else
			{
				// 同カテゴリなら交換しない
				if ( dragCategory == targetCategory && dragCategory == PlayerPanelBase.Category.Reserve ){ return; }
				
				eEditMenu.ChangeReserveListMember (drag.mPlayer,target.mPlayer );
				TeamManager.mInstance.mNowShowing.ChangePlayer( drag.mPlayer, target.mPlayer, true );
				TeamManager.mInstance.mNowShowing.UpdateTeamData();
				mDragPanel.ExchangeViewPlayer( target );
			}
			
			// ターゲットパネルのサイズを戻す
			TargetPanelScaleReset();
			
			// 新たに表示しなおす場合は再表示
			if( targetPlayer != null )
			{
				mDragPanel.UpdateParam();
				targetPlayer.UpdateParam();
			}
			
			// チュートリアル
			if( FormationMenu.FormationEditMenu.mTutorial != null )
			{
				FormationSceneTutorial tutorial = FormationMenu.FormationEditMenu.mTutorial;
				// DRAG_WAIT moves to CHANGE, which OnEndDrag then turns into END.
				if( tutorial.m_change_tutorial_seq == ChangeTutorialSeq.DRAG_WAIT ){
					tutorial.m_change_tutorial_seq = ChangeTutorialSeq.CHANGE;
				}
			}
		}
	}

	/// <summary>
	/// 選手詳細ウィンドウ表示
	/// </summary>
	protected override void ClickProfile( PlayerPanelBase _panel )
	{
		// The profile window is not opened during the tutorial.
		if( mTutorialPanel != null ){ return; }
		
		// 選手詳細ウィンドウ表示
		ProfileWindow profileWindow = ProfileWindow.InstantiateProfileWindow();
		Sound.PlayDecideSE();
		
		if( profileWindow != null && _panel != null )
		{
			TeamManager tm = TeamManager.mInstance;
			ProfileWindow.Type profType = ProfileWindow.Type.DEFAULT;
			// Viewing the opposing team takes priority over the helper check.
			if( tm.mNowShowing == tm.mOpposingTeam ){
				profType = ProfileWindow.Type.OPPOSING_TEAM;
			}else if( _panel.GetBase().mPlayer.IsHelper ){
				profType = ProfileWindow.Type.FRIEND;
			}
			profileWindow.gameObject.SetActive( true );
			// On close, the panel is refreshed if a player comes back, and the window is always
			// deleted.
			profileWindow.Init( _panel.GetBase().mPlayer, delegate(Player _player) {
				if( _player != null ){
					PlayerPanel playerPanel = _panel as PlayerPanel;
					if( playerPanel != null ){
						playerPanel.UpdateParam();
					}
				}
				ProfileWindow.DeleteProfileWindow( profileWindow );
			}, profType );
		}
	}
	
	/// <summary>
	/// ドロップターゲットが倉庫だった時のアクション
	/// </summary>
	private bool IconAction()
	{
		// Returns true only when the target is an enabled ClubHousePanel; it is given the raw drag
		// panel and this object.
		ClubHousePanel iconDummy = m_targetPanel as ClubHousePanel;
		if ( iconDummy != null && iconDummy.mActionEnable )
		{
			iconDummy.IconAction( m_dragPanel, this );
			return true;
		}
		return false;
	}

	/// <summary>
	/// ドロップ可能かどうか
	/// </summary>
	private bool isDroppable( PlayerPanelBase _panel )
	{
		if ( _panel == null )	return false;
		
		if ( IsSetValidDragPanel )
		{
			PlayerPanelBase drag 		= mDragPanel.GetBase();
			PlayerPanelBase target 		= _panel.GetBase();
			
			PlayerPanelBase.Category dragCategory	= drag.ePanelCategory;
			PlayerPanelBase.Category targetCate		= target.ePanelCategory;
			PlayerPanel		targetPlayer			= target as PlayerPanel;

			// In club-house mode only Icon targets accept drops.
			if( m_isClubHouseMode )
			{// 倉庫画面の場合はアイコン以外ドロップ出来ない
				if( targetCate != PlayerPanelBase.Category.Icon )	return false;
			}

			if( targetPlayer != null )
			{
				if( targetPlayer.IsStudyingAbroad || targetPlayer.IsTrading ){
					return false;
				}
			}

			// Dragging an Icon always fails; any other drag panel reaches true unless a check
			// above rejected it.
			if ( dragCategory == PlayerPanelBase.Category.Icon ){ return false; }		//!< 倉庫はドラッグ不可能
			if ( targetCate == PlayerPanelBase.Category.Icon ){ return true; }			//!< 倉庫にはドラッグ可能
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// ドロップするパネルによってウィンドウを表示するかどうか
	/// </summary>
	public bool CheckDispChangeWindow( PlayerPanelBase _panel )
	{
		if ( _panel == null )			return false;
		
		if ( IsSetValidDragPanel )
		{
			PlayerPanelBase drag 		= mDragPanel.GetBase();
			PlayerPanelBase target 		= _panel.GetBase();
			
			PlayerPanelBase.Category dragCategory	= drag.ePanelCategory;
			PlayerPanelBase.Category targetCate		= target.ePanelCategory;
			
			// 倉庫のアイコン上には表示しない
			if ( targetCate == PlayerPanelBase.Category.Icon ){ return false; }
			
			// ベンチより後ろのカテゴリ同士の場合はウィンドウを表示しない
			if ( dragCategory == targetCate && targetCate > PlayerPanelBase.Category.Bench ){ return false; }
			
			// GKとの入れ替えけはＤＦ／ＦＷ／ＭＦを表示しない
			bool dragIsGoalKeeper	= drag.mPlayer.gameObject.tag == "Goal Keeper" && true;
			bool targetIsGoalKeeper = target.mPlayer.gameObject.tag == "Goal Keeper" && true;
			
			// Example: a goalkeeper dragged onto a Field panel of a non-goalkeeper returns false.
			if ( dragIsGoalKeeper != targetIsGoalKeeper )
			{
				if ( dragCategory == PlayerPanelBase.Category.Field ||
					targetCate == PlayerPanelBase.Category.Field ) return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// ドラッグパネルがフィールド上、ドラッグで指すターゲットのパネルがベンチ上の位置を示す場合は表示を入れ替える
	/// </summary>
	private bool needDummyPositioning( PlayerPanelBase _player, PlayerPanelBase _target )
	{
		if ( _player == null || _target == null ) return false;
		
		PlayerPanelBase.Category playerCategory	= _player.ePanelCategory;
		PlayerPanelBase.Category targetCategory	= _target.ePanelCategory;
		// Icons never get dummy positions. Otherwise it is true whenever either side is a Field
		// panel.
		if( targetCategory == PlayerPanelBase.Category.Icon ){ return false; }
		
		if (playerCategory == PlayerPanelBase.Category.Field ||
			targetCategory == PlayerPanelBase.Category.Field ) return true;
			
		return false;
	}
	
	/// <summary>
	/// ダミー位置処理
	/// </summary>
	private void DummyPositioning( Player _player, Player _target, bool _return = false )
	{
		Player player = _player;
		
		// ポジション位置をリセット
		if ( _return )
		{
			player.mPositionID = m_dragNumberBackup;
			m_dragNumberBackup = -1;
		}
		// ダミーポジションへ変更　GK以外で実処理
		else
		{
			// Only the first call saves a backup; later calls do nothing until the position is
			// restored.
			if ( m_dragNumberBackup != -1 ) return;
			m_dragNumberBackup = player.mPositionID;
			player.mPositionID = _target.mPositionID;
		}
		
		// Only players tagged "Field Player" are re-positioned, and the tag is taken to mean the
		// object is a FieldPlayer.
		if ( player.gameObject.tag == "Field Player" )
		{
			FieldPlayer fieldPlayer = (FieldPlayer)player;
			fieldPlayer.Positioning( false );
		}
	}
}
