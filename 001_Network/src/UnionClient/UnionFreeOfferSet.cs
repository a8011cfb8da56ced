/*
 * Screen for registering or withdrawing the player's own free-union scout conditions: wanted
 * nationality, language, stance and an appeal comment. Init picks a mode from Type and seeds the
 * selections from the user's data, or in cancel mode from UnionMessenger's stored scout user. It
 * then shows one of two sub-layouts and fills their labels. In register mode the selection buttons
 * open select dialogs whose callbacks update the ids and labels. The comment input is cleaned on
 * each change and copied into m_appealComment on end edit. Sending a request sets m_state to
 * SET_OFFER or CANCEL_OFFER, and Update polls UnionMessenger each frame until the connection ends,
 * then shows a result dialog and returns to NONE; while m_state is not NONE the click handlers
 * return early.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Network;

namespace UnionClient
{
	/// <summary>
	/// ユニオン（フリー）勧誘の登録
	/// </summary>
	public class UnionFreeOfferSet : MonoBehaviour
	{
		/// <summary>
		/// 種類
		/// </summary>
		public enum Type
		{
			SET_OFFER,      //勧誘の登録
			CANCEL_OFFER,   //勧誘の取り消し
		}

		/// <summary>
		/// ステート
		/// </summary>
		enum State
		{
			/// <summary>
			/// Idle. The click handlers act only in this state.
			/// </summary>
			NONE,
			/// <summary>
			/// Waiting for the scout condition registration request to end.
			/// </summary>
			SET_OFFER, //勧誘登録
			/// <summary>
			/// Waiting for the withdrawal request to end.
			/// </summary>
			CANCEL_OFFER,  //勧誘取り消し
			NUM
		};

		private static int DEFAULT_GUILD_SCOUT_STANCE_ID;

		public Text e_TextTitle;
		public CampaignTelopScroll e_CampaignTelop;

		//勧誘登録
		public GameObject e_SetOfferObj;
		public Text e_SetSubTextTitle;
		public Text e_SetPlayNationalityTextTitle;
		public Text e_SetPlayNationalityButtonText;
		public Text e_SetLanguageTextTitle;
		public Text e_SetLanguageButtonText;
		public Text e_SetPlayStanceTextTitle;
		public Text e_SetPlayStanceButtonText;
		public Text e_SetAppealCommentTitle;
		public InputField e_SetAppealComment;
		public Text e_SetAppealCommentPlaceholderText;
		public Text e_SetOfferButtonText;

		//勧誘取り消し
		public GameObject e_CancelOfferObj;
		public Text e_CancelSubTextTitle;
		public Text e_CancelPlayNationalityTextTitle;
		public Text e_CancelPlayNationalityText;
		public Text e_CancelLanguageTextTitle;
		public Text e_CancelLanguageText;
		public Text e_CancelPlayStanceTextTitle;
		public Text e_CancelPlayStanceText;
		public Text e_CancelAppealCommentTextTitle;
		public Text e_CancelAppealCommentText;
		public Text e_CancelOfferButtonText;

		/// <summary>
		/// Request phase polled by Update. It goes back to NONE when a request ends or a select
		/// dialog closes.
		/// </summary>
		private State   m_state = State.NONE;
		private Type    m_type;
		/// <summary>
		/// Scene used for every navigation after a dialog closes; each call site checks it for
		/// null.
		/// </summary>
		private UnionScene	m_unionScene;

		/// <summary>
		/// Current selections. Init seeds them from the user defaults, and cancelOfferInit may then
		/// overwrite them with the stored scout user's values.
		/// </summary>
		private int m_selectNationalityId;
		private int m_selectLanguageId;
		private int m_selectStanceId;
		/// <summary>
		/// Comment as last committed by OnInputEndEdit. OnClickSet sends this value, not the live
		/// text in the field.
		/// </summary>
		private string m_appealComment = string.Empty;

		/// <summary>
		/// Set by any input change, so isEdit reports an edit even when the values end up equal to
		/// the defaults.
		/// </summary>
		private bool m_isEdit = false;

		//--------------------------------------------------------------

		void Update()
		{
			UnionMessenger msg = UnionMessenger.Instance;

			switch (m_state)
			{
				case State.SET_OFFER:
					// The request is still running, so the state stays as it is and is checked
					// again next frame.
					if (msg.IsConnect()) { break; }
					
					// Any status other than Success or GUILD_ALREADY_BELONGS shows no dialog here
					// but still drops back to NONE.
					if (msg.mStatusCode == StatusCode.Success)
					{
						setOfferDialog();
					}
					else if (msg.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
					{
						belongDialog();
					}

					m_state = State.NONE;
					break;
				case State.CANCEL_OFFER:
					if (msg.IsConnect()) { break; }

					if (msg.mStatusCode == StatusCode.Success)
					{
						deleteOfferDialog();
					}
					else if (msg.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
					{
						belongDialog();
					}

					m_state = State.NONE;
					break;
				case State.NONE:
					// In register mode, idle frames pass this object to the back-button handler;
					// cancel mode does nothing while idle.
					if(m_type == Type.SET_OFFER)
                    {
						BackButtonManager.Instance.BackButtonProc(gameObject);
					}

					break;

				default:
					break;
			}
		}

		//--------------------------------------------------------------

		/// <summary>
		/// 編集モードか
		/// </summary>
		private bool isEdit()
		{
			// Returns false only when all three ids equal the defaults, the comment equals the
			// default text, and the input was never touched. Example: picking stance 2 and then
			// stance 1 again leaves every id at its default, so with an untouched comment the
			// result is false, because select dialogs do not set m_isEdit.
			bool ret = true;

			if(m_selectNationalityId == getDefaultNationalityId()
				&& m_selectLanguageId == getDefaultLanguageId()
				&& m_selectStanceId == getDefaultUserStanceId()
				&& string.Equals(m_appealComment, getDefaultAppealComment())
				&& (m_isEdit == false))
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// バックキーコールバック.
		/// </summary>
		public void OnClickReturnButton()
		{
			if (m_state != State.NONE)
				return;

			// With changes, a yes/no dialog asks first, and only Yes returns to the free top.
			// Without changes the screen returns at once.
			if(isEdit())
			{
				DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change(TextDataManager.MSG_COMMON_D_WINDOWCLOSE)), BaseDialog.ButtonType.YesNoClose, (Dialog dialog, int result) => {
					if (result == (int)BaseDialog.Result.Yes)
					{
						if (m_unionScene != null)
						{
							m_unionScene.GoToFreeTop();
						}
					}
				});
			}
			else
			{
				if (m_unionScene!=null)
				{
					m_unionScene.GoToFreeTop();
				}
			}
		}

		/// <summary>
		/// 右上ヘルプボタン処理.
		/// </summary>
		public void OnClickHelp()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();

			HelpDefine.HelpID helpId = HelpDefine.HelpID.help_108;

			StartCoroutine(HelpWindowManager.mInstance.Open(helpId));
		}

		public void OnClickPlayNationality()
		{
			if (m_state != State.NONE)
				return;

			// Each selection button opens a select dialog preset to the current id; the matching
			// callback stores the choice.
			UnionUtility.OpenNationalitySelectDialog(m_selectNationalityId, callbackNationalitySelectDialog);
		}

		public void OnClickLanguage()
		{
			if (m_state != State.NONE)
				return;

			UnionUtility.OpenLanguageSelectDialog(m_selectLanguageId, callbackLanguageSelectDialog);
		}

		public void OnClickPlayStance()
		{
			if (m_state != State.NONE)
				return;

			UnionUtility.OpenUnionScoutStanceSelectDialog(m_selectStanceId, callbackStanceSelectDialog);
		}

		public void OnClickSet()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();

			// Line breaks are removed before the NG-word check, so a word split across lines is
			// still checked. A failing check shows a dialog and sends nothing.
			if (NgWordDataManager.IsValid(m_appealComment.Replace("\r", string.Empty).Replace("\n", string.Empty)) == false
				|| NgWordDataManager.IsValid(m_appealComment.Replace("\r", string.Empty).Replace("\n", string.Empty)) == false)
			{
				ngWordDialog();
			}
			else
			{
				// Sends the registration and enters SET_OFFER, and Update reports the result once
				// the request ends. The comment sent is the default text unless OnInputEndEdit has
				// stored the field's text.
				UnionMessenger.Instance.GuildScoutConditionSetting(m_selectNationalityId, m_selectStanceId, m_selectLanguageId, m_appealComment);

				m_state = State.SET_OFFER;
			}
		}

		public void OnClickCancel()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();

			// The withdrawal is sent only after the confirmation dialog returns Yes.
			cancelOfferDialog();
		}

		/// <summary>
		/// 入力欄が変更した時
		/// </summary>
		public void OnInputValueChange()
		{
			if (e_SetAppealComment != null)
			{
				// Each change runs the text through Return4byteStringDelete and LimitUnionComment
				// and writes it back; m_appealComment is not updated until end edit.
				string str = LanguageDataManager.Return4byteStringDelete(e_SetAppealComment.text);
				str = UnionUtility.LimitUnionComment(str);
				e_SetAppealComment.text = str;

				// Marks the form as edited even if the text ends up the same, so leaving will ask
				// for confirmation.
				m_isEdit = true;
			}
		}

		/// <summary>
		/// 入力後処理
		/// </summary>
		public void OnInputEndEdit()
		{
			// 入力した文字列を代入
			if (e_SetAppealComment != null)
			{
				string str = LanguageDataManager.Return4byteStringDelete(e_SetAppealComment.text);
				str = UnionUtility.LimitUnionComment(str);
				e_SetAppealComment.text = str;
				// Moves the caret back to the start of the text, then stores the cleaned text as
				// the comment to send.
				e_SetAppealComment.MoveTextStart(false);
				m_appealComment = e_SetAppealComment.text;
			}
		}

		//--------------------------------------------------------------

		private static int getDefaultNationalityId()
		{
			// The default nationality and language come from the current user's data.
			UserData userData = GameStateManager.mUserData.mValue;
			return userData.nationality_id.Value;
		}

		private static int getDefaultLanguageId()
		{
			UserData userData = GameStateManager.mUserData.mValue;
			return userData.language_id;
		}

		private static int getDefaultUserStanceId()
		{
			// Stance id 1 is the default, both for seeding the selection and for the comparison in
			// isEdit.
			return 1;
		}

		private static string getDefaultAppealComment()
		{
			return TextDataManager.Change (TextDataManager.MSG_GUILD_T_REGISTRATIONCOMMENT);
		}

		//--------------------------------------------------------------

		private void callbackNationalitySelectDialog(Dialog dialog, int result)
		{
			// On OK the chosen toggle id replaces the selection; on any other result the old id
			// stays. In both cases the label is refreshed and the state is reset.
			if (result == (int)SelectWindowDialog.Result.OK)
			{
				SelectWindowDialog castDialog = (SelectWindowDialog)dialog;
				m_selectNationalityId = castDialog.GetToggleId();
			}

			updateNationalityText();

			m_state = State.NONE;
		}

		private void callbackLanguageSelectDialog(Dialog dialog, int result)
		{
			if(result == (int)SelectWindowDialog.Result.OK)
			{
				SelectWindowDialog castDialog = (SelectWindowDialog)dialog;
				m_selectLanguageId = castDialog.GetToggleId();
			}

			updateLanguageText();

			m_state = State.NONE;
		}

		private void callbackStanceSelectDialog(Dialog dialog, int result)
		{
			if (result == (int)SelectWindowDialog.Result.OK)
			{
				SelectWindowDialog castDialog = (SelectWindowDialog)dialog;
				m_selectStanceId = castDialog.GetToggleId();
			}

			updateStanceText();

			m_state = State.NONE;
		}

		//--------------------------------------------------------------

		public void Init(UnionScene union_scene, Type type)
		{
			m_unionScene = union_scene;

			m_type = type;

			if (e_TextTitle != null)
			{
				if (m_type == Type.SET_OFFER)
				{
					e_TextTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERENTRY_TITLE);
				}
				else
				{
					e_TextTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERCANCEL_TITLE);
				}
			}

			// The defaults are set first because cancelOfferInit may replace them with the stored
			// scout values; reversing the order would discard those values.
			m_selectNationalityId = getDefaultNationalityId();
			m_selectLanguageId = getDefaultLanguageId();
			m_selectStanceId = getDefaultUserStanceId();

			if (m_type == Type.SET_OFFER)
			{
				setOfferInit();
			}
			else
			{
				cancelOfferInit();
			}

			// The labels are refreshed after the mode-specific init, so they show the final ids in
			// whichever layout is visible.
			updateNationalityText();
			updateLanguageText();
			updateStanceText();

			//流れるメッセージ設定
			initCampaignTelop();

			m_state = State.NONE;

			// Only register mode sends the menu's return button to OnClickReturnButton.
			if (m_type == Type.SET_OFFER)
			{
				//メニューボタン
				MenuCommon.Instance.SetOnButtonClickReturnCallback(OnClickReturnButton);
			}

		}

		//--------------------------------------------------------------

		private void initCampaignTelop()
		{
			if (e_CampaignTelop != null)
			{
				e_CampaignTelop.AllClear();
				e_CampaignTelop.AddType(UnionScene.m_CampaignKeyList);

				if (m_type == Type.SET_OFFER)
				{
					e_CampaignTelop.AddString(TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERENTRYGUID));
				}
				else
				{
					e_CampaignTelop.AddString(TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERCANCELGUID));
				}

				e_CampaignTelop.startTelop(0);

			}
		}

		private void setOfferInit()
		{
			// The comment starts as the default text, which isEdit compares against.
			m_appealComment = getDefaultAppealComment();

			if (e_SetOfferObj != null)
			{
				e_SetOfferObj.SetActive(true);
			}

			if (e_CancelOfferObj != null)
			{
				e_CancelOfferObj.SetActive(false);
			}

			if (e_SetSubTextTitle != null)
			{
				e_SetSubTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_REQUIREMENT);
			}

			if (e_SetPlayNationalityTextTitle != null)
			{
				e_SetPlayNationalityTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPECOUNTRYSPACETITLE);
			}

			if (e_SetLanguageTextTitle != null)
			{
				e_SetLanguageTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPELANGUAGESPACETITLE);
			}

			if (e_SetPlayStanceTextTitle != null)
			{
				e_SetPlayStanceTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPESTANCESPACETITLE);
			}

			if (e_SetAppealCommentTitle != null)
			{
				e_SetAppealCommentTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERMESSAGE2);
			}

			if (e_SetAppealCommentPlaceholderText != null)
			{
				e_SetAppealCommentPlaceholderText.text = string.Empty;
			}

			if (e_SetAppealComment != null)
			{
				// The field shows the comment formatted through MSG_GUILD_T_OFFERMESSAGE.
				// m_appealComment keeps the unformatted default until OnInputEndEdit copies the
				// field.
				e_SetAppealComment.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERMESSAGE), m_appealComment);
			}

			if (e_SetOfferButtonText != null)
			{
				e_SetOfferButtonText.text = TextDataManager.Change(TextDataManager.MSG_COMMON_B_ENTRY);
			}

			// Reset after the field is filled, so a change event raised by that assignment does
			// not count as an edit.
			m_isEdit = false;
		}

		private void cancelOfferInit()
		{
			// Without a stored scout user, the ids keep the user defaults and the comment keeps
			// the value it already held.
			if (UnionMessenger.Instance.mGuildScoutUser != null)
			{
				m_selectNationalityId = UnionMessenger.Instance.mGuildScoutUser.hope_nationality_id;
				m_selectLanguageId = UnionMessenger.Instance.mGuildScoutUser.hope_language_id;
				m_selectStanceId = UnionMessenger.Instance.mGuildScoutUser.hope_stance;
				m_appealComment = UnionMessenger.Instance.mGuildScoutUser.message;
			}

			if (e_SetOfferObj != null)
			{
				e_SetOfferObj.SetActive(false);
			}

			if (e_CancelOfferObj != null)
			{
				e_CancelOfferObj.SetActive(true);
			}

			if (e_CancelSubTextTitle != null)
			{
				e_CancelSubTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_REQUIREMENT);
			}

			if (e_CancelPlayNationalityTextTitle != null)
			{
				e_CancelPlayNationalityTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPECOUNTRYSPACETITLE);
			}

			if (e_CancelLanguageTextTitle != null)
			{
				e_CancelLanguageTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPELANGUAGESPACETITLE);
			}

			if (e_CancelPlayStanceTextTitle != null)
			{
				e_CancelPlayStanceTextTitle.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_HOPESTANCESPACETITLE);
			}

			if (e_CancelAppealCommentTextTitle != null)
			{
				e_CancelAppealCommentTextTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERMESSAGE2);
			}

			if (e_CancelAppealCommentText != null)
			{
				e_CancelAppealCommentText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_OFFERMESSAGE), m_appealComment);
			}

			if (e_CancelOfferButtonText != null)
			{
				e_CancelOfferButtonText.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_REQUESTCANCEL);
			}
		}

		private void updateNationalityText()
		{
			// An unknown nationality id leaves the name empty, so the format string gets an empty
			// argument.
			string mark = string.Empty;
			NationalityData data = NationalityDataManager.Get(m_selectNationalityId);
			if (data != null)
			{
				mark = data.name;
			}

			// Register mode writes to the button label; cancel mode writes to the read-only text.
			if (m_type == Type.SET_OFFER)
			{
				if (e_SetPlayNationalityButtonText != null)
				{
					e_SetPlayNationalityButtonText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDCOUNTRY), mark);
				}
			}
			else
			{
				if (e_CancelPlayNationalityText != null)
				{
					e_CancelPlayNationalityText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDCOUNTRY), mark);
				}
			}
		}

		private void updateLanguageText()
		{
			// The language name comes from UnionUtility, and the same format-and-target choice as
			// for nationality follows.
			string mark = UnionUtility.GetUnionLanguageName(m_selectLanguageId);

			if (m_type == Type.SET_OFFER)
			{
				if (e_SetLanguageButtonText != null)
				{
					e_SetLanguageButtonText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDLANGUAGE), mark);
				}
			}
			else
			{
				if (e_CancelLanguageText != null)
				{
					e_CancelLanguageText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDLANGUAGE), mark);
				}
			}
		}

		private void updateStanceText()
		{
			string mark = string.Empty;
			// An unknown stance id leaves the stance text empty.
			GuildScoutStanceData stance = GuildScoutStanceDataManager.Get(m_selectStanceId);
			if (stance != null)
			{
				mark = stance.text;
			}

			if (m_type == Type.SET_OFFER)
			{
				if (e_SetPlayStanceButtonText != null)
				{
					e_SetPlayStanceButtonText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDSTANCE), mark);
				}
			}
			else
			{
				if (e_CancelPlayStanceText != null)
				{
					e_CancelPlayStanceText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDSTANCE), mark);
				}
			}
		}

		private void belongDialog()
		{
			// Shown when the server reports that the player already belongs to a union. OK leads
			// to the union top.
			DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(TextDataManager.MSG_ERROR_31), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				if (m_unionScene != null)
				{
					m_unionScene.GoToUnionTop();
				}
			});
		}

		private void ngWordDialog()
		{
			string message = string.Format(TextDataManager.Change(TextDataManager.MSG_COMMON_D_NGWORD));

			DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { });
		}

		private void setOfferDialog()
		{
			string message = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_D_GUILDSCOUT2));

			// After a successful registration, the player moves to the offer list.
			DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				if (m_unionScene != null)
				{
					m_unionScene.GoToFreeOfferList();
				}
			});
		}

		private void cancelOfferDialog()
		{
			string message = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_D_GUILDSCOUT1));

			DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.YesNoClose, (Dialog dialog, int result) => {

				if (result == (int)BaseDialog.Result.Yes)
				{
					// Sends the withdrawal; Update then waits in CANCEL_OFFER for the result.
					UnionMessenger.Instance.WithdrawGuildScoutConditionSetting();

					m_state = State.CANCEL_OFFER;
				}
			});
		}

		private void deleteOfferDialog()
		{
			string message = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_D_DFFERCANCEL));

			DialogManager.mInstance.CallAppliDialogBase(message, BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				if (m_unionScene != null)
				{
					// After a successful withdrawal, GoToFreeOffer opens the screen that
					// UnionFreeTop also opens when no scout user is stored.
					m_unionScene.GoToFreeOffer();
				}
			});
		}
	}
}
