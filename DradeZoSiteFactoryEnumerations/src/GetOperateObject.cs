namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 权限设置的对象，值为权限表的 IdType（0 会员，1 会员组）
    /// </summary>
    public enum GetOperateObject
    {
        UserGroup = 1
    }
}
