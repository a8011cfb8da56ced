using System;
using System.Reflection;

/// <summary>
/// 文字列アトリビュート
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class LabelAttributeBase : Attribute
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="label"></param>
	protected LabelAttributeBase(string label)
	{
		mLabel = label;
	}

	/// <summary>
	/// データ
	/// </summary>
	public string mLabel { get; private set; }

	/// <summary>
	/// アトリビュート値を取得
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static string Get<T>(Enum value)
		where T : LabelAttributeBase
	{
		if (null != value)
		{
			string name = value.ToString();
			FieldInfo fi = value.GetType().GetField(name);

			Type at = typeof(T);
			LabelAttributeBase attr = (LabelAttributeBase)Attribute.GetCustomAttribute(fi, at);

			return attr.mLabel;
		}

		return null;
	}
}

/// <summary>
/// 文字列属性.
/// </summary>
public class LabelAttribute : LabelAttributeBase
{
	/// <summary>
	/// Concrete attribute used by GetLabel.
	/// </summary>
	public LabelAttribute(string label) : base(label) { }
}
