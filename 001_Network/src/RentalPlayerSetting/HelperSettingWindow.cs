using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	/// <summary>
	/// ヘルパー設定のウィンドウ（FRIEND と GUILD が共通に使う）．
	/// Opened, it sends the setting's request and lists the helpers (the footballers others lend) that
	/// it answers, the chosen ones marked. OnClickHelper(index) chooses a helper or leaves it out (five
	/// at most); the save keeps the choice: with helpers chosen the matches take those (manual mode),
	/// with none the server picks them. A window says which request, list and texts are its own.
	/// </summary>
	public abstract class HelperSettingWindow<THelper> : MonoBehaviour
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

		protected Messanger			m_messanger = new Messanger();
		private State				m_state = State.NONE;
		private List<int>			m_selectUserIds = new List<int>();
		private List<GameObject>	m_panelList = new List<GameObject>();

		// タイトル、保存のメッセージのテキストID
		protected abstract string TitleTextId { get; }
		protected abstract string SavedTextId { get; }
		// 設定の取得／保存の送信
		protected abstract void SendGet();
		protected abstract void SendSave(int manual_mode, int[] ids);
		// 取得した設定：手動で選んだユーザーID（おまかせなら null）、ヘルパーの一覧
		protected abstract int[] SelectedUserIds();
		protected abstract List<THelper> Helpers();
		protected abstract OtherUser UserOf(THelper helper);
		protected abstract PcFootballerData FootballerOf(THelper helper);

		void OnEnable()
		{
			eTitleText.text = TextDataManager.Change(TitleTextId);
			eSaveButtonText.text = TextDataManager.Change("MSG_HELPER_B_GUILDHELPERSAVE");
			clearList();
			SendGet();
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
						if (SelectedUserIds() != null)
						{
							foreach (int user_id in SelectedUserIds())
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
						DialogManager.mInstance.CallAppliDialogBase(TextDataManager.Change(SavedTextId), BaseDialog.ButtonType.Ok, RentalPlayer.CallBackDialogCommon);
					}
					break;
			}
		}

		/// <summary>
		/// index 番目のヘルパーを選ぶ／外す
		/// </summary>
		public void OnClickHelper(int index)
		{
			List<THelper> helpers = Helpers();
			if (m_state != State.IDLE || helpers == null || index < 0 || index >= helpers.Count)
				return;

			int user_id = UserOf(helpers[index]).user_id;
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
			SendSave(m_selectUserIds.Count > 0 ? 1 : 0, ids);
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
			if (Helpers() == null)
			{
				return;
			}
			foreach (THelper helper in Helpers())
			{
				OtherUser user = UserOf(helper);
				GameObject obj = Instantiate(ePanelPrefab) as GameObject;
				obj.transform.SetParent(eContent, false);
				obj.SetActive(true);
				Text[] texts = obj.GetComponentsInChildren<Text>(true);
				texts[0].text = user.club_name;
				PcFootballerData footballer = FootballerOf(helper);
				texts[1].text = (footballer != null) ? footballer.name : string.Empty;
				texts[2].text = m_selectUserIds.Contains(user.user_id) ? TextDataManager.Change("MSG_HELPER_T_GUILDHELPERSELECT") : string.Empty;
				m_panelList.Add(obj);
			}
		}
	}
}
