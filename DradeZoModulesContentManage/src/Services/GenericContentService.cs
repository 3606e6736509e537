/*
 * Serves content entities of one model type T from a cached repository, filtering them by node and
 * approval status for listing pages. The node-scoped list methods share one pattern: they start
 * from an approval-status predicate, and when child nodes are wanted they ask the injected
 * NodeService for every descendant of the node and OR each descendant's id into a predicate, then
 * add the node itself. The combined expression goes to the inherited GetList or GetPagedList with
 * either a sort string or an order-by object. GetModels instead pages the repository directly for
 * a single node and registers the pager.
 */
namespace DradeZo.Modules.ContentManage.Services
{
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.Power;
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;
    using System;
    using System.Linq.Expressions;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Generic content service for one model type; T must be a class implementing IContent, which
    /// supplies the NodeId, Status, Hits, ContentId and time fields the queries filter and sort on.
    /// </summary>
    public class GenericContentService<T> : CachedBaseService<T, ContentManageDbContext>, IMoldService where T : class, IContent
    {
        /// <summary>
        /// Used only to expand a node into its descendants when child nodes are included.
        /// </summary>
        private readonly NodeService nodeService;

        public GenericContentService(GenericCachedRepository<T, ContentManageDbContext> repository, NodeService nodeService,IPowerCache powerCache) : base(repository, powerCache)
        {
            // Taken from the simple CLR name of T, without namespace or generic arguments, so each
            // closed service reports its own model type.
            MoldTypeName = typeof(T).Name;
            this.nodeService = nodeService;
        }

        public string MoldTypeName { get; set; }

        public IContent GetContent(int id)
        {
            // Reads through the repository by key, not through the status filter, so any status of
            // content can be returned here.
            return Repository.Get(id);
        }

        public IEnumerable GetModels(int nodeId, int page, int pageSize)
        {
            IOrderByExpression<T> orderByExpression = new OrderByExpression<T, int>(p => p.ContentId, false);
            // Only the given node is matched here, with no approval filter and no child-node
            // expansion, unlike the other list methods.
            var modelPaged = Repository.GetPagedList(page, pageSize, m => m.NodeId == nodeId, orderByExpression);
            // The paged result is registered with the pager helper and then returned as-is, so the
            // caller and the pager see the same page.
            PagerHelper.RegisterPager(modelPaged);
            return modelPaged;
        }

        public IEnumerable GetHots(int outputCount, int nodeId, bool isIncludeChildNode)
        {
            // Starting from a true predicate lets the approval check be ANDed on without a special
            // first case.
            Expression<Func<T, bool>> getNotRecyled = PredicateBuilder.True<T>().And(m => m.Status == Status.Approve);
            IEnumerable<T> list;
            // Starts from a false predicate so that each ORed node id only widens the match; left
            // unchanged it matches nothing, which is why the parent node is ORed in separately
            // below.
            Expression<Func<T, bool>> contentNodeIdCondition = PredicateBuilder.False<T>();
            if (isIncludeChildNode)
            {
                GetChildNodeIdCondition(nodeId, ref contentNodeIdCondition);
                // For node 5 with descendants 8 and 9, the filter becomes Status == Approve AND
                // ((false OR NodeId == 8 OR NodeId == 9) OR NodeId == 5).
                list = GetList(outputCount, getNotRecyled.And(contentNodeIdCondition.Or(m => m.NodeId == nodeId)), "Hits desc");
            }
            else
            {
                list = GetList(outputCount, getNotRecyled.And(m => m.NodeId == nodeId), "Hits desc");
            }
            return list;
        }

        public IEnumerable GetHots(int outputCount, int page, int nodeId, bool isIncludeChildNode)
        {
            IOrderByExpression<T> orderByExpression = new OrderByExpression<T, int>(p => p.Hits, true);
            Expression<Func<T, bool>> getNotRecyled = PredicateBuilder.True<T>().And(m => m.Status == Status.Approve);
            Expression<Func<T, bool>> nodeCondition = PredicateBuilder.False<T>();
            if (isIncludeChildNode)
            {
                GetChildNodeIdCondition(nodeId, ref nodeCondition);
                return GetPagedList(outputCount, getNotRecyled.And(nodeCondition.Or(m => m.NodeId == nodeId)), orderByExpression);
            }
            return GetPagedList(outputCount, getNotRecyled.And(m => m.NodeId == nodeId), orderByExpression);
        }

