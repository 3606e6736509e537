/*
 * Extension methods on PowerUrlHelper that build node, content and special-page URLs for views.
 * Each method resolves ContentRouteUrlHelperExtend from the current request's service provider and
 * hands the URL building to it, so these helpers only work inside a request whose services include
 * that type. The id-based NodeUrl first loads the Node through NodeService. The absolute-URL
 * variant also resolves SiteService and passes its default-site lookup along.
 */
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Business
{
    public static class PowerUrlHelperExtension
    {
        /// <summary>
        /// Loads the node by matching NodeId through NodeService, then builds the URL from the
        /// loaded entity. The optional department identifier is passed through unchanged.
        /// </summary>
        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, int id, string dispatchDepartmentIdentifier = null)
        {
            var node = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<NodeService>().GetEntity(c => c.NodeId == id);
            var routeUrlHelper = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.GetNodeUrl(node, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// Takes an already loaded node, so no NodeService lookup happens here.
        /// </summary>
        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, Node node, string dispatchDepartmentIdentifier = null)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.GetNodeUrl(node, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// The string identifier is handed to ContentRouteUrlHelperExtend as is, and the node is
        /// resolved there rather than in this method.
        /// </summary>
        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, string identifier, string dispatchDepartmentIdentifier = null)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.GetNodeUrl(identifier, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// Site-scoped lookup by identifier. No department identifier is supplied: the third
        /// argument is always null.
        /// </summary>
        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, string identifier, int siteId)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.GetNodeUrl(identifier, siteId, null);
        }

        /// <summary>
        /// SiteService.GetSiteByDefaultSiteId is passed as a method group, so the route helper
        /// receives the default-site lookup itself rather than a site resolved here.
        /// </summary>
        public static string NodeUrlAbsoluteUrl(this PowerUrlHelper powerUrlHelper, Node node, string dispatchDepartmentIdentifier = null)
        {
            var siteService = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<SiteService>()!;
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.NodeUrlAbsoluteUrl(node, siteService.GetSiteByDefaultSiteId, dispatchDepartmentIdentifier);
        }

        /// <summary>
        /// The URL is built from the content model alone.
        /// </summary>
        public static string ContentUrl(this PowerUrlHelper powerUrlHelper, int id, IContent model)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.ContentUrl(model);
        }

        public static string ContentUrl(this PowerUrlHelper powerUrlHelper, Node node, IContent model)
        {
            var routeUrlHelper = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.ContentUrl(model);
        }

        /// <summary>
        /// Special page and special section URLs are both resolved from a string identifier by the
        /// route helper.
        /// </summary>
        public static string SpecialUrl(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.SpecialUrl(identifier);
        }

        public static string SpecialSectionUrl(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            var routeUrlHelper = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return routeUrlHelper.SpecialSectionUrl(identifier);
        }
    }
}
