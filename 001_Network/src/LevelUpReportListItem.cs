/*
 * Holds the name, old level, new level, spacer and label texts, plus the icon object, for one
 * level-up list row.
 */
using UnityEngine;

/// <summary>
/// レベルアップ報告リストアイテム
/// </summary>
public class LevelUpReportListItem : MonoBehaviour
{
	public UnityEngine.UI.Text viewName;
	public UnityEngine.UI.Text viewOldLevel;
	public UnityEngine.UI.Text viewLevelSpace;
	public UnityEngine.UI.Text viewNewLevel;
	public GameObject viewIcon;
	public UnityEngine.UI.Text viewLabel;
}
