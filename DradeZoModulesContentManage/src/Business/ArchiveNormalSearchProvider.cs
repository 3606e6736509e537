/*
 * Searches archive records for a keyword and fills the passed SearchInfo with highlighted result
 * rows, page counts, totals and elapsed time. Search first cleans the keyword, then builds a
 * single filter expression step by step from the keyword, front-end visibility, site, node,
 * content-model or node-scope and time settings. The filter is run through ArchiveLogic, either
 * paged or capped at the page size. Each hit whose node still exists becomes an IndexContentModel
 * with an absolute link. Any exception inside the query or mapping is logged, and the result
 * fields are then left unset.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using DradeZo.Infrastructure.FulltextSearch.Analyzer;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ArchiveNormalSearchProvider : INormalSearchProvider, IInjectedService
    {
        /// <summary>
        /// Used only in the catch block of Search to write failures to the file log.
        /// </summary>
        private readonly ILogger<ArchiveNormalSearchProvider> logger;

        /// <summary>
        /// Injected collaborators, all supplied through the constructor and only read afterwards.
        /// </summary>
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly PathHelper pathHelper;
        private readonly IndexManage indexManage;
        private readonly Analyzer analyzer;

        public ArchiveNormalSearchProvider(SiteLogic siteLogic, NodeLogic nodeLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            ArchiveLogic archiveLogic, PathHelper pathHelper, ILogger<ArchiveNormalSearchProvider> logger, IndexManage indexManage, Analyzer analyzer)
        {
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.archiveLogic = archiveLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;
            this.indexManage = indexManage;
            this.analyzer = analyzer;
        }

        public string NormalSearchProviderMoldName => MoldType.Archive.ToString();

        public string NormalSearchProviderDisplayName => "图片提供者";

        /// <summary>
        /// Always reports true; nothing else here reads it.
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }

        /// <summary>
        /// Mutates searchInfo in place: the keyword, and possibly EndTime and PageIndex, are
        /// rewritten, and results are written back as fields rather than returned.
        /// </summary>
        public void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope)
        {
            var archiveLogic = this.archiveLogic;
            var indexContentModels = new List<IndexContentModel>();

            //该模型关联的节点
            var nodeReferenceRelationLogic = this.nodeReferenceRelationLogic;
            // Every condition added below is AND-ed onto this starting rule, so only archives
            // whose node's site has FrontEnable set can match.
            System.Linq.Expressions.Expression<Func<Archive, bool>> whereLambda =
                x => x.Node.Site.FrontEnable;
            // Set when the caller narrows the search by node or content model; if it stays false,
            // archives without a real node are excluded near the end.
            var enableAllsearch = false;
            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                // Replaces the characters matched by IndexManage.SpecialChar with spaces and
                // lowercases the result, so the Title match and the highlighting use the same
                // cleaned keyword.
                searchInfo.Keyword = IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
            }

            // Also catches a keyword made only of special characters. In that case the method
            // returns before any query runs, and no result fields are set.
            if (string.IsNullOrEmpty(searchInfo.Keyword))
            {
                return;
            }

            //标记该搜索方法耗时
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            //搜索本站点
            try
            {
                //加入常用条件
                //关键词
                whereLambda = PredicateBuilder.And(whereLambda,
                    a => a.Title.Contains(searchInfo.Keyword));
                //正常状态
                whereLambda = PredicateBuilder.And(whereLambda, ContentStatusHelper<Archive>.GetShowOnFrontExpression());
                //站点
                if (searchInfo.SiteId > 0)
                {
                    whereLambda = PredicateBuilder.And(whereLambda,
                        a => a.BelongSiteId == searchInfo.SiteId);
                }

                //节点
                if (searchInfo.NodeIds != null && searchInfo.NodeIds.Any())
                {
                    // NodeIds holds strings, so each archive's NodeId is converted to text before
                    // the membership test.
                    whereLambda = PredicateBuilder.And(whereLambda, a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                    enableAllsearch = true;
                }


                // A non-empty contentModelRelation switches node selection to one of two sources:
                // the explicit nodeScope if given, otherwise every node linked to the listed model
                // ids.
                if (!string.IsNullOrEmpty(contentModelRelation))
                {
                    enableAllsearch = true;
                    if (!string.IsNullOrEmpty(nodeScope))
                    {
                        // nodeScope is a comma-separated list of integers such as "3,7". A blank
                        // or non-numeric entry makes int.Parse throw, and the exception is logged
                        // by the catch block.
                        var nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();

                        //加上节点引用关系
                        nodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);

                        whereLambda = PredicateBuilder.And(whereLambda, a => nodeIds.Contains(a.NodeId.Value));
                    }
                    else
                    {
                        //节点搜索
                        var allNodeIds = new List<int>();
                        // Each comma-separated id is passed to GetAllSitesNodeList. The returned
                        // node ids are pooled, widened by the reference relations, and used as the
                        // allowed set.
                        var ids = contentModelRelation.Split(',');
                        foreach (var id in ids)
                        {
                            var nodelist = nodeLogic.GetAllSitesNodeList(int.Parse(id));
                            if (nodelist.Count() > 0)
                            {
                                allNodeIds.AddRange(nodelist.ToList());
                            }
                        }

                        //加上节点引用关系
                        allNodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(allNodeIds);

                        whereLambda = PredicateBuilder.And(whereLambda, a => allNodeIds.Contains(a.NodeId.Value));
                    }
                }

                //时间
                if (searchInfo.TimeType == TimeType.指定时间范围)
                {
                    if (searchInfo.BeginTime.HasValue && searchInfo.EndTime.HasValue)
                    {
                        // Moves EndTime to 23:59:59 on its own day, so archives published at any
                        // time on the end day are still included.
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                            searchInfo.EndTime.Value.Day, 23, 59, 59);
                        whereLambda = PredicateBuilder.And(whereLambda,
                            a => a.PublishTime >= searchInfo.BeginTime && a.PublishTime <= searchInfo.EndTime);
                    }
                    else if (searchInfo.BeginTime.HasValue)
                    {
                        whereLambda = PredicateBuilder.And(whereLambda,
                            a => a.PublishTime >= searchInfo.BeginTime);
                    }
                    else if (searchInfo.EndTime.HasValue)
                    {
                        searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month,
                            searchInfo.EndTime.Value.Day, 23, 59, 59);
                        whereLambda = PredicateBuilder.And(whereLambda,
                            a => a.PublishTime <= searchInfo.EndTime);
                    }
                }
                else if (searchInfo.TimeType != TimeType.全部时间)
                {
                    // For preset ranges other than all-time, IndexManage supplies the begin and
                    // end bounds for the chosen TimeType.
                    indexManage.DateRanger(searchInfo.TimeType, out var bt, out var et);
                    whereLambda = PredicateBuilder.And(whereLambda,
                        a => a.PublishTime >= bt && a.PublishTime <= et);
                }

                // Without a node or model filter, archives with a null or zero NodeId are dropped.
                // Such archives have no node to build a link from.
                if (!enableAllsearch)
                {
                    whereLambda = PredicateBuilder.And(whereLambda, a => a.NodeId != null && a.NodeId != 0);
                }

                //是否分页
                IEnumerable<Archive> archives;
                int totalCount;
                // The paged branch sorts by PublishTime descending and reports the store's full
                // match count as the total.
                if (searchInfo.NormalSearchPage)
                {
                    var pagedArchives = archiveLogic.GetPagedList(new PageSearchParameters()
                    {
                        PageIndex = searchInfo.PageIndex,
                        PageSize = searchInfo.PageSize,
                        SortColumn = "PublishTime",
                        SortOrder = "Desc"
                    }, whereLambda);
                    totalCount = pagedArchives.TotalItemCount;
                    archives = pagedArchives;
                }
                else
                {
                    // The unpaged branch takes at most PageSize rows, so totalCount equals the
                    // rows returned and PageCount is at most 1.
                    archives = archiveLogic.GetMany(searchInfo.PageSize, whereLambda, "PublishTime Desc").ToList();
                    totalCount = archives.Count();
                }

                sw.Stop();
                // The elapsed time covers filter building and the query, but not the result
                // mapping below.
                searchInfo.SearchTime = sw.ElapsedMilliseconds;

                // Rounds up. For example, 45 matches with PageSize 10 gives 4.5, which becomes 5
                // pages.
                searchInfo.PageCount =
                    (int)Math.Ceiling(totalCount / (double)searchInfo.PageSize);

                // Clamps an out-of-range page request. PageIndex 7 with 5 pages becomes 5. When
                // there are no matches PageCount is 0 and PageIndex is left unchanged.
                if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount)
                {
                    searchInfo.PageIndex = searchInfo.PageCount;
                }


                foreach (var archive in archives)
                {
                    // Archives whose node lookup returns null are skipped. They still count toward
                    // TotalCount even though they do not appear in the list.
                    var node = nodeLogic.GetEntity(n => n.NodeId == archive.NodeId.Value);
                    if (node != null)
                    {
                        var linkurl = ContentRouteUrlHelper.ContentUrlAsync(archive);
                        linkurl = pathHelper.ReplaceSiteUrl(linkurl, true, archive.GlobalDepartment?.Identifier);
                        // Only relative links are made absolute. Links that already contain a
                        // scheme, or start with mailto:, are kept as they are.
                        if (!linkurl.Contains("://") && !(linkurl.ToLower().Trim().StartsWith("mailto:")))
                        {
                            string departmentIdentifier = null;
                            // A department identifier is passed on only when the node allows
                            // department dispatch and the archive's department belongs to the
                            // node's own site.
                            if (node.DispatchDepartmentEnabled && archive.DepartmentId != null && archive.GlobalDepartment.SiteId == node.SiteId)
                            {
                                departmentIdentifier = archive.GlobalDepartment?.Identifier;
                            }

                            linkurl = SiteHelper.GetAbsoluteUrl(siteLogic.GetEntity(s => s.SiteId == node.SiteId),
                                siteLogic.GetSiteByDefaultSiteId, linkurl, true, departmentIdentifier);
                        }

                        // Extra display data for the result row; for now it carries only the node
                        // name.
                        dynamic dy = new System.Dynamic.ExpandoObject();
                        dy.NodeName = node.NodeName;

                        // Key joins the provider mold name and the content id, so archive 42
                        // becomes "Archive42", which keeps it distinct from keys built by other
                        // providers.
                        var indexContentModel =
                            new IndexContentModel()
                            {
                                Key = NormalSearchProviderMoldName + archive.ContentId.ToString(),
                                NodeId = archive.NodeId.Value,
                                NodeName = node.NodeName,
                                Title = archive.Title.RemoveHtml(),
                                LinkUrl = linkurl,
                                Datetime = archive.PublishTime,
                                SiteId = node.SiteId,
                                ExtendDisplayObject = dy
                            };
                        // Marks the cleaned keyword in the model so matches can be highlighted in
                        // the results.
                        analyzer.SetHighLight(searchInfo.Keyword, indexContentModel, searchInfo.Keyword);
                        indexContentModels.Add(indexContentModel);
                    }
                }

                // Written only after every archive has been mapped, so a failure during mapping
                // leaves the previous list and total in place.
                searchInfo.IndexContentModelList = indexContentModels;
                searchInfo.TotalCount = totalCount;
            }
            catch (Exception exception)
            {
                // Exceptions are logged and not rethrown. Callers get back a SearchInfo that may
                // hold only the earlier rewrites.
                logger.AddFileLog(exception, "档案普通搜索出现异常:" + exception);
            }
        }
    }
}
