namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 后台即时通知的显示方式
    /// </summary>
    public enum NotifyType
    {
        /// <summary>
        /// 普通提示
        /// </summary>
        Standard = 0,

        /// <summary>
        /// 气泡
        /// </summary>
        Bubble = 1,

        /// <summary>
        /// 窗口
        /// </summary>
        Window = 2,

        /// <summary>
        /// 错误提示
        /// </summary>
        Error = 3
    }
}
