/*
 * Builds INSERT, UPDATE and DELETE statement text by joining a table name, column names and values
 * taken from a list of SqlTextInfo. A value whose ColumnType is SqlTextType.String is wrapped in
 * single quotes with its own quotes doubled by EscapeQuotes, and any other value is written
 * exactly as given. The WHERE text for UPDATE and DELETE is appended unchanged. Only the Create
 * methods return the built text.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace DradeZo.SiteFactory.SqlServerDal.Category
{
    public class CreateSql
    {
        #region "用于更新模型和栏目的方法"

        /// <summary>
        /// 生成插入语句
        /// </summary>
        /// <param name="list"></param>
        /// <param name="TableName"></param>
        public static void Insert(List<SqlTextInfo> list, string TableName)
        {
            CreateInsert(list, TableName);
        }

        /// <summary>
        /// 生成更新语句
        /// </summary>
        /// <param name="list"></param>
        /// <param name="TableName"></param>
        /// <param name="strWhere"></param>
        public static void Update(List<SqlTextInfo> list, string TableName, string strWhere)
        {
            CreateUpdate(list, TableName, strWhere);
        }

        /// <summary>
        /// 插入语句
        /// </summary>
        /// <param name="list">insert字段列表</param>
        /// <param name="TableName">表名</param>
        /// <returns>insert语句</returns>
        public static string CreateInsert(List<SqlTextInfo> list, string TableName)
        {
            // Column names and values are gathered in two builders and joined at the end; for
            // table T with (Name, "O'Neil", String) and (Age, "5", another type) the result is
            // "INSERT INTO T (Name,Age) VALUES ('O''Neil',5)". An empty list gives "INSERT INTO T
            // () VALUES ()".
            StringBuilder myreturn = new StringBuilder();
            StringBuilder myString = new StringBuilder();
            StringBuilder valString = new StringBuilder();
            myString.Append("INSERT INTO " + TableName + " (");
            valString.Append(" VALUES (");
            for (int i = 0; i < list.Count; i++)
            {
                // Only the first column is written without a leading comma, which keeps both lists
                // aligned item by item.
                if (i == 0)
                {
                    myString.Append(list[i].ColumnName);
                    if (list[i].ColumnType == SqlTextType.String)
                    {
                        // A null string value becomes '' here, because EscapeQuotes returns null
                        // and the concatenation treats it as empty.
                        valString.Append("'" + EscapeQuotes(list[i].ColumnValue) + "'");
                    }
                    else
                    {
                        // Non-string values go in raw, so ColumnValue must already be valid SQL
                        // text for that column, such as a number.
                        valString.Append(list[i].ColumnValue);
                    }
                }
                else
                {
                    myString.Append("," + list[i].ColumnName);
                    if (list[i].ColumnType == SqlTextType.String)
                    {
                        valString.Append(",'" + EscapeQuotes(list[i].ColumnValue) + "'");
                    }
                    else
                    {
                        valString.Append("," + list[i].ColumnValue);
                    }
                }
            }
            myString.Append(")");
            valString.Append(")");
            myreturn.Append(myString.ToString() + valString.ToString());
            return myreturn.ToString();
        }
        /// <summary>
        /// Update语句
        /// </summary>
        /// <param name="list">update字段列表</param>
        /// <param name="TableName">表名</param>
        /// <param name="strWhere">条件(不能为空)</param>
        /// <returns>update语句</returns>
        public static string CreateUpdate(List<SqlTextInfo> list, string TableName, string strWhere)
        {
            // Produces text like "UPDATE T SET Name = 'x',Age = 5 WHERE ID=1", quoting each value
            // by the same rule as CreateInsert.
            StringBuilder myString = new StringBuilder();
            myString.Append("UPDATE " + TableName + " SET ");
            for (int i = 0; i < list.Count; i++)
            {
                if (i == 0)
                {
                    myString.Append(list[i].ColumnName + " = ");
                }
                else
                {
                    myString.Append("," + list[i].ColumnName + " = ");
                }
                if (list[i].ColumnType == SqlTextType.String)
                {
                    myString.Append("'" + EscapeQuotes(list[i].ColumnValue) + "'");
                }
                else
                {
                    myString.Append(list[i].ColumnValue);
                }
            }
            // strWhere is a precondition: if it is empty, the statement ends in " WHERE " with
            // nothing after it.
            myString.Append(" WHERE " + strWhere);
            return myString.ToString();
        }
        /// <summary>
        /// Delete语句
        /// </summary>
        /// <param name="TableName">表名</param>
        /// <param name="strWhere">条件(不能为空)</param>
        /// <returns>Delete语句</returns>
        public static string CreateDelete(string TableName, string strWhere)
        {
            StringBuilder myString = new StringBuilder();
            // The condition is appended as given, so the caller supplies complete WHERE text.
            myString.Append("DELETE FROM " + TableName);
            myString.Append(" WHERE " + strWhere);
            return myString.ToString();
        }

        /// <summary>
        /// Doubling each single quote keeps the value inside one quoted literal, so "it's" becomes
        /// "it''s".
        /// </summary>
        private static string EscapeQuotes(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        #endregion







    }

    /// <summary>
    /// One column for the builders: the value is always held as text, and ColumnType decides
    /// whether it is quoted.
    /// </summary>
    public class SqlTextInfo
    {
        public SqlTextInfo(string ColumnName, string ColumnValue, SqlTextType ColumnType)
        {
            this.ColumnName = ColumnName;
            this.ColumnValue = ColumnValue;
            this.ColumnType = ColumnType;
        }
        public string ColumnName
        {
            get;
            set;
        }
        public string ColumnValue
        {
            get;
            set;
        }
        public SqlTextType ColumnType
        {
            get;
            set;
        }
    
    }
}
