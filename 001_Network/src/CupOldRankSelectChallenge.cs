using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 過去のチャレンジ杯の選択．
/// One row per past challenge cup result; choosing one ends the list (IsTerm) and the scene asks
/// the server for that cup's ranking. The scene puts it back to MAIN if nothing came back.
/// </summary>
public class CupOldRankSelectChallenge : MonoBehaviour
{
	public enum STATE
	{
		MAIN,
		TERM,	// 選択済み
	}

	public Text			eTitleText;
	public GameObject	ePanelPrefab;	// Button と Text（大会名、フェーズ）
	public Transform	eContent;

	private List<GameObject>	m_panelList = new List<GameObject>();
	private CupResult			m_selectResult = null;
	private STATE				m_state = STATE.MAIN;

	public void Setup(List<CupResult> results)
	{
		Disable();
		foreach (CupResult result in results)
		{
			CupResult result_data = result;
			GameObject obj = Instantiate(ePanelPrefab) as GameObject;
			obj.transform.SetParent(eContent, false);
			obj.SetActive(true);
			Text[] texts = obj.GetComponentsInChildren<Text>(true);
			if (texts.Length > 0)
			{
				texts[0].text = result_data.GetCupName();
			}
			if (texts.Length > 1)
			{
				texts[1].text = result_data.GetCupPhaseName();
			}
			Button button = obj.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.AddListener(() => { ClickCup(result_data); });
			}
			m_panelList.Add(obj);
		}
		m_state = STATE.MAIN;
	}

	public void Disable()
	{
		foreach (GameObject panel in m_panelList)
		{
			Destroy(panel);
		}
		m_panelList.Clear();
		m_selectResult = null;
	}

	public void SetState(STATE state)
	{
		m_state = state;
	}

	/// <summary>
	/// 大会を選んだ
	/// </summary>
	public void ClickCup(CupResult result)
	{
		if (m_state != STATE.MAIN)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_selectResult = result;
		m_state = STATE.TERM;
	}

	public bool IsTerm()
	{
		return m_state == STATE.TERM;
	}

	public CupResult GetCupResult()
	{
		return m_selectResult;
	}
}
