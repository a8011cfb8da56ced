using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// トレードに出す選手の選択ウィンドウ．
/// One row (TradePlayerPanel) for each of the player's footballers: a footballer that can be traded
/// has the row's trade button, which adds him to the trade and closes the window; one that cannot
/// (in a deck, abroad, on trade, chosen already, …) has the info button that tells why. The trade
/// screen waits until the window is inactive.
/// </summary>
public class CanvasTradePlayerSelect : MonoBehaviour
{
	public GameObject	e_PanelPrefab;		// TradePlayerPanel
	public Transform	e_Content;
	public Text			e_TextEmpty;

	private CanvasTrade			m_canvasTrade = null;
	private List<GameObject>	m_panelList = new List<GameObject>();

	public void Open(CanvasTrade canvas_trade)
	{
		m_canvasTrade = canvas_trade;
		gameObject.SetActive(true);
		BackButtonManager.Instance.AddList(gameObject);

		foreach (GameObject panel in m_panelList)
		{
			panel.GetComponent<TradePlayerPanel>().Clear(false);
			Destroy(panel);
		}
		m_panelList.Clear();

		List<OwnedFootballerData> selected = m_canvasTrade.GetSendUserPlayerList();
		List<UserBoxTradeFootballer> selected_boxes = m_canvasTrade.GetSendBoxPlayerList();
		foreach (OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
		{
			GameObject obj = Instantiate(e_PanelPrefab) as GameObject;
			obj.transform.SetParent(e_Content, false);
			obj.SetActive(true);
			TradePlayerPanel panel = obj.GetComponent<TradePlayerPanel>();
			panel.SetPlayer(footballer, selected, selected_boxes, ProfileWindow.Type.TRADE, OnClickPlayer);
			panel.eButtonYes.onClick.AddListener(panel.OnClickYes);
			panel.eButtonInfo.onClick.AddListener(panel.OnClickInfo);
			m_panelList.Add(obj);
		}
		if (e_TextEmpty != null)
		{
			e_TextEmpty.gameObject.SetActive(m_panelList.Count == 0);
		}
	}

	void Update()
	{
		BackButtonManager.Instance.BackButtonProc(gameObject, OnClickClose);
	}

	/// <summary>
	/// 選手を選んだ（行のトレードボタン）
	/// </summary>
	public void OnClickPlayer(OwnedFootballerData footballer, UserBox box)
	{
		m_canvasTrade.AddSendPlayer(new TradePlayerInfo(footballer));
		close();
	}

	public void OnClickClose()
	{
		Sound.PlayCancelSE();
		close();
	}

	private void close()
	{
		BackButtonManager.Instance.DeleteList(gameObject);
		gameObject.SetActive(false);
	}
}
