/*
 * Handles a MediatR notification about an administrator group's relations by removing every node
 * permission relation that belongs to that group. The set-all store and the per-node store are
 * each purged with the same group id, one after the other, before the handler reports completion.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Business
{
    public class AdministratorGroupRelationsNotificationHandler : INotificationHandler<AdministratorGroupRelationsNotification>
    {
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;

        public AdministratorGroupRelationsNotificationHandler(NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic)
        {
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
        }

        public Task Handle(AdministratorGroupRelationsNotification notification, CancellationToken cancellationToken)
        {
            var administratorGroupId = notification.AdministratorGroupId;

            nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorGroupId == administratorGroupId);

            nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorGroupId == administratorGroupId);


            // Both deletions run synchronously inside Handle, so the returned task is already
            // complete by the time the caller awaits it.
            return Task.CompletedTask;
        }
    }
}
