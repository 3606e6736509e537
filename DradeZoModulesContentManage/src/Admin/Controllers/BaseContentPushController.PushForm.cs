using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using System.Web;


namespace DradeZo.Modules.ContentManage.Admin.Controllers {
    /// <summary>
    ///内容推送控制器基类
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 内容添加到主表后，推送内容到其他站点
        /// </summary>
        /// <param name="id">内容主键</param>
        [HttpGet]
        public virtual ActionResult Push(int id) {
            ViewBag.EditState = EditState.Create;
            ViewBag.ControllerName = "BaseContentPush";
            var model = Logic.GetEntity(id);
            // Priority is reset to 0 so the copy being pushed does not carry over the source
            // item's ordering.
            model.Priority = 0;
            OnEditExecuting(model);
            OnModifyExecuting(model);
            // A missing "sourcetype" defaults to "2"; int.Parse below throws if the parameter is
            // present but not numeric.
            ViewBag.SourceType = Request.Get("sourcetype") == null ? 2.ToString() : Request.Get("sourcetype");
            // A title already set by the edit hooks above is kept.
            if (ViewBag.PageTitle == null)
            {
                var modelDisplayName = GetModelDisplayName(model);
                ViewBag.ModelDisplayName = modelDisplayName;
                // Source type 2 titles the page "推送" (push), any other number "报送" (report).
                string name = int.Parse(ViewBag.SourceType) == 2 ? "推送" : "报送";
                ViewBag.PageTitle = name + modelDisplayName;
            }
            ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
            ViewBag.EditState = EditState.Create;
            var superordinateId = SuperordinateId;
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            // A node without a MoldId leaves the mold null, so MoldType reaches the view as null.
            var mold = node.MoldId == null ? null : Logic.ContentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
            ViewBag.MoldType = mold?.MoldType;
            // The view receives the lowercase string "true" or "false", not a bool.
            ViewBag.HasDataexchangeinterface = dataExchangeInterfaceLogic.Exists(x=>x.Enable).ToString().ToLower();

            return GetViewResult(null, "Push", model, superordinateId);
        }
    }
}
