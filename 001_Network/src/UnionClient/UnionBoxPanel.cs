using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	/// <summary>
	/// ユニオンボックス画面：ボックスの中身のパネル．
	/// One entry of the union box (an item or a footballer, who sent it, how many); its button asks
	/// the box screen to take it out.
	/// </summary>
	public class UnionBoxPanel : MonoBehaviour
	{
		public Text e_TextName;
		public Text e_TextNum;
		public Text e_TextSendClubName;
		public Text e_BtnText;

		UnionBox m_unionBox;
		GuildBox m_guildBox;

		/// <summary>
		/// 初期化処理
		/// </summary>
		/// <param name="union_box">親画面</param>
		/// <param name="guild_box">ボックスの中身</param>
		public void Init(UnionBox union_box, GuildBox guild_box)
		{
			m_unionBox = union_box;
			m_guildBox = guild_box;

			e_TextName.text = UnionBox.GetName(guild_box);
			e_TextNum.text = guild_box.cnt.ToString();
			e_TextSendClubName.text = guild_box.send_club_name;
			e_BtnText.text = TextDataManager.Change("MSG_GUILD_B_GUILDBOXRECEIVE");
		}

		/// <summary>
		/// 受け取るボタン
		/// </summary>
		public void OnClickReceive()
		{
			if (m_unionBox != null)
			{
				m_unionBox.ClickReceive(m_guildBox);
			}
		}
	}
}
