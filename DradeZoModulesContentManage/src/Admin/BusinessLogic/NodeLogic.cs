/*
 * Manages content nodes stored as a nested-set tree per site: each node's Left and Right bounds
 * enclose those of its descendants, and Depth gives its level. Queries find ancestors,
 * descendants, the direct parent and leaf status by comparing these bounds within one SiteId.
 * Tree-view builders filter nodes by depth or site before handing them to BuildTreeParentList.
 * Inserts run under Locker so that taking a node id and writing the row happen together. The
 * positioned Add then refreshes the route URL and raises OnNodeAdded, which the constructor wires
 * to the node cache logic so that a cache update and queue notice follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.MediatR;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic
        : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        private readonly CategoryRelationLogic categoryRelationLogic;
        private readonly InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly TemplatePartialRelationLogic templatePartialRelationLogic;
        private readonly ArticleAuditRecordLogic articleAuditRecordLogic;
        private readonly ContentAuditRecordLogic contentAuditRecordLogic;
        private readonly PhotoAuditRecordLogic photoAuditRecordLogic;
        private readonly VideoAuditRecordLogic videoAuditRecordLogic;
        private readonly PublicInformationAuditRecordLogic publicInformationAuditRecordLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
        private readonly ILogProvider logProvider;

        private readonly NodeInformationPermission nodeInformationPermission;

        private readonly NodePermissionLogic nodePermissionLogic;
        private readonly KnowledgeRepositoryHelper knowledgeRepositoryHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IUserProvider userProvider;
        private readonly AuditProcessLogic auditProcessLogic;

        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;

        private readonly ILogger<NodeLogic> logger;

        private readonly IMediator mediator;

        private readonly ISiteProvider siteProvider;
        private readonly IManagerProvider managerProvider;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly SiteLogicHelper siteLogicHelper;
        private readonly RabbitMQHelper rabbitMqHelper;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;

        /// <summary>
        /// Request-filtering cache helpers for node permissions, node IP limits and content IP
        /// limits, one helper per cached model type.
        /// </summary>
        private readonly RequestFilteringCacheHelper<NodePermissionCache> nodePermissionCacheHelper;
        private readonly RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper;
        private readonly RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper;

        /// <summary>
        /// Built in the constructor from the injected factory with the Database implementation
        /// type, not received directly.
        /// </summary>
        private readonly DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProvider indexInstructionProvider;
        private readonly ArchiveAuditRecordLogic archiveAuditRecordLogic;
        private readonly NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic;
        private readonly NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic;

        /// <summary>
        /// Stores the injected services, creates the index instruction provider, and subscribes the
        /// node cache logic to the five node events; the base class receives only the repository.
        /// </summary>
        public NodeLogic(NodeRepository repository, NodeCacheLogic nodeCacheLogic, CategoryRelationLogic categoryRelationLogic,
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, TemplatePartialRelationLogic templatePartialRelationLogic,
            AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic, NodePermissionSetLogic nodePermissionSetLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            ILogProvider logProvider, NodeInformationPermission nodeInformationPermission, NodePermissionLogic nodePermissionLogic,
            KnowledgeRepositoryHelper knowledgeRepositoryHelper, ISiteProvider siteProvider, IManagerProvider managerProvider, IUrlCacheKeyProvider urlCacheKeyProvider,
            SiteLogicHelper siteLogicHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IUserProvider userProvider, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, ILogger<NodeLogic> logger, IServiceProvider serviceProvider, IMediator mediator, RabbitMQHelper rabbitMqHelper, IServiceScopeFactory serviceScopeFactory, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, RequestFilteringCacheHelper<NodePermissionCache> nodePermissionCacheHelper, RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper, RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory
            , ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic, PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic, PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, AuditProcessStepLogic auditProcessStepLogic, AuditProcessLogic auditProcessLogic, ArchiveAuditRecordLogic archiveAuditRecordLogic, NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic, NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic) : base(repository)
        {
            this.articleAuditRecordLogic = articleAuditRecordLogic;
            this.contentAuditRecordLogic = contentAuditRecordLogic;
            this.photoAuditRecordLogic = photoAuditRecordLogic;
            this.videoAuditRecordLogic = videoAuditRecordLogic;
            this.publicInformationAuditRecordLogic = publicInformationAuditRecordLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.auditProcessLogic = auditProcessLogic;

            this.categoryRelationLogic = categoryRelationLogic;
            this.interfaceAllowDesignatedSiteRelationLogic = interfaceAllowDesignatedSiteRelationLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.templatePartialRelationLogic = templatePartialRelationLogic;
            this.administratorLogic = administratorLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            this.logProvider = logProvider;
            this.nodeInformationPermission = nodeInformationPermission;
            this.nodePermissionLogic = nodePermissionLogic;
            this.knowledgeRepositoryHelper = knowledgeRepositoryHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.userProvider = userProvider;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.logger = logger;
            this.mediator = mediator;
            this.siteProvider = siteProvider;
            this.managerProvider = managerProvider;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.siteLogicHelper = siteLogicHelper;
            // Added, batch-added, modified and imported nodes all route to UpdateAndNoticeMQ,
            // while deletions route to DeleteAndNoticeMQ; the positioned Add below raises
            // OnNodeAdded with the node's SiteId.
            OnNodeAdded += nodeCacheLogic.UpdateAndNoticeMQ;
            OnNodeBatchAdded += nodeCacheLogic.UpdateAndNoticeMQ;
            OnNodeModifyed += nodeCacheLogic.UpdateAndNoticeMQ;
            OnNodeDeleteed += nodeCacheLogic.DeleteAndNoticeMQ;
            OnNodeImported += nodeCacheLogic.UpdateAndNoticeMQ;
            this.rabbitMqHelper = rabbitMqHelper;
            this.serviceScopeFactory = serviceScopeFactory;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;

            this.nodePermissionCacheHelper = nodePermissionCacheHelper;
            this.nodeIPLimitCacheModelHelper = nodeIPLimitCacheModelHelper;
            this.contentIPLimitCacheModelHelper = contentIPLimitCacheModelHelper;
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.archiveAuditRecordLogic = archiveAuditRecordLogic;
            this.nodeExistsPendingAuditCommentLogic = nodeExistsPendingAuditCommentLogic;
            this.nodeExistsPendingAuditLogic = nodeExistsPendingAuditLogic;
        }
        /// <summary>
        /// Subscribers are attached in the constructor, and the null-conditional invoke means
        /// raising an event with no subscribers does nothing.
        /// </summary>
        internal event NodeCacheHandler OnNodeAdded;
        internal event NodeCacheHandler OnNodeBatchAdded;
        internal event NodeCacheHandler OnNodeModifyed;
        internal event NodeCacheHandler OnNodeDeleteed;
        internal event NodeCacheHandler OnNodeImported;

        /// <summary>
        /// Returns the node together with all of its ancestors in the same site, plus every node
        /// whose reference relation points at nodeId. The ancestor test uses inclusive bounds (Left
        /// at or below and Right at or above the node's own), so the node itself matches. Example:
        /// for a node at 4..5 under a root at 1..10, both the root and the node match. A
        /// referencing node that is also an ancestor appears once, since a single query combines
        /// both tests.
        /// </summary>
        public IList<Node> GetAffectedNodes(int nodeId)
        {
            var node = GetEntity(x => x.NodeId == nodeId);
            // Collects the ids of nodes whose reference relation targets nodeId; the next query
            // uses this list as a Contains test.
            var referenceNodes = nodeReferenceRelationLogic.GetAll().Where(x => x.ReferenceNodeId == nodeId).Select(x => x.NodeId).ToList();

            return GetMany(x => (x.Left <= node.Left && x.Right >= node.Right && node.SiteId == x.SiteId) || referenceNodes.Contains(x.NodeId)).ToList();
        }

        /// <summary>
        /// 获取节点名称的详细
        /// </summary>
        public string GetParentNodeName(Node node)
        {
            //获取上级名称
            var parentNode = GetParentNode(node.NodeId);
            // The level directory is preferred; the single parent fetched above is used only when
            // the directory is null or empty.
            var nodeLevelDirectory = GetNodeLevelDirectory(node);
            var parentNodeNameSb = new System.Text.StringBuilder();

            // The prefix comes from the current request's site, not from node.SiteId; if that site
            // is not found, the null name concatenates as empty and the prefix is just " >> ".
            var result = siteLogic.GetEntity(SiteContext.Current.SiteId)?.SiteName + " >> ";

            if (nodeLevelDirectory != null && nodeLevelDirectory.Any())
            {
                // Each directory entry is appended with a separator, so directory entries News and
                // Local on site Main for node Sports yield "Main >> News >> Local >> Sports".
                nodeLevelDirectory.ForEach(x => parentNodeNameSb.Append(x.NodeName + " >> "));
                result += parentNodeNameSb.ToString();
            }
            else if (parentNode != null)
            {
                parentNodeNameSb.Append(parentNode.NodeName + " >> ");
                result += parentNodeNameSb.ToString();
            }

            // The node's own name always closes the path, with no trailing separator.
            result += node.NodeName;

            return result;
        }

        /// <summary>
        /// 获取节点的父节点
        /// </summary>
        /// <param name="nodeId"> 节点Id </param>
        public override IEnumerable<Node> GetParentNodes(int nodeId)
        {
            // Returns strict ancestors only, because bounds are compared with < and >, so the node
            // itself is excluded. Ordering by Right ascending puts the nearest parent first and
            // the root last, since Right grows as an enclosing node lies further out. A missing
            // node gives null rather than an empty sequence.
            var node = GetEntity(n => n.NodeId == nodeId);
            if (node != null)
                return GetMany(n => n.Left < node.Left && n.Right > node.Right && n.SiteId == node.SiteId).OrderBy(n => n.Right);
            else
                return null;
        }
        /// <summary>
        /// Returns all descendants at every depth, not just direct children, by taking nodes in the
        /// same site whose bounds lie strictly inside this node's bounds.
        /// </summary>
        public override IEnumerable<Node> GetChildrenNodes(int nodeId)
        {
            var node = GetEntity(n => n.NodeId == nodeId);
            return GetMany(model => model.Left > node.Left && model.Right < node.Right && model.SiteId == node.SiteId);
        }

        /// <summary>
        /// 判断节点是否为叶子节点
        /// </summary>
        public bool IsLeafNode(int nodeId)
        {
            var node = GetEntity(n => n.NodeId == nodeId);
            // A missing id counts as not a leaf.
            if (node == null)
            {
                return false;
            }
            // A node is a leaf when no node in its site has bounds strictly inside its own; for
            // example, bounds 4..5 can enclose nothing.
            return !Exists(model => model.Left > node.Left && model.Right < node.Right && model.SiteId == node.SiteId);
        }

        /// <summary>
        /// Takes the site's next node id, checks it against the id limit, clears SourceNodeId and
        /// inserts, all under Locker, so concurrent adds cannot claim the same id between
        /// generating it and inserting.
        /// </summary>
        public override void Add(int? parentId, int? addType, int? limitLevel, int superordinateId, Node entity)
        {
            lock (Locker)
            {
                entity.NodeId = GetCurrentCreateId(entity.SiteId);
                CheckNodeIdLimit(entity);
                entity.SourceNodeId = null;
                base.Add(parentId, addType, limitLevel, superordinateId, entity);
                // The route URL is computed from an untracked reload of the saved node, so it
                // works from the row as stored after the base insert rather than from the passed
                // entity.
                UpdateNodeRouteUrl(GetEntityAsNoTracking(x => x.NodeId == entity.NodeId));
                // Raised inside the lock after the route URL update, passing the node's site id to
                // the subscribed cache handler.
                OnNodeAdded?.Invoke(entity.SiteId);
            }
        }

        /// <summary>
        /// Applies the same id assignment, limit check and SourceNodeId reset as the positioned
        /// overload, but neither updates the route URL nor raises OnNodeAdded.
        /// </summary>
        public override void Add(Node entity)
        {

            lock (Locker)
            {
                entity.NodeId = GetCurrentCreateId(entity.SiteId);
                CheckNodeIdLimit(entity);
                entity.SourceNodeId = null;
                base.Add(entity);
            }
        }

        /// <summary>
        /// Returns the content mold's name for the node, or an empty string when the node is
        /// missing or has no MoldId.
        /// </summary>
        public string GetNodeMoldName(int nodeId)
        {
            var node = GetEntity(x => x.NodeId == nodeId);
            if (node != null && node.MoldId.HasValue)
            {
                var contentMold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId);
                return contentMold.MoldName;
            }
            return string.Empty;
        }


        /// <summary>
        /// 在管理后台引用节点页面获取树形节点数据
        /// </summary>
        public IEnumerable<ViewModel.ExternalTreeParentNode> GetReferenceNodeTreeByMoldId(string moldType)
        {
            var parentNodes = new List<ViewModel.ExternalTreeParentNode>();

            var enableSiteIds = siteLogic.GetMany(s => s.Enable).Select(s => s.SiteId).ToList();  // 获取所有启用的站点Ids

            var nodeGroups = GetAll().Where(n => enableSiteIds.Contains(n.SiteId)).GroupBy(n => n.SiteId);  // 根据站点Id对节点分组

            // Only enabled sites that own at least one node form a group, so a site with no nodes
            // gets neither node entries nor a site top-level entry. Each group is turned into tree
            // entries by SetReferenceNodeTreeParentNodes with the requested mold type.
            foreach (var nodeGroup in nodeGroups)
            {
                var items = SetReferenceNodeTreeParentNodes(nodeGroup, moldType);
                parentNodes.AddRange(items);
            }

            //含有节点的站点Ids
            var selectedNodeIds = nodeGroups.Select(n => n.Key);
            //添加站点顶级分类
            parentNodes.AddRange(GetSiteTreeParentNodes(selectedNodeIds));

            // The combined node entries and site top-level entries are filtered by
            // GetEnableTreeParentNodes before returning.
            return GetEnableTreeParentNodes(parentNodes);
        }

        /// <summary>
        /// 管理后台获得树型数据
        /// </summary>
        public IEnumerable<TreeParentNode> GetTreeListItemsByParentId(int parentId)
        {
            // Builds from every node of every site, with NodeName as text and NodeId as value,
            // passing a predicate that matches the node whose id equals parentId.
            return GetAll().BuildTreeParentList(m => m.NodeName, m => m.NodeId, m => m.NodeId == parentId);
        }


        /// <summary>
        /// Finds the direct parent as the enclosing-or-equal node exactly one level shallower. The
        /// site filter uses the current request's site rather than node.SiteId, and a null node
        /// gives null.
        /// </summary>
        public Node GetParentNodeByNode(Node node)
        {
            if (node == null)
            {
                return null;
            }

            return GetEntity(n => n.Left <= node.Left && n.Right >= node.Right && n.Depth == node.Depth - 1 && n.SiteId == SiteContext.Current.SiteId);
        }

        public IEnumerable<TreeParentNode> GetTreeListItemsByParentId(int parentId, int treeDepth)
        {
            // A treeDepth of 0 means no depth limit and delegates to the single-argument overload,
            // which applies no site or depth filter.
            if (treeDepth == 0)
            {
                return GetTreeListItemsByParentId(parentId);
            }
            // Starts from an always-true predicate so that conditions can be combined with And.
            Expression<Func<Node, bool>> predicateNode = x => true;
            if (parentId > 0)
            {
                var parentNode = GetEntity(parentId);
                // Keeps strict descendants of the parent in its site, down to treeDepth levels
                // below it; for example, a parent at Depth 1 with treeDepth 2 yields nodes at
                // Depth 2 and 3.
                predicateNode = predicateNode.And(x => x.Depth <= parentNode.Depth + treeDepth && x.Left > parentNode.Left && x.Right < parentNode.Right && x.SiteId == parentNode.SiteId);
            }
            else
            {
                // Without a positive parentId, nodes with Depth under 2 are taken from every site,
                // since no SiteId filter is added here.
                predicateNode = predicateNode.And(x => x.Depth < 2);
            }

            return GetMany(predicateNode).BuildTreeParentList(m => m.NodeName, m => m.NodeId, m => m.NodeId == parentId);
        }

        public IEnumerable<TreeParentNode> GetTreeListItemsBySiteId(int siteId, int treeDepth)
        {
            Expression<Func<Node, bool>> predicateNode = x => true;
            // A non-positive siteId falls back to the current request's site; if that is also not
            // positive, no site filter is added and all sites are included.
            siteId = siteId > 0 ? siteId : SiteContext.Current.SiteId;
            if (siteId > 0)
            {
                predicateNode = predicateNode.And(x => x.SiteId == siteId);
            }
            // A positive treeDepth keeps only nodes shallower than it, so treeDepth 2 keeps Depth
            // values below 2; zero or a negative value applies no depth limit.
            if (treeDepth > 0)
            {
                predicateNode = predicateNode.And(x => x.Depth < treeDepth);
            }

            // Unlike the parent-based builders, no selection predicate is passed here.
            return GetMany(predicateNode).BuildTreeParentList(m => m.NodeName, m => m.NodeId);
        }
    }


}
