/*
 * Provides the admin screens for article data operation records. The clear action wipes the
 * records by collecting every id and batch-deleting them. The manage page receives the enabled
 * sites both as a JSON id-to-name map in ViewBag and as a select-list data source for the SiteId
 * field.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章数据操作记录管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArticleImportHistoryController : AdminController<ArticleImportHistory, ArticleImportHistoryLogic>
    {
        private readonly SiteLogic siteLogic;

        public ArticleImportHistoryController(ArticleImportHistoryLogic logic, SiteLogic siteLogic, ILogger<ArticleImportHistoryController> logger) : base(logic, logger)
        {
            this.siteLogic = siteLogic;
        }

        /// <summary>
        /// 清空采集记录
        /// </summary>
        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult Empty()
        {
            // Records are read only to gather their ImportHistoryId values, so the delete covers
            // whatever GetAll returns at this moment; an empty table gives an empty id list.
            var ids = Logic.GetAll().Select(c => c.ImportHistoryId).ToList();
            Logic.BatchDelete(ids);
            return DeleteAllSuccessMessage("文章数据操作记录", Url.AdminAction("Manage", true), false);
        }

        /// <summary>
        /// 文章数据操作记录管理页面
        /// </summary>
        [HttpGet]
        public override ActionResult Manage()
        {
            ViewBag.PageTitle = "文章数据操作记录管理";
            return base.Manage();
        }

        protected override void OnManageExecuting()
        {
            var sites = siteLogic.GetMany(c => c.Enable);
            // Produces a JSON object keyed by SiteId that holds only sites with Enable set, while
            // the SiteId select list is built separately by GetSelectListItems; a duplicate SiteId
            // would make ToDictionary throw.
            ViewBag.SiteInfo = JsonConvert.SerializeObject(sites.ToDictionary(x => x.SiteId, x => x.SiteName));

            InjectDataSource<int>(d => d.SiteId, siteLogic.GetSelectListItems());
        } 
    }
}
