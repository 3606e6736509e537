/*
 * Runs a front-end article search: it builds a LINQ predicate from a SearchInfo request, queries
 * matching articles and writes IndexContentModel results back onto the same SearchInfo. Search
 * cleans the keyword and, only when it is non-empty, adds filters for title, front-end display
 * status, site, node, content model or node scope, and publish time. It then queries ArticleLogic
 * either as a page or as a capped list and passes the rows to GetSearchResultModel. That helper
 * stops the stopwatch started in Search, computes the page count, clamps the page index, builds
 * each article's absolute link and applies keyword highlighting. Exceptions raised during the
 * search are logged and not rethrown.
 */
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.Analyzer;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Diagnostics;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 文章搜索提供商
    /// </summary>
    public class ArticleNormalSearchProvider : INormalSearchProvider,IInjectedService
    {
        private readonly ILogger<ArticleNormalSearchProvider> logger;
        /// <summary>
        /// Site, node and node-reference logic is used for node filtering and for building links;
        /// articleLogic runs the actual article queries.
        /// </summary>
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly ArticleLogic articleLogic;
        private readonly PathHelper pathHelper;

        /// <summary>
        /// Used here only for DateRanger, which turns a relative TimeType into a begin/end pair;
        /// the keyword cleanup uses the static SpecialChar on this class.
        /// </summary>
        private readonly DradeZo.Infrastructure.FulltextSearch.IndexManage.IndexManage indexManage;
        /// <summary>
        /// Used only at the end of GetSearchResultModel to highlight the keyword in each result.
        /// </summary>
        private readonly Analyzer analyzer;

        public ArticleNormalSearchProvider( SiteLogic siteLogic,
            NodeLogic nodeLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            ArticleLogic articleLogic,
            PathHelper pathHelper,
            ILogger<ArticleNormalSearchProvider> logger,
            DradeZo.Infrastructure.FulltextSearch.IndexManage.IndexManage indexManage, Analyzer analyzer)
        {
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.articleLogic = articleLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;

            this.indexManage = indexManage;
            this.analyzer = analyzer;
        }




        #region INormalSearchProvider 实现
        /// <summary>
        /// 当前搜索提供商使用的栏目模型
        /// </summary>
        public string NormalSearchProviderMoldName => MoldType.Article.ToString();

        /// <summary>
        /// 当前搜索提供商名称
        /// </summary>
        public string NormalSearchProviderDisplayName => "文章提供者";

        /// <summary>
        /// Returns true unconditionally, with no check made here.
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }

        /// <summary>
        /// 搜索
        /// 指定显示哪几种内容类型
        /// </summary>
        /// <param name="searchInfo"></param>
        /// <param name="contentModelRelation">多个"1,2"（指定内容模型ID（加上栏目ID））</param>
        /// <param name="nodeScope">栏目范围设置多个"1,2"</param>
        public void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope)
        {
            //constant Expression
            Expression<Func<Article, bool>> predicate = a => a.Node != null && a.Node.Site != null && a.Node.Site.FrontEnable == true;
            // Once a node or content-model filter is applied, this flag suppresses the fallback
            // NodeId filter added near the end.
            bool isNodeCondition = false;//是否作了栏目类别或栏目范围的查询

            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                // Characters matched by SpecialChar become spaces and the keyword is lowercased.
                // This changes searchInfo itself, so the title filter and the highlighter both see
                // the cleaned keyword.
                searchInfo.Keyword = DradeZo.Infrastructure.FulltextSearch.IndexManage.IndexManage.SpecialChar.Replace(searchInfo.Keyword, " ").ToLower();
            }

            // With an empty keyword the method returns without querying, so none of the result
            // fields on searchInfo are set.
            if (!string.IsNullOrEmpty(searchInfo.Keyword))
            {
                Stopwatch watch = new Stopwatch();//计时器
                watch.Start();//开始计时

                try
                {

                    // The lambdas capture searchInfo itself, so the keyword and time values are
                    // read when the query runs, after the end-time adjustments below.
                    predicate = predicate.And(a => a.Title.Contains(searchInfo.Keyword));
                    predicate = predicate.And(ContentStatusHelper<Article>.GetShowOnFrontExpression());

                    if (searchInfo.SiteId > 0)
                    {
                        predicate = predicate.And(a => a.BelongSiteId == searchInfo.SiteId);
                    }


                    // NodeIds holds strings, so each article's NodeId is turned into text for the
                    // comparison; NodeIds {"3","7"} matches articles in nodes 3 and 7.
                    if (searchInfo.NodeIds != null && searchInfo.NodeIds.Any())
                    {
                        predicate = predicate.And(a => searchInfo.NodeIds.Contains(a.NodeId.ToString()));
                        isNodeCondition = true;
                    }
                    //按模型类型搜索
                    if (!string.IsNullOrEmpty(contentModelRelation))
                    {
                        isNodeCondition = true;
                        //按栏目范围搜索
                        if (!string.IsNullOrEmpty(nodeScope))
                        {
                            // "1,2" parses to [1, 2]. A non-numeric entry makes int.Parse throw;
                            // the catch below logs it and no results are produced.
                            List<int> nodeIds = Array.ConvertAll(nodeScope.Split(','), int.Parse).ToList();
                            // The list returned by GetNodeReferenceRelation replaces the parsed
                            // ids and is the one the filter uses.
                            nodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);

                            predicate = predicate.And(a => nodeIds.Contains(a.NodeId.Value));
                        }
                        else
                        {
                            // With no explicit scope, the nodes for each content-model id are
                            // collected from all sites and then passed through the same
                            // reference-relation step.
                            List<int> allNodeIds = new List<int>();
                            string[] s = contentModelRelation.Split(',');
                            foreach (string t in s)
                            {
                                // Each entry of contentModelRelation must be an integer, or
                                // int.Parse throws into the catch below.
                                int[] set = nodeLogic.GetAllSitesNodeList(int.Parse(t));
                                if (set.Count() > 0)
                                {
                                    allNodeIds.AddRange(set.ToList());
                                }
                            }
                            allNodeIds = nodeReferenceRelationLogic.GetNodeReferenceRelation(allNodeIds);

                            predicate = predicate.And(a => allNodeIds.Contains(a.NodeId.Value));
                        }
                    }
                    //按年份、时间段搜索

                    if (searchInfo.TimeType == TimeType.指定时间范围)
                    {
                        if (searchInfo.BeginTime != null && searchInfo.EndTime != null)
                        {
                            // The end date is moved to 23:59:59 of the same day, so articles
                            // published during that day still match.
                            searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month, searchInfo.EndTime.Value.Day, 23, 59, 59);

                            predicate = predicate.And(a => a.PublishTime >= searchInfo.BeginTime && a.PublishTime <= searchInfo.EndTime);

                        }
                        else if (searchInfo.BeginTime != null)
                        {
                            predicate = predicate.And(a => a.PublishTime >= searchInfo.BeginTime);
                        }
                        else if (searchInfo.EndTime != null)
                        {
                            searchInfo.EndTime = new DateTime(searchInfo.EndTime.Value.Year, searchInfo.EndTime.Value.Month, searchInfo.EndTime.Value.Day, 23, 59, 59);
                            predicate = predicate.And(a => a.PublishTime <= searchInfo.EndTime);
                        }
                    }
                    else
                    {
                        if (searchInfo.TimeType != TimeType.全部时间)
                        {
                            // Both values are overwritten by DateRanger. They are copied into
                            // locals so the expression uses the computed range.
                            DateTime bt = DateTime.MinValue;
                            DateTime et = DateTime.MinValue;
                            indexManage.DateRanger(searchInfo.TimeType, out bt, out et);
                            predicate = predicate.And(a => a.PublishTime >= bt && a.PublishTime <= et);
                        }
                    }
                    //如果作了栏目类别和栏目范围的查找则不再作附加查找，否则增加栏目表查找，避免索引缓存到应用程序之外时，栏目删除后，还能查到关联的文章，导致显示不出来
                    if (!isNodeCondition)
                    {
                        predicate = predicate.And(a => a.NodeId != null && a.NodeId != 0);
                    }




                    if (searchInfo.NormalSearchPage)
                    {
                        // The page is sorted by PublishTime descending. TotalItemCount is the
                        // count of all matches, not of this page, so PageCount reflects the whole
                        // result.
                        IPagedList<Article> articles = articleLogic.GetPagedList(new PageSearchParameters { PageIndex = searchInfo.PageIndex, PageSize = searchInfo.PageSize, SortColumn = "PublishTime", SortOrder = "Desc" }, predicate);
                        int totalCount = articles.TotalItemCount;
                        var resultList = articles;

                        //返回搜索结果
                        GetSearchResultModel(searchInfo, watch, totalCount, resultList);
                    }
                    else
                    {
                        // Without paging, at most PageSize newest articles are fetched. totalCount
                        // is only the number returned, so PageCount later comes out as 1, or 0
                        // when nothing matched.
                        var resultList = articleLogic.GetMany(searchInfo.PageSize, predicate, "PublishTime Desc").ToList();

                        int totalCount = resultList.Count();

                        //返回搜索结果
                        GetSearchResultModel(searchInfo, watch, totalCount, resultList);
                    }

                }
                catch (Exception exp)
                {
                    // The error is only logged. searchInfo keeps whatever fields were already set
                    // before the failure.
                    logger.AddFileLog(exp, "文章普通搜索出现异常:" + exp, null, null);
                }
            }
        }

        #endregion

        #region 私有函数
        /// <summary>
        /// 设置返回结果
        /// </summary>
        /// <param name="searchInfo"></param>
        /// <param name="watch"></param>
        /// <param name="totalCount"></param>
        /// <param name="resultList"></param>
        private void GetSearchResultModel(SearchInfo searchInfo, Stopwatch watch, int totalCount, IEnumerable<Article> resultList)
        {
            List<IndexContentModel> result = new List<IndexContentModel>();
            // Stopping here means SearchTime covers predicate building and the query, but not the
            // link building and highlighting below.
            watch.Stop();//暂停计时
            searchInfo.SearchTime = watch.ElapsedMilliseconds;//返回搜索时间
            // With 45 matches and PageSize 10, 45/10 = 4.5 rounds up to 5 pages.
            searchInfo.PageCount = ((int)Math.Ceiling((double)totalCount / searchInfo.PageSize));//返回搜索总页数
            // A requested page beyond the last one is pulled back, for example PageIndex 8 becomes
            // 5. When there are no pages, PageIndex is left as it was.
            if (searchInfo.PageCount > 0 && searchInfo.PageIndex > searchInfo.PageCount)
            {
                searchInfo.PageIndex = searchInfo.PageCount;
            }

            foreach (Article article in resultList)
            {
                // One node lookup is made per article. Articles whose node no longer exists are
                // skipped, but totalCount still counts them.
                var node = nodeLogic.GetEntity(n => n.NodeId == article.NodeId.Value);
                if (node != null)
                {
                    string url = ContentRouteUrlHelper.ContentUrlAsync(article);
                    // Site placeholders in the URL are replaced, using the article's department
                    // identifier when it has one.
                    url = pathHelper.ReplaceSiteUrl(url, true, article.GlobalDepartment?.Identifier);


                    // Only relative links are made absolute. Links that already contain a scheme,
                    // or that start with mailto:, are kept as they are.
                    if (!url.Contains("://") && !url.ToLower().Trim().StartsWith("mailto:"))
                    {
                        string departmentIdentifier = null;
                        // A department identifier goes into the absolute URL only when the node
                        // dispatches by department, the article has a department, and that
                        // department belongs to the node's site.
                        if (node.DispatchDepartmentEnabled
                            && article.DepartmentId != null
                            && article.GlobalDepartment.SiteId == node.SiteId)//只前台有效
                        {
                            departmentIdentifier = article.GlobalDepartment?.Identifier;
                        }
                        // One site lookup per article resolves the host that SiteHelper uses to
                        // build the absolute URL.
                        var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                        url = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, url, department: departmentIdentifier);
                    }

                    // The key joins the mold name with the content id, for example "Article" and
                    // 42 give "Article42". Title and content are stripped of HTML, and content is
                    // shortened by CutText(200).
                    var indexContentModel = new IndexContentModel
                    {
                        Key = NormalSearchProviderMoldName + article.ContentId.ToString(),
                        NodeId = article.NodeId.Value,
                        NodeName = node.NodeName,
                        Title = article.Title.RemoveHtml(),
                        Content = article.Content.RemoveHtml().CutText(200).ToString(),
                        LinkUrl = url,
                        Datetime = article.PublishTime,
                        SiteId = node.SiteId
                    };
                    // Highlighting runs on the finished model, after the HTML has been stripped,
                    // so the markup it adds stays in the result.
                    analyzer.SetHighLight(searchInfo.Keyword, indexContentModel, searchInfo.Keyword, false);

                    result.Add(indexContentModel);
                }
            }
            // The results are handed back through searchInfo, not as a return value. TotalCount is
            // the query count and can exceed the list length when articles were skipped.
            searchInfo.IndexContentModelList = result;
            searchInfo.TotalCount = totalCount;
        }
        #endregion
    }
}
