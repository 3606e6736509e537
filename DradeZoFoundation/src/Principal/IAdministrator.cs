namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 管理员
    /// </summary>
    public interface IAdministrator
    {
        int AdministratorId { get; }

        string AdministratorName { get; }

        string NickName { get; }
    }
}
