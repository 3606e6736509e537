/*
 * Serves the admin side of article scoring. Create and Modify save a score attached to an article,
 * but only after checking that the article's node belongs to the current site. The statistics
 * sections mostly come in threes: a GET action that renders an empty view model, a grid-data
 * action that returns rows in a GridResult, and a GET export that sends the same rows to
 * ExportHelper.ToExcel. All rows come from ArticleScoreLogic (the base Logic), given the grid's
 * PageSearchParameters. An optional scoreOrder property name sorts them in memory, descending,
 * after IsSortableField approves it.
 */
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Reflection;

using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Compatible;
using System.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// The Area attribute puts this controller's routes under the ContentManage MVC area; the
    /// module name given to LicensedModule is the same string.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArticleScoreController : AdminController<ArticleScore, ArticleScoreLogic>
    {
        /// <summary>
        /// Used only by RemunerationDetails, to list the current site's departments for the filter
        /// drop-down.
        /// </summary>
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        /// <summary>
        /// Resolves an article's node so its SiteId can be compared with
        /// SiteContext.Current.SiteId.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// Loads the article a score belongs to, by ContentId from the posted model or from the
        /// contentId request value.
        /// </summary>
        private readonly ArticleLogic articleLogic;
        /// <summary>
        /// Supplies the current site's administrators for the RemunerationDetails filter.
        /// </summary>
        private readonly ManagerExtension managerExtension;
        /// <summary>
        /// Fills DepartmentCategory on each department score row that has a CategoryId.
        /// </summary>
        private readonly GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic;
        /// <summary>
        /// The score logic and logger go to the base controller, which exposes them here as Logic
        /// and Logger; the other services are kept in the fields above.
        /// </summary>
        public ArticleScoreController(ArticleScoreLogic logic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            NodeLogic nodeLogic, ArticleLogic articleLogic, ManagerExtension managerExtension,
            ILogger<ArticleScoreController> logger, GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic)
            : base(logic, logger)
        {
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.nodeLogic = nodeLogic;
            this.articleLogic = articleLogic;
            this.managerExtension = managerExtension;
            this.globalDepartmentCategoryLogic = globalDepartmentCategoryLogic;
        }

        /// <summary>
        /// Matches a name against T's public instance properties, ignoring case, so scoreOrder text
        /// is only built into a Dynamic LINQ ordering when it names a real column. For example,
        /// "totalscore" would match a property named TotalScore, while a value holding spaces,
        /// commas or operators matches nothing, so no sort is applied and the order from Logic is
        /// kept.
        /// </summary>
        private static bool IsSortableField<T>(string field)
        {
            return typeof(T).GetProperty(field, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null;
        }

        #region 文章评分

        /// <summary>
        /// Saves a new score. The article's site is checked first, then the model is validated,
        /// then the score is stored, and the user is sent back to where the scoring began.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [NodePermissionSetPermission("contentId", Purview = "Score", ControllerName = "Article")]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult Create(ArticleScore model)
        {
            // Carried into the redirect URL so the page returned to keeps the same pagesourcetype.
            string source = Request.Get("pagesourcetype");
            var article = articleLogic.GetEntity(model.ContentId);
            // The node is looked up only when the article exists. article.NodeId.Value throws if
            // the article has no NodeId, so a stored article is expected to have a node.
            var node = article != null ? nodeLogic.GetEntity(article.NodeId.Value) : null;
            // A missing article, or one whose node is on a different site, ends the request with
            // an error message before model validation runs. A cross-site post therefore never
            // reaches the validation errors or the save.
            if (article == null || node.SiteId != SiteContext.Current.SiteId)
            {
                return ErrorMessage("没有指定文章或文章越权。");
            }

            if (!ModelState.IsValid)
                return ValidationErrorResult();

            // The base save hook runs on the model before Logic.Add persists it.
            BeforeModelSave(model);
            Logic.Add(model);

            // Compared after ToLower, so "True" and "TRUE" both count. A missing parameter gives
            // null, the comparison is false, and the article list is used instead.
            var showPageSide = Request.Query("showPageSide");
            var redirectUrl = string.Empty;
            if (showPageSide?.ToLower() == "true")
            {
                // Back to the Details page of the scored article, with showPageSide passed along
                // so the side panel stays open.
                redirectUrl = Url.AdminAction("Details", "Article", new { id = model.ContentId, pagesourcetype = source, showPageSide }, true);
            }
            else
            {
                // Otherwise to the article Manage list of the article's node, as a full-domain URL
                // opened in a new tab.
                redirectUrl = Url.AdminAction("Manage", "Article", "ContentManage", new { nodeid = article.NodeId, pagesourcetype = source }, includeDomain: true, newTab: true);
            }

            // The success text joins the ArticleScore display name with the create message;
            // redirectUrl is the target chosen above.
            return SuccessMessage("创建" + GetModelDisplayName(typeof(ArticleScore)) + "成功！", redirectUrl);
        }

        /// <summary>
        /// Same flow as the Create post, but the score is updated with Logic.Modify and a modify
        /// message is returned.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, ModifyAction]
        [NodePermissionSetPermission("contentId", Purview = "Score", ControllerName = "Article")]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult Modify(ArticleScore model)
        {
            string source = Request.Get("pagesourcetype");
            var article = articleLogic.GetEntity(model.ContentId);
            var node = article != null ? nodeLogic.GetEntity(article.NodeId.Value) : null;
            // Same site check as in Create: a missing article or a node on another site stops the
            // update before validation.
            if (article == null || node.SiteId != SiteContext.Current.SiteId)
            {
                return ErrorMessage("没有指定文章或文章越权。");
            }

            if (!ModelState.IsValid)
                return ValidationErrorResult();

            // The base hook runs before the update, in the same order as in Create.
            BeforeModelSave(model);
            Logic.Modify(model);
            var redirectUrl = string.Empty;
            // Parsed the same way as in Create: only a case-insensitive "true" picks the Details
            // page.
            var showPageSide = Request.Query("showPageSide");
            if (showPageSide?.ToLower() == "true")
            {
                redirectUrl = Url.AdminAction("Details", "Article", new { id = model.ContentId, pagesourcetype = source, showPageSide }, true);
            }
            else
            {
                redirectUrl = Url.AdminAction("Manage", "Article", "ContentManage", new { nodeid = article.NodeId, pagesourcetype = source }, includeDomain: true, newTab: true);
            }

            return SuccessMessage("修改" + GetModelDisplayName(typeof(ArticleScore)) + "成功！", redirectUrl);
        }
        #endregion

        #region 各部门管理员评分情况列表

        /// <summary>
        /// 各部门管理员评分情况列表界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "CountByDepartmentApprove")]
        public ActionResult CountByDepartmentApprove()
        {
            // Each statistics page works this way: its title is the view model's display name plus
            // the manage suffix, and an empty view model is rendered for the grid, whose rows come
            // from the matching data action.
            var modelName = GetModelDisplayName(typeof(CountByDepartmentApproveViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new CountByDepartmentApproveViewModel());
        }

        /// <summary>
        /// 获取各部门管理员评分情况列表
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "CountByDepartmentApprove")]
        public ActionResult GetCountByDepartmentApprove(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            GridResult gridResult = new GridResult();
            // The rows are materialized first so the optional sort and the count run in memory
            // over what Logic returned.
            var searchList = Logic.GetCountByDepartmentApprove(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<CountByDepartmentApproveViewModel>(scoreOrder))
            {
                // Always sorts descending. For example, scoreOrder "Score" becomes the Dynamic
                // LINQ text "Score Desc"; no ascending order can be requested this way.
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }

            gridResult.SetDataSource(searchList);
            // The total is the number of rows Logic returned for these parameters, counted after
            // the sort.
            gridResult.TotalItemCount = searchList.Count();
            return gridResult;
        }
        #endregion

        #region 各部门评分情况列表

        /// <summary>
        /// 各部门评分情况列表界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfDepartment")]
        public ActionResult ScoreOfDepartment()
        {
            var modelName = GetModelDisplayName(typeof(ScoreOfDepartmentViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new ScoreOfDepartmentViewModel());
        }

        /// <summary>
        /// 获取各部门评分情况列表列表
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfDepartment")]
        public ActionResult GetScoreOfDepartmentData(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            GridResult gridResult = new GridResult();
            // The same list feeds the sort, the category step and the grid.
            var searchList = Logic.GetScoreOfDepartmentData(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<ScoreOfDepartmentViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            // One category lookup per row, run after sorting. Rows whose CategoryId is null keep
            // whatever DepartmentCategory they already had.
            foreach (var item in searchList)
            {
                if (item.CategoryId.HasValue)
                {
                    item.DepartmentCategory = globalDepartmentCategoryLogic.GetEntity(item.CategoryId.Value);
                }
            }

            // The grid receives the sorted rows with their categories filled in.
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count();
            return gridResult;
        }
        #endregion

        #region 文章录入员评分情况列表

        /// <summary>
        /// 文章录入员评分情况列表界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfInputter")]
        public ActionResult ScoreOfInputter()
        {
            var modelName = GetModelDisplayName(typeof(ScoreOfInputterViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new ScoreOfInputterViewModel());
        }

        /// <summary>
        /// 获取文章录入员评分情况列表列表列表
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfInputter")]
        public ActionResult GetScoreOfInputterData(PageSearchParameters gridParameters)
        {
            GridResult gridResult = new GridResult();
            // No scoreOrder here, so the rows stay in the order Logic returned them.
            List<ScoreOfInputterViewModel> searchList = Logic.GetScoreOfInputterData(gridParameters).ToList();
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count;
            return gridResult;
        }
        #endregion

        #region 文章审核员评分情况列表

        /// <summary>
        /// 文章审核员评分情况列表界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfAuditor")]
        public ActionResult ScoreOfAuditor()
        {
            var modelName = GetModelDisplayName(typeof(ScoreOfAuditorViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new ScoreOfAuditorViewModel());
        }

        /// <summary>
        /// 获取文章审核员评分情况列表
        /// </summary>
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfAuditor")]
        public IActionResult GetScoreOfAuditorData(PageSearchParameters gridParameters, bool showAllSites = false)
        {
            // showAllSites goes straight to Logic, which decides whether rows from sites other
            // than the current one are included.
            GridResult gridResult = new GridResult();
            var searchList = Logic.GetScoreOfAuditors(gridParameters, showAllSites).ToList();
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count;
            return gridResult;
        }

        /// <summary>
        /// 导出
        /// </summary>
        [HttpGet]
        [AllActionLog]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfAuditor")]
        public ActionResult ExportAuditorScoreDataCount(PageSearchParameters gridParameters, bool showAllSites = false)
        {
            // The query result goes to the exporter without ToList, with the same showAllSites
            // flag as the grid.
            var searchList = Logic.GetScoreOfAuditors(gridParameters, showAllSites);
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(ScoreOfAuditorViewModel)));
        }
        #endregion

        #region 评分条数统计

        /// <summary>
        /// 评分条数统计界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreByApproveDataCount")]
        public ActionResult ScoreByApproveDataCount()
        {
            // Builds the page for the rating-count statistics; its rows come from
            // GetScoreByApproveDataCount.
            var modelName = GetModelDisplayName(typeof(ScoreByApproveDataCountViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new ScoreByApproveDataCountViewModel());
        }

        /// <summary>
        /// 获取评分条数统计列表
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreByApproveDataCount")]
        public ActionResult GetScoreByApproveDataCount(PageSearchParameters gridParameters, bool showAllSites = false)
        {
            GridResult gridResult = new GridResult();
            // Forwards showAllSites like the auditor grid. No sorting is applied in this grid
            // action.
            List<ScoreByApproveDataCountViewModel> searchList = Logic.GetScoreByApproveDataCount(gridParameters, showAllSites).ToList();
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count;
            return gridResult;
        }
        #endregion

        #region 文章录入员的稿酬统计列表

        /// <summary>
        /// 文章录入员的稿酬统计列表界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "RemunerationOfInputter")]
        public ActionResult RemunerationOfInputter()
        {
            // Builds the page for the inputter remuneration statistics.
            var modelName = GetModelDisplayName(typeof(RemunerationOfInputterViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";
            return View(new RemunerationOfInputterViewModel());
        }

        /// <summary>
        /// 获取文章录入员的稿酬统计列表
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "RemunerationOfInputter")]
        public ActionResult GetRemunerationOfInputterData(PageSearchParameters gridParameters)
        {
            GridResult gridResult = new GridResult();
            // Rows are returned in Logic's order. The export action below also accepts a
            // scoreOrder.
            List<RemunerationOfInputterViewModel> searchList = Logic.GetRemunerationOfInputterData(gridParameters).ToList();
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count;
            return gridResult;
        }
        #endregion

        #region 稿酬统计Details

        /// <summary>
        /// 稿酬统计Details界面
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "RemunerationDetails")]
        public ActionResult RemunerationDetails()
        {
            var modelName = GetModelDisplayName(typeof(RemunerationDetailsViewModel));
            ViewBag.ModelDisplayName = modelName;
            ViewBag.PageTitle = modelName + "管理";

            // Fills the filter drop-downs. The administrator list holds only the current site's
            // administrators, built from NickName and AdministratorName.
            InjectDataSource("AdministratorName", managerExtension.GetCurrentSiteAdministrators().BuildList(x => x.NickName, x => x.AdministratorName));
            // Departments are limited to the current site, and DepartmentName serves as both text
            // and value, so the filter posts the department's name rather than an id.
            InjectDataSource("DepartmentName", dispatchDepartmentLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId).BuildList(x => x.DepartmentName, x => x.DepartmentName));
            return View(new RemunerationDetailsViewModel());
        }

        /// <summary>
        /// 获取稿酬统计Details
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "ArticleScore", "GetRemunerationDetailsData")]
        public ActionResult GetRemunerationDetailsData(PageSearchParameters gridParameters)
        {
            GridResult gridResult = new GridResult();
            // Rows come from the same Logic method that the Excel export below uses.
            List<RemunerationDetailsViewModel> searchList = Logic.GetRemunerationDetailsData(gridParameters).ToList();
            gridResult.SetDataSource(searchList);
            gridResult.TotalItemCount = searchList.Count;
            return gridResult;
        }

        /// <summary>
        /// 导出
        /// </summary>
        [HttpGet]
        [AllActionLog]
        [AdminAuthorize("Performance", "ArticleScore", "RemunerationDetails")]
        public ActionResult ExportDetailsData(PageSearchParameters gridParameters)
        {
            // Uses the same query as the details grid, so the file holds the rows the grid shows
            // for the same parameters.
            var remunerationData = Logic.GetRemunerationDetailsData(gridParameters).ToList();
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, remunerationData, GetModelDisplayName(typeof(RemunerationDetailsViewModel)));
        }
        #endregion

        #region 各部门评分情况列表

        /// <summary>
        /// 各部门评分情况导出
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfDepartment")]
        [AllActionLog]
        public ActionResult ExportScoreOfDepartment(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            // Applies the same validated descending sort as the grid, so the file's row order
            // matches the screen. DepartmentCategory is not filled in here.
            var searchList = Logic.GetScoreOfDepartmentData(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<ScoreOfDepartmentViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(ScoreOfDepartmentViewModel)));
        }
        #endregion

        #region 各部门管理员评分情况列表
        /// <summary>
        /// 各部门管理员评分情况列表导出
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "CountByDepartmentApprove")]
        [AllActionLog]
        public ActionResult ExportCountByDepartmentApprove(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            // Same sort rule as GetCountByDepartmentApprove, applied before export.
            var searchList = Logic.GetCountByDepartmentApprove(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<CountByDepartmentApproveViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(CountByDepartmentApproveViewModel)));
        }
        #endregion

        #region 评分条数统计
        /// <summary>
        /// 评分条数统计导出
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreByApproveDataCount")]
        [AllActionLog]
        public ActionResult ExportScoreByApproveDataCount(PageSearchParameters gridParameters, string scoreOrder = "", bool showAllSites = false)
        {
            // Both showAllSites and the validated scoreOrder apply to the exported rows.
            var searchList = Logic.GetScoreByApproveDataCount(gridParameters, showAllSites).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<ScoreByApproveDataCountViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(ScoreByApproveDataCountViewModel)));
        }
        #endregion

        #region 文章录入员评分情况列表
        /// <summary>
        /// 文章录入员评分情况列表导出
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "ScoreOfInputter")]
        [AllActionLog]
        public ActionResult ExportScoreOfInputter(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            // Sorts the inputter rows only when scoreOrder names a property of
            // ScoreOfInputterViewModel.
            var searchList = Logic.GetScoreOfInputterData(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<ScoreOfInputterViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(ScoreOfInputterViewModel)));
        }
        #endregion

        #region 文章录入员的稿酬统计列表
        /// <summary>
        /// 文章录入员的稿酬统计列表导出
        /// </summary>
        [HttpGet]
        [AdminAuthorize("Performance", "ArticleScore", "RemunerationOfInputter")]
        [AllActionLog]
        public ActionResult ExportRemunerationOfInputterData(PageSearchParameters gridParameters, string scoreOrder = "")
        {
            // The same descending sort rule, checked against RemunerationOfInputterViewModel.
            var searchList = Logic.GetRemunerationOfInputterData(gridParameters).ToList();
            if (!string.IsNullOrEmpty(scoreOrder) && IsSortableField<RemunerationOfInputterViewModel>(scoreOrder))
            {
                searchList = searchList.AsQueryable().OrderBy(scoreOrder + " Desc").ToList();
            }
            return ExportHelper.ToExcel(Logger, this.MetadataProvider, searchList, GetModelDisplayName(typeof(RemunerationOfInputterViewModel)));
        }


        #endregion
        #region 权限验证

        /// <summary>
        /// 执行用户的权限验证
        /// </summary>
        [NodePermissionSetPermission("contentId", Purview = "Score", ControllerName = "Article")]
        [AdminAuthorize("BaseContent", "Manage")]
        [HttpGet]
        public override ActionResult Create()
        {
            // Before the new-score form is shown, checks that the article named by the contentId
            // request value is on the current site.
            int siteId = SiteContext.Current.SiteId;
            // int.Parse throws when contentId is missing or not numeric, so the request must carry
            // a valid article id.
            int contentId = int.Parse(Request.Get("contentId"));
            Article article = articleLogic.GetEntity(c => c.ContentId == contentId);
            // The article is not null-checked, so it must exist and have a NodeId, or the lookup
            // throws.
            Node node = nodeLogic.GetEntity(article.NodeId.Value);
            var errorDescript = "没有相关数据的操作权限，不能跨站对文章进行评分！";
            // Another site's article gets an ErrorResult. Otherwise the base action renders the
            // form.
            if (siteId != node.SiteId)
            {
                return new ErrorResult(errorDescript);
            }
            return base.Create();
        }
        /// <summary>
        /// 执行对该数据的权限验证
        /// </summary>
        [NodePermissionSetPermission("contentId", Purview = "Score", ControllerName = "Article")]
        [AdminAuthorize("BaseContent", "Manage")]
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            // Same site check as the Create form, then the base action loads the score by id. The
            // article comes from the contentId request value, not from the stored score.
            int siteId = SiteContext.Current.SiteId;
            int contentId = int.Parse(Request.Get("contentId"));
            Article article = articleLogic.GetEntity(c => c.ContentId == contentId);
            // Expects the article to exist and have a node, as in the Create form.
            Node node = nodeLogic.GetEntity(article.NodeId.Value);
            var errorDescript = "没有相关数据的操作权限，不能跨站对文章进行评分！";
            // Only an article on the current site lets the base action load the existing score.
            if (siteId != node.SiteId)
            {
                return new ErrorResult(errorDescript);
            }
            return base.Modify(id);
        }
        #endregion
        #region 权限验证

        /// <summary>
        /// Fills the score from its article before the base edit logic runs. The score is credited
        /// to the article's inputter, marked as scored, and tied to the current site and to the
        /// contentId request value.
        /// </summary>
        protected override void OnEditExecuting(ArticleScore model)
        {
            int siteId = SiteContext.Current.SiteId;
            // Convert.ToInt32 turns a missing value into 0, which then matches no article.
            int contentId = Convert.ToInt32(Request.Get("contentId"));
            // The query is limited to articles whose node is on the current site. When no article
            // matches, reading Inputter below throws, so contentId must name an article on this
            // site.
            Article article = articleLogic.GetEntity(c => c.ContentId == contentId && c.Node.SiteId == siteId);
            // The score is stored under the inputter's name, which the inputter statistics depend
            // on.
            model.AdministratorName = article.Inputter;
            model.ContentId = contentId;
            model.SiteId = siteId;
            // Set on every edit, so any score saved through this path counts as scored.
            model.Scored = true;
            base.OnEditExecuting(model);
        }
        #endregion
    }
}
