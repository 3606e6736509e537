/*
 * Turns each log call into one file-log entry: a header "[type] title (user)" followed by the
 * message on the next line.
 */
using DradeZo.Foundation.Logging;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 系统日志：本宿主没有日志模块的表，写入文件日志（App_Data/Logs）
    /// </summary>
    public class LogProvider : ILogProvider
    {
        public void AddLog(LogType logType, string title, string message, string userName)
        {
            // The user part is left out when userName is null or empty; for example Error, "Save",
            // "bob" gives the header "[Error] Save (bob)".
            Logger.AddFileLog("[" + logType + "] " + title + (string.IsNullOrEmpty(userName) ? string.Empty : " (" + userName + ")") + "\n" + message);
        }
    }
}
