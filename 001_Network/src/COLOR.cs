using UnityEngine;

/// <summary>
/// Text colours of the parameter displays.
/// </summary>
public static class COLOR
{
	// 水色（能力値への加算分・ボーナスの文字色）: CSS lightblue (#ADD8E6)
	public static readonly Color LIGHTBLUE = new Color(0.678f, 0.847f, 0.902f, 1f);
}
