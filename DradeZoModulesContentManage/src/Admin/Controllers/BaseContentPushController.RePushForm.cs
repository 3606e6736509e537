/*
 * Serves the GET form for editing a pushed or reported content item and sending it again. It loads
 * the entity by id and runs the edit and modify hooks on it. It then fills ViewBag with page
 * title, default site, tab flag and source type. For an approved item bound to a site interface,
 * it checks the data exchange interfaces' modify permission before rendering the RePush view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>后台模块控制器基类（每个实体对应一个控制器）</summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {

        [HttpGet]
        public virtual ActionResult RePush(int id)
        {
            ViewBag.EditState = EditState.Create;
            ViewBag.ControllerName = "BaseContentPush";
            // Takes the push status filter from the query string and falls back to AllPushed when
            // absent.
            ViewBag.PushStatus = Request.Get("pushstatus") ?? AllPushed;
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return Error("报送内容不存在！");
            }

            // Both hooks run before the title check below, so either may set PageTitle and
            // suppress the default title.
            OnEditExecuting(model);
            OnModifyExecuting(model);

            if (ViewBag.PageTitle == null)
            {
                var name = GetModelDisplayName(model);
                ViewBag.ModelDisplayName = name;
                // Push sources get "推送" in the title, and every other source type gets "报送".
                ViewBag.PageTitle = $"修改并重新{(model.SourceType == SourceType.Push ? "推送" : "报送")}";
            }

            ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
            ViewBag.EditState = EditState.Create;
            var isTabPage = false;
            if (Request.Get("IsTabPage") != null)
            {
                // An unparseable value leaves isTabPage false.
                bool.TryParse(Request.Get("IsTabPage"), out isTabPage);
            }

            ViewBag.IsTabPage = isTabPage;
            var siteId = SuperordinateId;

            if (!model.SourceMoldType.HasValue)
            {
                var source = Logic.GetSourceModel(model);
                // Derives the type from the source model's base class name, so Enum.Parse throws
                // if that name is not a MoldType member.
                ViewBag.SourceMoldType = (MoldType) Enum.Parse(typeof(MoldType), source.GetType().BaseType.Name);
            }
            else
            {
                ViewBag.SourceMoldType = model.SourceMoldType;
            }

            // Stored as lowercase "true" or "false".
            ViewBag.HasDataexchangeinterface =
                dataExchangeInterfaceLogic.Exists(x => x.Enable).ToString().ToLower();

            // The modify permission is only checked for approved items with a positive interface
            // id.
            if (model.PushStatus == PushStatus.Approve && model.SiteInterfaceId.HasValue &&
                model.SiteInterfaceId > 0)
            {
                var allowModify = new Dictionary<int, bool>();
                // Runs the query on a thread-pool task and blocks until it completes.
                Task.Run(async () =>
                {
                    allowModify = dataExchangeInterfaceLogic.GetMany(x => true)
                        .ToDictionary(x => x.DataExchangeInterfaceId, x => x.PushToOutSiteApproveAllowModify);
                }).Wait();

                // With no interfaces configured, the check is skipped and the form is shown.
                if (allowModify != null && allowModify.Any())
                {
                    var targetInterfaceAllowModify = allowModify.FirstOrDefault().Value;
                    if (!targetInterfaceAllowModify)
                    {
                        return ErrorMessage("目标接口已设置为“报送过来且已采用的稿件不允许对方修改”，因此不允许重新报送！");
                    }
                }
            }

            // Renders the RePush view with the superordinate site id.
            return GetViewResult(null, "RePush", model, siteId);
        }
    }
}
