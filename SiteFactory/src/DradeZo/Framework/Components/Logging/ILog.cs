namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 日志
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// 记录一条日志
        /// </summary>
        void Add(LogInfo logInfo);
    }
}
