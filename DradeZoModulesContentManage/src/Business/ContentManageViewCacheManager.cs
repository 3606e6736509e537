/*
 * Caches front-end content lists in IPowerCache under keys built from the query parameters. A
 * ViewCacheDictionary records which node ids each key belongs to. GetCacheByParams builds the key,
 * registers it against its nodes when it is not yet cached, and then fetches the list or creates
 * it. Clearing by node removes the keys of that node and of every node its change affects, and
 * ClearAllCache removes every recorded key. Captured values in a where-expression become part of
 * the key, so queries that differ only in a closure variable get separate entries.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    public partial class ContentManageViewCacheManager
    {
        /// <summary>
        /// The record of which keys belong to which node ids; clearing depends on it to know which
        /// cache entries to remove.
        /// </summary>
        private readonly ViewCacheDictionary viewCaches;
        private readonly IPowerCache powerCache;

        public ContentManageViewCacheManager(IPowerCache powerCache)
        {
            this.viewCaches = new ViewCacheDictionary();
            this.powerCache = powerCache;
        }

        public void ClearViewCachesByNodeIds(IEnumerable<int> nodeIds, Func<int, IList<Node>> getAffectedNodes)
        {
            foreach (var nodeId in nodeIds)
            {
                ClearViewCachesByNodeId(nodeId, getAffectedNodes);
            }
        }

        public void ClearViewCachesByNodeId(int nodeId, Func<int, IList<Node>> getAffectedNodes)
        {
            // The node's caches go with those of every node its change affects.
            var nodeIds = getAffectedNodes(nodeId).Select(x => x.NodeId).Append(nodeId).Distinct();
            foreach (var cacheName in viewCaches.GetCacheNameByNodeIds(nodeIds))
            {
                powerCache.Remove(cacheName);
            }
        }

        public IList<T> GetCacheByParams<T>(string methodName, IList<Node> nodes, int count, bool includeChildNodes, bool initExtendContent, string orderBy, System.Linq.Expressions.Expression<Func<T, bool>> @where, bool useSimpleModelList, Func<IList<Node>, int, bool, bool, string, System.Linq.Expressions.Expression<Func<T, bool>>, bool, IList<T>> getContents)
        {
            var nodeIds = nodes.Select(x => x.NodeId);
            var cacheName = BuildCacheName(methodName, nodeIds, count, includeChildNodes, initExtendContent, orderBy, DescribeWhere(where), useSimpleModelList);
            // The key is registered only when absent, so repeated hits don't add it to the
            // dictionary again.
            if (!powerCache.Contains(cacheName))
            {
                viewCaches.AppendCache(nodeIds, cacheName);
            }
            return powerCache.GetOrCreate(cacheName, () => getContents(nodes, count, includeChildNodes, initExtendContent, orderBy, where, useSimpleModelList));
        }

        internal void ClearAllCache()
        {
            var cacheNames = viewCaches.GetAllCacheNames();
            // The names are taken before Clear empties the dictionary, so the loop below still has
            // them.
            viewCaches.Clear();
            foreach (var cacheName in cacheNames)
            {
                powerCache.Remove(cacheName);
            }
        }

        private string BuildCacheName(string methodName, IEnumerable<int> nodeIds, int count, bool includeChildNodes, bool initExtendContent, string orderBy, string where, bool useSimpleModelList = true)
        {
            var nodeIdsStr = string.Join(",", nodeIds);
            // Example: GetList, nodes 3 and 5, count 10, no child nodes, extend content on,
            // orderBy Sort, no where, simple list gives
            // Power::Front::GetList_3,5_10_False_True_Sort__True.
            return string.Format("Power::Front::{0}_{1}_{2}_{3}_{4}_{5}_{6}_{7}", methodName, nodeIdsStr, count, includeChildNodes, initExtendContent, orderBy, where, useSimpleModelList);
        }

        private static string DescribeWhere(System.Linq.Expressions.Expression where)
        {
            if (where == null)
            {
                return null;
            }
            var writer = new CapturedValueWriter();
            var rewritten = writer.Visit(where);
            // The rewritten expression prints captured values as constants, and the raw values
            // follow it; a filter x => x.Id == id with id 7 ends in |7.
            return rewritten + "|" + string.Join("|", writer.Values);
        }

        private sealed class CapturedValueWriter : System.Linq.Expressions.ExpressionVisitor
        {
            public readonly List<string> Values = new List<string>();

            /// <summary>
            /// Only member accesses on a non-null constant are evaluated, which is how captured
            /// closure variables appear. Their values are recorded in visiting order, and a
            /// collection such as a list of 1 and 2 is recorded as 1,2 rather than its type name.
            /// The access is replaced by a constant so the printed expression shows the value.
            /// </summary>
            protected override System.Linq.Expressions.Expression VisitMember(System.Linq.Expressions.MemberExpression node)
            {
                var visited = (System.Linq.Expressions.MemberExpression)base.VisitMember(node);
                if (!(visited.Expression is System.Linq.Expressions.ConstantExpression constant) || constant.Value == null)
                {
                    return visited;
                }
                var value = visited.Member is FieldInfo field ? field.GetValue(constant.Value) : ((PropertyInfo)visited.Member).GetValue(constant.Value);
                Values.Add(value is IEnumerable enumerable && !(value is string) ? string.Join(",", enumerable.Cast<object>()) : Convert.ToString(value));
                return System.Linq.Expressions.Expression.Constant(value, node.Type);
            }
        }


    }
}
