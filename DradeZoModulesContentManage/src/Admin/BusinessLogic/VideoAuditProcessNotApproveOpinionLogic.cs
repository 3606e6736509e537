/*
 * Gives the shared not-approved-opinion logic its video-specific part, which is turning a content
 * id into the matching video.
 */
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	

    public class VideoAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<VideoAuditProcessNotApproveOpinion>
    {
        public VideoAuditProcessNotApproveOpinionLogic(GenericRepository<VideoAuditProcessNotApproveOpinion, ContentManageDbContext> repository) : base(repository)
        {

        }

        /// <summary>
        /// Queries the Videos set on the repository's own DbContext and returns the first match, or
        /// null when no video has that ContentId.
        /// </summary>
        public override IContent GetModelByContentId(int contentId)
        {
            return Repository.DbContext.Videos.FirstOrDefault(a => a.ContentId == contentId);
        }
    }
}
