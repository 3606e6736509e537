/*
 * Admin controller base for not-approve opinions. A GET action renders the opinion details view
 * with the opinion list serialized as JSON. A POST returns the list filtered by trimmed search
 * text as JSON. Another POST saves a new opinion stamped with the current administrator and time.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [AdminAuthorize("BaseContent", "Manage")]
    [Area("ContentManage")]
    public abstract class BaseNotApproveOpinionController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContentNotApproveOpinion, new()
        where TLogic : BaseContentNotApproveOpinionLogic<TModel>
    {
        #region construction

        public BaseNotApproveOpinionController(TLogic logic, ILogger<BaseNotApproveOpinionController<TModel, TLogic>> logger) : base(logic, logger)
        {
        }
        #endregion
        #region application

        /// <summary>
        /// 不通过意见
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult NotApproveDetails(int contentId)
        {
            // Loads the list with an empty filter; the view also gets the content id and an empty
            // opinion string.
            var list = Logic.NotApproveOpinionList("");
            var opinionData = string.Empty;

            ViewBag.JsonDatas = JsonConvert.SerializeObject(list);
            ViewBag.Contentid = contentId;
            ViewBag.OpinionData = opinionData;
            return View();
        }

        [HttpPost]
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        public ContentResult GetListByNotApproveOpinion(int contentId, string notApproveOpinion)
        {

            // Trimming is null-safe, so a missing filter is passed as null.
            var list = Logic.NotApproveOpinionList(notApproveOpinion?.Trim());
            var result = JsonConvert.SerializeObject(list);

            return Content(result);
        }

        /// <summary>
        /// 保存不通过意见
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        public virtual ActionResult CreateNotApproveOpinion(TModel model)
        {
            // Null, empty or whitespace-only opinions return "error" and nothing is saved.
            if (string.IsNullOrEmpty(model.NotApproveOpinion?.Trim()))
            {
                return Content("error");
            }
            model.NotApproveOpinion = model.NotApproveOpinion.Trim();
            // The administrator id and time are set on the server, overriding any posted values.
            model.AdministratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            model.NotApproveTime = DateTime.Now;
            // Persists through the base controller's Create.
            Create(model);
            return Content("success");
        }
        #endregion
    }
}
