using System;

/// <summary>
/// Marks a field that JsonHelper skips both ways. A master data row's field with it is not filled
/// from the table's columns either (DataBasis.SetupData).
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
public class JsonNonSerializedAttribute : Attribute
{
}
