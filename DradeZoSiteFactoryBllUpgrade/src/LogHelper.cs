/*
 * Appends formatted log entries to a text file in App_Data named by LogFileName. Each Log overload
 * builds one entry as a string. WriteLog then creates the file or appends to it and ignores any
 * failure to write.
 */
using System;
using System.IO;
using System.Text;

namespace DradeZo.SiteFactory.Bll.Upgrade
{
    /// <summary>
    /// 写日志辅助类
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// 日志名称
        /// </summary>
        public string LogFileName { get; set; }

        public void Log(string message)
        {
            var sb = new StringBuilder();
            sb.Append("\r\n\r\n");
            sb.Append("Log Entry : \r\n");
            // The date comes first: argument 1 is the long date and argument 0 the long time.
            sb.Append(string.Format("{1} {0}\r\n", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString()));
            sb.Append("  :\r\n");
            sb.Append("  :" + message + "\r\n");
            sb.Append("-------------------------------\r\n\r\n");
            WriteLog(sb.ToString());
        }

        public void Log(string message, Exception ex)
        {
            // A null or empty message becomes "Error" in the entry heading.
            message = (String.IsNullOrEmpty(message) ? "Error" : message);

            var sb = new StringBuilder();
            sb.Append(string.Format("\r\n\r\nLog Entry    : {0}\r\n", message));
            sb.Append(string.Format("  Log Time   : {1} {0}\r\n", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString()));
            sb.Append("             :\r\n");

            // Walks the inner-exception chain from the outermost level, adding source, message and
            // stack trace for each level.
            while (ex != null)
            {
                sb.Append(string.Format("  Source     :{0}\r\n", ex.Source));
                sb.Append(string.Format("  Message    :{0}\r\n", ex.Message));
                sb.Append(string.Format("  StackTrace :{0}\r\n", ex.StackTrace));
                ex = ex.InnerException;
            }
            sb.Append("-------------------------------\r\n\r\n");

            WriteLog(sb.ToString());
        }

        public void Log(Exception ex)
        {
            // Passing an empty message makes the heading read "Error".
            Log("", ex);
        }

        private void WriteLog(string text)
        {
            // LogFileName is relative to App_Data under the application base directory.
            string logFileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"App_Data\" + LogFileName);
            try
            {
                StreamWriter sw;
                if (!File.Exists(logFileName))
                //file not exist? then create one & init it with text
                {
                    sw = File.CreateText(logFileName);
                }
                else
                //file exists? then open to append log
                {
                    sw = File.AppendText(logFileName);
                }
                sw.Write(text);
                sw.Flush();
                sw.Close();
            }
            catch (UnauthorizedAccessException)
            {
                //This is thrown if the Write user does not have permission to write to that area.
                //do nothing... just a protection... 
            }
            catch
            {
            }
        }
    }
}
