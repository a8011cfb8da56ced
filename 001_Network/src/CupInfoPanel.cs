using UnityEngine;

/// <summary>
/// カップ戦の情報パネル（メニュー、報酬の窓）．The cup scene fills the parts.
/// </summary>
public class CupInfoPanel : MonoBehaviour
{
	/// <summary>
	/// e_TextObjAll の並び
	/// </summary>
	public enum TEXT_OBJ
	{
		TITLE_TEXT = 0,
	}

	public GameObject[]	e_TextObjAll;
	public GameObject	e_MenuWindow;
	public GameObject	e_AwardWindow;
	public GameObject[]	e_AwardChild;		// 報酬の表示部品

	/// <summary>
	/// 報酬の表示部品をすべて消す
	/// </summary>
	public void NotActiveAwardChild()
	{
		foreach (GameObject child in e_AwardChild)
		{
			child.SetActive(false);
		}
	}
}
