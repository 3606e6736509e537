/*
 * Turns published videos into IndexContentModel records for the full-text search index and answers
 * lookups about nodes, content molds and node references. GetIndexContent handles one video by id.
 * GetIndexContentCount and GetAllIndexContentList build the same three query filters: the site's
 * front end is enabled, the video is bound to a node, and the video has a show-on-front status.
 * The total and the rebuild pages are therefore taken over the same set. Both the single and the
 * batch path resolve links the same way: content URL, site-URL replacement with the department
 * identifier, upload-directory substitution, then absolutizing against the site.
 */
using AutoMapper;
using HtmlAgilityPack;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 视频提供者
    /// </summary>
    public class VideoIndexContentProvider : IIndexContentProvider, IInjectedService
    {
        /// <summary>
        /// Every dependency is set once by the constructor and never reassigned, so the provider
        /// holds no per-call state.
        /// </summary>
        private readonly ILogger<VideoIndexContentProvider> logger;
        private readonly DradeZo.Modules.ContentManage.Admin.BusinessLogic.ContentMoldLogic contentMoldLogic;
        private readonly DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly VideoLogic videoLogic;
        private readonly PathHelper pathHelper;
        private readonly BaseContentLogic<DradeZo.Modules.ContentManage.Models.Video> baseContentLogicVideo;
        private readonly DradeZo.Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic;


        public VideoIndexContentProvider(ContentMoldLogic contentMoldLogic,
                                         DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic,
                                         NodeLogic nodeLogic,
                                         NodeReferenceRelationLogic nodeReferenceRelationLogic,
                                         BaseContentLogic<DradeZo.Modules.ContentManage.Models.Video> baseContentLogicVideo,
                                         VideoLogic videoLogic,
                                         PathHelper pathHelper
                                         , ILogger<VideoIndexContentProvider> logger
,DradeZo.Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic)
        {
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.videoLogic = videoLogic;
            this.pathHelper = pathHelper;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.logger = logger;
this.globalDepartmentLogic=globalDepartmentLogic;

        }


        /// <summary>
        /// 获取索引内容提供者名称
        /// </summary>
        public string IndexContentProviderName => "VideoIndexContentProvider";


        /// <summary>
        /// 获取索引内容提供者显示名称
        /// </summary>
        public string IndexContentProviderDisplayName => "视频提供者";


        /// <summary>
        /// 内容提供者对应的内容模型名称
        /// </summary>
        public string IndexContentProviderMoldName => DradeZo.Modules.ContentManage.Models.MoldType.Video.ToString();


        /// <summary>
        /// 是否属于授权功能
        /// </summary>
        public bool IsLicenseModule()
        {
            return true;
        }


        /// <summary>
        /// 是否允许模型绑定栏目
        /// </summary>
        public bool IsAllowBindingModelAndNode()
        {
            return true;
        }


        /// <summary>
        /// 得到指定Id的索引内容
        /// </summary>
        public IndexContentModel GetIndexContent(int id)
        {
            // Each gate below returns null, so a caller gets null for a missing video and for any
            // video that must not appear in search.
            var video = baseContentLogicVideo.GetEntity(id);
            if (video == null)
                return null;

            if (!video.ShowOnFront())//不是已审核、未锁定、显示、发布状态，不展示
                return null;

            if (video?.NodeId == null || video?.NodeId == 0)//未绑定栏目，不加载
                return null;

            // A node without a MoldId is rejected; the batch path's log text calls such a node not
            // a content node.
            var node = nodeLogic.GetEntity(n => n.NodeId == video.NodeId.Value);
            if (node == null || !node.MoldId.HasValue)
                return null;

            // The site is taken from the node's SiteId, not the video's BelongSiteId, so the
            // node's site decides front visibility and the base for absolute links.
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

            if (!site.FrontEnable)//站点前台不可访问，不展示
                return null;

            string linkUrl = video.ContentUrlAsync();

            // A department is loaded only when the video has a DepartmentId. Its Identifier, or
            // null, is handed to ReplaceSiteUrl together with the content URL.
            var department = video.DepartmentId != null ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == video.DepartmentId) : null; linkUrl = pathHelper.ReplaceSiteUrl(linkUrl, true, department?.Identifier);
            // A leading "$" marks an upload path. Replace substitutes every "$" in the string, not
            // only the first. For example "$/video/a.mp4" with an UploadDirectory of "uploads"
            // becomes "/uploads/video/a.mp4".
            if (linkUrl.StartsWith("$"))
            {
                linkUrl = "/" + linkUrl.Replace("$", DradeZo.Foundation.Config.GlobalUploadConfig.Instance.UploadDirectory);
            }
            if (!linkUrl.Contains("://") && !linkUrl.ToLower().Trim().StartsWith("mailto:"))
            {
                string identifier = null;
                // The department identifier is passed only when the node dispatches content to
                // departments and the department belongs to the node's site; otherwise identifier
                // stays null.
                if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                {
                    identifier = department?.Identifier;
                }
                // GetSiteByDefaultSiteId is passed as a method group, a delegate that
                // GetAbsoluteUrl may call, not a value computed here.
                linkUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, linkUrl, true, identifier);
            }

            // The mold can be missing, in which case ContentModelName is left null through the
            // null-conditional access.
            var mold = contentMoldLogic.GetEntity(c => c.MoldId == node.MoldId.Value);

            // The key prefixes the provider name to the id, for example
            // "VideoIndexContentProvider42", which keeps video keys distinct within the index.
            // ExtendDisplayContent is JSON of the form {"ImageSrc": …} built from the featured
            // image.
            return new IndexContentModel
            {
                Key = IndexContentProviderName + video.ContentId,
                NodeId = video.NodeId.Value,
                Title = video.Title,
                TitleIntact = video.TitleIntact,
                Content = video.Intro,
                LinkUrl = linkUrl,
                Datetime = video.PublishTime,
                SiteId = node.SiteId,
                ExtendDisplayContent = JsonConvert.SerializeObject(new { ImageSrc = video.FeaturedImage }),
                SearchKeyword = video.Keyword,
                ContentModelName = mold?.MoldName,
                IsCloseSensitiveInformationFiltering = video.IsCloseSensitiveInformationFiltering
            };
        }


        /// <summary>
        /// Returns one page of index records for a rebuild, applying the same filters as
        /// GetIndexContentCount.
        /// </summary>
        public List<IIndexContentModel> GetAllIndexContentList(int pageIndex, int pageSize)
        {
            //禁用站点下的内容不索引
            var siteIds = siteLogic.GetMany(s => (!s.FrontEnable))?.Select(s => s.SiteId)?.ToList();
            // PredicateBuilder.True starts from an always-true expression, so each And narrows it
            // and an empty set of conditions matches every video.
            var predicate = PredicateBuilder.True<Models.Video>();
            if (siteIds != null && siteIds.Any())
            {
                // The site exclusion is added only when at least one site has its front end
                // disabled, which keeps an empty Contains list out of the query.
                predicate = predicate.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }
            predicate = predicate.And(x => x.NodeId != null && x.NodeId != 0);
            // The status rule is applied as an expression inside the query, so filtering happens
            // before paging rather than per loaded row.
            predicate = predicate.And(ContentStatusHelper<Models.Video>.GetShowOnFrontExpression());

            // Ordering by ContentId gives paging a fixed order so consecutive pages neither
            // overlap nor skip rows. Only the listed columns are projected before the page is
            // taken. After ToList the rows are copied into Video objects so ContentUrlAsync can
            // run on them in memory.
            var list = baseContentLogicVideo.Repository.GetMany(predicate).OrderBy(x => x.ContentId).Select(x => new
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
                x.FeaturedImage,
                x.IsCloseSensitiveInformationFiltering
            }).ToPagedList(pageIndex, pageSize).ToList().Select(x => new Video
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
                FeaturedImage = x.FeaturedImage,
                IsCloseSensitiveInformationFiltering = x.IsCloseSensitiveInformationFiltering
            }).ToList();


            var indexContentModelList = new List<IIndexContentModel>();

            foreach (var video in list)
            {
                // The node is fetched once per video. The lookup sits outside the try, so the
                // catch block can read node, which is non-null whenever the try gets past its
                // first check.
                var node = video.NodeId.HasValue ? nodeLogic.GetEntity(n => n.NodeId == video.NodeId.Value) : null;
                // The try wraps each video separately, so an exception drops and logs only that
                // record and the loop goes on with the next.
                try
                {
                    // Unlike GetIndexContent, a missing node or mold is written to the file log
                    // with the provider, id, title and site before the record is skipped.
                    if (node == null)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 未找到所属节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + video.ContentId + "；标题-" + video.Title + "；站点-" + video.BelongSiteId);
                        continue;
                    }

                    if (!node.MoldId.HasValue)
                    {
                        logger.AddFileLog("重建索引异常，获取索引数据异常 : 节点内容模型为空，所属节点不属于内容节点！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + video.ContentId + "；标题-" + video.Title + "；所属节点-" + video.NodeId + "；站点-" + video.BelongSiteId);
                        continue;
                    }


                    // Front-end filtering was done in the query on BelongSiteId; the node's site
                    // found here is used only for building the link.
                    var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

                    string linkUrl = video.ContentUrlAsync();

                    var department = video.DepartmentId != null ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == video.DepartmentId) : null; linkUrl = pathHelper.ReplaceSiteUrl(linkUrl, true, department?.Identifier);
                    if (linkUrl.StartsWith("$"))
                    {
                        linkUrl = "/" + linkUrl.Replace("$", DradeZo.Foundation.Config.GlobalUploadConfig.Instance.UploadDirectory);
                    }
                    if (!linkUrl.Contains("://") && !linkUrl.ToLower().Trim().StartsWith("mailto:"))
                    {
                        string identifier = null;
                        if (node.DispatchDepartmentEnabled && department != null && department.SiteId == node.SiteId)
                        {
                            identifier = department?.Identifier;
                        }
                        linkUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, linkUrl, true, identifier);
                    }

                    var mold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);

                    var indexContentModel = new IndexContentModel
                    {
                        Key = IndexContentProviderName + video.ContentId,
                        NodeId = video.NodeId.Value,
                        Title = video.Title,
                        TitleIntact = video.TitleIntact,
                        Content = video.Intro,
                        LinkUrl = linkUrl,
                        Datetime = video.PublishTime,
                        SiteId = node.SiteId,
                        ExtendDisplayContent = JsonConvert.SerializeObject(new { ImageSrc = video.FeaturedImage }),
                        SearchKeyword = video.Keyword,
                        ContentModelName = mold?.MoldName,
                        IsCloseSensitiveInformationFiltering = video.IsCloseSensitiveInformationFiltering
                    };

                    indexContentModelList.Add(indexContentModel);
                }
                catch (Exception ex)
                {
                    // The failed video is left out of the result; the message records the node's
                    // SiteId.
                    logger.AddFileLog(ex, "重建索引异常，获取索引数据异常 : " + ex.Message + "！数据信息：提供者-" + IndexContentProviderDisplayName + "；Id-" + video.ContentId + "；标题-" + video.Title + "；站点-" + node.SiteId);
                }
            }

            // Because skipped and failed rows are not replaced, a page can hold fewer than
            // pageSize records even when more videos remain.
            return indexContentModelList;
        }


        /// <summary>
        /// 得到索引的总数量
        /// </summary>
        public int GetIndexContentCount()
        {
            // Builds the same predicate as GetAllIndexContentList and counts the matches, giving
            // the total the rebuild pages through.
            var predicate = PredicateBuilder.True<Models.Video>();
            //禁用站点下的内容不索引
            var siteIds = siteLogic.GetMany(s => (!s.FrontEnable))?.Select(s => s.SiteId)?.ToList();
            if (siteIds != null && siteIds.Any())
            {
                predicate = predicate.And(c => !siteIds.Contains(c.BelongSiteId.Value));
            }

            predicate = predicate.And(x => x.NodeId != null && x.NodeId != 0);

            predicate = predicate.And(ContentStatusHelper<Models.Video>.GetShowOnFrontExpression());

            return baseContentLogicVideo.Count(predicate);
        }


        /// <summary>
        /// 精准搜索时处理的业务方法,如根据栏目id搜索第一条符合条件的内容信息 进行相应的扩展业务处理,如:保密计算或权限判断等。
        /// </summary>
        /// <param name="keyword">搜索关键字</param>
        /// <param name="nodeIds">栏目编号</param>
        /// <param name="siteId">站点id</param>
        /// <returns></returns>
        public IndexContentModel AccurateSearch(string keyword, List<int> nodeIds, int siteId)
        {
            // Any exception from the lookup or from building the model is logged with its full
            // text, and the method then returns null instead of throwing.
            try
            {

                var model = videoLogic.GetFirstContentInfo(keyword, nodeIds, siteId);
                return videoLogic.GetAccurateSearchModel(model);
            }
            catch (Exception x)
            {
                logger.AddFileLog(x, "视频精准搜索出现异常:" + x?.ToString());
            }

            return null;
        }


        /// <summary>
        /// 获取所有者的 内容模型字典,如：动态模型及自定义模型
        /// </summary>
        public Dictionary<int, string> GetContentMolds()
        {
            var dictionaryContentMold = new Dictionary<int, string>();

            // Only molds whose MoldType is Video are collected. Dictionary.Add throws if two molds
            // share a MoldId.
            var contentMoldList = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Video).ToList();
            if (contentMoldList.Count > 0)
            {
                foreach (var m in contentMoldList)
                {
                    dictionaryContentMold.Add(m.MoldId, m.MoldName);
                }
            }

            return dictionaryContentMold;
        }


        /// <summary>
        /// 指定内容模型列表得到包含树状结构的栏目集合
        /// </summary>
        public List<TreeParentNode> GetNodeTreeListByContentMold(List<int> moldIds)
        {
            var list = videoLogic.GetNodeTreeList(moldIds);

            // The mapper configuration is built anew on every call. Each tree node is passed
            // through the resulting mapper and returned as a TreeParentNode.
            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<TreeParentNode, DradeZo.Modules.ContentManage.Admin.ViewModels.MenuNodeViewModel>();
            });

            IMapper mapper = config.CreateMapper();

            return list.Select(n => mapper.Map<TreeParentNode>(n)).ToList();
        }


        /// <summary>
        /// 指定栏目获取其引用栏目Id集合
        /// </summary>
        public List<int> GetReferenceNodeIds(List<int> nodeIds)
        {
            // Resolution of references is left entirely to NodeReferenceRelationLogic; its list is
            // returned as received.
            var ids = nodeReferenceRelationLogic.GetNodeReferenceRelation(nodeIds);

            return ids;
        }


        /// <summary>
        /// 指定栏目获取其父节点集合
        /// </summary>
        public List<string> GetParentNodeNames(int nodeId)
        {
            // Names are returned in the order GetParentNodes yields the nodes.
            var nodes = nodeLogic.GetParentNodes(nodeId);

            return nodes.Select(p => p.NodeName).ToList();
        }


        /// <summary>
        /// 指定栏目获取内容模型名称列表
        /// </summary>
        public List<string> GetModelNames(List<int> moldIds)
        {
            // When GetMany returns null, the null-conditional access makes the whole result null
            // instead of an empty list.
            return contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId))?.Select(x => x.MoldName).ToList();
        }


        /// <summary>
        /// 指定栏目Id集合获取栏目名称集合
        /// </summary>
        public List<string> GetNodeNames(List<int> nodeIds)
        {
            // Matches nodes whose NodeId is in nodeIds. As with GetModelNames, a null from GetMany
            // yields null.
            return nodeLogic.GetMany(x => nodeIds.Contains(x.NodeId))?.Select(x => x.NodeName).ToList();
        }


    }

}
