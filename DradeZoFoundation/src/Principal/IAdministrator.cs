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

        /// <summary>
        /// 电子邮箱
        /// </summary>
        string Email { get; }

        /// <summary>
        /// 手机号码
        /// </summary>
        string Mobile { get; }

        /// <summary>
        /// 绑定的会员名
        /// </summary>
        string UserName { get; }
    }
}
