/*
 * Serves public node (section) pages and two JSON data endpoints. Index loads a node by id and
 * turns off server output caching when the request or node calls for it. It redirects link nodes,
 * fills ViewBag, ViewData and HttpContext.Items with navigation, title, meta, paging and
 * dispatch-department data, then picks a template by keyword, route and node type.
 * VisualizationViewIndex resolves a node by identifier, or by mold name and open-site filters, and
 * hands it to Index. GetSites and GetRecentUpdateByNodeId return JSON strings from ResponseModel
 * and turn any exception into a failure response carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Route;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>公开节点控制器</summary>
    [LicensedModule("ContentManage")]
    [PreventCrossSite]
    [Area("ContentManage")]
    [FrontPageAuthorize]
    public class NodeController : FrontController
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly NodeExtend nodeExtend;
        private readonly NodeServiceExtend nodeServiceExtend;
        private readonly IUserProvider userProvider;
        private readonly IPowerCache powerCache;
        private readonly RequestLimitHelper requestLimitHelper;
        private readonly NodeMoldService nodeMoldService;

        /// <summary>
        /// powerCache is both kept locally and passed to the base FrontController, together with
        /// the logger.
        /// </summary>
        public NodeController(SiteService siteService, NodeService nodeService, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            NodeExtend nodeExtend, NodeServiceExtend nodeServiceExtend, IUserProvider userProvider, IPowerCache powerCache, RequestLimitHelper requestLimitHelper, ILogger<NodeController> logger, NodeMoldService nodeMoldService)
            : base(powerCache, logger)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.nodeExtend = nodeExtend;
            this.nodeServiceExtend = nodeServiceExtend;
            this.userProvider = userProvider;
            this.powerCache = powerCache;
            this.requestLimitHelper = requestLimitHelper;
            this.nodeMoldService = nodeMoldService;
        }

        /// <summary>
        /// Responses use the "NodePage" cache profile unless one of the checks below disables
        /// server caching for this request.
        /// </summary>
        [HttpGet]
        [ResponseCache(CacheProfileName = "NodePage", VaryByHeader = "node.index")]
        public ActionResult Index(int nodeId, string keyword = "")
        {
            //带有扩展参数或关键字的请求不作缓存
            foreach (string key in Request.Query.Keys)
            {
                // One query key starting with "extend-" is enough to disable caching, so the loop
                // stops at the first match.
                if (key != null && key.StartsWith("extend-"))
                {
                    SetNoServerCaching(HttpContext);
                    break;
                }
            }

            // The keyword is read again from the query string; an empty or whitespace-only value
            // leaves caching on.
            if (!string.IsNullOrWhiteSpace(HttpRequestBaseExtension.Query(Request, "keyword")))
            {
                SetNoServerCaching(HttpContext);
            }

            Node node = nodeService.GetNodeWithExtendContent(Convert.ToInt32(nodeId));

            if (node.ForbiddenViewCache)
            {
                SetNoServerCaching(HttpContext);
            }
            // Any status other than Open gives 404 before any link or view handling.
            if (node.NodeStatus != NodeStatus.Open)
                return NotFound();
            string link = contentRouteUrlHelperExtend.GetNodeUrl(node);
            // Link nodes render no view: they redirect to the node URL without a same-domain
            // check, or show an error page when the URL is empty.
            if (node.NodeType == NodeType.Link)
            {
                if (string.IsNullOrEmpty(link))
                {
                    return new ErrorResult("找不到页面");
                }
                return RedirectNotCheckSameDomain(link);
            }

            ViewBag.CurrentNode = node;
            //记录网站当前位置
            ViewBag.NodeIdentifier = node.Identifier;
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            // Node names are joined in the reverse of the order GetNodeLevelDirectory returns
            // them, then the site title is appended; a list of "News", "Home" on a site titled
            // "Portal" gives "Home_News_Portal".
            ViewBag.PageTitle = string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_" + HttpContext.GetCurrentSite().SiteTitle;

            //记录当前栏目第一次访问时的id，判断详细页关键字使用
            ViewData["NodeId"] = node.NodeId;
            ViewBag.PageMetas = nodeExtend.GetPageMetas(node);

            //供输出缓存查询使用
            HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            // The nodeId argument is stored here, while the site id comes from the loaded node.
            HttpContext.Items["OutputCache::NodeId"] = nodeId;
            HttpContext.Items["OutputCache::PageLevel"] = PageLevel.Node;


            //处理派送部门
            PowerHelper powerHelper = GetPowerHelper();
            string dispatchDepartmentIdentifier = powerHelper.DispatchDepartmentIdentifier;
            // Without a dispatch department identifier, no dispatch home URL is set.
            if (dispatchDepartmentIdentifier != null)
            {
                IOrderedEnumerable<Node> parentNodes = nodeService.GetParentNodes(node).OrderBy(n => n.Right);
                // The home URL defaults to the current node and is replaced below by the parent
                // with the largest Right value, the last after the ascending sort.
                ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(node, Url, dispatchDepartmentIdentifier);
                if (parentNodes.Any())
                {
                    Node parentNode = parentNodes.Last();
                    ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(parentNode, Url, dispatchDepartmentIdentifier);
                }
            }

            //解析自定义属性
            NodeMold nodeMold = nodeMoldService.GetEntity(x => x.MoldId == node.MoldId);
            // Extend fields are parsed only when the node's mold exists and the node has extend
            // content.
            if (nodeMold != null && node.ExtendContent != null)
            {
                node.ExtendContentObject.InitExtendContent(nodeMold.ExtendFields, node.ExtendContent);
            }

            string storeUrl = contentRouteUrlHelperExtend.AnalyzeNodeRoute(node, true);
            // An optional paging segment is unwrapped, keeping its prefix:
            // "news{?/page-{pageid}}.html" becomes "news/page-{pageid}.html".
            storeUrl = Regex.Replace(storeUrl, @"{\?(.*?){pageid}}", "$1{pageid}");
            ViewBag.PagingUrl = "/" + storeUrl;
            if (!string.IsNullOrEmpty(keyword))
            {
                // The keyword is appended so that paging links keep the current search.
                ViewBag.PagingUrl = "/" + storeUrl + "?keyword=" + keyword;
                ViewBag.Keyword = keyword;

                string searchListViewPath = node.SearchListViewPath;
                if (string.IsNullOrEmpty(searchListViewPath))
                {
                    //查找模板时逆序属性，优先使用距离自己最近的父节点中的自定义模板
                    var parentNodes = nodeService.GetParentNodes(node).Where(x => !string.IsNullOrEmpty(x.SearchListViewPath)).OrderBy(n => n.Depth);
                    if (parentNodes != null && parentNodes.Any())
                    {
                        Node parentNode = parentNodes.Last();
                        searchListViewPath = parentNode.SearchListViewPath;
                    }
                }
                // With no search template on the node or any parent, the request falls through to
                // the normal list or single template, with the keyword still in ViewBag.
                if (!string.IsNullOrEmpty(searchListViewPath))
                {
                    // Every keyword search with a template goes through the request limiter; a
                    // rejected one gets an error page instead of results.
                    if (requestLimitHelper.IsAccept())
                    {
                        return TemplateView(searchListViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
                    }
                    return new ErrorResult("搜索过于频繁，所以本次搜索被系统拒绝服务，请稍后再试。");
                }
            }
            // On the list index route a single-page node always uses its single template; other
            // nodes prefer ListHomeViewPath and fall back to ListViewPath.
            if (NodeRoute.IsListIndexPage(RouteData))
            {
                if (node.NodeType == NodeType.Single)
                {
                    //单页模型就算父节点有首页列表模板，这个的单页栏目也只匹配node.SingleViewPath的单页模板
                    return TemplateView(node.SingleViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
                }
                if (!string.IsNullOrEmpty(node.ListHomeViewPath))
                    return TemplateView(node.ListHomeViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
                return TemplateView(node.ListViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
            }
            // On other routes only the node type decides between the single and the list template.
            if (node.NodeType == NodeType.Single)
            {
                return TemplateView(node.SingleViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
            }
            return TemplateView(node.ListViewPath, node, node.PhoneViewEnabled, node.PadViewEnabled);
        }

        [HttpGet]
        public ActionResult VisualizationViewIndex(string moldName = "文章", string nodeIdentifier = "")
        {
            // A new Node stands in when no identifier is given, so the null check below only
            // catches a failed identifier lookup.
            Node node = new Node();
            NodeService nodeSvc = nodeService;
            if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                node = nodeSvc.GetNodeByIdentifier(nodeIdentifier);
            }

            // Fallback: a node of the given mold with no IP limit, in the current site, with open
            // purview and not archived.
            if (node == null || string.IsNullOrEmpty(nodeIdentifier))
            {
                node = nodeSvc.GetEntity(n => n.Mold.MoldName == moldName && string.IsNullOrEmpty(n.IPLimit) && n.SiteId == SiteContext.Current.SiteId && n.PurviewType == PurviewType.Open && n.Archived == false);
            }

            if (node == null)
                return NotFound();

            // Index is called directly, so its caching, status and template rules apply to this
            // request as well.
            return Index(node.NodeId, "");
        }

        /// <summary>获取网站总结部分数据</summary>
        [HttpGet]
        public string GetSites()
        {
            try
            {
                var sites = siteService.GetSiteList();
                var allSiteId = sites.Select(s => s.SiteId);
                var nodeStatisticsDict = nodeServiceExtend.GetNodeStatisticsBySiteIds(allSiteId);
                // Only sites with an entry in the statistics dictionary are listed, so the indexer
                // on nodeStatisticsDict does not miss.
                var siteViewModels = sites
                    .Where(s => nodeStatisticsDict.Keys.Contains(s.SiteId))
                    .Select(site => new StatisticsSiteViewModel
                    {
                        SiteId = site.SiteId,
                        SiteName = site.SiteName,
                        Nodes = nodeStatisticsDict[site.SiteId]
                    });

                return ResponseModel<IEnumerable<StatisticsSiteViewModel>>.SucceedJson(siteViewModels);
            }
            catch (Exception ex)
            {
                // Any failure, including from the services, is returned as a failure JSON with the
                // exception message instead of an HTTP error.
                return ResponseModel.FailedJson(ex.Message);
            }
        }

        /// <summary>获取节点下指定数量的内容列表</summary>
        [HttpGet]
        public string GetRecentUpdateByNodeId(int? id, int count = 10)
        {
            try
            {
                if (!id.HasValue)
                {
                    // A missing id is reported through the catch below as a failure JSON, not a
                    // 400; count goes to the service unchecked.
                    throw new ArgumentException("节点id不能为空");
                }

                NodeServiceExtend nodeSvcEx = nodeServiceExtend;
                var query = nodeSvcEx.GetContentByNodeId(id.Value, count);

                return ResponseModel<IEnumerable<StatisticsContentViewModel>>.SucceedJson(query);
            }
            catch (Exception ex)
            {
                return ResponseModel.FailedJson(ex.Message);
            }
        }
    }
}
