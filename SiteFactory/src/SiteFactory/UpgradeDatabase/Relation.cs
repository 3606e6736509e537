/*
 * Describes how one column of a new table gets its value during the upgrade, in one of four modes
 * held in RelationType. Init stores a fixed value as text. Copy names a source field, with the
 * same name or a different one. Convert adds a typed delegate that turns the source value into
 * text, and Complex adds a delegate that builds the value from the whole source row. The
 * constructors set the mode, the target FieldType and at most one delegate field. The ConvertField
 * overloads then apply the matching delegate, or fall back to the value's ToString when that
 * delegate is null.
 */
using System;
using System.Web;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 字段关系类。
    /// </summary>
    public class Relation
    {
        /// <summary>
        /// Chosen by the constructor used. The public setter can change it later, but changing it
        /// sets or clears no delegate.
        /// </summary>
        private RelationType m_RelationType;
        private string m_NewField;
        private FieldType m_FieldType;
        /// <summary>
        /// Left null by the Init and Complex constructors, which name no single source field.
        /// </summary>
        private string m_OldField;
        /// <summary>
        /// Only the Init constructors fill this. The value is always kept as text, whatever
        /// FieldType says.
        /// </summary>
        private string m_InitValue;
        /// <summary>
        /// Each constructor sets at most one of these delegate fields and leaves the rest null.
        /// That is why the ConvertField overloads for the other types fall back to ToString.
        /// </summary>
        private ConvertStringField m_ConvertStringField;
        private ConvertIntField m_ConvertIntField;
        private ConvertBooleanField m_ConvertBooleanField;
        private ConvertDateTimeField m_ConvertDateTimeField;
        private ConvertNullableDateTimeField m_ConvertNullableDateTimeField;
        private ConvertDecimalField m_ConvertDecimalField;
        private ConvertDoubleField m_ConvertDoubleField;
        private ConvertField m_ConvertField;

        /// <summary>
        /// 初始化数据。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="initValue">初始化数据。</param>
        public Relation(string newField, string initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.String;
            m_InitValue = initValue;
        }

        /// <summary>
        /// The type of initValue picks the overload and so the FieldType. For example, new
        /// Relation("Hits", 0) picks this one and stores FieldType.Int32 with InitValue "0".
        /// </summary>
        public Relation(string newField, int initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.Int32;
            m_InitValue = initValue.ToString();
        }

        public Relation(string newField, double initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.Double;
            m_InitValue = initValue.ToString();
        }

        public Relation(string newField, bool initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.Boolean;
            m_InitValue = initValue.ToString();
        }

        public Relation(string newField, DateTime initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.DateTime;
            // DateTime.ToString() without a format follows the current culture, so the stored text
            // depends on the culture settings of the machine running the upgrade.
            m_InitValue = initValue.ToString();
        }

        public Relation(string newField, Nullable<DateTime> initValue)
        {
            m_RelationType = RelationType.Init;
            m_NewField = newField;
            m_FieldType = FieldType.NullableDateTime;
            // A missing value is stored as the text "null", not as a null reference. This is the
            // same text the Nullable<DateTime> ConvertField overload returns for a missing value.
            m_InitValue = !initValue.HasValue ? "null" : initValue.Value.ToString();
        }


        /// <summary>
        /// 新字段名和旧字段名一样。复制单个字段初始化用该构造方法。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="newFieldType">新字段名类型。</param>
        public Relation(string newField, FieldType newFieldType)
        {
            // OldField is set equal to NewField, so a relation built this way reads from a source
            // field of the same name.
            m_RelationType = RelationType.Copy;
            m_NewField = newField;
            m_OldField = newField;
            m_FieldType = newFieldType;
        }

        /// <summary>
        /// 初始化新旧字段关系。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="oldField">旧字段名。如果字段名和新字段名一样也必须初始化为新字段名。</param>
        /// <param name="newFieldType">新字段名类型。</param>
        public Relation(string newField, string oldField, FieldType newFieldType)
        {
            m_RelationType = RelationType.Copy;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
        }

        /// <summary>
        /// 初始化新旧字段关系。字段类型String。
        /// </summary>
        /// <param name="oldField">旧字段名。如果字段名和新字段名一样也必须初始化为新字段名。</param>
        /// <param name="newField">新字段名。</param>
        /// <param name="newFieldType">新字段名类型。必须为String或UnHtmlDecodeString。</param>
        public Relation(string newField, string oldField, FieldType newFieldType, ConvertStringField convertStringField)
        {
            // The check ties the delegate type to the declared FieldType. A mismatch throws
            // ArgumentException before any field is assigned.
            if (newFieldType != FieldType.String && newFieldType != FieldType.UnHtmlDecodeString)
            {
                throw new ArgumentException("Argument convertStringField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertStringField = convertStringField;
        }

        /// <summary>
        /// 初始化新旧字段关系。字段类型Int32。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="oldField">旧字段名。如果字段名和新字段名一样也必须初始化为新字段名。</param>
        /// <param name="newFieldType">新字段名类型。必须为Int32、Int16或Byte。</param>
        public Relation(string newField, string oldField, FieldType newFieldType, ConvertIntField convertIntField)
        {
            // One int delegate serves Int32, Int16 and Byte columns, and the byte and short
            // ConvertField overloads use it as well.
            if (newFieldType != FieldType.Int32 && newFieldType != FieldType.Int16 && newFieldType != FieldType.Byte)
            {
                throw new ArgumentException("Argument convertInt32Field is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertIntField = convertIntField;
        }

        /// <summary>
        /// 初始化新旧字段关系。字段类型Boolean。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="oldField">旧字段名。如果字段名和新字段名一样也必须初始化为新字段名。</param>
        /// <param name="newFieldType">新字段名类型。必须为Boolean。</param>
        public Relation(string newField, string oldField, FieldType newFieldType, ConvertBooleanField convertBooleanField)
        {
            if (newFieldType != FieldType.Boolean)
            {
                throw new ArgumentException("Argument convertBooleanField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertBooleanField = convertBooleanField;
        }

        /// <summary>
        /// 初始化新旧字段关系。字段类型DateTime。
        /// </summary>
        /// <param name="oldField">旧字段名。如果字段名和新字段名一样也必须初始化为新字段名。</param>
        /// <param name="newField">新字段名。</param>
        /// <param name="newFieldType">新字段名类型。必须为DateTime。</param>
        public Relation(string newField, string oldField, FieldType newFieldType, ConvertDateTimeField convertDateTimeField)
        {
            if (newFieldType != FieldType.DateTime)
            {
                throw new ArgumentException("Argument convertDateTimeField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertDateTimeField = convertDateTimeField;
        }

        public Relation(string newField, string oldField, FieldType newFieldType, ConvertNullableDateTimeField convertNullableDateTimeField)
        {
            // Only FieldType.NullableDateTime is accepted with a nullable DateTime delegate.
            if (newFieldType != FieldType.NullableDateTime)
            {
                throw new ArgumentException("Argument convertDateTimeField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertNullableDateTimeField = convertNullableDateTimeField;
        }

        public Relation(string newField, string oldField, FieldType newFieldType, ConvertDecimalField convertDecimalField)
        {
            // The Decimal and Double delegates each accept only their own FieldType.
            if (newFieldType != FieldType.Decimal)
            {
                throw new ArgumentException("Argument convertDateTimeField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertDecimalField = convertDecimalField;
        }

        public Relation(string newField, string oldField, FieldType newFieldType, ConvertDoubleField convertDoubleField)
        {
            if (newFieldType != FieldType.Double)
            {
                throw new ArgumentException("Argument convertDateTimeField is wrong!");
            }

            m_RelationType = RelationType.Convert;
            m_NewField = newField;
            m_OldField = oldField;
            m_FieldType = newFieldType;
            m_ConvertDoubleField = convertDoubleField;
        }

        /// <summary>
        /// 复杂关系。扩展用的。
        /// </summary>
        /// <param name="newField">新字段名。</param>
        /// <param name="newFieldType">新字段名类型。</param>
        public Relation(string newField, FieldType newFieldType, ConvertField convertField)
        {
            // No OldField is recorded. The delegate receives the whole source row and decides for
            // itself which fields to read.
            m_RelationType = RelationType.Complex;
            m_NewField = newField;
            m_FieldType = newFieldType;
            m_ConvertField = convertField;
        }

        #region 属性 Properties

        /// <summary>
        /// 新旧字段关系类型。
        /// </summary>
        public RelationType RelationType
        {
            get { return m_RelationType; }
            set { m_RelationType = value; }
        }

        /// <summary>
        /// 新字段名。
        /// </summary>
        public string NewField
        {
            get { return m_NewField; }
            set { m_NewField = value; }
        }

        /// <summary>
        /// 字段类型。
        /// </summary>
        public FieldType FieldType
        {
            get { return m_FieldType; }
            set { m_FieldType = value; }
        }

        /// <summary>
        /// 旧字段名。如果新字段名和旧字段名一样代必须初始化为新字段名。
        /// </summary>
        public string OldField
        {
            get { return m_OldField; }
            set { m_OldField = value; }
        }

        /// <summary>
        /// 新旧字段数据。当RelationType.Init时有效。
        /// </summary>
        public string InitValue
        {
            get { return m_InitValue; }
            set { m_InitValue = value; }
        }

        #endregion

        #region 待转换数据

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(string fieldValue)
        {
            // Without a string delegate, the text passes through unchanged.
            if (m_ConvertStringField != null)
            {
                return m_ConvertStringField(fieldValue);
            }

            return fieldValue;
        }

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(int fieldValue)
        {
            if (m_ConvertIntField != null)
            {
                return m_ConvertIntField(fieldValue);
            }

            // The default is plain ToString; for example, 42 gives "42".
            return fieldValue.ToString();
        }

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(bool fieldValue)
        {
            if (m_ConvertBooleanField != null)
            {
                return m_ConvertBooleanField(fieldValue);
            }

            // bool.ToString gives "True" or "False". Any other form, such as 1 or 0, has to come
            // from a ConvertBooleanField delegate.
            return fieldValue.ToString();
        }

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(DateTime fieldValue)
        {
            if (m_ConvertDateTimeField != null)
            {
                return m_ConvertDateTimeField(fieldValue);
            }

            return fieldValue.ToString();
        }

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(Nullable<DateTime> fieldValue)
        {
            if (m_ConvertNullableDateTimeField != null)
            {
                return m_ConvertNullableDateTimeField(fieldValue);
            }

            // A missing value gives the text "null"; otherwise the date is formatted by the
            // current culture.
            return !fieldValue.HasValue ? "null" : fieldValue.Value.ToString();
        }

        public string ConvertField(byte fieldValue)
        {
            if (m_ConvertIntField != null)
            {
                // The byte goes to the same delegate as the int overload, so one ConvertIntField
                // handles all three integer widths.
                return m_ConvertIntField(fieldValue);
            }

            return fieldValue.ToString();
        }

        public string ConvertField(decimal fieldValue)
        {
            if (m_ConvertDecimalField != null)
            {
                return m_ConvertDecimalField(fieldValue);
            }

            // decimal.ToString uses the current culture, so the decimal separator in the result
            // depends on it. The double overload below behaves the same way.
            return fieldValue.ToString();
        }

        public string ConvertField(double fieldValue)
        {
            if (m_ConvertDoubleField != null)
            {
                return m_ConvertDoubleField(fieldValue);
            }

            return fieldValue.ToString();
        }

        public string ConvertField(short fieldValue)
        {
            if (m_ConvertIntField != null)
            {
                return m_ConvertIntField(fieldValue);
            }

            return fieldValue.ToString();
        }

        /// <summary>
        /// 转换字段数据。
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <returns></returns>
        public string ConvertField(NullableDataReader rdrSource)
        {
            // Only the Complex constructor sets m_ConvertField. Calling this method on any other
            // relation invokes a null delegate and throws NullReferenceException, so it applies
            // only when RelationType is Complex.
            return m_ConvertField(rdrSource);
        }

        #endregion
    }
}
