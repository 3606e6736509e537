using System;

namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 一条日志
    /// </summary>
    [Serializable]
    public class LogInfo
    {
        /// <summary>
        /// 类别
        /// </summary>
        public LogCategory Category { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        public LogPriority Priority { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// 页面地址
        /// </summary>
        public string ScriptName { get; set; }

        /// <summary>
        /// 提交的数据
        /// </summary>
        public string PostString { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 用户 IP
        /// </summary>
        public string UserIP { get; set; }
    }
}
