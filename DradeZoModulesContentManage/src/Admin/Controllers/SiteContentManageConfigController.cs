/*
 * Lets administrators view and save one site's content-management settings, where the site is the
 * superordinate id from the base controller. The GET action either opens a blank create form or
 * hands the stored record to the inherited Modify flow. The POST action adds or updates that
 * site's single record. When a save flips the sign-in switch, the exclusive-article cache is
 * rebuilt for the site or stripped of its entries.
 */
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Config;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SiteContentManageConfigController : AdminSubordinateController<SiteContentManageConfig, SiteContentManageConfigLogic>
    {
        private readonly SiteLogic siteLogic;
        private readonly SiteLogicHelper siteLogicHelper;
        private readonly IStaticHtmlProvider staticHtmlProvider;

        /// <summary>
        /// Cache list that may hold exclusive-article entries for several sites, told apart by
        /// SiteId, so turning sign-in off for one site must leave other sites' entries in place.
        /// </summary>
        private readonly RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper;

        private readonly ArticleLogic articleLogic;

        public SiteContentManageConfigController(SiteContentManageConfigLogic logic, SiteLogic siteLogic, SiteLogicHelper siteLogicHelper,
            IStaticHtmlProvider staticHtmlProvider, ILogger<SiteContentManageConfigController> logger
            , RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper, ArticleLogic articleLogic)
            : base(logic, logger)
        {
            this.siteLogic = siteLogic;
            this.siteLogicHelper = siteLogicHelper;
            this.staticHtmlProvider = staticHtmlProvider;
            this.exclusiveArticleCacheHelper = exclusiveArticleCacheHelper;
            this.articleLogic = articleLogic;
        }


        [HttpGet]
        public ActionResult SiteContentManageConfig()
        {
            // While sign-in is off globally, the per-site EnableSignin field is hidden from both
            // the edit and the display views.
            if (!ContentManageConfig.Instance.EnableSignin)
            {
                InjectPropertyDynamicMetadata<bool>(v => v.EnableSignin, new DynamicPropertySetting()
                {
                    ShowForEdit = false,
                    ShowForDisplay = false
                });
            }

            // The record is found by site id rather than by its own key, so each site maps to one
            // config.
            var config = Logic.GetEntity(p => p.SiteId == SuperordinateId);
            if (config == null)
            {
                // No record yet: the Modify view opens in Create state with a blank model, and
                // nothing is stored until the POST.
                config = new SiteContentManageConfig();
                ViewBag.EditState = EditState.Create;
                ViewBag.PageTitle = GetModifyPageTitle();
                return View("Modify", config);
            }

            return Modify(config.SiteContentManageConfigId);
        }


        [HttpPost, ValidateAntiForgeryToken]
        public override ActionResult Modify(SiteContentManageConfig model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }

            // The stored record is read before saving, so it still holds the previous EnableSignin
            // value compared below; its presence also chooses update versus add.
            var old = Logic.GetEntity(x => x.SiteId == SuperordinateId);
            var isModify = old != null;
            BeforeModelSave(model);
            if (isModify)
            {
                Logic.Modify(model);
            }
            else
            {
                Logic.Add(model);
            }



            // Cache work runs only when an existing record's switch changed; a first-time add
            // leaves the cache untouched, even with sign-in on.
            if (old != null && old.EnableSignin != model.EnableSignin)
            {
                if (model.EnableSignin)
                {
                    articleLogic.SetExclusiveArticleCachesForSiteId(SiteContext.Current.SiteId);
                }
                else
                {
                    var currentCaches = exclusiveArticleCacheHelper.GetCaches();
                    if (currentCaches != null && currentCaches.Count > 0)
                    {
                        // Example: entries for sites 1, 2 and 3 with current site 2 leave sites 1
                        // and 3, which are written back; a null or empty list skips the write.
                        currentCaches = currentCaches.Where(x => x.SiteId != SiteContext.Current.SiteId).ToList();
                        exclusiveArticleCacheHelper.SetCaches(currentCaches);
                    }
                }
            }

            return ModifySuccessMessage(GetModelDisplayName(typeof(SiteContentManageConfig)), Url.AdminAction(nameof(SiteContentManageConfig), true));
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            // Drops the logic's cache after a data-changing action, so later reads load the saved
            // values.
            Logic.ClearCache();
        }
    }
}
