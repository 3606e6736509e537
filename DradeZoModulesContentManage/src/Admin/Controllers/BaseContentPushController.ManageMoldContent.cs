/*
 * Builds the admin page for managing content pushed or submitted from a source site, for one
 * content mold type. The single GET action checks the site push permission first, then fills
 * ViewBag with the filters, titles and flags the shared Manage view reads. It also injects
 * per-property grid metadata such as labels, hidden columns, filters and title formatting. The
 * private allowCancel map is rebuilt by IfAllowContentInspector on every request before it is
 * serialized for the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{

    /// <summary>
    /// 源站后台报/推送稿件管理控制器
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public virtual ActionResult ManageMoldContent(int? moldId, int? nodeId, int? pushstatus, int? sourceId,string pushSource,int? categoryId)
        {
            int siteId;
            // #权限#权限禁止
            bool result = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");
            // Without site-level push permission the request stops here, before any other state is
            // built.
            if (!result)
            {
                return this.Error("无报送权限！");
            }
            //权限
            allowCancel = new Dictionary<int, bool>();
            // Passing false loads every data exchange interface, not only enabled ones. The call
            // blocks until allowCancel is filled, so the serialization below always sees this
            // request's map.
            Task.Run(() => IfAllowContentInspector(false)).Wait();

            ViewBag.IsAllowCancel = JsonHelper.SerializeObject(allowCancel);//权限

            string pushManage = Request.Get("pushmanage");
            // Only the exact query value "pushManage" switches on the push-management mode. Any
            // other value leaves ViewBag.pushManage empty.
            if (pushManage == "pushManage")
            {
                ViewBag.pushManage = pushManage;

                //报送稿件管理
                ViewBag.filterparams = Request.Get("filterparams");
                var moldtypeList = Request.Get("moldtypeList");
                ViewBag.moldTypeListString = moldtypeList;
                if (!string.IsNullOrEmpty(moldtypeList))
                {
                    // Empty entries are dropped, so "A,,B" yields two names. The query is
                    // deferred, so Enum.Parse runs, and throws on an unknown name, only when the
                    // view enumerates MoldList.
                    var MoldList = moldtypeList.Split(',')
                      .Where(x => !string.IsNullOrEmpty(x))
                      .Select(s => (MoldType)Enum.Parse(typeof(MoldType), s));
                    ViewBag.MoldList = MoldList;
                }
                InjectPropertyDynamicMetadata<DateTime>(n => n.CreateTime, new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", true));
            }
            else
            {
                ViewBag.pushManage = string.Empty;
            }
            siteId = SiteContext.Current.SiteId;
            // Falls back to the query string. A null string converts to 0, but a non-numeric one
            // throws FormatException.
            int moldid = moldId ?? Convert.ToInt32(Request.Get("moldid"));
            // The model class name must exactly match a MoldType member name, otherwise Enum.Parse
            // throws.
            var moldType = (MoldType) Enum.Parse(typeof (MoldType), typeof (TModel).Name);
            var moldTypeDisplyName = typeof (MoldType).GetDisplayName(moldType.ToString());
            // A title set earlier in the request is kept. Otherwise, a positive sourceId adds the
            // source entity's title as a suffix.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.ModelDisplayName = moldTypeDisplyName;
                if (sourceId != null && sourceId > 0)
                {
                    var modeldata = Logic.GetEntity(sourceId.Value);
                    ViewBag.PageTitle = "报/推送稿件管理-" + modeldata?.Title;
                }
                else
                {
                    ViewBag.PageTitle = "报/推送稿件管理";
                }
            }
            // The route argument wins, then the query string, then the AllPushed default.
            ViewBag.PushStatus = pushstatus?.ToString() ?? Request.Get("pushstatus") ?? AllPushed;
            ViewBag.SourceId = sourceId ?? Convert.ToInt32(Request.Get("sourceid"));
            ViewBag.CategoryId = categoryId;
            if (!string.IsNullOrEmpty(pushSource))
            {
                ViewBag.PushSource = pushSource;
            }

            InjectDataSource(n => n.Status, new List<SelectListItem>
            {
                new SelectListItem() {Text = "待采用", Value = "0"},
                new SelectListItem() {Text = "已采用", Value = "1"},
                new SelectListItem() {Text = "被退回", Value = "-1"},
            });
            // The StatusUpdateTime column label follows the status. For -1 it reads as return
            // time, for 0 or 1 as adoption time, and for -2 as withdrawal time. Any other value,
            // including null, gets the combined adoption/return label.
            if (pushstatus == -1)
            {
                InjectPropertyDynamicMetadata<DateTime?>(n => n.StatusUpdateTime, new DynamicPropertySetting().AdditionalValue("Column.Label", "退回时间"));
            }
            else if (pushstatus == 1 || pushstatus == 0)
            {
                InjectPropertyDynamicMetadata<DateTime?>(n => n.StatusUpdateTime, new DynamicPropertySetting().AdditionalValue("Column.Label", "采用时间"));
            }
            else if (pushstatus == -2)
            {
                InjectPropertyDynamicMetadata<DateTime?>(n => n.StatusUpdateTime, new DynamicPropertySetting().AdditionalValue("Column.Label", "撤回时间"));
            }
            else
            {
                InjectPropertyDynamicMetadata<DateTime?>(n => n.StatusUpdateTime, new DynamicPropertySetting().AdditionalValue("Column.Label", "采用/退回时间"));
            }
            InjectPropertyDynamicMetadata<DateTime>(n => n.CreateTime, new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", true));

            InjectPropertyDynamicMetadata<string>(n => n.Identifier, new DynamicPropertySetting {Hidden = true});

            // The serialized options make the title column link to the Details action through
            // titleTagFormatter.
            var optionsDic = new Dictionary<string, string>();
            optionsDic.Add("baseLinkUrl", nameof(Details));
            optionsDic.Add("visited", "true");
            optionsDic.Add("function", "titleTagFormatter");
            var options = JsonConvert.SerializeObject(optionsDic);
            InjectPropertyDynamicMetadata<string>(n => n.Title, new DynamicPropertySetting().AdditionalValue("GridColumn.FormatOptions", options));
            ViewBag.SiteName = siteLogic.GetEntity(s => s.SiteId == siteId).SiteName;

            //报送页面类型
            ViewBag.pageSourceType = Request.Get("pagesourcetype");

            ViewBag.MoldId = moldId;
            ViewBag.SiteId = siteId;
            ViewBag.CurrentMoldType = moldType;

            bool isStatisticsPage = false;
            //数据管理->统计管理->入库情况 按钮转跳页面
            if (!string.IsNullOrEmpty(Request.Get("isstatisticspage")))
            {
                // bool.Parse accepts only "true" or "false", ignoring case. Any other non-empty
                // value throws.
                isStatisticsPage = bool.Parse(Request.Get("isstatisticspage"));
            }
            ViewBag.isStatisticsPage = isStatisticsPage;

           //判断是该栏目所属站点是否拥有数据交换接口，false隐藏接受页面按钮
            ViewBag.HasDataexchangeinterface = (dataExchangeInterfaceLogic.Exists(x => x.Enable) == true).ToString().ToLower();

            
            // The blank TModel only carries the metadata injected above into the shared Manage
            // view.
            return View("Manage", new TModel());
        }

        /// <summary>
        /// 各数据交换接口（Id）是否允许撤回已被对方采用的稿件
        /// </summary>
        private Dictionary<int, bool> allowCancel;

        /// <summary>
        /// 取各数据交换接口的“报送过来且已采用的稿件是否允许对方修改”设置；enabledOnly 为 true 时只取启用的接口
        /// </summary>
        private void IfAllowContentInspector(bool enabledOnly)
        {
            // Interface Id maps to PushToOutSiteApproveAllowModify. ToDictionary throws if two
            // interfaces share an Id.
            allowCancel = dataExchangeInterfaceLogic.GetMany(x => !enabledOnly || x.Enable)
                .ToDictionary(x => x.DataExchangeInterfaceId, x => x.PushToOutSiteApproveAllowModify);
        }
    }
}
