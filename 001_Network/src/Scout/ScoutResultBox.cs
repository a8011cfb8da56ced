/*
 * Shows the contents of a box-type gacha as eight rarity rows, each a title, an optional emblem, a
 * colon and an "amount minus num of amount" count. It also switches between a Reset button, shown
 * when those counts sum to zero, and an OK button. generate rebuilds the rows and buttons on each
 * enable. The reset flow is a small state machine driven by Update. ClickResetButton opens a
 * Yes/No/Close dialog and enters CONFIRM, and callBackDialogCommon stores the answer in
 * m_dialogResult. Yes sends ResetBoxGacha and moves through RESET to NOTICE, which waits for
 * message.mSuccess, hides the view, regenerates with m_newFlag set and shows a notice dialog.
 */
namespace Scout
{
	using UnityEngine;
    using UnityEngine.UI;

    public class ScoutResultBox : ScoutBase
    {
        // ScoutScene.
		public ScoutScene						eScoutScene;

        // Box Result Image.
        public GameObject						eGameObject;

        // Title Text
        public Text								eTextTitle;

		// 箱の中身テーブル.
		[System.Serializable]
		public struct BoxText
		{
			// 7*の数.
			public Text							title;

			// OT/OT光の場合のエンブレム.
			public RawImage						speciality;

			// [:]の文字.
			public Text							colon;

			// 枚数.
			public Text							value;
		}

		/// <summary>
		/// One row per TextBoxRarerityType, indexed by its value; the length can be changed in the
		/// Inspector, so setBoxInfo checks bounds before each access.
		/// </summary>
		public BoxText[]						eBoxTexts					= new BoxText[(int)ScoutResultBox.TextBoxRarerityType.MAX];

		// Text : Message first part(Big).
		public Text								eText;

        // Text : Message second part(Small).
        public Text								eTextSubTitle;
        
        // Reset Button.
        public Button							eBtnReset;

        // Ok Button.
        public Button							eBtnOk;

		// Text.
		public Text								eTextBtnReset;
		public Text								eTextBtnOk;

		// Dialog.
		private State							m_state						= State.IDLE;
		/// <summary>
		/// Last answer written by the dialog callback. ClickResetButton sets it to Result.Kind
		/// before opening, and CONFIRM only acts on Yes, No or Close.
		/// </summary>
		private int								m_dialogResult				= 0;
		/// <summary>
		/// Set only after a successful reset; nothing in this class sets it back to false. generate
		/// uses it to choose the main message.
		/// </summary>
		private bool							m_newFlag					= false;

		/// <summary>
		/// Rarity number for each row index, in TextBoxRarerityType order: RARE7S and RARE7 both
		/// map to 7. It feeds the row title and the red highlight match against the drawn player's
		/// rarity_id.
		/// </summary>
		private readonly int[]					TEXT_BOX_RARERITY_NUM		= 
		{
			7,
			7,
			6,
			5,
			4,
			3,
			2,
			1,
		};

		/// <summary>
		/// Reset-flow steps polled by Update; IDLE does nothing, and NUM is never assigned in this
		/// class.
		/// </summary>
		private enum State
		{
			IDLE = 0,
			CONFIRM,
			RESET,
			NOTICE,

			NUM,
		};

		/// <summary>
		/// Row order for eBoxTexts and TEXT_BOX_RARERITY_NUM; MAX equals the row count, 8.
		/// </summary>
		enum TextBoxRarerityType
		{
			RARE7S = 0,
			RARE7,
			RARE6,
			RARE5,
			RARE4,
			RARE3,
			RARE2,
			RARE1,

			MAX,
		};

		private void OnEnable()
        {
			generate();
		}
    
		public override void SetActive(bool active)
		{
			// Inter class processes.
			base.SetActive(active);

			// Active is false ?
			if (!active)
			{
				clear();
			}
		}

