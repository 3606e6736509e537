/*
 * Admin controller for rejection reasons on photo items. A reason is created through the shared
 * base handler, and only when that reports success is the matching photo marked not approved and
 * handed to external site sync.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文稿--未通过原因(后台)管理控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area(nameof(ContentManage))]
    public class PhotoNotApproveOpinionController : BaseNotApproveOpinionController<PhotoNotApproveOpinion, PhotoNotApproveOpinionLogic>
    {
        #region Inject

        private readonly PhotoLogic photoLogic;

        public PhotoNotApproveOpinionController
            (
            PhotoNotApproveOpinionLogic logic,
            PhotoLogic photoLogic,
            ILogger<PhotoNotApproveOpinionController> logger
            ) : base(logic, logger)
        {
            this.photoLogic = photoLogic;
        }

        #endregion

        /// <summary>
        /// 新增未通过原因记录,成功后稿件转为未通过状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [ValidateInput(false), HttpPost, ValidateAntiForgeryToken]
        public override ActionResult CreateNotApproveOpinion(PhotoNotApproveOpinion model)
        {
            var result = base.CreateNotApproveOpinion(model);
            // The base result is cast to ContentResult, and success is detected by the substring
            // "success" in its content.
            if (((ContentResult)result).Content.Contains("success"))
            {
                var photoManager = photoLogic;
                // The photo is found by the ContentId carried on the reason.
                var photo = photoManager.GetEntity(c => c.ContentId == model.ContentId);
                photo.Status = Status.NotApprove;
                // The status and its timestamp are set before the sync call, so the sync receives
                // the updated photo along with the reason.
                photo.StatusUpdateTime = System.DateTime.Now;
                //若当前稿件为外部下级网站信息稿件，修改后需要和外部下级网站进行通信
                photoManager.SyncExternalSiteGroupNotApproveStatus(photo, model);
            }
            // The base result is returned unchanged, whether or not the photo was updated.
            return result;
        }
    }
}
