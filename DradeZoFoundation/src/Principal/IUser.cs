/*
 * A member account as other modules see it: its id, names, contact details and an optional
 * department.
 */
namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员
    /// </summary>
    public interface IUser
    {
        int UserId { get; }

        string UserName { get; }

        string NickName { get; }

        string Email { get; }

        string PhoneNumber { get; }

        int? DepartmentId { get; }
    }
}
