/*
 * Turns one column mapping into one SQL value fragment for the generic table copy.
 * GetSqlFromFieldValue first gets the value as text, in one of four ways set by the Relation's
 * kind: reading the old column with the getter for its type, taking a fixed initial value,
 * applying a converter to one typed old value, or applying a converter to the whole row.
 * GetInsertValue then turns that text into a literal for the target FieldType. Text is all that
 * passes between the two steps, so a converter must return the form GetInsertValue expects, such
 * as "1" for Int32 or "true" for Boolean.
 */
using System;
using System.Text;
using System.Data;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// sql语句的列处理策略
    /// </summary>
    public class SqlField : IFieldStrategy
    {
        #region IFieldStrategy 成员

        //该方法是从旧数据字段取出数据，生成可插入数据库的sql语句的一部分
        //需经过：旧数据-->属性值(字符串形式)-->类型符合的sql语句片段 三步生成
        public string GetSqlFromFieldValue(NullableDataReader rdrSource, Relation relation)
        {
            // An unrecognised RelationType keeps this empty string, which GetInsertValue then
            // emits as an empty numeric literal or as N''.
            string fieldValue = string.Empty;
            //判断类型，取得属性的值
            switch (relation.RelationType)
            {
                // Copy reads OldField through the getter that the relation's FieldType names, so
                // that type must match the old column.
                case RelationType.Copy:
                    //第一步：获取属性值
                    fieldValue = SqlField.GetFieldValue(rdrSource, relation.FieldType, relation.OldField);
                    break;
                // Init ignores the source row, so the same value is written for every record.
                case RelationType.Init:
                    fieldValue = relation.InitValue;
                    break;
                // Convert hands the converter one typed value from OldField; Complex, below, hands
                // it the whole reader.
                case RelationType.Convert:
                    fieldValue = ConvertFieldByFieldStrategy(rdrSource, relation);
                    break;
                // Complex converters receive the whole row, so they can combine several source
                // columns, e.g. KeyLinkTable branching on LinkType.
                case RelationType.Complex:
                    fieldValue = relation.ConvertField(rdrSource);
                    break;
                default:
                    break;
            }

            //第二步：根据属性类型将属性的值，转换为符合类型的sql语句
            return SqlField.GetInsertValue(fieldValue, relation.FieldType);
        }

        /// <summary>
        /// 通过字段转换策略得到字段值
        /// </summary>
        private static string ConvertFieldByFieldStrategy(NullableDataReader rdrSource,Relation relation)
        {
            // FieldType picks the reader getter, and the typed value goes to
            // relation.ConvertField. A FieldType without a branch leaves the result empty, which
            // GetInsertValue then formats for that type.
            string fieldValue = string.Empty;
            string oldField = relation.OldField;
            switch (relation.FieldType)
            {
                case FieldType.Boolean:
                    fieldValue = relation.ConvertField(rdrSource.GetBoolean(oldField));
                    break;
                case FieldType.DateTime:
                    fieldValue = relation.ConvertField(rdrSource.GetDateTime(oldField));
                    break;
                case FieldType.Decimal:
                    fieldValue = relation.ConvertField(rdrSource.GetDecimal(oldField));
                    break;
                case FieldType.Double:
                    fieldValue = relation.ConvertField(rdrSource.GetDouble(oldField));
                    break;
                case FieldType.Byte:
                    fieldValue = relation.ConvertField(rdrSource.GetByte(oldField));
                    break;
                case FieldType.Int16:
                    fieldValue = relation.ConvertField(rdrSource.GetInt16(oldField));
                    break;
                case FieldType.Int32:
                    fieldValue = relation.ConvertField(rdrSource.GetInt32(oldField));
                    break;
                case FieldType.String:
                    fieldValue = relation.ConvertField(rdrSource.GetString(oldField));
                    break;
                case FieldType.UnHtmlDecodeString:
                    fieldValue = relation.ConvertField(rdrSource.GetUnHtmlDecodeString(oldField));
                    break;
                case FieldType.NullableDateTime:
                    fieldValue = relation.ConvertField(rdrSource.GetNullableDateTime(oldField));
                    break;
                default:
                    break;
            }
            return fieldValue;
        }

        /// <summary>
        /// 直接赋值(根据列类型从旧的模型获取数据并转换为字符串形式)
        /// </summary>
        private static string GetFieldValue(NullableDataReader rdrSource, FieldType oldFieldType, string oldField)
        {
            // Values become text with ToString under the current culture. Booleans give "True" or
            // "False", which GetInsertValue compares case-insensitively. A type with no case here
            // returns the empty string.
            string str = string.Empty;

            switch (oldFieldType)
            {
                case FieldType.Boolean:
                    str = rdrSource.GetBoolean(oldField).ToString();
                    break;
                case FieldType.DateTime:
                    DateTime time = rdrSource.GetDateTime(oldField);
                    // The date text follows the current culture's format and is later written as a
                    // quoted string, so the database has to parse that format.
                    str = time.ToString();
                    break;
                case FieldType.NullableDateTime:
                    DateTime? nullableTime = rdrSource.GetNullableDateTime(oldField);
                    // A null date becomes the sentinel text "null", which GetInsertValue turns
                    // back into a SQL NULL.
                    str = !nullableTime.HasValue ? "null" : nullableTime.Value.ToString();
                    break;
                case FieldType.Decimal:
                    str = rdrSource.GetDecimal(oldField).ToString();
                    break;
                case FieldType.Double:
                    str = rdrSource.GetDouble(oldField).ToString();
                    break;
                case FieldType.Byte:
                    str = rdrSource.GetByte(oldField).ToString();
                    break;
                case FieldType.Int16:
                    str = rdrSource.GetInt16(oldField).ToString();
                    break;
                case FieldType.Int32:
                    str = rdrSource.GetInt32(oldField).ToString();
                    break;
                case FieldType.String:
                    str = rdrSource.GetString(oldField);
                    break;
                case FieldType.UnHtmlDecodeString:
                    str = rdrSource.GetUnHtmlDecodeString(oldField);
                    break;
            }
            return str;
        }

        /// <summary>
        /// 根据属性类型将字符串形式的属性值改为与其类型相应的sql形式
        /// </summary>
        private static string GetInsertValue(string fieldValue, FieldType fieldType)
        {
            // For example, String "O'Brien" becomes N'O''Brien', Int32 "7" stays 7 and Boolean
            // "True" becomes 1. A FieldType with no case here returns the empty string.
            string str = string.Empty;
            switch (fieldType)
            {
                case FieldType.Byte:
                case FieldType.Decimal:
                case FieldType.Double:
                case FieldType.Int16:
                case FieldType.Int32:
                    // Numeric text goes in unquoted, so an empty string or a decimal comma from
                    // the culture produces invalid SQL.
                    str = fieldValue;
                    break;
                case FieldType.Boolean:
                    // Only "true" in any letter case maps to 1; anything else, including empty
                    // text, maps to 0.
                    str = (fieldValue.ToLower() == "true") ? "1" : "0";
                    break;
                // DateTime values are written as quoted Unicode text, the same way as strings.
                case FieldType.DateTime:					
                case FieldType.String:
                case FieldType.UnHtmlDecodeString:
                    str = "N'" + fieldValue.Replace("'", "''") + "'";
                    break;
                case FieldType.NullableDateTime:
                    // Only the exact sentinel from GetFieldValue is treated as NULL.
                    if (fieldValue == "null")
                    {
                        str = ("null");
                    }
                    else
                    {
                        // A real nullable date is quoted like any other string, with single quotes
                        // doubled.
                        str = "N'" + fieldValue.Replace("'", "''") + "'";
                    }
                    break;
            }
            return str;
        }

       #endregion
    }
}
