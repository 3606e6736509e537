/*
 * Returns up to the three most recent rejection opinions for one content item. It picks the
 * opinion store by matching the generic type's class name to a MoldType member, so T must be named
 * after a MoldType value. Each kind has its own opinion logic field and opinion entity type, and
 * every branch filters by the item's ContentId. The typed query then goes to an overload that
 * builds the view model list.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// 获取内容审核被拒绝意见列表
        /// </summary>
        /// <param name="model">内容实体</param>
        /// <returns></returns>
        public List<ContentAuditProcessNotApproveOpinionViewModel> GetContentAuditProcessNotApproveOpinionList(T model)
        {
            // Starts as an empty list so that a MoldType value not handled below yields an empty
            // result rather than null.
            var result = new List<ContentAuditProcessNotApproveOpinionViewModel>();
            // Enum.Parse is case-sensitive here and throws ArgumentException when T's class name
            // matches no MoldType member. For example, T named Article selects MoldType.Article.
            switch ((MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name))
            {
                case MoldType.Article:
                    // Sorting newest-first before Take(3) keeps the latest three rejections. With
                    // five rejections for the item, only the three with the greatest
                    // NotApproveTime remain. The filter, sort and limit stay on the IQueryable
                    // until the overload uses it.
                    IQueryable<ArticleAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfArticle = articleAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfArticle);
                    break;
                // The remaining branches repeat the same filter, sort and limit, each against its
                // own kind's opinion logic.
                case MoldType.Content:
                    IQueryable<ContentAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfContent = contentAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfContent);
                    break;
                case MoldType.Photo:
                    IQueryable<PhotoAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfPhoto = photoAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfPhoto);
                    break;
                case MoldType.Video:
                    IQueryable<VideoAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfVideo = videoAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfVideo);
                    break;
                case MoldType.PublicInformation:
                    IQueryable<PublicInformationAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfPublicInformation = publicInformationAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfPublicInformation);
                    break;
                case MoldType.Archive:
                    IQueryable<ArchiveAuditProcessNotApproveOpinion> auditProcessNotApproveOpinionListOfArchive = archiveAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    result = GetContentAuditProcessNotApproveOpinionList(auditProcessNotApproveOpinionListOfArchive);
                    break;
            }
            // Empty when the item has no rejection records or its kind is not handled above.
            return result;
        }
    }
}
