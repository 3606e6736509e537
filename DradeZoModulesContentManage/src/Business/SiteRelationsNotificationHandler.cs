/*
 * Removes a site's content-management data when a SiteRelationsNotification arrives. The handler
 * works in a fixed order. First it deletes node permission relation rows tied to the site's
 * administrators or administrator groups. Next it collects the site's node IDs and deletes
 * articles, videos, photos, contents, public information, reference relations and the nodes
 * themselves by that ID list. Last it clears the node cache and deletes the site's permission
 * sets.
 */
using MediatR;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Business
{
    [EventOrder(4)]
    public class SiteRelationsNotificationHandler : INotificationHandler<SiteRelationsNotification>
    {
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly ArticleLogic articleLogic;
        private readonly VideoLogic videoLogic;
        private readonly PhotoLogic photoLogic;
        private readonly ContentLogic contentLogic;
        private readonly PublicInformationLogic publicInformation;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly NodeLogic nodeLogic;
        private readonly DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;

        public SiteRelationsNotificationHandler(
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ArticleLogic articleLogic,
            VideoLogic videoLogic,
            PhotoLogic photoLogic,
            ContentLogic contentLogic,
            PublicInformationLogic publicInformation,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            NodeLogic nodeLogic,
            DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            NodePermissionSetLogic nodePermissionSetLogic)
        {
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.articleLogic = articleLogic;
            this.videoLogic = videoLogic;
            this.photoLogic = photoLogic;
            this.contentLogic = contentLogic;
            this.publicInformation = publicInformation;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodeLogic = nodeLogic;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
        }

        /// <summary>
        /// All deletions run synchronously before the already-completed task is returned. The
        /// cancellation token is not consulted.
        /// </summary>
        public Task Handle(SiteRelationsNotification notification, CancellationToken cancellationToken)
        {
            var siteId = notification.SiteId;

            // A relation row is removed if either its administrator or its administrator group
            // belongs to the site. That takes two separate deletes, one per navigation.
            nodePermissionSetAllRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
            nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);

            nodePermissionSetRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
            nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);

            // Node IDs are captured before any node is deleted, because every content delete below
            // filters on this list.
            var nodeIdList = nodeLogic.GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToList();
            // A site with no nodes skips all content, reference and node deletes, and also skips
            // the cache clear.
            if (nodeIdList.Count > 0)
            {
                articleLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                videoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                photoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                contentLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                publicInformation.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));

                // Only relations whose referenced node is in this site are removed here.
                nodeReferenceRelationLogic.BatchDelete(n => nodeIdList.Contains(n.ReferenceNodeId));

                nodeLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId));

                // Runs after the nodes are deleted so the cache is not left holding removed nodes.
                nodeLogic.ClearCache();

            }

            // Permission sets are removed by site regardless of whether the site had nodes.
            nodePermissionSetLogic.BatchDelete(n => n.SiteId == siteId);

            return Task.CompletedTask;
        }
    }
}
