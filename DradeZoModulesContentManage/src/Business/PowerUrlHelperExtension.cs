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
        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, int id, string dispatchDepartmentIdentifier = null)
        {
            var node = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<NodeService>().GetEntity(c => c.NodeId == id);
            var r = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.GetNodeUrl(node, dispatchDepartmentIdentifier);
        }

        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, Node node, string dispatchDepartmentIdentifier = null)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.GetNodeUrl(node, dispatchDepartmentIdentifier);
        }

        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, string identifier, string dispatchDepartmentIdentifier = null)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.GetNodeUrl(identifier, dispatchDepartmentIdentifier);
        }

        public static string NodeUrl(this PowerUrlHelper powerUrlHelper, string identifier, int siteId)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.GetNodeUrl(identifier, siteId, null);
        }

        public static string NodeUrlAbsoluteUrl(this PowerUrlHelper powerUrlHelper, Node node, string dispatchDepartmentIdentifier = null)
        {
            var siteService = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<SiteService>()!;
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.NodeUrlAbsoluteUrl(node, siteService.GetSiteByDefaultSiteId, dispatchDepartmentIdentifier);
        }

        public static string ContentUrl(this PowerUrlHelper powerUrlHelper, int id, IContent model)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.ContentUrl(model);
        }

        public static string ContentUrl(this PowerUrlHelper powerUrlHelper, Node node, IContent model)
        {
            var r = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.ContentUrl(model);
        }

        public static string SpecialUrl(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.SpecialUrl(identifier);
        }

        public static string SpecialSectionUrl(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            var r = powerUrlHelper.UrlHelper.ActionContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            return r.SpecialSectionUrl(identifier);
        }
    }
}
