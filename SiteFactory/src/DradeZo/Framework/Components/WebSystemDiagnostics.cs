using System;
using System.Diagnostics;
using System.Threading;
using System.Web;
using System.Web.SessionState;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 读取站点进程的运行状况：实例成员取自构造时的进程快照，静态成员取自 ASP.NET 运行时
    /// </summary>
    public class WebSystemDiagnostics
    {
        private static int s_SessionCount;
        private readonly Process m_Process = Process.GetCurrentProcess();

        /// <summary>
        /// 站点进程启动以来的平均 CPU 占用率（百分比，保留两位小数）
        /// </summary>
        public double CpuUseRatio
        {
            get
            {
                double elapsed = (DateTime.Now - StartTime).TotalMilliseconds * Environment.ProcessorCount;
                return elapsed <= 0 ? 0 : Math.Round(m_Process.TotalProcessorTime.TotalMilliseconds * 100 / elapsed, 2);
            }
        }

        /// <summary>
        /// 站点进程的启动时间
        /// </summary>
        public DateTime StartTime
        {
            get { return m_Process.StartTime; }
        }

        /// <summary>
        /// 已运行的时间，如“1天2小时3分”
        /// </summary>
        public string Runtime
        {
            get
            {
                TimeSpan span = DateTime.Now - StartTime;
                return span.Days + "天" + span.Hours + "小时" + span.Minutes + "分";
            }
        }

        /// <summary>
        /// 站点进程占用的内存（MB，保留两位小数）
        /// </summary>
        public double Memory
        {
            get { return Math.Round(m_Process.WorkingSet64 / 1048576.0, 2); }
        }

        /// <summary>
        /// 缓存项数
        /// </summary>
        public static int Caches
        {
            get { return HttpRuntime.Cache.Count; }
        }

        /// <summary>
        /// 页面执行的超时秒数
        /// </summary>
        public static int ScriptTimeOut
        {
            get { return HttpContext.Current.Server.ScriptTimeout; }
        }

        /// <summary>
        /// 在线的会话数：WatchSessions 以来开始而未结束的会话
        /// </summary>
        public static int SessionCount
        {
            get { return s_SessionCount; }
        }

        /// <summary>
        /// 计数应用实例的会话开始与结束（每个 HttpApplication 实例初始化时调用一次；模块集合在第一个请求时才可用）
        /// </summary>
        public static void WatchSessions(HttpApplication application)
        {
            bool watching = false;
            application.BeginRequest += delegate
            {
                SessionStateModule session = watching ? null : application.Modules["Session"] as SessionStateModule;
                watching = true;
                if (session != null)
                {
                    session.Start += delegate { Interlocked.Increment(ref s_SessionCount); };
                    session.End += delegate { Interlocked.Decrement(ref s_SessionCount); };
                }
            };
        }
    }
}
