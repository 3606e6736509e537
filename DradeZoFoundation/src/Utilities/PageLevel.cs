namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 前台页面的级别（输出缓存按级别过期）
    /// </summary>
    public enum PageLevel
    {
        /// <summary>
        /// 站点首页
        /// </summary>
        Index = 1,

        /// <summary>
        /// 节点页
        /// </summary>
        Node = 2,

        /// <summary>
        /// 内容页
        /// </summary>
        ContentPage = 3
    }
}
