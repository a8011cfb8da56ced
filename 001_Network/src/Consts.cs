using UnityEngine;

/// <summary>
/// Shared display constants.
/// </summary>
public static class Consts
{
	// 淡い黄色（割り振り可能なボーナスポイントの文字色）
	public static readonly Color LightYellow = new Color(1f, 1f, 0.878f, 1f);
}
