/*
 * Handles the push-management entry page for a content type, turning query-string parameters into
 * route values and always redirecting to the managemoldcontent admin action instead of rendering a
 * view. The mold id comes from the MoldType enum member whose name matches the model class. A
 * pushmanage flag selects between two redirects, and only the push-manage one carries the extra
 * filter values.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容推送管理控制器基类
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>,
        ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {


        /// <summary>
        /// 内容管理页
        /// </summary>
        [HttpGet]
        public override ActionResult Manage()
        {
            // Runs before any query parameter is read or any redirect is issued.
            CheckPush();
            string pageSourceType = Request.Get("pagesourcetype");
            // A missing pushstatus falls back to AllPushed.
            string pushStatus = Request.Get("pushstatus") ?? AllPushed;
            ViewBag.PushStatus = pushStatus;
            ViewBag.PageSourceType = pageSourceType;
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];


            // Enum.Parse throws when MoldType has no member named exactly like TModel, so each
            // model type needs a matching member.
            var moldId =
                (int)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            ContentMold mold = Logic.ContentMoldLogic.GetEntity(n => n.MoldId == moldId);

            string categoryId = Request.Get("categoryId");
            // Both values stay strings and default to "0" when absent.
            string nodeidRequest = Request.Get("nodeid") ?? "0";
            string sourceidRequest = Request.Get("sourceid") ?? "0";
            ViewBag.SourceId = sourceidRequest;
            ViewBag.AllPushed = AllPushed;
            //过滤统计页调用推送管理操作
            bool isstatisticspage = false;
            if (!string.IsNullOrEmpty(Request.Get("isstatisticspage")))
            {
                // Only a non-empty value is parsed; bool.Parse accepts true or false in any case
                // and throws FormatException on values such as "1".
                isstatisticspage = bool.Parse(Request.Get("isstatisticspage"));
            }
            //推送管理
            string pushmanageRequest = Request.Get("pushmanage");
            // Case-sensitive exact match; any other value takes the plain redirect below.
            if (pushmanageRequest == "pushManage")
            {
                ViewBag.pushManage = pushmanageRequest;
                ViewBag.filterparams = Request.Get("filterparams");

                // Only the pushsource property of the filterparams JSON is kept, e.g.
                // {"pushsource":"a"} gives "a"; when filterparams is absent, the empty string
                // deserializes to null and the result is null.
                string filterparamsObj = (JsonConvert.DeserializeObject<dynamic>(Request.Get("filterparams") ?? string.Empty)?.pushsource);
                ViewBag.PushSource = filterparamsObj;

                string moldtypeList = Request.Get("moldtypeList");  //管理推送页面 推送按钮操作带回的参数 用于回传到 推送管理页面


                //是统计页过来的时候，直接跳转到推送管理页面，查询条件为统计页过来的条件
                return RedirectToAdminAction("managemoldcontent",
                    new { moldId, nodeid = nodeidRequest, status = pushStatus, pushsource = filterparamsObj, sourceid = sourceidRequest, filterparams = ViewBag.filterparams, pushManage = ViewBag.pushManage, isstatisticspage, moldtypeList, categoryId });
            }

            //不是推送管理页面 就清空视图层带出的值
            ViewBag.pushManage = string.Empty;

            // This redirect drops pushsource, filterparams, pushManage and moldtypeList.
            return RedirectToAdminAction("managemoldcontent",
            new { moldId, nodeid = nodeidRequest, status = pushStatus, sourceid = sourceidRequest, isstatisticspage, categoryId });
        }


    }
}