		/// <summary>
		/// eScoutScene is dereferenced here without a check, so it must be assigned while this
		/// component is enabled.
		/// </summary>
		private void Update()
		{
			Messanger message					= eScoutScene.GetMessanger();
			switch (m_state)
			{
			case State.IDLE:
				{
				}
				break;
			case State.CONFIRM:
				{
					// Game Object OFF.
					if (eGameObject != null)
					{
						eGameObject.SetActive(false);
					}

					// Reset ?
					if (m_dialogResult == (int)BaseDialog.Result.Yes)
					{
						// Success ?
						if (message != null &&
							message.mUserGachas != null &&
							message.mUserGachas.Count > eScoutScene.mGachaId)
						{
							// Reset message.
							message.ResetBoxGacha(message.mUserGachas[eScoutScene.mGachaId].gacha_schedule_id);
							// If the Yes guard fails, the state stays CONFIRM and the check
							// repeats next frame.
							m_state			= State.RESET;
						}
					}
					else if (m_dialogResult == (int)BaseDialog.Result.No || m_dialogResult == (int)BaseDialog.Result.Close)
					{
						// Panel.off.
						gameObject.SetActive(false);
						m_state				= State.IDLE;
					}

				}
				break;
			case State.RESET:
				{
					// RESET lasts exactly one frame before waiting for the result in NOTICE.
					m_state					= State.NOTICE;
				}
				break;
			// Stays in NOTICE until message.mSuccess is true.
			case State.NOTICE:
				{
					// Success ?
					if (message != null && message.mSuccess == true)
					{
						// Update flag.
						m_newFlag			= true;

						// Panel.off.
						gameObject.SetActive(false);
						
						// The state returns to IDLE before regenerating. The notice dialog reuses
						// callBackDialogCommon, and its answer is ignored because IDLE does not
						// read m_dialogResult.
						m_state				= State.IDLE;

						// Re generate.
						generate();

						// DisplayDialog confirmation.
                        DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_GACHA_D_CHECK12")),
                                               BaseDialog.ButtonType.Ok, new Dialog.Callback(callBackDialogCommon), true, null, false);
					}
				}
				break;
			}
			message									= null;
		}

        /*
         *	Reset button.
         */
        public void ClickResetButton()
        {
			// Initialize dialog result.
			m_dialogResult							= (int)BaseDialog.Result.Kind;

			// Dialog Open.
            DialogManager.mInstance.CallAppliDialogBase(StringUtility.Format(TextDataManager.Change("MSG_GACHA_D_CHECK11")), BaseDialog.ButtonType.YesNoClose, new Dialog.Callback(callBackDialogCommon), true, null, false);

			// Confirmation of resetting state.
			m_state									= State.CONFIRM;

			// SE.
			Sound.PlayDecideSE();
        }

		/*
         *	OK Button.
         */
		public void ClickOkButton()
        {
			// Panel.off.
			gameObject.SetActive(false);
			// Hiding always returns the flow to IDLE, so a pending CONFIRM or NOTICE is abandoned.
			m_state									= State.IDLE;

			// SE.
			Sound.PlayDecideSE();
        }

        /*
         *	Close button.
         */
        public void ClickCloseButton()
        {
			// Panel.off.
			gameObject.SetActive(false);
			m_state									= State.IDLE;

			// SE.
			Sound.PlayDecideSE();
        }

