using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户关系各列表的分页：以参数执行查询，取从 startRowIndex 起的 maximumRows 行（0 为全部），并数出总行数
    /// </summary>
    internal static class PagedQuery
    {
        public static IList<T> GetList<T>(string strSql, Parameters parameters, int startRowIndex, int maximumRows, Func<NullableDataReader, T> read, out int total)
        {
            IList<T> list = new List<T>();
            total = 0;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    if (total >= startRowIndex && (maximumRows <= 0 || list.Count < maximumRows))
                    {
                        list.Add(read(rdr));
                    }
                    total++;
                }
            }
            return list;
        }

        /// <summary>
        /// 高级查询允许的比较符
        /// </summary>
        private static readonly string[] Operators = { "=", "LIKE", ">", "<", ">=", "<=" };

        /// <summary>
        /// 复合搜索：表中每行（FieldName、FieldValue、DataType、Operator）以 AND 接在 sb 后，值作为参数；
        /// alias 给出该行字段所属表的别名（如 "C."）。字段名不是单词或运算符不认识的行略过。
        /// </summary>
        public static void AppendSearch(StringBuilder sb, Parameters parameters, DataTable table, Func<DataRow, string> alias)
        {
            int index = 0;
            foreach (DataRow row in table.Rows)
            {
                string field = row["FieldName"].ToString();
                string op = row["Operator"].ToString().Trim().ToUpperInvariant();
                if (!Regex.IsMatch(field, "^[A-Za-z]+$") || Array.IndexOf(Operators, op) < 0)
                {
                    continue;
                }
                string name = "@Search" + index++;
                string value = row["FieldValue"].ToString();
                switch (row["DataType"].ToString())
                {
                    case "int":
                        parameters.AddInParameter(name, DbType.Int32, DataConverter.CLng(value));
                        break;
                    case "dateTime":
                        parameters.AddInParameter(name, DbType.DateTime, DataConverter.CDate(value));
                        break;
                    default:
                        parameters.AddInParameter(name, DbType.String, op == "LIKE" ? "%" + value + "%" : value);
                        break;
                }
                sb.Append(" AND ").Append(alias(row)).Append(field).Append(' ').Append(op).Append(' ').Append(name);
            }
        }
    }
}
