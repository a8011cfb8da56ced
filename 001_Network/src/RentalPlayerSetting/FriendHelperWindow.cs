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
	public class FriendHelperWindow : MonoBehaviour
	{
		enum State
		{
			NONE,
			GET_WAIT,	// 設定の取得待ち
			IDLE,
			SAVE_WAIT,	// 保存の送信待ち
		}

		// 選べるヘルパーの数（cup_helper_user_id_1..5）
		private const int HELPER_MAX = 5;

		public Text			eTitleText;
		public GameObject	ePanelPrefab;	// Text（クラブ名、選手名、選んだ印）
		public Transform	eContent;
		public Text			eSaveButtonText;

		private Messanger			m_messanger = new Messanger();
		private State				m_state = State.NONE;
		private List<int>			m_selectUserIds = new List<int>();
		private List<GameObject>	m_panelList = new List<GameObject>();

		void OnEnable()
		{
			eTitleText.text = TextDataManager.Change("MSG_HELPER_T_FRIENDHELPER");
			eSaveButtonText.text = TextDataManager.Change("MSG_HELPER_B_GUILDHELPERSAVE");
			clearList();
			m_messanger.GetUserCupHelperSetting();
			m_state = State.GET_WAIT;
		}

		void Update()
		{
			switch (m_state)
			{
				case State.GET_WAIT:
					if (m_messanger.IsConnect()) { break; }

					m_state = State.NONE;
					if (m_messanger.mStatusCode == StatusCode.Success)
					{
						m_selectUserIds.Clear();
						if (m_messanger.mFriendManualMode == 1)
						{
							foreach (int user_id in new int[] { m_messanger.mFriendHelperUserId1, m_messanger.mFriendHelperUserId2, m_messanger.mFriendHelperUserId3, m_messanger.mFriendHelperUserId4, m_messanger.mFriendHelperUserId5 })
							{
								if (user_id != 0)
								{
									m_selectUserIds.Add(user_id);
								}
							}
						}
						makeList();
						m_state = State.IDLE;
					}
					break;
				case State.SAVE_WAIT:
					if (m_messanger.IsConnect()) { break; }

					m_state = State.IDLE;
					if (m_messanger.mStatusCode == StatusCode.Success)
					{
						m_state = State.NONE;
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change("MSG_HELPER_D_FRIENDHELPERSAVE"), BaseDialog.ButtonType.Ok, RentalPlayer.CallBackDialogCommon);
					}
					break;
			}
		}

		/// <summary>
		/// index 番目のヘルパーを選ぶ／外す
		/// </summary>
		public void OnClickHelper(int index)
		{
			List<CupHelper> helpers = m_messanger.mFriendHelpers;
			if (m_state != State.IDLE || helpers == null || index < 0 || index >= helpers.Count)
				return;

			int user_id = helpers[index].other_user.user_id;
			if (m_selectUserIds.Contains(user_id))
			{
				m_selectUserIds.Remove(user_id);
			}
			else if (m_selectUserIds.Count < HELPER_MAX)
			{
				m_selectUserIds.Add(user_id);
			}
			Sound.PlayDecideSE();
			makeList();
		}

		/// <summary>
		/// 保存：選んだヘルパーがいれば手動、いなければおまかせ
		/// </summary>
		public void OnClickSave()
		{
			if (m_state != State.IDLE)
				return;

			Sound.PlayDecideSE();
			int[] ids = new int[HELPER_MAX];
			m_selectUserIds.CopyTo(ids);
			m_messanger.SaveUserCupHelperSetting(m_selectUserIds.Count > 0 ? 1 : 0, ids[0], ids[1], ids[2], ids[3], ids[4]);
			m_state = State.SAVE_WAIT;
		}

		private void clearList()
		{
			foreach (GameObject panel in m_panelList)
			{
				Destroy(panel);
			}
			m_panelList.Clear();
		}

		// ヘルパーの行を作り直す
		private void makeList()
		{
			clearList();
			if (m_messanger.mFriendHelpers == null)
			{
				return;
			}
			foreach (CupHelper helper in m_messanger.mFriendHelpers)
			{
				GameObject obj = Instantiate(ePanelPrefab) as GameObject;
				obj.transform.SetParent(eContent, false);
				obj.SetActive(true);
				Text[] texts = obj.GetComponentsInChildren<Text>(true);
				texts[0].text = helper.other_user.club_name;
				PcFootballerData footballer = PcFootballerDataManager.Get(helper.footballer_id);
				texts[1].text = (footballer != null) ? footballer.name : string.Empty;
				texts[2].text = m_selectUserIds.Contains(helper.other_user.user_id) ? TextDataManager.Change("MSG_HELPER_T_GUILDHELPERSELECT") : string.Empty;
				m_panelList.Add(obj);
			}
		}
	}
}
