/*
 * Serves admin pages and GET endpoints for content-node traffic statistics. View actions fill
 * ViewBag with a date range and a date filter, and string actions return JSON or chart option text
 * from the injected traffic logic, or a comma-separated list of child node ids from the node
 * logic. The two site-wide pages check site or platform permission before rendering and return an
 * error result otherwise. Partial-view actions pass their query values to the view as an anonymous
 * model.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class NodeTrafficController: AdminController<NodeTraffic,NodeTrafficLogic>
    {
        #region 构造函数
        /// <summary>
        /// Node logic is used only for the child-id lookup, and the permission helper only by the
        /// two site-wide pages.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly PurviewHelper purviewHelper;
        public NodeTrafficController(NodeTrafficLogic logic,NodeLogic nodeLogic, ILogger<NodeTrafficController> logger, PurviewHelper purviewHelper)
            : base(logic, logger)
        {
            this.nodeLogic = nodeLogic;
            this.purviewHelper = purviewHelper;
        }

        #endregion

        /// <summary>
        /// 获取访问量统计Echart
        /// </summary>
        /// <param name="searchSiteId"></param>
        /// <param name="start">开始日期</param>
        /// <param name="end">结束日期</param>
        /// <returns></returns>
        [HttpGet]
        [AllowAnyRole]
        public string GeTrafficStatistics(int searchSiteId, DateTime start, DateTime end)
        {
           // The logic result is serialized with Newtonsoft's default settings, and that text
           // becomes the response body.
           return JsonConvert.SerializeObject(Logic.GeTrafficStatistics(searchSiteId, start, end));
        }

        [HttpGet]
        [AllowAnyRole]
        public string GetChildNodeTrafficStatistics(int nodeId, DateTime start, DateTime end)
        {
            return JsonConvert.SerializeObject(Logic.GetChildNodeTraffic(nodeId, start,  end));
        }

        [HttpGet]
        [AllowAnyRole]
        public string GetChildNodeIds(int nodeId)
        {
            // The filter drops any entry equal to nodeId, so the node itself never appears in the
            // list. For example, children 5 and 8 give "5,8".
            var childList = nodeLogic.GetChildNodeList(nodeId).Where(n => n.NodeId != nodeId).Select(pi => pi.NodeId);
            var childNodeIdsText =string.Empty;
            // With no children the method returns the empty string rather than an error.
            if (childList.Any())
            {
              childNodeIdsText=  string.Join(",", childList);
            }

            return childNodeIdsText;
        }

        /// <summary>
        /// 每个节点访问量统计
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="start">开始日期</param>
        /// <param name="end">结束日期</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult NodeTrafficStatistics(int nodeId, DateTime? start, DateTime? end)
        {
            // Missing dates default to a window from midnight seven days ago to midnight today, so
            // no end-of-day time is added here.
            if (!start.HasValue)
            {
                start = DateTime.Today.AddDays(-7);
            }
            if (!end.HasValue)
            {
                end = DateTime.Today;
            }
            ViewBag.Start = start;
            ViewBag.End = end;
            // The filter is bound to the RecordDate field and names getEchartData as its submit
            // function.
            ViewBag.DateFilter = new GridFilter()
            {
                Field = "RecordDate",
                Label = "选择统计时间范围",
                PropertyType = "DateTime",
                SubmitFunction = "getEchartData"
            };
            ViewBag.NodeId = nodeId;
            return View();
        }

        [HttpGet]
        public string GetNodeTrafficForEchart(int nodeId, DateTime start, DateTime end, int type = 1)
        {
            // When the query omits type it is 1, and it is passed to the logic unchanged.
            return Logic.GetDetailsEchartOption(nodeId, start, end, type);
        }

        [HttpGet]
        public string GetNodeTrafficDetailsDataForPieEchart(int nodeId, DateTime start, DateTime end)
        {
            return Logic.GetDetailsPieEchartOption(nodeId, start, end);
        }


        [HttpGet]
        [AllowAnyRole]
        public ActionResult NodeInfoTrafficStatistics()
        {
            // Either site-level or platform-level permission grants access, and the platform check
            // runs only when the site check fails.
            var hasSiteTrafficPurview = purviewHelper.SiteAuthorize("Performance", "SiteTraffic", "SiteTraffic") || purviewHelper.PlatformAuthorize("PlatPerformance", "AllSiteTraffic", "AllSiteTraffic");
            if (!hasSiteTrafficPurview)
            {
                return Error("没有权限！");
            }

            return View();
        }

        [HttpGet]
        [AllowAnyRole]
        public ActionResult AllNodeTrafficStatistics(DateTime? start, DateTime? end)
        {
            var hasSiteTrafficPurview = purviewHelper.SiteAuthorize("Performance", "SiteTraffic", "SiteTraffic") || purviewHelper.PlatformAuthorize("PlatPerformance", "AllSiteTraffic", "AllSiteTraffic");
            if (!hasSiteTrafficPurview)
            {
                return Error("没有权限！");
            }

            if (!start.HasValue)
            {
                start = DateTime.Today.AddDays(-7);
            }
            if (!end.HasValue)
            {
                end = DateTime.Today;
            }
            // Platform permission is stored separately so the view can tell all-site access from
            // single-site access. When the site check failed above, this is the second platform
            // check in the request.
            ViewBag.HasAllSitePurview =  purviewHelper.PlatformAuthorize("PlatPerformance", "AllSiteTraffic", "AllSiteTraffic");
            ViewBag.Start = start;
            ViewBag.End = end;
            ViewBag.DateFilter = new GridFilter()
            {
                Field = "RecordDate",
                Label = "选择统计时间范围",
                PropertyType = "DateTime",
                SubmitFunction = "getEchartData"
            };
            // A title already set earlier in the request is kept, and the default applies only
            // when none exists.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "节点浏览量排行";
            }
            return View();
        }
        
        [HttpGet]
        [AllowAnyRole]
        public ActionResult NodeTrafficsPartialView(int count,int siteId,DateTime startDate,DateTime endDate)
        {
            // The anonymous object's property names are the model members the partial view can
            // read, so renaming them here changes what the view receives.
            return PartialView("NodeTrafficsPartialView", new {count, siteId, startDate, endDate });
        }
        
        [HttpGet]
        [AllowAnyRole]
        public ActionResult ContentTrafficsPartialView(int nodeId, int count)
        {
            
            // Only nodeId and count reach this partial view, with no date range.
            return PartialView("ContentTrafficsPartialView", new { nodeId, count });
        }

        /// <summary>
        /// 流量统计显示
        /// </summary>
        [HttpGet]
        [AllowAnyRole]
        public ActionResult Navigation()
        {
            // Renders the navigation view with no model or ViewBag data.
            return View();
        }
    }

}
