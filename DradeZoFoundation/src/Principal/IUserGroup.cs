/*
 * A member group, identified by id and name.
 */
namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员组
    /// </summary>
    public interface IUserGroup
    {
        int UserGroupId { get; }

        string UserGroupName { get; }
    }
}
