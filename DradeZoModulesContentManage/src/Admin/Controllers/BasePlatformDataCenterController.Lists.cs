/*
 * Admin list endpoints for a platform data center over content of type TModel. GetList hands
 * paging to the shared data-center list routine. GetLatestList reads the 20 most recently synced
 * shared records for one mold type and splits them into local-site and external-site rows. It
 * joins each group to its content, site and category data, then merges and serializes the result.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 平台数据中心(基础)控制器。
    /// </summary>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {

        /// <summary>
        /// Anti-forgery validation means callers must post the request token with the form.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetList(PageSearchParameters searchParameters)
        {
            return GetDataCenterDataList(searchParameters, null);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetLatestList(string moldType)
        {
            // TryParse's result is ignored, so an unparsable moldType leaves type at MoldType's
            // default value and the lookup continues with it.
            Enum.TryParse(moldType, out MoldType type);
            var moldIds = this.contentMoldLogic.GetMany(c => c.MoldType == type).Select(c => c.MoldId);
            // moldIds is still a deferred query here, so the mold filter is applied when
            // categories is enumerated.
            var categories = CategoryLogic.GetMany(c => c.ModuleName == "ContentManage" && moldIds.Contains(c.ModuleMoldId));
            var categoryIds = categories.Select(c => c.CategoryId);

            // Take(20) runs before the local/external split, so both groups together hold at most
            // 20 records, not 20 each.
            var latestSharedData = Logic.Repository.DbContext.SharedDataSet.Where(c => categoryIds.Contains(c.CategoryId)).OrderByDescending(c => c.SyncTime).Take(20);
            var list = latestSharedData.Where(c => !c.IsExternalSite).ToList();
            var sharedDataIds = list.Select(c => c.DataId);
            var dataList = Logic.Repository.DbSet.Where(c => sharedDataIds.Contains(c.ContentId)).ToList();
            var sites = Logic.Repository.DbContext.Sites.ToList();

            var url = Url.AdminAction("Details", "platformdatacenter" + typeof(TModel).Name, "ContentManage");
            // These inner joins drop any shared record whose content, site or category is missing.
            // EffectiveDays 0 or a null SyncTime keeps a record; with 7 days, only records synced
            // after midnight seven days ago remain.
            var result = from d in list
                         join c in dataList on d.DataId equals c.ContentId
                         join s in sites on d.SiteId equals s.SiteId
                         join g in categories on d.CategoryId equals g.CategoryId
                         where d.SyncTime == null || g.EffectiveDays == 0 || d.SyncTime > DateTime.Now.Date.AddDays(-g.EffectiveDays)
                         select new { id = c.ContentId, title = c.Title, siteName = s.SiteName, d.SyncTime, link = url };
            var externalSites = ExternalSiteLogic.GetAll().ToList();
            var externalSharedDataList = latestSharedData.Where(c => c.IsExternalSite).ToList();
            var externalSharedDataIds = externalSharedDataList.Select(c => c.DataId);
            var externalDataList = Logic.Repository.DbSet.Where(c => externalSharedDataIds.Contains(c.ContentId)).ToList();
            // External rows join only content and external site, so no category or effective-days
            // filter applies. Every row carries the same Details link, with no id.
            var externalResult = from d in externalSharedDataList
                                 join c in externalDataList on d.DataId equals c.ContentId
                                 join s in externalSites on d.SiteId equals s.ExternalSiteId
                                 select new { id = c.ContentId, title = c.Title, siteName = s.ExternalSiteName, d.SyncTime, link = url };
            // Concat works because both projections have identical property names and types,
            // making them one anonymous type.
            result = result.Concat(externalResult).OrderByDescending(d => d.SyncTime);
            // The payload is serialized first and then passed to Json, so the client receives a
            // JSON string that holds the array.
            var json = JsonConvert.SerializeObject(result);
            return Json(json);
        }
    }
}
