/*
 * Builds LINQ filters and lists of approved content for a node tree, with optional caching,
 * reference-node inclusion, department-scoped keyword search, and paging and sort helpers. GetList
 * either calls GetContents directly or passes it to contentManageViewCacheManager as the delegate
 * that produces the list for a given set of parameters. GetContents combines the per-node
 * expressions, the caller's filter and an Approve status check, then fetches the rows. It can also
 * load extended content and remap nodes through the reference relations.
 * GetReferenceNodeIdsExpression chooses its filter by node depth, and GetReferenceList reuses it
 * together with the same cache key.
 */
namespace DradeZo.Modules.ContentManage.Services
{
    using Data;
    using Foundation.Data;
    using Foundation.Web;
    using Common.Models;
    using Common.Services;
    using Models;
    using Microsoft.AspNetCore.Routing;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Business;
    using Foundation.Compatible;

    /// <summary>
    /// 内容管理基本操作公共类
    /// </summary>
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        /// <summary>
		/// 得到制定<see cref="Node"/>及其子节点的表达式
		/// </summary>
		public Expression<Func<T, bool>> GetReferenceNodeIdsExpression(Node node, bool includeChildNodes = true, bool includeReferenceNodes = false)
        {
            // Stays null when node is null, or when includeChildNodes is false and no reference
            // ids were found.
            Expression<Func<T, bool>> expression = null;
            List<int> nodeIds = new List<int>();
            if (node != null)
            {
                List<int> referenceNodeId = new List<int>();
                // Reference ids are queried only when requested and the node reports a positive
                // NodeReferenceCount, so other calls skip this database read.
                if (includeReferenceNodes && node.NodeReferenceCount > 0)
                {
                    List<Models.NodeReferenceRelation> nodeReferenceRelation = Repository.DbContext.NodeReferenceRelations.Where(pi => pi.NodeId == node.NodeId).ToList();
                    referenceNodeId = nodeReferenceRelation.Select(pi => pi.ReferenceNodeId).ToList();
                }
                if (includeChildNodes)
                {
                    // Depth picks the matching column: depth 0 matches RootNodeID, depth 1 matches
                    // MasterNodeID, and deeper nodes match an explicit id list.
                    if (node.Depth == 0)
                    {
                        //根节点
                        expression = p => p.RootNodeID == node.NodeId;
                        if (referenceNodeId.Any())
                        {
                            // Or widens the root filter so that content filed directly under any
                            // referenced node also matches.
                            expression = expression.Or(p => referenceNodeId.Contains(p.NodeId.Value));
                        }
                    }
                    else if (node.Depth == 1)
                    {
                        //栏目
                        expression = p => p.MasterNodeID == node.NodeId;
                        if (referenceNodeId.Any())
                        {
                            expression = expression.Or(p => referenceNodeId.Contains(p.NodeId.Value));
                        }
                    }
                    else
                    {
                        //子节点
                        List<int> childNodeIds = nodeService.GetReferenceNodeIds(node, includeChildNodes, includeReferenceNodes);
                        // For depth 2 and below, ids come from nodeService.GetReferenceNodeIds
                        // with both flags, so the referenceNodeId list built above is not used in
                        // this branch.
                        nodeIds = nodeIds.Concat(childNodeIds).ToList();
                        expression = p => nodeIds.Contains(p.NodeId.Value);
                    }
                }
                else
                {
                    //仅当前节点
                    if (referenceNodeId.Any())
                    {
                        // With includeChildNodes false, only reference node ids are matched, and
                        // the node's own id is not added to this filter.
                        expression = p => referenceNodeId.Contains(p.NodeId.Value);
                    }
                }
            }
            return expression;
        }

        /// <summary>
        /// 标签使用简单列表
        /// </summary>
        protected virtual IQueryable<T> GetSelectorByTagNames(List<string> tagNames, IQueryable<T> selector, List<int> siteIds)
        {
            // Returns the selector unchanged and ignores tagNames and siteIds; overriding types
            // can narrow it.
            return selector;
        }

