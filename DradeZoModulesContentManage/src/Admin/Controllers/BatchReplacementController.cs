/*
 * Starts a batch find-and-replace over articles from an admin form post, and returns at once while
 * the work runs on a background task. A static flag on BatchReplaceGlobalVariable is checked and
 * set under a lock on that type, so only one run can start at a time. A second request that
 * arrives while the flag is set gets a warning. The background task opens its own service scope,
 * resolves BatchReplacementLogic there, and passes it the form model and the administrator name
 * taken from the request.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Http.Extensions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Http.Extensions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 批量替换管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class BatchReplacementController : BaseBatchReplacementController<BatchReplacementLogic>
    {
        /// <summary>
        /// The scope factory given here is the one the POST action later uses to open a separate
        /// scope for each background run.
        /// </summary>
        public BatchReplacementController(ContentMoldLogic contentMoldLogic, BaseBatchReplacementLogic baseBatchReplacementLogic, ILogger<BaseBatchReplacementController<BatchReplacementLogic>> logger, IServiceScopeFactory serviceScopeFactory)
            : base(contentMoldLogic, baseBatchReplacementLogic, logger, serviceScopeFactory)
        {
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [BatchReplacementAuthorize]
        public ActionResult Index(BatchReplacementViewModel viewModel)
        {
            //判断一个执行
            lock (typeof(BatchReplaceGlobalVariable))
            {
                // A concurrent request is refused outright, not queued, so an admin must resubmit
                // once the running replacement is done.
                if (BatchReplaceGlobalVariable.StartedReplace)
                {
                    return WarningMessage("正在执行替换操作！请稍后。", Request.GetDisplayUrl());
                }
                // Set here, under the lock, so a request that comes before the background run
                // starts is turned away too.
                BatchReplaceGlobalVariable.StartedReplace = true;
            }
            // The name is read on the request thread, before Task.Run, so the background work gets
            // it as a plain value instead of reading the site context later.
            var administratorName = SiteContext.Current.Admin.AdministratorName;
            //开始异步执行任务
            Task.Run(() =>
            {
                //注意这里给合理的分配一下数据库连接，如果多个并行执行任务使用同一个数据库连接，会导致数据库异常
                ServiceScopeFactory.GetScopeServiceProvider(action =>
                {
                    // Resolving from the run's own scope keeps the background work off the
                    // request's services, which are disposed once this action returns.
                    var logic = action.GetService<BatchReplacementLogic>();
                    logic.BatchReplacement<Article>(viewModel, administratorName);
                });
            });
            // This returns before the replacement finishes, so the message only reports that the
            // run has started.
            return SuccessMessage("正在查找并替换…", Request.GetDisplayUrl());
        }

        /// <summary>
        /// This overrides the base GET only to add the BatchReplacementAuthorize check to it.
        /// </summary>
        [HttpGet]
        [BatchReplacementAuthorize]
        public override ActionResult Index()
        {
            return base.Index();
        }
    }
}
