using System;
using System.Reflection;

/// <summary>
/// int配列アトリビュート
/// </summary>
[AttributeUsage( AttributeTargets.Field, AllowMultiple = false, Inherited = true )]
public class IntArrayAttributeBase : Attribute
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="values"></param>
	protected IntArrayAttributeBase(int[] values)
	{
		mValues = values;
	}

	/// <summary>
	/// データ
	/// </summary>
	public int[] mValues { get; private set; }

	/// <summary>
	/// アトリビュート値を取得
	/// </summary>
	/// <param name="value"></param>
	/// <returns></returns>
	public static int[] Get<T>(Enum value)
		where T : IntArrayAttributeBase
	{
		if (null != value)
		{
			string name = value.ToString();
			FieldInfo fi = value.GetType().GetField(name);

			Type at = typeof(T);
			IntArrayAttributeBase attr = (IntArrayAttributeBase)Attribute.GetCustomAttribute(fi, at);
			
			return attr.mValues;
		}

		return null;
	}
}

/// <summary>
/// int配列属性.
/// </summary>
public class IntArrayAttribute : IntArrayAttributeBase {
	/// <summary>
	/// Concrete attribute so that enum members can use [IntArray(new[]{...})].
	/// </summary>
	public IntArrayAttribute(int[] values) : base (values) {}
}
