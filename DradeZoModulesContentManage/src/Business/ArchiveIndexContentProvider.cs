/*
 * Turns archive records into search index entries and answers the lookups that search needs for
 * archives. GetIndexContent builds one entry by id, and GetAllIndexContentList builds one page of
 * entries. Both resolve the archive's node, site, department and content model, then turn the
 * archive's route into an absolute link. GetIndexContentCount applies the same filter as the paged
 * list, so that the total and the pages describe the same set. The remaining methods pass content
 * model, node tree, node name and node reference queries to the injected logic classes.
 * AccurateSearch returns null instead of throwing.
 */
using AutoMapper;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 档案索引内容提供者
    /// </summary>
    public class ArchiveIndexContentProvider : IIndexContentProvider, IInjectedService
    {
        /// <summary>
        /// The services are set once in the constructor and never reassigned, and the class keeps
        /// no other state, so its methods can be called in any order.
        /// </summary>
        private readonly ILogger<ArchiveIndexContentProvider> _logger;
        private readonly ContentMoldLogic _contentMoldLogic;
        private readonly SiteLogic _siteLogic;
        private readonly NodeLogic _nodeLogic;
        private readonly NodeReferenceRelationLogic _nodeReferenceRelationLogic;
        private readonly ArchiveLogic _archiveLogic;
        private readonly BaseContentLogic<Archive> _baseContentLogicArchive;
        private readonly PathHelper _pathHelper;
        private readonly GlobalDepartmentLogic _globalDepartmentLogic;

        public ArchiveIndexContentProvider(ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, NodeLogic nodeLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, ArchiveLogic archiveLogic, BaseContentLogic<Archive> baseContentLogicArchive, PathHelper pathHelper, ILogger<ArchiveIndexContentProvider> logger
            , GlobalDepartmentLogic globalDepartmentLogic)
        {

            _contentMoldLogic = contentMoldLogic;
            _siteLogic = siteLogic;
            _nodeLogic = nodeLogic;
            _nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            _archiveLogic = archiveLogic;
            _baseContentLogicArchive = baseContentLogicArchive;
            _pathHelper = pathHelper;
            _logger = logger;
            _globalDepartmentLogic = globalDepartmentLogic;
        }

        /// <summary>
        /// 类的实例名, 全系统唯一
        /// </summary>
        public string IndexContentProviderName => "ArchiveIndexContentProvider";
        /// <summary>
        /// 显示名
        /// </summary>
        public string IndexContentProviderDisplayName => "档案提供者";
        /// <summary>
        /// 所属模块, 自动设置
        /// </summary>
        public string IndexContentProviderMoldName => MoldType.Archive.ToString();

        /// <summary>
        /// 是否为授权模块
        /// </summary>
        public bool IsLicenseModule() => true;
        /// <summary>
        /// 是否允许将内容绑定到节点
        /// </summary>
        public bool IsAllowBindingModelAndNode() => true;



        /// <summary>
        /// 获取内容
        /// </summary>
        public IndexContentModel GetIndexContent(int id)
        {
            // Returning null means this archive is not to be indexed. That happens when it is
            // missing, hidden from the front, has no node, has a missing node or one with no
            // content model, or sits on a site with front display off.
            var archive = _baseContentLogicArchive.GetEntity(id);
            if (archive == null) return null;
            //是否能在前台展示显示
            if (archive.ShowOnFront() == false)
            {
                return null;
            }
            if (archive.NodeId == null || archive.NodeId == 0)
            {
                return null;
            }
            // The check above ensures NodeId has a non-zero value before .Value is read.
            var node = _nodeLogic.GetEntity(n => n.NodeId == archive.NodeId.Value);

            if (node == null || node.MoldId == null)
            {
                return null;
            }

            // The site is looked up by the node's SiteId, not the archive's BelongSiteId, so the
            // front display check follows the node's site.
            var site = _siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            if (!site.FrontEnable)
            {
                return null;
            }
            //根据域名前缀加文章URL生成完整的访问路径
            var newRelateUrl = ContentRouteUrlHelper.ContentUrlAsync(archive);
            // A department is loaded only when the archive names one; its Identifier goes to
            // ReplaceSiteUrl and may also become the dispatch identifier below.
            var department = archive.DepartmentId != null ? _globalDepartmentLogic.GetEntity(x => x.DepartmentId == archive.DepartmentId) : null;
            var urlReplaceSite = _pathHelper.ReplaceSiteUrl(newRelateUrl, true, department?.Identifier);
            // A link that begins with "$" has every "$" replaced by the upload directory and gets
            // a leading "/"; with an upload directory of upload, "$/a.pdf" becomes
            // "/upload/a.pdf".
            if (urlReplaceSite.StartsWith("$"))
            {
                urlReplaceSite = "/" + urlReplaceSite.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
            }
            // Only relative links are made absolute; a link containing "://", or starting with
            // "mailto:" in any letter case after trimming, is kept as it is.
            if (!urlReplaceSite.Contains("://") && !urlReplaceSite.ToLower().Trim().StartsWith("mailto:"))
            {
                string dispatchDepartmentIdentifier = null;
                // The department is used for dispatch only when the node allows it and the
                // department belongs to the node's site; otherwise the identifier stays null.
                if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                {
                    dispatchDepartmentIdentifier = department?.Identifier;
                }
                //绝对路径
                urlReplaceSite = SiteHelper.GetAbsoluteUrl(site, _siteLogic.GetSiteByDefaultSiteId, urlReplaceSite, true, dispatchDepartmentIdentifier);
            }
            // The model can be missing even though MoldId is set; ContentModelName is then null,
            // not an error.
            var contentModel = _contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);
            // The key is the provider name followed by the content id, for example
            // ArchiveIndexContentProvider42. GetAllIndexContentList builds keys the same way, so
            // both paths produce the same key for the same archive.
            return new IndexContentModel()
            {
                Key = IndexContentProviderName + archive.ContentId,
                NodeId = archive.NodeId.Value,
                Content = archive.Content,
                Title = archive.Title,
                TitleIntact = archive.TitleIntact,
                LinkUrl = urlReplaceSite,
                Datetime = archive.PublishTime,
                SiteId = node.SiteId,
                SearchKeyword = archive.Keyword,
                ContentModelName = contentModel?.MoldName,
                IsCloseSensitiveInformationFiltering = archive.IsCloseSensitiveInformationFiltering
            };

        }


        /// <summary>
        /// 获取所有内容
        /// </summary>
        public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
        {
            // Starting from an always-true expression lets each And narrow it. The query below
            // sorts by ContentId before paging, so page boundaries stay the same between calls. It
            // also projects to an anonymous type, so only the listed columns are read before they
            // are copied back into Archive objects.
            var predicate = PredicateBuilder.True<Archive>();

            //屏蔽非前台显示站点下的档案
            {
                // Collects the ids of sites with front display off; if there are none, no site
                // clause is added and archives on every site remain.
                var siteIds = _siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId)?.ToList();
                if (siteIds != null && siteIds.Any())
                {
                    // This filter and the node and front display filters after it must match
                    // GetIndexContentCount, or the count and the pages will disagree.
                    predicate = predicate.And(c => !siteIds.Contains(c.BelongSiteId.Value));
                }
            }
            //第一步, 过滤出需要索引的档案
            predicate = predicate.And(x => x.NodeId != null && x.NodeId != 0)
                .And(ContentStatusHelper<Archive>.GetShowOnFrontExpression());
            //第二步, 查询档案, 将档案的部分属性投影到一个匿名类型
            var list = _baseContentLogicArchive.Repository
                .GetMany(predicate)
                .OrderBy(x => x.ContentId)
                .Select(x => new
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
                    x.Identifier,
                    x.IsCloseSensitiveInformationFiltering
                })
                .ToPagedList(pageIndex, pageSize)
                //第三步, 将匿名类型实例化为内容实体类型
                .Select(x => new Archive()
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
                    Identifier = x.Identifier,
                    IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering
                })
                .ToList();

            // Archives that are skipped are not replaced, so a page can hold fewer than pageSize
            // entries.
            var contentList = new List<IIndexContentModel>();
            //第四步, 将内容实体转化为索引模型
            foreach (var archive in list)
            {

                // Each archive costs its own node lookup, plus site, department and model lookups
                // further down.
                var node = archive.NodeId != null
                    ? _nodeLogic.GetEntity(n => n.NodeId == archive.NodeId.Value)
                    : null;

                // An exception while building one entry is logged and that archive is skipped, so
                // the rest of the page is still indexed.
                try
                {
                    // An archive whose node no longer exists is logged to the file log and left
                    // out of the index.
                    if (node == null)
                    {
                        _logger.AddFileLog(
                            "重建索引异常，获取索引数据异常 : 未找到所属节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + archive.ContentId + "；标题-" +
                            archive.Title + "；站点-" + archive.BelongSiteId, null);

                        continue;
                    }
                    // A node without a content model is not a content node; the archive is logged
                    // and left out.
                    if (node.MoldId == null)
                    {
                        _logger.AddFileLog(
                            "重建索引异常，获取索引数据异常 : 节点内容模型为空，所属节点不属于内容节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + archive.ContentId + "；标题-" +
                            archive.Title + "；所属站点-" + archive.NodeId + "；站点-" + archive.BelongSiteId, null);

                        continue;
                    }


                    // Front display is not checked again here because the query has already left
                    // out archives whose BelongSiteId is a site with front display off.
                    var site = _siteLogic.GetEntity(s => s.SiteId == node.SiteId);

                    //根据域名前缀加档案URL生成完整的访问路径
                    string newRelateUrl = ContentRouteUrlHelper.ContentUrlAsync(archive);
                    var department = archive.DepartmentId != null ? _globalDepartmentLogic.GetEntity(x => x.DepartmentId == archive.DepartmentId) : null;
                    // The link steps here repeat those in GetIndexContent (upload "$" prefix,
                    // absolute URL, department dispatch); a change to one should be made in both
                    // so that links stay identical.
                    var urlReplaceSite = _pathHelper.ReplaceSiteUrl(newRelateUrl, true, department?.Identifier);
                    if (urlReplaceSite.StartsWith("$"))
                    {
                        urlReplaceSite = "/" + urlReplaceSite.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
                    }
                    if (!urlReplaceSite.Contains("://") && !urlReplaceSite.ToLower().Trim().StartsWith("mailto:"))
                    {
                        string dispatchDepartmentIdentifier = null;
                        if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                        {
                            dispatchDepartmentIdentifier = department?.Identifier;
                        }
                        //绝对路径
                        urlReplaceSite = SiteHelper.GetAbsoluteUrl(site, _siteLogic.GetSiteByDefaultSiteId, urlReplaceSite, true, dispatchDepartmentIdentifier);
                    }
                    var contentModel = _contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);



                    // The entry has the same shape and key format as the one GetIndexContent
                    // returns, so a full rebuild and a single update write matching data.
                    var contentInfo = new IndexContentModel()
                    {
                        Key = IndexContentProviderName + archive.ContentId,
                        NodeId = archive.NodeId.Value,
                        Content = archive.Content,
                        Title = archive.Title,
                        TitleIntact = archive.TitleIntact,
                        LinkUrl = urlReplaceSite,
                        Datetime = archive.PublishTime,
                        SiteId = node.SiteId,
                        SearchKeyword = archive.Keyword,
                        ContentModelName = contentModel?.MoldName,
                        IsCloseSensitiveInformationFiltering = archive.IsCloseSensitiveInformationFiltering
                    };



                    contentList.Add(contentInfo);
                }
                catch (Exception ex)
                {
                    // The log names the node's site; node is never null here because a missing
                    // node leads to continue before anything in the try can throw.
                    _logger.AddFileLog(ex,
                        "重建索引异常，获取索引数据异常 : " + ex.Message + "！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + archive.ContentId + "；标题-" + archive.Title + "；站点-" + node.SiteId, null);
                }
            }



            return contentList;
        }



        /// <summary>
        /// 获取档案总数量
        /// </summary>
        public int GetIndexContentCount()
        {
            // Repeats the paged list's predicate exactly, so this total matches the number of rows
            // that paging can reach, before any per-row skips.
            var predicate = PredicateBuilder.True<Archive>();

            //屏蔽非前台显示站点下的档案
            {
                var siteIds = _siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId)?.ToList();
                if (siteIds != null && siteIds.Any())
                {
                    predicate = predicate.And(c => !siteIds.Contains(c.BelongSiteId.Value));
                }
            }

            predicate = predicate.And(x => x.NodeId != null && x.NodeId != 0)
                .And(ContentStatusHelper<Archive>.GetShowOnFrontExpression());

            // The count is taken from the database filter alone; archives later skipped for a
            // missing node or model are still counted.
            return _baseContentLogicArchive.Count(predicate);

        }
        /// <summary>
        /// 精确查询出需要跳转的档案（多条时取发布时间最新的）
        /// </summary>
        public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
        {
            try
            {
                // ArchiveLogic chooses the matching archive for the keyword within the given nodes
                // and site and builds the returned model.
                var archive = _archiveLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
                return _archiveLogic.GetAccurateSearchModel(archive);
            }
            catch (Exception ex)
            {
                // Any failure is logged with the full exception text and reported as no match by
                // returning null.
                _logger.AddFileLog(ex, "内容精准搜索出现异常:" + ex?.ToString(), null);
                return null;
            }
        }
        /// <summary>
        /// 取内容对应的内容模型
        /// </summary>

        public Dictionary<int, string> GetContentMolds()
        {
            var result = new Dictionary<int, string>();
            // Lists only content models whose MoldType is Archive.
            var contentMold = _contentMoldLogic.GetMany(x => x.MoldType == MoldType.Archive).ToList();
            if (contentMold.Count > 0)
            {
                foreach (var item in contentMold)
                {
                    // Keys are MoldIds; Dictionary.Add throws on a duplicate key, and an empty
                    // model list gives an empty dictionary.
                    result.Add(item.MoldId, item.MoldName);
                }
            }

            return result;
        }
        /// <summary>
        /// 内容模型下绑定的所有节点
        /// </summary>

        public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
        {
            var list = _archiveLogic.GetNodeTreeList(moldIds);
            // A new mapper configuration is built on every call and is not reused.
            IMapper mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<TreeParentNode, MenuNodeViewModel>();
            }).CreateMapper();
            // Each tree node from ArchiveLogic is passed through the mapper, and the results are
            // returned as a new list of TreeParentNode.
            return list.Select(n => mapper.Map<TreeParentNode>(n)).ToList();

        }
        /// <summary>
        /// 查询指定节点下的被关联节点的关联节点ID
        /// </summary>

        public List<int> GetReferenceNodeIds(List<int> nodeIds)
        {
            //查询节点关联
            return _nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);
        }

        /// <summary>
        /// 查询节点的父节点名称
        /// </summary>

        public List<string> GetParentNodeNames(int nodeId)
        {

            // Names are returned in the order GetParentNodes gives the parents.
            return _nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }


        /// <summary>
        /// 根据内容模型Ids查询内容模型名称集合
        /// </summary>

        public List<string> GetModelNames(List<int> moldIds)
        {
            // Ids with no matching model add no name, so the list can be shorter than moldIds; the
            // ?. returns null if GetMany does.
            return _contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
        }

        /// <summary>
        /// 根据节点Ids查询节点名称集合
        /// </summary>
        public List<string> GetNodeNames(List<int> nodeIds)
        {
            // Names follow the query's order, not the order of nodeIds, and ids without a matching
            // node are left out.
            return _nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
        }
    }
}
