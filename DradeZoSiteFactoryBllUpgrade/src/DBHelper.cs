/*
 * Runs database upgrade work against the connection string named "Connection String" in
 * web.config. GetUpgradeScripts picks the .sql files in App_Data whose names match the SQL Server
 * generation and the version pair. UpgradeScripts runs them in that order through ExecuteScripts
 * and writes progress to the current HTTP response. ExecuteScripts splits a file at GO lines and
 * runs all its batches in one transaction. ConvertTablesToDbo moves tables outside dbo into the
 * dbo schema.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class DBHelper
    {
        public static string ConnectionString
        {
            get
            {
                return System.Web.Configuration.WebConfigurationManager.ConnectionStrings["Connection String"].ConnectionString;
            }
        }

        /// <summary>
        /// The query generates one statement per non-dbo table. Each statement runs on its own
        /// connection because the first connection is still busy with the open reader.
        /// </summary>
        public static void ConvertTablesToDbo(SqlServerVersion sqlVersion)
        {
            using (SqlConnection Connection = new SqlConnection(ConnectionString))
            {
                using (SqlCommand Command = new SqlCommand())
                {
                    Connection.Open();
                    Command.Connection = Connection;

                    // Example: table Orders in schema sales yields ALTER SCHEMA dbo TRANSFER
                    // [sales].[Orders].
                    string sql = "SELECT 'ALTER SCHEMA dbo TRANSFER ' + QUOTENAME(SCHEMA_NAME(schema_id)) + '.' + QUOTENAME([name]) AS SQLText FROM sys.tables WHERE schema_id != SCHEMA_ID('dbo')";
                        if (sqlVersion == SqlServerVersion.Sql2000)
                        {
                            // SQL Server 2000 has no ALTER SCHEMA, so sp_changeobjectowner calls
                            // are generated instead. Single quotes in the quoted name are doubled
                            // so it fits inside the string literal.
                            sql = "SELECT 'sp_changeobjectowner ''' + REPLACE(QUOTENAME(table_schema) + '.' + QUOTENAME(table_name), '''', '''''') + ''', ''dbo''' AS SQLText from information_schema.tables where Table_schema !='dbo'";
                        }


                    Command.CommandType = CommandType.Text;
                    Command.CommandText = sql;
                    Command.CommandTimeout = 300;//5分钟
                    
                    
                    using (SqlDataReader sdr = Command.ExecuteReader())
                    {
                        while (sdr.Read())
                        {
                            string moveTableSql = (string)sdr["SQLText"];

                            using (SqlConnection moveConnection = new SqlConnection(ConnectionString))
                            {
                                using (SqlCommand moveCommand = new SqlCommand())
                                {
                                    moveConnection.Open();
                                    moveCommand.Connection = moveConnection;
                                    moveCommand.CommandType = CommandType.Text;
                                    moveCommand.CommandText = moveTableSql;
                                    moveCommand.CommandTimeout = 300;//5分钟
                                    moveCommand.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 升级数据库脚本
        /// </summary>
        /// <param name="startdbVersion"></param>
        /// <param name="dbVersion"></param>
        /// <param name="sqlVersions"></param>
        /// <returns></returns>
        public static bool UpgradeScripts(string startdbVersion, string dbVersion, SqlServerVersion sqlVersions)
        {
            // An empty list stops the upgrade with an exception rather than reporting success.
            ArrayList arrayList = GetUpgradeScripts(startdbVersion, dbVersion, sqlVersions);
            if (arrayList.Count == 0)
                throw new Exception("数据库脚本不存在，停止升级");
            // GetUpgradeScripts stripped the generation prefix from the names, and it is put back
            // here to rebuild the file name. Example: "1.0_1.2" becomes App_Data\2005.1.0_1.2.sql.
            string DbFolder = "2005.";
            if (sqlVersions == SqlServerVersion.Sql2000)
            {
                DbFolder = "2000.";
            }
            foreach (object o in arrayList)
            {
                // Progress goes straight to the HTTP response and is flushed per script, so this
                // needs a live HttpContext.
                System.Web.HttpContext.Current.Response.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff") + " -&nbsp;正在执行数据库脚本：" + o.ToString() + ".sql&nbsp;");
                System.Web.HttpContext.Current.Response.Flush();

            
                string sqlFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"App_Data\"+DbFolder + o + ".sql");
                // A failing script makes ExecuteScripts roll back and throw, which ends the loop;
                // scripts that already ran stay committed.
                if (ExecuteScripts(sqlFilename))
                {
                    System.Web.HttpContext.Current.Response.Write(" <font color='green'>执行成功</font><br>");
                }
                else
                {
                    System.Web.HttpContext.Current.Response.Write(" <font color='red'>执行失败,数据已回滚.</font><br>");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 执行数据库脚本
        /// </summary>
        public static bool ExecuteScripts(string fileName)
        {
            // The file is read as UTF-8, and all its batches share one connection and one
            // transaction, so a failure undoes the whole file.
            using (StreamReader streamReader = new StreamReader(fileName, System.Text.Encoding.UTF8))
            {
                using (SqlConnection Connection = new SqlConnection(ConnectionString))
                {
                    Connection.Open();
                    SqlTransaction Transaction = Connection.BeginTransaction();
                    using (SqlCommand Command = new SqlCommand())
                    {
                        Command.Connection = Connection;
                        Command.Transaction = Transaction;
                        // Used during a transaction; Must assign both transaction object and connection to Command object for a pending local transaction


                        try
                        {
                            while (!streamReader.EndOfStream)
                            {
                                var sb = new StringBuilder();
                                // Collects lines up to a line that reads GO after trimming, in any
                                // case, and drops the GO line itself. Example: the lines "CREATE
                                // TABLE T(...)", "go", "INSERT ..." give two batches.
                                while (!streamReader.EndOfStream)
                                {
                                    string cmd = streamReader.ReadLine();
                                    if (!String.IsNullOrEmpty(cmd) && cmd.ToUpper().Trim().Equals("GO"))
                                        break;
                                    sb.AppendLine(cmd);
                                }

                                Command.CommandType = CommandType.Text;
                                Command.CommandText = sb.ToString();
                                Command.CommandTimeout = 300;//5分钟

                                // Each batch runs inside the pending transaction with a
                                // five-minute timeout.
                                Command.ExecuteNonQuery();
                            }
                            // The commit comes only after the last batch, so the method returns
                            // true whenever it returns at all.
                            Transaction.Commit();

                        }
                        catch (Exception e)
                        {
                            // Undoes every batch from this file before the exception reaches the
                            // caller.
                            Transaction.Rollback();
                            throw e;
                        }

                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 获取升级数据库脚本
        /// </summary>
        /// <param name="startDatabaseVersion"></param>
        /// <param name="databaseVersion"></param>
        /// <param name="sqlServerVersion"></param>
        /// <returns></returns>
        public static ArrayList GetUpgradeScripts(string startDatabaseVersion, string databaseVersion, SqlServerVersion sqlServerVersion)
        {
            ArrayList arrayList = new ArrayList();
            string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"App_Data");
            // Only files directly in App_Data are considered.
            string[] scriptsArray = Directory.GetFiles(filePath, "*.sql");

            // The dot is escaped for the regex, so the prefix matches a literal "2005." or
            // "2000.".
            string DbFolder = "2005" + "\\.";
            switch (sqlServerVersion)
            {
                case SqlServerVersion.Sql2000:
                    DbFolder = "2000" + "\\.";
                    break;
                
            }
            // Only the dots in the versions are escaped, and the pattern is not anchored. Example:
            // start "1.0" and target "1.2" on SQL 2005 give 2005\.1\.0_1\.2, which matches the
            // name 2005.1.0_1.2.
            Regex regex = new Regex( DbFolder + startDatabaseVersion.Replace(".", "\\.") + "_" + databaseVersion.Replace(".", "\\."));
            foreach (string scriptFile in scriptsArray)
            {
                string scriptName = Path.GetFileNameWithoutExtension(scriptFile);
                //data\1.0._1.2.sql
                if (regex.IsMatch(scriptName))
                {
                    // Drops the five-character generation prefix, leaving for example "1.0_1.2".
                    scriptName = scriptName.Remove(0, 5);
                    arrayList.Add(scriptName);
                }
            }
            // Sorted with VersionComparer, so the scripts run in the order it defines.
            arrayList.Sort(new VersionComparer());
            return arrayList;


        }
    }
}
