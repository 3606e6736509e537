/*
 * Turns public-information articles into full-text index entries and answers the search module's
 * lookups about nodes, content models and exact matches. GetIndexContent builds one entry for a
 * single article. GetIndexContentCount and GetAllIndexContentList share the same query filter, so
 * a rebuild can count the articles and then page through them. Both entry builders resolve the
 * article's node, site and optional department, turn the stored URL into an absolute link, and key
 * the entry by provider name plus content id. The remaining methods hand off to node,
 * content-model and public-information logic with little processing of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System.Linq.Expressions;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// Registered as an index content provider. Every dependency is injected and held read-only, and no
/// other state is kept between calls.
/// </summary>
public class PublicInformationIndexContentProvider : IIndexContentProvider, IInjectedService
{
    private readonly ContentMoldLogic contentMoldLogic;
    private readonly Common.Admin.BusinessLogic.SiteLogic siteLogic;
    private readonly NodeLogic nodeLogic;
    private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
    private readonly PublicInformationLogic publicInformationLogic;
    private readonly ILogger<PublicInformationIndexContentProvider> logger;
    private readonly BaseContentLogic<Models.PublicInformation> baseContentLogicPublicInformation;
    private readonly PathHelper pathHelper;
    private readonly GlobalDepartmentLogic globalDepartmentLogic;

    public PublicInformationIndexContentProvider(ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, NodeLogic nodeLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, PublicInformationLogic publicInformationLogic, BaseContentLogic<Models.PublicInformation> baseContentLogicPublicInformation, PathHelper pathHelper, ILogger<PublicInformationIndexContentProvider> logger, GlobalDepartmentLogic globalDepartmentLogic)
    {
        this.contentMoldLogic = contentMoldLogic;
        this.siteLogic = siteLogic;
        this.nodeLogic = nodeLogic;
        this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
        this.publicInformationLogic = publicInformationLogic;
        this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
        this.pathHelper = pathHelper;
        this.logger = logger;
        this.globalDepartmentLogic = globalDepartmentLogic;
    }

    /// <summary>
    /// This name also prefixes each index key, so an article with ContentId 42 gets the key
    /// PublicInformationIndexContentProvider42. Changing it would leave keys already stored in the
    /// index under the old prefix.
    /// </summary>
    public string IndexContentProviderName => "PublicInformationIndexContentProvider";

    public string IndexContentProviderDisplayName => "公开信息提供者";

    /// <summary>
    /// Resolves to the enum member's name, "PublicInformation".
    /// </summary>
    public string IndexContentProviderMoldName => nameof(Models.MoldType.PublicInformation);

    /// <summary>
    /// Always reports true; no license check is made here.
    /// </summary>
    public bool IsLicenseModule()
    {
        return true;
    }

    public bool IsAllowBindingModelAndNode()
    {
        return true;
    }

    /// <summary>
    /// Returns null when the article is missing, hidden from the front end, has no node (null or
    /// 0), its node is missing or has no content model, or its site is closed to visitors. Callers
    /// treat null as nothing to index.
    /// </summary>
    public IndexContentModel GetIndexContent(int id)
    {
        var publicInformation = baseContentLogicPublicInformation.GetEntity(id);
        if (publicInformation == null)
        {
            return null;
        }

        if (!publicInformation.ShowOnFront())
        {
            return null;
        }
        if (publicInformation?.NodeId == null || publicInformation.NodeId == 0)
        {
            return null;
        }

        // NodeId is known to be non-null and non-zero here, so .Value cannot throw.
        var node = nodeLogic.GetEntity(n => n.NodeId == publicInformation.NodeId.Value);
        if (node == null || node.MoldId == null)
        {
            return null;
        }

        var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
        if (!site.FrontEnable)
        {
            return null;
        }

        // The stored URL goes through site-URL replacement, using the department identifier when
        // the article has a department. The same department lookup feeds both this step and the
        // absolute-URL step below.
        var url = publicInformation.ContentUrlAsync();
        var department = publicInformation.DepartmentId != null ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == publicInformation.DepartmentId) : null;
        var contentUrl = pathHelper.ReplaceSiteUrl(url, true, department?.Identifier);
        // A leading "$" marks an upload path. With an upload directory of "upload",
        // "$/files/a.pdf" becomes "/upload/files/a.pdf". Replace swaps every "$" in the string,
        // not just the first.
        if (contentUrl.StartsWith("$"))
        {
            contentUrl = "/" + contentUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
        }
        // Links that already carry a scheme, and mailto links, are kept as they are. Only relative
        // paths are made absolute against the site.
        if (!contentUrl.Contains("://") && !contentUrl.ToLower().Trim().StartsWith("mailto:"))
        {
            string departmentIdentifier = null;
            // The department identifier goes into the absolute URL only when the node dispatches
            // by department and the department belongs to the node's site. Otherwise null is
            // passed.
            if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
            {
                departmentIdentifier = department?.Identifier;
            }
            contentUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, contentUrl, true, departmentIdentifier);

        }

        // ContentModelName stays null if no mold matches the node's MoldId.
        var contentMold = contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);

        // The same field mapping appears in GetAllIndexContentList; keep both in step so rebuilt
        // entries and single-article entries match. ExtendDisplayContent is a JSON object holding
        // the node name and the publisher.
        return new IndexContentModel
        {
            Key = IndexContentProviderName + publicInformation.ContentId,
            NodeId = publicInformation.NodeId.Value,
            Content = publicInformation.Content,
            Title = publicInformation.Title,
            TitleIntact = publicInformation.TitleIntact,
            LinkUrl = contentUrl,
            Datetime = publicInformation.PublishTime,
            SiteId = node.SiteId,
            SearchKeyword = publicInformation.Keyword,
            ContentModelName = contentMold?.MoldName,
            ExtendDisplayContent = JsonConvert.SerializeObject(new { 栏目 = node.NodeName, 发布者 = publicInformation.Publisher }),
            SpecialContent1 = publicInformation.Identifier,
            IsCloseSensitiveInformationFiltering = publicInformation.IsCloseSensitiveInformationFiltering
        };
    }

    /// <summary>
    /// Builds one page of index entries for a full rebuild. The filter leaves out articles whose
    /// BelongSiteId is a front-disabled site, articles with no node, and articles not shown on the
    /// front end, the same as GetIndexContentCount.
    /// </summary>
    public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
    {
        var exp = PredicateBuilder.True<Models.PublicInformation>();
        //不建索引站的内容
        var siteIds = siteLogic.GetMany(s => !s.FrontEnable)?.Select(s => s.SiteId).ToList();
        if (siteIds != null && siteIds.Any())
        {
            exp = exp.And(c => !siteIds.Contains(c.BelongSiteId.Value));
        }
        exp = exp.And(x => x.NodeId != null && x.NodeId != 0).And(ContentStatusHelper<Models.PublicInformation>.GetShowOnFrontExpression());
        // Only the listed columns are selected, and the first ToList loads every matching row.
        // Paging then runs in memory over rows ordered by ContentId, which keeps page contents
        // stable between calls. The rebuilt PublicInformation objects carry only these fields.
        var list = baseContentLogicPublicInformation.Repository.GetMany(exp).OrderBy(x => x.ContentId).Select(x => new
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
            x.Publisher,
            x.Identifier,
            x.IsCloseSensitiveInformationFiltering,
        }).ToList().ToPagedList(pageIndex, pageSize).Select(x => new Models.PublicInformation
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
            Publisher = x.Publisher,
            Identifier = x.Identifier,
            IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering,
        }).ToList();

        // Articles skipped below are not replaced. A page can therefore hold fewer than pageSize
        // entries, and the total across pages can be below GetIndexContentCount.
        var result = new List<IIndexContentModel>();
        foreach (var publicInformation in list)
        {
            var node = publicInformation.NodeId != null ? nodeLogic.GetEntity(n => n.NodeId == publicInformation.NodeId.Value) : null;
            // Each article is handled in its own try, so one failure is logged and the loop moves
            // on to the next article.
            try
            {
                // A missing node or missing mold is logged and skipped rather than thrown, where
                // GetIndexContent returns null instead.
                if (node == null)
                {
                    logger.AddFileLog($"重建索引异常，获取索引数据异常 : 未找到所属节点！数据信息：提供者-{IndexContentProviderDisplayName}；Id-{ publicInformation.ContentId}；标题-{ publicInformation.Title}；站点-{publicInformation.BelongSiteId}");
                    continue;
                }


                if (node.MoldId == null)
                {
                    logger.AddFileLog($"重建索引异常，获取索引数据异常 : 节点内容模型为空，所属节点不属于内容节点！数据信息：提供者-{IndexContentProviderDisplayName}；Id-{ publicInformation.ContentId}；标题-{ publicInformation.Title}；所属站点-{publicInformation.NodeId}；站点-{publicInformation.BelongSiteId}");
                    continue;
                }

                // There is no FrontEnable check here. Front-disabled sites were already filtered
                // out in the query, by the article's BelongSiteId rather than by the node's site.
                var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

                // These are the same URL steps as in GetIndexContent: site-URL replacement, the
                // "$" upload prefix, and an absolute URL for relative links.
                var url = publicInformation.ContentUrlAsync();
                var department = publicInformation.DepartmentId != null ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == publicInformation.DepartmentId) : null;
                var contentUrl = pathHelper.ReplaceSiteUrl(url, true, department?.Identifier);
                if (contentUrl.StartsWith("$"))
                {
                    contentUrl = "/" + contentUrl.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
                }
                if (!contentUrl.Contains("://") && !contentUrl.ToLower().Trim().StartsWith("mailto:"))
                {
                    string departmentIdentifier = null;
                    if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                    {
                        departmentIdentifier = department?.Identifier;
                    }
                    contentUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, contentUrl, true, departmentIdentifier);
                }

                var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);

                result.Add(new IndexContentModel
                {
                    Key = IndexContentProviderName + publicInformation.ContentId.ToString(),
                    NodeId = publicInformation.NodeId.Value,
                    Content = publicInformation.Content,
                    Title = publicInformation.Title,
                    TitleIntact = publicInformation.TitleIntact,
                    LinkUrl = contentUrl,
                    Datetime = publicInformation.PublishTime,
                    SiteId = node.SiteId,
                    SearchKeyword = publicInformation.Keyword,
                    ContentModelName = contentMold?.MoldName,
                    ExtendDisplayContent = JsonConvert.SerializeObject(new { 栏目 = node.NodeName, 发布者 = publicInformation.Publisher }),
                    SpecialContent1 = publicInformation.Identifier , 
                    IsCloseSensitiveInformationFiltering = publicInformation.IsCloseSensitiveInformationFiltering
                });
            }
            catch (Exception ex)
            {
                // Logs the exception with the article's id and title, and the entry is left out of
                // the result.
                logger.AddFileLog(ex, $"重建索引异常，获取索引数据异常 : {ex.Message}！数据信息：提供者-{IndexContentProviderDisplayName}；Id-{ publicInformation.ContentId}；标题-{ publicInformation.Title}；站点-{node.SiteId}");
            }
        }

        return result;
    }

    /// <summary>
    /// Counts with the same filter as GetAllIndexContentList so callers can size the pages. The
    /// count is taken before the per-article node checks, so articles skipped there are still
    /// counted.
    /// </summary>
    public int GetIndexContentCount()
    {
        var exp = PredicateBuilder.True<Models.PublicInformation>();
        //不建索引站的内容
        var siteIds = siteLogic.GetMany(s => !s.FrontEnable)?.Select(s => s.SiteId).ToList();
        if (siteIds != null && siteIds.Any())
        {
            exp = exp.And(c => !siteIds.Contains(c.BelongSiteId.Value));
        }
        exp = exp.And(x => x.NodeId != null && x.NodeId != 0);
        exp = exp.And(ContentStatusHelper<Models.PublicInformation>.GetShowOnFrontExpression());

        return baseContentLogicPublicInformation.Count(exp);
    }

    /// <summary>
    /// Finds the first article matching the keyword within the given nodes and site and converts it
    /// to an index model. Any exception is logged and null is returned, the same as when nothing
    /// matches.
    /// </summary>
    public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
    {
        try
        {
            var model = publicInformationLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
            return publicInformationLogic.GetAccurateSearchModel(model);
        }
        catch (Exception e)
        {
            logger.AddFileLog(e, "内容精准搜索出现异常:" + e);
        }

        return null;
    }

    /// <summary>
    /// Maps MoldId to MoldName for every mold of the public-information type, and is empty when
    /// none exist. Add throws if two molds share an id.
    /// </summary>
    public Dictionary<int, string> GetContentMolds()
    {
        var result = new Dictionary<int, string>();
        var molds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation).ToList();
        if (molds.Count > 0)
        {
            foreach (var mold in molds)
            {
                result.Add(mold.MoldId, mold.MoldName);
            }
        }
        return result;
    }

    /// <summary>
    /// Gets the node tree for the given molds from the public-information logic. A new AutoMapper
    /// configuration is built on each call.
    /// </summary>
    public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
    {
        var tree = publicInformationLogic.GetNodeTreeList(moldIds);
        var mapper = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<TreeParentNode, MenuNodeViewModel>()).CreateMapper();
        return tree.Select(n => mapper.Map<TreeParentNode>(n)).ToList();
    }

    /// <summary>
    /// Hands the node ids to the reference-relation logic and returns its list unchanged.
    /// </summary>
    public List<int> GetReferenceNodeIds(List<int> nodeIds)
    {
        return nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
    }

    /// <summary>
    /// Returns the names of the node's parents in the order the node logic gives them.
    /// </summary>
    public List<string> GetParentNodeNames(int nodeId)
    {
        return nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
    }

    /// <summary>
    /// Names come back in query order, not in the order of moldIds. Ids with no matching mold add
    /// nothing, and the result is null if the query returns null.
    /// </summary>
    public List<string> GetModelNames(List<int> moldIds)
    {
        return contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
    }

    /// <summary>
    /// Same rules as GetModelNames, applied to node ids and node names.
    /// </summary>
    public List<string> GetNodeNames(List<int> nodeIds)
    {
        return nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
    }
}