        public IEnumerable GetNews(int outputCount, int nodeId, bool isIncludeChildNode)
        {
            Expression<Func<T, bool>> getNotRecyled = PredicateBuilder.True<T>().And(m => m.Status == Status.Approve);
            Expression<Func<T, bool>> contentNodeIdCondition = PredicateBuilder.False<T>();
            if (isIncludeChildNode)
            {
                GetChildNodeIdCondition(nodeId, ref contentNodeIdCondition);
                return GetList(outputCount, getNotRecyled.And(contentNodeIdCondition.Or(m => m.NodeId == nodeId)), "CreateTime desc");
            }
            return GetList(outputCount, getNotRecyled.And(m => m.NodeId == nodeId), "CreateTime desc");
        }

        public IEnumerable GetNews(int outputCount, int page, int nodeId, bool isIncludeChildNode)
        {
            IOrderByExpression<T> orderByExpression = new OrderByExpression<T, DateTime>(p => p.PublishTime, true);
            // Delegates to the order-by overload, so it keeps the same approval and node
            // filtering.
            return GetList(outputCount, page, nodeId, isIncludeChildNode, orderByExpression);
        }

        public IEnumerable GetList(int outputCount, int page, int nodeId, bool isIncludeChildNode, IOrderByExpression<T> sortExpression)
        {
            Expression<Func<T, bool>> getNotRecyled = PredicateBuilder.True<T>().And(m => m.Status == Status.Approve);
            Expression<Func<T, bool>> contentNodeIdCondition = PredicateBuilder.False<T>();
            if (isIncludeChildNode)
            {
                GetChildNodeIdCondition(nodeId, ref contentNodeIdCondition);
                return GetPagedList(outputCount, getNotRecyled.And(contentNodeIdCondition.Or(m => m.NodeId == nodeId)), sortExpression);
            }
            return GetPagedList(outputCount, getNotRecyled.And(m => m.NodeId == nodeId), sortExpression);
        }

        public IEnumerable GetList(int outputCount, int page, int nodeId, bool isIncludeChildNode, string sortExpression)
        {
            // Passes a true predicate as the extra condition so the full overload behaves as if no
            // caller filter were given.
            return GetList(outputCount, page, nodeId, isIncludeChildNode, PredicateBuilder.True<T>(), sortExpression);
        }

        public IEnumerable GetList(int outputCount, int page, int nodeId, bool isIncludeChildNode, Expression<Func<T, bool>> where, string sortExpression)
        {
            // The caller's condition is ANDed with approval, so unapproved content is excluded
            // even if the caller's predicate would match it.
            Expression<Func<T, bool>> getNotRecyled = where.And(m => m.Status == Status.Approve);
            Expression<Func<T, bool>> contentNodeIdCondition = PredicateBuilder.False<T>();
            if (isIncludeChildNode)
            {
                GetChildNodeIdCondition(nodeId, ref contentNodeIdCondition);
                return GetPagedList(outputCount, getNotRecyled.And(contentNodeIdCondition.Or(m => m.NodeId == nodeId)), sortExpression);
            }
            return GetPagedList(outputCount, getNotRecyled.And(m => m.NodeId == nodeId), sortExpression);
        }

        public IEnumerable<T> GetList(int outputCount, int page, Expression<Func<T, bool>> where, string sortExpression)
        {
            // No node filtering here; only the caller's predicate plus the approval check apply.
            Expression<Func<T, bool>> getNotRecyled = where.And(m => m.Status == Status.Approve);
            return GetPagedList(outputCount, getNotRecyled, sortExpression);
        }

        //递归获取所有子级节点Id
        private void GetChildNodeIdCondition(int parentId, ref Expression<Func<T, bool>> expression)
        {
            var parentNode = nodeService.GetEntity(parentId);
            // Descendants are resolved from the node entity, so the parent must be looked up
            // first.
            var childNodeList = nodeService.GetAllChildNodeList(parentNode);
            foreach (var childNode in childNodeList)
            {
                // Copied into a fresh local on each pass so every lambda captures its own node id.
                var childNodeId = childNode.NodeId;
                // Each child adds one equality term, so the expression grows with the number of
                // descendants.
                expression = expression.Or(m => m.NodeId == childNodeId);
            }
        }
    }
}
