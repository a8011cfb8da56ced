/*
 * Drives the formation menu's action buttons. Init shows one button out of a seven-slot array,
 * chosen by its Type value, and the handlers start a match, enter the current cup, or save the
 * edited deck. Entry and save both go through SaveTeam, which sends a MessageSaveUserTeam and
 * reports back through a SaveAfter callback. Failed saves go to SaveTeamError, which shows a
 * dialog for some status codes and may reload the cup scene. After the user confirms a dialog, an
 * entry is also recorded in the edit team and in SaveDataManager. Init must run before any
 * handler, since it sets m_type, m_game and, for entry, the DeckRegulation that EntryAction
 * checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Network;
using System.Collections.Generic;
using GameCore;

namespace FormationMenu {
	public class StartButton : MonoBehaviour {
		/// <summary>
		/// Indexed by (int)Type in SetDisp and setTouchable; slot 3 must carry a GameStartButton
		/// component (read in Awake), and slot 1 is what GetGameStart returns.
		/// </summary>
		public UnityEngine.UI.Button[]	eButtons = new UnityEngine.UI.Button[7];
		public FormationEditMenu		eEditMenu;

		/// <summary>
		/// Selects which slot of eButtons is shown and toggled; set by Init.
		/// </summary>
		private Type					m_type;
		private GameStartButton			m_startBtn;
		/// <summary>
		/// Created only by Init when the type is Entry; EntryAction returns false while it is null.
		/// </summary>
		private DeckRegulation			entryLimit;
		/// <summary>
		/// Deck type sent as the override deck type when an entry is saved; 0 for cup types other
		/// than CUP and REGULATION.
		/// </summary>
		private int						m_entry_flag;
		private TheGame					m_game;

		/// <summary>
		/// Reset to false by Init and set to true only after an entry save succeeds and its dialogs
		/// have closed.
		/// </summary>
		private bool					m_isCompletedEntry = false;
		public bool mIsCompletedEntry {
			get { return m_isCompletedEntry; }
			set { m_isCompletedEntry = value; }
		}

		/// <summary>
		/// 試合開始ボタンを取得
		/// </summary>
		public GameObject GetGameStart() {
			// Slot 1 may be left unassigned, in which case callers get null.
			if (eButtons[1] != null) {
				return eButtons[1].gameObject;
			}

			return null;
		}

		// -------------------------------------------------
		// Awake()
		// -------------------------------------------------
		void Awake() {
			// Runs before Init, so m_startBtn is ready when Init calls its Init. Every button
			// starts hidden, and only the one chosen by Init is shown again.
			m_startBtn = eButtons[3].GetComponent<GameStartButton>();

			foreach (UnityEngine.UI.Button btn in eButtons) {
				if (btn != null) {
					btn.gameObject.SetActive(false);
				}
			}
		}


		public void Init(TheGame _game, Type _type) {
			// Hiding before m_type changes turns off the button of the previous type (on the first
			// call, the one for the default value); the new type's button is then shown.
			SetDisp(false);

			m_type = _type;

			SetDisp(true);
			m_startBtn.Init(_game);
			m_game = _game;

			m_isCompletedEntry = false;

			// Team totals are recalculated before the cost labels below are set from them.
			Team team = TeamManager.mInstance.mPlayerTeam;
			if (team != null) {
				team.SumTheTotal();
			}

			// For entry, the regulation follows the current cup type: CUP and REGULATION set
			// different match types and schedule fields. Any other type uses RepresentationGame
			// with m_entry_flag 0, and SaveTeam then sends override deck type 0 without cup data.
			if (m_type == Type.Entry) {
				entryLimit = new DeckRegulation();
				switch( GameStateManager.mCurrentCupData.cup_type ) {
				// ワールドカップエントリー
				case CupType.CUP:
					m_entry_flag = GameConstantDataManager.Get( "DECK_TYPE_CUP" ).intValue;
					entryLimit.matchType = TheGame.MatchType.RepresentationGame;
					entryLimit.cupScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
					break;
				// 日本代表エントリー
				case CupType.REGULATION:
					m_entry_flag = GameConstantDataManager.Get( "DECK_TYPE_REGULATION_CUP" ).intValue;
					entryLimit.matchType = TheGame.MatchType.RegulationRepresentationGame;
					entryLimit.regulationScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
					break;
					default:
					m_entry_flag = 0;
					entryLimit.matchType = TheGame.MatchType.RepresentationGame;
					break;
				}
				entryLimit.Setup( false );

				// The player team's cost label is measured against the entry regulation.
				team.SetTeamCostLabel( entryLimit, true );
			} else {
				// With a game, both teams show costs against the start button's deck limit (true
				// for the player, false for the opponent); without one, only the player label is
				// set, with no limit.
				if (m_game != null) {
					team.SetTeamCostLabel(m_startBtn.deckLimit, true);

					team = TeamManager.mInstance.mOpposingTeam;
					team.SetTeamCostLabel(m_startBtn.deckLimit, false);
				} else {
					team.SetTeamCostLabel(null, true);
				}
			}
		}


		/// <summary>
		/// Undoes the locks taken by OnClickGameStartBtn: it re-enables the button, restores the
		/// drag state, and unlocks the canvas, header and back buttons and the global exclusive
		/// lock.
		/// </summary>
		public void CancelLock() {
			setTouchable(true);
			DragAndDrop.StateBack();
			if (eEditMenu != null) {
				eEditMenu.SetCanvasLock(false);
			}
			MenuCommon.Instance.SetHeaderCoinChatButtonEnable(true , false);
			MenuCommon.Instance.SetBackButtonEnable( true , false );
			ButtonExclusiveControl.GetInstance().Unlock(ButtonExclusiveControl.Layer.Global);
		}

		
		/// <summary>
		/// Sets both the Button's enabled flag and its GameObject's active state for the current
		/// type.
		/// </summary>
		private void SetDisp( bool on) {
			Button btn = eButtons[(int)m_type];
			if ( btn != null ) {
				btn.enabled = on;
				btn.gameObject.SetActive( on );
			}
		}

		/// <summary>
		/// Changes only the enabled flag, so the button stays visible while it cannot be pressed.
		/// </summary>
		private void setTouchable( bool on) {
			Button btn = eButtons[(int)m_type];
			if ( btn != null ) {
				btn.enabled = on;
			}
		}


		public void OnClickGameStartBtn() {
			// If another button already holds the global lock, the click is ignored. Otherwise the
			// lock stays held until CancelLock releases it.
			if( !ButtonExclusiveControl.GetInstance().Lock(ButtonExclusiveControl.Layer.Global)){
				return;
			}

			MenuCommon.Instance.SetHeaderCoinChatButtonEnable(false , false);
			MenuCommon.Instance.SetBackButtonEnable( false , false );
			Sound.PlayDecideSE();
			if ( eEditMenu != null ) {
				eEditMenu.SetCanvasLock(true);
			}
			// In the first half of what MatchManager judges the first match, no match starts. The
			// selection menu is closed if open, the opposing team and the game object are
			// destroyed, and the method returns with the global lock and the disabled header still
			// in place.
			if (m_game.is2ndHalf == false && MatchManager.GetInstance().JudgeFirstMatch() == true) {
				bool exitSentaku = SelectionMenu.IsExist();
				if (exitSentaku == true) {
					SelectionMenu.Exit();
				}
				TeamManager.GetInstance().DestroyOpposingTeam();
				Destroy(m_game.gameObject);
				return;
			}

			// Touch, click and drag are turned off before the match begins, so the formation
			// cannot change while StartTheGame runs.
			setTouchable(false);
			DragAndDrop.mClickable = false;
			DragAndDrop.mDraggable = false;

			m_startBtn.StartTheGame();
		}


		/// <summary>
		/// Returns false without saving when Init set up no entry or the regulation check fails.
		/// True only means a save was sent; _after receives the outcome later.
		/// </summary>
		public bool EntryAction( SaveAfter _after = null ) {
			if( entryLimit == null ) {
				return false;
			}
			// Schedule and cup type are re-read from the current cup data before each check,
			// because they may have changed since Init.
			entryLimit.cupScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
			entryLimit.cupType = GameStateManager.mCurrentCupData.cup_type;
			if( !entryLimit.CheckEntry( true, false, false, null ) ) {
				return false;
			}

			// Middle entry is worked out before the save so the callback can choose the phase id;
			// it stays false when the schedule has no data.
			CupScheduleData scheduleData = CupScheduleDataManager.Get( GameStateManager.mCurrentCupData.scheduleValue );
			bool is_middle_entry = false;
			if( scheduleData != null ) {
				is_middle_entry = scheduleData.IsMiddleEntry();
			}
			// The closure hands the save result, the middle-entry flag and the caller's callback
			// to entryCup.
			SaveTeam( false, m_entry_flag, delegate( bool _result ) {
				entryCup( _result, is_middle_entry, _after );
			} );

			return true;
		}


		public void OnClickEntryBtn() {
			Sound.PlayDecideSE();

			// The bool result is dropped, so a failed check gives no feedback here.
			EntryAction();
		}


		/// <summary>
		/// On failure it only forwards false to _after. On success it shows the entry message with
		/// the cup's name and records the entry after the dialog closes.
		/// </summary>
		void entryCup( bool _result, bool _middle_entry, SaveAfter _after = null ) {
			if( !_result ) {
				if( _after != null ) {
					_after( _result );
				}
				return;
			}

			string name = string.Empty;
			// The name stays empty for cup types other than CUP and REGULATION.
			switch( GameStateManager.mCurrentCupData.cup_type ) {
			case CupType.CUP:
				CupScheduleData data = CupScheduleDataManager.Get( GameStateManager.mCurrentCupData.scheduleValue );
				name = data.name;
				break;
			case CupType.REGULATION:
				RegulationCupScheduleData cupdata = RegulationCupScheduleDataManager.Get( GameStateManager.mCurrentCupData.scheduleValue );
				name = cupdata.name;
				break;
			}
			string msg = StringUtility.Format( TextDataManager.Change( "MSG_FORMATION_D_MATCH_ENTRY_02" ), new object[] { name } );
			DialogManager dialogManager;
			dialogManager = DialogManager.mInstance;
			dialogManager.CallAppliDialogBase( msg, BaseDialog.ButtonType.Ok, delegate(Dialog dialog, int result) {
				// This runs inside the dialog callback, so the entry is recorded only after the
				// user presses OK.
				GameStateManager.mCurrentCupData.possibilityCupInfo.RegistCurrentCups( (int)GameStateManager.mCurrentCupData.cup_type, GameStateManager.mCurrentCupData.scheduleValue );
				EditTeamData teamData = TeamManager.mInstance.mEditTeam;
				teamData.mEntryCupType = (int)GameStateManager.mCurrentCupData.cup_type;
				teamData.mEntryScheduleValue = GameStateManager.mCurrentCupData.scheduleValue;

				int schedule = GameStateManager.mCurrentCupData.scheduleValue;
				// The phase id is 0 unless this is a middle entry and phase 1 data exists for the
				// schedule, in which case that phase's id is saved as the last phase.
				int phase_id = 0;
				if( _middle_entry ) {
					CupPhaseData cupPhaseData = CupPhaseDataManager.GetData( schedule, 1 );
					if( cupPhaseData != null ) {
						phase_id = cupPhaseData.id;
					}
				}
				SaveDataManager.Data.m_EntryCupType = (int)GameStateManager.mCurrentCupData.cup_type;
				SaveDataManager.Data.m_EntryTargetScheduleValue = schedule;
				SaveDataManager.Data.m_CupLastPhaseId = phase_id;
				SaveDataManager.Data.m_IsLostEntryCup = false;
				SaveDataManager.Save();

				// Campaign items from the save response are shown first when present and then
				// cleared. mIsCompletedEntry and _after run after that dialog, or at once when
				// there are no items.
				List<GetCampaignItem> getitemList = MatchSceneData.GetInstance().mGetCampaignItems;
				if( getitemList != null ) {
					StartCoroutine( dialogManager.CallCampaignItemDialog( getitemList, delegate( Dialog dialogAward, int resultAward ) {
					}, "MSG_RESULT_T_TITLE", delegate() {
						MatchSceneData.GetInstance().mGetCampaignItems = null;

						mIsCompletedEntry = true;
						if( _after != null ) {
							_after( _result );
						}
					} ) );
				} else {
					mIsCompletedEntry = true;
					if( _after != null ) {
						_after( _result );
					}
				}
			}, true );
		}


		/// <summary>
		/// True only when the edit team has a positive entry schedule and the regulation check for
		/// the given flag passes. Flags other than the cup and regulation-cup constants, or a null
		/// or non-positive schedule, give false.
		/// </summary>
		public bool IsEntryCheck( int _cupflag ) {
			EditTeamData editTeamData = TeamManager.mInstance.mEditTeam;
			bool ret = false;
			if( editTeamData.mEntryScheduleValue != null ) {
				int scheduleValue = editTeamData.mEntryScheduleValue.Value;
				if( scheduleValue > 0 ) {
					if( _cupflag == GameConstantDataManager.Get( "DECK_TYPE_CUP" ).intValue ) {
						// For the cup flag, the first CUP entry that has a target schedule
						// replaces the schedule stored on the edit team.
						List<CurrentCup> entryCupData = GameStateManager.GetEntryCupData();
						if( entryCupData != null ) {
							foreach( CurrentCup entryCup in entryCupData ) {
								if( entryCup.cup_type == (int)CupType.CUP && entryCup.target_schedule_value != null ) {
									scheduleValue = entryCup.target_schedule_value.Value;
									break;
								}
							}
						}

						DeckRegulation _checkObject = new DeckRegulation();
						_checkObject.matchType = TheGame.MatchType.RepresentationGame;
						_checkObject.cupScheduleValue = scheduleValue;
						_checkObject.cupType = (CupType)editTeamData.mEntryCupType;
						if( _checkObject.CheckEntry( false, true, false, null ) ) {
							ret = true;
						}
					} else if( _cupflag == GameConstantDataManager.Get( "DECK_TYPE_REGULATION_CUP" ).intValue ) {
						DeckRegulation _checkObject = new DeckRegulation();
						_checkObject.matchType = TheGame.MatchType.RegulationRepresentationGame;
						_checkObject.regulationScheduleValue = scheduleValue;
						if( _checkObject.CheckEntry( false, true, false, null ) ) {
							ret = true;
						}
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// Tests the original deck for the cup flag first, then for the regulation flag, and writes
		/// the first match to _cupflag. When neither matches, _cupflag keeps its value and false is
		/// returned.
		/// </summary>
		public bool GetEntryCupInfo( ref int _cupflag ) {
			TeamData deck_data = TeamManager.mInstance.mEditTeam.m_OriginTeamData;
			if( deck_data != null ) {
				int cup_flag = GameConstantDataManager.Get( "DECK_TYPE_CUP" ).intValue;
				if( deck_data.CheckDeckType( cup_flag ) ) {
					_cupflag = cup_flag;
					return true;
				}
				cup_flag = GameConstantDataManager.Get( "DECK_TYPE_REGULATION_CUP" ).intValue;
				if( deck_data.CheckDeckType( cup_flag ) ) {
					_cupflag = cup_flag;
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// entry_change tells whether the deck is a cup or regulation-cup deck, and cup_flag holds
		/// that flag or -1. Entry decks must still pass IsEntryCheck; other decks must pass a
		/// general DeckRegulation validity check.
		/// </summary>
		public bool CheckRegulationBeforeSaveTeam( out bool entry_change, out int cup_flag ) {
			int _cup_flag = -1;
			entry_change = GetEntryCupInfo( ref _cup_flag );
			cup_flag = _cup_flag;
			if( entry_change ) {
				//有効日であるかの判定
				if( !IsEntryCheck( _cup_flag ) ) {
					return false;
				}
			} else {
				// レギュレーションチェック:デッキ状況
				DeckRegulation limit = new DeckRegulation();
				limit.Setup( false );
				if( !limit.IsValid() ) {
					return false;
				}
			}
			return true;
		}


		/// <summary>
		/// Only while the edit team is editing does it run the regulation check and save after the
		/// user picks yes (result 1). Otherwise it shows the DECKCHECK_05 message and saves
		/// nothing.
		/// </summary>
		public void OnClickSaveBtn() {
			Sound.PlayDecideSE();

			DialogManager dialogManager = DialogManager.mInstance;

			TeamManager teamManager = TeamManager.mInstance;
			EditTeamData editTeamData = teamManager.mEditTeam;

			//メイン デッキを保存しようとしたときのみ
			if( editTeamData.m_IsEditing ) {
				int cup_flag = -1;
				bool entry_change = false;
				if( !CheckRegulationBeforeSaveTeam( out entry_change, out cup_flag ) ) {
					return;
				}

				//成功
				DialogManager.mInstance.CallAppliDialogBase( TextDataManager.Change( "MSG_FORMATION_D_DECKCHECK_01" ), BaseDialog.ButtonType.YesNoClose, delegate( Dialog dialog, int result ) {
					if( result == 1 ) {
						// The flag defaults to -1, so this save sends no override deck type and no
						// cup data.
						SaveTeam( entry_change );
					}
				}, true );
			} else {
				string mes_id = "MSG_FORMATION_D_DECKCHECK_05";
				dialogManager.CallAppliDialogBase( TextDataManager.Change( mes_id ), BaseDialog.ButtonType.Ok, delegate( Dialog _dialog, int _result ) {
				}, true );
			}
		}


		/// <summary>
		/// Clones the current main deck into slot deck_num with a default name and every deck flag
		/// cleared, so the copy is neither main, cup nor spare. Does nothing if the slot is taken
		/// or the main deck is missing.
		/// </summary>
		public void CreateTeam( int deck_num, SaveAfter after = null ) {
			// 既に存在している場合は何もしない
			if( GameStateManager.GetTeamData( deck_num ) != null ) {
				return;
			}
			// コピー元データの取得
			TeamData copyTeam = GameStateManager.GetTeamData( GameStateManager.GetCurrentMainDeckNum() );
			if( copyTeam == null ) {
				return;
			}

			// メインであるので、クローンしてちょっとデータ変更
			TeamData team = copyTeam.Clone() as TeamData;
			team.deck_num = deck_num;
			team.deck_name = EditTeamData.GetDefaultDeckName( deck_num );
			team.main_deck_flag = 0;
			team.cup_deck_flag = 0;
			team.regulation_cup_deck_flag = 0;
			team.guild_cup_deck_flag = 0;
			team.spare_deck_flag1 = 0;
			team.spare_deck_flag2 = 0;
			team.spare_deck_flag3 = 0;
			team.spare_deck_flag4 = 0;
			team.spare_deck_flag5 = 0;
			team.spare_deck_flag6 = 0;
			team.AfterSetup();

			// Sent with a null deck type override and no cup data (0 and null).
			new MessageSaveUserTeam(
				delegate( Core.NetworkMessage message ) {
					MessageSaveUserTeam msg = message as MessageSaveUserTeam;
					if (msg.IsSuccess) {
						// キャンペーンアイテム
						MatchSceneData.GetInstance().mGetCampaignItems = msg.mGetCampaignItems;
						
						// The server's team list replaces the local data before the reload, so the
						// edit team sees the new deck.
						GameStateManager.UpdateTeamData (msg.mUserTeams);
						// データリロード
						TeamManager.mInstance.mEditTeam.Reload ();

						if (after != null) {
							after(true);
						}
						return true;
					}
					// エラーに聞きそうな場合は成功扱いにしておく
					return SaveTeamError( message, after );
				},
				null,
				team.deck_num, team,
				0, null
			).Send();
		}


		/// <summary>
		/// A _flag of -1 means no override deck type, and the cup type and schedule are sent only
		/// when _flag equals the cup or regulation-cup constant. The method always returns true;
		/// the real result arrives through _after.
		/// </summary>
		public bool SaveTeam( bool _is_entry_change, int _flag = -1, SaveAfter _after = null ) {
			TeamManager teamManager = TeamManager.mInstance;
			DialogManager dialogManager = DialogManager.mInstance;

			int call_cup_type = 0;
			int? call_schedule_value = null;

			int? override_deck_type = null;
			if( _flag != -1 ) {
				override_deck_type = _flag;
			}

			int cup_flag = GameConstantDataManager.Get( "DECK_TYPE_CUP" ).intValue;
			int reg_flag = GameConstantDataManager.Get( "DECK_TYPE_REGULATION_CUP" ).intValue;
			if( _flag == cup_flag || _flag == reg_flag ) {
				call_cup_type = (int)GameStateManager.mCurrentCupData.cup_type;
				call_schedule_value = GameStateManager.mCurrentCupData.scheduleValue;
			}

			// ポジション情報更新
			teamManager.mPlayerTeam.UpdateTeamData();

			EditTeamData editTeamData = TeamManager.mInstance.mEditTeam;

			TeamData teamData = editTeamData.m_CurrentTeamData;
			string mes_id;
			// After a successful save, SAVE_DECK_01 is shown when entry_change is true and
			// DECKCHECK_05 otherwise.
			if( _is_entry_change ) {
				mes_id = "MSG_FORMATION_D_SAVE_DECK_01";
			} else {
				mes_id = "MSG_FORMATION_D_DECKCHECK_05";
			}
			new MessageSaveUserTeam(
				delegate( Core.NetworkMessage message ) {
					MessageSaveUserTeam msg = message as MessageSaveUserTeam;
					if (message.IsSuccess) {
						// キャンペーンアイテム
						MatchSceneData.GetInstance().mGetCampaignItems = msg.mGetCampaignItems;
						
						GameStateManager.UpdateTeamData (msg.mUserTeams);
						// データリロード
						editTeamData.Reload ();

						// During the tutorial (gacha flag set, first team-save flag not yet set),
						// success skips the dialog and calls _after directly.
						if( !SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_SAVE_USER_TEAM_1" ) &&
							SaveDataManager.Data.m_TutorialEventData.GetEventFlag( "TUTORIAL_STATUS_PLAY_GACHA_1" ) ) {
							if( _after != null ) {
								_after(true);
							}
						} else {
							dialogManager.CallAppliDialogBase( TextDataManager.Change( mes_id ), BaseDialog.ButtonType.Ok, delegate( Dialog _dialog, int _result ) {
								if( _after != null ) {
									_after(true);
								}
							}, true );
						}
						return true;
					}

					// リセットはエラー
					editTeamData.Reset();
					// エラーに聞きそうな場合は成功扱いにしておく
					return SaveTeamError( message, _after );
				},
				override_deck_type,
				teamData.deck_num, teamData,
				call_cup_type, call_schedule_value
			).Send();

			return true;
		}


		/// <summary>
		/// Returns false for a null message, and also for any status that has no message here,
		/// including the three CANNOT_TEAM_SAVE cases and CUP_ENTRY_OUT_OF_PERIOD; _after then gets
		/// false at once. When a message is shown it returns true, and _after gets false after OK
		/// unless the cup scene is reloaded instead.
		/// </summary>
		public bool SaveTeamError( Core.NetworkMessage _message, SaveAfter _after = null ) {
			bool ret = true;
			string errorMesId = string.Empty;
			bool returnToCup = false;

			if( _message == null ) {
				return false;
			}

			switch( _message.Status ) {
			case StatusCode.CANNOT_TEAM_SAVE_ON_ABROAD:
				break;
			case StatusCode.CANNOT_TEAM_SAVE_ON_TRADE:
				break;
			case StatusCode.CANNOT_TEAM_SAVE_ON_CLUBHOUSE:
				break;
			case StatusCode.CUP_REGULATION_VIOLATION:
			{
				errorMesId = TextDataManager.Change( "MSG_FORMATION_D_MATCH_ENTRY_01" );
				MessageSaveUserTeam msg = _message as MessageSaveUserTeam;
				if( msg != null ) {
					TheGame.MatchType matchType = TheGame.MatchType.FriendlyMatch;
					CupType cupType = GameStateManager.mCurrentCupData.cup_type;
					int scheduleValue = -1;
					switch( cupType ) {
					case CupType.CUP:
						matchType = TheGame.MatchType.RepresentationGame;
						scheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
						break;
					case CupType.REGULATION:
						matchType = TheGame.MatchType.RegulationRepresentationGame;
						scheduleValue = GameStateManager.mCurrentCupData.scheduleValue;
						break;
					}

					// Violation details from the server's regulation check are appended to the
					// base text. For cup types other than CUP and REGULATION the match type stays
					// FriendlyMatch and the schedule stays -1.
					errorMesId += DeckRegulation.GetViolationText( msg.mRegulationCheck, matchType, cupType, scheduleValue );
				}
			}
				break;
			case StatusCode.CUP_AWARD_NOT_RECEIVED_JOIN:
				errorMesId = TextDataManager.Change( "MSG_PHASEMENU_D_02" );
				// Marks the award as not received. After OK, sceneChangeCup runs and _after is not
				// called.
				GameStateManager.mCurrentCupData.awardNotReceived = true;
				returnToCup = true;
				break;
			case StatusCode.CUP_ENTRY_OUT_OF_PERIOD:
				break;
			}

			if( errorMesId.Length > 0 ) {
				DialogManager.mInstance.CallAppliDialogBase( errorMesId, BaseDialog.ButtonType.Ok, delegate ( Dialog dialog, int result ) {
					if( returnToCup ) {
						sceneChangeCup();
					} else {
						if( _after != null ) {
							_after( false );
						}
					}
				}, true );
			} else {
				ret = false;
				if( _after != null ) {
					_after( false );
				}
			}

			return ret;
		}


		/// <summary>
		/// Fetches the possible cups, stores them as the current cup data and has the edit menu
		/// update its scene. On failure, or when the reply has another type, it returns false and
		/// the scene stays.
		/// </summary>
		void sceneChangeCup() {
			new MessageGetPossibilityCup( delegate( Core.NetworkMessage message ) {
				MessageGetPossibilityCup possibilityMessage = message as MessageGetPossibilityCup;
				if( possibilityMessage != null && message.IsSuccess ) {
					// 次に入力されうるカップの登録
					GameStateManager.SetCurrentCupData( possibilityMessage );

					eEditMenu.UpdateScene( true, SceneChanger.SceneName.INVALID );

					return true;
				} else {
					return false;
				}
			}, null).Send();
		}


		/// <summary>
		/// Receives true after a successful save and its dialogs, and false after a failed one.
		/// </summary>
		public delegate void SaveAfter( bool _result );
	}
}
