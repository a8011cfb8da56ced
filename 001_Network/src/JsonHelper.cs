using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// Maps the decoded JSON of a reply (IDictionary / List&lt;object&gt; / long / double / string / bool,
/// as MiniJSON gives them) onto the public fields of classes and structs marked [JsonSerializable],
/// and back. Field names are the JSON keys; fields marked [JsonNonSerialized] are skipped both ways.
/// </summary>
public static class JsonHelper
{
	//------------------------------------------------------------------------------
	// FromJson()
	//------------------------------------------------------------------------------
	/// <summary>
	/// Fills obj from src, or from src[key] when a key is given.
	/// A missing key gives false; a key holding null gives true with obj left at its default.
	/// A value that cannot be converted to a field's type gives false. Keys the reply lacks leave
	/// the field at the value the constructor gave it.
	/// </summary>
	public static bool FromJson<T>(IDictionary src, out T obj, string key = null)
	{
		obj = default(T);
		if (src == null)
		{
			return false;
		}

		object raw = src;
		if (key != null)
		{
			if (!src.Contains(key))
			{
				return false;
			}
			raw = src[key];
		}

		object value;
		if (!ConvertValue(raw, typeof(T), out value))
		{
			return false;
		}
		if (value != null)
		{
			obj = (T)value;
		}
		return true;
	}

	/// <summary>
	/// Fills a list from the array at src[key], each element mapped as in FromJson&lt;T&gt;.
	/// </summary>
	public static bool FromJson<T>(IDictionary src, out List<T> list, string key = null)
	{
		return FromJson<List<T>>(src, out list, key);
	}

	//------------------------------------------------------------------------------
	// ToJson()
	//------------------------------------------------------------------------------
	/// <summary>
	/// The object as a JSON-shaped dictionary (field name → value), ready to be added to a
	/// request's data. A null object gives null.
	/// </summary>
	public static IDictionary ToJson(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		IDictionary dic = obj as IDictionary;
		if (dic != null)
		{
			return (IDictionary)ToJsonValue(dic);
		}

		Dictionary<string, object> ret = new Dictionary<string, object>();
		foreach (FieldInfo field in GetJsonFields(obj.GetType()))
		{
			ret[field.Name] = ToJsonValue(field.GetValue(obj));
		}
		return ret;
	}

	/// <summary>
	/// One value in JSON shape: numbers, strings and bools as they are, enums as their number,
	/// lists as List&lt;object&gt;, dictionaries and objects as Dictionary&lt;string, object&gt;.
	/// </summary>
	public static object ToJsonValue(object value)
	{
		if (value == null)
		{
			return null;
		}
		Type type = value.GetType();
		if (value is string || type.IsPrimitive || value is decimal)
		{
			return value;
		}
		if (type.IsEnum)
		{
			return Convert.ChangeType(value, Enum.GetUnderlyingType(type), CultureInfo.InvariantCulture);
		}
		if (value is DateTime)
		{
			return ((DateTime)value).ToString(CultureInfo.InvariantCulture);
		}
		IDictionary dic = value as IDictionary;
		if (dic != null)
		{
			Dictionary<string, object> ret = new Dictionary<string, object>();
			foreach (DictionaryEntry entry in dic)
			{
				ret[Convert.ToString(entry.Key, CultureInfo.InvariantCulture)] = ToJsonValue(entry.Value);
			}
			return ret;
		}
		IEnumerable list = value as IEnumerable;
		if (list != null)
		{
			List<object> ret = new List<object>();
			foreach (object item in list)
			{
				ret.Add(ToJsonValue(item));
			}
			return ret;
		}
		return ToJson(value);
	}

