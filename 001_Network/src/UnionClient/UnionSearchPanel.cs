using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	/// <summary>
	/// ユニオン検索画面：ユニオンのパネル．
	/// One union found by the search; its button asks the search screen to act on that union.
	/// </summary>
	public class UnionSearchPanel : MonoBehaviour
	{
		public RawImage e_ImageEmblem;
		public RawImage e_ImageNationality;
		public Text e_TextGuildName;
		public Text e_TextLanguage;
		public Text e_TextMemberNum;
		public Text e_BtnText;

		UnionSearch m_unionSearch;
		Guild m_guild;

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="union_search">親画面</param>
		/// <param name="guild">ユニオン</param>
		/// <param name="button_text">ボタンの文言</param>
		public void Init(UnionSearch union_search, Guild guild, string button_text)
		{
			m_unionSearch = union_search;
			m_guild = guild;

			GuildItemsData emblemData = GuildItemsDataManager.Get(guild.guild_emblem_guild_item_id);
			if (emblemData != null)
			{
				e_ImageEmblem.texture = emblemData.LoadImage();
			}
			GameCommonManager.SetNationalityImage(e_ImageNationality.gameObject, guild.nationality_id);
			e_TextGuildName.text = guild.guild_name;
			e_TextLanguage.text = UnionUtility.GetUnionLanguageName(guild.language_id);
			e_TextMemberNum.text = string.Format(TextDataManager.Change("MSG_COMMON_B_GUILDMEMBERS_NUM"), guild.guild_member_count, GameConstantDataManager.Get("MAX_GUILD_USER").intValue);
			e_BtnText.text = button_text;
		}

		/// <summary>
		/// パネルのボタン
		/// </summary>
		public void OnClickButton()
		{
			if (m_unionSearch != null)
			{
				m_unionSearch.ClickGuild(m_guild);
			}
		}
	}
}
