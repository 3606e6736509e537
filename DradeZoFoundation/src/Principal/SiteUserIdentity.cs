namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 当前访问者在站点中的身份
    /// </summary>
    public enum SiteUserIdentity
    {
        /// <summary>
        /// 未登录
        /// </summary>
        None = 0,

        /// <summary>
        /// 会员
        /// </summary>
        User = 1,

        /// <summary>
        /// 站点管理员（按权限管理）
        /// </summary>
        Manager = 2,

        /// <summary>
        /// 站点超级管理员
        /// </summary>
        SuperAdmin = 3
    }
}