	//------------------------------------------------------------------------------
	// ConvertValue()
	//------------------------------------------------------------------------------
	/// <summary>
	/// Converts one decoded JSON value to the given type. null converts to the type's default.
	/// MiniJSON gives whole numbers as long and others as double, so numbers are narrowed here.
	/// </summary>
	public static bool ConvertValue(object raw, Type type, out object value)
	{
		value = null;
		if (raw == null)
		{
			if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
			{
				value = Activator.CreateInstance(type);
			}
			return true;
		}
		if (type.IsInstanceOfType(raw))
		{
			value = raw;
			return true;
		}

		Type nullable = Nullable.GetUnderlyingType(type);
		if (nullable != null)
		{
			return ConvertValue(raw, nullable, out value);
		}

		try
		{
			if (type.IsEnum)
			{
				string name = raw as string;
				if (name != null)
				{
					long number;
					value = long.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
						? Enum.ToObject(type, number)
						: Enum.Parse(type, name, true);
				}
				else
				{
					value = Enum.ToObject(type, Convert.ToInt64(raw, CultureInfo.InvariantCulture));
				}
				return true;
			}
			if (type == typeof(string))
			{
				value = Convert.ToString(raw, CultureInfo.InvariantCulture);
				return true;
			}
			if (type.IsPrimitive || type == typeof(decimal))
			{
				value = Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
				return true;
			}
			if (type == typeof(DateTime))
			{
				value = DateTime.Parse(Convert.ToString(raw, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
				return true;
			}
		}
		catch (Exception)
		{
			return false;
		}

		if (type.IsArray)
		{
			IList src = raw as IList;
			if (src == null)
			{
				return false;
			}
			Type elem = type.GetElementType();
			Array array = Array.CreateInstance(elem, src.Count);
			for (int i = 0; i < src.Count; i++)
			{
				object item;
				if (!ConvertValue(src[i], elem, out item))
				{
					return false;
				}
				array.SetValue(item, i);
			}
			value = array;
			return true;
		}

		if (type.IsGenericType)
		{
			Type def = type.GetGenericTypeDefinition();
			Type[] args = type.GetGenericArguments();
			if (def == typeof(List<>) || def == typeof(IList<>) || def == typeof(IEnumerable<>) || def == typeof(ICollection<>))
			{
				IList src = raw as IList;
				if (src == null)
				{
					return false;
				}
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(args[0]));
				for (int i = 0; i < src.Count; i++)
				{
					object item;
					if (!ConvertValue(src[i], args[0], out item))
					{
						return false;
					}
					list.Add(item);
				}
				value = list;
				return true;
			}
			if (def == typeof(Dictionary<,>) || def == typeof(IDictionary<,>))
			{
				IDictionary src = raw as IDictionary;
				if (src == null)
				{
					return false;
				}
				IDictionary dic = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
				foreach (DictionaryEntry entry in src)
				{
					object k, v;
					if (!ConvertValue(entry.Key, args[0], out k) || !ConvertValue(entry.Value, args[1], out v))
					{
						return false;
					}
					dic[k] = v;
				}
				value = dic;
				return true;
			}
		}

		IDictionary fields = raw as IDictionary;
		if (fields != null && IsSerializable(type))
		{
			return FromDictionary(fields, type, out value);
		}
		return false;
	}

	//------------------------------------------------------------------------------
	// private
	//------------------------------------------------------------------------------
	private static bool FromDictionary(IDictionary src, Type type, out object obj)
	{
		obj = Activator.CreateInstance(type, true);
		foreach (FieldInfo field in GetJsonFields(type))
		{
			if (!src.Contains(field.Name))
			{
				continue;
			}
			object value;
			if (!ConvertValue(src[field.Name], field.FieldType, out value))
			{
				obj = null;
				return false;
			}
			field.SetValue(obj, value);
		}
		// Classes that derive values from their fields (OwnedFootballerData, UserData) do it here,
		// as after a table setup.
		IDataAfterSetup after = obj as IDataAfterSetup;
		if (after != null)
		{
			after.AfterSetup();
		}
		return true;
	}

	private static bool IsSerializable(Type type)
	{
		return type.IsDefined(typeof(JsonSerializableAttribute), true);
	}

	private static IEnumerable<FieldInfo> GetJsonFields(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.IsDefined(typeof(JsonNonSerializedAttribute), true))
			{
				continue;
			}
			yield return field;
		}
	}
}
