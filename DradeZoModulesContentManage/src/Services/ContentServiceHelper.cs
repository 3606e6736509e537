/*
 * Resolves a content item's ordered list of related entries and reads single fields from a content
 * record's extended XML. GetRelatedContentList finds the mold type through the item's node and
 * that node's mold. It then loads the relation rows for that type and content and passes each row
 * to GetRelatedContent. GetRelatedContent either builds a link-only entry or loads the related
 * record from the service that matches its mold number. GetExtendContentValue picks a service by
 * MoldType, loads the record untracked and queries its ExtendContent with XPath.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 内容Service辅助类
    /// </summary>
    public class ContentServiceHelper : IInjectedService
    {
        /// <summary>
        /// There is one service per content kind, and the mold-based switches below choose among
        /// them. The node and mold services are used only to find an item's mold type, and the
        /// relation service only to load relation rows.
        /// </summary>
        private readonly ContentService contentService;
        private readonly NodeService nodeService;
        private readonly ArticleService articleService;
        private readonly PhotoService photoService;
        private readonly VideoService videoService;
        private readonly PublicInformationService publicInformationService;
        private readonly RelatedContentRelationService relatedContentRelationService;
        private readonly ContentMoldService contentMoldService;
        private readonly ArchiveService archiveService;

        public ContentServiceHelper(ContentService contentService, NodeService nodeService, ArticleService articleService, PhotoService photoService, VideoService videoService,
            PublicInformationService publicInformationService, RelatedContentRelationService relatedContentRelationService, ContentMoldService contentMoldService,
            ArchiveService archiveService)
        {
            this.contentService = contentService;
            this.nodeService = nodeService;
            this.articleService = articleService;
            this.photoService = photoService;
            this.videoService = videoService;
            this.publicInformationService = publicInformationService;
            this.relatedContentRelationService = relatedContentRelationService;
            this.contentMoldService = contentMoldService;
            this.archiveService = archiveService;
        }

        /// <summary>
        /// 获取相关信息列表
        /// </summary>
        /// <param name="model">当前内容模型</param>
        /// <returns></returns>
        public IEnumerable<RelatedContentViewModel> GetRelatedContentList<T>(T model)
            where T : class, IContent, new()
        {
            var list = new List<RelatedContentViewModel>();

            // A missing model, or a NodeId that is null or 0, gives an empty list without any
            // lookup.
            if (model == null || model.NodeId == null || model.NodeId == 0)
            {
                return list;
            }

            var node = nodeService.GetEntity((int)model.NodeId);

            // A node without a MoldId, or one whose mold record isn't found, leaves moldType null.
            // In that case the method returns null rather than an empty list.
            MoldType? moldType = node.MoldId == null ? null : contentMoldService.GetEntity((int)node.MoldId)?.MoldType;
            if (moldType == null)
            {
                return null;
            }

            // Relation rows must match both the mold type's numeric value and the item's
            // ContentId. Sorting by Order sets the order of the returned entries.
            var relatedContentList = relatedContentRelationService.GetMany(c => c.MoldId == (int)moldType && c.ContentId == model.ContentId).OrderBy(n => n.Order)
                .ToList();
            if (!relatedContentList.Any())
            {
                return list;
            }
            foreach (RelatedContentRelation item in relatedContentList)
            {
                RelatedContentViewModel relatedContent = GetRelatedContent(item);
                // Entries that come back null or with a ContentId of 0 or below are dropped. This
                // means related records that are missing or not in the required status never reach
                // the list.
                if (relatedContent != null && relatedContent.ContentId > 0)
                {
                    list.Add(relatedContent);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取扩展数据
        /// </summary>
        /// <param name="moldType">内容模型类型</param>
        /// <param name="contentId">内容ID</param>
        /// <param name="field">扩展字段Key(XmlNode)</param>
        /// <returns></returns>
        public string GetExtendContentValue<T>(MoldType moldType, int contentId, string field)
            where T : class, IContent, new()
        {
            // Every listed case replaces this new T. An unlisted MoldType returns an empty string
            // before the value is used.
            T t = new T();

            switch (moldType)
            {
                case MoldType.Content:
                    // The `as T` cast yields null when the loaded entity isn't a T, for example
                    // MoldType.Photo with T set to Article. That ends in the empty-string return
                    // below.
                    t = contentService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                case MoldType.Article:
                    t = articleService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                case MoldType.Photo:
                    t = photoService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                case MoldType.Video:
                    t = videoService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                case MoldType.PublicInformation:
                    t = publicInformationService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                case MoldType.Archive:
                    t = archiveService.GetEntityAsNoTracking(n => n.ContentId == contentId) as T;
                    break;
                default:
                    return string.Empty;
            }

            // When no record matches contentId in the chosen service, the result is an empty
            // string.
            if (t == null)
            {
                return string.Empty;
            }
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(t.ExtendContent);
            // The field is used as an element name in "//field", so it matches the first element
            // of that name at any depth. When no such element exists the result is null, not an
            // empty string.
            var node = xmlDoc.SelectSingleNode("//" + field);
            return node != null ? node.InnerText : null;
        }

        /// <summary>
        /// 获取相关信息
        /// </summary>
        /// <returns></returns>
        private RelatedContentViewModel GetRelatedContent(RelatedContentRelation relatedContent)
        {
            if (relatedContent == null)
            {
                return null;
            }

            //如果关联内容ID<=0,则使用关联信息
            if (relatedContent.RelateContentId == null || relatedContent.RelateContentId <= 0)
            {
                return new RelatedContentViewModel
                {
                    ContentId = relatedContent.ContentId,
                    Title = relatedContent.Title,
                    LinkUrl = relatedContent.Link
                };
            }

            // A related id without a RelateMoldId can't be sent to any service, so null is
            // returned and the caller drops the entry.
            if (relatedContent.RelateMoldId == null)
            {
                return null;
            }

            //如果关联内容ID>0,则取关联内容的详细信息
            int relateContentId = (int)relatedContent.RelateContentId;
            RelatedContentViewModel relatedContentViewModel = null;

            // RelateMoldId is matched as a number: 0 content, 1 article, 2 photo, 3 video, 4
            // public information, 5 archive. Any other value leaves the result null.
            switch (relatedContent.RelateMoldId)
            {
                case 0: //内容

                    // For cases 0 to 4 only approved records are mapped; a related item that is
                    // missing or not approved yields null.
                    Content contentModel = contentService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Approve);
                    if (contentModel != null)
                    {
                        relatedContentViewModel = contentModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
                case 1: //文章
                    Article articleModel = articleService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Approve);
                    if (articleModel != null)
                    {
                        relatedContentViewModel = articleModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
                case 2: //图片

                    Photo photoModel = photoService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Approve);
                    if (photoModel != null)
                    {
                        relatedContentViewModel = photoModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
                case 3: //视频

                    Video videoModel = videoService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Approve);
                    if (videoModel != null)
                    {
                        relatedContentViewModel = videoModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
                case 4: //公共信息

                    PublicInformation publicInformationModel = publicInformationService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Approve);
                    if (publicInformationModel != null)
                    {
                        relatedContentViewModel = publicInformationModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
                case 5: //存档

                    // Archives follow a different rule: the record must be in Filing status and
                    // have no ActualContentId (null or 0).
                    Archive archiveModel = archiveService.GetEntityAsNoTracking(x => x.ContentId == relateContentId && x.Status == Status.Filing && (x.ActualContentId == null || x.ActualContentId == 0));
                    if (archiveModel != null)
                    {
                        relatedContentViewModel = archiveModel.MapTo<RelatedContentViewModel>();
                    }
                    break;
            }

            return relatedContentViewModel;
        }
    }
}
