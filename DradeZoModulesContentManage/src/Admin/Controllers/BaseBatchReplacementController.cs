using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// Defines the <see cref="BaseBatchReplacementController{TLogic}" />
    /// </summary>
    /// <typeparam name="TLogic"></typeparam>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class BaseBatchReplacementController<TLogic> : AdminBaseModelController<BatchReplacementViewModel>
        where TLogic : BaseBatchReplacementLogic
    {
        /// <summary>
        /// Defines the contentMoldLogic
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseBatchReplacementController{TLogic}"/> class.
        /// </summary>
        /// <param name="contentMoldLogic">The contentMoldLogic<see cref="ContentMoldLogic"/></param>
        /// <param name="baseBatchReplacementLogic">The baseBatchReplacementLogic<see cref="BaseBatchReplacementLogic"/></param>
        /// <param name="logger">The logger<see cref="ILogger{BaseBatchReplacementController{TLogic}}"/></param>
        /// <param name="serviceScopeFactory">The serviceScopeFactory<see cref="IServiceScopeFactory"/></param>
        public BaseBatchReplacementController(
            ContentMoldLogic contentMoldLogic,
            BaseBatchReplacementLogic baseBatchReplacementLogic,
            ILogger<BaseBatchReplacementController<TLogic>> logger,
            IServiceScopeFactory serviceScopeFactory)
            : base(logger)
        {
            this.contentMoldLogic = contentMoldLogic;
            // The logic is injected as the base type, and TLogic only constrains the generic
            // argument.
            this.Logic = baseBatchReplacementLogic;
            ServiceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// Gets or sets the Logic
        /// </summary>
        protected BaseBatchReplacementLogic Logic { get; set; }

        /// <summary>
        /// Gets or sets the ServiceScopeFactory
        /// </summary>
        protected IServiceScopeFactory ServiceScopeFactory { get; set; }

        /// <summary>
        /// Gets the fields of the posted mold, or all fields when no mold is given
        /// </summary>
        /// <returns>The <see cref="JsonResult"/></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult GetFieldsByMoldId()
        {
            var moldIdText = (string)Request.Form["moldId"];
            // An empty moldId lists fields of all molds. Any other value must be numeric, or
            // Convert.ToInt32 throws.
            var contentFieldLists = Request.Form["moldId"] == string.Empty
                ? Logic.GetAllContentFieldList()
                : Logic.GetFields(Convert.ToInt32(moldIdText));
            // Uses the same id/text shape as GetAllField, so the client handles both lists alike.
            var anonymous = contentFieldLists.Select(p => new { id = p.Value, text = p.Text });
            return Json(anonymous);
        }

        /// <summary>
        /// Gets the type of the requested mold
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        [HttpGet]
        public string GetMoldType()
        {
            // Convert.ToInt32 turns a missing moldId into 0 and throws on non-numeric text.
            var moldId = Convert.ToInt32(Request.Get("moldId"));
            var mold = contentMoldLogic.GetEntity(x => x.MoldId == moldId);
            return mold.MoldType.ToString();
        }

        /// <summary>
        /// Shows the batch replacement page
        /// </summary>
        /// <returns>The <see cref="ActionResult"/></returns>
        [HttpGet]
        public virtual ActionResult Index()
        {
            OnIndexExecuting();
            ViewBag.AllField = GetAllField();
            // BatchReplaceGlobalVariable is static, so the started flag and counters are shared by
            // every request and user in the process, not kept per session.
            ViewBag.StartedReplace = BatchReplaceGlobalVariable.StartedReplace;
            return View(new BatchReplacementViewModel());
        }

        /// <summary>
        /// Gets the state and counters of the running replacement
        /// </summary>
        /// <returns>The <see cref="JsonResult"/></returns>
        [HttpGet]
        public JsonResult GetReplaceConfig()
        {
            // The page polls this action, and the values are whatever the shared state holds at
            // that moment, including counters from an earlier run.
            var replaceConfig = new
            {
                BatchReplaceGlobalVariable.StartedReplace,
                BatchReplaceGlobalVariable.UpdateSuccessCount,
                BatchReplaceGlobalVariable.UpdateFailCount
            };
            return Json(replaceConfig);
        }

        /// <summary>
        /// 批量替换底部页面
        /// </summary>
        /// <returns>The <see cref="ActionResult"/></returns>
        [HttpGet]
        [ValidateInput(false)]
        public virtual ActionResult BatchReplaceModalBody()
        {
            return View(new BatchReplacementMatchContentViewModel());
        }

        /// <summary>
        /// Gets the paged list of matching contents
        /// </summary>
        /// <param name="searchParameters">The searchParameters<see cref="PageSearchParameters"/></param>
        /// <returns>The <see cref="ActionResult"/></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ValidateInput(false)]
        public virtual ActionResult GetContentList(PageSearchParameters searchParameters)
        {
            var viewModel = Request.Get("viewModel");
            viewModel = Regex.Replace(viewModel, @"(\\[^bfrnt\\/'\""])", "\\$1");
            var batchReplacementViewModel =
                Newtonsoft.Json.JsonConvert.DeserializeObject<BatchReplacementViewModel>(viewModel);
            // AsQueryable lets the string-based Dynamic LINQ filter and order below run over the
            // in-memory match list.
            var replaceMatches = Logic.GetReplaceMatches(batchReplacementViewModel).AsQueryable();
            var seeker = new Seeker<BatchReplacementMatchContentViewModel>(searchParameters);
            // The filter text refers to its values by placeholder, and those values come back in
            // objects, which must be passed to Where together with the filter.
            var filter = seeker.GetSimpleFilterConstraint(out object[] objects);
            var order = seeker.GetOrderConstraint();

            // 排序
            replaceMatches = replaceMatches.Where(filter, objects).OrderBy(order);
            // Paging comes after filtering and sorting, so TotalItemCount and PageCount describe
            // the filtered set and each page is a slice of the sorted order.
            var foldersList = replaceMatches.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
            var result = new GridResult();
            result.SetDataSource(foldersList.ToList());
            result.TotalItemCount = foldersList.TotalItemCount;
            result.PageIndex = foldersList.PageIndex;
            result.PageCount = foldersList.PageCount;
            return result;
        }

        /// <summary>
        /// Tells whether the update had no failures
        /// </summary>
        /// <param name="updateFailCount">The updateFailCount<see cref="int"/></param>
        /// <returns>The <see cref="bool"/></returns>
        protected bool IsUpdateSuccess(int updateFailCount)
        {
            // Only a positive count means failure, so zero or negative counts report success.
            if (updateFailCount > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Defines the <see cref="OnIndexExecuting" />
        /// </summary>
        private void OnIndexExecuting()
        {
            var contentMoldSelectList = contentMoldLogic.GetSelectListItems().ToList();
            InjectDataSource(t => t.MoldId, contentMoldSelectList);
            InjectDataSource(t => t.Field, Logic.GetAllContentFieldList());
        }

        /// <summary>
        /// Gets all content fields as JSON
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        private string GetAllField()
        {
            var contentFieldList = Logic.GetAllContentFieldList();
            var anonymous = contentFieldList.Select(p => new { id = p.Value, text = p.Text });
            return Newtonsoft.Json.JsonConvert.SerializeObject(anonymous);
        }
    }
}
