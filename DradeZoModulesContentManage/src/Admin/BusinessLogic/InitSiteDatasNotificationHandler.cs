/*
 * Removes a site's content-management data when an InitSiteDatasNotification is published through
 * MediatR. Handle reads the site id once and then calls BatchDelete on each injected logic class
 * with a predicate tied to that site: directly by SiteId, through an administrator or
 * administrator group, or through the list of node ids the site owns. Node-linked rows are removed
 * before the nodes themselves, and site-scoped tables are cleared afterwards. The work runs
 * synchronously, and any exception is written to the file log and rethrown, leaving earlier
 * deletes in place.
 */
using MediatR;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.Common.Business;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Resets a site on InitSiteDatasNotification. It deletes permission assignments, nodes with
    /// their content, permission sets, tags, audit logs and single pages, all synchronously.
    /// </summary>
    public class InitSiteDatasNotificationHandler : INotificationHandler<InitSiteDatasNotification>
    {

        /// <summary>
        /// Used only in the catch block to write a failure to the file log.
        /// </summary>
        private readonly ILogger<InitSiteDatasNotificationHandler> logger;

        private readonly ArticleLogic articleLogic;

        private readonly PhotoLogic photoLogic;

        private readonly VideoLogic videoLogic;

        private readonly ContentLogic contentLogic;

        private readonly NodeLogic nodeLogic;

        private readonly PublicInformationLogic publicInformationLogic;

        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;

        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;

        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;

        private readonly NodePermissionSetLogic nodePermissionSetLogic;

        private readonly SpecialTagLogic specialTagLogic;

        private readonly ArticleTagLogic articleTagLogic;

        private readonly PhotoTagLogic photoTagLogic;

        private readonly AuditProcessLogic auditProcessLogic;

        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;

        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;

        /// <summary>
        /// Stores each injected logic class and the logger; the handler keeps no other state, so
        /// one instance can serve repeated notifications.
        /// </summary>
        public InitSiteDatasNotificationHandler(ArticleLogic articleLogic, PhotoLogic photoLogic, VideoLogic videoLogic, ContentLogic contentLogic, NodeLogic nodeLogic, PublicInformationLogic publicInformationLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, SpecialTagLogic specialTagLogic, ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic, AuditProcessLogic auditProcessLogic, NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic, ILogger<InitSiteDatasNotificationHandler> logger, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic)
        {
            this.articleLogic = articleLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.contentLogic = contentLogic;
            this.nodeLogic = nodeLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;            
            this.specialTagLogic = specialTagLogic;
            this.articleTagLogic = articleTagLogic;
            this.photoTagLogic = photoTagLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.logger = logger;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
        }
        public Task Handle(InitSiteDatasNotification notification, CancellationToken cancellationToken)
        {
            try
            {
                // siteId is copied into a local so each predicate below closes over the plain
                // value rather than the notification object.
                var siteId = notification.SiteId;
                //删除节点权限分配
                nodePermissionSetAllRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
                // Assignments are matched through both the administrator and the administrator
                // group, because a row may belong to the site through either link. Each predicate
                // is a separate call, so a row matching both is removed by the first one.
                nodePermissionSetAllRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);
                // The per-set relations use the same two-way filter as the all-relation deletes
                // above.
                nodePermissionSetRelationLogic.BatchDelete(d => d.Administrator.SiteId == siteId);
                nodePermissionSetRelationLogic.BatchDelete(d => d.AdministratorGroup.SiteId == siteId);
                //初始化节点数据及内容
                var nodeIdList = nodeLogic.GetMany(n => n.SiteId == siteId).Select(n => n.NodeId).ToList();
                // A site with no nodes skips the node deletes and the node cache clear.
                if (nodeIdList.Count > 0)
                {
                    // Content and node-linked relations are deleted before the nodes, so no
                    // remaining row refers to a removed node.
                    articleLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    // Each content table is filtered by the same id list; for example, node ids
                    // [5, 8] delete every video, photo, content and public-information row whose
                    // NodeId is 5 or 8.
                    videoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    photoLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    contentLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    publicInformationLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    // Reference relations are matched by the referenced node and by the owning
                    // node.
                    nodeReferenceRelationLogic.BatchDelete(n => nodeIdList.Contains(n.ReferenceNodeId) || nodeIdList.Contains(n.NodeId));
                    // Purview and designated-site rows also point at nodes, so they go before the
                    // node delete on the next line.
                    nodeUserGroupPurviewLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    nodeAllowDesignatedSiteRelationLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId.Value));
                    // The node rows themselves go last among node data; the id list was
                    // materialized with ToList before any delete, so it still holds the ids being
                    // removed.
                    nodeLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId));
                    
                    // The node cache is cleared explicitly, since the batch deletes above bypass
                    // it.
                    nodeLogic.ClearCache();
                }

                //删除权限
                nodePermissionSetLogic.BatchDelete(n => n.SiteId == siteId);
                //删除标签
                specialTagLogic.BatchDelete(n => n.SiteId == siteId);
                // Tags are scoped by SiteId directly, independent of the node list, so they are
                // removed even for a site that has no nodes.
                articleTagLogic.BatchDelete(n => n.SiteId == siteId);
                photoTagLogic.BatchDelete(n => n.SiteId == siteId);
                //删除审核日志
                auditProcessLogic.BatchDelete(n => n.SiteId == siteId);
                //删除单网页
                publicInformationLogic.BatchDelete(n => n.BelongSiteId == siteId);
            }
            catch (Exception ex)
            {
                // The error is logged with the site name and then rethrown so the publisher sees
                // the failure. Deletes that finished before the error are not undone here.
                logger.AddFileLog("初始化"+notification.SiteName+"站点失败，异常信息："+ex.Message);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            // Reached only when every delete has succeeded.
            return Task.CompletedTask;
        }
    }
}
