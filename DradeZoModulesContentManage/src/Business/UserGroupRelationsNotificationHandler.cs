/*
 * Handles the MediatR notification that a user group's relations are being removed by deleting
 * every node purview record for that group through NodeUserGroupPurviewLogic.BatchDelete.
 */
using MediatR;

using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 取消用户组与权限之间的关系Handler
    /// </summary>
    public class UserGroupRelationsNotificationHandler : INotificationHandler<UserGroupRelationsNotification>
    {
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;

        public UserGroupRelationsNotificationHandler(NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic)
        {
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
        }

        /// <summary>
        /// The deletion runs synchronously inside this method, so it has finished before the
        /// already-completed task is returned to the publisher.
        /// </summary>
        public Task Handle(UserGroupRelationsNotification notification, CancellationToken cancellationToken)
        {
            // The predicate matches on this group id alone, so purview rows for all nodes held by
            // the group are removed at once.
            int userGroupId = notification.UserGroupId;
            //清除频道与权限关系
            nodeUserGroupPurviewLogic.BatchDelete(d => d.UserGroupId == userGroupId);

            //完成通知，如果还有其他模块，可以继续往后通知
            return Task.CompletedTask;
        }
    }
}
