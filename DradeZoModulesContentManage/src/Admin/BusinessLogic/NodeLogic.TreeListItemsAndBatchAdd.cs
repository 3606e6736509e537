/*
 * Builds tree-shaped listings of content nodes, checks contribution rights, adds and deletes nodes
 * in batches, and clears page and file caches after node changes. Subtree queries use the
 * nested-set Left/Right bounds: a node's descendants have Left and Right inside its own pair, and
 * its ancestors enclose that pair. The filtered tree methods combine a keyword, site, mold and
 * extra filter into one expression, fetch the matching nodes, and turn them into view models.
 * Batch adds assign sequential NodeIds under Locker, save once, then raise OnNodeBatchAdded. Cache
 * clearing runs in a background task with its own service scope.
 */
using DradeZo.Foundation.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{

    /// <summary>
    /// 节点业务逻辑
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        #region 得到树形下拉框

        /// <summary>
        /// 得到下级节点以及其本身的列表
        /// </summary>
        /// <param name="node">节点实体</param>
        public IEnumerable<TreeSetNode> GetTreeListItems(Node node)
        {
            // Stays null, and null is returned, when the node has no MoldId or its MoldId is zero
            // or negative.
            IEnumerable<TreeSetNode> tree = null;
            if (node.MoldId.HasValue && node.MoldId.Value > 0)
            {
                // Only nodes whose mold has the same MoldType as this node's mold are listed, so
                // every mold id of that type is gathered first.
                var mold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId.Value);
                var moldIds = contentMoldLogic.GetMany(n => n.MoldType == mold.MoldType).Select(n => n.MoldId).ToList();
                /*所有子节点和自身*/
                tree = GetMany(model => model.Left >= node.Left
                                        && model.Right <= node.Right
                                        && model.MoldId.HasValue && moldIds.Contains(model.MoldId.Value)
                                        && model.SiteId == SiteContext.Current.SiteId)
                    .ToList().BuildTreeSetList(n => n.NodeName, n => n.NodeId);
            }
            // The bounds are inclusive, so the node itself is in the result. For example, with
            // node Left 2 and Right 9, a child at 3/4 and the node at 2/9 both match. Only nodes
            // on the site in SiteContext.Current are kept.
            return tree;
        }
        
        /// <summary>
        /// 符合条件的节点（按 Left 排序）作为树形列表项；checkedSelector 为勾选的节点
        /// </summary>
        public IEnumerable<TreeParentNode> GetTreeListItems(Expression<Func<Node, bool>> where, Func<Node, bool> checkedSelector = null)
        {
            // Sorting by Left lists each node after all of its ancestors, which is nested-set
            // pre-order. checkedSelector is passed on to mark chosen items and may be null.
            return GetMany(where, "Left").ToList().BuildTreeParentList(n => n.NodeName, n => n.NodeId, checkedSelector);
        }

        /// <summary>
        /// 符合搜索参数的节点（按 Left 排序）作为树形列表项
        /// </summary>
        public IEnumerable<TreeParentNode> GetTreeListItems(ISearchParameters searchParameters)
        {
            // The search parameters filter first, and the Left ordering is applied to the results
            // in memory before the tree is built.
            return GetMany(searchParameters).OrderBy(n => n.Left).ToList().BuildTreeParentList(n => n.NodeName, n => n.NodeId);
        }

        /// <summary>
        /// 得到下级节点列表
        /// </summary>
        /// <param name="node">节点实体</param>
        public IEnumerable<TreeSetNode> GetTreeListItemsByNode(Node node)
        {
            // Returns null in the same mold cases as the inclusive overload.
            IEnumerable<TreeSetNode> tree = null;
            if (node.MoldId.HasValue && node.MoldId.Value > 0)
            {
                var mold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId.Value);
                var moldIds = contentMoldLogic.GetMany(n => n.MoldType == mold.MoldType).Select(n => n.MoldId).ToList();
                /*所有子节点*/
                tree = GetMany(model => model.Left > node.Left
                                        && model.Right < node.Right
                                        && model.MoldId.HasValue && moldIds.Contains(model.MoldId.Value)
                                        && model.SiteId == SiteContext.Current.SiteId)
                    .ToList().BuildTreeSetList(n => n.NodeName, n => n.NodeId);
            }
            // The Left and Right bounds are strict, so the node itself is left out. With node 2/9,
            // the child 3/4 matches but 2/9 does not. Mold type and site filtering are the same as
            // in the inclusive overload.
            return tree;
        }

        #endregion

        /// <summary>
        /// 所有栏目节点（管理列表用）
        /// </summary>
        /// <param name="keyValue">关键字</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="moldIds">模型Id</param>
        /// <param name="expression">过滤条件</param>
        /// <param name="isNodeNameIndexUrl">是否是栏目名称IndexUrl</param>
        /// <param name="moldTypeId">分类Id</param>
        /// <param name="isAllNode">是否不限于该站点的栏目（所有站点）</param>
        public IEnumerable<MenuNodeViewModel> GetFilterTreeListItems(string keyValue, int siteId, IEnumerable<int> moldIds = null, Expression<Func<Node, bool>> expression = null, bool isNodeNameIndexUrl = false, int? moldTypeId = null, bool isAllNode = false)
        {
            // Combining the expression, reading the nodes and building the list all run under
            // Locker.
            lock (Locker)
            {
                // With isAllNode the expression gets site 0, and the unscoped GetFilterTreeList
                // overload is used, so nodes from every site can match. Otherwise both the
                // expression and the read are scoped to siteId.
                var expressionOut = GetNodeCombinationExpression(keyValue, isAllNode ? 0 : siteId, moldIds, expression, moldTypeId);
                var nodes = isAllNode ? GetFilterTreeList(expressionOut) : GetFilterTreeList(expressionOut, siteId);
                return BuildTreeNodeNodesList(nodes, isNodeNameIndexUrl);
            }
        }

        /// <summary>
        /// 返回所有站点的栏目节点
        /// <remarks>（栏目引用使用）</remarks>
        /// </summary>
        /// <param name="keyValue">关键字</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="moldIds">模型Id</param>
        /// <param name="expression">过滤条件</param>
        /// <param name="isNodeNameIndexUrl">是否是栏目名称IndexUrl</param>
        public IEnumerable<MenuNodeViewModel> GetKnowledgeRepositoryTreeListItems(string keyValue, int siteId, IEnumerable<int> moldIds, Expression<Func<Node, bool>> expression = null, bool isNodeNameIndexUrl = false)
        {
            lock (Locker)
            {
                // Passes 0 as siteId and reads nodes with the unscoped GetFilterTreeList, so the tree
                // spans all sites. Site names are included in the result.
                var expressionOut = GetNodeCombinationExpression(keyValue, 0, moldIds, expression);
                var nodes = GetFilterTreeList(expressionOut);
                return BuildTreeNodeNodesList(nodes, isNodeNameIndexUrl, true);
            }
        }

        /// <summary>
        /// 根据关键字模糊获取树型列表（选择器中用）
        /// </summary>
        /// <param name="keyValue">关键字</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="moldType">模型类型</param>
        /// <param name="moldIds">模型Id</param>
        /// <param name="expression">过滤条件</param>
        /// <param name="isNodeNameIndexUrl">是否是栏目名称IndexUrl</param>
        /// <param name="isIncludeLimit">是否包含受限栏目</param>
        public IEnumerable<MenuNodeViewModel> GetFilterTreeListItems(string keyValue, int siteId, string moldType, IEnumerable<int> moldIds, Expression<Func<Node, bool>> expression = null, bool isNodeNameIndexUrl = false, bool isIncludeLimit = false)
        {
            // Unlike the overload above, this one takes no lock and is always scoped to siteId.
            // moldType and isIncludeLimit only affect how BuildTreeNodeMenuNodesList shapes the
            // result.
            var expressionOut = GetNodeCombinationExpression(keyValue, siteId, moldIds, expression);
            var nodes = GetFilterTreeList(expressionOut, siteId);
            return BuildTreeNodeMenuNodesList(nodes, moldType, isNodeNameIndexUrl, isIncludeLimit);
        }

        /// <summary>
        /// 判断用户组是否有权限投稿
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns></returns>
        public bool CheckUserGroupSubmission(Node node)
        {
            // The result depends on the node's purview type: None, and any value not listed in the
            // switch, leave the answer false.
            var uid = userProvider.GetCurrentUserId();
            var right = false;
            switch (node.UserGroupContributePurviewType)
            {
                case UserGroupContributePurviewType.None:
                    break;
                case UserGroupContributePurviewType.All:
                    right = true;
                    break;
                case UserGroupContributePurviewType.UserGroup:
                    // The user's group ids are compared with the groups granted ContributePurview
                    // on this node. For example, groups {2,5} against granted {5,9} intersect on
                    // {5}, so the answer is true. Either list being null or empty gives false.
                    var userGroups = userProvider.GetUserGroupIds(uid);
                    var userPurviews = nodeUserGroupPurviewLogic.GetMany(u =>
                        u.NodeId == node.NodeId && u.ContributePurview);
                    if (userGroups != null
                        && userGroups.Any()
                        && userPurviews != null
                        && userPurviews.Any())
                    {
                        var userPurviewIds = userPurviews.Select(x => x.UserGroupId.Value).ToList();
                        var intersect = userGroups.Intersect(userPurviewIds).ToList();

                        right = intersect != null && intersect.Any();
                    }
                    break;
            }

            return right;
        }

        #region 获取投稿权限节点

        /// <summary>
        /// 获取投稿权限节点
        /// </summary>
        /// <returns></returns>
        public List<int> GetContributePurviewNodeIds(int siteId)
        {
            // The result combines two lists: nodes where one of the current user's groups has
            // ContributePurview, and all nodes on siteId whose purview type is All.
            var uid = userProvider.GetCurrentUserId();
            var userGroups = userProvider.GetUserGroupIds(uid);
            // This query has no site filter, so group-granted node ids from any site are included.
            var ids = nodeUserGroupPurviewLogic.GetMany(u => u.UserGroupId.HasValue && userGroups.Contains(u.UserGroupId.Value)
                                                             && u.ContributePurview).Select(x => x.NodeId.Value).ToList();
            var nodesAll = GetMany(x => x.UserGroupContributePurviewType == UserGroupContributePurviewType.All && x.SiteId == siteId)
                .Select(x => x.NodeId).ToList();
            // Duplicates are not removed, so a node found by both queries appears twice.
            ids.AddRange(nodesAll);
            return ids;
        }
        #endregion

        /// <summary>
        /// 返回管理后台展示模板树
        /// </summary>
        /// <param name="siteId">站点Id</param>
        /// <param name="moldIds">模型</param>
        /// <param name="expression">过滤条件</param>
        /// <param name="isNodeNameIndexUrl">是否是栏目名称IndexUrl</param>
        public IEnumerable<MenuNodeViewModel> GetFilterSubNodeListItems(int siteId, IEnumerable<int> moldIds, Expression<Func<Node, bool>> expression = null, bool isNodeNameIndexUrl = false)
        {
            // Passes an empty keyword and reads through GetFilterSubNodeList scoped to siteId.
            var expressionOut = GetNodeCombinationExpression(string.Empty, siteId, moldIds, expression);
            var nodes = GetFilterSubNodeList(expressionOut, siteId);
            return BuildTreeNodeNodesList(nodes, isNodeNameIndexUrl);
        }

        /// <summary>
        /// Adds nodes with consecutive ids taken from GetCurrentCreateId(0). If that returns 100,
        /// three rows get 100, 101 and 102. Holding Locker from reading the start id through the
        /// save stops another caller that locks the same object from handing out the same ids. Each
        /// row has CheckNodeIdLimit applied after its id is set, and its SourceNodeId cleared.
        /// After saving, the route URLs are updated and OnNodeBatchAdded receives the first
        /// entity's SiteId.
        /// </summary>
        public void BatchAdd(IList<Node> entities)
        {
            lock (Locker)
            {
                var nodeId = GetCurrentCreateId(0);
                foreach (var nodeRow in entities)
                {
                    nodeRow.NodeId = nodeId++;
                    CheckNodeIdLimit(nodeRow);
                    nodeRow.SourceNodeId = null;
                }
                // Rows are saved before route URLs are updated and before the event fires. Empty
                // input skips only the event.
                Repository.BatchAdd(entities);
                //将数据保存到数据库
                Repository.DbContext.SaveChanges();
                //更新栏目路由地址
                UpdateNodeRouteUrl(entities);
                //发布栏目批量添加事件
                if (entities.Any())
                {
                    OnNodeBatchAdded?.Invoke(entities.First().SiteId);
                }
            }
        }

        /// <summary>
        /// 复制单个节点增加前加锁处理(关键步骤)
        /// </summary>
        /// <param name="entities">节点实体列表</param>
        public void BatchCreate(IList<Node> entities)
        {
            // With an empty list nothing runs: there is no lock, no save and no event.
            if (entities.Any())
            {
                lock (Locker)
                {
                    // Ids are assigned the same way as in BatchAdd. This path does not call
                    // UpdateNodeRouteUrl, so route URLs are left as the entities carry them.
                    var nodeId = GetCurrentCreateId(0);
                    foreach (var nodeRow in entities)
                    {
                        nodeRow.NodeId = nodeId++;
                        nodeRow.SourceNodeId = null;
                        CheckNodeIdLimit(nodeRow);
                    }
                    Repository.BatchAdd(entities);
                    //将数据保存到数据库
                    Repository.DbContext.SaveChanges();
                    // The event gets the first entity's SiteId, so every entity is taken to be on
                    // the same site.
                    OnNodeBatchAdded?.Invoke(entities.FirstOrDefault().SiteId);
                }
            }
        }

        /// <summary>
        /// 批量导入节点
        /// </summary>
        /// <param name="entities">添加的栏目实体</param>
        /// <param name="includeReference">是否需要处理引用栏目关系</param>
        public void BatchAdd(IList<Node> entities, bool includeReference)
        {
            // Without reference handling, this delegates to the locked batch path. The path below
            // instead adds nodes one at a time through Add, keeping whatever NodeId each one
            // carries, and raises no batch-added event.
            if (!includeReference)
            {
                BatchAdd(entities);
                return;
            }

            foreach (var node in entities)
            {
                if (!string.IsNullOrWhiteSpace(node.NodeReferenceRelation))
                {
                    // Counts the distinct referenced node ids. The second Distinct catches strings
                    // that parse to the same int: "5, 5" splits into "5" and " 5", which are
                    // different strings but both parse to 5, so the count is 1. An empty or
                    // non-numeric segment makes int.Parse throw, which stops the loop partway.
                    node.NodeReferenceCount = node.NodeReferenceRelation.Split(',').Distinct().ToList().ConvertAll(int.Parse).Distinct().ToList().Count();
                }
                else
                {
                    node.NodeReferenceCount = 0;
                }
                node.SourceNodeId = null;
                Add(node);
                // Reference relations are inserted only for Content nodes with a relation string,
                // after Add, so the node row exists first. The cache is cleared after each such
                // insert.
                if (node.NodeType == NodeType.Content && !string.IsNullOrWhiteSpace(node.NodeReferenceRelation))
                {
                    //将备份节点节点引用关系插入
                    nodeReferenceRelationLogic.AddNodeReferenceRelation(node);
                    ClearCache();
                }
            }
        }

        /// <summary>
        /// Category relations for the node are deleted before the node itself. OnNodeDeleteed then
        /// gets the site id, not the node id.
        /// </summary>
        public void DeleteNode(int id, int siteId)
        {
            var logic = categoryRelationLogic;
            logic.BatchDelete(c => c.NodeId == id);
            Repository.DeleteNode(id, siteId);
            //发布栏目删除事件
            OnNodeDeleteed?.Invoke(siteId);
        }
        
        /// <summary>
        /// 复制节点时调用(关键步骤)
        /// </summary>
        /// <param name="id">节点Id</param>
        public void DeleteNodeCacheAlsoAddAgain(int id)
        {
            //发布栏目修改事件
            OnNodeModifyed?.Invoke(id);
        }

        /// <summary>
        /// 从站点导入节点时调用
        /// <remarks>(关键步骤)</remarks>
        /// </summary>
        /// <param name="id">节点Id</param>
        public void AddFromSiteAlsoNoticeMQ(int id)
        {
            //发布栏目导入事件
            OnNodeImported?.Invoke(id);
        }
        #region 清除节点缓存
        /// <summary>
        /// 清除节点所有页面的页面缓存和文件缓存
        /// </summary>
        public void DeleteContentNodeCache(int? nodeId, string departmentUrl = "", bool includeDataBaseOutputCache = true)
        {
            //清除自身、父节点、DepartmentUrl下的节点链接和文件缓存
            //清除引用了自身的节点的缓存
            /*
             异步去清除缓存
             */
            Task.Run(() =>
            {
                // The task builds its own scope and resolves fresh services from it rather than
                // using this instance's fields. The caller's scope may already be disposed when
                // the task runs. The task is not returned, so the caller neither waits for it nor
                // sees its exceptions.
                using var serviceScope = serviceScopeFactory.CreateScope();
                var serviceProvider = serviceScope.ServiceProvider;
                var nodeLogic = serviceProvider.GetService<NodeLogic>();
                var dataBaseOutputCacheProvider = serviceProvider.GetService<IDataBaseOutputCacheProvider>();
                var nodeReferenceRelationLogic = serviceProvider.GetService<NodeReferenceRelationLogic>();
                var urlCacheKeyProvider = serviceProvider.GetService<IUrlCacheKeyProvider>();
                var templatePartialRelationLogic = serviceProvider.GetService<TemplatePartialRelationLogic>();
                bool hasPartial = false;
                // Stays 0 when nodeId is null. The site-level clear below then runs with site 0.
                int siteId = 0;
                if (nodeId.HasValue)
                {
                    //先得到父节点，包括其本身
                    var node = nodeLogic.GetEntityAsNoTracking(nodeId.Value);
                    siteId = node.SiteId;
                    // Selects the node and all its ancestors: any row whose Left/Right pair
                    // encloses the node's pair. For node 4/5, the rows 4/5, 3/6 and 1/10 on the
                    // same site match. Each has its node-level database cache expired when
                    // includeDataBaseOutputCache is set, and its file cache cleared if it has a
                    // route URL.
                    var nodeList = nodeLogic.Repository.DbSet.AsNoTracking().Where(n => n.Left <= node.Left && n.Right >= node.Right && n.SiteId == node.SiteId).ToList();
                    foreach (var item in nodeList)
                    {
                        if (includeDataBaseOutputCache)
                        {
                            dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, item.NodeId);
                        }
                        if (!string.IsNullOrEmpty(item.NodeRouteUrl))
                        {
                            urlCacheKeyProvider.ClearFileCache(item.NodeRouteUrl, item.SiteId);
                        }
                    }
                    //得到引用了本节点的列表
                    var relationList = nodeReferenceRelationLogic.GetMany(x => x.ReferenceNodeId == nodeId);
                    if (relationList.Any())
                    {
                        var referenceNodeIdList = relationList.Select(x => x.NodeId);
                        var referenceNodes = nodeLogic.Repository.DbSet.AsNoTracking().Where(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
                        foreach (var referenceNode in referenceNodes)
                        {
                            if (includeDataBaseOutputCache)
                            {
                                dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, referenceNode.NodeId);
                            }
                            if (!string.IsNullOrEmpty(referenceNode.NodeRouteUrl))
                            {
                                urlCacheKeyProvider.ClearFileCache(referenceNode.NodeRouteUrl, referenceNode.SiteId);
                            }
                            //判断是否包含在全站模板中
                            if (templatePartialRelationLogic.Exists(x =>
                                x.TemplateNodeId == 0 && x.TemplateSiteId == referenceNode.SiteId && x.PartialIdentifier == referenceNode.Identifier && x.PartialModule == PartialModule.ContentManage))
                            {
                                if (includeDataBaseOutputCache)
                                {
                                    dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, referenceNode.SiteId);
                                }
                                urlCacheKeyProvider.ClearFileCache(string.Empty, referenceNode.SiteId);
                            }
                        }
                    }
                    //如果有传入DepartmentUrl
                    if (departmentUrl != string.Empty)
                    {
                        // Clears file caches for the same ancestor chain again, with departmentUrl
                        // prefixed to each route URL.
                        foreach (var childNode in nodeList)
                        {
                            urlCacheKeyProvider.ClearFileCache(departmentUrl + "/" + childNode.NodeRouteUrl, childNode.SiteId);
                        }
                    }
                    //判断是否包含在模板中，包含则清除缓存
                    var relatedTemplates = templatePartialRelationLogic.GetMany(x =>
                        x.PartialIdentifier == node.Identifier && x.PartialModule == PartialModule.ContentManage);
                    // Every template page that includes this node's Identifier as a ContentManage
                    // partial has its node cache expired and its file cache cleared.
                    foreach (var item in relatedTemplates)
                    {
                        if (includeDataBaseOutputCache)
                        {
                            dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndNodeId(PageLevel.Node, item.TemplateNodeId);
                        }
                        urlCacheKeyProvider.ClearFileCache(item.TemplateRouteUrl, item.TemplateSiteId);
                    }
                    var partialIdentifiers = new List<string> { node.Identifier };
                    // Adds the Identifiers of this node's parent nodes, obtained through
                    // GetParentNodes on this instance, so that a site-wide template using any of
                    // them also triggers the site-level clear.
                    partialIdentifiers.AddRange(GetParentNodes(nodeId.Value).Select(n => n.Identifier).Distinct());
                    hasPartial = templatePartialRelationLogic.Exists(x => x.TemplateNodeId == 0 && partialIdentifiers.Contains(x.PartialIdentifier) && x.TemplateSiteId == siteId && x.PartialModule == PartialModule.ContentManage);
                }
                // The site index caches are cleared when no node was given, or when a site-wide
                // template uses this node's or an ancestor's partial.
                if (!nodeId.HasValue || hasPartial)
                {
                    if (includeDataBaseOutputCache)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Index, siteId);
                    }
                    urlCacheKeyProvider.ClearFileCache(string.Empty, siteId);
                }
            });
        }

        #endregion
    }
}
