/*
 * Runs a title-keyword search over content records and writes the results back onto the SearchInfo
 * it is given. Search builds one LINQ predicate by chaining conditions with And: the site must be
 * front-enabled, the title must contain the cleaned keyword, and the content must have a
 * front-visible status, followed by optional site, node, scope and time filters. The predicate
 * goes to ContentLogic, either as a page sorted by PublishTime descending or as a capped list.
 * Each result is then mapped to an IndexContentModel with an absolute link and keyword
 * highlighting. The caller reads the results, total, page count and elapsed time from the same
 * SearchInfo object afterwards.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Search;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Infrastructure.FulltextSearch.Analyzer;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 内容搜索提供者
    /// </summary>
    public class ContentNormalSearchProvider : INormalSearchProvider, IInjectedService
    {
        private readonly ILogger<ContentNormalSearchProvider> logger;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly ContentLogic contentLogic;
        private readonly PathHelper pathHelper;
        private readonly IndexManage indexManage;
        private readonly Analyzer analyzer;
        #region 构造函数
        /// <summary>
        /// All dependencies arrive through the constructor and none are null-checked here.
        /// </summary>
        public ContentNormalSearchProvider(SiteLogic siteLogic, NodeLogic nodeLogic,
                                           NodeReferenceRelationLogic nodeReferenceRelationLogic,
                                           ContentLogic contentLogic, PathHelper pathHelper,
                                           ILogger<ContentNormalSearchProvider> logger,
                                           IndexManage indexManage,
                                           Analyzer analyzer)
        {
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.contentLogic = contentLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;
            this.indexManage = indexManage;
            this.analyzer = analyzer;
        }
        #endregion

        #region INormalSearchProvider接口的实现
        /// <summary>
        /// 状态类型（这里的状态类型是相对于内容提供者下属的文章、图片、视频等类型下面的其他中文状态）
        /// </summary>
        public string NormalSearchProviderMoldName => MoldType.Content.ToString();

        /// <summary>
        /// 显示名称
        /// </summary>
        public string NormalSearchProviderDisplayName => "图片提供者";

        /// <summary>
        /// 是否是商用模块
        /// </summary>
        /// <returns></returns>
        public bool IsLicenseModule()
        {
            // Returns true unconditionally for every instance.
            return true;
        }

        /// <summary>
        /// 普通搜索
        /// </summary>
        /// <param name="searchInfo">搜索参数</param>
        /// <param name="contentModelRelation"></param>
        /// <param name="nodeScope"></param>
        public void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope)
        {
            // Every query starts from this condition, and all later filters are ANDed onto it, so
            // content from sites without FrontEnable never appears.
            Expression<Func<Content, bool>> where = x => x.Node.Site.FrontEnable == true;
            bool isExtendSearch = false;
            // Special characters become spaces and the text is lowercased. The cleaned keyword is
            // written back to searchInfo, so the title filter, the highlighting and the caller all
            // see the same text.
            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                //转小写
                searchInfo.Keyword = IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
            }

            // Only a null or empty keyword stops here, and the results on searchInfo are then left
            // untouched. A keyword made only of special characters has already become spaces, so
            // it passes this check.
            if (string.IsNullOrEmpty(searchInfo.Keyword)) return;
            var stopWatch = new Stopwatch();
            //计时
            stopWatch.Start();
            try
            {
                where = where.And(a => a.Title.Contains(searchInfo.Keyword));
                where = where.And(ContentStatusHelper<Content>.GetShowOnFrontExpression());
                // A SiteId of zero or less adds no site restriction.
                if (searchInfo.SiteId > 0)
                {
                    where = where.And(a => a.BelongSiteId == searchInfo.SiteId);
                }
                // NodeIds are strings, so each content NodeId is compared through ToString.
                // Setting isExtendSearch skips the later requirement that NodeId be non-null and
                // non-zero.
                if (searchInfo.NodeIds != null && searchInfo.NodeIds.Any())
                {
                    where = where.And(a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                    isExtendSearch = true;
                }
                //搜索范围
                if (!string.IsNullOrEmpty(contentModelRelation))
                {
                    // In the else branch contentModelRelation is parsed as comma-separated site
                    // ids, and nodeScope as comma-separated node ids. A non-numeric entry makes
                    // int.Parse throw, and the outer catch then logs it, so no results are
                    // assigned.
                    isExtendSearch = true;
                    //按栏目搜索
                    if (!string.IsNullOrEmpty(nodeScope))
                    {
                        // For example, "3,7" becomes [3, 7] before GetNodeReferenceRelation
                        // expands it with related nodes.
                        var nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();

                        //获取栏目关联关系
                        nodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);

                        where = where.And(a => nodeIds.Contains(a.NodeId.Value));
                    }
                    else
                    {
                        var allNodeIds = new List<int>();

                        // The node lists of all listed sites are merged into one list. Duplicates
                        // across sites are possible but do not change the Contains filter.
                        var siteIds = contentModelRelation.Split(',');
                        foreach (var siteId in siteIds)
                        {
                            var nodeIds = nodeLogic.GetAllSitesNodeList(int.Parse(siteId), null);
                            if (nodeIds.Count() > 0)
                                allNodeIds.AddRange(nodeIds.ToList());
                        }
                        //获取栏目关联关系
                        allNodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(allNodeIds);

                        where = where.And(a => allNodeIds.Contains(a.NodeId.Value));
                    }
                }
                if (searchInfo.TimeType == TimeType.指定时间范围)
                {
                    // EndTime is moved to 23:59:59 of its own day, so an end date given at
                    // midnight still includes everything published that day. The adjusted value is
                    // written back to searchInfo.
                    if (searchInfo.BeginTime != null && searchInfo.EndTime != null)
                    {
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                        searchInfo.EndTime.Value.Day, 23, 59, 59);
                        where = where.And(a => a.PublishTime >= searchInfo.BeginTime &&
                                               a.PublishTime <= searchInfo.EndTime);
                    }
                    else if (searchInfo.BeginTime != null)
                        where = where.And(a => a.PublishTime >= searchInfo.BeginTime);
                    else if (searchInfo.EndTime != null)
                    {
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                        searchInfo.EndTime.Value.Day, 23, 59, 59);
                        where = where.And(a => a.PublishTime <= searchInfo.EndTime);
                    }
                }
                else if (searchInfo.TimeType != TimeType.全部时间)
                {
                    DateTime bt, et;
                    // Preset time types get their bounds from DateRanger. TimeType.全部时间 adds no
                    // date filter.
                    indexManage.DateRanger(searchInfo.TimeType, out bt, out et);
                    where = where.And(a => a.PublishTime >= bt && a.PublishTime <= et);
                }
                // When no node or scope filter was applied, this guarantees a non-null NodeId,
                // which the result loop dereferences with NodeId!.Value.
                if (!isExtendSearch)
                    where = where.And(a => a.NodeId != null && a.NodeId != 0);
                IEnumerable<Content> list;
                int recordCount;
                // In the paged path TotalItemCount is the total across all pages. In the other
                // path at most PageSize items are fetched, so recordCount never exceeds PageSize
                // and PageCount is at most 1.
                if (searchInfo.NormalSearchPage)
                {
                    IPagedList<Content> page = contentLogic.GetPagedList(new PageSearchParameters()
                    {
                        PageIndex = searchInfo.PageIndex,
                        PageSize = searchInfo.PageSize,
                        SortColumn = "PublishTime",
                        SortOrder = "Desc"
                    }, where);
                    recordCount = page.TotalItemCount;
                    list = page;
                }
                else
                {
                    list = contentLogic.GetMany(searchInfo.PageSize, where, "PublishTime Desc").ToList();
                    recordCount = list.Count();
                }
                // The measured time covers building and running the query but not the result
                // mapping below.
                stopWatch.Stop();
                searchInfo.SearchTime = stopWatch.ElapsedMilliseconds;
                //页码
                searchInfo.PageCount = (int)Math.Ceiling((double)recordCount / searchInfo.PageSize);
                // For example, 45 records with a PageSize of 10 give a PageCount of 5, so a
                // requested page 8 is clamped to 5. The query has already run by this point, so
                // the list still holds whatever page 8 returned.
                if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount)
                {
                    searchInfo.PageIndex = searchInfo.PageCount;
                }
                List<IndexContentModel> indexContentModelList = new List<IndexContentModel>();

                foreach (var content in list)
                {
                    // Each result triggers one node lookup. Items whose node is not found are
                    // skipped, but TotalCount still includes them.
                    var node = nodeLogic.GetEntity(n => n.NodeId == content.NodeId!.Value);
                    if (node == null) continue;
                    string linkUrl = ContentRouteUrlHelper.ContentUrlAsync(content);
                    linkUrl = pathHelper.ReplaceSiteUrl(linkUrl, true, content.GlobalDepartment?.Identifier);
                    // URLs that already contain a scheme, or that are mailto links, are kept as
                    // produced. All other URLs are made absolute against the node's site.
                    if (!linkUrl.Contains("://") && !linkUrl.ToLower().Trim().StartsWith("mailto:"))//如果是外链或者email地址，那么直接跳过
                    {
                        string dispatchDirName = null;
                        // A department directory is used only when the node dispatches by
                        // department and the content's department belongs to the node's own site.
                        // Otherwise dispatchDirName stays null.
                        if (node.DispatchDepartmentEnabled && content.DepartmentId != null &&
                            content.GlobalDepartment.SiteId == node.SiteId)
                        {
                            dispatchDirName = content.GlobalDepartment?.Identifier;
                        }
                        linkUrl = SiteHelper.GetAbsoluteUrl(siteLogic.GetEntity(s => s.SiteId == node.SiteId),
                                                             siteLogic.GetSiteByDefaultSiteId, linkUrl, true, dispatchDirName);
                    }
                    //构造结果集
                    var indexContentModel = new IndexContentModel
                    {
                        Key = NormalSearchProviderMoldName + content.ContentId.ToString(),
                        NodeId = content.NodeId!.Value,
                        NodeName = node.NodeName,
                        Title = content.Title.RemoveHtml(),
                        LinkUrl = linkUrl,
                        Datetime = content.PublishTime,
                        SiteId = node.SiteId
                    };
                    // The keyword is passed both as the search text and as the highlight text, so
                    // the model's display fields are marked with the same cleaned keyword used in
                    // the query.
                    analyzer.SetHighLight(searchInfo.Keyword, indexContentModel, searchInfo.Keyword);

                    indexContentModelList.Add(indexContentModel);

                }
                // Results and total are assigned only after every item has been mapped. If an
                // exception occurs partway through, neither value is set.
                searchInfo.IndexContentModelList = indexContentModelList;
                searchInfo.TotalCount = recordCount;
            }
            catch (Exception exc)
            {
                // The exception is logged to file and not rethrown. The caller sees no results,
                // although Keyword and possibly EndTime may already have been modified.
                logger.AddFileLog(exc, "内容普通搜索出现异常:" + exc);
            }
        }
        #endregion
    }
}
