/*
 * Sends an admin request for a data center category to the controller for that category's content
 * type. Each action reads categoryId, loads the category to get its module mold id, then loads
 * that mold to get its type. Because the mold id comes from the category, the category lookup must
 * run first. Both actions redirect with the category id and a filter for unexpired data.
 */
using System;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;



namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理数据中心
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class DataCenterController : AdminBaseController
    {
        private readonly DradeZo.Modules.DataCenter.Admin.BusinessLogic.CategoryLogic categoryLogic;
        private readonly DradeZo.Modules.ContentManage.Admin.BusinessLogic.ContentMoldLogic contentMoldLogic;
        public DataCenterController(DradeZo.Modules.DataCenter.Admin.BusinessLogic.CategoryLogic categoryLogic, DradeZo.Modules.ContentManage.Admin.BusinessLogic.ContentMoldLogic contentMoldLogic, ILogger<DataCenterController> logger) : base(logger)
        {
            this.categoryLogic = categoryLogic;
            this.contentMoldLogic = contentMoldLogic;
        }


        /// <summary>
        /// 共享数据中心管理
        /// </summary>
        [AdminAuthorize("DataCenter", "PlatformSharedData", "Manage")]
        [HttpGet]
        public ActionResult Manage()
        {
            // Non-numeric input makes Convert.ToInt32 throw a FormatException.
            int categoryId = Convert.ToInt32(Request.Get("categoryId", "0"));

            var moldId = categoryLogic.GetEntity(c => c.CategoryId == categoryId).ModuleMoldId;

            // The type's text is added to the controller name, so a MoldType that prints as
            // Article redirects to Manage on PlatformDataCenterArticle.
            var moldType = contentMoldLogic.GetEntity(c => c.MoldId == moldId).MoldType;

            //不同类型数据调用不同方法。
            return RedirectToAdminAction("Manage", "PlatformDataCenter" + moldType.ToString(),
                                         new { categoryId = categoryId, filter = "{showexpirydata:'unexpired'}" });
		}


		/// <summary>
		/// 共享数据中心管理
		/// </summary>
		[AdminAuthorize("DataCenter", "SiteSharedData", "Manage")]
		[HttpGet]
		public ActionResult Collection()
		{
			// This is the same lookup chain as Manage, but it needs the site-shared permission and
			// redirects to Collection on SiteDataCenter plus the type.
			int categoryId = Convert.ToInt32(Request.Get("categoryId", "0"));

			var mold = categoryLogic.GetEntity(c => c.CategoryId == categoryId).ModuleMoldId;

			var moldType = contentMoldLogic.GetEntity(c => c.MoldId == mold).MoldType;

			//不同类型数据调用不同方法。
			return RedirectToAdminAction("Collection", "SiteDataCenter" + moldType.ToString(),
										 new { categoryId = categoryId, filter = "{showexpirydata:'unexpired'}" });
		}
	}
}
