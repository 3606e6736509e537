/*
 * Starts a non-query SQL command asynchronously and finishes it on a callback. ExecuteSqlCommand
 * opens the connection and returns as soon as execution begins. HandleCallback later ends the
 * command, writes any error to the upgrade log and closes the command's connection.
 */
using System;
using System.Data.SqlClient;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public class AsyncExecuteSqlCommand
    {
        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="sqlComm"></param>
        /// <param name="conn"></param>
        public static void ExecuteSqlCommand(SqlCommand sqlComm, SqlConnection conn)
        {
            try
            {
                // The connection must be open before BeginExecuteNonQuery. It stays open after
                // this method returns and is closed by HandleCallback.
                conn.Open();
                AsyncCallback callBack = HandleCallback;
                // The command itself is passed as the async state so the callback can end it and
                // reach its connection.
                sqlComm.BeginExecuteNonQuery(callBack, sqlComm);
            }
            catch (Exception)
            {
                if (conn != null)
                {
                    // Only failures while starting are handled here: the connection is closed and
                    // the exception is rethrown to the caller.
                    conn.Close();
                }
                throw;
            }
        }

        /// <summary>
        /// 回调方法
        /// </summary>
        /// <param name="result"></param>
        protected static void HandleCallback(IAsyncResult result)
        {
            SqlCommand sqlComm = (SqlCommand)result.AsyncState;
            if (sqlComm != null)
            {
                try
                {
                    sqlComm.EndExecuteNonQuery(result);
                }
                catch (Exception ex)
                {
                    // No caller waits for the script, so its error goes to the upgrade log.
                    new LogHelper { LogFileName = "UpgradeLog" + VerHelper.GetCurrentProductVersion() + ".txt" }.Log("执行脚本出错。", ex);
                }
                finally
                {
                    // Runs whether or not the script succeeded, closing the connection that
                    // ExecuteSqlCommand left open.
                    if (sqlComm.Connection != null)
                        sqlComm.Connection.Close();
                }
            }
        }
    }
}
