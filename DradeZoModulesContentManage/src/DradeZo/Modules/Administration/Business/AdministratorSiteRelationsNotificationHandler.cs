/*
 * Handles an administrator-site relation notification by removing that administrator's node
 * permission records for the site. It first deletes the site-wide permission rows that match both
 * the site id and the administrator id. It then deletes the per-node rows for every node in the
 * site.
 */
using MediatR;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.Administration.Business
{
	[EventOrderAttribute(0)]
	public class AdministratorSiteRelationsNotificationHandler : INotificationHandler<AdministratorSiteRelationsNotification>
	{
		private readonly NodeLogic nodeLogic;
		private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
		private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;

		public AdministratorSiteRelationsNotificationHandler(
			NodeLogic nodeLogic,
			NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
			NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic)
		{
			this.nodeLogic = nodeLogic;
			this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
			this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
		}

		public Task Handle(AdministratorSiteRelationsNotification notification, System.Threading.CancellationToken cancellationToken)
		{
			int siteId = notification.SiteId;
			int administratorId = notification.AdministratorId;

			//清理栏目权限
			this.nodePermissionSetAllRelationLogic.BatchDelete(d => d.SiteId == siteId && d.AdministratorId == administratorId);
			// Node ids are collected into a list first so the per-node delete can filter with
			// Contains. When the site has no nodes, the second delete is skipped.
			var nodeIds = this.nodeLogic.GetMany(x => x.SiteId == siteId).Select(x => x.NodeId).ToList();
			if (nodeIds.Count > 0)
			{
				this.nodePermissionSetRelationLogic.BatchDelete(d => nodeIds.Contains(d.NodeId) && d.AdministratorId == administratorId);
			}


			// Nothing is awaited here, so an already completed task is returned.
			return Task.CompletedTask;
		}
	}
}
