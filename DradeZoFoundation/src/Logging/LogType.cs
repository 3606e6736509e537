namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// 信息
        /// </summary>
        Info = 0,

        /// <summary>
        /// 操作
        /// </summary>
        Operate = 1
    }
}
