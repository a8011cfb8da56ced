using UnityEngine;

/// <summary>
/// Shared values of the icon and team-parameter displays.
/// </summary>
public static class ItemIconUtil
{
	// チームパラメータ（ボーナス値）の通常時の文字色
	public static readonly Color TEAMPARAM_NORMAL_COLOR = Color.white;

	// チームパラメータ表示の対象
	public enum TeamType
	{
		PLAYER,		// 自チーム
		OPPOSITE,	// 対戦相手
		OTHER,		// その他（他クラブの閲覧など）
	}
}
