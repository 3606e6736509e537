/*
 * Runs a keyword search over videos in the database and writes the results back into the caller's
 * SearchInfo. Search normalizes the keyword, then chains filters onto one predicate: title match,
 * front-end visibility, site, node, and publish time. It runs either a paged query or a capped
 * newest-first query. Each hit is turned into an IndexContentModel with an absolute URL, a JSON
 * payload holding the featured image, and keyword highlighting. Any exception is logged and
 * swallowed, so SearchInfo may keep only the fields set before the failure.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Power;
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
    public class VideoNormalSearchProvider : INormalSearchProvider, IInjectedService
    {
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly VideoLogic videoLogic;
        private readonly PathHelper pathHelper;
        private readonly ILogger<VideoNormalSearchProvider> logger;
        private readonly IndexManage indexManage;
        private readonly Analyzer analyzer;

        public VideoNormalSearchProvider(SiteLogic siteLogic, NodeLogic nodeLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, VideoLogic videoLogic, PathHelper pathHelper, ILogger<VideoNormalSearchProvider> logger, IndexManage indexManage, Analyzer analyzer)
        {
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.videoLogic = videoLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;
            this.indexManage = indexManage;
            this.analyzer = analyzer;
        }

        /// <summary>
        /// 获取模型搜索提供者名称
        /// </summary>
        public string NormalSearchProviderMoldName => MoldType.Video.ToString();

        /// <summary>
        /// 获取模型搜索提供者显示名称（如视频）
        /// </summary>
        public string NormalSearchProviderDisplayName => "视频提供者";

        public bool IsLicenseModule()
        {
            return true;
        }

        /// <summary>
        /// Mutates searchInfo in place: Keyword, EndTime, PageIndex, PageCount, SearchTime,
        /// IndexContentModelList and TotalCount may all change. contentModelRelation and nodeScope
        /// are comma-separated integer ids; a non-numeric entry makes int.Parse throw inside the
        /// try, so the error is only logged.
        /// </summary>
        public void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope)
        {
            var predicate = PredicateBuilder.True<Video>();
            //预先对关键词进行处理
            var flag = false;

            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                // Matches of IndexManage.SpecialChar become spaces and the result is lowercased,
                // so the keyword is rewritten before any filter uses it.
                searchInfo.Keyword = IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
            }
            if (string.IsNullOrEmpty(searchInfo.Keyword))
            {
                // An absent keyword returns before any result field is touched, so the caller
                // keeps its previous counts and list.
                return;
            }

            var watch = new Stopwatch();
            watch.Start();
            try
            {
                // The whole normalized keyword is matched as one substring of Title; it is not
                // split into separate terms.
                predicate = predicate.And(m => m.Title.Contains(searchInfo.Keyword));
                predicate = predicate.And(x => x.Node.Site.FrontEnable);
                predicate = predicate.And(ContentStatusHelper<Video>.GetShowOnFrontExpression());
                if (searchInfo.SiteId > 0)
                {
                    predicate = predicate.And(a => a.BelongSiteId == searchInfo.SiteId);
                }
                if (searchInfo.NodeIds != null && searchInfo.NodeIds.Any())
                {
                    // NodeIds holds strings, so each video's NodeId is compared in its string
                    // form. Setting flag skips the generic has-a-node filter further down.
                    predicate = predicate.And(a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                    flag = true;
                }
                if (!string.IsNullOrEmpty(contentModelRelation))
                {
                    flag = true;
                    if (!string.IsNullOrEmpty(nodeScope))
                    {
                        //节点类别加强
                        var nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();
                        // nodeScope wins over contentModelRelation: "3,7" becomes [3,7] and is
                        // then replaced by the list GetNodeReferenceRelation returns. In this case
                        // contentModelRelation only acts as the switch that enables node
                        // filtering.
                        nodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
                        predicate = predicate.And(a => nodeIds.Contains(a.NodeId.Value));
                    }
                    else
                    {
                        //关系加强
                        var allNodeIds = new List<int>();
                        // Each relation id is expanded through GetAllSitesNodeList and the lists
                        // are concatenated, so duplicate node ids can reach
                        // GetNodeReferenceRelation.
                        var relations = contentModelRelation.Split(',');
                        foreach (var t in relations)
                        {
                            var ids = nodeLogic.GetAllSitesNodeList(int.Parse(t));
                            if (ids.Count() > 0)
                            {
                                allNodeIds.AddRange(ids.ToList());
                            }
                        }
                        allNodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(allNodeIds);
                        predicate = predicate.And(a => allNodeIds.Contains(a.NodeId.Value));
                    }
                }
                //时间加强
                if (searchInfo.TimeType == TimeType.指定时间范围)
                {
                    if (searchInfo.BeginTime.HasValue && searchInfo.EndTime.HasValue)
                    {
                        // Moves the end to 23:59:59 of its own day so the whole end date is
                        // included; a midnight value becomes 23:59:59 that same day. The adjusted
                        // value is written back into searchInfo.
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                            searchInfo.EndTime.Value.Day, 23, 59, 59);
                        predicate = predicate.And(
                            a => a.PublishTime >= searchInfo.BeginTime && a.PublishTime <= searchInfo.EndTime);
                    }
                    else if (searchInfo.BeginTime.HasValue)
                    {
                        predicate = predicate.And(a => a.PublishTime >= searchInfo.BeginTime);
                    }
                    else if (searchInfo.EndTime.HasValue)
                    {
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                            searchInfo.EndTime.Value.Day, 23, 59, 59);
                        predicate = predicate.And(a => a.PublishTime <= searchInfo.EndTime);
                    }
                }
                else if (searchInfo.TimeType != TimeType.全部时间)
                {
                    DateTime bt;
                    DateTime et;
                    // Preset time types get their bounds from DateRanger. TimeType.全部时间 adds no
                    // date filter.
                    indexManage.DateRanger(searchInfo.TimeType, out bt, out et);
                    // Preset ranges use the bounds DateRanger fills in for the chosen TimeType,
                    // and both bounds are inclusive.
                    predicate = predicate.And(a => a.PublishTime >= bt && a.PublishTime <= et);
                }
                if (!flag)
                {
                    // With no node filter, videos whose NodeId is null or 0 are excluded. The loop
                    // below reads NodeId.Value, so every returned row needs a node.
                    predicate = predicate.And(a => a.NodeId != null && a.NodeId != 0);
                }
                IEnumerable<Video> videos;
                int totalCount;
                if (searchInfo.NormalSearchPage)
                {
                    // Paged query sorted newest first. TotalItemCount covers all matching rows,
                    // not just the current page.
                    var pageVideos = videoLogic.GetPagedList(new PageSearchParameters { PageIndex = searchInfo.PageIndex, PageSize = searchInfo.PageSize, SortColumn = "PublishTime", SortOrder = "Desc" }, predicate);
                    totalCount = pageVideos.TotalItemCount;
                    videos = pageVideos;
                }
                else
                {
                    // Non-paged mode takes at most PageSize of the newest rows. totalCount is just
                    // that count, so PageCount comes out as at most 1.
                    videos = videoLogic.GetMany(searchInfo.PageSize, predicate, "PublishTime Desc").ToList();
                    totalCount = videos.Count();
                }
                watch.Stop();
                searchInfo.SearchTime = watch.ElapsedMilliseconds;
                // Ceiling of total over page size: 45 results with PageSize 10 gives 4.5, which
                // rounds up to 5 pages.
                searchInfo.PageCount = (int)Math.Ceiling(totalCount * 1.0 / searchInfo.PageSize);
                //纠正索引里面的页码与总页数冲突的问题 有点搜索引擎优化的意思
                if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount)
                {
                    // Clamps an out-of-range index: PageIndex 8 with 5 pages becomes 5. The paged
                    // query already ran with the original index, so only the reported index
                    // changes.
                    searchInfo.PageIndex = searchInfo.PageCount;
                }
                var indexContentModelList = new List<IndexContentModel>();

                foreach (var video in videos)
                {
                    // Looks up the node once per video. A video whose node is not found is left
                    // out of the list but still counted in totalCount.
                    var node = nodeLogic.GetEntity(n => n.NodeId == video.NodeId.Value);
                    if (node != null)
                    {
                        var url = ContentRouteUrlHelper.ContentUrlAsync(video); ;
                        url = pathHelper.ReplaceSiteUrl(url, true, video.GlobalDepartment?.Identifier);
                        // URLs that already carry a scheme, or are mailto links, are used as they
                        // are. Other URLs are made absolute against the node's site.
                        if (!url.Contains("://") && !url.ToLower().Trim().StartsWith("mailto:"))
                        {
                            //绝对栏目路径
                            string dir = null;
                            // A department directory is used only when the node enables dispatch
                            // and the video's department belongs to the same site as the node.
                            if (node.DispatchDepartmentEnabled && video.DepartmentId != null && video.GlobalDepartment.SiteId == node.SiteId)
                            {
                                dir = video.GlobalDepartment?.Identifier;
                            }

                            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                            url = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, url, true, dir);
                        }
                        // Key joins the provider mold name with the content id, for example
                        // MoldType.Video's name followed by 42, so keys from different providers
                        // stay apart.
                        var siaModel = new IndexContentModel
                        {
                            Key = NormalSearchProviderMoldName + video.ContentId.ToString(),
                            NodeId = video.NodeId.Value,
                            NodeName = node.NodeName,
                            Title = video.Title.RemoveHtml(),
                            LinkUrl = url,
                            Datetime = video.PublishTime,
                            SiteId = node.SiteId,
                            ExtendDisplayContent = JsonConvert.SerializeObject(new { TitleImage = video.FeaturedImage })
                        };
                        // Deserializes the JSON just built, so ExtendDisplayObject always matches
                        // ExtendDisplayContent.
                        siaModel.ExtendDisplayObject = JsonConvert.DeserializeObject<object>(siaModel.ExtendDisplayContent);
                        // Highlighting runs on the normalized keyword, which is lowercased with
                        // special characters turned into spaces.
                        analyzer.SetHighLight(searchInfo.Keyword, siaModel, searchInfo.Keyword);
                        indexContentModelList.Add(siaModel);
                    }
                }
                searchInfo.IndexContentModelList = indexContentModelList;
                searchInfo.TotalCount = totalCount;
            }
            catch (Exception e)
            {
                // Nothing is rethrown. Fields assigned before the failure stay set; for example,
                // SearchTime and PageCount may be updated while IndexContentModelList and
                // TotalCount are not.
                logger.AddFileLog(e, "视频普通搜索出现异常:" + e);
            }
        }
    }
}
