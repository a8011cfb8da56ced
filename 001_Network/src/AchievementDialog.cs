/*
 * Runs a Unity dialog that lists the player's achievements in two tabs, not yet received and
 * received, and lets the player claim rewards. A state machine stepped once per frame by Update
 * fetches the user's achievement data, builds both sorted id lists and then stays in MAIN, where
 * button clicks only set flags that ProcMain acts on in the next frame. A claim may first report
 * progress to the external achievement service, then sends the claim request. Its callback builds
 * a result message, shows chained dialogs and returns to NETWORK_START, so the lists are fetched
 * again. A tutorial sequence runs alongside, locking the buttons until the first reward is claimed
 * and then showing a series of secretary messages.
 */
using AI;
using Network;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class AchievementDialog : Dialog
{
	/// <summary>
	/// Follow-up notices, such as capacity-over messages, filled by getAwardDialogString and shown
	/// one at a time by SetAwardResultAddMessage after the main reward dialog. Each notice is
	/// removed when its dialog closes.
	/// </summary>
	private List<string> m_getAwardSubStringList = new List<string>();
	public static int GET_ACHIEVEMENT_C_LICENCE;
	public static int GET_ACHIEVEMENT_B_LICENCE;

	public static int GAMECENTER_CHECK_BORDER;

	/// <summary>
	/// The values also serve as toggle indexes: UNGET is 0 and ALREADY is 1, matching the two slots
	/// that ChangeAllToggle walks.
	/// </summary>
	public enum ListType
	{
		UNGET,
		ALREADY,
		All,
		NONE,
	}

	/// <summary>
	/// Order matters. Update's range test treats MAIN, RESULT_WAIT and CLOSE, which sit between
	/// MAIN and END, as the states where the back button and close requests are handled.
	/// </summary>
	private enum State
	{
		INIT,
		NETWORK_START,
		NETWORK_WAIT,
		NETWORK_WAIT2,
		MAIN,
		RESULT_WAIT,
		CLOSE,
		END,
	}

	/// <summary>
	/// MSG_WAIT is a holding step while a secretary dialog is open. The dialog's close callback
	/// chooses the next step.
	/// </summary>
	private enum TutorialSeq
	{
		NONE,
		START_MSG,
		MSG_WAIT,
		GET_ACHIEVEMENT,
		OPEN_MSG,
		OUT_MSG,
		END,
	}

	/// <summary>
	/// List view for ListType.UNGET. Its buttons report the chosen achievement id through
	/// clickAchievementButton, which OnEnable registers.
	/// </summary>
	public AchievementPanelList e_UngetPanelList;
	public AchievementPanelList e_AlreadyPanelList;

	public Text e_TitleText;
	public Toggle[] e_ToggleObj;
	public LabelToggle[] e_LabelToggle;
	public GameObject e_PageObj;
	public GameObject e_GameCenterButton;
	public Text e_GameCenterOffTextIos;
	public Text e_GameCenterOnTextIos;
	public Text e_GameCenterOffTextAndroid;
	public Text e_GameCenterOnTextAndroid;
	public GameObject e_GameCenterPadObj;
	public ScrollRect e_UngetScrollRect;

	//ゲームセンターのログイン状態(is_enable)
	public bool e_gamecenter_flag = false;
	/// <summary>
	/// Handed to TutorialManager as the mask object once the first tutorial message closes.
	/// </summary>
	public GameObject e_TutorialTapCursor;

	private State m_state = State.INIT;
	private int m_DispListNo = 0;	//実行中のリストのタイプ

	//ダイアログ戻り値
	private int m_Result;
	/// <summary>
	/// Set by ClickCloseButton. Update calls Finish while this stays true and the state is MAIN or
	/// RESULT_WAIT.
	/// </summary>
	private bool m_is_close = false;

	/// <summary>
	/// These tab flags also mark the current tab. After a fetch, the flag of the shown tab is true,
	/// so clicking that tab again is ignored. Example: on UNGET, clicking ALREADY sets the ALREADY
	/// flag, ProcMain switches tabs and clears the UNGET flag, and from then on further ALREADY
	/// clicks are ignored.
	/// </summary>
	private bool m_is_unget_changelist = false;
	private bool m_is_already_changelist = false;
	/// <summary>
	/// Set by clickGameCenterButton and cleared by ProcMain in the next frame, so it allows at most
	/// one click per frame.
	/// </summary>
	private bool m_is_gamecenter = false;

	/// <summary>
	/// Login state the button currently shows. SetEnableGameCenterButton compares against it and
	/// skips the update when nothing has changed.
	/// </summary>
	private bool m_gamecenter_checkflag;
	/// <summary>
	/// Frame counter: ProcMain rechecks the external login once every 30 frames while in MAIN.
	/// </summary>
	private int m_gamecenter_check_count = 0;

	//ミッションListに表示させる順番用
	private List<int> m_UngetList = new List<int>();
	//受け取り済み実績List
	private List<int> m_AlreadyList = new List<int>();

	/// <summary>
	/// Claim request from clickAchievementButton, together with m_get_achievement_id. ProcMain
	/// sends it and clears it.
	/// </summary>
	private bool m_is_achievementaward = false;
	private int m_get_achievement_id;
	/// <summary>
	/// Set only by a successful fetch callback, and polled by ProcNetworkWait.
	/// </summary>
	private bool m_is_message_get_list;
	/// <summary>
	/// Set only by a successful claim callback. The tutorial's GET_ACHIEVEMENT step polls it.
	/// </summary>
	private bool m_is_message_receive_award;

	//報酬の結果メッセージテーブル
	private readonly string[] m_result_msg = new string[]{
		"MSG_ACHIEVEMENT_D_GETITEM",			//報酬ゲット
		"MSG_ACHIEVEMENT_D_GETPLAYER",			//選手ゲット
		"MSG_ACHIEVEMENT_D_GETPLAYER",			//選手ゲット
		"MSG_ACHIEVEMENT_D_GETPLAYER",			//選手ゲット
		"MSG_ACHIEVEMENT_D_GETPLAYER",			//選手ゲット
		"MSG_ACHIEVEMENT_D_GETITEM",			//アイテムゲット
		"MSG_ACHIEVEMENT_D_ITEMFULL",			//マネー上限
		"MSG_ACHIEVEMENT_D_ITEMFULL",			//ポイント上限
		"MSG_ACHIEVEMENT_D_GETITEM",			//MAX値変換アイテム
		"MSG_ACHIEVEMENT_D_GETTITLE",			//称号取得
		"MSG_ACHIEVEMENT_D_GETITEM",                   //フォーメーション
	};

	/// <summary>
	/// Loop index used by getAwardDialogString.
	/// </summary>
	private int m_result_cnt = 0;
	/// <summary>
	/// Rewards from the last successful claim, read by getAwardDialogString.
	/// </summary>
	List<GetItem> m_AwardResults;
	/// <summary>
	/// Last fetch response. The callback stores it even when the request failed.
	/// SetupAchievementList and both lookup methods read it.
	/// </summary>
	private MessageGetUserAchievements m_GetUserAchievement = null;

	//チュートリアル用
	private bool m_is_tutorial = true;
	/// <summary>
	/// While this is true during the tutorial, the tab, reward and external-service buttons ignore
	/// clicks.
	/// </summary>
	private bool m_tutorial_lock = false;
	/// <summary>
	/// Index into tutorial_open_function for the OPEN_MSG loop.
	/// </summary>
	private int m_tutorial_msg_sub = 0;

	//チュートリアル用セリフ(モブ)
	private static readonly string[] tutorial_secretary_msg1 = new string[]{
		"MSG_TUTORIAL_S_SECRETARY00510"
	};

	//チュートリアル用セリフ(モブ)
	private static readonly string[] tutorial_secretary_msg2 = new string[]{
		"MSG_TUTORIAL_S_SECRETARY00520"
	};

	/// <summary>
	/// TutorialCheck overwrites this in ProcInit.
	/// </summary>
	private TutorialSeq m_tutorial_seq = TutorialSeq.START_MSG;

	/// <summary>
	/// OPEN_MSG shows one secretary dialog per entry, inserting that entry's text into the
	/// assistant message.
	/// </summary>
	private static readonly string[] tutorial_open_function = new string[]{
		"MSG_TOP_MENU_T_DAILY_TRAINING",
		"MSG_TOP_MENU_T_SHOP",
		"MSG_TOP_MENU_T_MEDAL_EXCHANGE",
		"MSG_TOP_MENU_T_TEACHER_DISCIPLE",
		"MSG_TOP_MENU_T_TRADE",
	};

	/*
	 * アダプタ関数郡
	 */
	public void Awake()
	{
		string text_id = "";
		if( null != e_TitleText ) {
			text_id = "MSG_ACHIEVEMENT_T_TITLE";
			text_id = TextDataManager.Change( text_id );
			e_TitleText.text = text_id;
		}
		// Slots 0 and 1 are indexed before the null checks, so the array needs at least two
		// entries.
		if( null != e_LabelToggle[0] && null != e_LabelToggle[0].view ) {
			text_id = "MSG_ACHIEVEMENT_B_NOTACHIEVE";
			text_id = TextDataManager.Change( text_id );
			e_LabelToggle[0].view.text = text_id;
		}
		if( null != e_LabelToggle[1] && null != e_LabelToggle[1].view ) {
			text_id = "MSG_ACHIEVEMENT_B_GOT";
			text_id = TextDataManager.Change( text_id );
			e_LabelToggle[1].view.text = text_id;
		}

		// Both Android texts get the same string. Only their visibility depends on the login state
		// read here.
		bool gamecenter_login = ExternalAchievementManager.GetIsLogin();
		text_id = TextDataManager.Change( "MSG_ACHIEVEMENT_B_ANDROID" );
		if( null != e_GameCenterPadObj ) { //GameCenterパッドは常時表示
			e_GameCenterPadObj.SetActive( true );
		}
		if( null != e_GameCenterOffTextAndroid ) { //GameCenter未ログイン
			e_GameCenterOffTextAndroid.gameObject.SetActive( !gamecenter_login );
			e_GameCenterOffTextAndroid.text = text_id;
		}
		if( null != e_GameCenterOnTextAndroid ) { //GameCenterログイン済み
			e_GameCenterOnTextAndroid.gameObject.SetActive( gamecenter_login );
			e_GameCenterOnTextAndroid.text = text_id;
		}

		//アイコンは非表示
		if( null != e_GameCenterOffTextIos ) { //GameCenter未ログイン
			e_GameCenterOffTextIos.gameObject.SetActive( false );
		}
		if( null != e_GameCenterOnTextIos ) { //GameCenterログイン済み
			e_GameCenterOnTextIos.gameObject.SetActive( false );
		}

		// When the save data records an earlier external login, Awake signs in again. The result
		// arrives later through the callback, which sets e_gamecenter_flag, and ProcMain then
		// pushes that value to the button.
		if( SaveDataManager.Data.m_IsExternalAchievementLogin == true ) {
			if( ExternalAchievementManager.GetIsLogin() == false ) {
				ExternalAchievementManager.SignIn( ( bool value ) => {
					ExternalAchievementManager.ProcessAuthenticate( value );
					e_gamecenter_flag = value;
				} );
			}
			else {
				e_gamecenter_flag = true;
			}
		}
	}

	//初期化.
	private void OnEnable()
	{
		// Lets the unget panels report the clicked achievement id.
		e_UngetPanelList.SetSelectAchievementCallback( clickAchievementButton );
		e_UngetPanelList.SetSelectAchievementCallback( clickAchievementButton );

		// Each master table is loaded only when it is empty. OnDestroy resets these tables, so
		// reopening the dialog loads them again.
		if( DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Count == 0 ) {
			DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Instance.Load( -1 );
		}
		if( DataBase.ManagerBase<NickNameDataManager, NickNameData>.Count == 0 ) {
			DataBase.ManagerBase<NickNameDataManager, NickNameData>.Instance.Load( -1 );
		}
		if( DataBase.ManagerBase<ExternalAchievementsDataManager, ExternalAchievementsData>.Count == 0 ) {
			DataBase.ManagerBase<ExternalAchievementsDataManager, ExternalAchievementsData>.Instance.Load( -1 );
		}

		// Restarting the state machine on every enable means the lists are fetched again each time
		// the dialog opens.
		m_state = State.INIT;
	}

	//各種解放.
	private void OnDestroy()
	{
		// Releases the tables loaded in OnEnable, and only touches managers whose instance exists.
		if( DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.IsExistInstance ) {
			DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Instance.Reset();
		}
		if( DataBase.ManagerBase<NickNameDataManager, NickNameData>.IsExistInstance ) {
			DataBase.ManagerBase<NickNameDataManager, NickNameData>.Instance.Reset();
		}
		if( DataBase.ManagerBase<ExternalAchievementsDataManager, ExternalAchievementsData>.IsExistInstance ) {
			DataBase.ManagerBase<ExternalAchievementsDataManager, ExternalAchievementsData>.Instance.Reset();
		}
	}

	/*
	 * クリック関数郡
	 */
	//閉じる.
	public void ClickCloseButton()
	{
		// Closing is blocked for the whole tutorial, whether or not it is locked.
		if( m_is_tutorial == true ) {
			return;
		}
		if( m_is_close == true ) {
			return;
		}
		// This only records the request. Update performs the close by calling Finish.
		m_is_close = true;
		m_Result = (int)BaseDialog.Result.Close;
		Sound.PlayCancelSE();
	}

	//近日表示リスト切り替えボタン.
	public void clickUngetListButton()
	{
		if( m_is_tutorial == true && m_tutorial_lock == true ) {
			return;
		}
		// See the tab flag note: the flag stays true while its tab is shown, so repeat clicks do
		// nothing.
		if( m_state != State.MAIN || m_is_unget_changelist == true ) {
			return;
		}
		m_is_unget_changelist = true;
		Sound.PlayDecideSE();
	}

	//取得済リスト切り替えボタン.
	public void clickAlreadyListButton()
	{
		if( m_is_tutorial == true && m_tutorial_lock == true ) {
			return;
		}
		if( m_state != State.MAIN || m_is_already_changelist == true ) {
			return;
		}
		m_is_already_changelist = true;
		Sound.PlayDecideSE();
	}

	//報酬釦.
	public void clickAchievementButton( int _id )
	{
		if( m_is_tutorial == true && m_tutorial_lock == true ) {
			return;
		}
		if( m_state != State.MAIN || m_is_achievementaward == true ) {
			return;
		}
		// The id is stored here, and ProcMain sends the claim in the next frame.
		m_get_achievement_id = _id;
		m_is_achievementaward = true;
		Sound.PlayDecideSE();
	}

	//ゲームセンター釦.
	public void clickGameCenterButton()
	{
		if( m_is_tutorial == true && m_tutorial_lock == true ) {
			return;
		}
		if( m_state != State.MAIN || m_is_gamecenter == true ) {
			return;
		}

		// When logged in, this opens the service's achievement screen. Otherwise it starts
		// sign-in, and the callback updates e_gamecenter_flag.
		if( ExternalAchievementManager.GetIsLogin() == true ) {
			ExternalAchievementManager.ShowAchievementUI();
		}
		else {
			ExternalAchievementManager.SignIn( ( bool value ) => {
				ExternalAchievementManager.ProcessAuthenticate( value );
				e_gamecenter_flag = value;
			} );
		}
		m_is_gamecenter = true;
		Sound.PlayDecideSE();
	}

	/*
	 * 通信関数郡
	 */
	//アチーブメント情報取得リクエスト送信
	private void SendMessageGetUserAchievements()
	{
		// Cleared before sending, so ProcNetworkWait waits for this response rather than an
		// earlier one.
		m_is_message_get_list = false;

		MessageGetUserAchievements mess = new MessageGetUserAchievements( CallbackMessageGetUserAchievements );
		mess.Send();
	}

	private bool CallbackMessageGetUserAchievements( Core.NetworkMessage message )
	{
		MessageGetUserAchievements mess = (MessageGetUserAchievements)message;
		// Stored before the success check, so a failed response also replaces the previous data.
		m_GetUserAchievement = mess;

		if( mess.IsSuccess == true ) {
			m_is_message_get_list = true;
			return true;
		}
		return false;
	}

	//アチーブメント報酬受取リクエスト送信.
	private void SendMessageReceiveAchievementAward( int achievement_id )
	{
		// Cleared so the tutorial's GET_ACHIEVEMENT step waits for this particular claim.
		m_is_message_receive_award = false;

		// Path with the external service: when logged in and the achievement maps to an external
		// id, mark it complete there, reload the service's achievements, and then send the claim.
		// The claim carries the external id only if the service lists it as completed; otherwise
		// it carries null.
		if( ExternalAchievementManager.GetIsLogin() == true ) {
			ExternalAchievementsData externalAchievementsData = ExternalAchievementsDataManager.GetWithAchievementsId( achievement_id );

			if( externalAchievementsData != null ) {
				string externalAchievementId = externalAchievementsData.external_name;

				// The claim is sent from inside LoadAchievements, which runs only when
				// ReportProgress reports success.
				ExternalAchievementManager.ReportProgress( externalAchievementId, true, ( bool value ) => {
					if( value ) {
						ExternalAchievementManager.LoadAchievements( ( IAchievement[] array ) => {
							foreach( IAchievement achievement in array ) {
								if( achievement.id.Equals( externalAchievementId ) && achievement.completed ) {
									MessageReceiveAchievementAward mess = new MessageReceiveAchievementAward( CallbackMessageReceiveAchievementAward,
																											  achievement_id,
																											  externalAchievementId );
									mess.Send();
									return;
								}
							}
							MessageReceiveAchievementAward mess2 = new MessageReceiveAchievementAward( CallbackMessageReceiveAchievementAward,
																									   achievement_id,
																									   null );
							mess2.Send();
						} );
					}
				} );
				// Returns here because the claim is sent later from the nested callbacks.
				return;
			}
		}

		// Not logged in, or no external mapping: the claim is sent directly with a null external
		// id.
		MessageReceiveAchievementAward mess3 = new MessageReceiveAchievementAward( CallbackMessageReceiveAchievementAward,
																				   achievement_id,
																				   null );
		mess3.Send();
	}

	private bool CallbackMessageReceiveAchievementAward( Core.NetworkMessage message )
	{
		MessageReceiveAchievementAward mess = (MessageReceiveAchievementAward)message;

		if( mess.IsSuccess == true ) {
			m_is_message_receive_award = true;

			m_AwardResults = mess.mAwardResults;
			// Received footballers are keyed by id and merged into the owned footballer data.
			if( mess.mUserFootballers != null && mess.mUserFootballers.Count > 0 ) {
				var footballers = mess.mUserFootballers;
				var dict = footballers.ToDictionary( data => data.id, data => data );
				GameStateManager.mOwnedFootballerData.UpdateData( dict );
			}
			GameStateManager.UpdateTeamData( mess.mUserTeams );//選手編集結果への反映とリーダーチームの設定

			// Builds the main message and refills m_getAwardSubStringList with follow-up notices.
			string message_txt = getAwardDialogString();

			// When OK is pressed, the dialog either fetches the lists again right away or starts
			// the follow-up notice chain.
			DialogManager.mInstance.CallAppliDialogBase( message_txt, BaseDialog.ButtonType.Ok,
				( Dialog dialog, int result ) => {
					if( m_getAwardSubStringList.Count == 0 ) {
						m_state = State.NETWORK_START;
					}
					else {
						SetAwardResultAddMessage();
					}
				}, true, null, false );

			// RESULT_WAIT stops Update from acting until the dialog callbacks move the state to
			// NETWORK_START.
			m_state = State.RESULT_WAIT;

			return true;
		}

		// Failure handling: REQUIREMENTS_NOT_ACHIEVED shows an error with the status code inserted
		// and closes the dialog after OK. ALREADY_RECEIVED just returns to MAIN. Any other status
		// leaves the state unchanged.
		var status = mess.Status;

		string message_id2 = string.Empty;

		switch( status ) {
			case StatusCode.REQUIREMENTS_NOT_ACHIEVED:
				m_state = State.MAIN;

				message_id2 = TextDataManager.Change( "MSG_ERROR_62" );
				message_id2 = StringUtility.Format( message_id2, (int)status );
				DialogManager.mInstance.CallAppliDialogError( message_id2, BaseDialog.ButtonType.Ok,
					( Dialog dialog, int result ) => {
						m_state = State.CLOSE;
					}, status, true, null );

				return true;

			case StatusCode.ALREADY_RECEIVED:
				m_state = State.MAIN;
				break;
		}


		return false;
	}

	/// <summary>
	/// Runs itself again through dialog callbacks, showing the first notice and removing it when
	/// the dialog closes. Example: two notices give two OK dialogs and then NETWORK_START.
	/// </summary>
	void SetAwardResultAddMessage()
	{
		if( m_getAwardSubStringList.Count > 0 ) {
			DialogManager.mInstance.CallAppliDialogBase( m_getAwardSubStringList[0], BaseDialog.ButtonType.Ok,
				( Dialog dialog, int result ) => {
					m_getAwardSubStringList.RemoveAt( 0 );
					SetAwardResultAddMessage();
				}, true, null, false );
		}
		else {
			m_state = State.NETWORK_START;
		}
	}

	void Update()
	{
		// Exactly one state step runs per frame.
		switch( m_state ) {
			case State.INIT:
				ProcInit();
				break;
			case State.NETWORK_START:
				ProcNetworkStart();
				break;
			case State.NETWORK_WAIT:
				ProcNetworkWait();
				break;
			case State.NETWORK_WAIT2:
				ProcNetworkWait2();
				break;
			case State.MAIN:
				ProcMain();
				break;
			case State.RESULT_WAIT:
				//処理なし
				break;
			// CLOSE finishes with the Close result. The return skips the back button and tutorial
			// handling for this frame, and END does nothing afterwards.
			case State.CLOSE:
				m_state = State.END;
				m_is_close = false;
				m_Result = (int)BaseDialog.Result.Close;
				Finish( m_Result );
				return;
		}

		// Because CLOSE returns earlier, this range only covers MAIN and RESULT_WAIT.
		if( State.MAIN <= m_state && State.END > m_state ) {
			BackButtonManager.Instance.BackButtonProc( this.gameObject, ClickCloseButton );
		}

		//クローズ要求から閉じられるまでの間の処理＋クローズ処理.
		if( State.MAIN <= m_state && State.END > m_state ) {
			//閉じるリクエストが来たら閉じる.
			if( m_is_close == true ) {
				Finish( m_Result );
			}
		}

		//チュートリアル処理
		ProcTutorial();
	}

	/*
	 *  ステートプロシージャ
	 */
	//初期化処理.
	private void ProcInit()
	{
		// The dialog always opens on the UNGET tab.
		m_DispListNo = (int)ListType.UNGET;
		ChangeAllToggle( m_DispListNo );

		ResetGameCenterButton();

		// Must run before the first fetch, because SetupAchievementList reads m_is_tutorial.
		TutorialCheck();

		m_state = State.NETWORK_START;
	}

	//ネットワーク初めての処理.
	void ProcNetworkStart()
	{
		SendMessageGetUserAchievements();

		m_state = State.NETWORK_WAIT;
	}

	//ネットワーク１：ばってん情報GETまち.
	void ProcNetworkWait()
	{
		// Only a successful fetch moves on. A failed fetch leaves the state here.
		if( m_is_message_get_list == true ) {

			// The loading circle is turned on here and turned off in ProcNetworkWait2 in the next
			// frame.
			GameStateManager.GetInstance().SetLoadingCircle( true, true );
			m_state = State.NETWORK_WAIT2;

		}
	}

	//ネットワーク２：ばってん情報取得完了まち.
	void ProcNetworkWait2()
	{
		// Only the UNGET panel is filled here. The ALREADY panel is filled when ProcMain switches
		// to that tab.
		SetupAchievementList();
		UpdateAchievementList( 0 );

		ChangeDispAchievementList( m_DispListNo );

		// Resets the tab flags so that only the flag of the shown tab is true.
		bool work_bool = ( (int)m_DispListNo == (int)ListType.UNGET ) ? true : false;
		m_is_unget_changelist = work_bool;
		m_is_already_changelist = !work_bool;
		m_is_achievementaward = false;
		m_is_gamecenter = false;

		GameStateManager.GetInstance().SetLoadingCircle( false, true );

		m_state = State.MAIN;
	}

	//メイン.
	void ProcMain()
	{
		// Each branch switches tabs only when the other tab is shown, then clears the other tab's
		// flag so it can be clicked again.
		if( m_is_unget_changelist == true ) {
			if( m_DispListNo == (int)ListType.ALREADY ) {
				m_DispListNo = (int)ListType.UNGET;
				ChangeDispAchievementList( m_DispListNo );
				ChangeAllToggle( m_DispListNo );
				m_is_already_changelist = false;
			}
		}
		if( m_is_already_changelist == true ) {
			if( m_DispListNo == (int)ListType.UNGET ) {
				m_DispListNo = (int)ListType.ALREADY;
				ChangeDispAchievementList( m_DispListNo );
				UpdateAchievementList( m_DispListNo );
				ChangeAllToggle( m_DispListNo );
				m_is_unget_changelist = false;
			}
		}
		if( m_is_achievementaward == true ) {

			// The claim is sent once. The flag is cleared right after, and clicks are accepted
			// again while the request is pending.
			SendMessageReceiveAchievementAward( m_get_achievement_id );

			m_is_achievementaward = false;
		}

		if( true == m_is_gamecenter ) {
			m_is_gamecenter = false;
		}
		// Every 30 frames: if the button shows logged in but the service reports not logged in,
		// the flag is cleared and the logout is passed on.
		m_gamecenter_check_count++;
		if( m_gamecenter_check_count >= 30 ) {
			if( m_gamecenter_checkflag == true ) {
				if( ExternalAchievementManager.GetIsLogin() == false ) {
					e_gamecenter_flag = false;
					ExternalAchievementManager.ProcessAuthenticate( false );
				}
			}
			m_gamecenter_check_count = 0;
		}

		// Called every frame. SetEnableGameCenterButton skips the work when the value has not
		// changed.
		SetEnableGameCenterButton( e_gamecenter_flag );
	}

	string getAwardDialogString()
	{
		// Cleared so that only notices from this claim are queued.
		m_getAwardSubStringList.Clear();

		string text = TextDataManager.Change( "MSG_ACHIEVEMENT_D_MISSIONCLEAR" );
		string achievement_text = string.Empty;
		string title_text = string.Empty;
		string player_text = string.Empty;
		string item_text = string.Empty;
		string selectname_text = string.Empty;

		var data1 = DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Get( m_get_achievement_id );
		if( data1 != null ) {
			achievement_text = data1.name;
		}

		// Header line: the mission-clear text formatted with the achievement's name, or with an
		// empty name when the table has no entry.
		text = StringUtility.Format( text, achievement_text );
		text += "\n";


		if( m_AwardResults != null ) {
			// Each reward appends a line to one of three buckets. The final text is titles, then
			// players, then items, whatever the order of the rewards.
			for( m_result_cnt = 0; m_result_cnt < m_AwardResults.Count; ++m_result_cnt ) {
				var p = m_AwardResults[m_result_cnt];

				selectname_text = m_result_msg[p.get_result];
				selectname_text = TextDataManager.Change( selectname_text );

				var sub_type = (GetItem.SendType)p.get_result;

				switch( sub_type ) {
					case GetItem.SendType.PLAYER_FRAME:
					case GetItem.SendType.STOCK_YARD:
					case GetItem.SendType.PRESENT_BOX_FOR_STOCK_YARD_OVER:
					case GetItem.SendType.PRESENT_BOX_FOR_DUPLICATION_PLAYER:
					{
							// target_type 1 carries the footballer id directly, and 3 is resolved
							// through the MaxFootballer table. Any other type breaks out of the
							// switch, so the reward adds no line.
							int pc_footballer_id = 0;

							//生選手
							if( p.target_type == 1 ) {
								pc_footballer_id = p.target_value;
							}
							//MAX値変換された選手
							else if( p.target_type == 3 ) {
								if( DataBase.ManagerBase<MaxFootballerDataManager, MaxFootballerData>.Count == 0 ) {
									DataBase.ManagerBase<MaxFootballerDataManager, MaxFootballerData>.Instance.Load( -1 );
								}
								var data2 = MaxFootballerDataManager.Get( p.target_value );
								if( data2 != null ) {
									pc_footballer_id = data2.pc_footballer_id;
								}
							}
							else {
								break;
							}

							var data3 = DataBase.ManagerBase<PcFootballerDataManager, PcFootballerData>.Get( pc_footballer_id );
							if( data3 != null ) {
								player_text += "\n";

								// With a specialty name, the line is formatted with specialty,
								// name and year. Otherwise it falls back to the plain player-name
								// format, which has no specialty.
								var data4 = DataBase.ManagerBase<PcFootballerSpecialtiesDataManager, PcFootballerSpecialtiesData>.Get( data3.other_pc_footballers_specialty_id );
								string specialty_text = string.Empty;
								// achievement_text is reused here as the notice buffer. It is
								// reset for each player, so an empty value means no notice.
								achievement_text = string.Empty;
								if( data4 != null && data4.name != null ) {
									specialty_text = data4.name;
									player_text += StringUtility.Format( selectname_text,
																				specialty_text,
																				data3.name,
																				data3.playing_year );

									// A player sent to the present box because the stock yard was
									// over capacity also queues a follow-up notice.
									if( sub_type == GetItem.SendType.PRESENT_BOX_FOR_STOCK_YARD_OVER ) {
										achievement_text = TextDataManager.Change( "MSG_ACHIEVEMENT_D_PLAYERFULL" );
										achievement_text = StringUtility.Format( achievement_text,
																							specialty_text,
																							data3.name,
																							data3.playing_year );
									}
								}
								else {
									selectname_text = TextDataManager.Change( "MSG_COMMON_T_PLAYERNAME" );
									player_text += StringUtility.Format( selectname_text,
																				data3.name,
																				data3.playing_year );
									if( sub_type == GetItem.SendType.PRESENT_BOX_FOR_STOCK_YARD_OVER ) {
										achievement_text = TextDataManager.Change( "MSG_ACHIEVEMENT_D_PLAYERFULL_NOSP" );
										achievement_text = StringUtility.Format( achievement_text,
																							data3.name,
																							data3.playing_year );
									}
								}
								if( !string.IsNullOrEmpty( achievement_text ) ) {
									m_getAwardSubStringList.Add( achievement_text );
								}
							}
						}
						break;
					case GetItem.SendType.POSSESSION_ITEM:
					case GetItem.SendType.PRESENT_BOX_FOR_POSSESSION_ITEM_OVER:
					case GetItem.SendType.PRESENT_BOX_FOR_BONUS_ITEM:
					case GetItem.SendType.ADD_TO_POINT:

						//マネーやポイントなど
						if( p.target_type == 2 ) {
							var data5 = DataBase.ManagerBase<ItemDataManager, ItemData>.Get( p.target_value );
							if( data5 != null ) {
								item_text += "\n";
								item_text += StringUtility.Format( selectname_text,
																			data5.name,
																			p.cnt );
								// Rewards that went to the present box because of an item limit or
								// as a bonus item also queue a capacity notice.
								if( sub_type == GetItem.SendType.PRESENT_BOX_FOR_POSSESSION_ITEM_OVER ||
									sub_type == GetItem.SendType.PRESENT_BOX_FOR_BONUS_ITEM ) {
									string over_text = TextDataManager.Change( "MSG_ACHIEVEMENT_D_ITEMFULL" );
									over_text = StringUtility.Format( over_text, data5.name, p.cnt );
									m_getAwardSubStringList.Add( over_text );
								}
							}
						}
						break;
					case GetItem.SendType.GET_TITLE:

						//称号
						if( p.target_type == 4 ) {
							int nickname_id = p.target_value;
							var data6 = NickNameDataManager.Get( nickname_id );
							if( data6 != null ) {
								title_text += "\n";
								title_text += StringUtility.Format( selectname_text, data6.text );
							}
						}
						break;
					// Formation rewards add no text.
					case GetItem.SendType.GET_FOMATION:
						break;

				}
			}
		}

		text += title_text;
		text += player_text;
		text += item_text;

		return text;
	}

	//ユーザー情報更新用.
	public void ResetGameCenterButton()
	{
		// Sets the stored state to true before pushing false, so the call below is not skipped and
		// the button starts in the logged-out look.
		m_gamecenter_checkflag = true;
		SetEnableGameCenterButton( false );
	}

	//GameCenterステータスを更新.
	public void SetEnableGameCenterButton( bool flag )
	{
		//メンバ変数に変化がなければ抜けます.
		if( m_gamecenter_checkflag == flag ) {
			return;
		}

		//メンバ変数更新.
		m_gamecenter_checkflag = flag;

		//GameCenterパッド本体.本体は常時表示
		if( null != e_GameCenterPadObj ) { //GameCenter未ログイン
			e_GameCenterPadObj.SetActive( true );
		}
		//GameCenterパッドテキスト.
		if( null != e_GameCenterOffTextAndroid ) { //GameCenter未ログイン
			e_GameCenterOffTextAndroid.gameObject.SetActive( !flag );
		}
		//GameCenterパッドテキスト.
		if( null != e_GameCenterOnTextAndroid ) { //GameCenterログイン済み
			e_GameCenterOnTextAndroid.gameObject.SetActive( flag );
		}

		//アイコンは非表示
		if( null != e_GameCenterOffTextIos ) { //GameCenter未ログイン
			e_GameCenterOffTextIos.gameObject.SetActive( false );
		}
		if( null != e_GameCenterOnTextIos ) { //GameCenterログイン済み
			e_GameCenterOnTextIos.gameObject.SetActive( false );
		}
	}

	//どのリストを表示するか
	private void ChangeDispAchievementList( int _displistno )
	{
		bool work_bool = ( (int)_displistno == (int)ListType.UNGET ) ? true : false;
		e_UngetPanelList.gameObject.SetActive( work_bool );
		e_AlreadyPanelList.gameObject.SetActive( !work_bool );
		// The page object is shown only with the ALREADY tab.
		e_PageObj.SetActive( !work_bool );
	}

	//モデル更新用.
	private void UpdateAchievementList( int _displistno )
	{
		// Values other than UNGET and ALREADY do nothing.
		ListType no = (ListType)_displistno;
		switch( no ) {
			case ListType.UNGET:
				if( null != e_UngetPanelList ) {
					e_UngetPanelList.GetIdList2SetList( m_UngetList, true );
				}
				break;
			case ListType.ALREADY:
				if( null != e_AlreadyPanelList ) {
					e_AlreadyPanelList.GetIdList2SetList( m_AlreadyList, false );
				}
				break;
		}
	}

	//トグル切り替え処理.
	public void ChangeAllToggle( int tglon )
	{
		const int TOGGLE_NUM = 2;
		for( int i = 0; i < TOGGLE_NUM; ++i ) {
			bool tmp_bool = ( tglon == i ) ? true : false;
			SetToggleControl( i, tmp_bool );
		}
	}

	public void SetToggleControl( int ofs, bool is_on )
	{
		if( ofs < 0 || ofs >= e_ToggleObj.Length ) {
			if( ofs < 0 || ofs >= e_LabelToggle.Length ) {
				return;
			}
		}
		Toggle tgl = e_ToggleObj[ofs];
		if( null != tgl ) {
			// The selected toggle is turned on and disabled so it can't be clicked again. The
			// other toggle is turned off and re-enabled.
			if( true == is_on ) {
				tgl.isOn = true;
				tgl.enabled = false;
			}
			else {
				tgl.isOn = false;
				tgl.enabled = true;
			}
			// ラベル側も合わせる
			if( null != e_LabelToggle[ofs] ) {
				e_LabelToggle[ofs].UpdateView();
			}
		}
	}

	//ミッションリストのソーティング
	public class idseq
	{
		private int m_id;		//実績ID
		private int m_seq;		//表市順
		private int m_progress;	//進捗(mission_listのintのみでは判別できないので独自実装)
		private int m_category;	//カテゴリ
		/// <summary>
		/// Holds desired_value, or 0 for limited-time entries. It is used only by the pruning step
		/// in SetupAchievementList.
		/// </summary>
		private int m_max_value;	//件数

		/// <summary>
		/// Only id, seq and progress are set here. SetupAchievementList sets category and max_value
		/// afterwards for entries not yet received.
		/// </summary>
		public idseq( int v0, int v1, int v2 )
		{
			id = v0;
			seq = v1;
			progress = v2;
		}

		public int id
		{
			get { return m_id; }
			set { m_id = value; }
		}

		public int seq
		{
			get { return m_seq; }
			set { m_seq = value; }
		}

		public int progress
		{
			get { return m_progress; }
			set { m_progress = value; }
		}

		public int category
		{
			get { return m_category; }
			set { m_category = value; }
		}

		public int max_value
		{
			get { return m_max_value; }
			set { m_max_value = value; }
		}
	}

	//アチーブメントリストの作成
	void SetupAchievementList()
	{
		// Sorts entries into five buckets: received; limited-time met; met; limited-time unmet;
		// unmet. The UNGET list is the last four in that order, followed by received entries that
		// have no higher tier left.
		m_UngetList.Clear();
		m_AlreadyList.Clear();

		List<AchievementDialog.idseq> sortedlist1 = new List<AchievementDialog.idseq>();
		List<AchievementDialog.idseq> sortedlist2 = new List<AchievementDialog.idseq>();
		List<AchievementDialog.idseq> sortedlist3 = new List<AchievementDialog.idseq>();
		List<AchievementDialog.idseq> sortedlist4 = new List<AchievementDialog.idseq>();
		List<AchievementDialog.idseq> sortedlist5 = new List<AchievementDialog.idseq>();

		sortedlist1.Clear();
		sortedlist2.Clear();
		sortedlist3.Clear();
		sortedlist4.Clear();
		sortedlist5.Clear();

		//報酬受取済みリストの作成（最初に完了した順とする）
		DateTime nowtime2 = new DateTime( 2015, 1, 1 );
		// Relies on a successful fetch having stored m_GetUserAchievement.
		foreach( GetAchievement achievement in m_GetUserAchievement.mGetAchievements ) {
			int id1 = achievement.id;
			if( achievement.achievement_status == 3 ) {	//報酬受取済
				AchievementDialog.idseq sortdata2 = new AchievementDialog.idseq( id1, 0, 0 );
				DateTime work_d;
				// seq becomes the number of seconds from a fixed base time to the last update.
				// Null or unparsable times leave 0, so those entries sort first.
				if( achievement.last_updated != null && System.DateTime.TryParse( achievement.last_updated, out work_d ) ) {
					TimeSpan ts = work_d - nowtime2;
					// Ticks divided by 10,000,000 gives seconds. Example: 900,000,000 ticks gives
					// 90.
					sortdata2.seq = (int)( ts.Ticks / ( 10 * 1000 * 1000 ) );	//秒単位
				}
				sortedlist1.Add( sortdata2 );
			}
			else {
				// The result is used without a null check, so every id returned by the server
				// needs an entry in the table.
				var achievement_data = DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Get( id1 );
				AchievementStatus achievementstatus1 = GetDataAchievementStatus( id1 );
				int work_progress = 0;
				int desired_value = achievement_data.desired_value;
				if( achievementstatus1 != null && desired_value > 0 ) {
					// Example: value 3 with desired 4 gives 75. Values past the target are clamped
					// to 100, and negative results to 0.
					float work_now = ( (float)achievementstatus1.value / (float)desired_value ) * 100.0f;
					work_progress = (int)work_now;
					if( work_progress < 0 ) {
						work_progress = 0;
					}
					if( work_progress > 100 ) {
						work_progress = 100;
					}
				}
				AchievementDialog.idseq sortdata1 = new AchievementDialog.idseq( id1, achievement_data.seq, work_progress );
				sortdata1.category = achievement_data.category;
				sortdata1.max_value = achievement_data.desired_value;

				//期間限定アチーブメントはモード変更専用にする
				bool timelimited_flag = false;
				DateTime work_d2;
				if( achievement_data.end_at != null && System.DateTime.TryParse( achievement_data.end_at, out work_d2 ) ) {
					if( true == GameStateManager.IsLimitedTimeOffer( work_d2 ) ) {
						timelimited_flag = true;
						// Category -1 and max_value 0 keep limited-time entries from matching
						// received achievements of normal categories in the pruning loop.
						sortdata1.category = -1;	//期間限定カテゴリ
						sortdata1.max_value = 0; //件数1以下であればなんでも良い
					}
				}

				if( achievement.achievement_status == 2 ) {	//条件充足済
					if( true == timelimited_flag ) {
						sortedlist2.Add( sortdata1 );	//期間限定条件充足済
					}
					else {
						sortedlist3.Add( sortdata1 );	//アチーブメント条件充足済
					}
				}
				else {
					if( true == timelimited_flag ) {
						sortedlist4.Add( sortdata1 );	//期間限定条件条件未充足
					}
					else {
						sortedlist5.Add( sortdata1 );	//アチーブメント条件未充足
					}
				}
			}
		}

		//表市順で並び変え
		sortedlist1.Sort( delegate ( AchievementDialog.idseq a, AchievementDialog.idseq b ) {
			return a.seq - b.seq;
		} );

		foreach( idseq workidseq in sortedlist1 ) {
			m_AlreadyList.Add( workidseq.id );
		}

		//リストを条件充足予備率→表示順の順番で並び変える
		sortedlist2.Sort( delegate ( AchievementDialog.idseq a, AchievementDialog.idseq b ) {
			return a.seq - b.seq;
		} );
		sortedlist3.Sort( delegate ( AchievementDialog.idseq a, AchievementDialog.idseq b ) {
			return a.seq - b.seq;
		} );
		// Unmet entries sort by progress descending, then by display order. Example: 80% comes
		// before 50%.
		sortedlist4.Sort( delegate ( AchievementDialog.idseq a, AchievementDialog.idseq b ) {
			int work = b.progress.CompareTo( a.progress );
			return ( work != 0 ) ? work : ( a.seq - b.seq );
		} );
		sortedlist5.Sort( delegate ( AchievementDialog.idseq a, AchievementDialog.idseq b ) {
			int work = b.progress.CompareTo( a.progress );
			return ( work != 0 ) ? work : ( a.seq - b.seq );
		} );
		// Joins the buckets in order: limited-time met, met, limited-time unmet, unmet.
		sortedlist2.AddRange( sortedlist3 );
		sortedlist2.AddRange( sortedlist4 );
		sortedlist2.AddRange( sortedlist5 );

		foreach( idseq workidseq in sortedlist2 ) {
			m_UngetList.Add( workidseq.id );
		}

		//条件未達成且つ受取済のカテゴリで格の高いものではない条件充足リストを削除
		for( int i = 0; i < sortedlist1.Count; i++ ) {	//ここに来るものはすべて報酬受取済み
			var achievement_data = DataBase.ManagerBase<AchievementsDataManager, AchievementsData>.Get( sortedlist1[i].id );
			bool removeflag = true;

			for( int j = 0; j < sortedlist2.Count; j++ ) {
				if( achievement_data.category == sortedlist2[j].category && achievement_data.desired_value < sortedlist2[j].max_value ) {
					removeflag = false;
					break;
				}
			}

			if( true == removeflag ) {
				m_UngetList.Add( sortedlist1[i].id );
			}
		}

		// チュートリアル中
		if( m_is_tutorial == true ) {
			foreach( GetAchievement achievement in m_GetUserAchievement.mGetAchievements ) {
				if( achievement.id == 20001 ) {	//チュートリアル終了アチーブメント
					// 条件達成
					if( achievement.achievement_status == 2 ) {
						// When 20001 has its condition met during the tutorial, it moves to the
						// top of the list.
						for( int index = 0; index < m_UngetList.Count; ++index ) {
							if( m_UngetList[index] == 20001 ) {
								m_UngetList.RemoveAt( index );
								m_UngetList.Insert( 0, 20001 );
								break;
							}
						}
					}
					// Stops after the first 20001 entry, whether or not it was moved.
					break;
				}
			}
		}
	}

	//取得済みアチーブメント情報検索取得用.
	public GetAchievement GetDataGetAchievement( int search_id )
	{
		// Linear search that returns the first matching id. Returns null when nothing has been
		// fetched or nothing matches.
		if( m_GetUserAchievement != null ) {
			foreach( GetAchievement temp in m_GetUserAchievement.mGetAchievements ) {
				if( temp.id == search_id ) {
					return temp;
				}
			}
		}
		return null;
	}

	//アチーブメント情報検索取得用.
	public AchievementStatus GetDataAchievementStatus( int search_id )
	{
		// Same search over the status list, matched on achievement_id.
		if( m_GetUserAchievement != null ) {
			foreach( AchievementStatus temp in m_GetUserAchievement.mAchievementStatuses ) {
				if( temp.achievement_id == search_id ) {
					return temp;
				}
			}
		}
		return null;
	}
// チュートリアル

	// 開始チェック
	private void TutorialCheck()
	{
		// The GET_ACHIEVEMENT step sets this flag, so once the first reward has been claimed the
		// tutorial never runs again.
		bool result = SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD" );

		// ステータスが「アチーブメント報酬受取」ならチュートリアル処理をしない
		if( result == true ) {
			m_is_tutorial = false;
			m_tutorial_lock = false;
			m_tutorial_seq = TutorialSeq.NONE;
		}
		else {
			// Locks the buttons and starts from the first message.
			m_is_tutorial = true;
			m_tutorial_lock = true;
			m_tutorial_msg_sub = 0;
			m_tutorial_seq = TutorialSeq.START_MSG;
		}
	}

	// チュートリアル処理
	private void ProcTutorial()
	{
		// チュートリアルフラグが「false」ならチュートリアル処理をしない
		if( m_is_tutorial == false ) {
			return;
		}

		// Runs after the state step in every frame.
		switch( m_tutorial_seq ) {
			case TutorialSeq.START_MSG:
			{
				// メイン状態になったら再生する
				if( m_state == State.MAIN ) {
					// Vertical scrolling stays off while the tutorial mask is shown, and is turned
					// back on once the reward has been claimed.
					e_UngetScrollRect.vertical = false;

					string msg1 = GameCommonManager.SecretaryMessageConcat( tutorial_secretary_msg1 );
					DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ),
						msg1,
						( Dialog dialog, int result ) => {
							TutorialManager ins = TutorialManager.GetInstance();
							if( null != ins ) {
								// Once the first message closes, the mask and tap cursor are set
								// up and the lock is released, so the reward button can be
								// clicked.
								ins.SetMaskClear( -10, 34, 1180, 80 );
								GameObject mask_obj = ins.SetMaskObject( e_TutorialTapCursor );
								mask_obj.SetActive( true );
							}
							m_tutorial_lock = false;
							m_tutorial_seq = TutorialSeq.GET_ACHIEVEMENT;
						}, false );
					// MSG_WAIT holds the sequence until the dialog callback runs.
					m_tutorial_seq = TutorialSeq.MSG_WAIT;
				}
			}
				break;
			case TutorialSeq.MSG_WAIT:
				break;
			// Proceeds once a claim succeeds.
			case TutorialSeq.GET_ACHIEVEMENT:
			{
				// 報酬が取れたら次へ
				if( true == m_is_message_receive_award ) {

					// チュートリアルステータス書き込み
					SaveDataManager.Data.m_TutorialEventData.SetEventFlag( "TUTORIAL_STATUS_RECEIVE_ACHIEVEMENT_AWARD" );

					// セーブデータのアップロードが「クライアント保存＆送信」の場合のみ
					if( !TutorialData.Define.SERVER_SAVE ) {
						// The save data is sent from the client only when the tutorial data is not
						// saved on the server.
						SaveDataManager.Data.m_TutorialEventData.SendUserSaveData( null );
					}

					TutorialManager ins = TutorialManager.GetInstance();
					if( null != ins ) {
						ins.EndMask();
						e_UngetScrollRect.vertical = true;
					}
					// Locks the buttons again while the remaining messages play.
					m_tutorial_lock = true;
					m_tutorial_msg_sub = 0;
					m_tutorial_seq = TutorialSeq.OPEN_MSG;
				}
			}
				break;
			// Waits for MAIN, which returns only after the reward dialogs close and the lists are
			// fetched again. The loop then shows one dialog per tutorial_open_function entry, five
			// in total.
			case TutorialSeq.OPEN_MSG:
			{
				// メイン状態になったら再生する
				if( m_state == State.MAIN ) {

					string msg2 = GameStateManager.GetAssistantMessage( "MSG_TUTORIAL_S_OPENFUNCTION" );
					// When the index is past the table, the message is shown without a value
					// inserted.
					if( m_tutorial_msg_sub < tutorial_open_function.Length ) {
						string msg_value = tutorial_open_function[m_tutorial_msg_sub];
						msg_value = TextDataManager.Change( msg_value );
						msg2 = StringUtility.Format( msg2, msg_value );
					}

					DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ),
						msg2,
						( Dialog dialog, int result ) => {
							m_tutorial_msg_sub++;
							if( m_tutorial_msg_sub >= tutorial_open_function.Length ) {
								m_tutorial_seq = TutorialSeq.OUT_MSG;
							}
							else {
								m_tutorial_seq = TutorialSeq.OPEN_MSG;
							}
						}, false );
					m_tutorial_seq = TutorialSeq.MSG_WAIT;
				}
			}
				break;
			case TutorialSeq.OUT_MSG:
			{
				// メイン状態になったら再生する
				if( m_state == State.MAIN ) {

					string msg3 = GameCommonManager.SecretaryMessageConcat( tutorial_secretary_msg2 );
					DialogManager.mInstance.CallSecretaryDialogClear( TextDataManager.Change( "MSG_TOP_S_ADVICE" ),
						msg3,
						( Dialog dialog, int result ) => {
							m_tutorial_seq = TutorialSeq.END;
						}, false );
					m_tutorial_seq = TutorialSeq.MSG_WAIT;
				}
			}
				break;
			// Ends the tutorial, which also lets the close button work again.
			case TutorialSeq.END:
				m_is_tutorial = false;
				m_tutorial_lock = false;
				m_tutorial_seq = TutorialSeq.NONE;
				break;
			default:
				break;
		}
	}
}
