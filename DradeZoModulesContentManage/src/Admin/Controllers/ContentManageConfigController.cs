/*
 * Admin controller for the content-manage module's global configuration, all of it working on the
 * shared BaseConfig<ContentManageConfig>.Instance. The POST Config action does several things
 * before passing the submitted config to the base Config action. It reschedules the Hangfire
 * recurring jobs for timed node hiding and timed publishing, and fills any missing upload
 * sub-configs with defaults. When the global sign-in flag changes, it rebuilds or deletes the
 * exclusive-article cache. GetDepartmentTree reads the comma-separated ExcludeDepartmentIds to
 * mark which departments can be selected, and BatchSetDepartment writes that same setting back.
 */
using Hangfire;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.Common.Services;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理模块配置
    /// </summary>
    [LicensedModule("ContentManage")]
    [ControllerActionLog("修改内容管理配置", "Config", HttpVerbs.Post)]
    [Area("ContentManage")]
    public class ContentManageConfigController : ConfigController<ContentManageConfig>
    {
        private readonly NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic;
        private readonly DepartmentProvider departmentProvider;
        readonly RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper;
        private readonly ExclusiveArticleCacheProvider exclusiveArticleCacheProvider;
        private readonly SiteService siteService;
        private readonly ArticleLogic articleLogic;
        private readonly SiteContentManageConfigService siteContentManageConfigService;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nodeUpdateCycleStatisticsLogic"></param>
        /// <param name="logger"></param>
        /// <param name="departmentProvider"></param>
        /// <param name="exclusiveArticleCacheHelper"></param>
        /// <param name="exclusiveArticleCacheProvider"></param>
        /// <param name="siteService"></param>
        /// <param name="articleLogic"></param>
        /// <param name="siteContentManageConfigService"></param>
        public ContentManageConfigController(NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, ILogger<ContentManageConfigController> logger, DepartmentProvider departmentProvider, RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper, ExclusiveArticleCacheProvider exclusiveArticleCacheProvider, SiteService siteService, ArticleLogic articleLogic, SiteContentManageConfigService siteContentManageConfigService) : base(logger)
        {
            this.nodeUpdateCycleStatisticsLogic = nodeUpdateCycleStatisticsLogic;
            this.departmentProvider = departmentProvider;
            this.exclusiveArticleCacheHelper = exclusiveArticleCacheHelper;
            this.exclusiveArticleCacheProvider = exclusiveArticleCacheProvider;
            this.siteService = siteService;
            this.articleLogic = articleLogic;
            this.siteContentManageConfigService = siteContentManageConfigService;
        }

        /// <summary>
        /// 配置
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult Config()
        {
            // The title is set only when nothing earlier in the request has set it, so an existing
            // page title is kept.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = ModelDisplayName;
            }
            return View(BaseConfig<ContentManageConfig>.Instance);
        }

        /// <summary>
        /// 配置提交
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Config(ContentManageConfig config)
        {
            // This is read before base.Config runs, so the EnableSignin comparison below sees the
            // setting in effect before this submit.
            var oldConfig = BaseConfig<ContentManageConfig>.Instance;
            //处理定时任务
            RecurringJob.RemoveIfExists("TimingHiddenNode");
            if (config.EnableTimingHiddenNode)
            {
                try
                {
                    RecurringJob.AddOrUpdate("TimingHiddenNode", () => nodeUpdateCycleStatisticsLogic.TimingHiddenNode(), config.CronExpressions, TimeZoneInfo.Local, "default");//处理定时隐藏导航任务
                }
                catch
                {
                    // If CronExpressions is rejected, this returns before the TimedPublish job is
                    // touched and before base.Config runs, so the submitted config is not passed
                    // on. TimingHiddenNode stays removed.
                    return WarningMessage("定时更新表达式错误！请检查定时更新表达式是否配置正确。");
                }
            }
            //处理任务计划
            RecurringJob.RemoveIfExists("TimedPublish");
            try
            {
                RecurringJob.AddOrUpdate<TimedPublishLogic>("TimedPublish", logic => logic.AutoTimedPublishEntry(), $"*/{config.TimedPublishCycleConfiguration} * * * *", TimeZoneInfo.Local, "default");
            }
            catch
            {
                // By the time this fails, TimingHiddenNode has already been rescheduled and
                // TimedPublish removed. Returning here leaves TimedPublish unscheduled and skips
                // base.Config.
                return WarningMessage("定时发布表达式错误！请检查定时更新表达式是否配置正确。");
            }
            //特殊设置
            config.SpecialFeaturedImageUploadConfig = config.SpecialFeaturedImageUploadConfig ?? new Foundation.Upload.UploadImageConfig();
            config.SpecialDescriptionFileUploadConfig = config.SpecialDescriptionFileUploadConfig ?? new DradeZo.Foundation.Upload.UploadEditorFileConfig();
            config.SpecialDescriptionImageUploadConfig = config.SpecialDescriptionImageUploadConfig ?? new DradeZo.Foundation.Upload.UploadEditorImageConfig();
            config.SpecialDescriptionVideoUploadConfig = config.SpecialDescriptionVideoUploadConfig ?? new DradeZo.Foundation.Upload.UploadEditorFileConfig();
            config.SpecialSectionFeaturedImageUploadConfig = config.SpecialSectionFeaturedImageUploadConfig ?? new DradeZo.Foundation.Upload.UploadImageConfig();

            //独占审核逻辑
            if (oldConfig.EnableSignin != config.EnableSignin)
            {
                if (config.EnableSignin)
                {
                    var sites = siteService.GetAll();
                    if (sites != null && sites.Any())
                    {
                        var logic = articleLogic;
                        foreach (var site in sites)
                        {
                            // A site with no SiteContentManageConfig entry counts as having
                            // sign-in disabled.
                            var isEnableSignin = siteContentManageConfigService.GetEntity(v => v.SiteId == site.SiteId)?.EnableSignin ?? false;//获取配置值
                            if (isEnableSignin)
                            {
                                // Caches are rebuilt only for sites whose own EnableSignin is
                                // true, even though the global flag is now on.
                                logic.SetExclusiveArticleCachesForSiteId(site.SiteId);
                            }
                        }
                    }
                }
                else
                {
                    // Turning the global flag off deletes the exclusive-article cache as a whole,
                    // not site by site.
                    exclusiveArticleCacheHelper.DeleteCache();
                }
            }
            // The adjusted config, including the defaulted upload configs, is handed to the base
            // Config action.
            return base.Config(config);
        }

        /// <summary>
        /// 内容管理部门配置
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult SelectDepartment()
        {
            ViewBag.PageTitle = "内容管理部门配置";
            return View();
        }

        /// <summary>
        /// 获取可发布的部门树
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public virtual JsonResult GetDepartmentTree()
        {
            // For example, "3,7,,12" gives [3, 7, 12], because empty entries are dropped. A null
            // or empty setting gives an empty list, so every department can be selected.
            List<int> excludeDepartmentIds = string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.ExcludeDepartmentIds)
                ? new List<int>() : BaseConfig<ContentManageConfig>.Instance.ExcludeDepartmentIds.Trim().Split(',').Where(x => !string.IsNullOrEmpty(x)).ToList().ConvertAll(Convert.ToInt32);
            // Both id and the exclusion check use TreeParentNodeId, while pId carries ParentId, so
            // the stored exclusion IDs must be TreeParentNodeId values.
            var tree = departmentProvider.GetAllTreeListItems().Select(x => new { name = x.Name, id = x.TreeParentNodeId, pId = x.ParentId, isCanSelected = !excludeDepartmentIds.Contains(x.TreeParentNodeId) });
            return Json(tree);
        }

        /// <summary>
        /// 批量设置部门
        /// </summary>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BatchSetDepartment(FormCollection model)
        {
            // When the form has no "ids" field, nothing is saved, but the success message below is
            // still returned.
            string ids = model.Get("ids");
            if (ids != null)
            {
                // This writes the same comma-separated ExcludeDepartmentIds that GetDepartmentTree
                // parses. Save then persists the shared instance.
                BaseConfig<ContentManageConfig>.Instance.ExcludeDepartmentIds = string.Join(",", ids);
                BaseConfig<ContentManageConfig>.Instance.Save();
            }
            return SuccessMessage("部门配置成功！", Url.AdminAction("SelectDepartment"));
        }
    }
}
