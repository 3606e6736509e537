/*
 * Turns photo content into full-text search index entries and answers the search module's
 * questions about nodes and content models for photos. Single entries come from GetIndexContent.
 * Rebuilds page through GetAllIndexContentList, and GetIndexContentCount counts with the same
 * filter. Both entry builders follow the same route: they check the node, content model and site,
 * take the first photo as a thumbnail, and turn the content route into an absolute link. The
 * remaining members pass lookups to the injected logic classes. The class keeps no state besides
 * these services.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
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
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Business
{
    public class PhotoIndexContentProvider : IIndexContentProvider, IInjectedService
    {
        private readonly ILogger<PhotoIndexContentProvider> logger;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly PhotoLogic photoLogic;
        private readonly PathHelper pathHelper;
        /// <summary>
        /// Photo repository access; gives single entities, filtered queries and counts over photo
        /// content.
        /// </summary>
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        /// <summary>
        /// Only stores the injected services; every lookup happens later, per call.
        /// </summary>
        public PhotoIndexContentProvider(ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, NodeLogic nodeLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Photo> baseContentLogicPhoto, PhotoLogic photoLogic,
            PathHelper pathHelper, ILogger<PhotoIndexContentProvider> logger, GlobalDepartmentLogic globalDepartmentLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.photoLogic = photoLogic;
            this.pathHelper = pathHelper;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.logger = logger;
            this.globalDepartmentLogic = globalDepartmentLogic;
        }

        /// <summary>
        /// 索引提供者内容模块名称
        /// </summary>
        public string IndexContentProviderName => "PhotoIndexContentProvider";
        /// <summary>
        /// 索引提供者显示名称
        /// </summary>
        public string IndexContentProviderDisplayName => "图片提供者";

        /// <summary>
        /// 索引提供者内容模型
        /// </summary>
        public string IndexContentProviderMoldName => MoldType.Photo.ToString();


        /// <summary>
        /// Always reports true, with no check.
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }

        /// <summary>
        /// Always reports true, so the search module may bind this provider to content models and
        /// nodes.
        /// </summary>
        public bool IsAllowBindingModelAndNode()
        {
            return true;
        }

        /// <summary>
        /// Returns null when the photo is missing, not shown on the front end, not in a node, in a
        /// node that cannot be found or has no content model, or on a site with the front end
        /// disabled.
        /// </summary>
        public IndexContentModel GetIndexContent(int id)
        {
            // Each early return below yields null, so the caller gets no index entry rather than
            // an exception for unpublishable photos.
            var photo = baseContentLogicPhoto.GetEntity(id);
            if (photo == null)
            {
                return null;
            }

            if (!photo.ShowOnFront())
            {
                return null;
            }

            if (photo?.NodeId == null || photo.NodeId == 0)
            {
                return null;
            }

            var node = nodeLogic.GetEntity(n => n.NodeId == photo.NodeId.Value);
            if (node == null || node.MoldId == null)
            {
                return null;
            }

            // The site is read from the node, not from the photo's own BelongSiteId, so the node
            // decides which site's front-end switch applies.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            if (!site.FrontEnable)
            {
                return null;
            }
            
            // The thumbnail is the first entry of PhotosListAsync, or an empty string when there
            // are no photos. It ends up as {"thumb":...} in ExtendDisplayContent.
            var thumb = (photo.PhotosListAsync != null && photo.PhotosListAsync.Count > 0) ? photo.PhotosListAsync[0].PhotoUrl : string.Empty;

            var contentUrl = ContentRouteUrlHelper.ContentUrlAsync(photo);

            // The department is looked up only when the photo names one. Its Identifier feeds the
            // site-relative URL rewrite below.
            GlobalDepartment department = photo.DepartmentId != null
                ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == photo.DepartmentId)
                : null;
            var path = pathHelper.ReplaceSiteUrl(contentUrl, true, department?.Identifier); //经过站点相对路径转换后的url，不经过绝对路径转换
            // A leading "$" marks an upload path. Every "$" is replaced by the upload directory
            // and a slash is prefixed, so "$/a.jpg" with an upload directory of "upload" becomes
            // "/upload/a.jpg".
            if (path.StartsWith("$"))
            {
                path = "/" + path.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
            }

            //如果不是连接形式,则从绝对路径得到url
            if ((!path.Contains("://")) && (!path.ToLower().Trim().StartsWith("mailto:")))
            {
                // The department identifier goes to the absolute URL only when the node dispatches
                // by department and the department belongs to the node's own site. Otherwise the
                // plain site URL is built.
                string activeIdentifier = null;
                if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                {
                    activeIdentifier = department?.Identifier;
                }

                // Only relative paths reach here; links containing "://" or starting with
                // "mailto:" are kept as they are.
                path = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, path, domainToDefaultSiteId: true, department: activeIdentifier);
            }

            // A missing content model leaves ContentModelName null but does not drop the entry.
            var moldInfo = contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);
            // The key is the provider name followed by the content id, for example
            // "PhotoIndexContentProvider42". GetAllIndexContentList builds it the same way, so
            // rebuilt entries and single updates share keys.
            return new IndexContentModel()
            {
                Key = IndexContentProviderName + photo.ContentId,
                NodeId = photo.NodeId.Value,
                Title = photo.Title,
                TitleIntact = photo.TitleIntact,
                Content = photo.Intro,
                LinkUrl = path,
                Datetime = photo.PublishTime,
                SiteId = node.SiteId,
                ExtendDisplayContent = JsonConvert.SerializeObject(new { thumb = thumb, }),
                SearchKeyword = photo.Keyword,
                ContentModelName = moldInfo?.MoldName,
                IsCloseSensitiveInformationFiltering = photo.IsCloseSensitiveInformationFiltering,
            };
        }


        /// <summary>
        /// Returns one page of index entries for a full rebuild. The database filter matches
        /// GetIndexContentCount, but rows whose node, model or site check fails are skipped after
        /// loading. A page can therefore hold fewer than pageSize entries.
        /// </summary>
        public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
        {
            // Collects ids of sites whose front end is disabled so their photos are left out in
            // the query rather than loaded and skipped.
            var nSiteId = siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId).ToList();
            var predicate = PredicateBuilder.True<Photo>();

            if (nSiteId != null && nSiteId.Any())
            {
                predicate = predicate.And(c => !nSiteId.Contains(c.BelongSiteId.Value));
            }


            // Only approved photos that sit in a real node (not null, not 0) and pass the shared
            // show-on-front rule are indexed.
            predicate = predicate.And(x => x.Status == Status.Approve && x.NodeId != null && x.NodeId != 0);
            predicate = predicate.And(ContentStatusHelper<Photo>.GetShowOnFrontExpression());

            // Ordering by ContentId keeps page boundaries stable between calls. Projecting to an
            // anonymous type loads only the listed columns, which are then copied into fresh Photo
            // objects for the URL helpers. Other Photo properties stay at their defaults.
            var contentList = baseContentLogicPhoto.Repository.GetMany(predicate).OrderBy(x => x.ContentId)
                .Select(x => new
                {
                    x.ContentId,
                    x.BelongSiteId,
                    x.NodeId,
                    x.Title,
                    x.TitleIntact,
                    x.Intro,
                    x.LinkUrl,
                    x.ContentRouteUrl,
                    x.DepartmentId,
                    x.PublishTime,
                    x.Keyword,
                    x.Photos,
                    x.IsCloseSensitiveInformationFiltering
                }).ToPagedList(pageIndex, pageSize).ToList().Select(
                    x => new Photo
                    {
                        ContentId = x.ContentId,
                        BelongSiteId = x.BelongSiteId,
                        NodeId = x.NodeId,
                        Title = x.Title,
                        TitleIntact = x.TitleIntact,
                        Intro = x.Intro,
                        LinkUrl = x.LinkUrl,
                        ContentRouteUrl = x.ContentRouteUrl,
                        DepartmentId = x.DepartmentId,
                        PublishTime = x.PublishTime,
                        Keyword = x.Keyword,
                        Photos = x.Photos,
                        IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering
                    });

            var indexList = new List<IIndexContentModel>();
            foreach (var photo in contentList)
            {
                // A null node id gives a null node, which is logged and skipped inside the try
                // below.
                var node = photo.NodeId != null
                    ? nodeLogic.GetEntity(n => n.NodeId == photo.NodeId.Value)
                    : null;
                // Each photo is handled in its own try, so one failing row is logged and the loop
                // continues with the next one.
                try
                {
                    if (node == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 未找到所属节点！" +
                                          "数据信息：提供者-" + IndexContentProviderDisplayName +
                                          "；Id-" + photo.ContentId +
                                          "；标题-" + photo.Title +
                                          "；站点-" + photo.BelongSiteId);
                        continue;
                    }

                    if (node.MoldId == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 节点内容模型为空，所属节点不属于内容节点！" +
                                          "数据信息：提供者-" + IndexContentProviderDisplayName +
                                          "；Id-" + photo.ContentId +
                                          "；标题-" + photo.Title +
                                          "；所属站点-" + photo.NodeId +
                                          "；站点-" + photo.BelongSiteId);
                        continue;
                    }

                    var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                    // Photos on a site with the front end disabled are dropped without a log
                    // entry, unlike the node checks above.
                    if (!site.FrontEnable) continue;

                    var thumb = (photo.PhotosListAsync != null && photo.PhotosListAsync.Count > 0) ? photo.PhotosListAsync[0].PhotoUrl : string.Empty;

                    var contentUrl = ContentRouteUrlHelper.ContentUrlAsync(photo);

                    GlobalDepartment department = photo.DepartmentId != null
                        ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == photo.DepartmentId)
                        : null;
                    var path = pathHelper.ReplaceSiteUrl(contentUrl, true, department?.Identifier); //经过站点相对路径转换后的url，不经过绝对路径转换
                    if (path.StartsWith("$"))
                    {
                        path = "/" + path.Replace("$", GlobalUploadConfig.Instance.UploadDirectory);
                    }

                    //如果不是连接形式,则从绝对路径得到url
                    if ((!path.Contains("://")) && (!path.ToLower().Trim().StartsWith("mailto:")))
                    {
                        string activeIdentifier = null;
                        if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                        {
                            activeIdentifier = department?.Identifier;
                        }

                        path = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, path,
                            domainToDefaultSiteId: true, department: activeIdentifier);
                    }

                    var moldInfo = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
                    IndexContentModel info = new IndexContentModel
                    {
                        Key = IndexContentProviderName + photo.ContentId,
                        NodeId = photo.NodeId.Value,
                        Title = photo.Title,
                        TitleIntact = photo.TitleIntact,
                        Content = photo.Intro,
                        LinkUrl = path,
                        Datetime = photo.PublishTime,
                        SiteId = node.SiteId,
                        ExtendDisplayContent = JsonConvert.SerializeObject(new { thumb = thumb }),
                        SearchKeyword = photo.Keyword,
                        ContentModelName = moldInfo?.MoldName,
                        IsCloseSensitiveInformationFiltering = photo.IsCloseSensitiveInformationFiltering
                    };

                    indexList.Add(info);
                }
                catch (Exception e)
                {
                    // The message records the provider, content id, title and the node's site id
                    // for the failed row.
                    logger.AddFileLog($"重建索引异常，获取索引数据异常 : {e.Message}！" +
                                      "数据信息：提供者-" + IndexContentProviderDisplayName +
                                      "；Id-" + photo.ContentId +
                                      "；标题-" + photo.Title +
                                      "；站点-" + node.SiteId);
                }
            }

            // The list holds only successfully built entries; an empty page or all-skipped rows
            // give an empty list, never null.
            return indexList;
        }


        /// <summary>
        /// Uses the same conditions as GetAllIndexContentList, so callers can work out the page
        /// count. The count includes rows that the page builder may later skip.
        /// </summary>
        public int GetIndexContentCount()
        {
            var predicate = PredicateBuilder.True<Photo>();
            var nSiteId = siteLogic.GetMany(s => s.FrontEnable == false)?.Select(s => s.SiteId).ToList();
            if (nSiteId != null && nSiteId.Any())
            {
                predicate = predicate.And(c => !nSiteId.Contains(c.BelongSiteId.Value));
            }

            predicate = predicate.And(x => x.Status == Status.Approve && x.NodeId != null && x.NodeId != 0);
            predicate = predicate.And(ContentStatusHelper<Photo>.GetShowOnFrontExpression());

            // Counting runs in the data store through the entity logic; no rows are loaded.
            return baseContentLogicPhoto.Count(predicate);
        }

        /// <summary>
        /// Finds the first photo matching the keyword within the given nodes and site, then builds
        /// its search model and adds the thumbnail. Any exception is logged, and null is returned,
        /// the same as when no model is found.
        /// </summary>
        public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
        {
            try
            {
                var info = photoLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
                var searchModelentity = photoLogic.GetAccurateSearchModel(info);
                // The thumbnail uses the same first-photo rule as the index entries, read from the
                // content info, not from the built model.
                if (searchModelentity != null)
                {
                    var thumb = (info.PhotosListAsync != null && info.PhotosListAsync.Count > 0) ? info.PhotosListAsync[0].PhotoUrl : string.Empty;
                    searchModelentity.ExtendDisplayContent = JsonConvert.SerializeObject(new { thumb = thumb });
                    return searchModelentity;
                }
            }
            catch (Exception e)
            {
                logger.AddFileLog(e, "图片精准搜索出现异常:" + e?.ToString());
            }

            return null;
        }

        /// <summary>
        /// Maps the id of every content model of photo type to its name. An empty result gives an
        /// empty dictionary. Dictionary.Add would throw if two models shared an id.
        /// </summary>
        public Dictionary<int, string> GetContentMolds()
        {
            Dictionary<int, string> items = new Dictionary<int, string>();
            List<ContentMold> moldList = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Photo).ToList();
            if (moldList.Count > 0)
            {
                foreach (ContentMold info in moldList)
                {
                    items.Add(info.MoldId, info.MoldName);
                }
            }

            return items;
        }

        /// <summary>
        /// 根据模型Id获取节点树列表
        /// </summary>
        /// <param name="moldIds"></param>
        /// <returns></returns>
        public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
        {
            // The tree itself comes from photoLogic for the given content model ids.
            var treeList = photoLogic.GetNodeTreeList(moldIds);

            var configMapper = new MapperConfiguration(cfg => cfg.CreateMap<TreeParentNode, MenuNodeViewModel>());
            IMapper mapper = configMapper.CreateMapper();

            return treeList.Select(n => mapper.Map<TreeParentNode>(n)).ToList();
        }

        /// <summary>
        /// Passes the node ids straight to the reference-relation logic and returns its result as
        /// is.
        /// </summary>
        public List<int> GetReferenceNodeIds(List<int> nodeIds) => nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);

        /// <summary>
        /// Names are returned in the order the node logic gives the parent nodes.
        /// </summary>
        public List<string> GetParentNodeNames(int nodeId)
        {
            return nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }

        /// <summary>
        /// Names come back in query order, not the order of moldIds. Ids with no match add nothing,
        /// and a null query result gives null.
        /// </summary>
        public List<string> GetModelNames(List<int> moldIds)
        {
            return contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
        }

        /// <summary>
        /// Same as GetModelNames but for node names: query order, unmatched ids add nothing, and a
        /// null query result gives null.
        /// </summary>
        public List<string> GetNodeNames(List<int> nodeIds)
        {
            return nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
        }
    }
}
