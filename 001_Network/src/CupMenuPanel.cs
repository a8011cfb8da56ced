using UnityEngine;

/// <summary>
/// カップ戦メニューのパネル（大会の情報、報酬、ボタン）．The cup scene fills the parts; the
/// grade icon shows the rank group (0: none).
/// </summary>
public class CupMenuPanel : MonoBehaviour
{
	public GameObject[]	e_TextObjAll;
	public GameObject	e_TimePanel;
	public GameObject	e_BtnAwardList;
	public GameObject	e_BtnFriend;
	public GameObject	e_BtnHelp;
	public GameObject	e_AwardItem;
	public GameObject	e_AwardPlayer;
	public GameObject	e_ItemImage;
	public GameObject	e_PlayerImage;
	public GameObject	e_PlayerNationality;
	public GameObject	e_PlayerPositionIcon;
	public GameObject	e_PlayerRareIcon;
	public GameObject	e_PlayerSpecialityIcon;
	public GameObject	e_ScorePanelRankingIcon;
	public GameObject[]	e_GradeIcon;		// ランク帯のアイコン（0 は帯なし）

	/// <summary>
	/// ランク帯のアイコンを表示する
	/// </summary>
	public void SetGradeIcon(int rank_group)
	{
		for (int i = 0; i < e_GradeIcon.Length; i++)
		{
			e_GradeIcon[i].SetActive(i == rank_group);
		}
	}
}
