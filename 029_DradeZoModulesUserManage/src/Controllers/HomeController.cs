using System;
using System.Web;
using DradeZo.Modules.Common;
using System.Web.Mvc;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Constraints;
using DradeZo.Foundation.Caching;
using DradeZo.Foundation;
using DradeZo.Foundation.DataAccess;
using DradeZo.Foundation.DataAccess.Configuration;
using DradeZo.Foundation.DataAccess.StandardLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Logging.EnterpriseLibrary.Configuration;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Mvc.Security;
using DradeZo.Foundation.Mvc.Security.PasswordHasher;
using DradeZo.Foundation.Sequences;
using DradeZo.Foundation.Tasking;
using DradeZo.Foundation.Tasking.Schedule;
using DradeZo.Foundation.Tasking.Standard;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Web.FileSystem;
using DradeZo.Foundation.Web.Routing;
using DradeZo.Foundation.Web.Template;
using DradeZo.Foundation.Web.Template.VelocityHelper;
using DradeZo.Foundation.Web.UEditor;
using DradeZo.Foundation.Web.UEditor.Handler;
using DradeZo.Foundation.Web.UEditor.Models;
using DradeZo.Modules.Common.Rules;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.Common.Services.Queries;
using System.Runtime.Versioning;
using Microsoft.AspNet.Identity;
using DradeZo.Modules.UserManage;
using DradeZo.Modules.UserManage.Controllers.ActionFilter;
using DradeZo.Modules.UserManage.Utilities;
using DradeZo.Foundation.IPLimit;
using Senparc.Weixin.MP.TenPayLibV3;
using DradeZo.Modules.Common.Rules.WeiXin;
using System.ComponentModel.DataAnnotations;
using DradeZo.Modules.Common.Extensions;

namespace DradeZo.Modules.UserManage.Controllers
{
    /// <summary>
    /// Every action in this controller goes through the login filter before running.
    /// </summary>
    [Area("UserManage")]
    [UserLoginAuthentication]
    public class HomeController : FrontController
    {
        /// <summary>
        /// 我的浏览记录
        /// </summary>
        /// <param name="mold">类型</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult MyBrowseRecordList(string mold = "Article", string title = null)
        {
            // The page only receives these view values here; the records themselves are not loaded
            // in this action.
            this.ViewBag.NodeIdentifier = "Manage";
            this.ViewBag.Title = title;
            // The mold value defaults to "Article" and is passed to the view unchecked.
            this.ViewBag.Mold = mold;
            // The paging URL uses the lower-cased current action name, so this action gives
            // "/usermanage/mybrowserecordlist?{pageid}"; the "{pageid}" placeholder is left for
            // the view to fill. The indexer throws if the route has no "action" value.
            this.ViewBag.PagingUrl = "/usermanage/"+this.RouteData.Values["action"].ToString().ToLower()+"?{pageid}";
            // The view is chosen by this explicit name, not by the action name.
            return View("会员中心浏览记录列表");
        }
    }
}
