/*
 * Admin controller for rejection opinions on videos. After the base class records an opinion, the
 * matching video is marked NotApprove with a fresh status time and passed to the video logic for
 * syncing to the external site group.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
	/// <summary>
	/// VideoNotApproveOpinion控制器
	/// VideoNotApproveOpinion控制器
	/// </summary>
    public class VideoNotApproveOpinionController : BaseNotApproveOpinionController<VideoNotApproveOpinion, VideoNotApproveOpinionLogic>
    {
        private readonly VideoLogic videoLogic;
        public VideoNotApproveOpinionController(VideoNotApproveOpinionLogic logic, 
			VideoLogic videoLogic, 
			ILogger<VideoNotApproveOpinionController> logger)
            : base(logic,logger)
        {
            this.videoLogic = videoLogic;
        }

        #region CreateNotApproveOpinion Actions

        [ValidateInput(false)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult CreateNotApproveOpinion(VideoNotApproveOpinion model)
        {
            var actionResult = base.CreateNotApproveOpinion(model);
            // The base result is cast to ContentResult, and the follow-up runs only when its text
            // contains "success".
            if (((ContentResult)actionResult).Content.Contains("success"))
            {
                // The video is found by the opinion's ContentId. Its status and time are set on
                // that entity before it goes to SyncExternalSiteGroupNotApproveStatus.
                var entity = videoLogic.GetEntity(c => c.ContentId == model.ContentId);
                entity.Status = Status.NotApprove;
                entity.StatusUpdateTime = DateTime.Now;

                //同步外网站点群 审核状态 为待审核
                videoLogic.SyncExternalSiteGroupNotApproveStatus(entity, model);
            }
            return actionResult;
        }
        #endregion CreateNotApproveOpinion Actions

    }
}
