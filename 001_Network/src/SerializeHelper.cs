using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

/// <summary>
/// Field-by-field ISerializable support for classes with readonly fields (master data rows,
/// SaveData). Every instance field of the class and its base classes takes part, public or not,
/// except the ones marked [NonSerialized]; each is stored under its field name.
/// </summary>
public static class SerializeHelper
{
	/// <summary>
	/// Body of a (SerializationInfo, StreamingContext) constructor: sets each field that info
	/// holds a value for. Fields that info lacks keep the value the constructor gave them.
	/// </summary>
	public static void Constructor(object self, SerializationInfo info, StreamingContext context)
	{
		HashSet<string> names = new HashSet<string>();
		foreach (SerializationEntry entry in info)
		{
			names.Add(entry.Name);
		}

		foreach (FieldInfo field in GetFields(self.GetType()))
		{
			if (names.Contains(field.Name))
			{
				field.SetValue(self, info.GetValue(field.Name, field.FieldType));
			}
		}
	}

	/// <summary>
	/// Body of ISerializable.GetObjectData: adds every field under its name with its declared
	/// type.
	/// </summary>
	public static void GetObjectData(object self, SerializationInfo info, StreamingContext context)
	{
		foreach (FieldInfo field in GetFields(self.GetType()))
		{
			info.AddValue(field.Name, field.GetValue(self), field.FieldType);
		}
	}

	/// <summary>
	/// The stored fields of type, the derived class's first. A name met again in a base class is
	/// left out, so one name always means one field.
	/// </summary>
	public static List<FieldInfo> GetFields(Type type)
	{
		List<FieldInfo> list = new List<FieldInfo>();
		HashSet<string> names = new HashSet<string>();
		for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.IsNotSerialized || !names.Add(field.Name))
				{
					continue;
				}
				list.Add(field);
			}
		}
		return list;
	}
}
