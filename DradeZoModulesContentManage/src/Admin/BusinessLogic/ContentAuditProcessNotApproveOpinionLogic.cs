/*
 * Logic for opinions recorded when content fails an audit process step, built on the shared
 * opinion base class. It implements GetModelByContentId by fetching the Content row for a content
 * id from a Content repository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 审核过程不通过意见(ContentAuditProcessNotApproveOpinion)            
    /// </summary>
    public class ContentAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<ContentAuditProcessNotApproveOpinion>
    {
        /// <summary>
        /// A Content repository, used only to look up content by id.
        /// </summary>
        private readonly GenericRepository<Content, ContentManageDbContext> contentLogic;

        /// <summary>
        /// public ContentAuditProcessNotApproveOpinionLogic
        /// </summary>
        /// <param name="repository">repository</param>
        /// <param name="contentLogic">contentLogic</param>
        public ContentAuditProcessNotApproveOpinionLogic(GenericRepository<ContentAuditProcessNotApproveOpinion, ContentManageDbContext> repository, GenericRepository<Content, ContentManageDbContext> contentLogic)
            : base(repository)
        {
            this.contentLogic = contentLogic;
        }

        /// <summary>
        /// 根据ContentId获取Content实体
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public override IContent GetModelByContentId(int contentId)
        {
            // Matches on ContentId and returns the Content row typed as IContent, which Content
            // must implement for this return to compile.
            return contentLogic.Get(a => a.ContentId == contentId);
        }
    }
}