        /// <summary>
        /// 参数节点列表得到指定数条件下的列表
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="count">数量 0为默认值</param>
        /// <param name="includeChildNodes">是否包括子节点</param>
        /// <param name="initExtendContent">是否查询扩展内容</param>
        /// <param name="orderBy">排序方式，为空时使用节点中的排序方式</param>
        /// <param name="cached">是否启用缓存</param>
        /// <param name="where">其它条件</param>
        /// <param name="useSimpleModelList">是否使用简单返回模型</param>
        protected IEnumerable<T> GetList(IList<Node> nodes, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", bool cached = true, Expression<Func<T, bool>> where = null, bool useSimpleModelList = true)
        {
            // With cached false, results are built fresh on each call through GetContents.
            if (!cached)
            {
                return GetContents(nodes, count, includeChildNodes, initExtendContent, orderBy, where, useSimpleModelList);
            }
            else
            {
                // The fixed key string and every parameter, including the where expression, go to
                // the cache manager, and GetContents is passed as the delegate that produces the
                // list.
                return contentManageViewCacheManager.GetCacheByParams<T>(
                    "ContentBaseService::GetList", nodes, count, includeChildNodes, initExtendContent,
                    orderBy, @where, useSimpleModelList,
                    new Func<IList<Node>, int, bool, bool, string, Expression<Func<T, bool>>, bool, IList<T>>(
                        GetContents));
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        protected IEnumerable<T> GetSearchPagedList(string nodeIdentifier, string keyword, string preTag, string postTag, int count, Expression<Func<T, bool>> where = null, int departmentSiteId = 0, int departmentId = 0)
        {
            #region 转发子站对应数据

            // When only a site id is given, it expands to every department dispatched to that
            // site. A positive departmentId adds an equality filter, so when both are given the
            // site branch is skipped.
            if (departmentSiteId > 0 || departmentId > 0)
            {
                if (departmentSiteId > 0 && departmentId == 0)
                {
                    // Materialized to a list so the Contains in the expression below checks an
                    // in-memory set of ids.
                    List<int> siteDepartmentIds = dispatchDepartmentService.GetMany(d => d.SiteId == departmentSiteId).Select(d => d.DepartmentId).ToList();
                    where = where.And(m => m.DepartmentId.HasValue && siteDepartmentIds.Contains(m.DepartmentId.Value));
                }
                if (departmentId > 0)
                {
                    where = where.And(m => m.DepartmentId.HasValue && m.DepartmentId.Value == departmentId);
                }
            }
            #endregion

            // Delegates to the overload without tags, then passes the results through
            // MarkKeywordHighLight with preTag and postTag and materializes them.
            IEnumerable<T> list = GetSearchPagedList(nodeIdentifier, keyword, count, where);
            return MarkKeywordHighLight(list, keyword, preTag, postTag).ToList();
        }

        private IList<T> GetContents(IList<Node> nodes, int count, bool includeChildNodes, bool initExtendContent, string orderBy, Expression<Func<T, bool>> where, bool useSimpleModelList)
        {
            // An empty node list yields null, not an empty list, and GetList returns that null
            // unchanged.
            if (nodes.Count < 1)
            {
                return null;
            }
            if (string.IsNullOrEmpty(orderBy))
            {
                // The sort comes from the first node's ContentOrderType only, even when several
                // nodes are passed.
                orderBy = GetNodeSortCondition(nodes.First());
            }
            bool btnLoadReferenceContent = false;
            Expression<Func<T, bool>> expression = null;
            // A single node that has references uses the reference expression with children and
            // references forced on, ignoring the caller's includeChildNodes, and sets a flag to
            // remap nodes afterwards.
            if (nodes.Count == 1)
            {
                Node node = nodes.FirstOrDefault();
                if (node.NodeReferenceCount > 0)
                {
                    expression = GetReferenceNodeIdsExpression(node, true, true);
                    btnLoadReferenceContent = true;
                }
                else
                {
                    expression = CreateNodeExpression(node, includeChildNodes);
                }
            }
            else
            {
                // Multiple nodes are joined with Or, seeded with the first node's expression so
                // that Or never starts from null.
                bool isFirst = true;
                foreach (var item in nodes)
                {
                    if (isFirst)
                    {
                        expression = CreateNodeExpression(item, includeChildNodes);
                        isFirst = false;
                    }
                    else
                    {
                        expression = expression.Or(CreateNodeExpression(item, includeChildNodes));
                    }
                }
            }
            // The Approve status check is always applied; a caller's where is kept and ANDed with
            // it.
            if (where == null)
            {
                where = m => m.Status == Status.Approve;
            }
            else
            {
                where = where.And(m => m.Status == Status.Approve);
            }
            where = where.And(expression);
            // count and orderBy go straight to the base GetList; useSimpleModelList decides
            // whether rows pass through ConvertToSimpleModelList.
            var originalResult = useSimpleModelList ? ConvertToSimpleModelList(GetList(count, where, orderBy).AsQueryable()).ToList() : GetList(count, where, orderBy).ToList();
            if (initExtendContent)
            {
                InitListExtendContent(originalResult);
            }
            // Runs only on the single-node reference path, rewriting results with the dictionary
            // that NodeReferenceRelationService returns for that node.
            if (btnLoadReferenceContent)
            {
                Node node = nodes.FirstOrDefault();
                Dictionary<int, Node> dictionary = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                originalResult = ReplaceDataNode(originalResult, dictionary).ToList();
            }
            return originalResult;
        }
        /// <summary>
        /// 获取包括引用节点在内的数据
        /// </summary>
        private IEnumerable<T> GetReferenceList(Node node, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", bool cached = true, Expression<Func<T, bool>> where = null, bool useSimpleModelList = true)
        {
            // Reference nodes are always included here, while includeChildNodes is passed through
            // from the caller.
            Expression<Func<T, bool>> expression = GetReferenceNodeIdsExpression(node, includeChildNodes, true);
            Dictionary<int, Node> dictionary = NodeReferenceRelationService.GetNodeReferenceRelation(node);
            if (where == null)
            {
                where = m => m.Status == Status.Approve;
            }
            else
            {
                where = where.And(m => m.Status == Status.Approve);
            }
            where = where.And(expression);
            IEnumerable<T> result;
            if (!cached)
            {
                result = GetList(count, where, orderBy).ToList();
            }
            else
            {
                // The cached path looks the node up again by NodeId and shares the GetList cache
                // key, so GetContents adds its own Approve and node filters on top of the where
                // built here.
                List<Node> reference = nodeService.GetMany(n => n.NodeId == node.NodeId).ToList();
                result = contentManageViewCacheManager.GetCacheByParams<T>("ContentBaseService::GetList", reference, count, includeChildNodes, initExtendContent, orderBy, @where, useSimpleModelList, new Func<IList<Node>, int, bool, bool, string, Expression<Func<T, bool>>, bool, IList<T>>(GetContents));
            }
            // The null check covers GetContents returning null for an empty node list.
            if (result != null && initExtendContent)
            {
                InitListExtendContent(result);
            }
            // The node remap runs on both the cached and uncached paths.
            result = ReplaceDataNode(result, dictionary).ToList();
            return result;
        }

        private IList<Node> GetNodesByNodeIdentifiers(string nodeIdentifier, int siteId)
        {
            IList<Node> list = new List<Node>();
            if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                // Identifiers are comma separated: for example "news,notice" gives two entries and
                // one Contains query, while a single identifier uses GetEntity. An empty
                // identifier string returns every node of the site.
                string[] array = nodeIdentifier.Split(',');
                if (array.Length > 1)
                {
                    list = nodeService.GetMany(n => array.Contains(n.Identifier) && n.SiteId == siteId).ToList();
                }
                else
                {
                    string identifier = array.FirstOrDefault();
                    Node entity = nodeService.GetEntity(n => identifier == n.Identifier && n.SiteId == siteId);
                    if (entity != null)
                    {
                        list.Add(entity);
                    }
                }
            }
            else
            {
                list = nodeService.GetMany(n => n.SiteId == siteId).ToList();
            }
            return list;
        }

        private int GetPageIndex()
        {
            // The page index is read from the route value pageid, then from the query string under
            // the same key, and defaults to 1.
            const string routeDataKey = "pageid";

            object obj = HttpContextTemp.Current.GetRouteData().Values[routeDataKey];
            if (obj == null && HttpContextTemp.Current.Request.Query.Keys.Contains(routeDataKey))
            {
                obj = HttpRequestBaseExtension.Query(HttpContextTemp.Current.Request, routeDataKey);
            }
            // Convert.ToInt32 turns a value such as "3" into 3; a non-numeric value throws a
            // FormatException.
            return obj != null ? Convert.ToInt32(obj) : 1;
        }

        private int GetPageCount(int count, Node node)
        {
            // An explicit positive count wins, then the node's ContentPageSize, then 10. For
            // example, count 0 with a page size of 20 gives 20.
            if (count > 0)
            {
                return count;
            }
            else if (node != null)
            {
                return node.ContentPageSize;
            }
            return 10;
        }

        private string GetNodeSortCondition(Node node)
        {
            string empty;
            // Maps the node's order type to an orderBy string; both hit-based types sort hits
            // descending, and any unlisted value falls back to newest PublishTime first.
            switch (node.ContentOrderType)
            {
                case OrderType.IdAsc:
                    empty = "ContentId";
                    break;
                case OrderType.IdDesc:
                    empty = "ContentId Desc";
                    break;
                case OrderType.PublishTimeAsc:
                    empty = "PublishTime";
                    break;
                case OrderType.PublishTimeDesc:
                    empty = "PublishTime Desc";
                    break;
                case OrderType.Hits:
                    empty = "Hits Desc";
                    break;
                case OrderType.HitsAndPublishTime:
                    empty = "Hits Desc,PublishTime Desc";
                    break;
                default:
                    empty = "PublishTime Desc";
                    break;
            }
            return empty;
        }
    }
}
