namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 权限设置的对象
    /// </summary>
    public enum GetOperateObject
    {
        UserGroup = 0
    }
}
