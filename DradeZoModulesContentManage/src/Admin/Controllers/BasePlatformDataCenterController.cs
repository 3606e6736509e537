/*
 * Provides the shared base for admin controllers that manage platform shared data for one content
 * model type, on top of BaseDataCenterController. The constructor passes the content logic,
 * category logic, external-site logic and logger to the base and keeps the other services for
 * subclasses. Manage builds the management page: it sets the title when none is present, reads the
 * category from the request, merges internal and external sites into one selector, and hides the
 * AlreadyCollection grid column for that request. ReplaceFullPath does nothing here and is left
 * virtual for subclasses to override.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Foundation.Compatible;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 后台平台数据中心控制器基类。
    /// </summary>
    /// <typeparam name="TModel">对应的 <see cref="IContent"/> 数据模型类型。</typeparam>
    /// <typeparam name="TViewModel">对应的 <see cref="IViewContent"/> 视图数据模型类型。</typeparam>
    /// <typeparam name="TLogic">对应的 <see cref="BaseContentLogic{TModel}"/> 业务逻辑类型。</typeparam>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("DataCenter", "PlatformSharedData", "Manage")]
    [Area("ContentManage")]
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 管理员业务逻辑。
        /// </summary>
        private readonly AdministratorLogic administratorLogic;

        /// <summary>
        /// 模型业务逻辑。
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;

        /// <summary>
        /// 站点业务逻辑。
        /// </summary>
        private readonly SiteLogic siteLogic;

        /// <summary>
        /// 节点业务逻辑。
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// 内容扩展字段业务逻辑。
        /// </summary>
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;

        /// <summary>
        /// 全文索引创建信息提供程序。
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;

        /// <summary>
        /// 缓存。
        /// </summary>
        private readonly IPowerCache powerCache;
        /// <summary>
        /// WebApi帮助类。
        /// </summary>
        private readonly WebApiHelper webApiHelper;

        /// <summary>
        /// 初始化一个<see cref="BasePlatformDataCenterController{TModel, TViewModel, TLogic}"/>类型的实例。
        /// </summary>
        protected BasePlatformDataCenterController(TLogic logic, CategoryLogic categoryLogic, ExternalSiteLogic externalSiteLogic,
            SharedDataLogic sharedDataLogic, DataExchangeInterfaceLogic siteInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic, AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
            NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache, ILogger<BasePlatformDataCenterController<TModel, TViewModel, TLogic>> logger, WebApiHelper webApiHelper)
            : base(logic, categoryLogic, externalSiteLogic, logger)
        {
            this.administratorLogic = administratorLogic;
            this.siteLogic = siteLogic;
            // These four are get-only auto-properties, so the constructor is the only place they
            // can be assigned; subclasses read them through the protected getters.
            SharedDataLogic = sharedDataLogic;
            SiteInterfaceLogic = siteInterfaceLogic;
            CategoryRelationLogic = categoryRelationLogic;
            ExternalCategoryRelationLogic = externalCategoryRelationLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            // The factory is called once per controller instance, and every action on that
            // instance uses the resulting provider.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider();
            this.powerCache = powerCache;
            this.webApiHelper = webApiHelper;
        }

        #region 属性

        /// <summary>
        /// 获取共享数据业务逻辑对象。
        /// </summary>
        protected SharedDataLogic SharedDataLogic { get; }

        /// <summary>
        /// 获取接口设置业务逻辑对象。
        /// </summary>
        protected DataExchangeInterfaceLogic SiteInterfaceLogic { get; }

        /// <summary>
        /// 获取内部栏目关系业务逻辑对象。
        /// </summary>
        protected CategoryRelationLogic CategoryRelationLogic { get; }

        /// <summary>
        /// 获取外部栏目关系业务逻辑对象。
        /// </summary>
        protected ExternalCategoryRelationLogic ExternalCategoryRelationLogic { get; }

        #endregion

        #region Action

        /// <summary>
        /// 替换相对路径为相对根目录的绝对路径。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ExcludeActionLog]
        public virtual void ReplaceFullPath(TModel model) { }

        /// <summary>
        /// 管理模型内容。
        /// </summary>
        [HttpGet]
        public ActionResult Manage()
        {
            // A subclass or earlier code may already have set PageTitle; only when it is missing
            // are the title and ModelDisplayName taken from the TViewModel display name. For a
            // display name "Article" the title becomes "Article管理".
            if (ViewBag.PageTitle == null)
            {
                string title = GetModelDisplayName(typeof(TViewModel));
                ViewBag.ModelDisplayName = title;
                ViewBag.PageTitle = title + "管理";
            }

            // If the request value comes back null, Convert.ToInt32 yields 0; text that is not a
            // whole number throws FormatException.
            int categoryId = Convert.ToInt32(Request.Get("categoryid"));
            Category cat = CategoryLogic.GetEntity(c => c.CategoryId == categoryId);
            ViewBag.ContentHeader = cat.CategoryName;
            //绑定站点列表
            List<SelectListItem> list = siteLogic.GetSelectListItems().ToList();
            // External sites are added after the internal site items. Their values carry the
            // "ExternalSiteId_" prefix, so id 7 becomes "ExternalSiteId_7" and can be told apart
            // from a plain internal site id.
            var externalSites = ExternalSiteLogic.GetAll();
            foreach (ExternalSite item in externalSites)
            {
                var selectListItem = new SelectListItem
                {
                    Text = item.ExternalSiteName,
                    Value = "ExternalSiteId_" + item.ExternalSiteId
                };
                list.Add(selectListItem);
            }
            // The merged list of internal and external sites becomes the options for the SiteId
            // field.
            InjectDataSource("SiteId", list);

            // The map is keyed by ExternalSiteId and gets the "（外站）" suffix, so id 7 named "X"
            // serializes as {"7":"X（外站）"}. Newtonsoft writes integer keys as strings, and
            // ToDictionary throws if two sites share an id.
            ViewBag.ExternalSiteInfo = JsonConvert.SerializeObject(externalSites.ToDictionary(x => x.ExternalSiteId, x => x.ExternalSiteName + "（外站）"));

            // 隐藏已收藏信息
            var key = DynamicMetadataHelper.GetMetadataKey(typeof(TViewModel), nameof(IViewContent.AlreadyCollection));
            // The setting is keyed by the view model type plus the AlreadyCollection property name
            // and stored in HttpContext.Items, so the column is hidden only for the current
            // request.
            HttpContext.Items[key] = new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true);

            // The view path comes from the model type name, so a TModel named Article loads
            // ~/Admin/Views/ContentManage/DataCenter/Article/Manage.cshtml. The empty TViewModel
            // it receives is possible because of the new() constraint.
            return View("~/Admin/Views/ContentManage/DataCenter/" + typeof(TModel).Name + "/Manage.cshtml", new TViewModel());
        }

        #endregion
    }
}
