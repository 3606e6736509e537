/*
 * Runs a database keyword search over public-information entries and writes the hits back onto the
 * SearchInfo it is given, in the form of index content models. Search first normalizes the
 * keyword. It then builds one LINQ predicate step by step from the site, node, model, time and
 * visibility conditions. Next it fetches either a paged list or a list capped at PageSize, both
 * sorted by newest publish time. Each hit is resolved to its node, given an absolute link, wrapped
 * with display extras and highlighted. Exceptions are logged and swallowed, which can leave
 * SearchInfo partly updated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.Analyzer;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business;

public class PublicInformationNormalSearchProvider : INormalSearchProvider, IInjectedService
{
    private readonly ILogger<PublicInformationNormalSearchProvider> logger;
    /// <summary>
    /// Also prefixes every result Key, so entry 42 gets the key "PublicInformation42".
    /// </summary>
    public String NormalSearchProviderMoldName => MoldType.PublicInformation.ToString();
    public String NormalSearchProviderDisplayName => "图片提供者";
    public Boolean IsLicenseModule() => true;

    private readonly SiteLogic siteLogic;
    private readonly NodeLogic nodeLogic;
    private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly PathHelper pathHelper;
    private readonly IndexManage indexManage;
    private readonly Analyzer analyzer;

    public PublicInformationNormalSearchProvider(
        SiteLogic siteLogic,
        NodeLogic nodeLogic,
        NodeReferenceRelationLogic nodeReferenceRelationLogic,
        PublicInformationLogic publicInformationLogic,
        PathHelper pathHelper, 
        ILogger<PublicInformationNormalSearchProvider> logger,
        IndexManage indexManage,
        Analyzer analyzer)
    {
        this.siteLogic = siteLogic;
        this.nodeLogic = nodeLogic;
        this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.pathHelper = pathHelper;
        this.logger = logger;
        this.indexManage = indexManage;
        this.analyzer = analyzer;
    }

    public void Search(SearchInfo searchInfo, String contentModelRelation, String nodeScope)
    {
        var logic = publicInformationLogic;
        var indexSearchList = new List<IndexContentModel>();
        var nodeReferenceRelation = nodeReferenceRelationLogic;

        // The seed condition keeps only entries whose site has FrontEnable set. Every later
        // condition is ANDed onto it.
        System.Linq.Expressions.Expression<Func<PublicInformation, Boolean>> searchExpression = _ => _.Node.Site.FrontEnable;
        // Stays false unless a node or model condition is added. In that case a final condition
        // drops entries with a null or zero NodeId.
        var haveMoldCondition = false;

        if (!String.IsNullOrEmpty(searchInfo.Keyword))
        {
            // The normalized keyword is written back into searchInfo. That same value drives both
            // the Title.Contains filter and the highlighting.
            searchInfo.Keyword = IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
        }

        // A null or empty keyword returns at once, leaving results, counts and timing untouched.
        if (String.IsNullOrEmpty(searchInfo.Keyword))
        {
            return;
        }

        // The timing covers building the predicate and running the query, not the later per-result
        // link and highlight work.
        Stopwatch sw = new Stopwatch();
        sw.Start();
        try
        {
            //有关键词
            searchExpression = searchExpression
                .And(a => a.Title.Contains(searchInfo.Keyword))
                .And(ContentStatusHelper<PublicInformation>.GetShowOnFrontExpression());
            //站点条件
            if (searchInfo.SiteId > 0)
            {
                // Copied into a local that the lambda captures. The site filter applies only for a
                // positive SiteId.
                var siteId = (Int32?)searchInfo.SiteId;
                searchExpression = searchExpression.And(a => a.BelongSiteId == siteId);
            }

            //栏目条件
            if (searchInfo.NodeIds is { } && searchInfo.NodeIds.Any())
            {
                // NodeIds holds ids as strings, so each entry's NodeId is converted to text before
                // comparing.
                searchExpression = searchExpression.And(a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                haveMoldCondition = true;
            }

            //模型条件或者栏目条件
            if (!String.IsNullOrEmpty(contentModelRelation))
            {
                // A model relation counts as a node condition, so the NodeId-not-zero filter
                // further down is skipped.
                haveMoldCondition = true;
                if (!String.IsNullOrEmpty(nodeScope))
                {
                    // nodeScope is a comma list, such as "3,7" becoming [3,7]. A non-numeric item
                    // makes int.Parse throw, and the outer catch handles it. When a scope is
                    // given, the mold ids in contentModelRelation are not used.
                    var nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();
                    // The scope ids are expanded by the reference relation, and the returned list
                    // replaces them.
                    nodeIds = nodeReferenceRelation.GetNodeReferenceRelation(nodeIds);
                    searchExpression = searchExpression.And(a => nodeIds.Contains(a.NodeId!.Value));
                }
                else
                {
                    var allNodeIds = new List<Int32>();
                    // Without a scope, each mold id in a list such as "1,2" collects its nodes
                    // across all sites. The combined list is then expanded by the reference
                    // relation.
                    var moldIds = contentModelRelation.Split(',');
                    foreach (var moldId in moldIds)
                    {
                        var nodeIds = nodeLogic.GetAllSitesNodeList(int.Parse(moldId));
                        // Only non-empty node lists are appended. Ids shared between molds are not
                        // de-duplicated here.
                        if (nodeIds.Count() > 0)
                        {
                            allNodeIds.AddRange(nodeIds.ToList());
                        }
                    }

                    allNodeIds = nodeReferenceRelation.GetNodeReferenceRelation(allNodeIds);
                    searchExpression = searchExpression.And(a => allNodeIds.Contains(a.NodeId!.Value));
                }
            }

            //时间条件，适用“全部”之后的时间选项
            if (searchInfo.TimeType == TimeType.指定时间范围)
            {
                if (searchInfo.BeginTime != null && searchInfo.EndTime != null)
                {
                    // Moves the end date to 23:59:59 of the same day, so entries published during
                    // that day still match. This changes searchInfo.EndTime itself.
                    searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                        searchInfo.EndTime.Value.Day, 23, 59, 59);
                    searchExpression = searchExpression.And(a =>
                        a.PublishTime >= searchInfo.BeginTime && a.PublishTime <= searchInfo.EndTime);
                }
                else if (searchInfo.BeginTime != null)
                {
                    searchExpression = searchExpression.And(a => a.PublishTime >= searchInfo.BeginTime);
                }
                else if (searchInfo.EndTime != null)
                {
                    // Same end-of-day widening when only an end date is given.
                    searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month, searchInfo.EndTime.Value.Day, 23, 59, 59);
                    searchExpression = searchExpression.And(a => a.PublishTime <= searchInfo.EndTime);
                }
            }
            else
            {
                // Preset ranges take their bounds from DateRanger; 全部时间 adds no time filter.
                if (searchInfo.TimeType != TimeType.全部时间)
                {
                    //按日期查询
                    DateTime bt;
                    DateTime et;
                    // DateRanger supplies the bounds for the preset TimeType. Both bounds are
                    // inclusive in the filter.
                    indexManage.DateRanger(searchInfo.TimeType, out bt, out et);
                    searchExpression = searchExpression.And(a => a.PublishTime >= bt && a.PublishTime <= et);
                }
            }

            //节点为0的不允许输出
            if (!haveMoldCondition)
            {
                searchExpression = searchExpression.And(a => a.NodeId != null && a.NodeId != 0);
            }

            IEnumerable<PublicInformation> publicInformationList; //最终的可展示内容
            Int32 totalCount; //当前范围内总数

            // The paged query reports a total across all pages. The other branch takes at most
            // PageSize entries, so its totalCount never exceeds PageSize.
            if (searchInfo.NormalSearchPage)
            {
                var publicInformations = logic.GetPagedList(
                    new PageSearchParameters { PageIndex = searchInfo.PageIndex, PageSize = searchInfo.PageSize, SortColumn = nameof(PublicInformation.PublishTime), SortOrder = "Desc" },
                    searchExpression);
                totalCount = publicInformations.TotalItemCount;
                publicInformationList = publicInformations;
            }
            else
            {
                publicInformationList = logic.GetMany(searchInfo.PageSize, searchExpression, $"{nameof(PublicInformation.PublishTime)} Desc").ToList();
                totalCount = publicInformationList.Count();
            }

            sw.Stop();
            searchInfo.SearchTime = sw.ElapsedMilliseconds;
            //分页
            searchInfo.PageCount = (Int32)Math.Ceiling((Double)totalCount / searchInfo.PageSize);
            // A PageIndex past the last page is clamped, so page 8 of 5 becomes 5. The query has
            // already run, so only the reported index changes.
            if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount) //第一页不予处理
            {
                searchInfo.PageIndex = searchInfo.PageCount;
            }

            foreach (var publicInformation in publicInformationList)
            {
                // The node is looked up once per result. Entries whose node is missing are skipped
                // but still counted in totalCount.
                var node = nodeLogic.GetEntity(n => n.NodeId == publicInformation.NodeId!.Value);
                //可能索引中项目所属节点在管理后台已经被删除
                if (node != null)
                {
                    //目标地址
                    String targetUrl = ContentRouteUrlHelper.ContentUrlAsync(publicInformation);
                    targetUrl = pathHelper.ReplaceSiteUrl(targetUrl, true, publicInformation.GlobalDepartment?.Identifier);
                    // Only relative links are made absolute. Links with a scheme or starting with
                    // mailto: are left as they are.
                    if (!(targetUrl.Contains("://") || targetUrl.ToLower().Trim().StartsWith("mailto:")))
                    {
                        //派发且是同一站点
                        String departmentIdentifier = null;
                        // The department identifier is passed only when the node dispatches
                        // departments and the entry's department belongs to the node's own site.
                        if (node.DispatchDepartmentEnabled && publicInformation.DepartmentId != null &&
                            publicInformation.GlobalDepartment.SiteId == node.SiteId)
                        {
                            departmentIdentifier = publicInformation.GlobalDepartment?.Identifier;
                        }

                        targetUrl = SiteHelper.GetAbsoluteUrl(
                            siteLogic.GetEntity(s => s.SiteId == node.SiteId),
                            siteLogic.GetSiteByDefaultSiteId, targetUrl, true,
                            departmentIdentifier);
                    }
                    // Extra fields carried with the result for display: the node name and the
                    // publisher.
                    dynamic extendDisplayObject = new ExpandoObject();
                    extendDisplayObject.NodeName = node.NodeName;
                    extendDisplayObject.PublishDepartment = publicInformation.Publisher;

                    // The title has its HTML removed, and the key combines the mold name with
                    // ContentId.
                    var ism = new IndexContentModel
                    {
                        Key = NormalSearchProviderMoldName + publicInformation.ContentId.ToString(),
                        NodeId = publicInformation.NodeId!.Value,
                        NodeName = node.NodeName,
                        Title = publicInformation.Title.RemoveHtml(),
                        LinkUrl = targetUrl,
                        Datetime = publicInformation.PublishTime,
                        SiteId = node.SiteId,
                        ExtendDisplayObject = extendDisplayObject
                    };


                    // The normalized keyword serves both as the highlight term and as the text
                    // passed to the analyzer.
                    analyzer.SetHighLight(searchInfo.Keyword, ism, searchInfo.Keyword, false);


                    indexSearchList.Add(ism);
                }
            }

            // The results and total are assigned only when the whole loop succeeds.
            searchInfo.IndexContentModelList = indexSearchList;
            searchInfo.TotalCount = totalCount;
        }
        catch (Exception ex)
        {
            // On failure the exception is logged, and results from an earlier search stay on
            // searchInfo.
            logger.AddFileLog(ex, $"公开信息普通搜索出现异常:{ex}");
        }
    }
}
