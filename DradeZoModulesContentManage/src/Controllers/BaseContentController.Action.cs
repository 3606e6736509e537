/*
 * Helpers for the generic content controller. They find which content kinds the current user has
 * items of on the current site, check submission rights, pull submitted content back to draft,
 * clean up related-content links and their counts, run the steps that follow approval, and feed
 * edit views. CancelAudit calls CleanRelationCount, which calls ModifyReverseListRelationCount for
 * each content that linked to the withdrawn item. CancelAudit and AutoApprove share the index
 * instruction provider, the content cache helper and the static HTML helper. CancelAudit removes
 * the publication side effects that AutoApprove creates.
 */
using System.Linq;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using System.Collections.Generic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using Microsoft.AspNetCore.Authorization;

namespace DradeZo.Modules.ContentManage.Controllers
{
    public partial class BaseContentController<TModel, TService, TLogic>
    {
        #region 辅助方法

        /// <summary>
        /// 取得可用内容类型列表
        /// </summary>
        /// <param name="type">内容状态（0：已发布内容，1：待审内容）</param>
        private List<MoldType> GetMoldList(int type)
        {
            // Every count below is limited to items owned by this user and placed under a node
            // with a mold on the current site.
            int userId = userProvider.GetCurrentUserId();

            int articleCount = 0, photoCount = 0, videoCount = 0, contentCount = 0, publicInformationCount = 0, archiveCount = 0;
            var _articleLogic = this.articleLogic;
            var _photoLogic = this.photoLogic;
            var _publicInformationLogic = this.publicInformationLogic;
            var _contentLogic = this.contentLogic;
            var _archiveLogic = this.archiveLogic;
            var siteId = DradeZo.Foundation.Web.SiteContext.Current.SiteId;
            // For type 0, "published" means any status other than Draft or Deleted. For type 1, it
            // means Draft or NotApprove, except that archives count Draft only. Any other type
            // leaves every count at zero, so an empty list is returned.
            if (type == 0)
            {
                articleCount = _articleLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
                photoCount = _photoLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
                videoCount = videoLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
                contentCount = _contentLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
                publicInformationCount = _publicInformationLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
                archiveCount = _archiveLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status != Status.Draft && m.Status != Status.Deleted);
            }
            else if (type == 1)
            {
                articleCount = _articleLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && (m.Status == Status.Draft || m.Status == Status.NotApprove));
                photoCount = _photoLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && (m.Status == Status.Draft || m.Status == Status.NotApprove));
                videoCount = videoLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && (m.Status == Status.Draft || m.Status == Status.NotApprove));
                contentCount = _contentLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && (m.Status == Status.Draft || m.Status == Status.NotApprove));
                publicInformationCount = _publicInformationLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && (m.Status == Status.Draft || m.Status == Status.NotApprove));
                archiveCount = _archiveLogic.Count(m => m.Node.SiteId == siteId && m.Node != null && m.Node.Mold != null && m.UserId == userId && m.Status == Status.Draft);
            }

            // Kinds are added in a fixed order: Article, Photo, Video, Content, PublicInformation,
            // Archive. Each kind appears once, and only when its count is positive. For example, a
            // user with 2 published articles and 1 published video gets [Article, Video] for type
            // 0.
            var list = new List<MoldType>();
            if (articleCount > 0)
            {
                list.Add(MoldType.Article);
            }
            if (photoCount > 0)
            {
                list.Add(MoldType.Photo);
            }
            if (videoCount > 0)
            {
                list.Add(MoldType.Video);
            }
            if (contentCount > 0)
            {
                list.Add(MoldType.Content);
            }
            if (publicInformationCount > 0)
            {
                list.Add(MoldType.PublicInformation);
            }
            if (archiveCount > 0)
            {
                list.Add(MoldType.Archive);
            }
            return list;
        }

        /// <summary>
        /// 是否符合栏目用户组投稿权限 True:有权进行投稿
        /// </summary>
        private bool CheckUserGroupSubmission(Node node)
        {
            return nodeLogic.CheckUserGroupSubmission(node);
        }

        /// <summary>
        /// 投稿转草稿
        /// </summary>
        private bool CancelAudit(TModel model)
        {
            // The node must exist and have a matching content mold. NodeId is read with .Value, so
            // a null NodeId throws here.
            var node = nodeService.GetEntity(model.NodeId.Value);
            var moldType = (int)contentMoldService.GetEntity(c => c.MoldId == node.MoldId).MoldType;
            // The approval state is read before Status is set to Draft below. Afterwards IsApprove
            // would no longer reflect whether the item had been published.
            var isApprove = model.IsApprove();

            // The mold type's integer value is passed as the mold id, which is the id used in the
            // relation table.
            CleanRelationCount(model.ContentId, moldType);

            model.Status = Status.Draft;
            model.TimedPublishTime = null;
            model.RelationCount = 0;
            model.Archived = false;
            model.AuditProcessStepStatus = 0;
            model.IsNotApprove = false;
            // Virtual node ids are reloaded from storage so that the Modify call keeps them on the
            // draft.
            model.VirtualNodeIds = ContentBaseLogic.GetVirtualNodeId(model.ContentId);
            ContentBaseLogic.Modify(model);

            // The search index entry, the cache and the static page exist only for content that
            // was approved. These are removed only in that case.
            if (isApprove)
            {
                this.indexInstructionProvider.AddDeleteInstruction(ContentBaseLogic.GetIndexContentProviderName(), model.ContentId);
                this.baseContentLogicHelper.DeleteContentCache(model);
                this.staticHtmlContentHelper.Delete(model, "撤销投稿", true);
            }

            // Virtual copies of this content are deleted whether or not it was approved. Their
            // index entries are removed only when it was approved.
            var virtualIds = ContentBaseLogic.GetVirtualContent(model.ContentId).Select(v => v.ContentId).ToList();
            if (virtualIds.Any())
            {
                this.ContentBaseLogic.BatchDelete(x => virtualIds.Contains(x.ContentId));
                if (isApprove)
                {
                    this.indexInstructionProvider.BatchAddDeleteInstruction(ContentBaseLogic.GetIndexContentProviderName(), virtualIds);
                }
            }

            // Always reports true. Failures surface as exceptions from the calls above.
            return true;
        }

        /// <summary>
        /// Removes every relation in both directions for this content. The stored RelationCount of
        /// each content that pointed at it is then recalculated.
        /// </summary>
        private void CleanRelationCount(int contentId, int moldId)
        {
            var select = relatedContentRelationService;
            relatedContentRelationService.BatchDelete(n => n.ContentId == contentId && n.MoldId == moldId);
            // Incoming relations are read before they are deleted on the next line. Without that,
            // the contents that need recounting could not be found.
            var list = select.GetMany(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId).ToList();
            select.BatchDelete(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId);

            foreach (var items in list)
            {
                // The count runs after both deletes, so the removed link is excluded. For example,
                // an article with 3 relations, one of them to the withdrawn item, is recounted as
                // 2.
                var relationCount = select.Count(n => n.MoldId == items.MoldId && n.ContentId == items.ContentId);
                ModifyReverseListRelationCount(items, relationCount);
            }
        }

        private void ModifyReverseListRelationCount(RelatedContentRelation model, int relationCount)
        {
            // Sets RelationCount on the content the relation starts from, picking the logic by
            // mold id. A mold id outside these six cases updates nothing.
            switch (model.MoldId)
            {
                case (int)MoldType.Article:
                    articleLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new Article { RelationCount = relationCount });
                    break;
                case (int)MoldType.Photo:
                    photoLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new Photo { RelationCount = relationCount });
                    break;
                case (int)MoldType.Video:
                    videoLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new Video { RelationCount = relationCount });
                    break;
                case (int)MoldType.Content:
                    contentLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new Content { RelationCount = relationCount });
                    break;
                case (int)MoldType.PublicInformation:
                    publicInformationLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new PublicInformation { RelationCount = relationCount });
                    break;
                case (int)MoldType.Archive:
                    archiveLogic.BatchUpdate(m => m.ContentId == model.ContentId, m => new Archive { RelationCount = relationCount });
                    break;
            }
        }

        /// <summary>
        /// 审核通过后的动作
        /// </summary>
        private void AutoApprove(TModel model)
        {
            // An update instruction is queued so that the search index reflects the approved
            // content, and its cached copy is dropped.
            indexInstructionProvider.AddUpdateInstruction(ContentBaseLogic.GetIndexContentProviderName(), model.ContentId);
            this.baseContentLogicHelper.DeleteContentCache(model);

            var site = this.siteLogic.CurrentSite();

            // Statuses are compared by their numeric values. Content is auto-pushed only when its
            // status is at or above the site's AutoPushStatus threshold and it is not Filing.
            if (site.AutoPushStatus <= (int)model.Status && model.Status != Status.Filing)
            {
                nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url);
            }

            if (ContentBaseLogic.IsContentAddStaticHtml(model))
            {
                // The message text is passed as written, with {MoldName} left in braces.
                staticHtmlContentHelper.Add(model, "发布{MoldName}");
            }
        }

        #endregion

        private void OnEditExecuting(TModel model)
        {
            var actualId = model.ActualContentId;
            // A null ActualContentId counts as 0. ExtendContent is shown on the edit form only
            // when the content points at an actual content with a positive id.
            if (actualId.GetValueOrDefault() > 0)
            {
                this.InjectPropertyDynamicMetadata(c => c.ExtendContent, new DynamicPropertySetting { ShowForEdit = true });
            }
        }

        private void InjectDataSource(string dataSourceName, System.Collections.IEnumerable dataSource)
        {
            // The view data key comes from the helper so that views reading the data source by the
            // same name find the list.
            string dataKey = DataSourceHelper.GetDataSourceViewDataKey(dataSourceName);
            ViewData[dataKey] = dataSource;
        }
    }
}
