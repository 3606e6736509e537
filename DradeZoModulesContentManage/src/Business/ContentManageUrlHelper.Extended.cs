/*
 * Builds relative and absolute URLs for nodes, content items, specials and special sections, and
 * turns node route rules into route paths. The node URL overloads resolve a node by identifier and
 * site and hand it to GetNodeUrl(siteId, node, ...), which asks PathHelper for a content URL and
 * then adds a catalog-domain or dispatch-department prefix. The absolute variants pass a relative
 * result to SiteHelper to add scheme and domain, but skip URLs that already contain "://" or start
 * with "mailto:". Route analysis fills in the {NestedIdentifier}, {Identifier}, {NodeId} and
 * {Model} placeholders. It then appends "/" or ".html" when static HTML generation is on and
 * IsPublicRoute accepts the node.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc.Routing;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static System.String;
using Site = DradeZo.Modules.Common.Models.Site;


namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// Injectable helper that holds no per-request state of its own. It reads the current site
    /// through SiteContext.Current and services resolved at construction.
    /// </summary>
    public class ContentRouteUrlHelperExtend : IInjectedService
    {
        /// <summary>
        /// Marks a reference route. ContentUrl keeps any route containing it relative to the
        /// current site, and ContentUrlAsyncPlus inserts it between a prefix and the content route.
        /// </summary>
        public const string ReferenceNodeRouteSeparator = "__";

        private readonly NodeService nodeService;
        private readonly DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly CachedBaseService<Special, ContentManageDbContext> specialService;
        private readonly SpecialSectionService specialSectionService;
        private readonly ContentMoldService contentMoldService;
        /// <summary>
        /// Cached tree access to nodes, used by the cached AnalyzeRoute to read a node's ancestors
        /// through their Left/Right nested-set bounds.
        /// </summary>
        private readonly DradeZo.Foundation.Web.CachedTreeSubordinateLogic<DradeZo.Modules.ContentManage.Models.Node, DradeZo.Modules.ContentManage.Data.NodeRepository> nodeLogic;
        private readonly PathHelper pathHelper;
        private readonly IUrlHelperFactory urlHelperFactory;
        private readonly IActionContextAccessor actionContextAccessor;
        private readonly StaticHtmlHelper staticHtmlHelper;

        /// <summary>
        /// Stores the injected dependencies unchanged. No lookups happen until a URL method is
        /// called.
        /// </summary>
        public ContentRouteUrlHelperExtend(
            NodeService nodeService,
            DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic,
            GlobalDepartmentLogic globalDepartmentLogic,
            CachedBaseService<Special, ContentManageDbContext> specialService,
            SpecialSectionService specialSectionService,
            ContentMoldService contentMoldService,
            DradeZo.Foundation.Web.CachedTreeSubordinateLogic<DradeZo.Modules.ContentManage.Models.Node, DradeZo.Modules.ContentManage.Data.NodeRepository> nodeLogic,
            PathHelper pathHelper,
            IUrlHelperFactory urlHelperFactory,
            IActionContextAccessor actionContextAccessor,
            StaticHtmlHelper staticHtmlHelper
        )
        {
            this.nodeService = nodeService;
            this.siteLogic = siteLogic;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.specialService = specialService;
            this.specialSectionService = specialSectionService;
            this.contentMoldService = contentMoldService;
            this.nodeLogic = nodeLogic;
            this.pathHelper = pathHelper;
            this.urlHelperFactory = urlHelperFactory;
            this.actionContextAccessor = actionContextAccessor;
            this.staticHtmlHelper = staticHtmlHelper;
        }

        #region 节点相关URL
        /// <summary>
        /// Looks the node up in the given site. If no node is found, the core GetNodeUrl receives
        /// null and returns an empty string.
        /// </summary>
        public String GetNodeUrl(String identifier, Int32 siteId, String dispatchDepartmentIdentifier=null)
        {
            var node = this.nodeService.GetNodeByIdentifier(identifier, siteId);
            return GetNodeUrl(siteId, node, dispatchDepartmentIdentifier);
        }
        /// <summary>
        /// 通过节点标识获取节点Url
        /// </summary>
        /// <param name="identifier">节点标识</param>
        /// <param name="dispatchDepartmentIdentifier">分发部门标识</param>
        public String GetNodeUrl(String identifier, String dispatchDepartmentIdentifier=null)
        {
            // Depends on SiteContext.Current being set for the request, because both the lookup
            // and the catalog-domain decision use its SiteId.
            var node = nodeService.GetNodeByIdentifier(identifier, SiteContext.Current.SiteId);
            return GetNodeUrl(SiteContext.Current.SiteId, node, dispatchDepartmentIdentifier);
        }

        public String GetNodeUrl(Node node, String dispatchDepartmentIdentifier=null)
        {
            // The node must not be null, because node.SiteId is read here before the core method's
            // null check.
            return GetNodeUrl(node.SiteId, node, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// Runs synchronously despite its name. Link nodes resolve their LinkUrl, and other nodes
        /// resolve their route under the application root "~/" through the static
        /// PathHelper.GetContentUrlAsync.
        /// </summary>
        public String GetNodeUrlAsync(Node node, Boolean nginx = true)
        {
            var nodeUrl = node.NodeType == NodeType.Link
                ? PathHelper.GetContentUrlAsync(node.LinkUrl)
                : PathHelper.GetContentUrlAsync("~/" + node.NodeRouteUrl);
            if (!nodeUrl.Contains("://") && !nodeUrl.ToLower().Trim().StartsWith("mailto:"))
            {
                // Always null, so this method never adds a department segment to the absolute URL.
                String identifier = null;
                var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
                // Loads the node's own site and passes the nginx flag through to SiteHelper, with
                // the default site supplied lazily as a method group.
                nodeUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, nginx,
                    nodeUrl, false, identifier);
            }
            return nodeUrl;
        }

        public String NodeNameUrlByDictionary(Node node)
        {
            // Builds a URL path from node names rather than identifiers. An example is traced in
            // GetNodeNameUrl.
            return GetNodeNameUrl(node);
        }

        /// <summary>
        /// Produces an absolute URL only when node.Site is loaded and enabled. Otherwise the
        /// relative URL from GetNodeUrl is returned.
        /// </summary>
        public String NodeUrlAbsoluteUrl(Node node, Func<Site> defaultSiteFunc, String dispatchDepartmentIdentifier =null)
        {
            var nodeUrl = GetNodeUrl(node.SiteId, node, dispatchDepartmentIdentifier);

            if (node.Site != null && node.Site.Enable )
            {
                nodeUrl = SiteHelper.GetAbsoluteUrl(node.Site, defaultSiteFunc, nodeUrl, false);
            }

            return nodeUrl;
        }

        /// <summary>
        /// A null node yields an empty string, but that empty string still goes through
        /// GetCatalogDomainContentUrl when enableCatalogDomain is true.
        /// </summary>
        public String NodeUrl(Node node, Boolean enableCatalogDomain = true)
        {
            var nodeUrl = String.Empty;

            if (node != null)
            {
                nodeUrl = node.NodeType == NodeType.Link
                    ? pathHelper.GetContentUrl(node.LinkUrl)
                    : pathHelper.GetContentUrl("~/" + node.NodeRouteUrl);
            }

            // Callers that add the catalog path themselves, such as NodeUrlAbsoluteUrl(Node,
            // SiteService), pass false so the prefix is not added twice.
            if(enableCatalogDomain)
                nodeUrl = pathHelper.GetCatalogDomainContentUrl(nodeUrl);

            return nodeUrl;
        }

        public String NodeUrl(String identifier, Int32 siteId)
        {
            var nodeUrl = String.Empty;
            // Only null short-circuits. An empty identifier is still looked up, and NodeUrl(Node)
            // handles a missing node.
            if (identifier == null)
            {
                return nodeUrl;
            }

            var node = nodeService.GetNodeByIdentifier(identifier, siteId);
            return NodeUrl(node);
        }

        /// <summary>
        /// Link nodes get their resolved link without any domain. Other nodes get a domain only
        /// when their Site is loaded and enabled.
        /// </summary>
        public String NodeUrlAbsoluteUrl(Node node, SiteService siteService)
        {
            var nodeUrl = String.Empty;

            if (node == null)
            {
                return nodeUrl;
            }

            if (node.NodeType == NodeType.Link)
            {
                nodeUrl = pathHelper.GetContentUrl(node.LinkUrl);
            }
            else
            {
                // Catalog domain is turned off here because the catalog path is prepended
                // explicitly below.
                nodeUrl = NodeUrl(node, false);

                if (node.Site != null && node.Site.Enable)
                {
                    // Host is the site's subdomain joined to the default domain. Both are fetched
                    // with true as their argument.
                    var domain = node.Site.GetSubdomain(true) + SiteHelper.GetDefaultDomain(true);

                    // Site 1 is excluded. For example, with subdomain "news", the result becomes
                    // the default site URL + "/news/" + nodeUrl.
                    if (node.Site.EnableCatalogDomain && node.SiteId != 1)
                        nodeUrl = SiteHelper.GetDefaultSiteUrl(siteService.GetSiteByDefaultSiteId) + "/" + node.Site.Subdomain + "/" + nodeUrl;

                    // The scheme comes from the foreground setting in SiteConfig.
                    nodeUrl = SiteHelper.GetAbsoluteUrl(SiteConfig.Instance.GetForegroundScheme(), domain, nodeUrl);
                }
            }

            return nodeUrl;
        }
                
        #endregion

        #region 内容页相关URL
        public String ContentUrl(IContent model)
        {
            // Same-site content: a non-blank LinkUrl wins, and otherwise the content route is
            // resolved.
            if(model.BelongSiteId == SiteContext.Current.SiteId)
            {
                // 本站
                if (String.IsNullOrWhiteSpace(model.LinkUrl))
                {
                    return pathHelper.GetContentUrl(model.ContentRouteUrl);
                }

                return pathHelper.GetContentUrl(model.LinkUrl);
            }

            // Content from another site: reference routes (containing "__") stay relative. Other
            // routes are resolved against the owning site, which is passed to GetContentUrl with
            // true.
            if (model.BelongSiteId.HasValue && model.BelongSiteId != SiteContext.Current.SiteId)
            {
                if (String.IsNullOrWhiteSpace(model.LinkUrl))
                {
                    if (model.ContentRouteUrl.Contains(ReferenceNodeRouteSeparator))
                    {
                        return pathHelper.GetContentUrl(model.ContentRouteUrl);
                    }

                    var site = siteLogic.GetEntity(s => s.SiteId == model.BelongSiteId.Value);
                    return pathHelper.GetContentUrl(model.ContentRouteUrl, null, true, site);
                }

                return pathHelper.GetContentUrl(model.LinkUrl);
            }

            // Reached only when BelongSiteId is null, because both earlier branches need it to
            // match or to have a value.
            var url = pathHelper.GetContentUrl(String.IsNullOrWhiteSpace(model.LinkUrl) ? model.ContentRouteUrl : model.LinkUrl);

            return url;
        }

        /// <summary>
        /// The node is read only when the URL is relative, but it must then be non-null because
        /// DispatchDepartmentEnabled is read from it.
        /// </summary>
        public String ContentUrlAsyncPlus(IContent model, Node node, Site site,String prefix="")
        {
            // Starts from the static ContentRouteUrlHelper result for the content.
            var nodeUrl = ContentRouteUrlHelper.ContentUrlAsync(model);
            // The department is looked up only when the content has a DepartmentId. Its identifier
            // is then used both for site URL replacement and for the absolute URL.
            var department = model.DepartmentId.HasValue
                ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == model.DepartmentId.Value)
                : null;
            nodeUrl = pathHelper.ReplaceSiteUrl(nodeUrl,false,department?.Identifier);

            if (!nodeUrl.Contains("://") && !nodeUrl.ToLower().Trim().StartsWith("mailto:"))
            {
                if (!String.IsNullOrEmpty(prefix))
                {
                    // Replaces every occurrence of the route. For example, prefix "topic" and
                    // route "news/12.html" give "topic__news/12.html".
                    nodeUrl = nodeUrl.Replace(model.ContentRouteUrl,
                        prefix + ReferenceNodeRouteSeparator + model.ContentRouteUrl);
                }

                String identifier = null;
                // A department segment is used only when the node allows dispatch and the
                // department belongs to the node's site. Otherwise identifier stays null.
                if (node.DispatchDepartmentEnabled
                    && model.DepartmentId.HasValue
                    && department?.SiteId == node.SiteId)
                {
                    identifier = department?.Identifier;
                }

                // Made absolute against the given site, with the default site as fallback.
                nodeUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, nodeUrl, false, identifier);
            }
            return nodeUrl;
        }

        /// <summary>
        /// Uses IsNullOrEmpty, unlike the other ContentUrl, so a whitespace LinkUrl counts as a
        /// link here. Only route URLs receive the dispatch department identifier.
        /// </summary>
        public String ContentUrl(IContent model,String dispatchDepartmentIdentifier=null)
        {
            return String.IsNullOrEmpty(model.LinkUrl)
                ? pathHelper.GetContentUrl(model.ContentRouteUrl, dispatchDepartmentIdentifier)
                : pathHelper.GetContentUrl(model.LinkUrl);
        }

        #endregion

        #region 专题相关URL
        public String SpecialUrl(String identifier)
        {
            // When no special matches the identifier, SpecialUrl(Special) receives null and
            // returns an empty string.
            var special = specialService.GetEntity(c => c.Identifier == identifier);
            return this.SpecialUrl(special);
        }

        public String SpecialUrl(Special special)
        {
            if (special != null)
            {
                // Only Content and Link specials produce URLs. Any other SpecialType falls through
                // to an empty string.
                switch (special.SpecialType)
                {
                    case SpecialType.Content:
                        var specialRoutePrefix = BaseConfig<ContentManageConfig>.Instance.SpecialRoutePrefix;
                        // For example, prefix "special" and route "spring" give "/special/spring",
                        // which is then resolved by pathHelper.
                        var specialUrlPath = "/" + specialRoutePrefix + "/" + special.SpecialRouteUrl;
                        return pathHelper.GetContentUrl(specialUrlPath);
                    case SpecialType.Link:
                        return pathHelper.GetContentUrl(special.SpecialLink);
                }
            }
            return String.Empty;
        }
        public String SpecialSectionUrl(String identifier)
        {
            // A missing section gives an empty string through the null check below.
            var specialSection = specialSectionService.GetEntity(c => c.Identifier == identifier);
            return this.SpecialSectionUrl(specialSection);
        }

        public String SpecialSectionUrl(SpecialSection specialSection)
        {
            if (specialSection != null)
            {
                // Sections share the special route prefix from ContentManageConfig, so their URLs
                // sit under the same path as content specials.
                var specialRoutePrefix = BaseConfig<ContentManageConfig>.Instance.SpecialRoutePrefix;
                var specialUrlPath = "/" + specialRoutePrefix + "/" + specialSection.SpecialSectionRouteUrl;
                return pathHelper.GetContentUrl(specialUrlPath);
            }

            return String.Empty;
        }
        #endregion



        #region 解析栏目与模型的伪静态规则
        /// <summary>
        /// 解析栏目的列表页URL规则
        /// </summary>
        /// <param name="node">栏目</param>
        /// <param name="isCache">是否启用缓存(后台节点管理需要实时性)</param>
        /// <returns>解析后的路由规则</returns>
        /// <remarks>内容页内部链接请使用<see cref="AnalyzeContentPageRoute(DradeZo.Modules.ContentManage.Models.Node,System.Boolean)"/>方法</remarks>
        public String AnalyzeNodeRoute(Node node, Boolean isCache = true)
        {
            //如果为空则使用节点标识代替规则
            var nodeRoute = (String.IsNullOrEmpty(node.ListPageRouteRule)) ? node.Identifier : node.ListPageRouteRule;
            // The list-page rule falls back to the bare identifier. With isCache false, ancestors
            // are read from the database instead of the cache.
            return AnalyzeRoute(node, nodeRoute, RouteSourceType.NodeRoute, isCache);
        }
        /// <summary>
        /// Uses a preloaded node list to build nested identifiers instead of querying ancestors.
        /// The optional currentSite avoids a site lookup.
        /// </summary>
        public String AnalyzeNodeRoute(Node node, List<Node> nodeList, Site currentSite=null)
        {
            //如果为空则使用节点标识代替规则
            var nodeRoute = node.ListPageRouteRule;

            if (String.IsNullOrEmpty(node.ListPageRouteRule)) {
                nodeRoute = node.Identifier;
            }
            return AnalyzeRoute(node, nodeRoute,nodeList, RouteSourceType.NodeRoute, currentSite);

        }

        /// <summary>解析模型页内容URL规则</summary>
        /// <param name="node">栏目</param>
        /// <param name="isCache">是否启用缓存(后台节点管理需要实时性)</param>
        /// <returns>解析后的路由规则</returns>
        public String AnalyzeContentPageRoute(Node node, Boolean isCache = true)
        {
            //如果为空则使用节点标识代替规则
            var nodeRoute = (String.IsNullOrEmpty(node.ContentPageRouteRule)) ? node.Identifier : node.ContentPageRouteRule;
            // Same as the list-page variant but for content pages, so static mode appends ".html"
            // rather than "/".
            return AnalyzeRoute(node, nodeRoute, RouteSourceType.ContentRoute, isCache);
        }
        public String AnalyzeContentPageRoute(Node node, List<Node> nodeList, Site currentSite=null)
        {
            //如果为空则使用节点标识代替规则
            var nodeRoute = (String.IsNullOrEmpty(node.ContentPageRouteRule)) ? node.Identifier : node.ContentPageRouteRule;
            // List-based content-page variant, with the same fallback to the node identifier.
            return AnalyzeRoute(node, nodeRoute, nodeList, RouteSourceType.ContentRoute, currentSite);

        }
        #endregion

        #region 公开可访问URL



        /// <summary>
        /// Both the site and the node must be public. The site is checked first.
        /// </summary>
        public Boolean IsPublicRoute(Node node)
        {
            //检查信息
            if (!IsPublicSiteRoute(node))
                return false;
            if (!IsPublicNodeRoute(node))
                return false;

            return true;
        }

        public Boolean IsPublicSiteRoute(Node node)
        {
            return IsPublicSiteRoute(node.SiteId);
        }
        /// <summary>
        /// A site is public only if it exists, is enabled and allows front access. A missing site
        /// counts as not public.
        /// </summary>
        public Boolean IsPublicSiteRoute(Int32 siteId)
        {
            //检查信息
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);
            if (site == null || !site.Enable || !site.FrontEnable)
                return false;

            if (!String.IsNullOrEmpty(site.IPLimit))
            {
                // Any configured IP limit type other than None makes the site non-public, whatever
                // the visitor's address.
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(site.IPLimit);
                if (ipLimit.IPLimitType != IPLimitType.None)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Nodes are public only when open in both status and purview and not links. Any IP limit
        /// other than None also excludes them.
        /// </summary>
        public Boolean IsPublicNodeRoute(Node node)
        {
            //检查信息
            if (node.NodeStatus != NodeStatus.Open || node.PurviewType != PurviewType.Open ||
                node.NodeType == NodeType.Link)
                return false;

            if (!String.IsNullOrEmpty(node.IPLimit))
            {
                var ipLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(node.IPLimit);
                if (ipLimit.IPLimitType != IPLimitType.None)
                {
                    return false;
                }
            }

            return true;
        }
        #endregion


        /// <summary>
        /// Core node URL builder that the identifier and node overloads all reach. A null node
        /// gives an empty string.
        /// </summary>
        public String GetNodeUrl(Int32 siteId, Node node, String dispatchDepartmentIdentifier=null)
        {

            if (node != null)
            {
                // Loads the node's own site, which may differ from siteId, so the route resolves
                // against the correct site.
                var site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);

                var nodeUrl = String.Empty;
                nodeUrl = node.NodeType == NodeType.Link
                    ? pathHelper.GetContentUrl(node.LinkUrl)
                    : pathHelper.GetContentUrl("~/" + node.NodeRouteUrl,site:site);

                // The catalog-domain decision uses the siteId argument and the current request's
                // site, not the node's site. It returns early, letting GetCatalogDomainContentUrl
                // handle the department identifier.
                if (siteId != 1 && SiteContext.Current.EnableCatalogDomain)
                    return pathHelper.GetCatalogDomainContentUrl(nodeUrl,dispatchDepartmentIdentifier);

                // Prepends the department segment. For example, "/list/news" with "dept1" gives
                // "/dept1/list/news", and "news" gives "/dept1/news".
                if (dispatchDepartmentIdentifier != null)
                {
                    if (nodeUrl.StartsWith("/"))
                    {
                        nodeUrl = "/" + dispatchDepartmentIdentifier + nodeUrl;
                    }
                    else
                    {
                        nodeUrl = "/" + dispatchDepartmentIdentifier + "/" + nodeUrl;
                    }
                }
                return nodeUrl;
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// 获取栏目的名称Url
        /// </summary>
        private String GetNodeNameUrl(Node node)
        {
            if (node != null)
            {
                var siteId = node.SiteId;
                // Each route segment is treated as a node identifier in the node's site.
                var nodeIdentifierList = node.NodeRouteUrl.Split('/');
                return GetNodeNameUrl(nodeIdentifierList, siteId);
            }
            else
                return String.Empty;
        }

        /// <summary>
        /// Builds the path segment by segment. For example, "news/local" gives "/News/Local" when
        /// those are the node names. Empty segments are skipped, so "news/" gives "/News/" and
        /// keeps the slash added before the skipped last segment.
        /// </summary>
        private String GetNodeNameUrl(String[] nodeIdentifierList, Int32 siteId)
        {
            var nodeNameUrl = "/";
            for (var i = 0; i < nodeIdentifierList.Length; i++)
            {
                if (nodeIdentifierList[i] != String.Empty)
                {
                    if (i < nodeIdentifierList.Length - 1)
                    {
                        nodeNameUrl += GetNodeNameByNodeIdentifier(siteId, nodeIdentifierList[i]) + "/";
                    }
                    else
                    {
                        nodeNameUrl += GetNodeNameByNodeIdentifier(siteId, nodeIdentifierList[i]);
                    }
                }
            }

            return nodeNameUrl;
        }

        private String GetNodeNameByNodeIdentifier(Int32 siteId, String identifier)
        {
            // Resolves a single identifier to its display name within the site.
            return nodeService.GetNodeByIdentifier(identifier, siteId).NodeName;
        }

        #region 解析路由标签
        /// <summary>解析路由标签</summary>
        /// <param name="node">栏目</param>
        /// <param name="nodeRoute">栏目路由标签</param>
        /// <param name="type">类型</param>
        /// <param name="isCache">是否启用缓存(后台节点管理需要实时性)</param>
        /// <returns>解析后的路由规则</returns>
        private String AnalyzeRoute(Node node, String nodeRoute, RouteSourceType type, Boolean isCache = true)
        {
            // The nested identifier is the chain of identifiers from the root down to this node,
            // joined with "/".
            var children = new List<String>();
           
            var nestedIdentifierStr = String.Empty;

            if (nodeRoute.Contains("{NestedIdentifier}") || nodeRoute.Contains("{NestedIdentifier}"))
            {
                // Nested-set query for ancestors plus the node itself, ordered by Left so the root
                // comes first. For example, a(1,10) > b(2,5) > c(3,4) gives "a/b/c" for c.
                children = isCache
                    ? this.nodeLogic
                        .GetMany(c => c.SiteId == node.SiteId && c.Left <= node.Left && c.Right >= node.Right).OrderBy(x=>x.Left).Select(c => c.Identifier)
                        .ToList()
                    : nodeLogic.Repository
                        .DbSet.Where(c => c.SiteId == node.SiteId && c.Left <= node.Left && c.Right >= node.Right).OrderBy(x=>x.Left)
                        .Select(c => c.Identifier).ToList();
                if (children.Any())
                {
                    nestedIdentifierStr = Join("/", children.ToArray());
                }
            }
            //替换路由标签
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{NestedIdentifier}", nestedIdentifierStr);
            // Placeholders are replaced in order after {NestedIdentifier}. NodeId is formatted
            // with the invariant culture so the digits do not depend on the server locale.
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{Identifier}", node.Identifier);
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{NodeId}", node.NodeId.ToString(CultureInfo.InvariantCulture));

            // {Model} becomes the content mold's MoldType name whenever the node has a MoldId.
            if (node.MoldId != null)
            {
                var mold = contentMoldService.GetEntity(node.MoldId.Value);
                nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{Model}",mold.MoldType.ToString());
            }

            // Looks up the node's site for its static-generation flag. The pattern match treats a
            // missing site as not static.
            var site = siteLogic.GetEntity(n => n.SiteId == node.SiteId);
         
            // The suffix is added only when static HTML is enabled globally and in static mode,
            // the site generates static pages, and the node is public.
            if (staticHtmlHelper.Enable()
                && staticHtmlHelper.EnableStaticHtmlMode()
                && site is {IsStaticHtmlGeneration: true}
                && this.IsPublicRoute(node))
            {
                switch (type)
                {
                    // Home and node routes become directories, unless the node forbids static
                    // HTML. Content routes become files. For example, "news/{NodeId}" for node 12
                    // gives "news/12.html".
                    case RouteSourceType.HomeRoute:
                        nodeRoute = nodeRoute + "/";
                        break;
                    case RouteSourceType.NodeRoute:
                        if (!node.ForbiddenStaticHtml)
                        {
                            nodeRoute = nodeRoute + "/";
                        }

                        break;
                    case RouteSourceType.ContentRoute:
                        nodeRoute = nodeRoute + ".html";
                        break;
                }
            }

            return nodeRoute;
        }

        /// <summary>解析路由标签</summary>
        /// <param name="node">栏目</param>
        /// <param name="nodeRoute">栏目路由标签</param>
        /// <param name="type">类型</param>
        /// <returns>解析后的路由规则</returns>
        private String AnalyzeRoute(Node node, String nodeRoute,List<Node> nodeList, RouteSourceType type, Site currentSite)
        {
            var nestedIdentifierStr = String.Empty;

            if (nodeRoute.Contains("{NestedIdentifier}") || nodeRoute.Contains("{NestedIdentifier}"))
            {
                // The nested directory is computed from the supplied list rather than a database
                // query.
                nestedIdentifierStr = nodeService.GetNodeLevelDirectory(nodeList, node);
            }

            //替换路由标签
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{NestedIdentifier}", nestedIdentifierStr);
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{Identifier}", node.Identifier);
            nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{NodeId}", node.NodeId.ToString(CultureInfo.InvariantCulture));

            // Only a positive MoldId with an existing mold fills {Model}. Otherwise any {Model}
            // placeholder is left for ParseRouteRule's later callers to see.
            if (node.MoldId != null && node.MoldId > 0)
            {
                var mold = contentMoldService.GetEntity(x => x.MoldId == node.MoldId.Value);

                if (mold != null)
                {
                    nodeRoute = ContentRouteUrlHelper.ParseRouteRule(nodeRoute, "{Model}", mold.MoldType.ToString());
                }
            }

            // The site is loaded only when the caller did not supply one.
            if (currentSite == null)
            {
                currentSite = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            }

            // If no site can be found, no static suffix is added and the route is returned as
            // parsed.
            if (currentSite != null)
            {
                if (staticHtmlHelper.Enable()
                    && staticHtmlHelper.EnableStaticHtmlMode()
                    && currentSite.IsStaticHtmlGeneration
                    && this.IsPublicRoute(node))
                {
                    // Uses the same suffix rules as the cached overload: "/" for home and node
                    // routes, unless static HTML is forbidden, and ".html" for content routes.
                    switch (type)
                    {
                        case RouteSourceType.HomeRoute:
                            nodeRoute = nodeRoute + "/";
                            break;
                        case RouteSourceType.NodeRoute:
                            if (!node.ForbiddenStaticHtml)
                            {
                                nodeRoute = nodeRoute + "/";
                            }
                            break;
                        case RouteSourceType.ContentRoute:
                            nodeRoute = nodeRoute + ".html";
                            break;
                    }
                }
            }
            return nodeRoute;
        }
        #endregion
    }
}
