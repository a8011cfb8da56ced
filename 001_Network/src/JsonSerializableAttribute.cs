using System;

/// <summary>
/// Marks a class or struct whose public fields JsonHelper maps to and from the JSON of a reply or
/// request; the field names are the JSON keys.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = true)]
public class JsonSerializableAttribute : Attribute
{
}
