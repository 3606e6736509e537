/*
 * Authorization filter that answers 404 when the site a request targets cannot be resolved or is
 * disabled. OnAuthorization lets requests whose URI cannot be read pass. Otherwise VerifyCore
 * takes the site id from the "SiteId" route value, or from the site of the node named by "nodeId",
 * and loads that site through SiteService. A false result replaces the action result with
 * NotFoundResult.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Services;
using System;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 跨站访问
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public sealed class PreventCrossSiteAttribute : ActionFilterAttribute, IAuthorizationFilter
    {
        /// <summary>
        /// 入口
        /// </summary>
        /// <param name="filterContext"></param>
        public void OnAuthorization(AuthorizationFilterContext filterContext)
        {
            // When GetUri yields null, the request passes unchecked, as the existing note says for
            // file uploads.
            if (filterContext.HttpContext.Request.GetUri() == null)
            {
                return;//上传文件
            }
            var hostName = filterContext.HttpContext.Request.Host.Host.ToLower();
            if (!VerifyCore(filterContext, hostName))
            {
                // Assigning Result short-circuits the pipeline, so the action never runs.
                filterContext.Result = new NotFoundResult();
            }
        }

        private static bool VerifyCore(AuthorizationFilterContext filterContext, string hostName)
        {
            int domainSiteId;
            // Route values arrive as object and are converted with Convert.ToInt32, so a
            // non-numeric value throws instead of returning false.
            var routeNodeId = filterContext.RouteData.Values["nodeId"];
            var routeSiteId = filterContext.RouteData.Values["SiteId"];
            if (routeSiteId == null)
            {
                // With neither route value present, there is no site to check, and the request is
                // rejected.
                if (routeNodeId == null)
                {
                    return false;
                }
                var nodeId = Convert.ToInt32(routeNodeId);
                // Ids of zero or below, such as nodeId=0, are rejected before any database lookup.
                if (nodeId < 1)
                {
                    return false;
                }

                var service = filterContext.HttpContext.RequestServices.GetService<NodeService>()!;
                // The node's own SiteId becomes the site to verify, and ids below 1 are rejected.
                domainSiteId = service.GetEntity(nodeId).SiteId;
                if (domainSiteId < 1)
                {
                    return false;
                }
            }
            else
            {
                // An explicit SiteId route value takes precedence over nodeId, and no range check
                // is applied to it here.
                domainSiteId = Convert.ToInt32(routeSiteId);
            }

            var siteService = filterContext.HttpContext.RequestServices.GetService<SiteService>()!;
            var site = siteService.GetEntity(domainSiteId);
            // A disabled site is rejected whatever the ids are.
            if (!site.Enable)
            {
                return false;
            }
            else if (site.SiteId == domainSiteId)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
