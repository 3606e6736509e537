/*
 * MediatR notification carrying a deleted member group's Id, so receiving handlers can remove data
 * that references that group.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 会员组删除后通知各模块删除其相关数据
    /// </summary>
    public class UserGroupRelationsNotification : INotification
    {
        public UserGroupRelationsNotification(int userGroupId)
        {
            UserGroupId = userGroupId;
        }

        /// <summary>
        /// 会员组Id
        /// </summary>
        public int UserGroupId { get; }
    }
}
