/*
 * Builds one button row per CupStats under eContent; a click records that match and switches to
 * NEXT_MATCH_STATS, which the scene polls through IsNextMatchStats and GetSelectStats. Disable
 * destroys the rows but keeps m_stats, so OnEnable can rebuild the same list after the details
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// カップ戦の対戦一覧．
/// One row per match (opponent club and score); choosing a row asks the scene to show that
/// match's stats (IsNextMatchStats, GetSelectStats).
/// </summary>
public class CupMatchList : MonoBehaviour
{
	private enum STATE
	{
		MAIN,
		NEXT_MATCH_STATS,	// 試合の詳細へ
	}

	public Text			eTitleText;
	public GameObject	ePanelPrefab;	// Button と Text（相手、スコア）
	public Transform	eContent;

	private List<CupStats>		m_stats = new List<CupStats>();
	private List<GameObject>	m_panelList = new List<GameObject>();
	private CupStats			m_selectStats = null;
	private STATE				m_state = STATE.MAIN;

	public void Setup(List<CupStats> stats)
	{
		Disable();
		// A null list becomes empty, so later Count checks and the OnEnable rebuild never see
		// null.
		m_stats = (stats != null) ? stats : new List<CupStats>();
		if (eTitleText != null && m_stats.Count > 0)
		{
			eTitleText.text = m_stats[0].GetCupName();
		}
		for (int i = 0; i < m_stats.Count; i++)
		{
			// Declared inside the loop, so each click handler captures its own row's stats rather
			// than the last one.
			CupStats stats_data = m_stats[i];
			GameObject obj = Instantiate(ePanelPrefab) as GameObject;
			obj.transform.SetParent(eContent, false);
			obj.SetActive(true);
			Text[] texts = obj.GetComponentsInChildren<Text>(true);
			if (texts.Length > 0)
			{
				// Expects every stats row to carry other_user.
				texts[0].text = stats_data.other_user.club_name;
			}
			if (texts.Length > 1)
			{
				texts[1].text = string.Format("{0} - {1}", stats_data.user_score, stats_data.opponent_score);
			}
			Button button = obj.GetComponent<Button>();
			if (button != null)
			{
				button.onClick.AddListener(() => { ClickMatch(stats_data); });
			}
			m_panelList.Add(obj);
		}
	}

	public void Disable()
	{
		foreach (GameObject panel in m_panelList)
		{
			Destroy(panel);
		}
		m_panelList.Clear();
		m_selectStats = null;
		m_state = STATE.MAIN;
	}

	/// <summary>
	/// 試合を選んだ
	/// </summary>
	public void ClickMatch(CupStats stats)
	{
		// A second tap is ignored until Disable or OnEnable puts the state back to MAIN, so the
		// first choice stays.
		if (m_state != STATE.MAIN)
		{
			return;
		}
		Sound.PlayDecideSE();
		m_selectStats = stats;
		m_state = STATE.NEXT_MATCH_STATS;
	}

	public bool IsNextMatchStats()
	{
		return m_state == STATE.NEXT_MATCH_STATS;
	}

	public CupStats GetSelectStats()
	{
		return m_selectStats;
	}

	void OnEnable()
	{
		m_state = STATE.MAIN;
		// 詳細から戻った時は一覧を作り直す（Disable で消えている）
		if (m_panelList.Count == 0)
		{
			Setup(m_stats);
		}
	}
}
