/*
 * Records a rejection opinion for a public-information item. The base controller creates the
 * opinion, and when its text reply contains "success" the item is marked NotApprove with the
 * current time. The item is then passed with the opinion to SyncExternalSiteGroupNotApproveStatus.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class PublicInformationNotApproveOpinionController : BaseNotApproveOpinionController<PublicInformationNotApproveOpinion, PublicInformationNotApproveOpinionLogic>
    {
        private readonly PublicInformationLogic publicInformationLogic;
        public PublicInformationNotApproveOpinionController(PublicInformationNotApproveOpinionLogic logic, PublicInformationLogic publicInformationLogic, Microsoft.Extensions.Logging.ILogger<PublicInformationNotApproveOpinionController> logger) : base(logic, logger)
        {
            this.publicInformationLogic = publicInformationLogic;
        }

        [ValidateInput(false)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult CreateNotApproveOpinion(PublicInformationNotApproveOpinion model)
        {
            var result = base.CreateNotApproveOpinion(model);
            // The base result is cast to ContentResult, so the base must return content. Success
            // is detected by the substring "success" in that text.
            if (((ContentResult)result).Content.Contains("success"))
            {
                var entity = publicInformationLogic.GetEntity(c => c.ContentId == model.ContentId);
                // The status change is made on the loaded entity and handed to the sync call; this
                // method does not save the entity itself.
                entity.Status = Status.NotApprove;
                entity.StatusUpdateTime = DateTime.Now;
                publicInformationLogic.SyncExternalSiteGroupNotApproveStatus(entity,model);
            }
            return result;
        }
    }
}
