/*
 * Writes log entries to an optional ILogger and to one text file per day. Each public method
 * forwards to the logger when there is one, then Write builds a header with the time, an optional
 * category and the request line. It adds the message and the exception text and appends the block
 * to the day's file under a lock. The ByAsync methods run the same work on the thread pool without
 * waiting for it.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 文件日志：写入 <see cref="LogDirectory"/> 下按日期命名的文件（yyyyMMdd.log），同时交给 ILogger
    /// </summary>
    public static class LoggerExtensions
    {
        /// <summary>
        /// One lock for all writers in the process, so blocks from concurrent calls are not
        /// interleaved within a file.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// 日志目录，由宿主设置
        /// </summary>
        public static string LogDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "App_Data", "Logs");

        /// <summary>
        /// 记录一条信息
        /// </summary>
        public static void AddFileLog(this ILogger logger, string message, HttpContext httpContext = null)
        {
            // Plain messages go to the logger at Warning level.
            logger?.LogWarning(message);
            Write(null, message, null, httpContext);
        }

        /// <summary>
        /// 记录一个异常
        /// </summary>
        public static void AddFileLog(this ILogger logger, Exception exception, string message = null, string category = null, HttpContext httpContext = null)
        {
            // With no message, the exception's own message goes to the logger. The file entry
            // still gets the full exception text.
            logger?.LogError(exception, message ?? exception?.Message);
            Write(exception, message, category, httpContext);
        }

        /// <summary>
        /// 在后台记录一条信息
        /// </summary>
        public static void AddFileLogByAsync(this ILogger logger, string message)
        {
            Task.Run(() => AddFileLog(logger, message));
        }

        /// <summary>
        /// 在后台记录一个异常
        /// </summary>
        public static void AddFileLogByAsync(this ILogger logger, Exception exception, string message = null)
        {
            Task.Run(() => AddFileLog(logger, exception, message));
        }

        /// <summary>
        /// 最内层异常的消息
        /// </summary>
        public static string GetBaseExceptionMessage(this Exception exception)
        {
            // GetBaseException follows InnerException to the innermost exception. For example, a
            // wrapper around an IOException returns the IOException's message.
            return exception.GetBaseException().Message;
        }

        private static void Write(Exception exception, string message, string category, HttpContext httpContext)
        {
            var text = new StringBuilder();
            // The header has the form [yyyy-MM-dd HH:mm:ss], followed by a space and the category
            // when one is given.
            text.AppendLine("[" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "]" + (string.IsNullOrEmpty(category) ? string.Empty : " " + category));
            if (httpContext != null)
            {
                // Path and query string are joined with no separator, because QueryString already
                // starts with its "?".
                text.AppendLine(httpContext.Request.Method + " " + httpContext.Request.Path + httpContext.Request.QueryString);
            }
            if (!string.IsNullOrEmpty(message))
            {
                text.AppendLine(message);
            }
            if (exception != null)
            {
                // ToString includes the type, message, inner exceptions and stack trace.
                text.AppendLine(exception.ToString());
            }
            lock (Locker)
            {
                // The folder is created inside the lock on every write, so a LogDirectory changed
                // at run time is used from the next entry on.
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"), text.ToString());
            }
        }
    }
}
