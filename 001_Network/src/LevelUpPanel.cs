using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// レベルアップダイアログの1行．
/// A footballer row fills its experience gauge from the old to the new experience, counting the
/// level up on the way, over eAnimTime; an item row just shows the item and its count.
/// </summary>
public class LevelUpPanel : MonoBehaviour
{
	public RectTransform	e_PanelRect;
	public Text				eNameText;
	public Text				eLevelText;
	public Image			eExpGauge;		// fillAmount で塗る
	public GameObject		eLevelUpMark;
	public float			eAnimTime = 1.0f;

	private LevelUpReportData.ListItemParam	m_param = null;
	private float	m_time = -1.0f;		// -1 で演出なし・終了

	public void SetParam(LevelUpReportData.ListItemParam param)
	{
		m_param = param;
		if (m_param.m_ItemId > 0)
		{
			eNameText.text = GameCommonManager.GetItemName(m_param.m_ItemId);
			eLevelText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_NUM"), m_param.m_ItemCount);
			eExpGauge.gameObject.SetActive(false);
			eLevelUpMark.SetActive(false);
			m_time = -1.0f;
			return;
		}
		eNameText.text = m_param.m_Name;
		eExpGauge.gameObject.SetActive(true);
		eLevelUpMark.SetActive(false);
		m_time = 0.0f;
		updateDisp(0.0f);
	}

	public void SetActive(bool active)
	{
		gameObject.SetActive(active);
	}

	public bool IsLevelupEnd()
	{
		return m_time < 0.0f;
	}

	void Update()
	{
		if (m_time < 0.0f)
		{
			return;
		}
		m_time += Time.deltaTime;
		float rate = (eAnimTime > 0.0f) ? Mathf.Clamp01(m_time / eAnimTime) : 1.0f;
		updateDisp(rate);
		if (rate >= 1.0f)
		{
			m_time = -1.0f;
		}
	}

	// 演出の rate（0～1）の時点を表示する
	private void updateDisp(float rate)
	{
		// The gauge runs through each level passed: old level's rest, the whole of the levels in
		// between, then the new level's part.
		int levels = m_param.m_NewLevel - m_param.m_OldLevel;
		float old_ratio = ratio(m_param.m_OldLevelExperience, m_param.m_OldLevel);
		float new_ratio = ratio(m_param.m_LevelExperience, m_param.m_NewLevel);
		float total = levels + new_ratio - old_ratio;
		float position = old_ratio + total * rate;
		int level = m_param.m_OldLevel + System.Math.Min((int)position, levels);
		float fill = (level == m_param.m_NewLevel) ? Mathf.Min(position - levels, new_ratio) : position - (int)position;

		eLevelText.text = StringUtility.Format(TextDataManager.Change("MSG_COMMON_T_LEVELNUM"), level);
		eExpGauge.fillAmount = Mathf.Clamp01(fill);
		eLevelUpMark.SetActive(level > m_param.m_OldLevel);
	}

	// The part of his level's experience (its footballer_levels row: what it needs to reach the next)
	// that he has into it.
	private float ratio(int level_experience, int level)
	{
		int experience = FootballerLevelDataManager.Get(PcFootballerDataManager.Get((int)m_param.m_Id).rarity_id, level).experience;
		if (experience <= 0)
		{
			return 0.0f;
		}
		return Mathf.Clamp01((float)level_experience / experience);
	}
}
