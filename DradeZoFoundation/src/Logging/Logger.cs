using System;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 没有 ILogger 的类写文件日志（同 <see cref="LoggerExtensions"/>）
    /// </summary>
    public static class Logger
    {
        public static void AddFileLog(string message)
        {
            ((ILogger)null).AddFileLog(message);
        }

        public static void AddFileLog(Exception exception, string message = null)
        {
            ((ILogger)null).AddFileLog(exception, message);
        }

        public static void AddFileLogByAsync(string message)
        {
            ((ILogger)null).AddFileLogByAsync(message);
        }

        public static void AddFileLogByAsync(Exception exception, string message = null)
        {
            ((ILogger)null).AddFileLogByAsync(exception, message);
        }

        /// <summary>
        /// 在后台记录一条批量替换的日志（类别为“批量替换”）
        /// </summary>
        public static void AddBatchReplacementFileLogByAsync(string message)
        {
            System.Threading.Tasks.Task.Run(() => ((ILogger)null).AddFileLog(null, message, "批量替换"));
        }
    }
}
