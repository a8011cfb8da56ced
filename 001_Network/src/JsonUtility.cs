using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

/// <summary>
/// JSON of the game's own data. ToJson/FromJson keep the engine's serialization rules, which the
/// save data is written for: public fields and [SerializeField] private fields are stored,
/// properties, readonly and [NonSerialized] fields are not, and only values of serializable types
/// (primitives, strings, enums, arrays and lists of them, [Serializable] classes and structs of the
/// game) are written; a DateTime or a Dictionary is left out. Enums are written as numbers, and a
/// null string as an empty one (as the engine writes it).
/// </summary>
public static class JsonUtility
{
	private static readonly JsonSerializerOptions s_options = CreateOptions(false);
	private static readonly JsonSerializerOptions s_prettyOptions = CreateOptions(true);

	public static string ToJson(object obj, bool prettyPrint = false)
	{
		if (obj == null)
		{
			return string.Empty;
		}
		return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? s_prettyOptions : s_options);
	}

	public static T FromJson<T>(string json)
	{
		return JsonSerializer.Deserialize<T>(json, s_options);
	}

	/// <summary>
	/// The integer under key in a JSON object's text, e.g. {"target_type":1,"cnt":3} and "cnt"
	/// give 3; a missing key or a null value gives 0.
	/// </summary>
	public static int getIntValue(string json, string key)
	{
		IDictionary dict = MiniJSON.Json.Deserialize(json) as IDictionary;
		if (dict == null || !dict.Contains(key))
		{
			return 0;
		}
		return Convert.ToInt32(dict[key]);
	}

	private static JsonSerializerOptions CreateOptions(bool prettyPrint)
	{
		DefaultJsonTypeInfoResolver resolver = new DefaultJsonTypeInfoResolver();
		resolver.Modifiers.Add(SerializedFieldsOnly);
		return new JsonSerializerOptions
		{
			TypeInfoResolver = resolver,
			WriteIndented = prettyPrint,
			// Text is written as it is (as the engine does), not as \u escapes.
			Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};
	}

	// Replaces the members of each object type with its serialized fields, base classes included.
	private static void SerializedFieldsOnly(JsonTypeInfo info)
	{
		if (info.Kind != JsonTypeInfoKind.Object)
		{
			return;
		}
		info.Properties.Clear();
		for (Type type = info.Type; type != null && type != typeof(object); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
				{
					continue;
				}
				if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
				{
					continue;
				}
				if (!IsSerializableType(field.FieldType))
				{
					continue;
				}
				FieldInfo target = field;
				JsonPropertyInfo property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
				property.Get = (obj) => target.GetValue(obj) ?? (target.FieldType == typeof(string) ? string.Empty : null);
				property.Set = (obj, value) => target.SetValue(obj, value);
				info.Properties.Add(property);
			}
		}
	}

	private static bool IsSerializableType(Type type)
	{
		if (type.IsPrimitive || type.IsEnum || type == typeof(string))
		{
			return true;
		}
		if (type.IsArray)
		{
			return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			return IsSerializableType(type.GetGenericArguments()[0]);
		}
		// The game's own [Serializable] types; system types such as DateTime are not stored.
		return type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false) && !type.IsGenericType;
	}
}
