/*
 * Fills one row of the free-union offer list from a GuildStatus and sends its touches back to the
 * parent list. Init stores the parent list and the guild status, then writes the emblem,
 * nationality image, guild name, language and stance. Touching the row or the OK button opens the
 * union info dialog in accept mode. That dialog's result either sets one of the parent's
 * next-screen flags and records this panel as the selected one, or asks the parent to refresh its
 * list after an accept. The cancel button passes the guild id and name to the parent's refusal
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

namespace UnionClient
{
	/// <summary>
	/// ユニオン（フリー）勧誘一覧画面：勧誘パネル
	/// </summary>
	public class UnionFreeOfferPanel : MonoBehaviour
	{
		public RawImage e_ImageEmblem;
		public RawImage e_ImageNationality;
		public Text e_TextGuildName;
		public Text e_TextLanguage;
		public Text e_TextStance;
		public Button e_BtnOk;
		public Text e_BtnOkText;
		public Button e_BtnCancel;
		public Text e_BtnCancelText;

		/// <summary>
		/// Parent list set by Init. The dialog callback writes flags onto it, and the cancel path
		/// calls into it.
		/// </summary>
		UnionFreeOfferList m_unionFreeOfferList;
		/// <summary>
		/// Guild shown by this row. OfferDialog and offerCancel read its guild member, so Init must
		/// have been given a non-null status before either runs.
		/// </summary>
		GuildStatus m_guildStatus;

		void OnApplicationQuit()
		{
			Destroy(this);
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="union_free_offer_list">親画面</param>
		/// <param name="guild_status">ギルド情報</param>
		public void Init(UnionFreeOfferList union_free_offer_list, GuildStatus guild_status)
		{
			m_unionFreeOfferList = union_free_offer_list;
			m_guildStatus = guild_status;

			// With a null status the guild fields keep whatever the prefab holds; only the button
			// labels and the depth below are set.
			if (guild_status != null)
			{
				GuildItemsData emblemData = GuildItemsDataManager.Get(guild_status.guild.guild_emblem_guild_item_id);
				if (emblemData != null)
				{
					e_ImageEmblem.texture = emblemData.LoadImage();
				}
				GameCommonManager.SetNationalityImage(e_ImageNationality.gameObject, guild_status.guild.nationality_id);
				e_TextGuildName.text = guild_status.guild.guild_name;

				LanguageData languageData = LanguageDataManager.Get(guild_status.guild.language_id);
				if (languageData != null)
				{
					e_TextLanguage.text = languageData.name;
				}
				else
				{
					// An unknown language id falls back to a common text rather than leaving the
					// label empty.
					e_TextLanguage.text = TextDataManager.Change(TextDataManager.MSG_COMMON_T_GUILDLANGUAGE10);
				}

				GuildStanceData stanceData = GuildStanceDataManager.Get(guild_status.guild.guild_stance_id);
				if (e_TextStance != null)
				{
					// An unknown stance id gives an empty label.
					e_TextStance.text = (stanceData != null ? stanceData.text : string.Empty);
				}
			}

			if (e_BtnOkText != null)
			{
				e_BtnOkText.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_AGREEMENT);
			}
			if (e_BtnCancelText != null)
			{
				e_BtnCancelText.text = TextDataManager.Change(TextDataManager.MSG_GUILD_B_CANCEL);
			}

			Vector3 position = transform.localPosition;
			// Keeps x and y but forces local z to zero, so the row lies flat in its parent.
			transform.localPosition = new Vector3(position.x, position.y, 0f);
		}

		/// <summary>
		/// パネルタッチ
		/// </summary>
		public void OnClickPanel()
		{
			Sound.PlayDecideSE();

			// Touching the row body does the same as the OK button.
			OfferDialog();
		}
		/// <summary>
		/// 勧誘を受けるボタン
		/// </summary>
		public void OnClickOk()
		{
			Sound.PlayDecideSE();

			OfferDialog();
		}
		/// <summary>
		/// 勧誘を断るボタン
		/// </summary>
		public void OnClickCancel()
		{
			Sound.PlayDecideSE();

			offerCancel();
		}

		/// <summary>
		/// 勧誘承認ダイアログ表示
		/// </summary>
		public void OfferDialog()
		{
			DialogManager.mInstance.CallUnionInfoDialog(UnionInfoWindow.Type.Accept, m_guildStatus.guild, m_guildStatus,
				(Dialog dialog, int _result) => {
					// The trophy room and member list results only set a flag on the parent and
					// remember this panel; no navigation happens in this callback.
					if (_result == (int)UnionInfoWindow.ButtonType.TROPHY_ROOM)
					{
						m_unionFreeOfferList.m_isNextTrophyRoom = true;
						//選択パネルを覚えて、アイテムリストを作り直す
						m_unionFreeOfferList.m_selectOfferPanel = this;
					}
					else if (_result == (int)UnionInfoWindow.ButtonType.MEMBER_LIST)
					{
						m_unionFreeOfferList.m_isNextUnionMember = true;
						//選択パネルを覚えて、アイテムリストを作り直す
						m_unionFreeOfferList.m_selectOfferPanel = this;
					}
					else if (_result == (int)UnionInfoWindow.ButtonType.ACCEPT )
					{
						// After an accept, the parent reloads its offer list.
						if ( m_unionFreeOfferList != null )
                        {
							m_unionFreeOfferList.OfferListUpdate();
                        }
					}
				}
			);
		}

		/// <summary>
		/// 勧誘拒否問い合わせ
		/// </summary>
		void offerCancel()
		{
			if (m_unionFreeOfferList != null)
			{
				// The refusal confirmation is handled by the parent, which gets the guild id and
				// name.
				m_unionFreeOfferList.OfferCancelDialog(m_guildStatus.guild.guild_id, m_guildStatus.guild.guild_name);
			}
		}
	}
}
