/*
 * Runs the formation screen's button bar and its regulation (rule text) dialog. Init stores the
 * edit type and game, sets the change-button lock, picks the enemy-panel or button layout, and
 * clears the regulation search state. The regulation button either shows one text chosen from the
 * current match or game mode, or builds m_regList. Building it adds every cup open now, then
 * chains network requests: career stats, then career leagues for each open area that passes
 * checkSeasonData. Each response calls checkCareerArea again to go on, and the dialog opens once
 * normal and event areas are both used up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

namespace FormationMenu
{
	public class TacticalManager : MonoBehaviour
	{
		/// <summary>
		/// 操作用のデッキ名ボタン
		/// </summary>
		public GameObject eDeckNameBtn;

		/// <summary>
		/// アイコンを表示させるための派閥大会のレギュレーション名
		/// </summary>
		public GameObject eRegurationIcon;

		/// <summary>
		/// 開催中の大会アイコン
		/// </summary>
		public CupIcon[] eCupIcon;

		public GameObject eRegurationBtn;

		public GameObject eSubMenuBtn;
		public GameObject eHelpBtn;
		public FormartionBtn e_FormationBtn;
		public EnemyInfo eEnemyPanel;
		public StartButton eStartBtn;
		public LockButton eChangeBtn;
		public RegulationWindow eRegWindow;
		public GameObject eTextDeck;
		/// <summary>
		/// Taken from eDeckNameBtn in Awake; stays null when no button is assigned, and each use
		/// checks for that.
		/// </summary>
		private DeckNameBtn m_deck;
		/// <summary>
		/// タッチフィルタ
		/// </summary>
		public GameObject eTouchFilter;

		/// <summary>
		/// Set only by Init; SetDisp, setReserveBtnLock and the regulation branching all read it,
		/// so Init must run before them.
		/// </summary>
		private Type m_editType;

		public TheGame m_game;

		/// <summary>
		/// 全レギュレーションリスト
		/// </summary>
		private List<RegulationID> m_regList;
		/// <summary>
		/// 通常エリアチェック
		/// </summary>
		private bool m_check_normal;
		/// <summary>
		/// 特殊エリアチェック
		/// </summary>
		private bool m_check_event;
		/// <summary>
		/// Index into the open-area list of the phase now being checked (normal, then event); set
		/// back to 0 when a phase ends.
		/// </summary>
		private int m_check_count;

		/// <summary>
		/// 作成したフォーメーションオブジェクト
		/// </summary>
		private GameObject m_Formation;
		/// <summary>
		/// Regulation window made here, kept so OnDisable can destroy it.
		/// </summary>
		private GameObject m_RegWindow;


		void Awake()
		{
			if( eDeckNameBtn != null ){
				m_deck = eDeckNameBtn.GetComponent<DeckNameBtn>();
			}
		}

		void Start()
		{
			SetDisp( true );
		}
		
		public void Init( TheGame _game, Type _type )
		{
			m_game = _game;
			m_editType	= _type;

			// Needs m_editType, so it must come after the assignment above.
			setReserveBtnLock();
			
			if( eEnemyPanel != null )
			{
				// 編成セット
				eEnemyPanel.Init( _type );
			}

			if( eStartBtn != null ){
				eStartBtn.Init( _game, m_editType );
			}

			if( m_deck != null ){
				m_deck.Init( m_editType );
			}

			// 敵情報の切り替え
			bool check = ( m_editType == Type.Survey && true );
			// Only the Survey edit type shows the enemy panel; every other type shows the normal
			// buttons and deck text.
			ChangeEnemyWindow( check );

			// Resetting these makes the next regulation click rebuild the list and run the
			// career-area walk from the first normal area.
			m_regList = null;
			m_check_normal = true;
			m_check_event = true;
			m_check_count = 0;

		}

		/// <summary>
		/// Rematch and Score lock the change button. Briefing comes out unlocked for every cup
		/// type, and any other type stays unlocked by default.
		/// </summary>
		private void setReserveBtnLock()
		{
			bool isLocked = false;
			
			switch(m_editType)
			{
			case FormationMenu.Type.Rematch: isLocked = true; break;
			case FormationMenu.Type.Score:   isLocked = true; break;
			case FormationMenu.Type.Briefing:
				switch( GameStateManager.mCurrentCupData.cup_type )
				{
				case CupType.REGULATION:				// 派閥大会
				case CupType.CHALLENGE:	// 派閥大会挑戦
				case CupType.BEGINNER:		// 派閥大会報酬
					isLocked = false;
					break;
				default:
					isLocked = false;
					break;
				}
				break;
			}

			if( eChangeBtn != null ){
				eChangeBtn.mLocked = isLocked;
			}
		}

		private void OnDisable()
		{
			GameObject.Destroy( m_Formation );
			GameObject.Destroy( m_RegWindow );
		}

		/// <summary>
		/// Does anything only while m_Formation is null, so the touch-filter listener is added once
		/// for each formation canvas. OnDisable destroys the canvas, so the next open builds it
		/// again.
		/// </summary>
		private void createFormation()
		{
			if( m_Formation == null )
			{
				var path = "Scene/Formation/CanvasFront/CanvasFront";
				var prefab = Resources.Load(path) as GameObject;

				// 先に作っておく。
				var tmp = GameObject.Find("Formation/FormationMenu/CanvasFront(Clone)");
				// An existing clone at the expected path is reused. A fresh instance gets Unity's
				// "(Clone)" name suffix, so the TouchFilter path below finds it either way.
				if( tmp != null ){
					m_Formation = tmp;
				}else{
					m_Formation = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
					if( m_Formation != null ){
						var root = GameObject.Find("Formation/FormationMenu");
						m_Formation.transform.SetParent(root.transform);
						// 親カメラ取得。
						var cam = GameObject.Find("Formation/Camera/Front Camera").GetComponent<Camera>();
						m_Formation.GetComponent<Canvas>().worldCamera = cam;
					}
				}


				// A click on the full-screen TouchFilter counts as a click outside the formation
				// list and closes it.
				if( m_Formation != null )
				{
					var eventData = GameObject.Find("Formation/FormationMenu/CanvasFront(Clone)/TouchFilter");
					eTouchFilter = eventData.gameObject;
                    var trigger = eTouchFilter.GetComponent<EventTrigger>();
                    var entry = new EventTrigger.Entry();
                    entry.eventID = EventTriggerType.PointerClick;
					entry.callback.AddListener( 
												(x) => 
												{
						                       		OnClickOutOfTarget();
													return;
						                    	}
					                   		 );
                    trigger.triggers.Add(entry);
				}
				// The formation list's end callback also goes to OnClickOutOfTarget, so closing
				// from inside the list hides the filter too.
				e_FormationBtn.Init( new FormartionList.CallBackEnd(OnClickOutOfTarget) );
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="_on"></param>
		public void ChangeEnemyWindow( bool _on )
		{
			// SetDisp(false) hides the help button, so it is switched back on straight after for
			// the enemy-panel layout.
			if( _on ){
				SetDisp( false );
				if( eHelpBtn != null ){
					eHelpBtn.SetActive(true);
				}
				if( eEnemyPanel != null ){
					eEnemyPanel.gameObject.SetActive(true);
				}
				if( eTextDeck != null ){
					eTextDeck.SetActive(false);
				}
			}else{
				SetDisp( true );
				if( eEnemyPanel != null ){
					eEnemyPanel.gameObject.SetActive(false);
				}
				if( eTextDeck != null ){
					eTextDeck.SetActive(true);
				}
			}
		}

		/// <summary>
		/// 表示ボタン切り替え
		/// </summary>
		public void SetDisp( bool _show )
		{
			// Score hides the regulation button and its icon even when showing; every other type
			// shows them.
			if (_show) 
			{
				if( m_editType == Type.Score ){
					eRegurationBtn.SetActive(false);	// 派閥ボタン
					eRegurationIcon.SetActive(false);
				}else{
					eRegurationBtn.SetActive(true);	// 派閥ボタン
					eRegurationIcon.SetActive(true);
				}
				e_FormationBtn.CloseFormationList();
				e_FormationBtn.gameObject.SetActive(true);	// フォーメーションボタン
				eDeckNameBtn.SetActive(true);
				eSubMenuBtn.SetActive(true);
				eHelpBtn.SetActive(true);
				eChangeBtn.gameObject.SetActive(true);

			} else {
				
				eRegurationBtn.SetActive(false);		// 派閥ボタン
				eRegurationIcon.SetActive(false);		// 派閥ボタンの上にあるアイコン
				e_FormationBtn.gameObject.SetActive(false);	// フォーメーションボタン
				eDeckNameBtn.SetActive(false);
				eSubMenuBtn.SetActive(false);
				eHelpBtn.SetActive(false);				// ヘルプボタン
				eChangeBtn.gameObject.SetActive(false);	// チェンジボタン
			}
		}

		/// <summary>
		/// デッキ情報をセット
		/// </summary>
		/// <param name="team_data">Team data.</param>
		public void SetDeckInfo( TeamData team_data )
		{
			// A null team keeps an empty deck name and formation index 0.
			string deck_name = string.Empty;
			int formation_id = 0;

			if (team_data != null) 
			{
				deck_name = team_data.deck_name;
				// Stored ids start at 1 and the label index starts at 0: formation_id 3 gives
				// label 2.
				formation_id = team_data.formation_id - 1;
			}

			// デッキ名セット
				if( m_deck != null ){
					m_deck.SetDeckName( deck_name );
				}
				InitRegulationIcon();

			// フォーメーションセット
			if( e_FormationBtn != null ){
				e_FormationBtn.ChangeLabel( formation_id );
			}
					
		}

		private void InitRegulationIcon()
		{
			// Null slots in eCupIcon are skipped.
			for (int i=0; i < eCupIcon.Length; i++) {

				if( eCupIcon[i] != null ){
					eCupIcon[i].SetIcon();
				}
			}
		}

		// フォーメーションボタン押下
		public void OnClickFormation()
		{
			Sound.PlayDecideSE();

			// Must run first, because it assigns eTouchFilter, which the line after next uses.
			createFormation();
			e_FormationBtn.OnClickBtn();
			eTouchFilter.SetActive(true);
		}

		public void OnClickOutOfTarget()
		{
			e_FormationBtn.CloseFormationList();
			eTouchFilter.SetActive(false);
		}

		// デッキ名変更ボタン押下
		public void OnClickDeckName(){

			if( m_deck != null ){
				m_deck.OnClickDeckName();
			}
		}

		/// <summary>
		/// レギュレーションボタン押下
		/// </summary>
		public void OnClickRegulationBtn(){

			Sound.PlayDecideSE();

			// 1 and 2 pick a deck-type constant; any other value leaves deck_type at -1.
			int type = TeamManager.mInstance.mEditTeam.mEntryCupType;

			// レギュレーション
			bool is_reg_rep = false;
			bool is_rep = false;
			bool is_career = false;
			int deck_type = -1;

			// 現在の大会情報
			switch( type ) 
			{
			case 1:	// 代表戦
				deck_type = (int)GameConstantDataManager.Get("DECK_TYPE_CUP").intValue;
				break;

			case 2:		// レギュレーション代表戦
				deck_type = (int)GameConstantDataManager.Get("DECK_TYPE_REGULATION_CUP").intValue;	// レギュレーションの対戦
				break;
			}

			// ゲームインスタンスがいるか確認
			if( m_game == null )
			{
				// With no game object, the branch follows the edit type and game mode, checked in
				// this order; when none match, every flag stays false and the list path runs.
				if( m_editType == FormationMenu.Type.Entry )
				{
					is_rep = true;

				}else if( GameStateManager.mGameMode == GameStateManager.GameMode.Cup )
				{
					is_rep = true;

				}else if( GameStateManager.mGameMode == GameStateManager.GameMode.Career ){

					is_career = true;
				
				}else if( deck_type != -1 ){

					// デッキ編成画面から対戦リストボタンで遷移した時のみ
					is_reg_rep = true;
				
				}

			}else{
				// Match types not listed here leave all flags false, so they also reach the
				// m_regList path.
				switch( m_game.matchType )
				{
				case TheGame.MatchType.RepresentationGame:	// 代表戦
					is_reg_rep = true;
					break;
				
				case TheGame.MatchType.RegulationRepresentationGame:		// 派閥大会
					is_reg_rep = true;
					break;

				case TheGame.MatchType.CareerMatch:						// キャリアモード
					is_career = true;
					break;
				case TheGame.MatchType.CareerRaidMatch:						// キャリアレイドモード
					is_career = true;
					break;

				case TheGame.MatchType.FriendlyMatch:	// フレンド対戦
					// ギルドメンバー対戦
				case TheGame.MatchType.GuildMatch:		
					// Friendly and guild matches pass id -1 and CupType.NONE and return at once,
					// skipping the flag handling below.
					if( DialogManager.mInstance.IsExistDialogAll == false )
					{
						var text = string.Empty;
						RegulationText sr = new RegulationText();
						bool isCheck = false;
						text = sr.GetText( m_game.matchType, -1, CupType.NONE, true, false, ref isCheck );

						CreateRegulationDialog( text );
					}
					return;
				}
			}
			
			// 代表戦
			if( is_rep )
			{
				var my_cup_type = GameStateManager.mCurrentCupData.cup_type;

				// Each branch opens a dialog only when none is already showing, so repeated taps
				// don't stack windows.
				if( DialogManager.mInstance.IsExistDialogAll == false )
				{
					string text = string.Empty;
					// レギュレーションの文言
					RegulationText sr = new RegulationText();
					var id = GameStateManager.mCurrentCupData.scheduleValue;
					TheGame.MatchType type2;

					// A CUP schedule reads as a representation game; any other cup type reads as a
					// regulation representation game.
					if( my_cup_type == (CupType)CupType.CUP){
						type2 = TheGame.MatchType.RepresentationGame;
					}else{
						type2 = TheGame.MatchType.RegulationRepresentationGame;
					}

					bool check = false;
					text = sr.GetText( type2, id, my_cup_type, true, false, ref check );

					CreateRegulationDialog( text );
				}

			}else if( is_reg_rep ){ // 代表戦

				if( DialogManager.mInstance.IsExistDialogAll == false )
				{
					string text = string.Empty;

					// レギュレーションの文言
					RegulationText sr = new RegulationText();
					var id = TeamManager.mInstance.mEditTeam.mEntryScheduleValue.Value;

					TheGame.MatchType type2;

					// Here the entry cup type chooses: 1 gives RepresentationGame, anything else
					// RegulationRepresentationGame. The same value is cast straight to CupType.
					if( type == 1 ){
						type2 = TheGame.MatchType.RepresentationGame;
					}else{
						type2 = TheGame.MatchType.RegulationRepresentationGame;
					}

					bool check = false;
					text = sr.GetText( type2, id, (CupType)type, true, true, ref check );

					CreateRegulationDialog( text );
				}

			}else if( is_career ){	// キャリアモード

				if( DialogManager.mInstance.IsExistDialogAll == false )
				{
					string text = string.Empty;
					// レギュレーションの文言
					RegulationText sr = new RegulationText();
					var id = CareerDataManager.Instance.GetLeagueId();

					bool check = false;
					TheGame.MatchType match_type = TheGame.MatchType.CareerMatch;
					// Raid career mode switches the match type so the raid rules text is chosen
					// for the same league id.
					if( GameStateManager.mIsCareerMatchType == GameStateManager.CareerMatchType.Raid )
					{ 
						match_type = TheGame.MatchType.CareerRaidMatch;
					}
					text = sr.GetText( match_type, id, CupType.NONE, true, false, ref check );

					CreateRegulationDialog( text );
				}

			}else{
				// Once m_regList exists, later clicks reuse it without going back to the network,
				// until Init clears it.
				if( m_regList != null ){
					CreateRegulationDialog( m_regList );
				}else{
					CreateRegulationList();
				}
			}
		}

		private void CreateRegulationDialog( List<RegulationID> _list )
		{
			// Null means no list has been built yet; nothing is shown.
			if( _list == null ){
				return;
			}

			if( DialogManager.mInstance.IsExistDialogAll == false )
			{
				string text = string.Empty;

				// An empty list shows a single fixed message instead of per-entry texts.
				if( _list.Count == 0 )
				{
					// なんか開催中のイベントがない
					text = TextDataManager.Change("MSG_FORMATION_D_REGULATION_25"); 
				}else{
					RegulationText sr = new RegulationText();

					bool check = false;
					var count = _list.Count;

					// The header text is added only when there are two or more entries; with 3
					// entries the text is the header followed by 3 regulation texts.
					if( count > 1 )
					{
						text += TextDataManager.Change("MSG_FORMATION_D_REGULATION_26");
					}


					for( int i = 0 ; i < count ; i++ )
					{
						var data = _list[i];
						text += sr.GetText( data.mType, data.mID, data.mCupType, true, false, ref check );
					}
				}	

				// An empty result opens no window.
				if (!string.IsNullOrEmpty(text))
					CreateRegulationDialog(text);
			}

		}

		/// <summary>
		/// Loads and parents the window only when eRegWindow is unset, then caches its component so
		/// later calls reuse the same instance. A failed prefab load or instantiate returns without
		/// showing anything.
		/// </summary>
		private void CreateRegulationDialog( string _text, RegulationWindow.CallbackFunc _callback = null)
		{
			if( eRegWindow == null )
			{
				var prefab = Resources.Load("Common/MenuCommon/RegulationWindow") as GameObject;
				if( prefab == null )
				{
					return;
				}
				
				var finddata = GameObject.Find("Formation/FormationMenu/RegulationWindow(Clone)");
				if( finddata == null ){
					m_RegWindow = Instantiate(prefab);
					if( m_RegWindow == null ){
						return;
					}
					var canvas = GameObject.Find("Formation/FormationMenu");
					m_RegWindow.transform.SetParent(canvas.transform);
					eRegWindow = m_RegWindow.GetComponent<RegulationWindow>();
				}
			}

			if( eRegWindow != null ){
				eRegWindow.CallRegulationWindow( _text, _callback );
			}
		}

		/// <summary>
		/// リストに追加する
		/// </summary>
		private void CreateRegulationList(){

			// The list is assigned before the calls below; entries added now and in the network
			// callbacks all go into this instance.
			m_regList = new List<RegulationID>();
			
			// デッキ編成からチェック
			checkCupSchedule();
			// checkCupSchedule fills the list at once, while career entries arrive only through
			// CallbackMessage, which also opens the dialog at the end of the walk.
			new Network.MessageGetCareerStats(CallbackMessage, null).Send();
		}

		// 大会を全てチェック
		private void checkCupSchedule()
		{
			var User = GameStateManager.mUserData.mValue;
			int division_id = User.division_id;

			// 開催中の大会を探す
			var CupData = CupScheduleDataManager.AllDataToArrayCheckRegion();

			var CupMax = CupData.Length;
			// Both schedule loops start at index 1, so element 0 is never read.
			for( int i=1 ; i < CupMax ; i++ )
			{
				if( CupData[i] == null ){
					continue;
				}
				// A cup counts as open while the time is inside either its normal or its middle
				// entry window.
				if( 
						   GameStateManager.IsWithinTheTime( CupData[i].time_zone_type, CupData[i].entry_start_at, CupData[i].entry_end_at ) 
						|| GameStateManager.IsWithinTheTime( CupData[i].time_zone_type, CupData[i].middle_entry_start_at, CupData[i].middle_entry_end_at ) 
				){
					RegulationID reg = new RegulationID();
					reg.mID = CupData[i].id;
					reg.mType = TheGame.MatchType.RepresentationGame;
					reg.mCupType = CupType.CUP;
					m_regList.Add( reg );
				}
			}

			// 開催中の派閥大会を探す
			var ReguData = RegulationCupScheduleDataManager.AllDataToArray();
			
			var ReguMax = ReguData.Length;
			for( int i=1 ; i < ReguMax ; i++ )
			{
				if( ReguData[i] == null ){
					continue;
				}
				if( 
					GameStateManager.IsWithinTheTime( ReguData[i].time_zone_type, ReguData[i].entry_start_at, ReguData[i].entry_end_at )
				){
					RegulationID reg = new RegulationID();
					reg.mID = ReguData[i].id;
					reg.mType = TheGame.MatchType.RegulationRepresentationGame;
					reg.mCupType = CupType.REGULATION;
					m_regList.Add( reg );
				}
			}

			// 開催中の派閥大会を探す
			var challeng = ChallengeCupScheduleDataManager.GetHeldPeriodData( division_id );
			// At most one challenge cup, the one for the user's division, is added, with
			// CupType.CHALLENGE under the representation-game match type.
			if ( challeng != null )
			{
				RegulationID reg = new RegulationID();
				reg.mID = challeng.id;
				reg.mType = TheGame.MatchType.RepresentationGame;
				reg.mCupType = CupType.CHALLENGE;
				m_regList.Add( reg );
			}

		}

		#region 	キャリアモード

		/// <summary>
		/// Walks normal areas, then event areas, using m_check_count as the index. An area that
		/// passes checkSeasonData sends a league request and returns; the callback calls back in to
		/// go on. A failing area recurses at once to the next index. When both phases end, the
		/// collected list is shown.
		/// </summary>
		private void checkCareerArea()
		{
			var data = CareerDataManager.Instance;

			if( m_check_normal )
			{
				if( data.mCareerStatusResponse.mOpenNormalAreas != null && 
					data.mCareerStatusResponse.mOpenNormalAreas.Count > m_check_count )
				{
					var area_id = data.mCareerStatusResponse.mOpenNormalAreas[m_check_count].id;

					// Example: normal areas [A, B], A fails, B passes. Index 0 recurses to 1, a
					// request for B is sent and the count becomes 2. The callback returns here, 2
					// is not less than 2, so the walk moves to event areas.
					if( checkSeasonData( 1, area_id ) )
					{
						new Network.MessageGetCareerLeagues(CallbackMessage,area_id).Send();
						m_check_count++;
					}else{
						m_check_count++;
						checkCareerArea();
					}

				}else{
					// Index reset and phase flag cleared before recursing, so the event phase
					// starts at its first area.
					m_check_count = 0;
					m_check_normal = false;
					// 続行
					checkCareerArea();
				}

			}else if( m_check_event){

				if( data.mCareerStatusResponse.mOpenEventAreas != null && 
					data.mCareerStatusResponse.mOpenEventAreas.Count > m_check_count )
				{

					var area_id = data.mCareerStatusResponse.mOpenEventAreas[m_check_count].id;
					if( checkSeasonData( 2, area_id ) )
					{
						new Network.MessageGetCareerLeagues(CallbackMessage,area_id).Send();
						m_check_count++;
					}else{
						m_check_count++;
						checkCareerArea();
					}
				}else{
					m_check_count = 0;
					m_check_event = false;
					// 続行
					checkCareerArea();
				}

			}else{
				// 画面呼ぶ
				CreateRegulationDialog( m_regList );
			}
		}

		/// <summary>
		/// 開催中判断
		/// </summary>
		/// <returns><c>true</c>, if season data was checked, <c>false</c> otherwise.</returns>
		/// <param name="_type">Type.</param>
		/// <param name="_area_id">Area identifier.</param>
		private bool checkSeasonData( int _type, int _area_id )
		{
			// True only when the area definition with this id is unlocked. Definitions without
			// unlock requirements match on id alone. Otherwise any open area of the same kind that
			// is one of its unlock areas and still has clear == 0 blocks it.
			var data =  CareerAreasDataManager.MakeList( _type );

			for( int i = 0 ; i < data.Length ; i++ ){

					var clear_ids = data[i].unlock_area_evaluations;
					if( clear_ids == null )
					{
						if( data[i].id == _area_id ){
							return true;
						}
					}else{
						bool is_ok = true;

						List<CareerDataManager.PanelData> cear_list = null;

						// クリアした番号を取得
						if( _type == 1 )
						{
							cear_list = CareerDataManager.Instance.mCareerStatusResponse.mOpenNormalAreas;
						}else if( _type == 2 )
						{
							cear_list = CareerDataManager.Instance.mCareerStatusResponse.mOpenEventAreas;
						}

						// グレイアウトの確認
						if( cear_list != null )
						{
							// The outer break stops the scan at the first blocking area once is_ok
							// turns false.
							foreach( var c_data in cear_list )
							{
								// 解放情報と、クリアした情報判定
								foreach( var unlock_data in data[i].unlock_area_list )
								{
									if( unlock_data.career_area_id == c_data.id &&
										c_data.clear == 0 )
									{
										// グレイアウト
										is_ok = false;
										break;
									}
								}
								// 完了したら抜ける。
								if( is_ok == false) 
								{
									break;
								}
							}
						}

						// グレイアウト処理
						if( is_ok == true && data[i].id == _area_id )
						{
							// Definitions that don't match _area_id are scanned too but can't
							// return true; when no definition matches, the result is false.
							return true;
						}
					}

			}

			return false;

		}

		/// <summary>
		/// Returns true only for a successful response of the two handled API types; failures and
		/// other types give false.
		/// </summary>
		private bool CallbackMessage( Core.NetworkMessage message )
		{
			bool isClose = false;

			var msg = message.Api;

			switch (msg)
			{
			case Common.ApiType.GetCareerStats:
				{
					var cast = (Network.MessageGetCareerStats)message;
					if ( cast.IsSuccess )
					{
						// マスタを作成
						CareerDataManager.GetInstance();
						// The area lists stored here are the ones checkCareerArea and
						// checkSeasonData read, so they must be set before the walk starts.
						CareerDataManager.Instance.SetCareerStatusResonse(
							cast.mCurrentNormalAreaId,
							cast.mCurrentEventAreaId,
							cast.mOpenNormalAreas,
							cast.mOpenEventAreas,
							cast.mChallengeRaid
						);

						// 続行
						checkCareerArea();

						isClose = true;
					}
				}
				break;

			case Common.ApiType.GetCareerLeagues:
				{
					var cast = (Network.MessageGetCareerLeagues)message;
					if ( cast.IsSuccess )
					{
						// The walk goes on only when the league list is non-null; league id 0 is
						// not added.
						if( cast.mCareerLeagues != null )
						{
							for( int i = 0 ; i < cast.mCareerLeagues.Count ; i++ )
							{
								var id = cast.mCareerLeagues[i].career_league_id;
								if( id != 0 )
								{
									RegulationID reg = new RegulationID();
									reg.mType = TheGame.MatchType.CareerMatch;
									reg.mID = id;
									reg.mCupType = CupType.NONE;
									m_regList.Add( reg );
								}
							}
							// 続行
							checkCareerArea();
						}
						isClose = true;
					}
				}
				break;
			}
			return isClose;
		}

		#endregion

		/// <summary>
		/// One dialog entry: the id passed to RegulationText together with its match type and cup
		/// type.
		/// </summary>
		private class RegulationID
		{
			public int mID;	// 現在の説明文から特定できるか

			public TheGame.MatchType mType;	// なんの対戦か
			public CupType mCupType;	// どのような対戦か
		}
	}
}
