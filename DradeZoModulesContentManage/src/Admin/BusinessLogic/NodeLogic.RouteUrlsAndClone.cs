/*
 * Part of NodeLogic with three jobs: saving per-administrator node permission relations for the
 * current site, recomputing node route URLs, and cloning a node, optionally with its child list,
 * into other sites. Permission saving first narrows the submitted administrators and relations to
 * this site. It can then delete those administrators' existing rows, and finally batch-creates new
 * rows and clears three permission caches. The route URL methods gather nodes by site, by list or
 * by single node and pass them down the UpdateNodeRouteUrl overloads. Cloning maps nodes into each
 * target site, rewrites their view paths, copies template files and starts a background route URL
 * update for the new nodes.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// Rewrites node permission assignments for the current site. Only nodes of this site and
        /// known administrators reach the delete and create steps below.
        /// </summary>
        public void SaveNodePermissionRelations(NodePermissionRelationsViewModel model)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            var currentSiteNodeIds = GetMany(t => t.SiteId == currentSiteId).Select(n => n.NodeId).ToArray();
            var permissionIds = siteProvider.GetSitePermissionSetIds("ContentManage", "BaseContent", "Manage");
            // Administrators holding the ContentManage/BaseContent/Manage permission set on this
            // site; relation rows with no AdministratorId are dropped.
            var administratorIds = siteProvider.GetSitePermissionSetRelationList(permissionIds, currentSiteId).Where(x => x.AdministratorId.HasValue).Select(x => x.AdministratorId.Value);
            // Allowed administrators are the site's own administrators plus those above, and Union
            // removes duplicates.
            var adminItemIds = managerProvider.GetCurrentSiteAdministrators().Select(x => x.AdministratorId).Union(administratorIds);
            // A null list becomes an empty array, so the delete branch is skipped; e.g. submitted
            // [3, 7, 9] with 7 not allowed leaves [3, 9].
            model.AdministratorIds = model.AdministratorIds?.Where(a => adminItemIds.Contains(a)).ToArray() ?? new int[0];
            // Unlike the administrator list, a null relation list stays null and reaches
            // InitNodePermissionSetRelations as is.
            model.NodePermissionSetRelations = model.NodePermissionSetRelations?.Where(n => currentSiteNodeIds.Contains(n.NodeId)).ToList();
            // Existing rows are read before the deletes below, so these lists still hold rows that
            // are about to be removed.
            var nodePermissionSetRelations = nodePermissionSetRelationLogic.GetMany(n => currentSiteNodeIds.Contains(n.NodeId)).ToList();
            var nodePermissionSetAllRelations = nodePermissionSetAllRelationLogic.GetMany(n => n.SiteId == currentSiteId).ToList();

            // In replace mode (Append false) the chosen administrators' existing rows for this
            // site are deleted first; in append mode nothing is deleted.
            if (!model.Append)
            {
                if (model.AdministratorIds.Any())
                {
                    // Above 2000 site nodes the delete runs in slices of at most 2000 node ids,
                    // keeping each Contains list bounded; e.g. 4500 nodes give Ceiling(4500 /
                    // 2000.0) = 3 deletes of 2000, 2000 and 500 ids.
                    if (currentSiteNodeIds.Count() > 2000)
                    {
                        var nodeList = new List<int>();
                        for (int i = 0; i < Math.Ceiling(currentSiteNodeIds.Count() / 2000D); i++)
                        {
                            nodeList = currentSiteNodeIds.Skip(i * 2000).Take(2000).ToList();
                            nodePermissionSetRelationLogic.BatchDelete(n => nodeList.Contains(n.NodeId) && n.AdministratorId.HasValue && model.AdministratorIds.Contains(n.AdministratorId.Value));
                        }
                    }
                    else
                    {
                        nodePermissionSetRelationLogic.BatchDelete(n => currentSiteNodeIds.Contains(n.NodeId) && n.AdministratorId.HasValue && model.AdministratorIds.Contains(n.AdministratorId.Value));
                    }
                    // Site-wide rows are keyed by SiteId, so one delete covers them whatever the
                    // node count.
                    nodePermissionSetAllRelationLogic.BatchDelete(n => n.SiteId == currentSiteId && n.AdministratorId.HasValue && model.AdministratorIds.Contains(n.AdministratorId.Value));
                }
            }
            // The Init helpers build the rows to insert from the model and the rows read before
            // the delete.
            IList<NodePermissionSetRelation> nodePermissionSetRelationList = InitNodePermissionSetRelations(model, nodePermissionSetRelations);
            IList<NodePermissionSetAllRelation> nodePermissionSetAllRelationsList = InitNodePermissionSetAllRelations(model, nodePermissionSetAllRelations);

            nodePermissionSetRelationLogic.BatchCreate(nodePermissionSetRelationList);
            nodePermissionSetAllRelationLogic.BatchCreate(nodePermissionSetAllRelationsList);
            // All three permission caches are cleared after both inserts, so later reads see the
            // new rows.
            nodePermissionSetRelationLogic.ClearCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            nodePermissionSetLogic.ClearCache();
        }

        /// <summary>
        /// Returns an identifier not used by any node of the target site by appending 1, 2, ... to
        /// the original; e.g. "news" with "news" and "news1" taken gives "news2". The comparison is
        /// exact and case-sensitive, and a free identifier comes back unchanged.
        /// </summary>
        public string SetIdentifier(string nodeIdentifier, int targetSiteId)
        {
            var nodeIdentfierList = GetMany(n => n.SiteId == targetSiteId).Select(c => c.Identifier).ToList();
            int i = 1;
            string identfierNew = nodeIdentifier;
            while (nodeIdentfierList.Any(n => n.Equals(nodeIdentifier)))
            {
                nodeIdentifier = identfierNew + i.ToString();
                i++;
            }

            return nodeIdentifier;
        }

        /// <summary>
        /// Resets a moved node's view paths: list-home, search-list and single-page paths are
        /// always cleared, while list and content paths depend on the mold type.
        /// </summary>
        public void SetMoveNodeViewPath(Node node)
        {
            node.ListHomeViewPath = string.Empty;
            node.SearchListViewPath = string.Empty;
            node.SingleViewPath = string.Empty;

            // Without a MoldId, and for any mold type the switch does not list, ListViewPath and
            // ContentViewPath keep their current values.
            if (node.MoldId.HasValue)
            {
                var entity = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
                switch (entity.MoldType)
                {
                    case MoldType.Content:
                        node.ListViewPath = string.Empty;
                        node.ContentViewPath = string.Empty;
                        break;
                    // Article, Photo and Video molds get fixed shared templates under
                    // _Common/ContentManage; Content, Archive and PublicInformation molds get
                    // empty paths.
                    case MoldType.Article:
                        node.ListViewPath = "_Common/ContentManage/Node/节点列表页-文章.cshtml";
                        node.ContentViewPath = "_Common/ContentManage/Article/内容页-文章.cshtml";
                        break;
                    case MoldType.Photo:
                        node.ListViewPath = "_Common/ContentManage/Node/节点列表页-图片.cshtml";
                        node.ContentViewPath = "_Common/ContentManage/Photo/内容页-图片.cshtml";
                        break;
                    case MoldType.Video:
                        node.ListViewPath = "_Common/ContentManage/Node/节点列表页-视频.cshtml";
                        node.ContentViewPath = "_Common/ContentManage/Video/内容页-视频.cshtml";
                        break;
                    case MoldType.Archive:
                        node.ListViewPath = string.Empty;
                        node.ContentViewPath = string.Empty;
                        break;
                    case MoldType.PublicInformation:
                        node.ListViewPath = string.Empty;
                        node.ContentViewPath = string.Empty;
                        break;
                }
            }
        }

        /// <summary>
        /// Recomputes route URLs for every node of every site. The route-URL indexes on the node
        /// table and six content tables are dropped first and recreated at the end, so the bulk
        /// rewrite runs without them and the same index names can be created again.
        /// </summary>
        public void UpdateAllNodeRouteUrl()
        {
            #region 移除索引

            // All drops go as one SQL Server batch of DROP INDEX name ON table statements with no
            // separators; the create batch below works the same way.
            var indexStr = @"Drop index IX_NodeRouteUrl on PE_ContentManage_Node
                             Drop index IX_ContentRouteUrl on PE_ContentManage_Article
                             Drop index IX_ContentRouteUrl on PE_ContentManage_Photo
                             Drop index IX_ContentRouteUrl on PE_ContentManage_Video
                             Drop index IX_ContentRouteUrl on PE_ContentManage_Content
                             Drop index IX_ContentRouteUrl on PE_ContentManage_PublicInformation
                             Drop index IX_ContentRouteUrl on PE_ContentManage_Archive";
            Repository.DbContext.Database.ExecuteSqlRaw(indexStr);

            #endregion 移除索引

            #region 批量更新节点路由地址

            var sites = siteLogic.GetAll();
            foreach (var site in sites)
            {
                // Each site's nodes are updated separately.
                var nodes = GetMany(x => x.SiteId == site.SiteId).ToArray();
                UpdateNodeRouteUrl(nodes);
            }

            #endregion 批量更新节点路由地址

            #region 创建索引

            var indexStrCreate = @"CREATE INDEX IX_NodeRouteUrl ON PE_ContentManage_Node(NodeRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_Article(ContentRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_Photo(ContentRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_Video(ContentRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_Content(ContentRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_PublicInformation(ContentRouteUrl) CREATE INDEX IX_ContentRouteUrl ON PE_ContentManage_Archive(ContentRouteUrl)";
            Repository.DbContext.Database.ExecuteSqlRaw(indexStrCreate);

            #endregion 创建索引
        }

        /// <summary>
        /// Runs the update synchronously on the caller's thread, then awaits an already completed
        /// task, so the returned task is finished when it comes back.
        /// </summary>
        public async Task AsyncUpdateSiteNodeRouteUrl(int siteId)
        {
            UpdateSiteNodeRouteUrl(siteId);
            await Task.CompletedTask;
        }

        public void UpdateSiteNodeRouteUrl(int siteId)
        {
            // Nodes are read with AsNoTracking, so the context does not track them; a site with no
            // nodes does nothing.
            var nodes = Repository.DbSet.AsNoTracking().Where(x => x.SiteId == siteId).ToList();
            if (nodes != null && nodes.Any())
            {
                UpdateNodeRouteUrl(nodes.ToArray());
            }
        }

        public void UpdateSiteNodeRouteUrl(int siteId, bool isStatic)
        {
            // Same as the one-argument overload but reads nodes through GetMany instead of an
            // untracked query.
            var nodes = GetMany(x => x.SiteId == siteId).ToList();
            UpdateNodeRouteUrl(nodes);
        }

        /// <summary>
        /// Does all the work before returning a completed task; CloneNode wraps it in Task.Run to
        /// move it off the calling thread.
        /// </summary>
        public async Task AsyncUpdateNodeRouteUrl(IList<Node> nodes)
        {
            UpdateNodeRouteUrl(nodes);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Updates each node in turn through the single-node overload.
        /// </summary>
        public void UpdateNodeRouteUrl(IList<Node> nodes)
        {
            foreach (var node in nodes)
            {
                UpdateNodeRouteUrl(node);
            }
        }

        /// <summary>
        /// Runs synchronously, returns nothing and only forwards to UpdateNodeRouteUrl(Node).
        /// </summary>
        public void AsyncUpdateNodeRouteUrl(Node node)
        {
            UpdateNodeRouteUrl(node);
        }

        public void UpdateNodeRouteUrl(Node node)
        {
            // Loads the node's child list straight from the store, bypassing the cache, and passes
            // it on as an array.
            var nodes = GetChildNodeListNoCache(node).ToArray();
            UpdateNodeRouteUrl(nodes);
        }

        public bool CheckPageIdRule(string pageidString)
        {
            // Checks that every {pageid} placeholder sits inside a {?_{pageid}} wrapper. Both
            // patterns match literal text, and each wrapper contains one {pageid}, so equal counts
            // mean no bare one remains; e.g. "list{?_{pageid}}.html" gives 1 and 1, true, while
            // "list_{pageid}.html" gives 0 and 1, false. Text with neither gives true; null makes
            // Regex.Matches throw.
            var regex = new Regex(@"{\?_{pageid}}", RegexOptions.Multiline | RegexOptions.Singleline);
            var wrappedMatches = regex.Matches(pageidString);
            var wrappedCount = wrappedMatches.Count;
            regex = new Regex(@"{pageid}", RegexOptions.Multiline | RegexOptions.Singleline);
            var pageIdMatches = regex.Matches(pageidString);
            var pageIdCount = pageIdMatches.Count;
            if (wrappedCount != pageIdCount)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 克隆站点节点
        /// </summary>
        /// <returns></returns>
        public bool CloneNode(CloneNodeViewModel viewModel, ref string messageTips)
        {
            // Clones the source node, or its child list when IsCloneChildNode is set, into every
            // target site and copies the template files they use. False comes back only for the
            // two validation failures; file copy problems still return true with a warning.
            var fileTips = string.Empty;
            var siteId = SiteContext.Current.SiteId;
            var sourceNode = GetEntity(viewModel.NodeId);
            if (siteId <= 0 || viewModel.TargetSiteIds.Count <= 0)
            {
                messageTips = "站点不存在！";
                return false;
            }
            var cloneNodeList = new List<Node>() { sourceNode };
            if (viewModel.IsCloneChildNode)
            {
                // The child list replaces the one-node list, so whether the source node itself is
                // cloned depends on what GetChildNodeList returns.
                cloneNodeList = GetChildNodeList(viewModel.NodeId).ToList();
            }
            // Without IsCloneChildNode the list always holds one entry, so this check only fires
            // for an empty child list.
            if (cloneNodeList.Count() == 0)
            {
                messageTips = "源站点下没有任何节点。";
                return false;
            }
            // These lists are shared by ref with GetViewPath and then handed to CopyFile; they are
            // recreated after each target so each site copies only its own files.
            var sourceOldViews = new List<string>();
            var sourceNewViews = new List<string>();
            var sourceNewPhoneViews = new List<string>();
            var sourceNewPadViews = new List<string>();

            // Depths become relative to the source node: source depth 2 and a child at depth 4
            // give the clone depth 2, and the source itself 0.
            var sourceRootDepth = sourceNode.Depth;
            Site sourceSite = null;
            List<Node> addNodes = new List<Node>();
            foreach (var targetId in viewModel.TargetSiteIds)
            {
                // Per target site the view cache is cleared, and its existing identifiers and
                // highest NodeId (0 for an empty site) feed GetNewIdentifier and MapperNode.
                siteLogicHelper.ClearSiteViewCache(targetId);
                var nodes = GetMany(c => c.SiteId == targetId).ToList();
                var existsIdentifiers = nodes.Select(n => n.Identifier).ToList();
                var maxNodeId = nodes.Count > 0 ? nodes.Max(c => c.NodeId) : 0;
                // sourceSite is loaded by targetId, so the identifier passed to GetViewPath is the
                // current target site's.
                sourceSite = siteLogic.GetEntity(targetId);
                //cloneNodeList  需要克隆的节点集合
                foreach (var cloneNode in cloneNodeList)
                {
                    Node newNode = MapperNode(cloneNode, maxNodeId, viewModel.IsCloneChildNode);
                    newNode.Identifier = GetNewIdentifier(cloneNode.Identifier, existsIdentifiers);
                    newNode.SiteId = targetId;
                    newNode.Depth = cloneNode.Depth - sourceRootDepth;
                    // All five paths go through GetViewPath even when neither PC nor phone cloning
                    // is on; then the results are discarded and the paths set to null.
                    var contentView = GetViewPath(newNode.ContentViewPath, sourceSite.Identifier, ref sourceOldViews, ref sourceNewViews, ref sourceNewPhoneViews, ref sourceNewPadViews);
                    var listHomeViewPath = GetViewPath(newNode.ListHomeViewPath, sourceSite.Identifier, ref sourceOldViews, ref sourceNewViews, ref sourceNewPhoneViews, ref sourceNewPadViews);
                    var listView = GetViewPath(newNode.ListViewPath, sourceSite.Identifier, ref sourceOldViews, ref sourceNewViews, ref sourceNewPhoneViews, ref sourceNewPadViews);
                    var searchListView = GetViewPath(newNode.SearchListViewPath, sourceSite.Identifier, ref sourceOldViews, ref sourceNewViews, ref sourceNewPhoneViews, ref sourceNewPadViews);
                    var singleView = GetViewPath(newNode.SingleViewPath, sourceSite.Identifier, ref sourceOldViews, ref sourceNewViews, ref sourceNewPhoneViews, ref sourceNewPadViews);

                    if (!viewModel.IsClonePC && !viewModel.IsClonePhone)
                    {
                        newNode.ContentViewPath = null;
                        newNode.ListHomeViewPath = null;
                        newNode.ListViewPath = null;
                        newNode.SearchListViewPath = null;
                        newNode.SingleViewPath = null;
                    }
                    else
                    {
                        newNode.ContentViewPath = contentView;
                        newNode.ListHomeViewPath = listHomeViewPath;
                        newNode.ListViewPath = listView;
                        newNode.SearchListViewPath = searchListView;
                        newNode.SingleViewPath = singleView;
                    }
                    addNodes.Add(newNode);
                }
                // PC views copy into Views; phone cloning copies the same old paths into both
                // Views.Phone and Views.Pad. Any non-empty CopyFile result marks a partial
                // failure.
                if (viewModel.IsClonePC)
                {
                    fileTips += CopyFile(sourceOldViews, sourceNewViews, "Views", "Views"); //复制模板
                }
                if (viewModel.IsClonePhone)
                {
                    fileTips += CopyFile(sourceOldViews, sourceNewPhoneViews, "Views.Phone", "Views.Phone");
                    fileTips += CopyFile(sourceOldViews, sourceNewPadViews, "Views.Pad", "Views.Pad");
                }
                sourceOldViews = new List<string>();
                sourceNewViews = new List<string>();
                sourceNewPhoneViews = new List<string>();
                sourceNewPadViews = new List<string>();
            }
            // New nodes from all target sites are saved in one batch after every target is
            // processed, then the node cache is cleared.
            BatchAdd(addNodes, true);
            ClearCache();
            //更新克隆节点的路由地址
            Task.Run(async () =>
            {
                // Task.Run is not awaited, so the method returns before the cloned nodes' route
                // URLs are written and exceptions there do not reach the caller.
                await AsyncUpdateNodeRouteUrl(addNodes);
            });
            // A non-empty fileTips is logged as an Info entry and reported as success with a
            // warning.
            if (!string.IsNullOrEmpty(fileTips))
            {
                logProvider.AddLog(Foundation.Logging.LogType.Info, "跨站克隆站点节点", fileTips, string.Empty);
                messageTips = "克隆成功，但部分模板和资源文件拷贝出现异常，详情请查看日志文件。";
                return true;
            }
            messageTips = "克隆节点成功";
            return true;
        }
    }
}
