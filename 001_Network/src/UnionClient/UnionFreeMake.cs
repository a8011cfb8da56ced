using UnityEngine;
using UnityEngine.UI;
using Network;

namespace UnionClient
{
	/// <summary>
	/// ユニオン（フリー）ユニオン作成．
	/// The form of a new union: its name, nationality, language and comment. The player who founds
	/// it leads it; once founded, the player's union is read again and its lobby opens.
	/// </summary>
	public class UnionFreeMake : MonoBehaviour
	{
		/// <summary>
		/// ステート：NONE takes input; the others wait for a request and every click returns early.
		/// </summary>
		enum State
		{
			NONE,
			SIGN_UP,	// 作成の送信中
			GET_GUILD,	// 作成したユニオンの取得中
		};

		// 作成時のユニオンの方針（選ぶ欄はない）
		private const int DEFAULT_GUILD_STANCE_ID = 1;

		public Text e_TextTitle;
		public CampaignTelopScroll e_CampaignTelop;
		public InputField e_InputName;
		public Text e_NationalityButtonText;
		public Text e_LanguageButtonText;
		public InputField e_InputComment;
		public Text e_MakeButtonText;

		private State		m_state = State.NONE;
		private UnionScene	m_unionScene;
		private int			m_selectNationalityId;
		private int			m_selectLanguageId;
		private string		m_name = string.Empty;
		private string		m_comment = string.Empty;

		//--------------------------------------------------------------

		void Update()
		{
			UnionMessenger msg = UnionMessenger.Instance;

			switch (m_state)
			{
				case State.SIGN_UP:
					if (msg.IsConnect()) { break; }

					// Founded, or in a union already: either way the player's union is read and
					// its lobby opens. Any other status unlocks the form.
					if (msg.mStatusCode == StatusCode.Success || msg.mStatusCode == StatusCode.GUILD_ALREADY_BELONGS)
					{
						msg.GetGuild();
						m_state = State.GET_GUILD;
					}
					else
					{
						m_state = State.NONE;
					}
					break;
				case State.GET_GUILD:
					if (msg.IsConnect()) { break; }

					if (msg.mGuild != null)
					{
						makeDialog(msg.mGuild.guild_name);
					}
					m_state = State.NONE;
					break;
				default:
					break;
			}
		}

		//--------------------------------------------------------------

		public void Init(UnionScene union_scene)
		{
			m_unionScene = union_scene;
			m_state = State.NONE;

			m_selectNationalityId = GameStateManager.mUserData.mValue.nationality_id.Value;
			m_selectLanguageId = GameStateManager.mUserData.mValue.language_id;
			m_name = string.Empty;
			m_comment = string.Empty;

			if (e_TextTitle != null)
			{
				e_TextTitle.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_GUILDBUILDTITLE);
			}
			if (e_InputName != null)
			{
				e_InputName.text = string.Empty;
			}
			if (e_InputComment != null)
			{
				e_InputComment.text = string.Empty;
			}
			if (e_MakeButtonText != null)
			{
				e_MakeButtonText.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_GUILDBUILDTITLE);
			}
			updateNationalityText();
			updateLanguageText();

			//流れるメッセージ設定
			if (e_CampaignTelop != null)
			{
				e_CampaignTelop.AllClear();
				e_CampaignTelop.AddType(UnionScene.m_CampaignKeyList);
				e_CampaignTelop.AddString(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDBUILDINFO));
				e_CampaignTelop.startTelop(0);
			}
		}

		public void OnClickNationality()
		{
			if (m_state != State.NONE)
				return;

			UnionUtility.OpenNationalitySelectDialog(m_selectNationalityId, (Dialog dialog, int result) => {
				if (result == (int)SelectWindowDialog.Result.OK)
				{
					m_selectNationalityId = ((SelectWindowDialog)dialog).GetToggleId();
				}
				updateNationalityText();
			});
		}

		public void OnClickLanguage()
		{
			if (m_state != State.NONE)
				return;

			UnionUtility.OpenLanguageSelectDialog(m_selectLanguageId, (Dialog dialog, int result) => {
				if (result == (int)SelectWindowDialog.Result.OK)
				{
					m_selectLanguageId = ((SelectWindowDialog)dialog).GetToggleId();
				}
				updateLanguageText();
			});
		}

		/// <summary>
		/// 名前の入力後処理：クラブ名と同じ規則（改行なし、長さ）
		/// </summary>
		public void OnInputNameEndEdit()
		{
			if (e_InputName != null)
			{
				m_name = GameCommonManager.ConvertClubNameString(e_InputName.text);
				e_InputName.text = m_name;
			}
		}

		/// <summary>
		/// コメントの入力後処理
		/// </summary>
		public void OnInputCommentEndEdit()
		{
			if (e_InputComment != null)
			{
				m_comment = UnionUtility.LimitUnionComment(LanguageDataManager.Return4byteStringDelete(e_InputComment.text));
				e_InputComment.text = m_comment;
			}
		}

		/// <summary>
		/// 「ユニオンを作る」：an empty name (or one of spaces or marks only) and NG words are refused;
		/// the player confirms before the union is founded.
		/// </summary>
		public void OnClickMake()
		{
			if (m_state != State.NONE)
				return;

			Sound.PlayDecideSE();

			if (!GameCommonManager.IsStringWordCheck(m_name))
			{
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_COMMON_D_NGWORD_02"), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { });
				return;
			}
			if (!NgWordDataManager.IsValid(m_name) || !NgWordDataManager.IsValid(m_comment.Replace("\r", string.Empty).Replace("\n", string.Empty)))
			{
				DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(TextDataManager.MSG_COMMON_D_NGWORD), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => { });
				return;
			}

			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBUILD1"), m_name), BaseDialog.ButtonType.YesNo, (Dialog dialog, int result) => {
				if (result == (int)BaseDialog.Result.Yes)
				{
					// No chat room is made for the union here (the client has no call that makes
					// one): its room id goes empty.
					UnionMessenger.Instance.GuildSignUp(m_name, m_selectNationalityId, m_selectLanguageId, DEFAULT_GUILD_STANCE_ID, m_comment, string.Empty);
					m_state = State.SIGN_UP;
				}
			});
		}

		//--------------------------------------------------------------

		private void updateNationalityText()
		{
			NationalityData data = NationalityDataManager.Get(m_selectNationalityId);
			if (e_NationalityButtonText != null)
			{
				e_NationalityButtonText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDCOUNTRY), data != null ? data.name : string.Empty);
			}
		}

		private void updateLanguageText()
		{
			if (e_LanguageButtonText != null)
			{
				e_LanguageButtonText.text = string.Format(TextDataManager.Change(TextDataManager.MSG_GUILD_T_GUILDLANGUAGE), UnionUtility.GetUnionLanguageName(m_selectLanguageId));
			}
		}

		private void makeDialog(string guild_name)
		{
			DialogManager.mInstance.CallAppliDialogBase(string.Format(TextDataManager.Change("MSG_GUILD_D_GUILDBUILD2"), guild_name), BaseDialog.ButtonType.Ok, (Dialog dialog, int result) => {
				if (m_unionScene != null)
				{
					m_unionScene.GoToUnionTop();
				}
			});
		}
	}
}
