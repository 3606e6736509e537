namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 提示信息的类型
    /// </summary>
    public enum MessageType
    {
        Success = 0,
        Warning = 1,
        Error = 2,
        /// <summary>
        /// 系统消息
        /// </summary>
        System = 3,
        /// <summary>
        /// 会员消息
        /// </summary>
        User = 4
    }
}
