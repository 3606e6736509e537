/*
 * Records a rejection opinion for archive content by running the base creation first. When the
 * base result's content contains "success", the related archive is loaded by ContentId and marked
 * NotApprove with the current time. The archive and the opinion are then passed on so externally
 * published copies get the same rejected status.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArchiveNotApproveOpinionController : BaseNotApproveOpinionController<ArchiveNotApproveOpinion, ArchiveNotApproveOpinionLogic>
    {
        private readonly ArchiveLogic archiveLogic;

        public ArchiveNotApproveOpinionController(ArchiveNotApproveOpinionLogic logic, ArchiveLogic archiveLogic, ILogger<ArchiveNotApproveOpinionController> logger)
            : base(logic, logger)
        {
            this.archiveLogic = archiveLogic;
        }

        [HttpPost]
        [ValidateAntiForgeryToken,ValidateInput(false)]
        public override ActionResult CreateNotApproveOpinion(ArchiveNotApproveOpinion model)
        {
            var res = base.CreateNotApproveOpinion(model);
            // The base result is cast to ContentResult, and success is detected by a substring of
            // its content.
            if (((ContentResult)res).Content.Contains("success"))
            {
                //审核记录驳回，更新内容状态和关联外站发布的状态
                var entity = archiveLogic.GetEntity(c => c.ContentId == model.ContentId);
                // The status change is made on the loaded entity before it is handed to the sync
                // call below.
                entity.Status = Status.NotApprove;
                entity.StatusUpdateTime = DateTime.Now;
                //审核记录驳回，更新关联外站发布的状态
                archiveLogic.SyncExternalSiteGroupNotApproveStatus(entity, model);
            }
            return res;
        }
    }
}
