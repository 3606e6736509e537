using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Modules_ContentManage_BatchReplacement
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PlatformBatchReplacementController : BaseBatchReplacementController<PlatformBatchReplacementLogic>
    {
        public PlatformBatchReplacementController(ContentMoldLogic contentMoldLogic, BaseBatchReplacementLogic baseBatchReplacementLogic, ILogger<BaseBatchReplacementController<PlatformBatchReplacementLogic>> logger, IServiceScopeFactory serviceScopeFactory)
            : base(contentMoldLogic, baseBatchReplacementLogic, logger, serviceScopeFactory)
        {

        }

        /// <summary>
        /// 开始执行批量替换。
        /// </summary>
        [HttpPost]
        [SuperAdministratorAuthorize]
        [ValidateAntiForgeryToken]
        public ActionResult Index(BatchReplacementViewModel viewModel)
        {
            lock (typeof(BatchReplaceGlobalVariable))
            {
                if (BatchReplaceGlobalVariable.StartedReplace == true)
                    return WarningMessage("正在执行替换操作！请稍后。", Request.GetDisplayUrl());
                BatchReplaceGlobalVariable.StartedReplace = true;
            }
            var currentAdministratorName = SiteContext.Current.Admin.AdministratorName;
            Task.Run(() =>
            {
                ServiceScopeFactory.GetScopeServiceProvider((action) =>
                {
                    var platformBatchReplacementLogic = action.GetService<PlatformBatchReplacementLogic>();
                    platformBatchReplacementLogic.BatchReplacement<DradeZo.Modules.ContentManage.Models.Article>(viewModel, currentAdministratorName);
                });
            });
            return SuccessMessage("正在查找并替换…", Request.GetDisplayUrl(), false);
        }

        /// <inheritdoc />
        [HttpGet]
        [SuperAdministratorAuthorize]
        public override ActionResult Index()
        {
            return base.Index();
        }
    }
#endif
}
