namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 站点权限集合与管理员的关系（没有管理员时 AdministratorId 为 null）
    /// </summary>
    public interface ISitePermissionSetRelation
    {
        int? AdministratorId { get; }
    }
}
