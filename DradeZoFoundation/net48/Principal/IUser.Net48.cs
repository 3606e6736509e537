namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员（.NET Framework 版：ASP.NET Identity 的用户）
    /// </summary>
    public interface IUser
    {
        int Id { get; }

        string UserName { get; }

        string NickName { get; }

        string Email { get; }

        string PhoneNumber { get; }

        string PasswordHash { get; }
    }
}
