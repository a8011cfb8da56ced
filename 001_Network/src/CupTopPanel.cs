using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// カップ戦のパネル（大会トップのカップ、フェーズ）．
/// Mostly the panel's parts, which the cup scene fills; the pattern picks the title layout and the
/// phase time, and the grade icon shows the cup's level and rank group.
/// </summary>
public class CupTopPanel : MonoBehaviour
{
	/// <summary>
	/// 表示パターン
	/// </summary>
	public enum PATTERN
	{
		TITLE_NORMAL,	// 大会（通常の見出し）
		TITLE_BIG,		// 大会（大きな見出し）
		PHASE_NOW,		// 開催中の大会のフェーズ
		PHASE_OLD,		// 過去の大会のフェーズ
	}

	public GameObject	e_Text_Title;
	public GameObject	e_Text_Title_Big;
	public GameObject	e_Text_Main_Info;
	public GameObject	e_Text_Main_Info_4;
	public GameObject	e_Text_Info_Center;
	public GameObject[]	e_TextObjAll;
	public GameObject	e_Badge_Notice;
	public GameObject	e_Black;
	public GameObject	e_PicBlack;
	public GameObject	e_TimeBase;
	public Text			e_TimeStartText;
	public Text			e_TimeEndText;
	public GameObject	e_AwardInfoBase;
	public GameObject	e_AwardItem;
	public GameObject	e_AwardPlayer;
	public GameObject	e_Ranking;
	public GameObject	e_Button_Info;
	public GameObject	e_Tutorial;
	public GameObject	e_GradeIconBase;
	public GameObject[]	e_WorldCupTypeIcon;		// 大会の種類（CupScheduleData.WorldCupType - 1 順）
	public GameObject[]	e_RankGroupIcon;		// ランク帯（CupCommon.RankGroupType - 1 順）

	private PATTERN		m_pattern = PATTERN.TITLE_NORMAL;

	public void SetPattern(PATTERN pattern)
	{
		m_pattern = pattern;
		bool is_title = (m_pattern == PATTERN.TITLE_NORMAL || m_pattern == PATTERN.TITLE_BIG);
		e_Text_Title.SetActive(m_pattern != PATTERN.TITLE_BIG);
		e_Text_Title_Big.SetActive(m_pattern == PATTERN.TITLE_BIG);
		e_Text_Main_Info_4.SetActive(m_pattern == PATTERN.TITLE_BIG);
		e_AwardInfoBase.SetActive(is_title);
		e_PicBlack.SetActive(m_pattern == PATTERN.PHASE_OLD);
	}

	/// <summary>
	/// フェーズの開催期間の表示
	/// </summary>
	public void SetVisibleSchedule(bool visible)
	{
		e_TimeBase.SetActive(visible);
	}

	public void SetSchedule(System.DateTime start, System.DateTime end)
	{
		SetVisibleSchedule(true);
		e_TimeStartText.text = start.ToString("MM/dd HH:mm");
		e_TimeEndText.text = end.ToString("MM/dd HH:mm");
	}

	public void SetGradeIcon(CupScheduleData.WorldCupType type, CupCommon.RankGroupType rank_group)
	{
		SetGradeIconActive(true);
		for (int i = 0; i < e_WorldCupTypeIcon.Length; i++)
		{
			e_WorldCupTypeIcon[i].SetActive(i == (int)type - 1);
		}
		for (int i = 0; i < e_RankGroupIcon.Length; i++)
		{
			e_RankGroupIcon[i].SetActive(i == (int)rank_group - 1);
		}
	}

	public void SetGradeIconActive(bool active)
	{
		e_GradeIconBase.SetActive(active);
	}
}
