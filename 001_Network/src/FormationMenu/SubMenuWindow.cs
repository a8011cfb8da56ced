/*
 * Runs a popup sub-menu over the formation screen with three lockable buttons: two for the club
 * house and one for cancelling a cup entry. Init sets up state, shows the window and registers it
 * with BackButtonManager. Update handles the back key and advances a small IN/WAIT/OUT state
 * machine, where OUT closes the window through Exit on the next frame. Leaving for the club house
 * may first save the deck through the StartButton's CheckRegulationBeforeSaveTeam and SaveTeam, or
 * confirm discarding edits, before the callback given to Init runs. Entry cancel sends
 * MessageCancelCupEntry and, on success, clears the entry from the edit team and the save data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameCore;
using Network;

namespace FormationMenu
{
	public class SubMenuWindow : MonoBehaviour
	{
		public delegate void CallBackChange();

		/// <summary>
		/// IN lasts one Update before turning into WAIT; the close handlers set OUT, and the next
		/// Update closes the window.
		/// </summary>
		enum State
		{
			IN = 0,	// 開始
			WAIT,	// 待機
			OUT,	// 終了
		}

		public StartButton				e_StartButton;
		public TacticalManager			e_TacticalList;
		public LockButton				eClubHouseBtn;
		public LockButton				eSendClubHouseBtn;
		public LockButton				eEntryCancelBtn;
		private SubMenuWindow.CallBackChange	m_clubHouseCallBack;
		private SubMenuWindow.State			m_state;
		private Type					m_editType;
		private bool					m_isAddBackButton = false;
		/// <summary>
		/// True only when the player team has no friend players set; it decides whether leaving for
		/// the club house offers to save first.
		/// </summary>
		private bool					m_isCheckSave = true;

		/// <summary>
		/// Stays hidden until Init activates it.
		/// </summary>
		void Awake() {
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Lock state is worked out again each time the window is shown, because the entry may have
		/// changed.
		/// </summary>
		void OnEnable() {
			SetEntryCancelBtn();
		}


		public void Init(bool _clubhouse_active, Type _type, CallBackChange _club){
			m_clubHouseCallBack = _club;
			m_editType = _type;
			m_state = SubMenuWindow.State.IN;

			// Both club house buttons are locked when _clubhouse_active is false.
			eClubHouseBtn.mLocked = !_clubhouse_active;
			m_isCheckSave = TeamManager.mInstance.mPlayerTeam.GetSettingFriendPlayerNum() == 0;

			eSendClubHouseBtn.mLocked = (!_clubhouse_active);

			SetEntryCancelBtn();

			gameObject.SetActive(true);
			// Registration lets BackButtonProc in Update route the back key here;
			// m_isAddBackButton makes Exit remove it only once.
			BackButtonManager.Instance.AddList(gameObject,false);
			m_isAddBackButton = true;
		}


		/// <summary>
		/// mLocked is false only in Entry mode when the edit team has a nonzero entry cup type, so
		/// cancel can be pressed only when there is an entry to cancel.
		/// </summary>
		private void SetEntryCancelBtn() {
			bool enable = true;
			if( m_editType == Type.Entry ) {
				if( TeamManager.mInstance.mEditTeam.mEntryCupType != 0 ) {
					enable = false;
				}
			}
			eEntryCancelBtn.mLocked = enable;
		}


		public void Exit() {
			if (m_isAddBackButton) {
				BackButtonManager.Instance.DeleteList(gameObject);
				m_isAddBackButton = false;
			}
			gameObject.SetActive(false);
		}


		/// <summary>
		/// The back button is handled only while no dialog is open. OUT removes the window from the
		/// back-button list and deactivates it.
		/// </summary>
		void Update() {
			// The back key is ignored while any dialog is open or once closing has started.
			if(!DialogManager.mInstance.IsExistDialogAll){
				if (m_state != SubMenuWindow.State.OUT){
					BackButtonManager.Instance.BackButtonProc(this.gameObject, OnClickClose);
				}
			}
			// OnClickClose only sets OUT; Exit is called here, on the next Update.
			switch (m_state) {
			case SubMenuWindow.State.IN:
				m_state = SubMenuWindow.State.WAIT;
				break;
			case SubMenuWindow.State.OUT:
				m_state = SubMenuWindow.State.WAIT;

				Exit();
				break;
			}
		}// func

		public void OnClickClose() {
			Sound.PlayCancelSE();
			m_state = SubMenuWindow.State.OUT;
		}


		public void OnClickClubHouse() {
			Sound.PlayDecideSE();

			// When not editing, the window closes at once. When editing with no friend players,
			// yes (1) saves and closes only if the save succeeds, a failed regulation check does
			// nothing, and result 2 asks to discard. With friend players set, it goes straight to
			// the discard prompt.
			if( TeamManager.mInstance.mEditTeam.m_IsEditing ) {
				//メイン、キャンペーンデッキ以外はこの現象発生不可能になりセーブチェック不要
				if( m_isCheckSave ) {
					string _text = TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_01");

					DialogManager.mInstance.CallAppliDialogBase(_text, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int dialog1_result) {
						if (dialog1_result == 1) {
							int cup_flag = -1;
							bool entry_change = false;

							//登録していたが既にエントリー期間ではない
							if( e_StartButton.CheckRegulationBeforeSaveTeam( out entry_change, out cup_flag ) ) {
								//Yes
								e_StartButton.SaveTeam( entry_change, cup_flag, ( bool save_result ) => {
									if( save_result ) {
										m_state = SubMenuWindow.State.OUT;
										if (m_clubHouseCallBack != null) {
											m_clubHouseCallBack ();
										}
									}
								});
							}
						} else if (dialog1_result == 2) {
							comfirmDeleteDeck();
						}
					}, true);
				} else {
					comfirmDeleteDeck();
				}
			} else {
				m_state = SubMenuWindow.State.OUT;
				if (m_clubHouseCallBack != null) {
					m_clubHouseCallBack ();
				}
			}
		}


		/// <summary>
		/// Yes (result 1) closes the window and runs the club house callback without saving.
		/// </summary>
		public void comfirmDeleteDeck(){
			string _text = TextDataManager.Change("MSG_FORMATION_D_DECKCHECK_02");
			
			DialogManager.mInstance.CallAppliDialogBase(_text, BaseDialog.ButtonType.YesNoClose, delegate(Dialog dialog, int result) {
				if (result == 1) {
					m_state = SubMenuWindow.State.OUT;
					if (m_clubHouseCallBack != null) {
						m_clubHouseCallBack ();
					}
				}
			}, true);
		}


		/// <summary>
		/// Ignored while any dialog is open, so a second confirmation cannot stack.
		/// </summary>
		public void OnClickEntryCancel() {
			DialogManager dialogManager = DialogManager.mInstance;
			if (dialogManager.IsExistDialogAll) {
				return;
			}

			Sound.PlayDecideSE();

			string msg = "MSG_FORMATION_D_CANCEL_CHECK";
			EditTeamData editTeamData = TeamManager.mInstance.mEditTeam;
			int cupType = editTeamData.mEntryCupType;
			int? schedule_id = editTeamData.mEntryScheduleValue;
			// For CUP entries, the schedule of the first CUP in the current entry cup data
			// replaces the stored one.
			if( cupType == (int)CupType.CUP ) {
				List<CurrentCup> entryCupData = GameStateManager.GetEntryCupData();
				foreach( CurrentCup entryCup in entryCupData ) {
					if( entryCup.cup_type == (int)CupType.CUP ) {
						schedule_id = entryCup.target_schedule_value.Value;
						break;
					}
				}
			}

			if( cupType == (int)CupType.CUP && schedule_id != null ) {
				CupScheduleData cupScheduleData = CupScheduleDataManager.Get( schedule_id.Value );
				if( cupScheduleData != null ) {
					// world_cup_type values 2 and 3 select the _GRADE variant of the confirmation
					// text.
					if( cupScheduleData.world_cup_type == 2 || cupScheduleData.world_cup_type == 3 ) {
						msg = "MSG_FORMATION_D_CANCEL_CHECK_GRADE";
					}
				}
			}

			dialogManager.CallAppliDialogBase( TextDataManager.Change( msg ), BaseDialog.ButtonType.YesNoClose, delegate( Dialog dialog, int result ) {
				if (result == 1) {
					cupEntryCancel( schedule_id );
				}
			}, true );
		}


		/// <summary>
		/// Nothing is sent when schedule_id is null.
		/// </summary>
		void cupEntryCancel( int? schedule_id ) {
			int cupType = 0;
			EditTeamData editTeamData = TeamManager.mInstance.mEditTeam;
			cupType = editTeamData.mEntryCupType;
			if( schedule_id != null ) {
				new MessageCancelCupEntry( callBackMessage, cupType, schedule_id.Value ).Send();
			}
		}


		/// <summary>
		/// On success it removes the entry from the possible cups, refreshes the deck flags, clears
		/// the edit team's entry fields, locks the cancel button again and zeroes the saved entry
		/// data. On failure it returns false and changes nothing.
		/// </summary>
		bool callBackMessage( Core.NetworkMessage message ) {
			if( message.IsSuccess ) {
				EditTeamData editTeamData = TeamManager.mInstance.mEditTeam;
				if( GameStateManager.mCurrentCupData != null && GameStateManager.mCurrentCupData.possibilityCupInfo != null ) {
					GameStateManager.mCurrentCupData.possibilityCupInfo.CancelCurrentCups( editTeamData.mEntryCupType, editTeamData.mEntryScheduleValue );
				}

				MessageCancelCupEntry msg = message as MessageCancelCupEntry;
				if( msg != null ) {
					GameStateManager.UpdateUserDeckFlag( msg.mUserTeams );
					editTeamData.UpdateUserDeckFlag();

					if( e_TacticalList != null ) {
						e_TacticalList.SetDeckInfo( editTeamData.m_CurrentTeamData );
					}
				}
				editTeamData.mEntryCupType = 0;
				editTeamData.mEntryScheduleValue = null;
				SetEntryCancelBtn();

				SaveDataManager.Data.m_EntryCupType = 0;
				SaveDataManager.Data.m_EntryTargetScheduleValue = 0;
				SaveDataManager.Data.m_CupLastPhaseId = 0;
				SaveDataManager.Data.m_IsLostEntryCup = false;
				SaveDataManager.Save();
				return true;
			}
			return false;
		}
	}
}
