/*
 * Builds a sort settings window with two role toggles and one list button per sort type, and
 * reports each new choice through a callback. Update runs a small state machine that waits until
 * the scroll view has initialized and Init has supplied data, then builds the buttons once. Exit
 * tears the buttons down so a later Init can rebuild them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlayerSort {
	public class SortWindow : MonoBehaviour {

		private SettingData m_data = null;
		public ScrollGridViewControl eScroll;
		public ToggleGroup eGroup;
		public Toggle[] eToggles = new Toggle[2];
		public GameObject eListPrefab;

		private State m_state = State.INIT_SCROLL;

		private ListButton[] m_typeButtons = new ListButton[2];
		private ListButton[] m_buttons = new ListButton[Define.SortTypeAll];
		private SettingDataCallback m_settingCallback;

		private enum State{
			INIT_SCROLL,
			INIT_SCROLL_WAIT,
			INIT_BTN,
			END
		}

		void OnApplicationQuit(){
			Exit ();
			Destroy (this.gameObject);
		}

		void Update() {
			switch (m_state) {
			case State.INIT_SCROLL:
			case State.INIT_SCROLL_WAIT:
				{
					if (eScroll != null && eScroll.mInitialized && m_data != null) {
						m_state = State.INIT_BTN;
					}
				}
				break;
			case State.INIT_BTN:
				InitBtn();
				m_state = State.END;
				break;
			}
		}
		/// <summary>
		/// A null _data is stored as null and returns without touching the state or callback.
		/// Before the first Init the state only moves to the waiting step; any later Init jumps to
		/// INIT_BTN, so it rebuilds the slots that Exit emptied.
		/// </summary>
		public void Init(SettingData _data , SettingDataCallback _cb ){
			m_data = _data;
			if (m_data == null) {
				return;
			}
			m_settingCallback = _cb;
			if (m_state == State.INIT_SCROLL) {
				m_state = State.INIT_SCROLL_WAIT;
			}else{
				m_state = State.INIT_BTN;
			}
		}
		/// <summary>
		/// Only empty slots are filled, so a repeat call leaves existing buttons alone. Role
		/// buttons reuse the window's eToggles, so eToggles must hold at least as many entries as
		/// m_typeButtons; sort buttons are made from eListPrefab and placed in the scroll view.
		/// </summary>
		private void InitBtn(){
			for (int i = 0; i < m_typeButtons.Length; i++) {
				if (m_typeButtons [i] == null) {
					// Index i doubles as the enum value, so toggle 1 starts on when mRole is
					// (SortRole)1.
					bool on = (m_data.mRole == (Define.SortRole)i);
					ListButton button = eToggles [i].GetComponent<ListButton> ();
					if (button == null) {
						button = eToggles [i].gameObject.AddComponent<ListButton> ();
					}
					m_typeButtons [i] = button;
					m_typeButtons [i].Init (
						i,
						string.Empty,
						true,
						on,
						false,
						OnClickRoleButton,
						-1);
				}
			}
			for( int i = 0 ; i < m_buttons.Length ; i++ ){
				if( m_buttons[i] == null ){
					bool on = (m_data.mType == (Define.SortType)i);
					m_buttons[i] = InstantiateListButton();
					string label = Define.SortLabel[i];
					m_buttons[i].Init( i, label, true, on, true, OnClickTypeButton, -1 );
					Toggle t = m_buttons[i].GetToggle();
					eScroll.AddObject(t.gameObject);
					// Joining eGroup makes the toggle group keep at most one sort type on at a
					// time.
					t.group = eGroup;
				}
			}
		}
		private ListButton InstantiateListButton()
		{
			GameObject go = GameObject.Instantiate( eListPrefab ) as GameObject;
			ListButton button = go.GetComponent<ListButton>();
			if( button == null )
				button = go.AddComponent<ListButton>();
			return button;
		}

		public delegate void SettingDataCallback(SettingData _data);

		public void Exit(){
			if( m_typeButtons != null) {
				for (int i = m_typeButtons.Length - 1; i >= 0; i--) {
					if (m_typeButtons [i] != null) {
						m_typeButtons [i].Exit ();
						m_typeButtons [i] = null;
					}
				}
			}
			if( m_buttons != null ){
				for( int i = m_buttons.Length-1 ; i >= 0 ; i-- ){
					if( m_buttons[i] != null ){
						m_buttons[i].Exit();
						// Role buttons are only released, since they sit on the window's own
						// toggles; for sort buttons, the ListButton component is destroyed.
						Destroy(m_buttons[i]);
						m_buttons[i] = null;
					}
				}
				m_buttons = new ListButton[Define.SortTypeAll];
			}
		}

		// ボタンをクリック
		public void OnClickRoleButton(int id, bool on)
		{
			// Reacts only to a toggle turning on with a new id; turning a toggle off or picking
			// the current role sends nothing.
			if (on && id != (int)m_data.mRole) {
				// 種別選択
				m_data.mRole = (Define.SortRole)id;

				if (m_settingCallback != null)
				{
					m_settingCallback(m_data);
				}
			}
		}

		// ボタンをクリック
		public void OnClickTypeButton(int id, bool on)
		{
			// Same rule as the role handler: for example, id 3 while mType is (SortType)1 sets
			// mType to 3 and sends m_data.
			if (on && id != (int)m_data.mType) {
				// 項目選択
				m_data.mType = (Define.SortType)id;

				if (m_settingCallback != null) {
					m_settingCallback (m_data);
				}
			}
		}

	}
}
