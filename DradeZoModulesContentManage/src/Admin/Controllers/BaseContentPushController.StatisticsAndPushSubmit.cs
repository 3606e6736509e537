/*
 * Serves the admin pages and endpoints for content push and submit statistics, plus the push
 * action for this controller family. Two GET actions render statistics views preloaded with a date
 * filter and a default date range. Two POST actions return the statistics lists as JSON. Two GET
 * export actions turn the same lists into Excel sheets with a totals row. The data and export
 * endpoints allow any role through their attributes, so access is decided by
 * CheckStatisticsPermission inside each one. Push creates the content and then sends notices
 * unless the resolved model is still a draft.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 控制器基类
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic>
            : AdminSubordinateController<TModel, TLogic>
            , ICustomSiteConstraint<TModel>
            , ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region Action

        #region 统计

        /// <summary>
        /// Renders the push statistics view. ViewBag carries a RecordDate date filter whose
        /// SubmitFunction names the client-side handler getCheckTimeData, plus start and end dates
        /// taken from the "month" range.
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "PushStatistics")]
        public ActionResult PushStatistics()
        {
            ViewBag.DateFilter = new GridFilter() { Field = "RecordDate", Label = "自定义日期", PropertyType = "DateTime", SubmitFunction = "getCheckTimeData" };
            // GetTimeRange("month") supplies begin and end times, and GetSubTime formats each as
            // yyyy-MM-dd for the view's date inputs.
            TimeRange timeRange = new PowerStringHelper().GetTimeRange("month");
            ViewBag.startTime = Logic.GetSubTime(timeRange.BeginTime, "yyyy-MM-dd");
            ViewBag.endTime = Logic.GetSubTime(timeRange.EndTime, "yyyy-MM-dd");
            return View();
        }

        /// <summary>
        /// Same setup as PushStatistics. Only the permission key and the rendered view differ, and
        /// MVC picks the view from the action name.
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "SubmitStatistics")]
        public ActionResult SubmitStatistics()
        {
            ViewBag.DateFilter = new GridFilter() { Field = "RecordDate", Label = "自定义日期", PropertyType = "DateTime", SubmitFunction = "getCheckTimeData" };
            TimeRange timeRange = new PowerStringHelper().GetTimeRange("month");
            ViewBag.startTime = Logic.GetSubTime(timeRange.BeginTime, "yyyy-MM-dd");
            ViewBag.endTime = Logic.GetSubTime(timeRange.EndTime, "yyyy-MM-dd");
            return View();
        }

        /// <summary>
        /// Exports received and adopted counts per source site, or per source site category, to
        /// Excel. AllowAnyRole lets every role reach the action, so the permission check below is
        /// the only gate.
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [AllActionLog]
        [HttpGet]
        public ActionResult ExportUsingSumbitOrPushList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, string excelName, int? siteCategoryFilterValue = 0)
        {
            if (CheckStatisticsPermission() == false)
            {
                return Error("没有权限！");
            }
            List<PushStatisticsViewModel> listSite = Logic.GetThisSiteUseStatisticsList(type, getType, beginTime, overTime, sourceType, siteCategoryFilterValue);
            List<Dictionary<string, object>> listSiteDictionary = new List<Dictionary<string, object>>();
            // Column definitions for the export. Each "Name" must match a key added to the row
            // dictionaries below, and "DisplayName" becomes the header.
            List<Dictionary<string, string>> listDic = new List<Dictionary<string, string>>()
            {
                new Dictionary<string, string>(){{"Name", "SiteName"}, {"DisplayName", "来源站点"}},
                new Dictionary<string, string>(){{"Name", "AcceptCount"}, {"DisplayName", "接收数量"}},
                new Dictionary<string, string>(){{"Name", "UseCount"}, {"DisplayName", "采用数量"}}
            };

            // A value of 1 switches the first column from site name to category name. Because the
            // parameter is a nullable int, null compares unequal to 1 and keeps the site layout.
            if (siteCategoryFilterValue == 1)
            {
                listDic = new List<Dictionary<string, string>>()
                {
                    new Dictionary<string, string>(){{"Name", "CategoryName"}, {"DisplayName", "来源站点分类"}},
                    new Dictionary<string, string>(){{"Name", "AcceptCount"}, {"DisplayName", "接收数量"}},
                    new Dictionary<string, string>(){{"Name", "UseCount"}, {"DisplayName", "采用数量"}}
                };
            }
            // Running totals for the summary row, added up inside the loop as each row is built.
            int countAcceptCount = 0;
            int countUseCount = 0;
            foreach (PushStatisticsViewModel item in listSite)
            {
                Dictionary<string, object> add = new Dictionary<string, object>();
                // The row key must match the first column chosen above, or the exported cell would
                // be empty.
                if (siteCategoryFilterValue == 1)
                {
                    add.Add("CategoryName", item.CategoryName);
                }
                else
                {
                    add.Add("SiteName", item.SiteName);
                }
                add.Add("AcceptCount", item.AcceptCount);
                add.Add("UseCount", item.UseCount);
                countAcceptCount += item.AcceptCount;
                countUseCount += item.UseCount;
                listSiteDictionary.Add(add);
            }

            // The totals row goes last and puts the 合计 label under whichever first-column key is
            // in use. For example, rows of 3/1 and 5/2 give a final row of 8/3.
            Dictionary<string, object> sum = new Dictionary<string, object>();
            if (siteCategoryFilterValue == 1)
            {
                sum.Add("CategoryName", "合计");
            }
            else
            {
                sum.Add("SiteName", "合计");
            }
            sum.Add("AcceptCount", countAcceptCount);
            sum.Add("UseCount", countUseCount);
            listSiteDictionary.Add(sum);
            // Writes the rows in listDic column order, using excelName as the file name.
            return ExportHelper.ToExcel(Logger, MetadataProvider, listSiteDictionary, listDic, excelName);
        }

        /// <summary>
        /// AJAX source for the received and adopted statistics grid. It uses the same Logic query
        /// as the export, and the antiforgery token is required because the action is a POST.
        /// </summary>
        [HttpPost]
        [AllowAnyRole]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult GetThisSiteUseStatisticsList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, int? siteCategoryFilterValue = 0)
        {
            if (CheckStatisticsPermission() == false)
            {
                return Error("没有权限！");
            }
            List<PushStatisticsViewModel> listSite = Logic.GetThisSiteUseStatisticsList(type, getType, beginTime, overTime, sourceType, siteCategoryFilterValue);
            if (listSite != null)
            {
                // The list is serialized to a string first, and Json then encodes that string
                // again. The client therefore receives a JSON string that it must parse a second
                // time.
                string jsonStr = JsonConvert.SerializeObject(listSite);
                return Json(jsonStr);
            }
            // A null result yields an empty JSON string rather than an empty array.
            return Json(string.Empty);
        }

        /// <summary>
        /// Exports the push or submit counts per target site, or per category, together with how
        /// many were adopted, to Excel.
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [AllActionLog]
        [HttpGet]
        public ActionResult ExportSumbitOrPushList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, string excelName, int? siteCategoryFilterValue = 0)
        {
            if (CheckStatisticsPermission() == false)
            {
                return ErrorMessage("没有权限！");
            }
            List<PushStatisticsViewModel> listSite = Logic.GetThisSitePushStatisticsList(type, getType, beginTime, overTime, sourceType, siteCategoryFilterValue);
            // The count header depends on sourceType: 2 gives "推送数量", and any other value, such as
            // 1, gives "报送数量".
            string usingType = sourceType == 2 ? "推送" : "报送";
            List<Dictionary<string, object>> listSiteDictionary = new List<Dictionary<string, object>>();
            List<Dictionary<string, string>> listDic = new List<Dictionary<string, string>>()
            {
                new Dictionary<string, string>(){{"Name", "SiteName"}, {"DisplayName", "目标站点"}},
                new Dictionary<string, string>(){{"Name", "PushCount"}, {"DisplayName", usingType+"数量"}},
                new Dictionary<string, string>(){{"Name", "ByUseCount"}, {"DisplayName", "被采用数量"}}
            };
            // In category mode the first header reads 来源站点分类, the same label as in the usage
            // export.
            if (siteCategoryFilterValue == 1)
            {
                listDic = new List<Dictionary<string, string>>()
                {
                    new Dictionary<string, string>(){{"Name", "CategoryName"}, {"DisplayName", "来源站点分类"}},
                    new Dictionary<string, string>(){{"Name", "PushCount"}, {"DisplayName", usingType+"数量"}},
                    new Dictionary<string, string>(){{"Name", "ByUseCount"}, {"DisplayName", "被采用数量"}}
                };
            }
            // Totals for PushCount and ByUseCount, written into the final 合计 row.
            int countPushCount = 0;
            int countByUseCount = 0;
            foreach (PushStatisticsViewModel item in listSite)
            {
                Dictionary<string, object> add = new Dictionary<string, object>();
                if (siteCategoryFilterValue == 1)
                {
                    add.Add("CategoryName", item.CategoryName);
                }
                else
                {
                    add.Add("SiteName", item.SiteName);
                }
                add.Add("PushCount", item.PushCount);
                add.Add("ByUseCount", item.ByUseCount);
                countPushCount += item.PushCount;
                countByUseCount += item.ByUseCount;
                listSiteDictionary.Add(add);
            }

            Dictionary<string, object> sum = new Dictionary<string, object>();
            if (siteCategoryFilterValue == 1)
            {
                sum.Add("CategoryName", "合计");
            }
            else
            {
                sum.Add("SiteName", "合计");
            }
            sum.Add("PushCount", countPushCount);
            sum.Add("ByUseCount", countByUseCount);
            listSiteDictionary.Add(sum);
            return ExportHelper.ToExcel(Logger, MetadataProvider, listSiteDictionary, listDic, excelName);
        }

        /// <summary>
        /// AJAX counterpart of ExportSumbitOrPushList. It returns the same double-encoded JSON, or
        /// an empty string when Logic returns null.
        /// </summary>
        [HttpPost]
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        public ActionResult GetThisSitePushStatisticsList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, int? siteCategoryFilterValue = 0)
        {
            if (CheckStatisticsPermission() == false)
            {
                return ErrorMessage("没有权限！");
            }
            List<PushStatisticsViewModel> listSite = Logic.GetThisSitePushStatisticsList(type, getType, beginTime, overTime, sourceType, siteCategoryFilterValue);
            if (listSite != null)
            {
                string jsonStr = JsonConvert.SerializeObject(listSite);
                return Json(jsonStr);
            }
            return Json(string.Empty);
        }
        #endregion

        /// <summary>
        /// Returns an EmptyResult, so the response has no content unless a derived controller
        /// overrides this virtual action.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult BatchAgainPush(ICollection<int> ids)
        {
            return new EmptyResult();
        }

        /// <summary>
        /// Creates the content through BaseCreate and then sends push notices. Derived controllers
        /// may override it.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ModifyAction]
        public virtual ActionResult Push(TModel model, PushViewModel pushViewViewModel)
        {
            // The administrator and site IDs come from the current request context and are passed
            // to the notice call.
            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            int siteId = SiteContext.Current.SiteId;
            BaseCreate(model, true);
            // The notice is sent for the model that GetActualModel resolves, not for the posted
            // model. A model whose status is Draft gets no notice.
            var actualModel = Logic.GetActualModel(model);
            if (actualModel.Status != Status.Draft)
            {
                Logic.SendNoticeRemindActualAndVirtual(actualModel, administratorId, siteId);    //推送通知提醒
            }
            // The success message is built from the posted model, not from actualModel.
            return CreateSuccessMessage(model);
        }

        #endregion
    }
}
