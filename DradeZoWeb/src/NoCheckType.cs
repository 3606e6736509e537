namespace DradeZo.Web
{
    /// <summary>
    /// 免登录验证的方式
    /// </summary>
    public enum NoCheckType
    {
        /// <summary>
        /// 只有列出的页面不验证管理员登录
        /// </summary>
        OnlyList,
        /// <summary>
        /// 所有页面都验证管理员登录，列表不起作用
        /// </summary>
        None
    }
}
