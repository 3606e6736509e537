using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using DradeZo.Foundation.Web;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 日志与锁定记录（.NET Framework 版）。日志逐行写入 App_Data/Logs/{日期}.log（JSON）；
    /// 锁定记录（终端或 IP 因操作过于频繁被锁定）保存在进程中，到解锁时间失效。
    /// </summary>
    public static class Logger
    {
        private static readonly object FileLock = new object();
        private static readonly List<LockRecord> LockRecords = new List<LockRecord>();

        /// <summary>
        /// 日志文件的目录
        /// </summary>
        public static string LogDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Logs");

        public static Log CreateLog()
        {
            var log = new Log { LogTime = DateTime.Now, LogType = LogType.Default };
            HttpContext http = HttpContext.Current;
            if (http != null)
            {
                log.Ip = IPHelper.GetClientIP();
                log.Url = http.Request.RawUrl;
            }
            return log;
        }

        /// <summary>
        /// 会员的日志：操作人为当前会员
        /// </summary>
        public static Log CreateUserLog()
        {
            Log log = CreateLog();
            log.LogType = LogType.User;
            log.UserName = SafeCurrentUserName();
            return log;
        }

        public static void AddLog(Log log)
        {
            Write(log);
        }

        /// <summary>
        /// 记一条日志：类别、标题、内容与相关对象（通常为会员名）
        /// </summary>
        public static void AddLog(LogType logType, string title = "", string message = "", string relatedObject = "")
        {
            Log log = CreateLog();
            log.LogType = logType;
            log.Title = title;
            log.Details = message;
            log.UserName = string.IsNullOrEmpty(relatedObject) ? SafeCurrentUserName() : relatedObject;
            Write(log);
        }

        public static void AddFileLog(string message)
        {
            Write(new Log { LogTime = DateTime.Now, LogType = LogType.Default, Details = message });
        }

        public static void AddFileLog(Exception exception, string message = null)
        {
            Write(new Log { LogTime = DateTime.Now, LogType = LogType.Exception, Title = message, Details = exception?.ToString() });
        }

        public static void AddFileLogByAsync(string message)
        {
            Task.Run(() => AddFileLog(message));
        }

        /// <summary>
        /// 当前终端与 IP 的锁定记录，标题为“操作过于频繁，请稍后再试！”；锁定方式与解锁时间由调用者填写
        /// </summary>
        public static LockRecord CreateLockRecord(RequestType requestType)
        {
            HttpContext http = HttpContext.Current;
            return new LockRecord
            {
                RequestType = requestType,
                LockTime = DateTime.Now,
                UnLockTime = DateTime.Now,
                Ip = IPHelper.GetClientIP(),
                SessionId = http?.Session?.SessionID,
                Title = "操作过于频繁，请稍后再试！"
            };
        }

        public static void AddLockRecord(LockRecord lockRecord)
        {
            lock (LockRecords)
            {
                LockRecords.RemoveAll(r => r.UnLockTime <= DateTime.Now);
                LockRecords.Add(lockRecord);
            }
        }

        /// <summary>
        /// 当前终端（会话）或 IP 是否被锁定：是时为锁定记录的标题，否则为 null。锁定只对它的请求类别有效
        /// </summary>
        public static string CheckLockState(RequestType requestType)
        {
            HttpContext http = HttpContext.Current;
            string ip = IPHelper.GetClientIP();
            string sessionId = http?.Session?.SessionID;
            lock (LockRecords)
            {
                LockRecord record = LockRecords.FirstOrDefault(r => r.UnLockTime > DateTime.Now && r.RequestType == requestType
                    && (r.LockType == LockType.Ip && r.Ip == ip || r.LockType == LockType.Session && sessionId != null && r.SessionId == sessionId));
                return record?.Title;
            }
        }

        /// <summary>
        /// 清除所有锁定记录
        /// </summary>
        public static void ClearLockRecords()
        {
            lock (LockRecords)
            {
                LockRecords.Clear();
            }
        }

        private static string SafeCurrentUserName()
        {
            try
            {
                return UserManage.GetCurrentUser()?.UserName;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Write(Log log)
        {
            lock (FileLock)
            {
                Directory.CreateDirectory(LogDirectory);
                File.AppendAllText(Path.Combine(LogDirectory, DateTime.Now.ToString("yyyyMMdd") + ".log"), JsonConvert.SerializeObject(log) + Environment.NewLine);
            }
        }
    }

    /// <summary>
    /// 一条日志
    /// </summary>
    public class Log
    {
        public LogType LogType { get; set; }

        public string Title { get; set; }

        public string Details { get; set; }

        public string UserName { get; set; }

        public string PhoneNumber { get; set; }

        public string Email { get; set; }

        public string Ip { get; set; }

        public string Url { get; set; }

        public DateTime LogTime { get; set; }
    }

    /// <summary>
    /// 终端或 IP 的锁定记录
    /// </summary>
    public class LockRecord
    {
        public RequestType RequestType { get; set; }

        public LockType LockType { get; set; }

        public string Title { get; set; }

        public string Ip { get; set; }

        public string SessionId { get; set; }

        public DateTime LockTime { get; set; }

        public DateTime UnLockTime { get; set; }
    }

    /// <summary>
    /// 锁定的对象
    /// </summary>
    public enum LockType
    {
        Session,
        Ip
    }

    /// <summary>
    /// 日志的类别
    /// </summary>
    public enum LogType
    {
        Default,
        Info,
        Warn,
        Exception,
        User,
        UserOperate,
        Operation,
        LockRecord,
        退出登录
    }
}
