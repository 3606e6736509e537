/*
 * Serves content items of type T for the front end: it increments a view counter, finds an item's
 * neighbours within its node, runs full-text lookups of related items, and builds content lists
 * either from node identifiers or from a dictionary of tag parameters. The tag-parameter GetList
 * starts from every content row that may be shown on the front end and passes it through a fixed
 * chain of Analyze steps. Each step may return a narrower query or null, and null leaves the
 * current query as it was. The result is then paged or trimmed, its node references are swapped
 * in, it is materialised, and extension fields are filled in. ConvertToSimpleModelList is the one
 * point where every list is materialised, and subclasses can override it.
 */
using DradeZo.Foundation.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Business;
using AutoMapper;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Power;
using Microsoft.EntityFrameworkCore;
using MySql.EntityFrameworkCore.Extensions;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using System.Collections.Concurrent;
using DradeZo.Foundation.MediatR;
using MediatR;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 描 述：内容模块_基础服务
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>>
        where T : class, IContent, new()
    {
        /// <summary>
        /// 更新指定ID内容的点击数
        /// </summary>
        /// <param name="id"></param>
        public void UpdateHits(int id, DeviceType deviceType)
        {
            // Adds one to WeiXinHits for the row with this ContentId, whatever the deviceType. The
            // table name comes from the EF model metadata for T, and the SQL differs only in
            // quoting: MySQL leaves names bare, Dm quotes the table, and Oracle quotes the table
            // and both columns.
            if (Repository.DbContext.Database.IsMySql())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
#pragma warning disable CA2100 // 查看 SQL 查询是否存在安全漏洞
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE {tableName} set WeiXinHits=WeiXinHits+1 where ContentId={id}");
#pragma warning restore CA2100 // 查看 SQL 查询是否存在安全漏洞
            }
            else if (Repository.DbContext.Database.IsDm())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
#pragma warning disable CA2100 // 查看 SQL 查询是否存在安全漏洞
   //dm 替换为双引号
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE \"{tableName}\" set WeiXinHits=WeiXinHits+1 where ContentId={id}");
#pragma warning restore CA2100 // 查看 SQL 查询是否存在安全漏洞
            }
            else if (Repository.DbContext.Database.IsOracle())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
#pragma warning disable CA2100 // 查看 SQL 查询是否存在安全漏洞
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE \"{tableName}\" set \"WeiXinHits\"=\"WeiXinHits\"+1 where \"ContentId\"={id}");

#pragma warning restore CA2100 // 查看 SQL 查询是否存在安全漏洞
            }
            else
            {
                // Other providers get the same increment through the Update extension on the
                // filtered DbSet, built from an expression rather than raw SQL.
                Repository.DbSet.Where(x => x.ContentId == id)
                                .Update(x => new T() { WeiXinHits = x.WeiXinHits + 1 });
            }
            ;
        }

        /// <summary>
        /// 获取当前ID信息的前一属性值
        /// </summary>
        /// <returns></returns>
        public T Prev(T model, bool? priorityOrderByPublishDate = false)
        {
            // PrevAndNext always returns exactly two slots, previous then next, so Prev reads
            // index 0 and Next reads index 1.
            return PrevAndNext(model, priorityOrderByPublishDate, isPrevOrNext: true)[0];
        }

        /// <summary>
        /// 获取当前ID信息的下一属性值
        /// </summary>
        /// <returns></returns>
        public T Next(T model, bool? priorityOrderByPublishDate = false)
        {
            return PrevAndNext(model, priorityOrderByPublishDate, isPrevOrNext: false)[1];
        }

#pragma warning disable IDE1006 // 命名样式
        public virtual List<T> PrevAndNext(T model, bool? priorityOrderByPublishDate = false, bool? isPrevOrNext = default(bool?))
