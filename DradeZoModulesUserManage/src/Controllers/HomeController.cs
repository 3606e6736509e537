/*
 * Serves the member-center browse-history page in the UserManage area by filling ViewBag values
 * and rendering a named view.
 */
using System;
using System.Web;
using DradeZo.Modules.Common;
using System.Web.Mvc;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Services;
using System.Runtime.Versioning;
using Microsoft.AspNet.Identity;
using DradeZo.Modules.UserManage;
using DradeZo.Foundation.IPLimit;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.Controllers
{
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
            this.ViewBag.NodeIdentifier = "Manage";
            this.ViewBag.Title = title;
            // mold defaults to "Article" and title to null, and both go to the view unchanged.
            this.ViewBag.Mold = mold;
            // The paging URL comes from the current action name in lower case, so action
            // MyBrowseRecordList gives "/usermanage/mybrowserecordlist?{pageid}", with {pageid}
            // kept as literal text.
            this.ViewBag.PagingUrl = "/usermanage/"+this.RouteData.Values["action"].ToString().ToLower()+"?{pageid}";
            return View("会员中心浏览记录列表");
        }
    }
}
