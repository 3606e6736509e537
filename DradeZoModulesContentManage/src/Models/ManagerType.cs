namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 栏目管理者的类型
    /// </summary>
    public enum ManagerType
    {
        /// <summary>
        /// 录入者：有栏目的 Edit 权限
        /// </summary>
        Contributor
    }
}
