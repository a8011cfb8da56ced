using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace DataBase
{
	/// <summary>
	/// Base of every master table row. The row's columns are its fields: the field name is the
	/// column name of the table's header row, and ManagerBase.MakeData fills a new row from one CSV
	/// line through SetupData. Fields marked [NonSerialized] or [JsonNonSerialized] are derived
	/// state, not columns.
	/// </summary>
	[Serializable]
	public abstract class DataBasis : ISerializable, IDataAfterSetup
	{
		protected DataBasis()
		{
		}

		protected DataBasis(SerializationInfo info, StreamingContext context)
		{
			SerializeHelper.Constructor(this, info, context);
		}

		/// <summary>
		/// Fills the fields from line of csv. columnDic maps a column name to its index in the line.
		/// Columns with no field of that name are ignored, and fields with no column keep the value
		/// the constructor gave them, as do fields whose cell is empty (a string field's null stands for
		/// no text: the callers test it so). AfterSetup runs at the end.
		/// </summary>
		public void SetupData(string[,] csv, int line, IDictionary columnDic)
		{
			foreach (FieldInfo field in SerializeHelper.GetFields(GetType()))
			{
				if (field.IsDefined(typeof(JsonNonSerializedAttribute), true) || !columnDic.Contains(field.Name))
				{
					continue;
				}

				string cell = csv[line, (int)columnDic[field.Name]];
				object value;
				if (ParseValue(cell, field.FieldType, out value))
				{
					field.SetValue(this, value);
				}
			}

			AfterSetup();
		}

		/// <summary>
		/// Derived state of the row, built from its columns; called after SetupData and after the row
		/// is read back from a save file. Nothing to do here.
		/// </summary>
		public virtual void AfterSetup()
		{
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			SerializeHelper.GetObjectData(this, info, context);
		}

		/// <summary>
		/// Converts the text of one cell to type. Numbers and dates are read with the invariant
		/// culture; an enum takes its name or its number; a bool takes "true"/"false" or a number
		/// (0 is false); a list or object column is JSON text. It returns false when the cell is
		/// empty, so the field keeps its value. Text that does not fit the type throws.
		/// </summary>
		private static bool ParseValue(string cell, Type type, out object value)
		{
			value = null;
			if (string.IsNullOrEmpty(cell))
			{
				return false;
			}
			if (type == typeof(string))
			{
				value = cell;
				return true;
			}

			Type underlying = Nullable.GetUnderlyingType(type);
			if (underlying != null)
			{
				type = underlying;
			}

			if (type.IsEnum)
			{
				value = Enum.Parse(type, cell, true);
			}
			else if (type == typeof(bool))
			{
				bool flag;
				if (bool.TryParse(cell, out flag))
				{
					value = flag;
				}
				else
				{
					value = (long.Parse(cell, CultureInfo.InvariantCulture) != 0);
				}
			}
			else if (type == typeof(DateTime))
			{
				value = DateTime.Parse(cell, CultureInfo.InvariantCulture);
			}
			else if (type.IsPrimitive || type == typeof(decimal))
			{
				value = Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
			}
			else
			{
				// A list or object column holds JSON text.
				return JsonHelper.ConvertValue(MiniJSON.Json.Deserialize(cell), type, out value);
			}
			return true;
		}
	}
}
