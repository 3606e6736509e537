/*
 * Helpers for the generic content service that turn a node's ordering settings and a dictionary of
 * dynamic list parameters into query ordering, a paging flag, a link-target flag and a cache key
 * for list data. The two sort builders return a new ordered query, or null when no ordering could
 * be built. AnalyzeLinkBlankTarget rewrites the dictionary in place, and the cache key is built
 * from whatever the dictionary holds at that moment. Normalizing entries first therefore changes
 * the key produced: a bool value is appended as "True" or "False" rather than the raw input text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 栏目内容基础服务类
    /// </summary>
    /// <typeparam name="T">栏目内容模型类型</typeparam>
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        #region 按栏目排序方式相关查询

        /// <summary>
        /// 按栏目排序方式相关查询
        /// </summary>
        /// <param name="selector">基础查询</param>
        /// <param name="node">指定栏目</param>
        /// <param name="priorityOrderByPublishDate">优先排序日期</param>
        /// <returns></returns>
        private IQueryable<T> AnalyzeSortByNode(IQueryable<T> selector, Node node, bool priorityOrderByPublishDate)
        {
            // A missing node yields null, the same result as an unrecognized order type, so null
            // means that no node-based ordering was built.
            if (node == null)
            {
                return null;
            }

            // Priority always sorts descending. When priorityOrderByPublishDate is true,
            // PublishTime descending is put in front of Priority, so newer items come first
            // whatever their priority.
            switch (node.ContentOrderType)
            {
                case OrderType.Hits:
                    // For example, with the flag false, items with Priority 2 come before items
                    // with Priority 1, and items of equal priority are ordered by Hits, highest
                    // first.
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenByDescending(x => x.Hits)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenByDescending(x => x.Hits);
                case OrderType.HitsAndPublishTime:
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenByDescending(x => x.Hits).ThenByDescending(x => x.PublishTime)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenByDescending(x => x.Hits).ThenByDescending(x => x.PublishTime);
                case OrderType.IdAsc:
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenBy(x => x.ContentId)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenBy(x => x.ContentId);
                case OrderType.IdDesc:
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenByDescending(x => x.ContentId)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenByDescending(x => x.ContentId);
                case OrderType.PublishTimeAsc:
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenBy(x => x.PublishTime)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenBy(x => x.PublishTime);
                case OrderType.PublishTimeDesc:
                    return !priorityOrderByPublishDate ? selector.OrderByDescending(x => x.Priority).ThenByDescending(x => x.PublishTime)
                        : selector.OrderByDescending(x => x.PublishTime).ThenByDescending(x => x.Priority).ThenByDescending(x => x.PublishTime);
            }

            // Any OrderType value not handled above falls through to null.
            return null;
        }

        #endregion

        #region 按动态参数排序方式相关查询

        /// <summary>
        /// 按动态参数排序方式相关查询
        /// </summary>
        /// <param name="parameterDictionary">动态参数</param>
        /// <param name="selector">基础查询</param>
        private IQueryable<T> AnalyzeSortByDynamicParameter(Dictionary<string, object> parameterDictionary, IQueryable<T> selector)
        {
            // Keys are looked up by the exact lowercase names shown, so whether differently cased
            // keys match depends on the dictionary's comparer.
            if (parameterDictionary.ContainsKey("sort"))
            {
                var sort = parameterDictionary["sort"].ToString();
                string sortOrder = null;
                if (parameterDictionary.ContainsKey("sortorder"))
                {
                    sortOrder = parameterDictionary["sortorder"].ToString();
                }
                // Both "sort" and "sortorder" must be present and non-blank, otherwise no ordering
                // is built; a missing "sortorder" leaves sortOrder null, which takes this branch.
                if (string.IsNullOrEmpty(sort.Trim()) || string.IsNullOrEmpty(sortOrder?.Trim()))
                {
                    return null;
                }

                // Example: sort "hits asc, contentid" with sortorder "desc" gives fields hits and
                // contentid. Hits takes "desc" from sortorder, which wins over its inline "asc".
                // Contentid has no sortorder entry and no inline direction, so it defaults to
                // "desc".
                var sortArray = sort.Split(',').Select(x => x.Trim()).ToArray();
                var sortOrderArray = sortOrder?.Split(',').Select(x => x.Trim()).ToArray();
                if (sortArray.Any())
                {
                    bool ret = false;
                    var type = typeof(T);
                    var queryType = typeof(Queryable);
                    for (int i = 0; i < sortArray.Length; i++)
                    {
                        string fieldName = string.Empty, curSortOrder = string.Empty;
                        // Splitting on a single space means "hits  asc" with two spaces yields an
                        // empty second part, which is not "asc" and so sorts descending.
                        var tempArray = sortArray[i].Split(' ');
                        if (tempArray != null)
                        {
                            fieldName = tempArray[0];
                        }
                        // A sortorder entry at the same position takes precedence; the inline
                        // direction or the "desc" default is used only when sortorder has fewer
                        // entries than sort.
                        if (sortOrderArray != null && i < sortOrderArray.Length)
                        {
                            curSortOrder = sortOrderArray[i];
                        }
                        else
                        {
                            if (tempArray != null)
                            {
                                if (tempArray.Length > 1)
                                {
                                    curSortOrder = tempArray[1];
                                }
                                else
                                {
                                    curSortOrder = "desc";
                                }
                            }
                            else
                            {
                                curSortOrder = "desc";
                            }
                        }

                        // Property names match case-insensitively among public instance
                        // properties. Unknown names are skipped, and if none match, ret stays
                        // false and null is returned.
                        var property = type.GetProperty(fieldName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
                        if (property == null)
                        {
                            continue;
                        }
                        var propertyType = property.PropertyType;
                        // Builds the key selector x => x.Field as an expression tree so the query
                        // provider can translate it rather than run it in memory.
                        var paramX = Expression.Parameter(type, "x");
                        var memberX = Expression.Property(paramX, fieldName);
                        var expr = Expression.Lambda(memberX, paramX);
                        var methodName = "OrderByDescending";
                        // Only the first matched field starts a new ordering. Later fields are
                        // chained with ThenBy so that earlier keys keep precedence.
                        if (!ret)
                        {
                            methodName = "OrderByDescending";
                            // Only the exact text "asc" in any case gives ascending order; every
                            // other value, including empty, gives descending.
                            if (curSortOrder.ToLower() == "asc")
                            {
                                methodName = "OrderBy";
                            }
                        }
                        else
                        {
                            methodName = "ThenByDescending";
                            if (curSortOrder.ToLower() == "asc")
                            {
                                methodName = "ThenBy";
                            }
                        }
                        // Calls the generic Queryable method by name with T and the property's own
                        // type as type arguments, so keys of any property type work; Quote wraps
                        // the lambda as the expression argument these methods expect.
                        var resultExp = Expression.Call(queryType, methodName, new Type[] { type, propertyType }, selector.Expression, Expression.Quote(expr));

                        // Replacing selector lets the next field chain onto this ordering.
                        selector = selector.Provider.CreateQuery<T>(resultExp);
                        ret = true;
                    }

                    if (ret)
                    {
                        return selector;
                    }
                }
            }
            return null;
        }

        #endregion

        #region 动态参数相关查询

        /// <summary>
        /// 动态参数相关查询
        /// </summary>
        /// <param name="parameterDictionary">动态参数</param>
        /// <param name="dataSet">数据集</param>
        private void AnalyzeExtendContent(Dictionary<string, object> parameterDictionary, IEnumerable<T> dataSet)
        {
            // Nothing happens for an empty data set or when "extendfield" is absent.
            if (dataSet.Any())
            {
                if (parameterDictionary.ContainsKey("extendfield"))
                {
                    var needExtend = false;
                    // A value that does not parse as a boolean leaves needExtend false; "true" in
                    // any case parses as true.
                    bool.TryParse(parameterDictionary["extendfield"].ToString(), out needExtend);
                    if (needExtend)
                    {
                        InitListExtendContent(dataSet);
                    }
                }
            }
        }

        /// <summary>
        /// 为列表内容初始化扩展内容
        /// </summary>
        /// <param name="dataSet">数据集</param>
        private IEnumerable<T> InitListExtendContent(IEnumerable<T> dataSet)
        {
            // Each item costs two lookups: its node by NodeId, then the content mold by that
            // node's MoldId.
            foreach (var data in dataSet)
            {
                var itemNode = nodeService.GetEntity(n => n.NodeId == data.NodeId);
                var contentMold = contentMoldService.GetEntity(n => n.MoldId == itemNode.MoldId);
            }

            return dataSet;
        }

        #endregion

        #region 分页相关查询

        /// <summary>
        /// 分页相关查询
        /// </summary>
        /// <param name="parameterDictionary">动态参数</param>
        private bool AnalyzePaging(Dictionary<string, object> parameterDictionary)
        {
            bool needPaging = false;
            if (parameterDictionary.ContainsKey("paging"))
            {
                // A missing "paging" key, or a value that does not parse as a boolean, gives
                // false.
                bool.TryParse(parameterDictionary["paging"].ToString(), out needPaging);
            }

            return needPaging;
        }

        #endregion

        #region 转向目标相关查询
        /// <summary>
        /// 转向目标相关查询
        /// </summary>
        /// <param name="parameterDictionary">动态参数</param>
        /// <param name="node">当前栏目</param>
        private void AnalyzeLinkBlankTarget(Dictionary<string, object> parameterDictionary, Node node)
        {
            // With no node there is no default to supply, so the dictionary is left untouched.
            if (node == null)
            {
                return;
            }

            if (!parameterDictionary.ContainsKey("linkblanktarget"))
            {
                // An absent entry is filled from the node's ContentOpenInNewTarget setting.
                parameterDictionary.Add("linkblanktarget", node.ContentOpenInNewTarget);
            }
            else
            {
                // An empty value is treated like an absent one and takes the node's setting.
                if (string.IsNullOrEmpty(parameterDictionary["linkblanktarget"].ToString()))
                {
                    parameterDictionary["linkblanktarget"] = node.ContentOpenInNewTarget;
                }
                else
                {
                    bool target;
                    // Any other value is stored as a parsed bool; text that is not a boolean, such
                    // as "1", becomes false rather than falling back to the node setting.
                    bool.TryParse(parameterDictionary["linkblanktarget"].ToString(), out target);
                    parameterDictionary["linkblanktarget"] = target;
                }
            }
        }

        #endregion

        #region 审核意见相关查询
        /// <summary>
        /// 获取内容审核意见列表
        /// </summary>
        /// <param name="list">审核意见列表</param>
        /// <returns></returns>
        private List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(IEnumerable<IContentNotApproveOpinion> list)
        {
            var resultList = new List<ContentNotApproveOpinionViewModel>();
            foreach (var m in list)
            {
                var opinionViewModel = new ContentNotApproveOpinionViewModel();
                opinionViewModel.NotApproveOpinion = m.NotApproveOpinion;
                // Each opinion's Administrator must be populated, since the view model takes the
                // administrator's NickName from it.
                opinionViewModel.AdministratorName = m.Administrator.NickName;
                opinionViewModel.NotApproveTime = m.NotApproveTime;
                resultList.Add(opinionViewModel);
            }
            return resultList;
        }
        #endregion

        /// <summary>
        /// Builds the key as ListDataCacheKey plus the view name, followed by "::key_value" for
        /// each entry in the dictionary's enumeration order. For example, view "List" with node = a
        /// Node whose NodeId is 5 and paging = true gives the prefix followed by
        /// "List::node_5::paging_True".
        /// </summary>
        private string GetContentDataListCacheKey(string partialViewName, Dictionary<string, object> parameterDictionary)
        {
            StringBuilder cacheKey = new StringBuilder();
            cacheKey.Append(ListDataCacheKey);
            cacheKey.Append(partialViewName);

            foreach (var kv in parameterDictionary)
            {
                cacheKey.Append("::");
                cacheKey.Append(kv.Key);
                cacheKey.Append("_");
                // The "node" key matches in any case; a Node with a positive id contributes only
                // its NodeId, so the same node always produces the same key text.
                if (kv.Key.Equals("node", StringComparison.CurrentCultureIgnoreCase))
                {
                    var node = parameterDictionary[kv.Key];
                    if (node is Node)
                    {
                        var nodeId = (node as Node).NodeId;
                        if (nodeId > 0)
                        {
                            cacheKey.Append(nodeId);
                            continue;
                        }
                    }
                }
                // Every other value, including a Node whose NodeId is zero or negative, is
                // appended as its ToString() text.
                cacheKey.Append(parameterDictionary[kv.Key]);
            }
            return cacheKey.ToString();
        }
    }
}
