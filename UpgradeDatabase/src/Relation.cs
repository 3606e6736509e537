/*
 * Describes one column mapping used when copying rows from an old table into a new one. The
 * constructor overload that is called fixes the relation kind, the target field type and at most
 * one converter delegate. Init relations carry a fixed value already turned into text, and Copy
 * relations name the source column. Convert relations name the source column plus a typed
 * delegate, while Complex relations keep a delegate that reads the whole source row. The
 * ConvertField overloads then turn a source value into the string written to the new field, using
 * the stored delegate when one is present and plain ToString otherwise.
 */
using System;

namespace UpgradeDatabase
{
	/// <summary>
	/// 旧表与新表字段对应关系 
	/// </summary>
	public class Relation
	{
		/// <summary>
		/// Set only by the constructor overload chosen; the public property can overwrite it later,
		/// but that does not change which converter delegate is stored.
		/// </summary>
		private RelationType m_RelationType;
		private string m_NewField;
		private FieldType m_FieldType;
		private string m_OldField;
		/// <summary>
		/// Only Init relations fill this, and every Init value is kept as text, so numbers,
		/// booleans and dates pass through ToString with the current culture's formatting.
		/// </summary>
		private string m_InitValue;
		/// <summary>
		/// Each constructor assigns at most one of these delegates, so the others stay null and the
		/// matching ConvertField overload falls back to ToString.
		/// </summary>
		private ConvertStringField m_ConvertStringField = null;
		private ConvertIntField m_ConvertIntField = null;
		private ConvertBooleanField m_ConvertBooleanField = null;
		private ConvertDateTimeField m_ConvertDateTimeField = null;
		private ConvertNullableDateTimeField m_ConvertNullableDateTimeField = null;
		private ConvertDecimalField m_ConvertDecimalField = null;
		private ConvertDoubleField m_ConvertDoubleField = null;
		/// <summary>
		/// Set only by the Complex constructor; this delegate receives the source row reader
		/// instead of a single value.
		/// </summary>
		private ConvertField m_ConvertField = null;

		/// <summary>
		/// 构造 Init 关系 
		/// </summary>
		public Relation(string newField, string initValue)
		{
			// Init relations never set OldField, so it stays null for them.
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.String;
			this.m_InitValue = initValue;
		}

		/// <summary>
		/// 构造 Init 关系 
		/// </summary>
		public Relation(string newField, int initValue)
		{
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.Int32;
			this.m_InitValue = initValue.ToString();
		}

		/// <summary>
		/// 构造 Init 关系 
		/// </summary>
		public Relation(string newField, double initValue)
		{
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.Double;
			this.m_InitValue = initValue.ToString();
		}

		/// <summary>
		/// 构造 Init 关系 
		/// </summary>
		public Relation(string newField, bool initValue)
		{
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.Boolean;
			this.m_InitValue = initValue.ToString();
		}

		/// <summary>
		/// 构造 Init 关系 
		/// </summary>
		public Relation(string newField, DateTime initValue)
		{
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.DateTime;
			this.m_InitValue = initValue.ToString();
		}

		public Relation(string newField, Nullable<DateTime> initValue)
		{
			this.m_RelationType = RelationType.Init;
			this.m_NewField = newField;
			this.m_FieldType = FieldType.NullableDateTime;
			// A missing value is stored as the literal text "null" rather than a null reference,
			// which matches the default used by ConvertField for nullable dates.
			this.m_InitValue = initValue == null ? "null" : initValue.Value.ToString();
		}

		/// <summary>
		/// 构造 Copy 关系 - 新旧表字段名称一致 
		/// </summary>
		public Relation(string newField, FieldType newFieldType)
		{
			this.m_RelationType = RelationType.Copy;
			this.m_NewField = newField;
			// The old column name defaults to the new one, e.g. new Relation("Hits",
			// FieldType.Int32) reads "Hits" from the old table and writes "Hits" to the new one.
			this.m_OldField = newField;
			this.m_FieldType = newFieldType;
		}

