using System;
using System.Reflection;

/// <summary>
/// string配列アトリビュート
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class LabelArrayAttributeBase : Attribute
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="values"></param>
	protected LabelArrayAttributeBase(string[] values)
	{
		mValues = values;
	}

	/// <summary>
	/// データ
	/// </summary>
	public string[] mValues { get; private set; }

	/// <summary>
	/// アトリビュート値を取得
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static string[] Get<T>(Enum value)
		where T : LabelArrayAttributeBase
	{
		if (null != value)
		{
			string name = value.ToString();
			FieldInfo fi = value.GetType().GetField(name);

			Type at = typeof(T);
			LabelArrayAttributeBase attr = (LabelArrayAttributeBase)Attribute.GetCustomAttribute(fi, at);

			return attr.mValues;
		}

		return null;
	}
}

/// <summary>
/// 文字列配列属性.
/// </summary>
public class LabelArrayAttribute : LabelArrayAttributeBase
{
	/// <summary>
	/// Concrete attribute so that enum members can use [LabelArray(new[]{...})].
	/// </summary>
	public LabelArrayAttribute(string[] values) : base(values) { }
}
