/*
 * Serves admin endpoints for unique-visitor traffic statistics per content node. The JSON and
 * string actions hand their work to NodeUniqueVisitorTrafficLogic (through the base class's Logic)
 * and to NodeLogic. The two page actions put a date range and a grid date filter in ViewBag, and
 * the filter's SubmitFunction names the client-side function that fetches chart data again. Both
 * page actions default a missing range to the last seven days ending today. The all-nodes page
 * checks site or platform permissions through PurviewHelper before it renders.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using Newtonsoft.Json;
using DradeZo.Foundation.Security;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class NodeUniqueVisitorTrafficController : AdminController<NodeUniqueVisitorTraffic,NodeUniqueVisitorTrafficLogic>
    {
        private readonly NodeLogic nodeLogic;
        private readonly PurviewHelper purviewHelper;
        public NodeUniqueVisitorTrafficController(NodeUniqueVisitorTrafficLogic logic,NodeLogic nodeLogic,ILogger<NodeUniqueVisitorTrafficController> logger, PurviewHelper purviewHelper) : base(logic,logger)
        {
            this.nodeLogic = nodeLogic;
            this.purviewHelper = purviewHelper;
        }

        /// <summary>
        /// Serializes the logic result with Newtonsoft.Json, so the action returns a JSON string
        /// instead of a JsonResult; start and end come from the request and are passed on
        /// unchanged.
        /// </summary>
        [HttpGet, AllowAnyRole]
        public string GeTrafficStatistics(int searchSiteId, DateTime start, DateTime end)
        {
            return JsonConvert.SerializeObject(Logic.GeTrafficStatistics(searchSiteId, start, end)); 
        }
        [HttpGet, AllowAnyRole]
        public string GetChildNodeTrafficStatistics(int nodeId, DateTime start, DateTime end)
        {
            return JsonConvert.SerializeObject(Logic.GetChildNodeTraffic(nodeId, start, end));
        }

        [HttpGet, AllowAnyRole]
        public string GetChildNodeIds(int nodeId)
        {
            // The filter drops nodeId itself in case the list contains it, so only other nodes are
            // reported; the query is lazy and is enumerated by both Any and string.Join.
            var childNodeIds = nodeLogic.GetChildNodeList(nodeId)
                    .Where(n => n.NodeId != nodeId)
                    .Select(pi => pi.NodeId);
            var childNodeIdsText = string.Empty;
            // With no matching child nodes the action returns an empty string; otherwise the ids
            // are comma-joined, so children 5 and 9 give "5,9".
            if (childNodeIds.Any())
            {
                childNodeIdsText = string.Join(",",childNodeIds);
            }
            return childNodeIdsText;
        }

        [HttpGet]
        public ActionResult NodeUniqueVisitorTrafficStatistics(int nodeId, DateTime? start, DateTime? end)
        {
            // DateTime.Today has no time part, so with no dates given, start is midnight seven
            // days ago and end is midnight today.
            if (!start.HasValue)
            {
                start = DateTime.Today.AddDays(-7);
            }
            if (!end.HasValue)
            {
                end = DateTime.Today;
            }
            base.ViewBag.Start = start;
            base.ViewBag.End = end;
            base.ViewBag.DateFilter = new Foundation.WebGrid.GridFilter
            {
                Field = "RecordDate",
                Label = "选择统计时间范围",
                PropertyType = "DateTime",
                SubmitFunction = "getEchartData"
            };
            base.ViewBag.NodeId = nodeId;
            return View();
        }

        [HttpGet, AllowAnyRole]
        public ActionResult AllNodeUniqueVisitorTrafficStatistics(DateTime? start, DateTime? end)
        {
            // Access is granted when either the site-level check or the platform-level check
            // passes; otherwise the Error result is returned before any ViewBag value is set.
            var hasViewSitePurview = purviewHelper.SiteAuthorize("Performance", "SiteUniqueVisitorTraffic", "SiteUniqueVisitorTraffic");
            bool isAuthorize = hasViewSitePurview || purviewHelper.PlatformAuthorize("PlatPerformance", "PlatformSiteUniqueVisitorTraffic", "AllSiteUniqueVisitorTraffic");
            if (!isAuthorize)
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
            base.ViewBag.Start = start;
            base.ViewBag.End = end;

            // The platform check runs again on its own so the view can tell viewers with only site
            // access from those allowed to see all sites.
            base.ViewBag.HasAllSitePurview = purviewHelper.PlatformAuthorize("PlatPerformance", "PlatformSiteUniqueVisitorTraffic", "AllSiteUniqueVisitorTraffic");
            
            base.ViewBag.DateFilter = new Foundation.WebGrid.GridFilter
            {
                Field = "RecordDate",
                Label = "选择统计时间范围",
                PropertyType = "DateTime",
                SubmitFunction = "getEchartData"
            };
            // PageTitle is set only when nothing earlier in the request has filled it.
            if (base.ViewBag.PageTitle == null)
            {
                base.ViewBag.PageTitle = "节点独立访客量详情";
            }
            
         
            return View();
        }

        /// <summary>
        /// type defaults to 1 when the query omits it and is passed through unchanged; the logic
        /// layer builds the chart string that is returned as-is.
        /// </summary>
        [HttpGet]
        public string GetNodeUniqueVisitorTrafficForEchart(int nodeId,DateTime start,DateTime end,int type = 1)
        {
            return Logic.GetNodeUniqueVisitorTrafficForEchart(nodeId, start, end,type);
        }
        [HttpGet]
        public string GetNodeTrafficDetailsDataForPieEchart(int nodeId,DateTime start,DateTime end)
        {
            return Logic.GetDetailsPieEchartOption(nodeId, start, end);
        }

        [HttpGet, AllowAnyRole]
        public ActionResult Navigation()
        {
            return View();
        }

    }
}
