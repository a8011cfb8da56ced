using UnityEngine;

namespace PlayerSort {
	/// <summary>
	/// The sort screen over a player list. It edits a copy of the list's settings in its
	/// SortWindow; the decide button hands the copy to the callback, the cancel button hands null.
	/// The caller destroys the screen in its callback.
	/// </summary>
	public class SortManager : MonoBehaviour {

		private static readonly string PREFAB = "Common/Sort/SortManager";

		public SortWindow eSortWindow;

		private SettingData m_data = null;
		private SortWindow.SettingDataCallback m_callback = null;

		/// <summary>
		/// Creates the sort screen from its prefab.
		/// </summary>
		public static SortManager InstantiateSort() {
			GameObject obj = Instantiate(Resources.Load(PREFAB)) as GameObject;
			return obj.GetComponent<SortManager>();
		}

		public void Init(SettingData _data, SortWindow.SettingDataCallback _cb) {
			m_data = new SettingData();
			m_data.CopyFrom(_data);
			m_callback = _cb;
			if (eSortWindow != null) {
				// The window edits m_data in place; its change reports need nothing more here.
				eSortWindow.Init(m_data, null);
			}
		}

		// 決定ボタン
		public void OnClickDecide() {
			Sound.PlayDecideSE();
			finish(m_data);
		}

		// キャンセルボタン
		public void OnClickCancel() {
			Sound.PlayCancelSE();
			finish(null);
		}

		private void finish(SettingData _result) {
			if (eSortWindow != null) {
				eSortWindow.Exit();
			}
			SortWindow.SettingDataCallback cb = m_callback;
			m_callback = null;
			if (cb != null) {
				cb(_result);
			}
		}
	}
}
