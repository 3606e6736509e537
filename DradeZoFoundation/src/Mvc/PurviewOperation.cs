namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 后台控制器的权限操作（<see cref="AdminAuthorizeAttribute.PurviewType"/> 所指的操作类型）
    /// </summary>
    public enum PurviewOperation
    {
        Manage,
        Create,
        Edit,
        Delete,
        Details
    }
}
