using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 由内容数据（FieldName、FieldValue、FieldType、FieldLevel 各列的表）生成 SQL 语句与参数：每个字段是一列，参数名为 @字段名
    /// </summary>
    public static partial class Query
    {
        /// <summary>
        /// 内容数据中满足条件的字段
        /// </summary>
        /// <param name="contentData">内容数据</param>
        /// <param name="filter">条件，如 "FieldLevel = 1"；为空时为所有字段</param>
        public static DataRow[] GetDataRows(DataTable contentData, string filter)
        {
            return contentData.Select(filter);
        }

        /// <summary>
        /// 字段的列名，以逗号分隔，如 "[Title], [Content]"
        /// </summary>
        public static string GetFieldSting(DataRow[] fields)
        {
            var sb = new StringBuilder();
            foreach (DataRow row in fields)
            {
                StringHelper.AppendString(sb, "[" + FieldName(row) + "]", ", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 字段的参数名，以逗号分隔，如 "@Title, @Content"
        /// </summary>
        public static string GetParametersString(DataRow[] fields)
        {
            var sb = new StringBuilder();
            foreach (DataRow row in fields)
            {
                StringHelper.AppendString(sb, "@" + FieldName(row), ", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// UPDATE 的 SET 部分，如 "[Title] = @Title, [Content] = @Content"
        /// </summary>
        public static string GetUpdateFieldList(DataRow[] fields)
        {
            var sb = new StringBuilder();
            foreach (DataRow row in fields)
            {
                StringHelper.AppendString(sb, "[" + FieldName(row) + "] = @" + FieldName(row), ", ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// UPDATE 语句的字段列表：逗号分隔的列名中除主键 key 外的每一列，参数名为 @列名
        /// </summary>
        public static string GetUpdateFieldList(string columns, string key)
        {
            var sb = new StringBuilder();
            foreach (string column in columns.Split(new[] { ", " }, StringSplitOptions.None))
            {
                if (column != key)
                {
                    StringHelper.AppendString(sb, column + " = @" + column, ", ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// INSERT 语句
        /// </summary>
        public static string GetInsertTableSql(string tableName, string fieldList, string parameterList)
        {
            return "INSERT INTO [" + tableName + "] (" + fieldList + ") VALUES (" + parameterList + ")";
        }

        /// <summary>
        /// 插入内容数据中满足条件的字段的 INSERT 语句
        /// </summary>
        public static string GetInsertTableSql(string tableName, DataTable contentData, string filter)
        {
            DataRow[] fields = GetDataRows(contentData, filter);
            return GetInsertTableSql(tableName, GetFieldSting(fields), GetParametersString(fields));
        }

        /// <summary>
        /// 以内容数据中满足条件的字段修改 where 所指记录的 UPDATE 语句
        /// </summary>
        public static string GetUpdataSql(string tableName, DataTable contentData, string filter, string where)
        {
            return "UPDATE [" + tableName + "] SET " + GetUpdateFieldList(GetDataRows(contentData, filter)) + " WHERE " + where;
        }

        /// <summary>
        /// 内容数据中满足条件的字段的参数，值按字段类型转换：数字、日期与是否类型的空值为 NULL
        /// </summary>
        public static Parameters GetParameters(DataTable contentData, string filter)
        {
            var parameters = new Parameters();
            foreach (DataRow row in GetDataRows(contentData, filter))
            {
                FieldType fieldType = ToFieldType(row["FieldType"]);
                DbType dbType = GetDbType(fieldType);
                parameters.AddInParameter("@" + FieldName(row), dbType, GetValue(dbType, row["FieldValue"]));
            }
            return parameters;
        }

        /// <summary>
        /// 字段类型对应的参数类型
        /// </summary>
        public static DbType GetDbType(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.Num:
                case FieldType.Number:
                case FieldType.NumberType:
                case FieldType.NumberField:
                case FieldType.Int:
                case FieldType.NodeType:
                case FieldType.StatusType:
                case FieldType.Status:
                    return DbType.Int32;
                case FieldType.Money:
                case FieldType.Price:
                case FieldType.Decimal:
                    return DbType.Decimal;
                case FieldType.Date:
                case FieldType.DateTimeType:
                case FieldType.DateAndTime:
                case FieldType.DateTime:
                case FieldType.Datetime:
                case FieldType.DataTimeType:
                case FieldType.DateField:
                    return DbType.DateTime;
                case FieldType.Bool:
                case FieldType.YesNo:
                case FieldType.Boolean:
                case FieldType.YesOrNo:
                    return DbType.Boolean;
                default:
                    return DbType.String;
            }
        }

        /// <summary>
        /// 数据表中字段类型列的值（FieldType 或它的名称、数值）
        /// </summary>
        public static FieldType ToFieldType(object value)
        {
            if (value is FieldType)
            {
                return (FieldType)value;
            }
            string text = Convert.ToString(value);
            int number;
            if (int.TryParse(text, out number))
            {
                return (FieldType)number;
            }
            return Enum.IsDefined(typeof(FieldType), text) ? (FieldType)Enum.Parse(typeof(FieldType), text) : FieldType.Text;
        }

        private static object GetValue(DbType dbType, object value)
        {
            string text = Convert.ToString(value);
            if (dbType == DbType.String)
            {
                return text;
            }
            if (string.IsNullOrEmpty(text))
            {
                return DBNull.Value;
            }
            switch (dbType)
            {
                case DbType.Int32:
                    return DataConverter.CLng(text);
                case DbType.Decimal:
                    return DataConverter.CDecimal(text);
                case DbType.DateTime:
                    return DataConverter.CDate(text);
                default:
                    return DataConverter.CBoolean(text);
            }
        }

        private static string FieldName(DataRow row)
        {
            return row["FieldName"].ToString();
        }
    }
}
