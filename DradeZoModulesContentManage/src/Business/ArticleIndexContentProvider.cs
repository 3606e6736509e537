/*
 * Turns front-end-visible articles into full-text index entries and answers the search module's
 * lookups about content models and nodes. GetIndexContent builds one entry from an article id.
 * GetAllIndexContentList builds a page of entries, and GetIndexContentCount counts articles under
 * the same site, node and status filter. Both build paths resolve the article's node, site,
 * department and content model to get an absolute link URL and a model name, and both give an
 * article the same key. The other methods pass straight through to the node, content model,
 * reference and article logic services, and the class keeps no mutable state beyond the injected
 * services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 文章索引内容提供者
    /// </summary>
    public class ArticleIndexContentProvider : IIndexContentProvider, IInjectedService
    {
        /// <summary>
        /// Injected services, assigned once in the constructor and only read afterwards; the logger
        /// receives the file-log entries written while rebuilding and searching.
        /// </summary>
        private readonly ILogger<ArticleIndexContentProvider> logger;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly ArticleLogic articleLogic;
        private readonly PathHelper pathHelper;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        public ArticleIndexContentProvider(ContentMoldLogic contentMoldLogic
            , SiteLogic siteLogic
            , NodeLogic nodeLogic
            , NodeReferenceRelationLogic nodeReferenceRelationLogic
            , ArticleLogic articleLogic
            , PathHelper pathHelper
            , ILogger<ArticleIndexContentProvider> logger
            , GlobalDepartmentLogic globalDepartmentLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.articleLogic = articleLogic;
            this.pathHelper = pathHelper;
            this.logger = logger;
            this.globalDepartmentLogic = globalDepartmentLogic;
        }

        /// <summary>
        /// 提供者名称
        /// </summary>
        public string IndexContentProviderName => "ArticleIndexContentProvider";

        /// <summary>
        /// 提供者名称
        /// </summary>
        public string IndexContentProviderDisplayName => "文章提供者";

        /// <summary>
        /// 指定内容模型类型
        /// </summary>
        public string IndexContentProviderMoldName => MoldType.Article.ToString();

        /// <summary>
        /// 是否是授权者模块
        /// </summary>
        /// <returns></returns>
        public bool IsLicenseModule()
        {
            // Constant true; no configuration or state is consulted.
            return true;
        }

        /// <summary>
        /// Constant true as well, independent of any article, node or model.
        /// </summary>
        public bool IsAllowBindingModelAndNode()
        {
            return true;
        }

        /// <summary>
        /// 根据内容Id获取索引内容
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IndexContentModel GetIndexContent(int id)
        {
            // Returns null, meaning no index entry, when the article is missing, not shown on the
            // front end, has no node (null or 0), its node is missing or has no content model, or
            // its site's front end is off.
            Article article = articleLogic.GetEntity(id);

            if (article == null)
                return null;

            // Uses the same front-end visibility rule that the list and count queries apply
            // through ContentStatusHelper, so a single-article rebuild and a full rebuild agree on
            // which articles are indexed.
            if (article.ShowOnFront() == false)
                return null;

            // A NodeId of 0 is treated like no node, matching the NodeId filter in
            // GetAllIndexContentList and GetIndexContentCount.
            if (article?.NodeId == null || article.NodeId == 0)
                return null;

            Node node = nodeLogic.GetEntity(n => n.NodeId == article.NodeId.Value);
            // A node without a MoldId is not a content node, so its articles get no index entry.
            if (node == null || node.MoldId == null)
                return null;

            //获取站点
            Site site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

            //如果站点前台不启用，则跳过执行
            if (site.FrontEnable == false)
                return null;

            //组装链接Url
            string articleUrl = article.ContentUrlAsync();

            // The department is looked up only when the article names one. Its Identifier is
            // passed to the site URL replacement below and may also become the dispatch identifier
            // for the absolute URL.
            GlobalDepartment department = article.DepartmentId == null ? null : globalDepartmentLogic.GetEntity(x => x.DepartmentId == article.DepartmentId);

            //处理链接的路径
            string itemUrl = pathHelper.ReplaceSiteUrl(articleUrl, true, department?.Identifier);

            //重设图片路径
            if (itemUrl.StartsWith("$"))
            {
                //使用上传配置获取文件上传自定义文件夹名称
                itemUrl = "/" + itemUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
            }

            // 如果Url中的域名为空，转为绝对地址
            if (!itemUrl.Contains("://") && !itemUrl.ToLower().Trim().StartsWith("mailto:"))
            {
                string dispatchIdentifier = null;
                // The department is used for dispatch only when the node has dispatch enabled and
                // the department belongs to the node's own site. For example, a department on site
                // 3 with a node on site 5 leaves dispatchIdentifier null.
                if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                {
                    dispatchIdentifier = department?.Identifier;
                }
                // Only links without "://" and not starting with "mailto:" (checked
                // case-insensitively after trimming) reach here. A relative path such as
                // "/news/1.html" is made absolute against the node's site, with
                // GetSiteByDefaultSiteId passed as a method group for the helper to call.
                itemUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, itemUrl, true, dispatchIdentifier);
            }

            // A missing content model does not stop indexing; ContentModelName then becomes null
            // through the null-conditional access.
            ContentMold contentMold = contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);

            // The key is the provider name followed by the content id. For example, ContentId 42
            // gives "ArticleIndexContentProvider42", which is the same key GetAllIndexContentList
            // produces for that article.
            IndexContentModel result = new IndexContentModel
            {
                Key = IndexContentProviderName + article.ContentId,
                NodeId = article.NodeId.Value,
                Title = article.Title,
                TitleIntact = article.TitleIntact,
                Content = article.Content,
                LinkUrl = itemUrl,
                Datetime = article.PublishTime,
                SiteId = node.SiteId,
                SearchKeyword = article.Keyword,
                ContentModelName = contentMold?.MoldName,
                IsCloseSensitiveInformationFiltering = article.IsCloseSensitiveInformationFiltering
            };

            return result;
        }

        /// <summary>
        /// 获取索引内容
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
        {
            // Starts from an always-true predicate so each filter below can be ANDed on optionally
            // and the combined expression still goes to the repository in one query.
            Expression<Func<Article, bool>> lambda = PredicateBuilder.True<Article>();

            //获取没有开启前台的站点
            List<int> siteIds = siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId).ToList();
            // When every site has its front end enabled, no site filter is added at all, rather
            // than a Contains over an empty list.
            if (siteIds != null && siteIds.Any())
            {
                //过滤站点
                lambda = lambda.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }
            lambda = lambda.And(x => x.NodeId != null && x.NodeId != 0);
            // The NodeId and visibility conditions here repeat those in GetIndexContentCount, so
            // page totals derived from that count line up with this query.
            lambda = lambda.And(ContentStatusHelper<Article>.GetShowOnFrontExpression());

            // Selects only the needed columns into an anonymous type and orders by ContentId so
            // consecutive pages do not overlap. It then pages and materialises the rows, and
            // rebuilds lightweight Article objects so the same Article member calls used in
            // GetIndexContent can run on them.
            var result = articleLogic.Repository.GetMany(lambda).OrderBy(x => x.ContentId).Select(x => new
            {
                x.ContentId,
                x.BelongSiteId,
                x.NodeId,
                x.Title,
                x.TitleIntact,
                x.Content,
                x.LinkUrl,
                x.ContentRouteUrl,
                x.DepartmentId,
                x.PublishTime,
                x.Keyword,
                x.IsCloseSensitiveInformationFiltering
            }).ToPagedList(pageIndex, pageSize).ToList().Select(x => new Article()
            {
                ContentId = x.ContentId,
                BelongSiteId = x.BelongSiteId,
                NodeId = x.NodeId,
                Title = x.Title,
                TitleIntact = x.TitleIntact,
                Content = x.Content,
                LinkUrl = x.LinkUrl,
                ContentRouteUrl = x.ContentRouteUrl,
                DepartmentId = x.DepartmentId,
                PublishTime = x.PublishTime,
                Keyword = x.Keyword,
                IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering
            }).ToList();

            // May hold fewer than pageSize items, because articles that fail the node checks or
            // throw are skipped.
            List<IIndexContentModel> listResult = new List<IIndexContentModel>();

            // Each article costs separate node, site, department and content model lookups.
            foreach (Article article in result)
            {
                //如果所属节点为空或者不是内容节点，并且不是URL连接，都过滤掉
                Node node = article.NodeId == null ? null : nodeLogic.GetEntity(n => n.NodeId == article.NodeId.Value);

                // Failures are handled per article, so one bad article is logged and skipped
                // instead of aborting the whole page.
                try
                {
                    // The node is checked again here even though the query required a NodeId,
                    // because that id may point to a node that no longer exists.
                    if (node == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 未找到所属节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + article.ContentId + "；标题-" + article.Title + "；站点-" + article.BelongSiteId);
                        continue;
                    }

                    // Mirrors the MoldId check in GetIndexContent; the article is logged and
                    // skipped rather than indexed without a model.
                    if (node.MoldId == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 节点内容模型为空，所属节点不属于内容节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + article.ContentId + "；标题-" + article.Title + "；所属节点-" + node.NodeId + "；站点-" + article.BelongSiteId);
                        continue;
                    }

                    //获取站点
                    Site site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

                    //链接地址
                    string articleUrl = article.ContentUrlAsync();

                    // From here to the entry construction, the steps repeat GetIndexContent so
                    // both paths produce identical URLs and keys, except that the site front-end
                    // flag is not re-checked, since the query already excluded those sites.
                    GlobalDepartment department = article.DepartmentId == null ? null : globalDepartmentLogic.GetEntity(x => x.DepartmentId == article.DepartmentId);

                    //处理链接的路径
                    string itemUrl = pathHelper.ReplaceSiteUrl(articleUrl, true, department?.Identifier);

                    //重设图片路径
                    if (itemUrl.StartsWith("$"))
                    {
                        //使用上传配置获取文件上传自定义文件夹名称
                        itemUrl = "/" + itemUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
                    }

                    // 如果Url中的域名为空，转为绝对地址
                    if (!itemUrl.Contains("://") && !itemUrl.ToLower().Trim().StartsWith("mailto:"))
                    {
                        string dispatchIdentifier = null;
                        // Same dispatch rule as in GetIndexContent: the department must belong to
                        // the node's site and the node must have dispatch enabled.
                        if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                        {
                            dispatchIdentifier = department?.Identifier;
                        }
                        itemUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, itemUrl, true, dispatchIdentifier);
                    }

                    // Looks up the model by the node's MoldId, which is known to be non-null at
                    // this point.
                    ContentMold contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);

                    IndexContentModel indexContentModel = new IndexContentModel
                    {
                        Key = IndexContentProviderName + article.ContentId,
                        NodeId = article.NodeId.Value,
                        Title = article.Title,
                        TitleIntact = article.TitleIntact,
                        Content = article.Content,
                        LinkUrl = itemUrl,
                        Datetime = article.PublishTime,
                        SiteId = node.SiteId,
                        SearchKeyword = article.Keyword,
                        ContentModelName = contentMold?.MoldName,
                        IsCloseSensitiveInformationFiltering = article.IsCloseSensitiveInformationFiltering
                    };

                    // Only articles that pass every check and build without an exception are
                    // added.
                    listResult.Add(indexContentModel);
                }
                catch (System.Exception ex)
                {
                    // Logs the exception together with the article's id, title and site, then
                    // moves on to the next article.
                    logger.AddFileLog(ex, "重建索引异常，获取索引数据异常 : " + ex.Message + "！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + article.ContentId + "；标题-" + article.Title + "；站点-" + node.SiteId);
                    continue;
                }
            }

            // Entries are in ContentId order, because the loop follows the ordered page.
            return listResult;
        }

        /// <summary>
        /// 获取单个内容模型的内容总数
        /// </summary>
        /// <returns></returns>
        public int GetIndexContentCount()
        {
            // Builds the same predicate as GetAllIndexContentList. The count can exceed the number
            // of entries finally produced, because per-article node checks happen only when the
            // entries are built.
            Expression<Func<Article, bool>> lambda = PredicateBuilder.True<Article>();

            //获取没有开启前台的站点
            List<int> siteIds = siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId).ToList();
            if (siteIds != null && siteIds.Any())
            {
                //过滤站点
                lambda = lambda.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }
            lambda = lambda.And(c => c.NodeId != null && c.NodeId != 0);
            lambda = lambda.And(ContentStatusHelper<Article>.GetShowOnFrontExpression());
            // Counts through ArticleLogic rather than the repository, with the combined predicate.
            return articleLogic.Count(lambda);
        }

        /// <summary>
        /// 精准搜索所有文章
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="nodeIds">所属节点</param>
        /// <param name="siteId">站点Id</param>
        /// <returns></returns>
        public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
        {
            try
            {
                // Finds the first article matching the keyword within the given nodes and site,
                // and turns it into a search model.
                var article = articleLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
                var result = articleLogic.GetAccurateSearchModel(article);
                // A null model means nothing is returned for this keyword.
                if (result != null)
                {
                    // Replaces the model's content with the article body stripped of HTML and cut
                    // by CutText to 200.
                    result.Content = article.Content.RemoveHtml().CutText(200).ToString();
                    return result;
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and falls through to the null return, so callers see the
                // same result for a failure as for no match.
                logger.AddFileLog(ex, "文章精准搜索出现异常:" + ex);
            }

            return null;
        }

        /// <summary>
        /// 获取内容模型Id和名称字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetContentMolds()
        {
            Dictionary<int, string> dictResult = new Dictionary<int, string>();

            // Only models of the Article type are listed, which matches
            // IndexContentProviderMoldName.
            List<ContentMold> contentMolds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).ToList();
            if (contentMolds.Count > 0)
            {
                foreach (var contentMold in contentMolds)
                {
                    // Dictionary.Add would throw if two models shared a MoldId.
                    dictResult.Add(contentMold.MoldId, contentMold.MoldName);
                }
            }

            return dictResult;
        }

        /// <summary>
        /// 根据节点模型获取节点列表
        /// </summary>
        /// <param name="moldIds">节点类型Id</param>
        /// <returns></returns>
        public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
        {
            // Gets the node tree for the given model ids from ArticleLogic.
            var dataSource = articleLogic.GetNodeTreeList(moldIds);

            // A new AutoMapper configuration and mapper are created on every call, and each item
            // of dataSource is mapped to a TreeParentNode.
            var configurationProvider = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<TreeParentNode, MenuNodeViewModel>();
            });
            var iMapper = configurationProvider.CreateMapper();
            var nodes = dataSource.Select(n => iMapper.Map<TreeParentNode>(n)).ToList();

            return nodes;
        }

        /// <summary>
        /// 查询节点是否有引用同族
        /// </summary>
        /// <param name="nodeIds">节点Id</param>
        /// <returns></returns>
        public List<int> GetReferenceNodeIds(List<int> nodeIds)
        {
            // Delegates entirely to NodeReferenceRelationLogic for the given node ids.
            return nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
        }

        /// <summary>
        /// 获取节点的所有父节点
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns></returns>
        public List<string> GetParentNodeNames(int nodeId)
        {
            // Returns only the names, in the order GetParentNodes yields the parent nodes.
            return nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }

        /// <summary>
        /// 根据模型Id查询模型名
        /// </summary>
        public List<string> GetModelNames(List<int> moldIds)
        {
            // Returns null if GetMany returns null. The names are not paired with their ids, and
            // ids with no matching model simply contribute nothing.
            return contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
        }

        /// <summary>
        /// 根据节点Id集合查询节点名
        /// </summary>
        public List<string> GetNodeNames(List<int> nodeIds)
        {
            // As with GetModelNames, the names come back in query order, unpaired with ids, and
            // unknown node ids are silently dropped.
            return nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
        }
    }
}
