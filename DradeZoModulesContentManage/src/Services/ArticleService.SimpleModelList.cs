/*
 * Turns a queryable set of articles into an in-memory list of trimmed Article objects, each
 * carrying a fixed set of scalar and reference fields plus its Node. The query is run once by
 * projecting into new Article instances and calling ToList. The NodeIds of those results are then
 * used for a single batched node lookup through nodeService. Each projected article is copied into
 * a second Article whose Node is filled from that lookup, and the copies are returned in the
 * query's order.
 */
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章 模块相关的业务逻辑
    /// </summary>
    public partial class ArticleService : ContentBaseService<Article>, IArticleService
    {
        /// <summary>
        /// Overrides the base service's conversion. Any Article property not named in the
        /// initialisers below keeps its default value in the result. The returned list is fully
        /// materialised, so later enumeration does not run the query again.
        /// </summary>
        public override IEnumerable<Article> ConvertToSimpleModelList(IQueryable<Article> list)
        {
            //避免级联数据丢失，此处不能使用默认的方法，更改全局方法
            var simplelist = list.Select(n => new Article
            {
                Title = n.Title,
                ContentId = n.ContentId,

                SourceId = n.SourceId,

                NodeId = n.NodeId,
                DepartmentId = n.DepartmentId,
                BelongSiteId = n.BelongSiteId,

                SourceSiteId = n.SourceSiteId,
                ActualContentId = n.ActualContentId,

                Subheading = n.Subheading,
                TitleIntact = n.TitleIntact,
                TitleColor = n.TitleColor,
                TitleFontStyle = n.TitleFontStyle,
                LinkUrl = n.LinkUrl,

                Identifier = n.Identifier,
                ArticleRelatedPhotos = n.ArticleRelatedPhotos,
                Keyword = n.Keyword,
                Author = n.Author,
                CopyFrom = n.CopyFrom,
                PublicationForm = n.PublicationForm,
                SecretMatters = n.SecretMatters,

                Department = n.Department,

                FeaturedImage = n.FeaturedImage,

                EnabledComment = n.EnabledComment,
                Hits = n.Hits,
                PcHits = n.PcHits,
                PadHits = n.PadHits,
                PhoneHits = n.PhoneHits,
                WeiXinHits = n.WeiXinHits,

                TopPriorityDate = n.TopPriorityDate,

                Status = n.Status,
                Archived = n.Archived,
                ArchivedTime = n.ArchivedTime,
                PublishTime = n.PublishTime,
                Priority = n.Priority,
                TimedPublishTime = n.TimedPublishTime,
                TimedApproveWaitTime = n.TimedApproveWaitTime,

                CreateTime = n.CreateTime,
                UpdateTime = n.UpdateTime,
                StatusUpdateTime = n.StatusUpdateTime,
                SourceType = n.SourceType,

                PushToWeibo = n.PushToWeibo,
                IsPushed = n.IsPushed,

                IsSubmited = n.IsSubmited,
                SentToTargetNodeDirectory = n.SentToTargetNodeDirectory,
                SourceNodeDirectory = n.SourceNodeDirectory,
                SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId,
                SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName,
                SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId,
                SiteInterfaceTargetNodeName = n.SiteInterfaceTargetNodeName,
                SiteInterfaceTargetContentId = n.SiteInterfaceTargetContentId,
                SiteInterfaceId = n.SiteInterfaceId,

                ExternalSiteId = n.ExternalSiteId,
                ExternalSourceSiteId = n.ExternalSourceSiteId,
                ExternalSourceNodeId = n.ExternalSourceNodeId,
                ExternalSourceContentId = n.ExternalSourceContentId,

                Inputter = n.Inputter,
                UserId = n.UserId,
                SubmissionTime = n.SubmissionTime,

                PhotoQuantity = n.PhotoQuantity,
                AudioQuantity = n.AudioQuantity,
                MultimediaQuantity = n.MultimediaQuantity,
                WordQuantity = n.WordQuantity,
                HistoryId = n.HistoryId,

                ContentViewPath = n.ContentViewPath,
                AutoSync = n.AutoSync,
                IPLimit = n.IPLimit,

                AuditProcessStepStatus = n.AuditProcessStepStatus,
                IsNotApprove = n.IsNotApprove,

                RelationCount= n.RelationCount,
                ContentRouteUrl=n.ContentRouteUrl,

                Likes = n.Likes,
                Favorites = n.Favorites,
                CommentCount = n.CommentCount,

                ExternalSyncStatus = n.ExternalSyncStatus,
                ExtendContent = n.ExtendContent,
                IsCloseSensitiveInformationFiltering = n.IsCloseSensitiveInformationFiltering
            }).ToList();

            // Duplicates are kept here: three articles with NodeIds 5, 5 and 8 give the list [5,
            // 5, 8]. The Contains test in the next lookup is unaffected by repeats.
            var nodeidlist = simplelist.Select(n => n.NodeId).ToList();

            // One call fetches the nodes for every article rather than one call per article.
            // ToList brings them into memory so the FirstOrDefault scans in the loop work on this
            // local list. If the input yields no articles, nodeidlist is empty and the predicate
            // matches nothing.
            var nodelist = nodeService.GetMany(n => nodeidlist.Contains(n.NodeId)).ToList();

            // The result list is separate from simplelist, because the objects in simplelist are
            // not given a Node.
            var rtnlist = new List<Article>();

            // The loop walks simplelist in order, so rtnlist keeps the ordering produced by the
            // incoming query.
            foreach (var n in simplelist)
            {
                // Builds a second Article with the same fields as the projection plus Node. Node
                // is the first entry in nodelist whose NodeId equals the article's NodeId, or null
                // when none was returned. With NodeIds 5, 5 and 8, the first two articles get the
                // same node object for 5. Each FirstOrDefault is a linear scan, so the work grows
                // with articles times nodes. A field added to the projection above must also be
                // added here, or it is dropped from the result.
                var m = new Article()
                {
                    Title = n.Title,
                    Node =  nodelist.FirstOrDefault(p => p.NodeId == n.NodeId),
                    ContentId = n.ContentId,

                    SourceId = n.SourceId,

                    NodeId = n.NodeId,
                    DepartmentId = n.DepartmentId,
                    BelongSiteId = n.BelongSiteId,

                    SourceSiteId = n.SourceSiteId,
                    ActualContentId = n.ActualContentId,

                    Subheading = n.Subheading,
                    TitleIntact = n.TitleIntact,
                    TitleColor = n.TitleColor,
                    TitleFontStyle = n.TitleFontStyle,
                    LinkUrl = n.LinkUrl,

                    Identifier = n.Identifier,
                    ArticleRelatedPhotos = n.ArticleRelatedPhotos,
                    Keyword = n.Keyword,
                    Author = n.Author,
                    CopyFrom = n.CopyFrom,
                    PublicationForm = n.PublicationForm,
                    SecretMatters = n.SecretMatters,

                    Department = n.Department,

                    FeaturedImage = n.FeaturedImage,

                    EnabledComment = n.EnabledComment,
                    Hits = n.Hits,
                    PcHits = n.PcHits,
                    PadHits = n.PadHits,
                    PhoneHits = n.PhoneHits,
                    WeiXinHits = n.WeiXinHits,

                    TopPriorityDate = n.TopPriorityDate,

                    Status = n.Status,
                    Archived = n.Archived,
                    ArchivedTime = n.ArchivedTime,
                    PublishTime = n.PublishTime,
                    Priority = n.Priority,
                    TimedPublishTime = n.TimedPublishTime,
                    TimedApproveWaitTime = n.TimedApproveWaitTime,

                    CreateTime = n.CreateTime,
                    UpdateTime = n.UpdateTime,
                    StatusUpdateTime = n.StatusUpdateTime,
                    SourceType = n.SourceType,

                    PushToWeibo = n.PushToWeibo,
                    IsPushed = n.IsPushed,

                    IsSubmited = n.IsSubmited,
                    SentToTargetNodeDirectory = n.SentToTargetNodeDirectory,
                    SourceNodeDirectory = n.SourceNodeDirectory,
                    SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId,
                    SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName,
                    SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId,
                    SiteInterfaceTargetNodeName = n.SiteInterfaceTargetNodeName,
                    SiteInterfaceTargetContentId = n.SiteInterfaceTargetContentId,
                    SiteInterfaceId = n.SiteInterfaceId,

                    ExternalSiteId = n.ExternalSiteId,
                    ExternalSourceSiteId = n.ExternalSourceSiteId,
                    ExternalSourceNodeId = n.ExternalSourceNodeId,
                    ExternalSourceContentId = n.ExternalSourceContentId,

                    Inputter = n.Inputter,
                    UserId = n.UserId,
                    SubmissionTime = n.SubmissionTime,

                    PhotoQuantity = n.PhotoQuantity,
                    AudioQuantity = n.AudioQuantity,
                    MultimediaQuantity = n.MultimediaQuantity,
                    WordQuantity = n.WordQuantity,
                    HistoryId = n.HistoryId,

                    ContentViewPath = n.ContentViewPath,
                    AutoSync = n.AutoSync,
                    IPLimit = n.IPLimit,

                    AuditProcessStepStatus = n.AuditProcessStepStatus,
                    IsNotApprove = n.IsNotApprove,

                    RelationCount = n.RelationCount,
                    ContentRouteUrl = n.ContentRouteUrl,

                    Likes = n.Likes,
                    Favorites = n.Favorites,
                    CommentCount = n.CommentCount,

                    ExternalSyncStatus = n.ExternalSyncStatus,
                    ExtendContent = n.ExtendContent,
                    IsCloseSensitiveInformationFiltering = n.IsCloseSensitiveInformationFiltering
                };

                // Articles are added one per projected row, so rtnlist has exactly as many entries
                // as simplelist.
                rtnlist.Add(m);
            }


            // The List is returned through the IEnumerable<Article> signature. An empty query
            // gives an empty list, not null.
            return rtnlist;
        }
    }
}