#pragma warning restore IDE1006 // 命名样式
        {

            // A missing model or NodeId still yields the two-slot list, so that callers indexing
            // [0] or [1] get null rather than an exception.
            if (model == null || !model.NodeId.HasValue)
            {
                return new List<T>() { default(T), default(T) };
            }

            var node = nodeService.GetEntity(n => n.NodeId == model.NodeId);
            if (node == null)
            {
                return new List<T>() { default(T), default(T) };
            }
            var query = new List<T>();
            // SQL Server and Dm share the GetTempContents path, and every other provider goes
            // through GetTempContentsForOtherSql. Either way the rows carry the neighbour ids that
            // are read below.
            if (Repository.DbContext.Database.IsSqlServer() || Repository.DbContext.Database.IsDm())//dm会自动执行sqlserver语句
            {
                query = GetTempContents(node, model.ContentId, priorityOrderByPublishDate, isPrevOrNext);
            }
            else
            {
                query = GetTempContentsForOtherSql(node, model.ContentId, priorityOrderByPublishDate, isPrevOrNext);
            }


            // These start as fresh instances. If no id is found they keep their default ContentId,
            // and the checks at the end turn them into null.
            var prev = new T();
            var next = new T();

            if (query != null && query.Any())
            {
                #region 传入快速版
                // The first row with a positive ExternalSourceContentId supplies the previous
                // item's id. That row is then looked up by ContentId in the same list; if it is
                // absent, FirstOrDefault gives null.
                var prevContentId = query.Where(x => x.ExternalSourceContentId.HasValue && x.ExternalSourceContentId > 0)?.FirstOrDefault()?.ExternalSourceContentId;
                if (prevContentId.HasValue && prevContentId > 0)
                {
                    prev = query.Where(x => x.ContentId == prevContentId).FirstOrDefault();
                }

                // The next item's id is taken in the same way from the first row with a positive
                // SourceId. The comparison is false when the id is null, so next keeps its empty
                // instance.
                var nextContentId = query.Where(x => x.SourceId > 0)?.FirstOrDefault()?.SourceId;
                if (nextContentId > 0)
                {
                    next = query.Where(x => x.ContentId == nextContentId).FirstOrDefault();
                }
                #endregion

            }

            // An untouched placeholder has ContentId 0, so both placeholders are reported as null.
            // For example, with no row having ExternalSourceContentId > 0, prev stays new T() and
            // becomes null here.
            if (prev?.ContentId == 0) { prev = null; }
            if (next?.ContentId == 0) { next = null; }
            return new List<T>() { prev, next };
        }


        /// <summary>
        /// The list is ordered by Priority descending, and extension content is not loaded.
        /// </summary>
        public IEnumerable<T> GetPrioritizedList(int count, IList<Node> nodes, bool includeChildNodes) => GetList(nodes, count, includeChildNodes, false, "Priority desc");

        /// <summary>
        /// Only approved items of the site are returned, newest PublishTime first, with Node
        /// included because the filter reads Node.SiteId.
        /// </summary>
        public IEnumerable<T> GetNewBySiteId(int count, int siteId) => GetList(count, x => x.Node.SiteId == siteId && x.Status == Status.Approve, "PublishTime desc", x => x.Node).ToList();

        /// <summary>
        /// Same filter as GetNewBySiteId, ordered by Hits descending.
        /// </summary>
        public IEnumerable<T> GetHotBySiteId(int count, int siteId) => GetList(count, x => x.Node.SiteId == siteId && x.Status == Status.Approve, "Hits desc", x => x.Node).ToList();
        /// <summary>
        /// 全文检索（相关的内信息）
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IndexContentModel> GetFullTextSearch(T model, int count, IEnumerable<int> excludeIds, string order = null)
        {
            if (model != null)
            {
                // The index calls the publish date "Datetime", so a request for PublishTime in any
                // letter case is renamed before the search.
                if ((!string.IsNullOrEmpty(order)) && (order.Equals("PublishTime", StringComparison.CurrentCultureIgnoreCase)))
                {
                    order = "Datetime";
                }
                //设置当前的模型ID
                var node = nodeService.GetEntity(n => n.NodeId == model.NodeId);
                // The mold's MoldType name chooses which index to search, using the model's
                // Keyword within the current site and leaving out excludeIds.
                var mold = contentMoldService.GetEntity(n => n.MoldId == node.MoldId);
                return indexManage.FuzzySearchContentIndexByMoldName(model.Keyword, SiteContext.Current.SiteId, null, mold.MoldType.ToString(), count, excludeIds, order);
            }
            return null;
        }


        public IEnumerable<T> GetList(string nodeIdentifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", bool useCachedData = true, Expression<Func<T, bool>> where = null, bool useSimpleModelList = true)
        {
            // When no node matches the identifiers, the method returns null rather than an empty
            // list.
            var tempNodes = GetNodesByNodeIdentifiers(nodeIdentifier, siteId).ToList();

            if (!tempNodes.Any())
            {
                return null;
            }

            // count may be replaced by a page size derived from the first matched node.
            count = GetPageCount(count, tempNodes.FirstOrDefault());

            // IndexOf(',') < 1 is true when there is no comma or only a leading one, so this
            // branch handles a single identifier. A node that others reference is then listed
            // through GetReferenceList instead of the general query.
            if ((nodeIdentifier.IndexOf(',') < 1))
            {
                var node = tempNodes.FirstOrDefault();
                if ((node != null) && (node.NodeReferenceCount > 0))
                {
                    return GetReferenceList(node, count, includeChildNodes, initExtendContent, orderBy, useCachedData, where);
                }
            }

            return GetList(tempNodes, count, includeChildNodes, initExtendContent, orderBy, useCachedData, where, useSimpleModelList);
        }


        #region 根据标签属性获取列表
        /// <summary>
        /// 根据标签参数获取列表数据
        /// </summary>
        /// <param name="partialViewName">部分视图名称</param>
        /// <param name="parameterDictionary">标签参数</param>
        /// <returns></returns>
        public IEnumerable<T> GetList(string partialViewName, Dictionary<string, object> parameterDictionary,int cacheMinutes=0, bool useSimpleModelList = true)
        {
            //判断是否需要读取扩展字段,如果需要读取扩展字段
            if (
                parameterDictionary.ContainsKey("contentlength")||
                (parameterDictionary.ContainsKey("topiccontentlength")
                && Convert.ToInt32(parameterDictionary["topiccontentlength"]) > 0))
            {
                
                    // A content-length parameter means body text is needed, so the full model is
                    // kept instead of the simple one.
                    useSimpleModelList = false; 
                
            }
            // Results are cached only for unpaged lists with a positive cacheMinutes; paged lists
            // are always rebuilt. The key combines the view name and the parameters.
            if ((!AnalyzePaging(parameterDictionary))&& (cacheMinutes > 0))
            {
                var cacheKey = GetContentDataListCacheKey(partialViewName, parameterDictionary);
                return powerCache.GetOrCreate(cacheKey, () => GetList(parameterDictionary,useSimpleModelList), cacheMinutes);
            }
            return GetList(parameterDictionary, useSimpleModelList);
        }

        /// <summary>
        /// 根据标签参数获取列表数据
        /// </summary>
        /// <param name="parameterDictionary">标签参数</param>
        /// <returns></returns>
        public IEnumerable<T> GetList(Dictionary<string, object> parameterDictionary, bool  useSimpleModelList  = true)
        {
            //初始化数据集
            IQueryable<T> contentList = Repository.DbSet;

            //过滤状态条件数据并根据总权限验证数据
            contentList = contentList.Where(ContentStatusHelper<T>.GetShowOnFrontExpression());

            //判断站点ID状态
            List<Int32> siteIdList = AnalyzeSite(parameterDictionary);
            //获取是否有节点ID
            Node node = null;
            // AnalyzeNode fills node, hasNodeId and nodes by reference. Later steps (link target,
            // sort, count, extension fields) read node, so this step must run before them.
            Boolean hasNodeId = false;
            List<Node> nodes = new List<Node>();
            var tempContentList = AnalyzeNode(parameterDictionary, contentList, siteIdList, ref node, ref hasNodeId, ref nodes);
            if (tempContentList != null)
            {
                contentList = tempContentList;
            }

            //获取查询条件过来只显示有邀请部门的内容
            GlobalDepartment dispatchDepartment;
            var tempContent = AnalyzeDispatchDepartment(parameterDictionary, contentList, siteIdList, out dispatchDepartment);
            if (tempContent != null)
            {
                contentList = tempContent;
            }

            //发布信息
            var tempPublishContentList = AnalyzePushData(parameterDictionary, contentList);
            if (tempPublishContentList != null)
            {
                contentList = tempPublishContentList;
            }

            // This step only applies a link-target setting and does not change the query.
            AnalyzeLinkBlankTarget(parameterDictionary, node);//如果设置外部链接打开方式

            //获取指定专题ID
            var tempSpecialContentList = AnalyzeSpecial(parameterDictionary, contentList, siteIdList);
            if (tempSpecialContentList != null)
            {
                contentList = tempSpecialContentList;
            }
            //获取指定专栏ID
            var tempSpecialSectionContentList = AnalyzeSpecialSection(parameterDictionary, contentList, siteIdList);
            if (tempSpecialSectionContentList != null)
            {
                contentList = tempSpecialSectionContentList;
            }
            //获取指定标签名称
            var tempTagContentList = AnalyzeTag(parameterDictionary, contentList, siteIdList);
            if (tempTagContentList != null)
            {
                contentList = tempTagContentList;
            }

            //查询日期联动
            var tempDateContentList = AnalyzeDateRange(parameterDictionary, contentList);
            if (tempDateContentList != null)
            {
                contentList = tempDateContentList;
            }

            //查询附加选项
            var tempQueryConditionContentList = AppendQueryCondition(parameterDictionary, contentList);
            if (tempQueryConditionContentList != null)
            {
                contentList = tempQueryConditionContentList;
            }

            //生成排序数据集
            var tempSortContentList = AnalyzeSort(parameterDictionary, node, contentList);
            // Sorting comes after every filter so that it orders the final set. For paged lists it
            // is applied a second time below.
            if (tempSortContentList != null)
            {
                contentList = tempSortContentList;
            }

            //分页数据对象
            IEnumerable<T> contents;

            var pagingFlag = AnalyzePaging(parameterDictionary);
            if (pagingFlag)
            {
                // Here AnalyzeCount gives the page size, while pageLength is the total row count.
                // For example, 45 matching rows with a page size of 10 give five pages, and
                // pageIndex picks one of them.
                var count = AnalyzeCount(parameterDictionary, node);
                var pageIndex = GetPageIndex();
                var pageLength = contentList.Count();
                var isMySql= Repository.DbContext.Database.IsMySql();
                // The page list receives both the base DbSet and the filtered query, together with
                // the provider flag, and exposes the rows of the current page as QueryableDateSet.
                var datas = new ContentManagePageList<T>(Repository.DbSet,contentList, pageIndex, count, pageLength,isMySql);
                if (pageLength > 0)
                {
                    //先获取需要显示的数据集，再排序
                    var sqlDatas = AnalyzeSort(parameterDictionary, node, datas.QueryableDateSet);
                 

                    datas.QueryableDateSet = sqlDatas ?? datas.QueryableDateSet;
                    // Subset holds the materialised rows of the page, simple or full according to
                    // useSimpleModelList.
                    datas.Subset = useSimpleModelList?ConvertToSimpleModelList(datas.QueryableDateSet).ToList(): datas.QueryableDateSet.ToList();//将获取的数据库数据转换到指定的.NET构架类中



                }
                //压栈页码信息
                PagerHelper.RegisterPager(datas);
                contents = datas;
            }
            else
            {
                //生成统计数据集
                var tempCountContentList = AnalyzeCount(parameterDictionary, node, contentList);
                if (tempCountContentList != null)
                {
                    contentList = tempCountContentList;
                }
                contents = contentList;
            }
            //如果有节点包含属性是否包括子节点则替换内容模型节点
            if (hasNodeId && nodes.Count > 0)
            {
                // The reference maps of all referencing nodes are merged into one dictionary keyed
                // by int. If a key occurs twice, the node seen later wins.
                Dictionary<int,Node> referenceRelationList = new Dictionary<int,Node>();
                var nodeReferenceRelationService = this.NodeReferenceRelationService;
                foreach (var itemNode in nodes)
                {
                    if (itemNode.NodeReferenceCount > 0)
                    {
                        var where = nodeReferenceRelationService.GetNodeReferenceRelation(itemNode);
                        if (where != null)
                        {
                            foreach (var item in where)
                            {
                                referenceRelationList[item.Key] = item.Value;
                            }
                        }
                    }
                }
                // Items found through node references are given the mapped nodes before they are
                // returned.
                contents = ReplaceDataNode(contents, referenceRelationList);
            }

            //生成简洁的内容数据集
            var simpleContents = useSimpleModelList ? ConvertToSimpleModelList(contents.AsQueryable()) : contents.ToList();
            //当设置读取扩展字段时读取扩展模型
            if (simpleContents.Any() && node !=null&&node.MoldId.HasValue)
            {
                // Extension fields are loaded only when there are results and a node with a
                // MoldId. The field definitions of that mold are read once and then applied to
                // each item's ExtendContent.
                var tempExtendField = this.ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                AnalyzeExtendContent(parameterDictionary, simpleContents);//分析读取扩展字段
                foreach (var rContent in simpleContents)
                {
                    rContent.ExtendContentObject.InitExtendContent(tempExtendField, rContent.ExtendContent);
                }
            }
            return simpleContents;
        }
        #endregion



        /// <summary>
        /// The base version runs the query with ToList. Because the method is virtual, subclasses
        /// can project to a lighter model, and both the paged and unpaged paths call it.
        /// </summary>
        public virtual IEnumerable<T> ConvertToSimpleModelList(IQueryable<T> list)
        {

            return list.ToList();
        }
    }
}
