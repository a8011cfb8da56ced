using UnityEngine;
using UnityEngine.UI;

namespace UnionClient
{
	/// <summary>
	/// ユニオンの活動ログの1行
	/// </summary>
	public class ActiveLogPanel : MonoBehaviour
	{
		public Text		e_DateText;		// 日時
		public Text		e_LogText;		// 内容

		/// <summary>
		/// ログを表示する
		/// </summary>
		public void SetAllText(GuildNotice notice)
		{
			e_DateText.text = notice.display_date;
			e_LogText.text = GetNoticeText(notice);
		}

		/// <summary>
		/// Text of one notice: the text MSG_GUILD_T_ACTLOG_NN, NN the two-digit notice type, with
		/// {0} the club, {1} the union and {2}-{4} the notice's values.
		/// </summary>
		public static string GetNoticeText(GuildNotice notice)
		{
			string format = TextDataManager.Change(string.Format("MSG_GUILD_T_ACTLOG_{0:D2}", notice.guild_notice_type));
			return string.Format(format,
				notice.target_club_name,
				notice.guild_name,
				notice.guild_target_value1,
				notice.guild_target_value2,
				notice.guild_target_value3);
		}
	}
}
