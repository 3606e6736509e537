using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;

namespace DradeZo.Framework.Database
{
    /// <summary>
    /// 数据库访问：在连接串 "Connection String" 所指的 SQL Server 上执行 SQL 语句与存储过程。
    /// 每次调用使用自己的连接；读取器关闭时关闭其连接。数据库错误以 SqlException 抛出。
    /// </summary>
    public static class DBHelper
    {
        private const string ConnectionStringName = "Connection String";

        /// <summary>
        /// 连接串
        /// </summary>
        public static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings[ConnectionStringName].ConnectionString; }
        }

        #region SQL 语句

        /// <summary>
        /// 执行 SQL 语句，有记录受影响时返回 true
        /// </summary>
        public static bool ExecuteSql(string strSql)
        {
            return ExecuteSql(strSql, null);
        }

        public static bool ExecuteSql(string strSql, Parameters cmdParams)
        {
            return ExecuteNonQuery(CommandType.Text, strSql, cmdParams) > 0;
        }

        /// <summary>
        /// 执行 SQL 语句，返回受影响的记录数
        /// </summary>
        public static int ExecuteNonQuerySql(string strSql)
        {
            return ExecuteNonQuery(CommandType.Text, strSql, null);
        }

        public static int ExecuteNonQuerySql(string strSql, Parameters cmdParams)
        {
            return ExecuteNonQuery(CommandType.Text, strSql, cmdParams);
        }

        public static NullableDataReader ExecuteReaderSql(string strSql)
        {
            return ExecuteReader(CommandType.Text, strSql, null);
        }

        public static NullableDataReader ExecuteReaderSql(string strSql, Parameters cmdParams)
        {
            return ExecuteReader(CommandType.Text, strSql, cmdParams);
        }

        /// <summary>
        /// 返回第一行第一列，无记录时返回 null
        /// </summary>
        public static object ExecuteScalarSql(string strSql)
        {
            return ExecuteScalar(CommandType.Text, strSql, null);
        }

        public static object ExecuteScalarSql(string strSql, Parameters cmdParams)
        {
            return ExecuteScalar(CommandType.Text, strSql, cmdParams);
        }

        /// <summary>
        /// 查询是否有记录：SELECT COUNT(*) 时计数大于 0，SELECT 列时有一行
        /// </summary>
        public static bool ExistsSql(string strSql)
        {
            return Exists(CommandType.Text, strSql, null);
        }

        public static bool ExistsSql(string strSql, Parameters cmdParams)
        {
            return Exists(CommandType.Text, strSql, cmdParams);
        }

        public static DataSet ExecuteDataSetSql(string strSql)
        {
            return ExecuteDataSet(CommandType.Text, strSql, null);
        }

        public static DataSet ExecuteDataSetSql(string strSql, Parameters cmdParams)
        {
            return ExecuteDataSet(CommandType.Text, strSql, cmdParams);
        }

        #endregion

        #region 存储过程

        /// <summary>
        /// 执行存储过程，有记录受影响时返回 true
        /// </summary>
        public static bool ExecuteProc(string procName, Parameters cmdParams)
        {
            return ExecuteNonQuery(CommandType.StoredProcedure, procName, cmdParams) > 0;
        }

        public static int ExecuteNonQueryProc(string procName, Parameters cmdParams)
        {
            return ExecuteNonQuery(CommandType.StoredProcedure, procName, cmdParams);
        }

        public static DataSet ExecuteDataSetProc(string procName, Parameters cmdParams)
        {
            return ExecuteDataSet(CommandType.StoredProcedure, procName, cmdParams);
        }

        #endregion

        #region 指定命令类型

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = CreateCommand(connection, cmdType, cmdText, cmdParams))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        public static NullableDataReader ExecuteReader(CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            SqlConnection connection = new SqlConnection(ConnectionString);
            try
            {
                SqlCommand command = CreateCommand(connection, cmdType, cmdText, cmdParams);
                connection.Open();
                return new NullableDataReader(command.ExecuteReader(CommandBehavior.CloseConnection));
            }
            catch
            {
                connection.Close();
                throw;
            }
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = CreateCommand(connection, cmdType, cmdText, cmdParams))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static bool Exists(CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            object result = ExecuteScalar(cmdType, cmdText, cmdParams);
            if (result == null || result == DBNull.Value)
            {
                return false;
            }
            int count;
            return !int.TryParse(result.ToString(), out count) || count > 0;
        }

        public static DataSet ExecuteDataSet(CommandType cmdType, string cmdText)
        {
            return ExecuteDataSet(cmdType, cmdText, null);
        }

        public static DataSet ExecuteDataSet(CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = CreateCommand(connection, cmdType, cmdText, cmdParams))
            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
            {
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private static SqlCommand CreateCommand(SqlConnection connection, CommandType cmdType, string cmdText, Parameters cmdParams)
        {
            SqlCommand command = new SqlCommand(cmdText, connection);
            command.CommandType = cmdType;
            if (cmdParams != null)
            {
                foreach (Parameter entry in cmdParams.Entries)
                {
                    SqlParameter parameter = command.CreateParameter();
                    parameter.ParameterName = entry.Name;
                    parameter.DbType = entry.DBType;
                    parameter.Value = entry.Value ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 表中某列的最大值，无记录时为 0
        /// </summary>
        public static int GetMaxId(string tableName, string columnName)
        {
            return GetMaxId(tableName, columnName, null);
        }

        /// <summary>
        /// 满足条件 strWhere 的记录中某列的最大值，无记录时为 0
        /// </summary>
        public static int GetMaxId(string tableName, string columnName, string strWhere)
        {
            string strSql = "SELECT MAX(" + columnName + ") FROM " + tableName;
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql += " WHERE " + strWhere;
            }
            return ObjectToInt32(ExecuteScalarSql(strSql));
        }

        /// <summary>
        /// 把逗号分隔的 ID 列表中的整数留下，例如 "1, a,3" 为 "1,3"；一个也没有时为 "0"
        /// </summary>
        public static string ToValidId(string strId)
        {
            List<string> ids = new List<string>();
            if (!string.IsNullOrEmpty(strId))
            {
                foreach (string item in strId.Split(','))
                {
                    int id;
                    if (int.TryParse(item.Trim(), out id))
                    {
                        ids.Add(id.ToString());
                    }
                }
            }
            return ids.Count == 0 ? "0" : string.Join(",", ids.ToArray());
        }

        /// <summary>
        /// 去掉不应出现在拼入 SQL 的文本中的字符（同 DataSecurity.FilterBadChar），单引号保留
        /// </summary>
        public static string FilterBadChar(string strChar)
        {
            return DataSecurity.FilterBadChar(strChar);
        }

        /// <summary>
        /// 是数字时原样返回，否则为 "0"
        /// </summary>
        public static string ToNumber(string strNumber)
        {
            return strNumber != null && Regex.IsMatch(strNumber, @"^\s*-?\d+(\.\d+)?\s*$") ? strNumber.Trim() : "0";
        }

        /// <summary>
        /// 转换为整数，空值或无法转换时为 0（同 DataConverter.CLng）
        /// </summary>
        public static int ObjectToInt32(object value)
        {
            return DataConverter.CLng(value);
        }

        #endregion
    }
}
