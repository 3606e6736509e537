/*
 * Links the shared rejection-opinion logic to VideoNotApproveOpinion rows in the
 * content-management database; VideoLogic saves video rejection opinions through it.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 视频不通过原因 数据仓储
    /// </summary>
    public class VideoNotApproveOpinionLogic : BaseContentNotApproveOpinionLogic<VideoNotApproveOpinion>
    {
        public VideoNotApproveOpinionLogic(GenericRepository<VideoNotApproveOpinion, ContentManageDbContext> repository)
            : base(repository)
        {
        }
    }
}