        /// <summary>
        /// Clears all texts first, then sums each row's remaining count into boxCount. If the
        /// message, the indices or the drawn result are missing, boxCount stays 0 and the Reset
        /// button is offered. A null eScoutScene returns before any button is touched.
        /// </summary>
        private void generate()
		{
			clear();

			// Box rarerity count.
			int boxCount							= 0;

			if (eScoutScene == null) return;

			Messanger message						= eScoutScene.GetMessanger();
			if (message != null       &&
				message.mUserGachas != null &&
				message.mUserGachas.Count > eScoutScene.mGachaId &&
				message.mGachaResults != null &&
				message.mGachaResults.Count > eScoutScene.mElevenNo &&
				message.mGachaResults[eScoutScene.mElevenNo] != null)
			{
				// The player from the current draw slot (mElevenNo) is used only to decide which
				// row turns red.
				OwnedFootballerData player_data				= ScoutScene.GetOwnedFootballerData(message.mGachaResults[eScoutScene.mElevenNo], eScoutScene.m_UsedMyTicket);
				GachaSchedulesData	 scheduleGacha			= GachaSchedulesDataManager.GetGachaSchedulesDataWithGroupId(message.mUserGachas[eScoutScene.mGachaId].gacha_schedule_id);
				
				if (player_data != null && scheduleGacha != null)
				{
					// Each row adds amount − num. Example: amount 10 and num 4 show 6 of 10 and
					// add 6. Reset appears only when the eight contributions total 0.
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE7S, scheduleGacha.rare7s_amount, message.mUserGachas[eScoutScene.mGachaId].rare7s_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE7 , scheduleGacha.rare7_amount , message.mUserGachas[eScoutScene.mGachaId].rare7_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE6 , scheduleGacha.rare6_amount , message.mUserGachas[eScoutScene.mGachaId].rare6_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE5 , scheduleGacha.rare5_amount , message.mUserGachas[eScoutScene.mGachaId].rare5_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE4 , scheduleGacha.rare4_amount , message.mUserGachas[eScoutScene.mGachaId].rare4_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE3 , scheduleGacha.rare3_amount , message.mUserGachas[eScoutScene.mGachaId].rare3_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE2 , scheduleGacha.rare2_amount , message.mUserGachas[eScoutScene.mGachaId].rare2_num, ref player_data);
					boxCount += setBoxInfo(ScoutResultBox.TextBoxRarerityType.RARE1 , scheduleGacha.rare1_amount , message.mUserGachas[eScoutScene.mGachaId].rare1_num, ref player_data);
				}
				scheduleGacha										= null;

				if (player_data != null)
				{
					player_data.pcData								= null;
					player_data.commonData							= null;
					player_data.dynamicData							= null;
					player_data.levelData							= null;
					player_data										= null;
				}
			}

			if (eGameObject != null)
            {
                eGameObject.SetActive(true);
            }

            if (eTextTitle != null)
            {
                eTextTitle.text = TextDataManager.Change("MSG_GACHA_T_BOX_01");
            }

			if (eBtnReset != null)
            {
				// Reset and OK are mutually exclusive: exactly one of them is shown, chosen by
				// whether boxCount is 0.
				eBtnReset.gameObject.SetActive(boxCount == 0);
            }

			if (eTextBtnReset != null)
            {
                eTextBtnReset.text = TextDataManager.Change("MSG_GACHA_B_BOX_19");
            }

			if (eBtnOk != null)
            {
				eBtnOk.gameObject.SetActive(!(boxCount == 0));
            }

			if (eTextBtnOk != null)
            {
                eTextBtnOk.text = TextDataManager.Change("MSG_COMMON_B_OK");
            }

			if (eText != null)
			{
				// After a successful reset the main message switches from the initial explanation
				// to the reset notice text.
				if (m_newFlag)
				{
					// 施設ボックスが新設された.
					eText.text						= TextDataManager.Change("MSG_GACHA_D_CHECK12");
				}
				else
				{
					// Initial explanation.
					eText.text						= TextDataManager.Change("MSG_GACHA_T_BOX_04");
				}
				eText.gameObject.SetActive(true);
			}

            if (eTextSubTitle != null)
            {
                eTextSubTitle.text = TextDataManager.Change("MSG_GACHA_T_BOX_02");
            }

