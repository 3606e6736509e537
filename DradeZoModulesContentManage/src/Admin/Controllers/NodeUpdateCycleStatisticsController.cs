/*
 * Serves the admin pages and data endpoints for content update-cycle statistics per node. The
 * Manage and NodeUpdateCycleStatistics actions only prepare view state, while the two JSON list
 * actions, GetList and GetOverdueRankingForEchart read their data from Logic. The controller
 * reshapes that data into a row projection, a single-page grid result or a raw string. Manage and
 * GetList both take the current superordinate id from the inherited SuperordinateId.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class NodeUpdateCycleStatisticsController : AdminTreeSubordinateController<Node, NodeUpdateCycleStatisticsLogic>
    {
        #region 构造函数

        /// <summary>
        /// 初始化<see cref="NodeUpdateCycleStatisticsController"/>的新实例。
        /// </summary>
        public NodeUpdateCycleStatisticsController(NodeUpdateCycleStatisticsLogic logic, ILogger<NodeUpdateCycleStatisticsController> logger) : base(logic, logger)
        {
        }

        #endregion

        #region 索引

        /// <summary>
        /// 内容更新周期统计列表
        /// </summary>
        /// <returns>索引视图。</returns>
        [AdminAuthorize("Performance", "NodeUpdateCycleStatistics", "Manage")]
        [HttpGet]
        public override ActionResult Manage()
        {
            //1.视图中需要的数据
            int superordinateid = SuperordinateId;
            ViewBag.SuperordinateId = superordinateid;
            // Title and model display name are filled only when PageTitle is still null, so a
            // title that is already set is kept.
            if (ViewBag.PageTitle == null)
            {
                string modelname = GetModelDisplayName(typeof(NodeUpdateCycleStatisticsViewModel));
                ViewBag.ModelDisplayName = modelname;
                ViewBag.PageTitle = "内容管理更新统计";
            }
            ViewData["Page::SuperordinateName"] = ModelTypeData.GetSuperordinateIdName();
            // Runs after the ViewBag entries are set and before the view is built, so anything the
            // hook adds to ViewBag or ViewData reaches the view.
            OnManageExecuting(superordinateid);
            // The view model starts empty; Manage itself never queries Logic for rows.
            var model = new NodeUpdateCycleStatisticsViewModel();
            return View(model);
        }

        #endregion

        #region 平台

        #region 加载列表

        /// <summary>
        /// 获取内容更新周期统计列表。
        /// </summary>
        /// <returns>内容更新.</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("PlatPerformance", "PlatformNormalizedQuotaStatistics", "NormalizedQuotaStatisticsIndex")]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetPlatformNodeUpdateCycleStatisticsList(int? siteId)
        {
            // The projection fixes which nine fields go into the JSON. The nullable siteId is
            // passed to Logic unchanged, so how null is handled is decided there.
            var listResult =
                 Logic.GetNodeUpdateCycleStatisticsList(siteId).Select(n => new
                 {
                     n.NodeId,
                     n.IsUpdate,
                     n.LastDate,
                     n.Days,
                     n.NodeName,
                     n.NodeUpdateCycleName,
                     n.SiteId,
                     n.SiteName,
                     n.FrontUrl
                 });
            // The rows are wrapped under a single property, giving a body shaped like
            // {"rows":[...]}.
            return JsonNet(new
            {
                rows = listResult
            });
        }

        #endregion

        #endregion

        #region 站点

        /// <summary>
        /// 获取内容更新周期统计列表。
        /// </summary>
        /// <returns>内容更新.</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Performance", "SiteNormalizedQuotaStatistics", "NormalizedQuotaStatisticsIndex")]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetSiteNodeUpdateCycleStatisticsList(int? siteId)
        {
            // Same query and projection as the platform action; only the AdminAuthorize permission
            // keys differ.
            var listResult =
                 Logic.GetNodeUpdateCycleStatisticsList(siteId).Select(n => new
                 {
                     n.NodeId,
                     n.IsUpdate,
                     n.LastDate,
                     n.Days,
                     n.NodeName,
                     n.NodeUpdateCycleName,
                     n.SiteId,
                     n.SiteName,
                     n.FrontUrl
                 });
            return JsonNet(new
            {
                rows = listResult
            });
        }
        #endregion

        #region 重写父类

        /// <summary>
        /// 重写父类方法。
        /// <para>不分页，直接返回数据。</para> 
        /// </summary>
        /// <param name="treeGridParameters">表格参数</param>
        /// <returns>结果</returns>
        [AdminAuthorize("Performance", "NodeUpdateCycleStatistics", "Manage")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(TreeGridParameters treeGridParameters)
        {
            // Paging in the grid parameters is not applied here: the whole list comes back as one
            // page.
            var list = Logic.GetList(treeGridParameters, SuperordinateId);
            var pageModel = new GridResult();
            pageModel.SetDataSource(list);
            // With one page, PageCount and PageIndex are both 1 and the total equals the row
            // count. For example, 37 nodes yield one page of 37 items.
            pageModel.PageCount = 1;
            pageModel.PageIndex = 1;
            pageModel.TotalItemCount = list.Count;
            return pageModel;
        }


        #endregion

        #region 内容栏目过期排行榜
        /// <summary>
        /// 统计栏目数据内容更新统计排行
        /// </summary>
        /// <returns>视图。</returns>
        [AdminAuthorize("PlatPerformance", "NodeUpdateCycleStatistics", "NodeUpdateCycleStatistics")]
        [HttpGet]
        public ActionResult NodeUpdateCycleStatistics()
        {
            // Unlike Manage, the title is set without checking for an existing one.
            ViewBag.PageTitle = "内容管理更新统计";
            return View();
        }

        /// <summary>
        /// 统计栏目数据内容更新统计排行
        /// </summary>
        /// <returns>图表数据。</returns>
        [AdminAuthorize("PlatPerformance", "NodeUpdateCycleStatistics", "NodeUpdateCycleStatistics")]
        [HttpGet]
        public string GetOverdueRankingForEchart()
        {
            // The string from Logic is returned unchanged as the response body.
            return Logic.GetRankingForEchart();
        }

        #endregion

    }
}
