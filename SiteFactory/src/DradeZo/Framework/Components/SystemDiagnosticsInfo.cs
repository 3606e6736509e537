using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点运行状况（工作台的系统诊断）：GetSystemDiagnostics 服务以 JSON 返回
    /// </summary>
    public class SystemDiagnosticsInfo
    {
        /// <summary>
        /// 站点进程启动以来的平均 CPU 占用率（百分比）
        /// </summary>
        public double CpuUseRatio { get; set; }

        /// <summary>
        /// 缓存项数
        /// </summary>
        public int Caches { get; set; }

        /// <summary>
        /// 已运行的时间，如“1天2小时3分”
        /// </summary>
        public string Runtime { get; set; }

        /// <summary>
        /// 页面执行的超时秒数
        /// </summary>
        public int ScriptTimeOut { get; set; }

        /// <summary>
        /// 在线的会话数
        /// </summary>
        public int SessionCount { get; set; }

        /// <summary>
        /// 站点进程的启动时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 站点进程占用的内存（MB）
        /// </summary>
        public double Memory { get; set; }
    }
}
