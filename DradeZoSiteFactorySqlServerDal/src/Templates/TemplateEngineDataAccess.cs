/*
 * Resolves template-engine labels against data sources and writes the result back into the
 * EngineLabelInfo. Sources are SQL statements and stored procedures on the site database through
 * DBHelper, external SQL Server, OleDb, ODBC and Oracle connections, and XML loaded from a path or
 * an http address. Each entry point reads its statement or source from LabelDefineData and
 * rewrites "@name" markers from supersql-typed attributes with ReplaceParaProc. The site-database
 * methods also bind "sql."-typed attributes through ParaProc. Query methods set LabelContent to
 * DataSet XML or an "[err:...]" text, update TotalPub and Error, and return the same object.
 * Command methods return an affected count or -999.
 */
using System;
using System.Xml;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.OracleClient;
using System.Text;

using DradeZo.TemplateEngine.Factory;
using DradeZo.TemplateEngine.Model;

using DradeZo.Framework.Database;
using DradeZo.Framework.Common;

using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.SqlServerDal.Templates
{
    /// <summary>
    /// Has no fields, so each call depends only on the EngineLabelInfo passed in and the database
    /// it reaches.
    /// </summary>
    public sealed class TemplateEngineDataAccess : IEngineTemplateDataAccess
    {
        #region IEngineDataAccess 成员

        /// <summary>
        /// 实现获取SQL语句静态替换类型的数据库操作
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public int GetSqlCommand(EngineLabelInfo labelInfo)
        {
            // An empty statement returns -999 without setting labelInfo.Error.
            string sqlstr = labelInfo.LabelDefineData["LabelSqlString"];
            if (String.IsNullOrEmpty(sqlstr))
            {
                return -999;
            }
            // Text substitution runs before parameter binding. A supersql key is only pasted into
            // the text, while a sql.* key is only bound as a parameter.
            sqlstr = ReplaceParaProc(sqlstr, labelInfo);

            Parameters parms = ParaProc(labelInfo);

            try
            {
                // Returns DBHelper's non-query result. Only SqlException is mapped to -999; other
                // exceptions propagate.
                return DBHelper.ExecuteNonQuerySql(sqlstr, parms);
            }
            catch (SqlException)
            {

                return -999;
            }
        }
        /// <summary>
        /// 实现获取Sql标签的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetSqlQuery(EngineLabelInfo labelInfo)
        {

            // Built once and shared by both the count query and the data query.
            Parameters parms = ParaProc(labelInfo);

            String sqlStr = labelInfo.LabelDefineData["LabelSqlString"];
            if (labelInfo.PageSize > 0)
            { //如果分页
                // Page 1 always uses LabelSqlString. Later pages switch to LabelSqlPage when it is
                // non-empty and otherwise reuse LabelSqlString.
                if (labelInfo.Page > 1 && !String.IsNullOrEmpty(labelInfo.LabelDefineData["LabelSqlPage"]))
                    sqlStr = labelInfo.LabelDefineData["LabelSqlPage"];
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", labelInfo.PageSize.ToString());
                // For Page 3 and PageSize 20, @pagesize becomes "20" and @startrow becomes "40". A
                // Page of 0 or below gives a negative start, which is clamped to 0. The
                // replacements are case-sensitive, so "@PageSize" stays untouched.
                int startRow = (labelInfo.Page - 1) * labelInfo.PageSize;
                if (startRow < 0)
                    startRow = 0;
                sqlStr = sqlStr.Replace("@startrow", startRow.ToString());

                // An empty LabelSqlString survives the replacements unchanged and is rejected here
                // with Error 1.
                if (String.IsNullOrEmpty(sqlStr))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"查询命令为空！]");
                    return labelInfo;
                }
                String strcount = labelInfo.LabelDefineData["LabelSqlCount"];
                // The count statement gets the supersql substitution but no @pagesize or @startrow
                // replacement. It runs with the same bound parameters, outside the try below.
                strcount = ReplaceParaProc(strcount, labelInfo);
                if (String.IsNullOrEmpty(strcount))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"统计查询语句为空！]");
                    return labelInfo;
                }

                using (IDataReader reader = DBHelper.ExecuteReaderSql(strcount, parms))
                {
                    // Reads only the first column of the first row as an Int32. A DBNull value
                    // leaves TotalPub unchanged, and an empty result sets it to 0.
                    if (reader.Read())
                    {
                        if (reader[0] != System.DBNull.Value)
                            labelInfo.TotalPub = reader.GetInt32(0);
                    }
                    else
                        labelInfo.TotalPub = 0;
                }
            }
            else
            {
                // Without paging, the same statement text serves by turning @pagesize into 1000
                // and @startrow into 0.
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", "1000");
                sqlStr = sqlStr.Replace("@startrow", "0");
            }

            try
            {
                using (DataSet dataSet = DBHelper.ExecuteDataSetSql(sqlStr, parms))
                {
                    // TotalPub is still 0 when the count returned 0 or no paging ran and it
                    // arrived as 0. In that case the fetched row count is used, so 15 returned
                    // rows give 15. GetXml below serializes every returned table, but only the
                    // first table is counted.
                    if (labelInfo.TotalPub == 0)
                    {
                        DataTable dt = dataSet.Tables[0];
                        labelInfo.TotalPub = dt.Rows.Count;
                    }
                    labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());
                }
            }
            catch (SqlException e)
            {
                // Error 2 marks an execution failure, while 1 marks a missing or empty definition.
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] +
                    "\"数据源读取错，原因：" + e.Message + "]");
                
            }
            return labelInfo;
        }

        /// <summary>
        /// 实现获取存储过程执行体类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public int GetStoreCommand(EngineLabelInfo labelInfo)
        {
            // LabelSqlString holds a procedure name here. No text substitution is applied, so
            // values reach the procedure only as sql.* parameters.
            string sqlstr = labelInfo.LabelDefineData["LabelSqlString"];
            if (String.IsNullOrEmpty(sqlstr))
            {
                // Both a missing name (Error 1) and a SqlException (Error 2) return -999.
                labelInfo.Error = 1;
                return -999;
            }
            Parameters parms = ParaProc(labelInfo);
            try
            {
                return DBHelper.ExecuteNonQueryProc(sqlstr, parms);
            }
            catch (SqlException)
            {
                labelInfo.Error = 2;
                return -999;
            }
        }

        /// <summary>
        /// 实现获取存储过程类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetStoreQuery(EngineLabelInfo labelInfo)
        {
            // Stored-procedure queries have no paging and no count query. TotalPub comes from the
            // result itself.
            string sqlstr = labelInfo.LabelDefineData["LabelSqlString"];
            if (String.IsNullOrEmpty(sqlstr))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"请指定存储过程]");
                return labelInfo;
            }

            Parameters parms = ParaProc(labelInfo);
            try
            {
                using (DataSet dataSet = DBHelper.ExecuteDataSetProc(sqlstr, parms))
                {
                    labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());
                    // When no table comes back, TotalPub keeps its incoming value.
                    if (dataSet.Tables.Count > 0)
                    {
                        labelInfo.TotalPub = dataSet.Tables[0].Rows.Count;
                    }
                }
            }
            catch (SqlException e)
            {
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] +
                    "\"存储过程没有取得正确的数据，原因：" + e.Message + "]");
            }
            return labelInfo;
        }

        /// <summary>
        /// 实现获取外部SQL Server数据源类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetOutSqlQuery(EngineLabelInfo labelInfo)
        {
            string source = labelInfo.LabelDefineData["LabelDataSource"];
            // The connection string itself receives supersql substitution, so label attributes can
            // supply parts of it.
            source = ReplaceParaProc(source, labelInfo);
            if (String.IsNullOrEmpty(source))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"数据源连接为空！]");
                return labelInfo;
            }
            SqlConnection conn = new SqlConnection(source);
            // Opening happens outside any try, so a connection failure propagates to the caller.
            // From here on, every return path disposes conn, either on an early return or in the
            // finally.
            conn.Open();
            String sqlStr = labelInfo.LabelDefineData["LabelSqlString"];
            if (labelInfo.PageSize > 0) //如果分页
            {
                if (labelInfo.Page > 1 && !String.IsNullOrEmpty(labelInfo.LabelDefineData["LabelSqlPage"]))
                    sqlStr = labelInfo.LabelDefineData["LabelSqlPage"];
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", labelInfo.PageSize.ToString());
                int startRow = (labelInfo.Page - 1) * labelInfo.PageSize;
                if (startRow < 0)
                    startRow = 0;
                sqlStr = sqlStr.Replace("@startrow", startRow.ToString());
                if (String.IsNullOrEmpty(sqlStr))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"查询命令为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                String strcount = labelInfo.LabelDefineData["LabelSqlCount"];
                strcount = ReplaceParaProc(strcount, labelInfo);
                if (String.IsNullOrEmpty(strcount))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"统计查询语句为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                // The count and data statements run on this already-open connection without bound
                // parameters. On external sources, values enter only through supersql text
                // substitution.
                SqlCommand cmdCount = new SqlCommand(strcount, conn);
                try
                {
                    using (IDataReader reader = cmdCount.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            if (reader[0] != System.DBNull.Value)
                                labelInfo.TotalPub = reader.GetInt32(0);
                        }
                        else
                            labelInfo.TotalPub = 0;
                    }
                }
                catch
                {
                    // Any failure of the count query is swallowed and TotalPub is set to 0, so the
                    // row-count fallback after Fill supplies the total.
                    labelInfo.TotalPub = 0;
                }
            }
            else
            {
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", "1000");
                sqlStr = sqlStr.Replace("@startrow", "0");
            }
            // The adapter uses the connection that is already open, and Fill leaves it open for
            // the finally to dispose.
            SqlDataAdapter myAdapter = new SqlDataAdapter(sqlStr, conn);
            DataSet dataSet = new DataSet();
            try
            {
                myAdapter.Fill(dataSet);
                if (labelInfo.TotalPub == 0)
                {
                    DataTable dt = dataSet.Tables[0];
                    labelInfo.TotalPub = dt.Rows.Count;
                }
                labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());


            }
            catch (SqlException e)
            {
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"SQL数据源读取错，原因：" + e.Message + "]");
            }
            finally
            {
                // Adapter and connection are disposed however Fill ends. Exceptions other than
                // SqlException still propagate after disposal.
                myAdapter.Dispose();
                conn.Dispose();
            }
            return labelInfo;
        }

        /// <summary>
        /// 实现获取XML类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetXmlQuery(EngineLabelInfo labelInfo)
        {
            string sourcepath = labelInfo.LabelDefineData["LabelDataSource"];
            if (string.IsNullOrEmpty(sourcepath.ToString()))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"XML地址为空！]");
                return labelInfo;
            }
            if (!sourcepath.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !Path.IsPathRooted(sourcepath))
                sourcepath = Path.Combine(labelInfo.RootPath, sourcepath);

            // Unlike ReplaceParaProc, every attribute is substituted here regardless of its type.
            // This happens after the path is combined.
            foreach (String key in labelInfo.AttributesData.AllKeys)
            {
                sourcepath = sourcepath.Replace("@" + key, labelInfo.AttributesData[key]);
            }

            String pageMark = labelInfo.LabelDefineData["PageMark"];
            if (string.IsNullOrEmpty(pageMark))
                pageMark = "@page";

            sourcepath = sourcepath.Replace(pageMark, labelInfo.Page.ToString());

            XmlDocument xmlDoc;
            try
            {
                xmlDoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // A DOCTYPE is skipped rather than rejected, so such documents still load.
                settings.DtdProcessing = DtdProcessing.Ignore;
                using (XmlReader xmlReader = XmlReader.Create(sourcepath.ToString(), settings))
                {
                    xmlDoc.Load(xmlReader);
                }
                // The whole document's OuterXml becomes the content, and TotalPub is not touched.
                labelInfo.LabelContent = new StringBuilder(xmlDoc.OuterXml);
            }
            catch (XmlException e)
            {
                // XML parse failures report Error 1, not 2. Other exceptions, such as file or
                // network errors, propagate.
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"XML源\""
                    + sourcepath + "\"读取错误，原因：" + e.Message + "]");
            }

            return labelInfo;
        }

        /// <summary>
        /// 实现获取OleDb类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetOleQuery(EngineLabelInfo labelInfo)
        {
            string source = labelInfo.LabelDefineData["LabelDataSource"];
            source = ReplaceParaProc(source, labelInfo);
            source = source.Replace("@page", labelInfo.Page.ToString());
            if (String.IsNullOrEmpty(source))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"数据源连接为空！]");
                return labelInfo;
            }
            OleDbConnection conn = new OleDbConnection(source);
            conn.Open();
            String sqlStr = labelInfo.LabelDefineData["LabelSqlString"];
            if (labelInfo.PageSize > 0) //如果分页
            {
                if (labelInfo.Page > 1 && !String.IsNullOrEmpty(labelInfo.LabelDefineData["LabelSqlPage"]))
                    sqlStr = labelInfo.LabelDefineData["LabelSqlPage"];
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", labelInfo.PageSize.ToString());
                int startRow = (labelInfo.Page - 1) * labelInfo.PageSize;
                if (startRow < 0)
                    startRow = 0;
                sqlStr = sqlStr.Replace("@startrow", startRow.ToString());
                if (String.IsNullOrEmpty(sqlStr))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"查询命令为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                String strcount = labelInfo.LabelDefineData["LabelSqlCount"];
                // There is no emptiness check on the count statement here. Any failure it causes
                // is swallowed in the catch below, and the fetched row count is then used.
                strcount = ReplaceParaProc(strcount, labelInfo);
                try
                {
                    OleDbCommand cmdCount = new OleDbCommand(strcount, conn);
                    using (IDataReader reader = cmdCount.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            if (reader[0] != System.DBNull.Value)
                                labelInfo.TotalPub = reader.GetInt32(0);
                        }
                        else
                            labelInfo.TotalPub = 0;
                    }
                }
                catch
                {
                    labelInfo.TotalPub = 0;
                }
            }
            else
            {
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", "1000");
                sqlStr = sqlStr.Replace("@startrow", "0");
            }
            OleDbDataAdapter myAdapter = new OleDbDataAdapter(sqlStr, conn);
            DataSet dataSet = new DataSet();
            try
            {
                // The count falls back to the fetched rows exactly as in the other external-source
                // methods. Only OleDbException is turned into an error message.
                myAdapter.Fill(dataSet);
                if (labelInfo.TotalPub == 0)
                {
                    DataTable dt = dataSet.Tables[0];
                    labelInfo.TotalPub = dt.Rows.Count;
                }
                labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());


            }
            catch (OleDbException e)
            {
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"错误，原因：" + e.Message + "]");
            }
            finally
            {
                myAdapter.Dispose();
                conn.Dispose();
            }

            return labelInfo;
        }

        /// <summary>
        /// 实现获取Odbc类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetOdbcQuery(EngineLabelInfo labelInfo)
        {
            string source = labelInfo.LabelDefineData["LabelDataSource"];
            source = ReplaceParaProc(source, labelInfo);
            // The "@page" substitution here matches the OleDb method.
            source = source.Replace("@page", labelInfo.Page.ToString());
            if (String.IsNullOrEmpty(source))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"数据源连接为空！]");
                return labelInfo;
            }
            OdbcConnection conn = new OdbcConnection(source);
            conn.Open();
            String sqlStr = labelInfo.LabelDefineData["LabelSqlString"];
            if (labelInfo.PageSize > 0) //如果分页
            {
                if (labelInfo.Page > 1 && !String.IsNullOrEmpty(labelInfo.LabelDefineData["LabelSqlPage"]))
                    sqlStr = labelInfo.LabelDefineData["LabelSqlPage"];
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", labelInfo.PageSize.ToString());
                int startRow = (labelInfo.Page - 1) * labelInfo.PageSize;
                if (startRow < 0)
                    startRow = 0;
                sqlStr = sqlStr.Replace("@startrow", startRow.ToString());
                if (String.IsNullOrEmpty(sqlStr))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"查询命令为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                String strcount = labelInfo.LabelDefineData["LabelSqlCount"];
                strcount = ReplaceParaProc(strcount, labelInfo);
                if (String.IsNullOrEmpty(strcount))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"统计查询语句为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                try
                {
                    // Count failures are swallowed so that TotalPub falls back to the fetched row
                    // count.
                    OdbcCommand cmdCount = new OdbcCommand(strcount, conn);
                    using (IDataReader reader = cmdCount.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            if (reader[0] != System.DBNull.Value)
                                labelInfo.TotalPub = reader.GetInt32(0);
                        }
                        else
                            labelInfo.TotalPub = 0;
                    }
                }
                catch
                {
                    labelInfo.TotalPub = 0;
                }
            }
            else
            {
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", "1000");
                sqlStr = sqlStr.Replace("@startrow", "0");
            }
            OdbcDataAdapter myAdapter = new OdbcDataAdapter(sqlStr, conn);
            DataSet dataSet = new DataSet();
            try
            {
                // Only OdbcException is caught. Other failures propagate after the finally
                // disposes the adapter and connection.
                myAdapter.Fill(dataSet);
                if (labelInfo.TotalPub == 0)
                {
                    DataTable dt = dataSet.Tables[0];
                    labelInfo.TotalPub = dt.Rows.Count;
                }
                labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());


            }
            catch (OdbcException e)
            {
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"ODBC数据源错误，原因：" + e.Message + "]");
            }
            finally
            {
                myAdapter.Dispose();
                conn.Dispose();
            }

            return labelInfo;
        }

        /// <summary>
        /// 实现获取Oracle类型的数据访问方法
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        public EngineLabelInfo GetOracleQuery(EngineLabelInfo labelInfo)
        {
            string source = labelInfo.LabelDefineData["LabelDataSource"];
            // The Oracle connection string gets supersql substitution but no "@page" replacement.
            source = ReplaceParaProc(source, labelInfo);

            if (String.IsNullOrEmpty(source))
            {
                labelInfo.Error = 1;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"数据源连接为空！]");
                return labelInfo;
            }
            OracleConnection conn = new OracleConnection(source);

            conn.Open();
            String sqlStr = labelInfo.LabelDefineData["LabelSqlString"];
            if (labelInfo.PageSize > 0) //如果分页
            {
                if (labelInfo.Page > 1 && !String.IsNullOrEmpty(labelInfo.LabelDefineData["LabelSqlPage"]))
                    sqlStr = labelInfo.LabelDefineData["LabelSqlPage"];
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", labelInfo.PageSize.ToString());
                int startRow = (labelInfo.Page - 1) * labelInfo.PageSize;
                if (startRow < 0)
                    startRow = 0;
                sqlStr = sqlStr.Replace("@startrow", startRow.ToString());
                if (String.IsNullOrEmpty(sqlStr))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"查询命令为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                String strcount = labelInfo.LabelDefineData["LabelSqlCount"];
                strcount = ReplaceParaProc(strcount, labelInfo);
                if (String.IsNullOrEmpty(strcount))
                {
                    labelInfo.Error = 1;
                    labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"统计查询语句为空！]");
                    conn.Dispose();
                    return labelInfo;
                }
                OracleCommand cmdCount = new OracleCommand(strcount, conn);
                // This repeats the enclosing PageSize check, so the count query always runs on
                // this path.
                if (labelInfo.PageSize > 0)
                {
                    try
                    {
                        using (IDataReader reader = cmdCount.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                if (reader[0] != System.DBNull.Value)
                                    labelInfo.TotalPub = reader.GetInt32(0);
                            }
                            else
                                labelInfo.TotalPub = 0;
                        }
                    }
                    catch
                    {
                        labelInfo.TotalPub = 0;
                    }
                }
            }
            else
            {
                sqlStr = ReplaceParaProc(sqlStr, labelInfo);
                sqlStr = sqlStr.Replace("@pagesize", "1000");
                sqlStr = sqlStr.Replace("@startrow", "0");
            }
            OracleDataAdapter myAdapter = new OracleDataAdapter(sqlStr, conn);
            DataSet dataSet = new DataSet();
            try
            {
                // Only OracleException is turned into an error message. Other exceptions propagate
                // after disposal.
                myAdapter.Fill(dataSet);
                if (labelInfo.TotalPub == 0)
                {
                    DataTable dt = dataSet.Tables[0];
                    labelInfo.TotalPub = dt.Rows.Count;
                }
                labelInfo.LabelContent = new StringBuilder(dataSet.GetXml());

            }
            catch (OracleException e)
            {
                labelInfo.Error = 2;
                labelInfo.LabelContent = new StringBuilder("[err:标签\"" + labelInfo.OriginalData["id"] + "\"Oracle数据源读取错，原因：" + e.Message + "]");
            }
            finally
            {
                myAdapter.Dispose();
                conn.Dispose();
            }
            return labelInfo;
        }

        #endregion
        #region

        /// <summary>
        /// 简单的参数替换，替换类型为supersql的参数。
        /// </summary>
        /// <param name="istr"></param>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        private static string ReplaceParaProc(string istr, EngineLabelInfo labelInfo)
        {
            // Attribute types are compared to "supersql" ignoring case, and keys without a type
            // are skipped. Each "@key" is replaced by the raw value as a plain substring, so "@id"
            // also matches inside "@idx". An attribute top=10 turns "SELECT TOP @top" into "SELECT
            // TOP 10".
            foreach (String key in labelInfo.AttributesData.AllKeys)
            {
                if (string.Compare(labelInfo.AttributesType[key], "supersql", true) == 0)
                {
                    istr = istr.Replace("@" + key, labelInfo.AttributesData[key]);
                }
            }
            return istr;
        }

        /// <summary>
        /// 标签参数预处理，查找类型为sql.开头的标签，并作为参数传递进去。
        /// </summary>
        /// <param name="labelInfo"></param>
        /// <returns></returns>
        private Parameters ParaProc(EngineLabelInfo labelInfo)
        {
            // Each attribute typed with the "sql." prefix becomes a parameter named "@" plus its
            // key. sql.string and sql.safestring are bound as strings, and sql.bool goes through
            // CBoolean. Only the exact spelling sql.datatime goes through CDate, and sql.int goes
            // through CLng as Int32. Any other sql.* type is skipped without an error.
            Parameters parameters = new Parameters();
            foreach (String key in labelInfo.AttributesData.AllKeys)
            {
                // The null check comes first because StartsWith on an untyped key would throw. The
                // prefix match is case-sensitive.
                if (labelInfo.AttributesType[key] != null && labelInfo.AttributesType[key].StartsWith("sql."))
                {
                    switch (labelInfo.AttributesType[key])
                    {
                        case "sql.safestring":
                        case "sql.string":
                            parameters.AddInParameter("@" + key, DbType.String, labelInfo.AttributesData[key]);
                            break;
                        case "sql.bool":
                            parameters.AddInParameter("@" + key, DbType.Boolean, DataConverter.CBoolean(labelInfo.AttributesData[key]));
                            break;
                        case "sql.datatime":
                            parameters.AddInParameter("@" + key, DbType.DateTime, DataConverter.CDate(labelInfo.AttributesData[key]));
                            break;
                        case "sql.int":
                            parameters.AddInParameter("@" + key, DbType.Int32, DataConverter.CLng(labelInfo.AttributesData[key]));
                            break;
                    }
                }
            }
            return parameters;
        }
        #endregion
    }
}
