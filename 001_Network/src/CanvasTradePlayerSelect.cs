using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// トレードに出す選手の選択ウィンドウ．
/// Lists the player's footballers that are not in the trade yet; choosing one adds it to the trade
/// and closes the window. The trade screen waits until the window is inactive.
/// </summary>
public class CanvasTradePlayerSelect : MonoBehaviour
{
	public GameObject	e_PanelPrefab;		// Button と Text（選手名、レベル）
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
			Destroy(panel);
		}
		m_panelList.Clear();

		List<OwnedFootballerData> selected = m_canvasTrade.GetSendUserPlayerList();
		foreach (OwnedFootballerData footballer in GameStateManager.mOwnedFootballerData.mValue.Values)
		{
			if (selected.Contains(footballer) || TeamManager.IsTrading(footballer.id))
			{
				continue;
			}
			OwnedFootballerData data = footballer;
			GameObject obj = Instantiate(e_PanelPrefab) as GameObject;
			obj.transform.SetParent(e_Content, false);
			obj.SetActive(true);
			Text[] texts = obj.GetComponentsInChildren<Text>(true);
			if (texts.Length > 0 && data.pcData != null)
			{
				texts[0].text = data.pcData.name;
			}
			Button button = obj.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.AddListener(() => { OnClickPlayer(data); });
			}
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
	/// 選手を選んだ
	/// </summary>
	public void OnClickPlayer(OwnedFootballerData footballer)
	{
		Sound.PlayDecideSE();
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
