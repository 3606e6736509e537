/*
 * Runs a photo keyword search directly against the photo data rather than a fulltext index, and
 * writes the results, counts and timing back into the SearchInfo it is given. Search ANDs
 * conditions onto one predicate: front-enabled site, title containing the keyword, shown-on-front
 * status, and optional site, node, content-model and publish-time filters. It then loads either
 * one page or the first PageSize rows, newest PublishTime first. Each photo whose node is found
 * becomes an IndexContentModel with an absolute link, a cover image URL and keyword highlighting.
 * Exceptions are logged to file and not rethrown.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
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
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// Search provider for photo content, keyed by the Photo mold name; it holds no per-search
    /// state, so every result goes through the SearchInfo argument.
    /// </summary>
    public class PhotoNormalSearchProvider : INormalSearchProvider, IInjectedService
    {
        private readonly ILogger<PhotoNormalSearchProvider> logger;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly PhotoLogic photoLogic;
        private readonly PathHelper pathHelper;

        private readonly IndexManage indexManage;
        private readonly Analyzer analyzer;

        public PhotoNormalSearchProvider(
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            PhotoLogic photoLogic,
            PathHelper pathHelper,
            ILogger<PhotoNormalSearchProvider> logger,
            IndexManage indexManage,
            Analyzer analyzer)
        {
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.photoLogic = photoLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;

            this.indexManage = indexManage;
            this.analyzer = analyzer;
        }

        /// <summary>
        /// Used as the prefix of each result Key, so a photo with ContentId 42 gets the key
        /// "Photo42".
        /// </summary>
        public string NormalSearchProviderMoldName => MoldType.Photo.ToString();

        public string NormalSearchProviderDisplayName => "图片提供者";

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }


        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="searchInfo"></param>
        /// <param name="contentModelRelation"></param>
        /// <param name="nodeScope"></param>
        public void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope)
        {
            var indexContentModelList = new List<IndexContentModel>();

            var logic = photoLogic;

            // Starting from an always-true predicate lets every later condition be ANDed on
            // without special-casing the first one.
            var whereLambda = PredicateBuilder.True<Photo>();
            whereLambda = PredicateBuilder.And(whereLambda, x => x.Node.Site.FrontEnable);

            var hasContentModelParam = false;

            //关键词处理
            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                // Matches of SpecialChar become spaces and the text is lowercased; the normalized
                // keyword is written back to searchInfo, so the caller and the highlighting below
                // both see it.
                searchInfo.Keyword = IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
            }

            // A null or empty keyword returns before any result field is set; a keyword made only
            // of special characters has become spaces and is still searched.
            if (string.IsNullOrEmpty(searchInfo.Keyword))
            {
                return;
            }

            var stopwatch = new Stopwatch();
            stopwatch.Start();

            try
            {
                whereLambda = PredicateBuilder.And(whereLambda, a => a.Title.Contains(searchInfo.Keyword));
                whereLambda = PredicateBuilder.And(whereLambda, ContentStatusHelper<Photo>.GetShowOnFrontExpression());

                #region 站点搜索

                //    搜索条件为全部站点不加载 站点搜索条件
                if (searchInfo.SiteId > 0)
                {
                    // A SiteId of zero or less means all sites, so no site condition is added.
                    whereLambda = PredicateBuilder.And(whereLambda, a => a.BelongSiteId == searchInfo.SiteId);
                }

                #endregion 站点搜索

                #region 栏目搜索

                if (searchInfo.NodeIds != null && searchInfo.NodeIds.Any())
                {
                    // Node ids arrive as strings and are matched against the text form of NodeId;
                    // setting the flag skips the has-a-node filter further down.
                    whereLambda = PredicateBuilder.And(whereLambda, a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                    hasContentModelParam = true;
                }

                // contentModelRelation is a comma-separated list of model ids; when nodeScope is
                // also given, nodeScope decides the nodes and the model ids are not read.
                if (!string.IsNullOrEmpty(contentModelRelation))
                {
                    //只在具体节点下搜，不管是否继承子节点数据
                    hasContentModelParam = true;

                    if (!string.IsNullOrEmpty(nodeScope))
                    {
                        // int.Parse throws on a non-numeric or empty segment, such as the middle
                        // of "3,,5"; the catch below logs it and the search yields no results.
                        var nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();
                        // The parsed ids are replaced by whatever GetNodeReferenceRelation
                        // returns, and only that list is used in the filter.
                        nodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
                        whereLambda = PredicateBuilder.And(whereLambda, a => nodeIds.Contains(a.NodeId.Value));
                    }
                    else
                    {
                        var allNodeIds = new List<int>();

                        var modelIds = contentModelRelation.Split(',');
                        foreach (var modelId in modelIds)
                        {
                            // Node ids from every model are collected into one list without
                            // removing duplicates, then go through the same reference-relation
                            // step.
                            var nodeIds = nodeLogic.GetAllSitesNodeList(int.Parse(modelId));

                            if (nodeIds.Count() > 0)
                            {
                                allNodeIds.AddRange(nodeIds.ToList());
                            }
                        }
                        allNodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(allNodeIds);
                        whereLambda = PredicateBuilder.And(whereLambda, a => allNodeIds.Contains(a.NodeId.Value));
                    }
                }
                #endregion 栏目搜索

                #region 发表时间搜索

                if (searchInfo.TimeType == TimeType.指定时间范围)
                {
                    if (searchInfo.BeginTime != null && searchInfo.EndTime != null)
                    {
                        // The end date is pushed to 23:59:59 of its day so photos published later
                        // that day still match; searchInfo.EndTime itself is changed.
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month, searchInfo.EndTime.Value.Day, 23, 59, 59);
                        whereLambda = PredicateBuilder.And(whereLambda, a => a.PublishTime >= searchInfo.BeginTime && a.PublishTime <= searchInfo.EndTime);
                    }
                    else if (searchInfo.BeginTime != null)
                    {
                        whereLambda = PredicateBuilder.And(whereLambda, a => a.PublishTime >= searchInfo.BeginTime);
                    }
                    else if (searchInfo.EndTime != null)
                    {
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month, searchInfo.EndTime.Value.Day, 23, 59, 59);
                        whereLambda = PredicateBuilder.And(whereLambda, a => a.PublishTime <= searchInfo.EndTime);
                    }
                }
                else if (searchInfo.TimeType != TimeType.指定时间范围 && searchInfo.TimeType != TimeType.全部时间)
                {
                    // Any TimeType other than the explicit range and 全部时间 gets its bounds from
                    // DateRanger; 全部时间 adds no time condition.
                    indexManage.DateRanger(searchInfo.TimeType, out var bt, out var et);
                    whereLambda = PredicateBuilder.And(whereLambda, a => a.PublishTime >= bt && a.PublishTime <= et);
                }

                #endregion 发表时间搜索

                if (!hasContentModelParam)
                {
                    // Without node or model criteria, photos with no node or NodeId 0 are
                    // excluded.
                    whereLambda = PredicateBuilder.And(whereLambda, a => a.NodeId != null && a.NodeId != 0);
                }

                IEnumerable<Photo> pagedList;
                int totalNum;
                // Paged mode reports the full match count; otherwise only the first PageSize rows
                // are loaded, so totalNum is at most PageSize.
                if (searchInfo.NormalSearchPage)
                {
                    var searchParameters = new PageSearchParameters { PageIndex = searchInfo.PageIndex, PageSize = searchInfo.PageSize, SortColumn = "PublishTime", SortOrder = "Desc" };

                    var paginationResult = logic.GetPagedList(searchParameters, whereLambda);
                    totalNum = paginationResult.TotalItemCount;
                    pagedList = paginationResult;
                }
                else
                {
                    pagedList = logic.GetMany(searchInfo.PageSize, whereLambda, "PublishTime Desc").ToList();
                    totalNum = pagedList.Count();
                }

                // The elapsed time covers building and running the query, not the per-photo
                // mapping below.
                stopwatch.Stop();

                searchInfo.SearchTime = stopwatch.ElapsedMilliseconds;

                // For example, 45 matches at PageSize 10 give 5 pages, and a PageIndex of 8 is
                // lowered to 5; with no matches PageCount is 0 and PageIndex is left alone.
                searchInfo.PageCount = (int)Math.Ceiling((double)totalNum / searchInfo.PageSize);
                if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount)
                {
                    searchInfo.PageIndex = searchInfo.PageCount;
                }

                foreach (var photo in pagedList)
                {
                    // 根据 photo 的 NodeId 寻找 node
                    var node = nodeLogic.GetEntity(n => n.NodeId == photo.NodeId);

                    if (node != null)
                    {
                        // The cover is the URL of the first entry in PhotosListAsync, or an empty
                        // string when it is null or empty.
                        var CoverImageurl = photo.PhotosListAsync != null && photo.PhotosListAsync.Any() ? photo.PhotosListAsync[0].PhotoUrl : string.Empty;

                        var linkUrl = ContentRouteUrlHelper.ContentUrlAsync(photo);

                        linkUrl = pathHelper.ReplaceSiteUrl(linkUrl, true, photo.GlobalDepartment?.Identifier);
                        // Links that already have a scheme, or are mailto links, are kept as they
                        // are; all others are made absolute against the node's site.
                        if (!linkUrl.Contains("://") && !linkUrl.ToLower().Trim().StartsWith("mailto:"))
                        {
                            string rootIdentifier = null;
                            // The department identifier becomes the URL root only when the node
                            // dispatches by department and the photo's department belongs to the
                            // same site as the node.
                            if (node.DispatchDepartmentEnabled && photo.DepartmentId != null && photo.GlobalDepartment.SiteId == node.SiteId)
                            {
                                rootIdentifier = photo.GlobalDepartment?.Identifier;
                            }
                            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                            linkUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, linkUrl, true, rootIdentifier, String.Empty);
                        }
                        // Title has HTML removed, and ExtendDisplayContent holds JSON of the form
                        // {"Url": cover}.
                        var indexContentModel = new IndexContentModel
                        {
                            Key = NormalSearchProviderMoldName + photo.ContentId.ToString(),
                            NodeId = (int)photo.NodeId,
                            NodeName = node.NodeName,
                            Title = photo.Title.RemoveHtml(),
                            LinkUrl = linkUrl,
                            Datetime = photo.PublishTime,
                            SiteId = node.SiteId,
                            ExtendDisplayContent = JsonConvert.SerializeObject(new { Url = CoverImageurl })
                        };
                        // The JSON is parsed back into an object so display code can read the
                        // cover URL without parsing it again.
                        indexContentModel.ExtendDisplayObject = JsonConvert.DeserializeObject(indexContentModel.ExtendDisplayContent);
                        // Highlighting uses the normalized keyword.
                        analyzer.SetHighLight(searchInfo.Keyword, indexContentModel, searchInfo.Keyword);
                        indexContentModelList.Add(indexContentModel);
                    }
                }

                // Assigned only once every photo has been mapped, so an exception leaves the list
                // and TotalCount as they were before the call.
                searchInfo.IndexContentModelList = indexContentModelList;
                searchInfo.TotalCount = totalNum;
            }
            catch (Exception ex)
            {
                // The error is only logged; fields already changed on searchInfo, such as Keyword,
                // EndTime, SearchTime or PageIndex, keep their new values.
                logger.AddFileLog(ex, "图片普通搜索出现异常:" + ex, null);
            }
        }
    }
}