			message		= null;		
		}

		/// <summary>
		/// Returns amount − num only when the row exists, its value label is assigned and amount is
		/// above 0; otherwise it returns 0. A row with amount 0 shows a fixed text instead of a
		/// count.
		/// </summary>
		private int setBoxInfo(ScoutResultBox.TextBoxRarerityType type, int amount, int num, ref OwnedFootballerData player_data)
		{
			int result									= 0;
			int box_index								= (int)type;

			// Rows beyond the Inspector array length are skipped entirely and contribute 0.
			if(box_index < eBoxTexts.Length)
			{
				if (eBoxTexts[box_index].title != null && box_index < TEXT_BOX_RARERITY_NUM.Length)
				{
                    eBoxTexts[box_index].title.text = StringUtility.Format(TextDataManager.Change("MSG_GACHA_T_BOX_03"), TEXT_BOX_RARERITY_NUM[box_index].ToString());
				}

				if (eBoxTexts[box_index].speciality != null)
				{
					// Every row with an emblem image gets the special-specialty emblem, regardless
					// of which rarity the row stands for.
					GameCommonManager.SetRarityShortImage(eBoxTexts[box_index].speciality.gameObject, ScoutScene.SpecialtyIdSpecial);
				}

				if (eBoxTexts[box_index].colon != null)
				{
					eBoxTexts[box_index].colon.text				= TextDataManager.Change("MSG_GACHA_T_BOX_06");
				}

				if (eBoxTexts[box_index].value != null)
				{
					if (amount > 0)
					{
						int scored							= (amount - num);
						result								+= scored;

						eBoxTexts[box_index].value.text		= StringUtility.Format(TextDataManager.Change("MSG_GACHA_T_BOX_18"), scored.ToString(), amount.ToString());
					}
					else
					{
						eBoxTexts[box_index].value.text		= TextDataManager.Change("MSG_GACHA_T_BOX_05");
					}

					// 獲得したレアリティなら赤色.
					if (box_index < TEXT_BOX_RARERITY_NUM.Length &&
						player_data != null && 
						player_data.commonData != null && 
						player_data.commonData.rarity_id == TEXT_BOX_RARERITY_NUM[box_index] &&
						(eBoxTexts[box_index].speciality == null || player_data.commonData.other_pc_footballers_specialty_id != ScoutScene.SpecialtyIdNone))
					{
						eBoxTexts[box_index].title.color	= Color.red;
						eBoxTexts[box_index].value.color	= Color.red;
					}
					else
					{
						eBoxTexts[box_index].title.color	= Color.white;
						eBoxTexts[box_index].value.color	= Color.white;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Empties every text and emblem texture so stale values do not show before the next
		/// generate.
		/// </summary>
		private void clear()
		{
			if (eTextTitle != null)
			{
				eTextTitle.text					= string.Empty;
			}

			if (eBoxTexts != null)
			{
				for(int i = 0; i < eBoxTexts.Length; i++)
				{
					// BoxText is a struct, so data is a copy, but its fields point to the same
					// components, so the writes below reach the real labels.
					BoxText data				= eBoxTexts[i];
					if (data.title != null)
					{
						data.title.text			= string.Empty;
					}
					if (data.speciality != null)
					{
						data.speciality.texture = null;
					}
					if (data.colon != null)
					{
						data.colon.text			= string.Empty;
					}
					if (data.value != null)
					{
						data.value.text			= string.Empty;
					}
				}
			}

			if (eText != null)
			{
				eText.text						= string.Empty;
			}

			if (eTextSubTitle != null)
			{
				eTextSubTitle.text				= string.Empty;
			}

			if (eTextBtnReset != null)
            {
				eTextBtnReset.text				= string.Empty;
            }
            if (eTextBtnOk != null)
            {
				eTextBtnOk.text					= string.Empty;
            }
		}

		/// <summary>
		/// Only records the answer; Update acts on it in the CONFIRM state.
		/// </summary>
		private void callBackDialogCommon(Dialog dialog, int result)
		{
			m_dialogResult						= result;
		}
	}
}
