using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	/// <summary>
	/// フレンドから借りるヘルパー設定（選手を借りるシーンの FRIEND ウィンドウ、カップのメニューの RENTAL_FROM_FRIEND）．
	/// Opened, it lists the friends' helpers (the footballers they lend) that GetUserCupHelperSetting
	/// answers, the chosen ones marked. OnClickHelper(index) chooses a helper or leaves it out (five at
	/// most); the save keeps the choice: with helpers chosen the cup's matches take those (manual
	/// mode), with none the server picks them.
	/// </summary>
	public class FriendHelperWindow : HelperSettingWindow<CupHelper>
	{
		protected override string TitleTextId { get { return "MSG_HELPER_T_FRIENDHELPER"; } }
		protected override string SavedTextId { get { return "MSG_HELPER_D_FRIENDHELPERSAVE"; } }

		protected override void SendGet()
		{
			m_messanger.GetUserCupHelperSetting();
		}

		protected override void SendSave(int manual_mode, int[] ids)
		{
			m_messanger.SaveUserCupHelperSetting(manual_mode, ids[0], ids[1], ids[2], ids[3], ids[4]);
		}

		protected override int[] SelectedUserIds()
		{
			return (m_messanger.mFriendManualMode == 1) ? new int[] { m_messanger.mFriendHelperUserId1, m_messanger.mFriendHelperUserId2, m_messanger.mFriendHelperUserId3, m_messanger.mFriendHelperUserId4, m_messanger.mFriendHelperUserId5 } : null;
		}

		protected override List<CupHelper> Helpers()
		{
			return m_messanger.mFriendHelpers;
		}

		protected override OtherUser UserOf(CupHelper helper)
		{
			return helper.other_user;
		}

		protected override PcFootballerData FootballerOf(CupHelper helper)
		{
			return PcFootballerDataManager.Get(helper.footballer_id);
		}
	}
}
