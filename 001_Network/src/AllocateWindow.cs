/*
 * Runs the window in which a player's unspent bonus points are spread over abilities one point at
 * a time and then sent to the server. Init, called after InstantiateAllocateWindow, stores the
 * callback and calls SetPlayerParams, which loads base values into m_curParam and
 * already-allocated bonuses into m_param, snapshots the bonuses in m_initParam, and fills either
 * the field player rows or the keeper rows. Each row's up or down press comes back through
 * OnClickUpDownButton, which moves one point between m_point and m_param and refreshes row locks,
 * header texts and the OK button. Confirming sends each ability's difference from the snapshot,
 * and Callback stores the returned data, passes the player to the callback and closes. Update also
 * steps a tutorial of three secretary messages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//---------------------------------------------------
//	アビリティ割り振りウィンドウ
//---------------------------------------------------

public class AllocateWindow : MonoBehaviour
{
	/// <summary>
	/// Resources path of the prefab that InstantiateAllocateWindow loads; it must hold an
	/// AllocateWindow component, or the returned reference is null.
	/// </summary>
	private static readonly string AllocatePrefabName = "Common/Player/Window/AllocateWindow";

	/// <summary>
	/// Receives the updated Player after a successful save, and null when the window is closed
	/// without saving.
	/// </summary>
	public delegate void CallBackEnd(Player _player);
	CallBackEnd m_callback = null;

	bool m_is_tutorial = false;
	TutorialSeq m_tutorial_seq = TutorialSeq.END;
	int m_tutorial_msg_cnt = 0;
	/// <summary>
	/// Shown in this order by TutorialProc, indexed by m_tutorial_msg_cnt, which is 3 once all have
	/// been read.
	/// </summary>
	string[] tutorial_secretary_msg = new string[]{ "MSG_TUTORIAL_S_SECRETARY00310", "MSG_TUTORIAL_S_SECRETARY00311", "MSG_TUTORIAL_S_SECRETARY11002" };

	Player	m_player = null;
	public	AllocateHeader		eHeader;
	public 	PositionAdvice		eAdvice;
	public	GameObject			eFpBase = null;		// フィールドプレイヤー親
	public	GameObject			eGkBase	= null;		// ゴールキーパー親
	/// <summary>
	/// Indexed directly by PLAYER_PARAM values, SHOOT through STAMINA.
	/// </summary>
	public	AllocateParam[]		eFpParam = new AllocateParam[(int)PLAYER_PARAM.FP_NUM];
	/// <summary>
	/// Indexed by keeper row position; KEEPER_LIST turns a position into the PLAYER_PARAM that
	/// indexes the value arrays.
	/// </summary>
	public	AllocateParam[]		eGkParam = new AllocateParam[(int)KEEPER_PARAM.NUM];
	public	LockButton			e_OkLockButton = null;		// OKボタン
	public GameObject eTutorialBase = null;
	public GameObject eTutorialPointFocus = null;
	public GameObject eTutorialAdviceFocus = null;
	public UnityEngine.UI.Button eCloseButton = null;

	/// <summary>
	/// All three arrays are indexed by PLAYER_PARAM. This one holds base abilities, m_param holds
	/// bonus points already allocated plus any added here, and m_initParam holds m_param as it was
	/// when the window opened.
	/// </summary>
	int[]		m_curParam	= new int[(int)PLAYER_PARAM.NUM];
	int[]		m_param		= new int[(int)PLAYER_PARAM.NUM];
	int[]		m_initParam = new int[(int)PLAYER_PARAM.NUM];

	/// <summary>
	/// Unspent bonus points; m_prevPoint keeps the value at opening so the OK button can tell
	/// whether anything changed.
	/// </summary>
	int			m_point = 0;
	int			m_prevPoint = 0;
	/// <summary>
	/// Cap on base plus bonus for any single ability, read from game constants in SetPlayerParams.
	/// </summary>
	int			m_maxParam = 0;

	/// <summary>
	/// True when the player's data came from StockyardDataManager. It decides where Callback writes
	/// the saved footballer.
	/// </summary>
	bool		m_isStockYard = false;

	/// <summary>
	/// FP_NUM is both the field player ability count (12) and the value of SAVING, so keeper-only
	/// abilities take 12 to 16 and NUM is 17.
	/// </summary>
	public enum PLAYER_PARAM
	{
		SHOOT = 0,				// シュート
		HEAD,					// ヘディング
		CONTROL,				// キープ
		ASSIST,					// パス
		VISION,					// 視野
		DEFENSE,				// ブロック
		TACKLE,					// タックル
		KICK,					// キック
		KICK_ACCURACY,			// キック精度
		SPEED,					// スピード
		TOUGH,					// 当たり
		STAMINA,				// スタミナ
		FP_NUM,					// FP側アビリティ数
		SAVING = FP_NUM,		// セービング
		JUMP,					// ジャンプ
		POSITIONING,			// ポジショニング
		REACTION,				// リアクション
		COARCHING,				// コーチング
		NUM						// パラメータ数
	};

	/// <summary>
	/// Maps keeper row position to ability. TOUGH is shared with field players, and FP_NUM stands
	/// for SAVING because both equal 12.
	/// </summary>
	private static readonly PLAYER_PARAM[] KEEPER_LIST = new PLAYER_PARAM[(int)KEEPER_PARAM.NUM]
	{
		PLAYER_PARAM.TOUGH,		// 当たり
		PLAYER_PARAM.FP_NUM,	// セービング
		PLAYER_PARAM.JUMP,		// ジャンプ
		PLAYER_PARAM.POSITIONING,	// ポジショニング
		PLAYER_PARAM.REACTION,	// リアクション
		PLAYER_PARAM.COARCHING,	// コーチング
	};

	/// <summary>
	/// Positions of keeper rows in eGkParam and KEEPER_LIST, not ability indices.
	/// </summary>
	private enum KEEPER_PARAM
	{
		TOUGH = 0,
		SAVING,
		JUMP,
		POSITIONING,
		REACTION,
		COARCHING,
		NUM
	}

	/// <summary>
	/// Display label for each ability, in PLAYER_PARAM order, so the GK labels start at index 12.
	/// </summary>
	private static readonly PlayerInformationText.StatusLabel[] LABEL_LIST = new PlayerInformationText.StatusLabel[(int)PLAYER_PARAM.NUM]
	{
		PlayerInformationText.StatusLabel.FP_AGILTY,		// アジリティ
		PlayerInformationText.StatusLabel.FP_HEADER,		// ヘディング
		PlayerInformationText.StatusLabel.FP_CONTROL,		// コントロール
		PlayerInformationText.StatusLabel.FP_ASSIST,		// パス制度
		PlayerInformationText.StatusLabel.FP_VISION,		// 視野
		PlayerInformationText.StatusLabel.DEFENSE,			// ディフェンス
		PlayerInformationText.StatusLabel.FP_TACKLE,		// タックル
		PlayerInformationText.StatusLabel.FP_KICK_POWER,	// キック力
		PlayerInformationText.StatusLabel.FP_KICK_ACCURACY,	// キック精度
		PlayerInformationText.StatusLabel.FP_SPEED,			// スピード
		PlayerInformationText.StatusLabel.TOUGHNESS,		// タフネス
		PlayerInformationText.StatusLabel.STAMINA,			// スタミナ

		PlayerInformationText.StatusLabel.GK_SAVING,		// セービング
		PlayerInformationText.StatusLabel.GK_JUMP,			// ジャンプ
		PlayerInformationText.StatusLabel.GK_POSITIONING,	// ポジショニング
		PlayerInformationText.StatusLabel.GK_REACTION,		// リアクション
		PlayerInformationText.StatusLabel.GK_COARCHING		// コーチング
	};

	//---------------------------------------
	// 割り振りウィンドウを開く
	//---------------------------------------
	public static AllocateWindow InstantiateAllocateWindow()
	{
		// The new window is not initialised; the caller must still call Init before any row or
		// value is shown.
		GameObject go = Instantiate( Resources.Load(AllocatePrefabName) ) as GameObject;
		AllocateWindow profileWnd = go.GetComponent<AllocateWindow>();
		return profileWnd;
	}

	//---------------------------------------
	// 割り振りウィンドウ削除
	//---------------------------------------
	public static void DeleteAllocateWindow()
	{
		// Destroys the first AllocateWindow that FindObjectOfType returns, and does nothing when
		// none exists.
		AllocateWindow profileWnd = FindObjectOfType(typeof(AllocateWindow)) as AllocateWindow;
		if( profileWnd != null ) {
			GameObject.Destroy( profileWnd.gameObject );
		}
	}

	// 初期化
	public void Init( Player _player, CallBackEnd _cb )
	{
		// The callback is stored before SetPlayerParams, so it is in place before any close or
		// save can invoke it.
		m_callback = _cb;
		SetPlayerParams( _player );
	}

	void Start()
	{
		// Registers the window with the back button handler; OnDestroy removes it again.
		BackButtonManager.Instance.AddList(gameObject, false);

		TutorialInit();
	}


	void OnDestroy()
	{
		BackButtonManager.Instance.DeleteList( gameObject );
	}


	void Update()
	{
		TutorialProc();

		// The back button is processed only while no dialog is open, so it cannot close the window
		// from under a confirmation or tutorial dialog.
		if( DialogManager.mInstance.IsExistDialogAll == false ) {
			BackButtonManager.Instance.BackButtonProc( gameObject, OnClickClose );
		}
	}


	// プレイヤー情報設定
	public void SetPlayerParams( Player _player )
	{
		// Sets the cap, chooses field player or keeper rows by whether a FieldPlayer component
		// exists, loads values, builds the rows and locks OK until a point is moved.
		m_maxParam = GameConstantDataManager.Get( "MAX_FOOTBALLER_BONUS_POINT" ).intValue;
		m_player = _player;
		PlayerParameter.GetPlayerParameters( m_player, false );
		if(eAdvice != null){
			eAdvice.Init(m_player);
			eAdvice.SetCallBack(null);
			eAdvice.SetOnClickAdviceCallBack(null);
		}

		// フィールドプレイヤー or GK判定
		FieldPlayer fp = m_player.GetComponent<FieldPlayer>();
		bool isFieldPlayer = ( fp != null ) ? true : false;

		eFpBase.SetActive( isFieldPlayer );
		eGkBase.SetActive( !isFieldPlayer );

		// A stockyard entry takes precedence. Otherwise the owned-footballer table is read with
		// the club number as index, and the flag is cleared.
		m_isStockYard = true;
		var ownedData = StockyardDataManager.mInstance.Get( m_player.mNumberInTheClub );
		if( ownedData == null ) {
			ownedData = GameStateManager.mOwnedFootballerData.mValue[m_player.mNumberInTheClub];
			m_isStockYard = false;
		}

		// 能力値等初期化
		UpdateSelectPlayer( ownedData );

		if( isFieldPlayer ) {
			// StartCoroutine runs each setup loop up to its single yield at once, so the rows are
			// initialised before the OK lock and header lines below.
			StartCoroutine( setupFieldPlayer() );
		}
		else {
			StartCoroutine( setupGoalKeeper() );
		}

		// OKを押せなくする
		e_OkLockButton.mLocked = true;

		//	ここはアビリティ割振り前のポイント
		eHeader.SetPlayerParams( m_player );
	}

	//---------------------------------------
	// AllocateParam設定(FP)
	//---------------------------------------
	protected IEnumerator setupFieldPlayer()
	{
		// Each field row gets base and bonus values, the remaining points and its locked state,
		// and reports presses to OnClickUpDownButton.
		for( int i = (int)PLAYER_PARAM.SHOOT; i < eFpParam.Length; i++ ){
			string param_name = PlayerInformationText.GetText( LABEL_LIST[i] );
			if( eFpParam[i] != null ) {
				int param  = m_curParam[i] + m_param[i];
				// A row starts locked when base plus bonus already equals the cap, for example 45
				// plus 5 with a cap of 50.
				bool lock_flag = ( ( param == m_maxParam ) ? true : false );
				eFpParam[i].Init( (PLAYER_PARAM)i, false, param_name, m_curParam[i], m_param[i], m_player.mAllocatablePt, lock_flag, OnClickUpDownButton );
			}
		}
		yield return true;
	}

	//---------------------------------------
	// AllocateParam設定(GK)
	//---------------------------------------
	protected IEnumerator setupGoalKeeper()
	{
		GoalKeeper gk = m_player.GetComponent<GoalKeeper>();

		// Keeper rows are filled only when a GoalKeeper component is found.
		if( gk != false ) {
			for( int i = 0; i < eGkParam.Length; i++ ){
				// パラメータタイプ
				PLAYER_PARAM paramType = GetPLAYER_PARAM( (KEEPER_PARAM)i );
				int setType = (int)paramType;
				// パラメータ名
				string param_name = PlayerInformationText.GetText( LABEL_LIST[setType] );

				if( eGkParam[i] != null ) {
					int param  = m_curParam[setType] + m_param[setType];
					bool lock_flag = ( ( param == m_maxParam ) ? true : false );
					eGkParam[i].Init( paramType, true, param_name, m_curParam[setType], m_param[setType], m_player.mAllocatablePt, lock_flag, OnClickUpDownButton );
				}
			}
		}
		yield return true;
	}


	//---------------------------------------------
	// キーパーのパラメータ取得
	//---------------------------------------------
	private PLAYER_PARAM GetPLAYER_PARAM( KEEPER_PARAM _param )
	{
		// NUM is what is returned for a value outside the six keeper cases.
		PLAYER_PARAM type = PLAYER_PARAM.NUM;

		switch( _param ) {
		case KEEPER_PARAM.TOUGH:			// 当たり
		case KEEPER_PARAM.SAVING:			// セービング
		case KEEPER_PARAM.JUMP:				// ジャンプ
		case KEEPER_PARAM.POSITIONING:		// ポジショニング
		case KEEPER_PARAM.REACTION:		// リアクション
		case KEEPER_PARAM.COARCHING:		// コーチング
			type = KEEPER_LIST[(int)_param];
			break;
		}

		return type;
	}

	//---------------------------------------------
	// キーパー配列のインデックス取得
	//---------------------------------------------
	private int GetKeeperIndex( PLAYER_PARAM _param )
	{
		// Reverse of KEEPER_LIST: a keeper row position for an ability, or -1 if that ability has
		// no keeper row.
		for( int i = 0; i < KEEPER_LIST.Length; i++) {
			if( KEEPER_LIST[i] == _param ) return i;
		}
		return -1;
	}

	//---------------------------------------
	// 選択プレイヤーのアビリティ値設定
	//---------------------------------------
	public void UpdateSelectPlayer(OwnedFootballerData player)
	{
		// On null, nothing is loaded, so all values and points keep their previous contents.
		if( player == null ) return;

		// Numeric indices follow PLAYER_PARAM: 0 SHOOT (finish), 7 KICK, 12 SAVING, 16 COARCHING,
		// and so on.
		m_curParam[7]  = player.commonData.ability_kick_power;
		m_curParam[8]  = player.commonData.ability_kick_accuracy;
		m_curParam[1]  = player.commonData.ability_heading;
		m_curParam[9]  = player.commonData.ability_speed;
		m_curParam[10] = player.commonData.ability_toughness;
		m_curParam[0]  = player.commonData.ability_finish;
		m_curParam[3]  = player.commonData.ability_assist;
		m_curParam[2]  = player.commonData.ability_control;
		m_curParam[4]  = player.commonData.ability_vision;
		m_curParam[6]  = player.commonData.ability_tackle;
		m_curParam[5]  = player.commonData.ability_deffense;
		m_curParam[11]  = player.commonData.ability_stamina;
		m_curParam[13]  = player.commonData.ability_jump;
		m_curParam[12] = player.commonData.ability_saving;
		m_curParam[14] = player.commonData.ability_positioning;
		m_curParam[15] = player.commonData.ability_reaction;
		m_curParam[16] = player.commonData.ability_coaching;

		// 割振り済みのアビリティ値
		m_param[7] = player.ability_kick_power;
		m_param[8] = player.ability_kick_accuracy;
		m_param[1] = player.ability_heading;
		m_param[9] = player.ability_speed;
		m_param[10] = player.ability_toughness;
		m_param[0] = player.ability_finish;
		m_param[3] = player.ability_assist;
		m_param[2] = player.ability_control;
		m_param[4] = player.ability_vision;
		m_param[6] = player.ability_tackle;
		m_param[5] = player.ability_deffense;
		m_param[11] = player.ability_stamina;
		m_param[13] = player.ability_jump;
		m_param[12] = player.ability_saving;
		m_param[14] = player.ability_positioning;
		m_param[15] = player.ability_reaction;
		m_param[16] = player.ability_coaching;

		//==== 初期値保管（color変更用パラメータ等　保存用） =======
		for( int i=0; i<(int)PLAYER_PARAM.NUM; i++)
		{
			// This snapshot is both the floor for down presses and the base that SetNewParameter
			// subtracts.
			m_initParam[i] = m_param[i];
		}

		// Unspent bonus points at opening; up presses spend them and down presses refund them.
		m_point = player.ability_bonus_point;
		m_prevPoint = m_point;
	}

	//--------------------------------------------
	// 終了処理
	//--------------------------------------------
	void Exit()
	{
		// The back button entry is removed here as well as in OnDestroy.
		BackButtonManager.Instance.DeleteList( gameObject );
		Destroy( gameObject );
	}


	//--------------------------------------------
	// 戻るボタンクリックコールバック
	//--------------------------------------------
	public void OnClickClose()
	{
		Sound.PlayCancelSE();
		Exit();
		if( m_callback != null ) {
			// Null tells the caller that the window closed without saving.
			m_callback.Invoke( null );
		}
	}

	//--------------------------------------------
	//	キャンセルボタンクリックコールバック
	//--------------------------------------------
	public void OnClickCancelButton()
	{
		OnClickClose();
	}

	//--------------------------------------------
	// OKボタンクリックコールバック
	//--------------------------------------------
	public void OnClickDecideButton()
	{
		// Ignored while any dialog is open; a result of 1 in the confirmation starts the save.
		if( DialogManager.mInstance.IsExistDialogAll == false ) {
			Sound.PlayDecideSE();

			string dispText = "MSG_PLAYERLIST_D_STATUS_01";

			DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change(dispText),
														BaseDialog.ButtonType.YesNoClose,
														delegate ( Dialog dialog, int result ){
															if( result == 1 ) {
																// SetNewParameter sends, for all 17 abilities in
																// PLAYER_PARAM order, only the points added in this
																// window (m_param minus m_initParam), so bonuses
																// that were already saved are not sent again.
																SetNewParameter();
															}
														},
														true );
		}
	}

	/// <summary>
	/// 新しいパラメーターをサーバに送ります。
	/// </summary>
	private void SetNewParameter()
	{
		// ボーナスポイント割り振りAPI
		new Network.MessageAssignBonusPoints( Callback,
											(int)m_player.mNumberInTheClub,
											m_param[(int)PLAYER_PARAM.SHOOT] - m_initParam[(int)PLAYER_PARAM.SHOOT],
											m_param[(int)PLAYER_PARAM.HEAD] - m_initParam[(int)PLAYER_PARAM.HEAD],
											m_param[(int)PLAYER_PARAM.CONTROL] - m_initParam[(int)PLAYER_PARAM.CONTROL],
											m_param[(int)PLAYER_PARAM.ASSIST] - m_initParam[(int)PLAYER_PARAM.ASSIST],
											m_param[(int)PLAYER_PARAM.VISION] - m_initParam[(int)PLAYER_PARAM.VISION],
											m_param[(int)PLAYER_PARAM.DEFENSE] - m_initParam[(int)PLAYER_PARAM.DEFENSE],
											m_param[(int)PLAYER_PARAM.TACKLE] - m_initParam[(int)PLAYER_PARAM.TACKLE],
											m_param[(int)PLAYER_PARAM.KICK] - m_initParam[(int)PLAYER_PARAM.KICK],
											m_param[(int)PLAYER_PARAM.KICK_ACCURACY] - m_initParam[(int)PLAYER_PARAM.KICK_ACCURACY],
											m_param[(int)PLAYER_PARAM.SPEED] - m_initParam[(int)PLAYER_PARAM.SPEED],
											m_param[(int)PLAYER_PARAM.TOUGH] - m_initParam[(int)PLAYER_PARAM.TOUGH],
											m_param[(int)PLAYER_PARAM.STAMINA] - m_initParam[(int)PLAYER_PARAM.STAMINA],
											m_param[(int)PLAYER_PARAM.SAVING] - m_initParam[(int)PLAYER_PARAM.SAVING],
											m_param[(int)PLAYER_PARAM.JUMP] - m_initParam[(int)PLAYER_PARAM.JUMP],
											m_param[(int)PLAYER_PARAM.POSITIONING] - m_initParam[(int)PLAYER_PARAM.POSITIONING],
											m_param[(int)PLAYER_PARAM.REACTION] - m_initParam[(int)PLAYER_PARAM.REACTION],
											m_param[(int)PLAYER_PARAM.COARCHING] - m_initParam[(int)PLAYER_PARAM.COARCHING]
		).Send();
	}

	/// <summary>
	/// サーバからのレスポンスのコールバック
	/// </summary>
	private bool Callback( Core.NetworkMessage message )
	{
		// Handles the save response, returning true only when an AssignBonusPoints reply
		// succeeded.
		bool isSuccess = false;

		if( message.Api == Common.ApiType.AssignBonusPoints ) {
			Network.MessageAssignBonusPoints res = message as Network.MessageAssignBonusPoints;
			if( res != null ) {
				if( message.IsSuccess == true ) {
					OwnedFootballerData footballer = res.mOwnedFootballer;
					// The footballer goes back to the store it was read from in SetPlayerParams.
					if( m_isStockYard ) {
						StockyardDataManager.mInstance.Add( footballer );
					}
					else {
						GameStateManager.OverwriteOwnedFootballerData( footballer );
					}
					// The in-scene player, its field position and its team totals are refreshed
					// from the saved values before the caller hears about it.
					m_player.SetParameter( footballer );
					FieldPlayer fp = m_player as FieldPlayer;
					if( fp != null ) {
						fp.Positioning( false );
					}
					if( m_player.mHisTeam != null ) {
						m_player.mHisTeam.UpdateTheTotal();
					}

					if( m_callback != null ) {
						// The caller gets the updated player before Exit destroys this window.
						m_callback.Invoke( m_player ); 
					}
					isSuccess = true;

					Exit();

				}else{
					Network.StatusCode code = message.Status;
					switch(code){
						// These statuses close nothing and show nothing, so the window stays open
						// with its current values.
						case Network.StatusCode.INVALID_REQUEST_BODY:
						case Network.StatusCode.USER_FOOTBALLER_NOT_FOUND:
						case Network.StatusCode.NOT_ENOUGH_BONUS_POINT:
							break;
						case Network.StatusCode.LIMIT_BONUS_POINT:
							// Destroys this window and any open profile window without invoking
							// the callback.
							GameObject.Destroy(this.gameObject);

							// プレイヤープロフィールが表示されているなら、そちらも消す
							ProfileWindow.DeleteProfileWindow();

							break;
						default:
							// Any other failure shows a generic error dialog, and the window stays
							// open.
							DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change("MSG_PLAYERLIST_D_ERROR"), BaseDialog.ButtonType.Ok,
																		delegate ( Dialog dialog, int result ) {
																		},
																		true );

							break;
					}
				}
			}
		}

		return isSuccess;
	}

	//--------------------------------------------
	// 上下ボタンクリックコールバック
	//--------------------------------------------
	public void OnClickUpDownButton( PLAYER_PARAM _type, bool _keeper, bool _up )
	{
		// preValue holds the unspent points before this press, so the code further down can tell a
		// change away from zero.
		int  set_type = (int)_type;
		int preValue  = m_point;
		bool isChange = false;

		if( _up ) {
			// Up needs an unspent point and room under the cap. With base 40, bonus 5, cap 50 and
			// 3 points, one press gives bonus 6, total 46 and 2 points left.
			if( m_point > 0 && m_curParam[set_type] + m_param[set_type] < m_maxParam ) {
				m_point--;
				m_param[set_type]++;
				isChange = true;
				Sound.PlayDecideSE();
			}
		}else{
			// Down can remove only points added in this window, never bonuses that were already
			// saved.
			if( m_param[set_type] > m_initParam[set_type] ) {
				m_point++;
				m_param[set_type]--;
				isChange = true;
				Sound.PlayCancelSE();
			}
		}

		if( isChange ) {
			// The header total is recomputed from every ability of the player's role, not only the
			// changed one.
			eHeader.SetTotalPoint( calcTempTotalPoint() );
			AllocateParam param = null;
			if( _keeper ) {
				int keeper_index = GetKeeperIndex( _type );
				// An ability without a keeper row has nothing to refresh, so the method returns
				// before the remaining updates.
				if( keeper_index == -1 ) return;
				param = eGkParam[keeper_index];
			}
			else {
				param = eFpParam[set_type];
			}
			int param_value = m_curParam[set_type] + m_param[set_type];
			bool lock_flag  = ( ( param_value == m_maxParam ) ? true : false );
			// The changed row shows its new bonus and locks when it has just reached the cap.
			param.SetBonus( m_param[set_type], lock_flag );
			eHeader.SetAllocatePtText( m_point );

			// At zero points every row of the current role is locked against further up presses.
			if( m_point == 0 ) {
				// ポイントが0になったらロックをかける
				if( _keeper ) {
					for( int i=0; i<eGkParam.Length; i++){
						if( eGkParam[i] != null ) {
							eGkParam[i].LimitLock();
						}
					}
				}
				else {
					for( int i=0; i<eFpParam.Length; i++){
						if( eFpParam[i] != null ) {
							eFpParam[i].LimitLock();
						}
					}
				}
			}
			else {
				// Coming back from zero, every row is unlocked and locked again only if it sits at
				// the cap, undoing the LimitLock above.
				if( preValue == 0 ) {
					// ポイントが0から戻ったらロック解除
					if( _keeper ) {
						for( int i=0; i<eGkParam.Length; i++){
							if( eGkParam[i] != null ) {
								int id = (int)GetPLAYER_PARAM( (KEEPER_PARAM)i );
								int value = m_curParam[id] + m_param[id];
								bool keeper_lock = ( value == m_maxParam ? true : false );
								eGkParam[i].SetBonus( m_param[id], keeper_lock );
							}
						}
					}
					else {
						for( int i=0; i<eFpParam.Length; i++){
							if( eFpParam[i] != null ) {
								int value = m_curParam[i] + m_param[i];
								bool fp_lock = ( value == m_maxParam ? true : false );
								eFpParam[i].SetBonus( m_param[i], fp_lock );
							}
						}
					}
				}
			}

			// Down presses stop at the snapshot, so points can equal the opening value only when
			// no net change was made, and OK then stays locked.
			bool ok_lock = ( ( m_point == m_prevPoint )? true : false );
			e_OkLockButton.mLocked = ok_lock;
		}
	}


	//---------------------------
	//	アビリティ値算出
	//---------------------------	
	private int calcTempTotalPoint(){

		// This sums base plus bonus over the abilities of the player's role, as the header's total
		// that it replaces (a field player's twelve, a keeper's KEEPER_LIST).
		int pt=0;
		bool keeper = m_player.GetComponent<GoalKeeper>() != null;
		// For a keeper with toughness 30+2 and the five keeper abilities at 20+0, the total is 32
		// + 100 = 132.
		for( int i=0; i<(int)PLAYER_PARAM.NUM; i++){
			if( keeper ? System.Array.IndexOf( KEEPER_LIST, (PLAYER_PARAM)i ) < 0 : i >= (int)PLAYER_PARAM.FP_NUM ) continue;
			pt += m_curParam[i];
			pt += m_param[i];					
		}

		return pt;
	}

	/// <summary>
	/// チュートリアル初期化
	/// </summary>
	private void TutorialInit()
	{
		// The tutorial starts only when the coach-use flag is set and the coach description flag
		// is not. The close button stays disabled until MSG_END.
		m_is_tutorial = false;
		m_tutorial_seq = TutorialSeq.END;
		if(eTutorialBase != null){
			eTutorialBase.SetActive(false);
		}

		bool sceneFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_USE_COACH" );
		bool descriptionFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COACH_DESCRIPTION" );

		if( sceneFlag == true && descriptionFlag == false )
		{
			// チュートリアル条件クリアしている
			m_is_tutorial = true;
			m_tutorial_msg_cnt = 0;
			eCloseButton.enabled = false;
			m_tutorial_seq = TutorialSeq.START;
		}
	}
	
	/// <summary>
	/// Each message step opens a dialog and switches to MSG_WAIT; the dialog's callback picks the
	/// next step, so no dialog is reopened each frame.
	/// </summary>
	private enum TutorialSeq
	{
		NONE,
		START,
		MSG_DISP,
		MSG_DISP_2,
		MSG_DISP_3,
		MSG_WAIT,
		MSG_END,
		END
	}
	
	/// <summary>
	/// チュートリアル処理
	/// </summary>
	private void TutorialProc()
	{
		if( m_is_tutorial == false ){
			return;
		}
		
		switch( m_tutorial_seq )
		{
		case TutorialSeq.START:
		case TutorialSeq.MSG_DISP:
			{
				// START sets up the focus mask on the point area once, then falls through to
				// showing the first message.
				if( m_tutorial_seq == TutorialSeq.START ) {
					// ポイント
					TutorialManager mng = TutorialManager.GetInstance();
					mng.SetMask( eTutorialPointFocus );
					GameObject mask_object = mng.SetMaskObject( eTutorialPointFocus );
					mask_object.SetActive( true );
					m_tutorial_msg_cnt = 0;
					m_tutorial_seq = TutorialSeq.MSG_DISP;
				}
				
				// Message index 0 here, 1 in MSG_DISP_2 and 2 in MSG_DISP_3, since each dialog
				// callback increments the counter.
				string password_msg = tutorial_secretary_msg[m_tutorial_msg_cnt];
				password_msg = GameStateManager.GetAssistantMessage( password_msg );
				
				// 秘書からのアドバイス
				DialogManager.mInstance.CallSecretaryDialogClear(
					TextDataManager.Change("MSG_TOP_S_ADVICE"),
					password_msg,
					delegate(Dialog dialog, int result){
						m_tutorial_msg_cnt++;
						TutorialManager mng = TutorialManager.GetInstance();
						mng.EndButton();
						mng.EndMask();
						m_tutorial_seq = TutorialSeq.MSG_DISP_2;
					},
					true);
				m_tutorial_seq = TutorialSeq.MSG_WAIT;
			}
			break;
		case TutorialSeq.MSG_DISP_2:
			{
				// アドバイス
				TutorialManager mng = TutorialManager.GetInstance();
				// The second message moves the focus mask to the position advice area.
				mng.SetMask( eTutorialAdviceFocus );
				GameObject mask_object = mng.SetMaskObject( eTutorialAdviceFocus );
				mask_object.SetActive( true );
				
				string password_msg = tutorial_secretary_msg[m_tutorial_msg_cnt];
				password_msg = GameStateManager.GetAssistantMessage( password_msg );
				
				// 秘書からのアドバイス
				DialogManager.mInstance.CallSecretaryDialogClear(
					TextDataManager.Change("MSG_TOP_S_ADVICE"),
					password_msg,
					delegate(Dialog dialog, int result){
						m_tutorial_msg_cnt++;
						mng.EndButton();
						mng.EndMask();
						m_tutorial_seq = TutorialSeq.MSG_DISP_3;
					},
					false);
				m_tutorial_seq = TutorialSeq.MSG_WAIT;
			}
			break;
		case TutorialSeq.MSG_DISP_3:
			{
				// The third message opens without a focus mask.
				string password_msg = tutorial_secretary_msg[m_tutorial_msg_cnt];
				password_msg = GameStateManager.GetAssistantMessage( password_msg );
				
				// 秘書
				DialogManager.mInstance.CallSecretaryDialogClear(
					TextDataManager.Change("MSG_TOP_S_ADVICE"),
					password_msg,
					delegate(Dialog dialog, int result){
						m_tutorial_msg_cnt++;
						m_tutorial_seq = TutorialSeq.MSG_END;
					},
					false);
				m_tutorial_seq = TutorialSeq.MSG_WAIT;
			}
			break;
		case TutorialSeq.MSG_WAIT:
			break;
		case TutorialSeq.MSG_END:
			{
				// サーバーに送信するか
				bool sceneFlag = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_COACH_DESCRIPTION" );
				// The flag is set and sent only if still unset, so it is saved once. The close
				// button is then enabled again.
				if( sceneFlag == false )
				{
					SaveDataManager.Data.m_TutorialEventData.SetEventFlag("TUTORIAL_STATUS_COACH_DESCRIPTION");
					SaveDataManager.Data.m_TutorialEventData.SendUserSaveData();
				}
				
				m_is_tutorial = false;
				
				eCloseButton.enabled = true;
				m_tutorial_seq = TutorialSeq.END;
			}
			break;
		case TutorialSeq.END:
			break;
		}


		return;
	}
}
