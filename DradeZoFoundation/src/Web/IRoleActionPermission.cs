namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 权限集合（角色）中的一项操作权限
    /// </summary>
    public interface IRoleActionPermission
    {
        /// <summary>
        /// 权限集合Id
        /// </summary>
        int PermissionSetId { get; set; }

        /// <summary>
        /// 权限代码
        /// </summary>
        string Permission { get; set; }

        /// <summary>
        /// 权限的显示名称
        /// </summary>
        string DisplayPermission { get; set; }
    }
}