        /// <summary>
		/// 构造 Copy 关系 - 新旧表字段名称不一致 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType)
		{
			this.m_RelationType = RelationType.Copy;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 字符串 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertStringField convertStringField)
		{
			// Each Convert constructor rejects a field type that its delegate is not meant to
			// produce, throwing ArgumentException before any field is assigned.
			if (newFieldType != FieldType.String)
			{
				throw new ArgumentException("Argument convertStringField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertStringField = convertStringField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 整型 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertIntField convertIntField)
		{
			// The int converter serves three field types; the byte and short ConvertField
			// overloads widen their argument to int before calling it, so a byte 7 reaches the
			// delegate as the int 7.
			if (newFieldType != FieldType.Int32 && newFieldType != FieldType.Int16 && newFieldType != FieldType.Byte)
			{
				throw new ArgumentException("Argument convertInt32Field is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertIntField = convertIntField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 Boolean 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertBooleanField convertBooleanField)
		{
			if (newFieldType != FieldType.Boolean)
			{
				throw new ArgumentException("Argument convertBooleanField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertBooleanField = convertBooleanField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 DateTime 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertDateTimeField convertDateTimeField)
		{
			if (newFieldType != FieldType.DateTime)
			{
				throw new ArgumentException("Argument convertDateTimeField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertDateTimeField = convertDateTimeField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 Nullable DateTime 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertNullableDateTimeField convertNullableDateTimeField)
		{
			if (newFieldType != FieldType.NullableDateTime)
			{
				throw new ArgumentException("Argument convertDateTimeField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertNullableDateTimeField = convertNullableDateTimeField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 decimal 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertDecimalField convertDecimalField)
		{
			if (newFieldType != FieldType.Decimal)
			{
				throw new ArgumentException("Argument convertDateTimeField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertDecimalField = convertDecimalField;
		}

		/// <summary>
		/// 构造 Convert 关系 - 新表字段为 doulbe 类型 
		/// </summary>
		public Relation(string newField, string oldField, FieldType newFieldType, ConvertDoubleField convertDoubleField)
		{
			if (newFieldType != FieldType.Double)
			{
				throw new ArgumentException("Argument convertDateTimeField is wrong!");
			}
			this.m_RelationType = RelationType.Convert;
			this.m_NewField = newField;
			this.m_OldField = oldField;
			this.m_FieldType = newFieldType;
			this.m_ConvertDoubleField = convertDoubleField;
		}

		/// <summary>
		/// Complex relations leave OldField null because the delegate itself decides which source
		/// columns to read.
		/// </summary>
		public Relation(string newField, FieldType newFieldType, ConvertField convertField)
		{
			this.m_RelationType = RelationType.Complex;
			this.m_NewField = newField;
			this.m_FieldType = newFieldType;
			this.m_ConvertField = convertField;
		}

		/// <summary>
		/// These setters write straight into the backing fields and do no check against the stored
		/// delegate or field type.
		/// </summary>
		public RelationType RelationType
		{
			get { return m_RelationType; }
			set { m_RelationType = value; }
		}

		public string NewField
		{
			get { return m_NewField; }
			set { m_NewField = value; }
		}

		public FieldType FieldType
		{
			get { return m_FieldType; }
			set { m_FieldType = value; }
		}

		public string OldField
		{
			get { return m_OldField; }
			set { m_OldField = value; }
		}

		public string InitValue
		{
			get { return m_InitValue; }
			set { m_InitValue = value; }
		}

		public string ConvertField(string fieldValue)
		{
			// With no string converter, the input is returned unchanged, including null.
			if (m_ConvertStringField != null)
			{
				return m_ConvertStringField(fieldValue);
			}
			else
			{
				return fieldValue;
			}
		}

		public string ConvertField(int fieldValue)
		{
			if (m_ConvertIntField != null)
			{
				return m_ConvertIntField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(bool fieldValue)
		{
			if (m_ConvertBooleanField != null)
			{
				return m_ConvertBooleanField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(DateTime fieldValue)
		{
			if (m_ConvertDateTimeField != null)
			{
				return m_ConvertDateTimeField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(Nullable<DateTime> fieldValue)
		{
			if (m_ConvertNullableDateTimeField != null)
			{
				return m_ConvertNullableDateTimeField(fieldValue);
			}
			else
			{
				// Without a converter, an empty nullable date becomes the text "null", the same
				// form that the nullable Init constructor stores.
				return fieldValue.HasValue ? fieldValue.Value.ToString() : "null";
			}
		}

		/// <summary>
		/// Shares the int converter with Int32 and Int16 relations.
		/// </summary>
		public string ConvertField(byte fieldValue)
		{
			if (m_ConvertIntField != null)
			{
				return m_ConvertIntField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(decimal fieldValue)
		{
			if (m_ConvertDecimalField != null)
			{
				return m_ConvertDecimalField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(double fieldValue)
		{
			if (m_ConvertDoubleField != null)
			{
				return m_ConvertDoubleField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(short fieldValue)
		{
			if (m_ConvertIntField != null)
			{
				return m_ConvertIntField(fieldValue);
			}
			else
			{
				return fieldValue.ToString();
			}
		}

		public string ConvertField(NullableDataReader rdrSource)
		{
			// Meant for Complex relations only; for any other kind this delegate field is null,
			// and invoking it throws NullReferenceException.
			return m_ConvertField(rdrSource);
		}
	}
}
