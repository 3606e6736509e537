namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 管理员在站点中的身份（<see cref="SiteManager.SiteAuthorize()"/>）
    /// </summary>
    public enum SiteUserIdentity
    {
        /// <summary>
        /// 未登录或与站点无关
        /// </summary>
        未登录 = 0,

        /// <summary>
        /// 栏目管理员：按节点权限管理站点
        /// </summary>
        栏目管理员 = 1,

        /// <summary>
        /// 网站管理员：管理整个站点
        /// </summary>
        网站管理员 = 2
    }
}
