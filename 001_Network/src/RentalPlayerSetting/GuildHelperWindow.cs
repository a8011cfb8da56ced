using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	/// <summary>
	/// ユニオンのヘルパー設定（選手を借りるシーンの GUILD ウィンドウ）．
	/// Opened, it lists the union's helpers (the members who lend a footballer) that
	/// GetUserGuildCupHelperSetting answers, the chosen ones marked. OnClickHelper(index) chooses a
	/// helper or leaves it out (five at most); the save keeps the choice: with helpers chosen the
	/// union cup's matches take those (manual mode), with none the server picks them.
	/// </summary>
	public class GuildHelperWindow : HelperSettingWindow<GuildHelper>
	{
		protected override string TitleTextId { get { return "MSG_HELPER_T_GUILDHELPER"; } }
		protected override string SavedTextId { get { return "MSG_HELPER_D_GUILDHELPERSAVE"; } }

		protected override void SendGet()
		{
			// Not in a union, it is refused: the messenger's dialog closes the scene.
			m_messanger.GetUserGuildCupHelperSetting();
		}

		protected override void SendSave(int manual_mode, int[] ids)
		{
			m_messanger.SaveUserGuildCupHelperSetting(manual_mode, ids[0], ids[1], ids[2], ids[3], ids[4]);
		}

		protected override int[] SelectedUserIds()
		{
			return (m_messanger.mGuildManualMode == 1) ? new int[] { m_messanger.mGuildHelperUserId1, m_messanger.mGuildHelperUserId2, m_messanger.mGuildHelperUserId3, m_messanger.mGuildHelperUserId4, m_messanger.mGuildHelperUserId5 } : null;
		}

		protected override List<GuildHelper> Helpers()
		{
			return m_messanger.mGuildHelpers;
		}

		protected override OtherUser UserOf(GuildHelper helper)
		{
			return helper.other_user;
		}

		protected override PcFootballerData FootballerOf(GuildHelper helper)
		{
			return (helper.user_footballer != null) ? PcFootballerDataManager.Get(helper.user_footballer.footballer_id) : null;
		}
	}
}
