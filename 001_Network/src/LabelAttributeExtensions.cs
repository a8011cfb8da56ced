/*
 * Extension returning an enum value's LabelAttribute text through LabelAttributeBase.Get.
 */
using System;

public static class LabelAttributeExtensions
{
	public static string GetLabel(this Enum value)
	{
		return LabelAttributeBase.Get<LabelAttribute>(value);
	}
}
