namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public interface ILogProvider
    {
        /// <summary>
        /// 添加日志
        /// </summary>
        void AddLog(LogType logType, string title, string message, string userName);
    }
}
