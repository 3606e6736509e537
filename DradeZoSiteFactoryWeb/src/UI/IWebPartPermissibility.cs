namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 工作台部件（挂件、Web 部件）的权限：打开部件所需的操作权限代码。
    /// </summary>
    public interface IWebPartPermissibility
    {
        /// <summary>
        /// 操作权限代码
        /// </summary>
        string OperateCode { get; set; }
    }
}
