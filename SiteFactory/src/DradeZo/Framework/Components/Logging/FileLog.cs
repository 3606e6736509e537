using System;
using System.IO;
using System.Text;
using DradeZo.Framework.Common;

namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 把日志追加到 App_Data/Log.txt，一条一行，各项以制表符分隔。
    /// </summary>
    public class FileLog : ILog
    {
        private static readonly object s_Lock = new object();

        /// <summary>
        /// 日志文件的路径，网站根目录下的 App_Data/Log.txt
        /// </summary>
        private static string LogFilePath
        {
            get { return Utility.ServerMapPath("~/App_Data/Log.txt"); }
        }

        public void Add(LogInfo logInfo)
        {
            string line = string.Join("\t", new string[]
            {
                logInfo.Timestamp.ToString("yyyy-MM-dd HH:mm:ss"), logInfo.Category.ToString(), logInfo.Priority.ToString(),
                logInfo.Title, logInfo.Message, logInfo.Source, logInfo.ScriptName, logInfo.PostString, logInfo.UserName, logInfo.UserIP
            }).Replace("\r", " ").Replace("\n", " ");
            lock (s_Lock)
            {
                File.AppendAllText(LogFilePath, line + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
