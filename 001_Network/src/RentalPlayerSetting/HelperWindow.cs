using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using Network;

// 選手を借りる：プレイヤー設定
namespace RentalPlayerSetting
{
	/// <summary>
	/// カップのヘルパー設定（選手を借りるシーンの HELPER ウィンドウ）．
	/// Opened, it reads the user's footballers again (GetUserTeam) and shows the one he lends as the
	/// cup's helper (other_is_cup_helper) in its helper frame and all of them in its list, one
	/// HelperPanel each, the lent one disabled. It is the drag target of the panels
	/// (DragAndDrop.mPanel): a footballer dragged from the list onto the helper frame is saved as the
	/// lent one (SaveUserCupHelperFootballer) and the footballers are read again.
	/// </summary>
	public class HelperWindow : DragBase
	{
		enum State
		{
			NONE,
			GET_WAIT,	// 選手の取得待ち
			IDLE,
			SAVE_WAIT,	// 保存の送信待ち
		}

		public Text				eTitleText;
		public Transform		eHelper;		// 貸している選手の枠（ドロップ先）
		public GameObject		ePanelPrefab;	// HelperPanel
		public Transform		eContent;
		public GameObject		eDragPanel;		// ドラッグ中に指についていく

		private Messanger			m_messanger = new Messanger();
		private State				m_state = State.NONE;
		private List<GameObject>	m_panelList = new List<GameObject>();

		/// <summary>
		/// The window stays shown; the drag proxy is eDragPanel, hidden until a drag begins.
		/// </summary>
		protected override void Awake()
		{
			m_rectTrans = eDragPanel.GetComponent<RectTransform>();
			eDragPanel.SetActive(false);
		}

		void OnEnable()
		{
			eTitleText.text = TextDataManager.Change("MSG_HELPER_T_DISPATCHPLAYER");
			InitLink();
			getFootballers();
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
						makeList();
						m_state = State.IDLE;
					}
					break;
				case State.SAVE_WAIT:
					if (m_messanger.IsConnect()) { break; }

					m_state = State.IDLE;
					if (m_messanger.mStatusCode == StatusCode.Success)
					{
						getFootballers();
					}
					break;
			}
		}

		public override void OnBeginDrag(PointerEventData ped, GameObject obj)
		{
			eDragPanel.SetActive(true);
		}

		/// <summary>
		/// ヘルパーの枠の上で離したら、その選手を貸す
		/// </summary>
		public override void OnEndDrag(PointerEventData ped, GameObject obj)
		{
			eDragPanel.SetActive(false);
			if (m_state != State.IDLE || ped == null || ped.pointerEnter == null)
			{
				return;
			}
			for (Transform t = ped.pointerEnter.transform; t != eHelper; t = t.parent)
			{
				if (t == null)
				{
					return;
				}
			}
			OwnedFootballerData footballer = obj.GetComponent<PlayerPanel>().m_Helper.user_footballer;
			if (footballer.IsRental())
			{
				return;
			}
			Sound.PlayDecideSE();
			m_messanger.SaveUserCupHelperFootballer((int)footballer.id);
			m_state = State.SAVE_WAIT;
		}

		private void getFootballers()
		{
			m_messanger.GetUserTeam();
			m_state = State.GET_WAIT;
		}

		private void clearList()
		{
			foreach (GameObject panel in m_panelList)
			{
				Destroy(panel);
			}
			m_panelList.Clear();
		}

		// 貸している選手と選手一覧を作り直す
		private void makeList()
		{
			clearList();
			List<OwnedFootballerData> footballers = new List<OwnedFootballerData>(GameStateManager.mOwnedFootballerData.mValue.Values);
			footballers.Sort((a, b) => a.id.CompareTo(b.id));
			for (int i = 0; i < footballers.Count; i++)
			{
				addPanel(eContent, i, footballers[i]).eDisable.gameObject.SetActive(footballers[i].IsRental());
				if (footballers[i].IsRental())
				{
					addPanel(eHelper, i, footballers[i]).eDisable.gameObject.SetActive(false);
				}
			}
		}

		private HelperPanel addPanel(Transform parent, int index, OwnedFootballerData footballer)
		{
			GameObject obj = Instantiate(ePanelPrefab) as GameObject;
			obj.transform.SetParent(parent, false);
			obj.SetActive(true);
			HelperPanel panel = obj.GetComponent<HelperPanel>();
			panel.Init(index, footballer);
			m_panelList.Add(obj);
			return panel;
		}
	}
}
