/*
 * Turns published content items into full-text search index entries and answers admin queries
 * about content models, node trees and names. GetIndexContent builds one entry and
 * GetAllIndexContentList builds a page of them. Both resolve the item's node, site, optional
 * department and model, then turn its route URL into an absolute link. GetIndexContentCount
 * applies the same filter as the paged query, so callers can use it to work out how many pages to
 * request. The remaining members delegate to the content, node, model and reference-relation logic
 * classes held in read-only fields.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentIndexContentProvider:IIndexContentProvider, IInjectedService
    {
        private readonly ILogger<ContentIndexContentProvider> logger;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly ContentLogic contentLogic;
        /// <summary>
        /// Serves the single-item lookup in GetIndexContent and the total in GetIndexContentCount,
        /// while the paged bulk query goes through contentLogic.Repository.
        /// </summary>
        private readonly BaseContentLogic<Content> baseContentLogicContent;
        private readonly PathHelper pathHelper;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        public ContentIndexContentProvider(ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, NodeLogic nodeLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, ContentLogic contentLogic, BaseContentLogic<Content> baseContentLogicContent, PathHelper pathHelper, ILogger<ContentIndexContentProvider> logger, GlobalDepartmentLogic globalDepartmentLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.contentLogic = contentLogic;
            this.baseContentLogicContent = baseContentLogicContent;
            this.pathHelper = pathHelper;
            this.logger = logger;
            this.globalDepartmentLogic = globalDepartmentLogic;
        }
        /// <summary>
        /// 内容索引提供者的名称
        /// </summary>
        public string IndexContentProviderName => "ContentIndexContentProvider";
        /// <summary>
        /// 内容索引提供者的显示名称
        /// </summary>
        public string IndexContentProviderDisplayName => "内容提供者";
        /// <summary>
        /// 当前提供者支持的模型名称
        /// </summary>
        public string IndexContentProviderMoldName => MoldType.Content.ToString();
        /// <summary>
        /// 是否为授权模块
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }
        /// <summary>
        /// 是否允许绑定模型和节点
        /// </summary>
        public bool IsAllowBindingModelAndNode()
        {
            return true;
        }
        /// <summary>
        /// 获取索引内容实体
        /// </summary>
        public IndexContentModel GetIndexContent(int id)
        {
            // Each guard below returns null, which means the item is not indexed. That happens
            // when the item is missing or not shown on the front end, when it has no node, when
            // its node is missing or has no content model, or when its site has the front end
            // disabled.
            var content = baseContentLogicContent.GetEntity(id);
            if (content == null)
                return null;
            if (content.ShowOnFront() == false)
                return null;
            // A NodeId of 0 is treated the same as no node at all.
            if (content == null || content.NodeId == null || content.NodeId == 0)
                return null;
            var node = nodeLogic.GetEntity(n => n.NodeId == content.NodeId.Value);
            if (node == null || node.MoldId == null)
                return null;
            // Items on a site with the front end disabled are dropped here, which matches the site
            // exclusion in the bulk query.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            if (!site.FrontEnable)
                return null;
            var url = ContentRouteUrlHelper.ContentUrlAsync(content);
            var department = content.DepartmentId.HasValue
                ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == content.DepartmentId)
                : null;
            var absoluteUrl = pathHelper.ReplaceSiteUrl(url, true, department?.Identifier);
            // A "$" is replaced everywhere in the string by the upload directory and a "/" is
            // prefixed. For example, "$/files/a.pdf" with an upload directory of "uploads" becomes
            // "/uploads/files/a.pdf".
            if (absoluteUrl.StartsWith("$"))
            {
                absoluteUrl = $"/{absoluteUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory)}";
            }
            // Links containing "://" or starting with "mailto:" (case and surrounding spaces
            // ignored for that check) are kept as they are. Anything else, such as "/news/5.html",
            // is made absolute against the site.
            var isAbsoluteUrl = absoluteUrl.Contains("://") || absoluteUrl.ToLower().Trim().StartsWith("mailto:");
            if (!isAbsoluteUrl)
            {
                string siteIdentifier = null;
                // The department identifier is passed on only when the node dispatches by
                // department and the department belongs to the node's own site; otherwise null is
                // passed.
                if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                {
                    siteIdentifier = department?.Identifier;
                }
                absoluteUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId,
                        absoluteUrl, true, siteIdentifier);
            }
            var mold = contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value
            );
            // The key joins the provider name and the content id, so item 42 gets
            // "ContentIndexContentProvider42". ContentModelName stays null when no model record
            // matches.
            return new IndexContentModel()
            {
                Key = IndexContentProviderName + content.ContentId,
                NodeId = content.NodeId.Value,
                Title = content.Title,
                TitleIntact = content.TitleIntact,
                LinkUrl = absoluteUrl,
                Datetime = content.PublishTime,
                SiteId = node.SiteId,
                SearchKeyword = content.Keyword,
                ContentModelName = mold?.MoldName,
                IsCloseSensitiveInformationFiltering = content.IsCloseSensitiveInformationFiltering
            };
        }
        /// <summary>
        /// 获取全部索引内容实体集合
        /// </summary>
        public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
        {
            // Collects the ids of sites whose front end is disabled, so their content can be left
            // out of the query.
            var siteIds = siteLogic.GetMany(s => !s.FrontEnable)?.Select(s => s.SiteId).ToList();
            System.Linq.Expressions.Expression<Func<Content, bool>> expression =
                PredicateBuilder.True<Content>();
            if (siteIds != null && siteIds.Any())
            {
                expression = expression.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }
            // Only items with a non-zero node that pass the show-on-front rule are kept.
            // GetIndexContentCount builds the same predicate.
            expression = expression.And(x => x.NodeId != null && x.NodeId != 0)
                .And(ContentStatusHelper<Content>.GetShowOnFrontExpression());
            // Ordering by ContentId keeps page boundaries stable between calls. The projection
            // loads only the columns needed to build the link and the index model.
            var data = contentLogic.Repository.GetMany(expression).OrderBy(x => x.ContentId)
                .Select(x => new Content()
                {
                    ContentId = x.ContentId,
                    BelongSiteId = x.BelongSiteId,
                    NodeId = x.NodeId,
                    Title = x.Title,
                    TitleIntact = x.TitleIntact,
                    LinkUrl = x.LinkUrl,
                    ContentRouteUrl = x.ContentRouteUrl,
                    DepartmentId = x.DepartmentId,
                    PublishTime = x.PublishTime,
                    Keyword = x.Keyword,
                    IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering
                }).ToPagedList(pageIndex, pageSize).ToList();
            var list = new List<IIndexContentModel>();
            foreach (var content in data)
            {
                // Each item on the page resolves its node, site, department and model with
                // separate lookups.
                var node = content.NodeId != null
                    ? nodeLogic.GetEntity(n => n.NodeId == content.NodeId.Value)
                    : null;
                // Per-item errors are caught so that one bad row is logged and skipped instead of
                // aborting the whole page.
                try
                {

                    // A missing node or a node without a content model is logged with the item's
                    // id, title and site, and the item is skipped.
                    if (node == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : " +
                                                            "未找到所属节点！数据信息：提供者-"
                                                            + IndexContentProviderDisplayName + "；Id-" +
                                                            content.ContentId + "；标题-" + content.Title + "；站点-" +
                                                            content.BelongSiteId);
                        continue;
                    }

                    if (node.MoldId == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : "
                                                            + "节点内容模型为空，所属节点不属于内容节点！数据信息：提供者-"
                                                            + IndexContentProviderDisplayName + "；Id-" +
                                                            content.ContentId + "；标题-" + content.Title + "；所属节点-" +
                                                            content.NodeId + "；站点-" + content.BelongSiteId);

                        continue;
                    }
                    // There is no FrontEnable check here because the query already left out sites
                    // with the front end disabled.
                    var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                    var url = ContentRouteUrlHelper.ContentUrlAsync(content);
                    var department = content.DepartmentId.HasValue
                        ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == content.DepartmentId)
                        : null;
                    var absoluteUrl = pathHelper.ReplaceSiteUrl(url, true, department?.Identifier);
                    if (absoluteUrl.StartsWith("$"))
                    {
                        absoluteUrl = $"/{absoluteUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory)}";
                    }
                    var isAbsoluteUrl = absoluteUrl.Contains("://") || absoluteUrl.ToLower().Trim().StartsWith("mailto:");
                    if (!isAbsoluteUrl)
                    {
                        string siteIdentifier = null;
                        if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                        {
                            siteIdentifier = department?.Identifier;
                        }
                        absoluteUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId,
                            absoluteUrl, true, siteIdentifier);
                    }
                    var mold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
                    var model = new IndexContentModel()
                    {
                        Key = IndexContentProviderName + content.ContentId,
                        NodeId = content.NodeId.Value,
                        Title = content.Title,
                        TitleIntact = content.TitleIntact,
                        LinkUrl = absoluteUrl,
                        Datetime = content.PublishTime,
                        SiteId = node.SiteId,
                        SearchKeyword = content.Keyword,
                        ContentModelName = mold?.MoldName,
                        IsCloseSensitiveInformationFiltering = content.IsCloseSensitiveInformationFiltering
                    };
                    list.Add(model);
                }
                catch (Exception e)
                {
                    // The failing item is left out of the result after its id, title and site are
                    // logged.
                    logger.AddFileLog(e, "重建索引异常，获取索引数据异常 : " + e.Message + "！数据信息：提供者-"
                                                        + IndexContentProviderDisplayName + "；Id-" + content.ContentId +
                                                        "；标题-" + content.Title + "；站点-" + node.SiteId);
                }
            }

            // Items skipped above are simply absent, so a page can hold fewer than pageSize
            // entries, and the total from GetIndexContentCount can exceed the number of entries
            // actually produced.
            return list;
        }

        /// <summary>
        /// 获取索引内容实体的总数
        /// </summary>
        public int GetIndexContentCount()
        {
            // Builds the same predicate as GetAllIndexContentList: it leaves out sites with the
            // front end disabled, drops items with a null or 0 node, and applies the show-on-front
            // rule.
            System.Linq.Expressions.Expression<Func<Content, bool>> expression =
                PredicateBuilder.True<Content>();
            var siteIds = siteLogic.GetMany(s => !s.FrontEnable)?.Select(s => s.SiteId).ToList();
            if (siteIds != null && siteIds.Any())
            {
                expression = expression.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }
            expression = expression.And(x => x.NodeId != null && x.NodeId != 0)
                .And(ContentStatusHelper<Content>.GetShowOnFrontExpression());
            return this.baseContentLogicContent.Count(expression);

        }
        /// <summary>
        /// 精准搜索
        /// </summary>
        public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
        {
            // Takes the first content matching the keyword within the given nodes and site and
            // converts it to a search model. Any exception is logged and reported to the caller as
            // null.
            try
            {
                var content = contentLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
                return contentLogic.GetAccurateSearchModel(content);
            }
            catch (Exception e)
            {
                logger.AddFileLog(e, "内容精准搜索出现异常:" + e)
                    ;
            }

            return null;
        }
        /// <summary>
        /// 获取内容模型键值对
        /// </summary>
        public Dictionary<int, string> GetContentMolds()
        {
            // Maps model id to model name for content-type models only. When there are none, an
            // empty dictionary is returned.
            var dic = new Dictionary<int, string>();
            var list = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Content).ToList();
            if (list.Count > 0)
            {
                foreach (var v in list)
                {
                    dic.Add(v.MoldId, v.MoldName);
                }
            }

            return dic;
        }
        /// <summary>
        /// 获取节点树状视图
        /// </summary>
        public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
        {
            var list = contentLogic.GetNodeTreeList(moldIds);
            IMapper mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<TreeParentNode, MenuNodeViewModel>();
            }).CreateMapper();

            return list.Select(n => mapper.Map<TreeParentNode>(n)).ToList();
        }
        /// <summary>
        /// 获取节点的引用节点ids
        /// </summary>
        public List<int> GetReferenceNodeIds(List<int> nodeIds)
        {
            return nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
        }
        /// <summary>
        /// 获取所属节点名称
        /// </summary>
        public List<string> GetParentNodeNames(int nodeId)
        {
            // Names come back in the order GetParentNodes returns the nodes.
            return nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }
        /// <summary>
        /// 根据模型ids获取模型名称
        /// </summary>
        public List<string> GetModelNames(List<int> moldIds)
        {
            // Names follow the query's order, not the order of moldIds, and ids with no match are
            // left out. If GetMany returns null, the result is null rather than an empty list.
            return contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
        }
        /// <summary>
        /// 根据节点ids获取节点名称
        /// </summary>
        public List<string> GetNodeNames(List<int> nodeIds)
        {
            // As with GetModelNames, unmatched node ids are left out, and the result is null if
            // GetMany returns null.
            return nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
        }
    }
}
