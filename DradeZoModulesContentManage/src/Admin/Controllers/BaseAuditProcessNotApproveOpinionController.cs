/*
 * Admin controller actions for rejection opinions on content under an audit process. The details
 * page loads the saved opinions as JSON and, for step-based audits, builds the step options a
 * reviewer can send content back to. A filtered search returns matching opinions as raw JSON, and
 * the create action saves a new opinion stamped with the current administrator and time. Step data
 * comes from the content's node, which links to its audit process and steps.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [AdminAuthorize("BaseContent", "Manage")]
    [Area("ContentManage")]
    public abstract class BaseAuditProcessNotApproveOpinionController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContentAuditProcessNotApproveOpinion, new()
        where TLogic : BaseContentAuditProcessNotApproveOpinionLogic<TModel>
    {
        /// <summary>
        /// Helper logic used only by the details page to turn a content's node into its audit
        /// process and that process's steps.
        /// </summary>
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic nodeLogic;

        protected BaseAuditProcessNotApproveOpinionController(TLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, Microsoft.Extensions.Logging.ILogger<BaseAuditProcessNotApproveOpinionController<TModel, TLogic>> logger)
            : base(logic, logger)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
        }

        [HttpGet]
        public ActionResult AuditProcessNotApproveDetails(int contentId)
        {
            var notApproveOpinions = Logic.NotApproveOpinionList("");
            var html = string.Empty;
            ViewBag.JsonDatas = JsonConvert.SerializeObject(notApproveOpinions);
            ViewBag.Contentid = contentId;
            IContent model = Logic.GetModelByContentId(contentId);
            Node node = nodeLogic.GetEntity(model.NodeId.Value);
            AuditProcess auditProcess = node.AuditProcessId == null ? null : auditProcessLogic.GetEntity(node.AuditProcessId.Value);
            // Options are built only when the process audits step by step and the content is not
            // at status 1 without rejection or status 2 with rejection.
            if (!((model.AuditProcessStepStatus == 1 && !model.IsNotApprove) || (model.AuditProcessStepStatus == 2 && model.IsNotApprove)) && (auditProcess?.IsStepAudit ?? false))
            {
                List<int> AuditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
                if (AuditProcessStepStatus != null)
                {
                    var list = auditProcessStepLogic.GetMany(x => x.AuditProcessId == node.AuditProcessId.Value);
                    // Keeps steps up to the highest status reported for the node, highest first.
                    // For steps 0, 1 and 2 with a maximum of 2, the loop sees 2, 1, 0.
                    var reslut = list.Where(a => a.AuditProcessStepStatus <= AuditProcessStepStatus.Max()).Reverse();
                    foreach (AuditProcessStep item in reslut)
                    {
                        // Status 0 gets no option, so in the example only statuses 2 and 1 produce
                        // entries.
                        if (item.AuditProcessStepStatus != 0)
                        {
                            // The label uses the last listed step with a lower status. Status 2 is
                            // labelled with step 1's name and status 1 with step 0's, which relies
                            // on the order in which GetMany returns the steps.
                            string stepname = list.LastOrDefault(x => x.AuditProcessStepStatus < item.AuditProcessStepStatus)?.AuditProcessStepName;
                            html += "<option id=\"step" + item.AuditProcessStepStatus + "\" value=\"" + item.AuditProcessStepStatus + "\">退回" + stepname + "</option>";
                        }
                    }
                }
            }

            // Both view keys get the same markup, which is empty when no options were built.
            ViewBag.HtmlCode = html;
            ViewBag.OpinionData = html;
            return View();
        }
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ContentResult GetListByNotApproveOpinion(int contentId, string notApproveOpinion)
        {
            // A null search term becomes an empty string before the lookup.
            var notApproveOpinions = Logic.NotApproveOpinionList(notApproveOpinion ?? string.Empty);
            var jsonStr = JsonConvert.SerializeObject(notApproveOpinions);
            return Content(jsonStr);
        }
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult CreateNotApproveOpinion(TModel model)
        {
            // An opinion that is null, empty or only whitespace is rejected with the plain text
            // "error", and nothing is saved.
            if (string.IsNullOrEmpty(model.NotApproveOpinion?.Trim()))
            {
                return Content("error");
            }
            // The stored opinion is trimmed, and the author and time are set here on the server,
            // overwriting whatever the client posted.
            model.NotApproveOpinion = model.NotApproveOpinion.Trim();
            model.AdministratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            model.NotApproveTime = DateTime.Now;
            Create(model);
            return Content("success");
        }
    }
}
