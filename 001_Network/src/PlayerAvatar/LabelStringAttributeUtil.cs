/*
 * Defines two string label attributes for enum members, and extension methods that read them back
 * through a generic Get called with the attribute type: IdntAttribute for GetIdnt and
 * NameFormatAttribute for GetNameFormat.
 */
using UnityEngine;
using System;

namespace PlayerAvatar
{
/// <summary>
/// ラベル
/// </summary>
public class IdntAttribute : LabelAttributeBase
{
	public IdntAttribute(string str) : base(str) { }
}

/// <summary>
/// ラベル拡張メソッド
/// </summary>
public static class IdntAttributeExtensions
{
	// 文字列取得
	public static string GetIdnt(this Enum value)
	{
		return IdntAttribute.Get<IdntAttribute>(value);
	}
}

/// <summary>
/// 名前フォーマット用ラベル
/// </summary>
public class NameFormatAttribute : LabelAttributeBase
{
    public NameFormatAttribute(string str) : base(str) { }
}

/// <summary>
/// 名前フォーマットラベル拡張メソッド
/// </summary>
public static class NameFormatAttributeExtensions
{
    // 文字列取得
    public static string GetNameFormat(this Enum value)
    {
        return NameFormatAttribute.Get<NameFormatAttribute>(value);
    }
}
}
