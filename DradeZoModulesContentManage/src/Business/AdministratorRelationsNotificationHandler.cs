/*
 * Handles a MediatR notification about a single administrator's relations by deleting that
 * administrator's node permission relations. It clears the set-all store and then the per-node
 * store, each matched on the administrator id taken from the notification.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Business
{
    public class AdministratorRelationsNotificationHandler : INotificationHandler<AdministratorRelationsNotification>
    {
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;

        public AdministratorRelationsNotificationHandler(NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic)
        {
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
        }

        public Task Handle(AdministratorRelationsNotification notification, CancellationToken cancellationToken)
        {
            var administratorId = notification.AdministratorId;

            // Only rows whose AdministratorId matches are selected, so rows that belong to other
            // administrators are left untouched.
            nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorId == administratorId);

            nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorId == administratorId);

            // No work is left pending when this returns.
            return Task.CompletedTask;
        }
    }
}
