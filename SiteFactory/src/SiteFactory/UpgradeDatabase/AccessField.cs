/*
 * Turns one field of an old-table record into the text of a value for a SQL insert statement.
 * GetSqlFromFieldValue picks the raw value by the relation's kind: it reads the value from the
 * reader, takes a fixed init value, passes the read value through the relation's converter, or has
 * the converter build it from the whole record. GetFieldValue reads a typed column and renders it
 * with ToString, using the literal text null for a missing nullable date. GetInsertValue then
 * quotes text and date values, leaves numbers and booleans bare, and lets that null marker through
 * unquoted.
 */
using System;
using System.Text;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 获取数据库字段与值的类
    /// </summary>
    public class AccessField : IFieldStrategy
    {
        /// <summary>
        /// 获取Sql插入值
        /// </summary>
        /// <param name="rdrSource">字段值来源对象,即旧数据表记录</param>
        /// <param name="relation">旧数据表与新数据表字段的对应关系</param>
        /// <returns></returns>
        public string GetSqlFromFieldValue(NullableDataReader rdrSource, Relation relation)
        {
            // Stays empty when the relation type matches none of the four cases, and that empty
            // text is still passed to GetInsertValue and formatted by the field type.
            string fieldValue = string.Empty;

            switch (relation.RelationType)
            {
                case RelationType.Copy:
                    {
                        // The declared field type decides which typed accessor of the reader is
                        // used for the old column.
                        fieldValue = GetFieldValue(rdrSource, relation.FieldType, relation.OldField);
                        break;
                    }
                case RelationType.Init:
                    {
                        fieldValue = relation.InitValue;
                        break;
                    }
                case RelationType.Convert:
                    {
                        // Convert reads the column exactly as Copy does and hands its string form
                        // to the relation's converter.
                        fieldValue = relation.ConvertField(GetFieldValue(rdrSource, relation.FieldType, relation.OldField));
                        break;
                    }
                case RelationType.Complex:
                    {
                        // Complex gives the converter the whole reader, so it has every column of
                        // the current record to work with.
                        fieldValue = relation.ConvertField(rdrSource);
                        break;
                    }
            }
            // Whatever the branch, the result is formatted by the relation's field type, not by
            // the kind of value the branch produced.
            return GetInsertValue(fieldValue, relation.FieldType);
        }


        /// <summary>
        /// 获取字段值的字符串表示方式
        /// </summary>
        /// <param name="rdrSource">数据库记录</param>
        /// <param name="oldFieldType">字段类型</param>
        /// <param name="oldField">字段名</param>
        /// <returns></returns>
        private static string GetFieldValue(NullableDataReader rdrSource, FieldType oldFieldType, string oldField)
        {
            string fieldValue = string.Empty;
            switch (oldFieldType)
            {
                case FieldType.Boolean:
                    {
                        fieldValue = rdrSource.GetBoolean(oldField).ToString();
                        break;
                    }
                case FieldType.DateTime:
                    {
                        fieldValue = rdrSource.GetDateTime(oldField).ToString();
                        break;
                    }
                case FieldType.NullableDateTime:
                    {
                        // A missing date becomes the marker text null, which GetInsertValue
                        // recognises and writes as an unquoted SQL NULL.
                        DateTime? date = rdrSource.GetNullableDateTime(oldField);
                        fieldValue = (date == null) ? "null" : date.Value.ToString();
                        break;
                    }
                case FieldType.Decimal:
                    {
                        fieldValue = rdrSource.GetDecimal(oldField).ToString();
                        break;
                    }
                case FieldType.Double:
                    {
                        fieldValue = rdrSource.GetDouble(oldField).ToString();
                        break;
                    }
                case FieldType.Int16:
                    {
                        fieldValue = rdrSource.GetInt16(oldField).ToString();
                        break;
                    }
                case FieldType.Int32:
                    {
                        fieldValue = rdrSource.GetInt32(oldField).ToString();
                        break;
                    }
                case FieldType.String:
                    {
                        // Strings are taken as read, with no ToString step.
                        fieldValue = rdrSource.GetString(oldField);
                        break;
                    }
                case FieldType.UnHtmlDecodeString:
                    {
                        fieldValue = rdrSource.GetUnHtmlDecodeString(oldField);
                        break;
                    }
            }
            // Field types with no case here give an empty string.
            return fieldValue;
        }
        /// <summary>
        /// 获取Sql插入语句中的插入值
        /// </summary>
        /// <param name="fieldValue">字符串表示方式的字段值</param>
        /// <param name="fieldType">字段类型</param>
        /// <returns></returns>
        private static string GetInsertValue(string fieldValue, FieldType fieldType)
        {
            string returnValue = string.Empty;
            switch (fieldType)
            {
                case FieldType.Boolean:
                case FieldType.Decimal:
                case FieldType.Double:
                case FieldType.Int16:
                case FieldType.Int32:
                    {
                        // Numbers and booleans go into the statement bare, exactly as ToString
                        // wrote them.
                        returnValue = fieldValue;
                        break;
                    }
                case FieldType.DateTime:
                case FieldType.String:
                case FieldType.UnHtmlDecodeString:
                    {
                        // Wraps the value in single quotes and doubles any quote inside, so
                        // O'Brien becomes 'O''Brien' and the value cannot end the literal early.
                        returnValue = "'" + fieldValue.Replace("'", "''") + "'";
                        break;
                    }
                case FieldType.NullableDateTime:
                    {
                        // Only the exact marker from GetFieldValue becomes NULL; any other date
                        // text is quoted like a plain date.
                        if (fieldValue == "null")
                        {
                            returnValue = "null";
                        }
                        else
                        {
                            returnValue = "'" + fieldValue.Replace("'", "''") + "'";
                        }
                        break;
                    }
            }
            // Field types with no case give an empty string here as well.
            return returnValue;

        }
    }
}
