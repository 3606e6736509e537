using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理后台的地址：/Admin/{区域}/{控制器}/{操作}
    /// </summary>
    public static class UrlHelperExtensions
    {
        public const string AdminPrefix = "Admin";

        public static string AdminAction(this IUrlHelper url, string action)
        {
            return AdminAction(url, action, null, null, false);
        }

        public static string AdminAction(this IUrlHelper url, string action, bool absolute)
        {
            return AdminAction(url, action, null, null, absolute);
        }

        public static string AdminAction(this IUrlHelper url, string action, object routeValues, bool absolute = false)
        {
            return AdminAction(url, action, null, routeValues, absolute);
        }

        public static string AdminAction(this IUrlHelper url, string action, string controller, object routeValues = null, bool absolute = false)
        {
            var values = new RouteValueDictionary(routeValues);
            var ambient = url.ActionContext.RouteData.Values;
            var area = values.TryGetValue("area", out var a) ? a : ambient["area"];
            values.Remove("area");
            values.Remove("Area");
            controller = controller ?? ambient["controller"] as string;
            var path = "/" + AdminPrefix + "/" + area + "/" + controller + "/" + action;
            var query = string.Join("&", System.Linq.Enumerable.Select(values, v => System.Uri.EscapeDataString(v.Key) + "=" + System.Uri.EscapeDataString(System.Convert.ToString(v.Value) ?? string.Empty)));
            var result = query.Length > 0 ? path + "?" + query : path;
            if (absolute)
            {
                var request = url.ActionContext.HttpContext.Request;
                result = request.Scheme + "://" + request.Host + result;
            }
            return result;
        }

        /// <summary>
        /// 指定区域（模块）、控制器的管理后台地址
        /// </summary>
        public static string AdminAction(this IUrlHelper url, string action, string controller, string area, object routeValues = null, bool absolute = false)
        {
            var values = new RouteValueDictionary(routeValues);
            if (area != null)
            {
                values["area"] = area;
            }
            return AdminAction(url, action, controller, values, absolute);
        }

        /// <summary>
        /// 指定区域（模块）、控制器的管理后台地址；newTab 时地址带 newTab=true，由后台在新标签页中打开
        /// </summary>
        public static string AdminAction(this IUrlHelper url, string action, string controller, string area, object routeValues, bool includeDomain, bool newTab)
        {
            var values = new RouteValueDictionary(routeValues);
            if (newTab)
            {
                values["newTab"] = true;
            }
            return AdminAction(url, action, controller, area, values, includeDomain);
        }

        /// <summary>
        /// 匿名对象的属性作为路由值
        /// </summary>
        public static RouteValueDictionary ToRouteValueDictionary(this object values)
        {
            return new RouteValueDictionary(values);
        }

        /// <summary>
        /// 当前请求下的管理后台地址（没有 IUrlHelper 时，如业务逻辑中）
        /// </summary>
        public static string AdminAction(this string action, object routeValues)
        {
            return AdminAction(action, null, null, routeValues, false);
        }

        /// <summary>
        /// 当前请求下指定区域、控制器的管理后台地址
        /// </summary>
        public static string AdminAction(this string action, string controller, string area, bool absolute)
        {
            return AdminAction(action, controller, area, null, absolute);
        }

        private static string AdminAction(string action, string controller, string area, object routeValues, bool absolute)
        {
            var httpContext = Compatible.HttpContextTemp.Current;
            var url = new UrlHelper(new ActionContext(httpContext, httpContext.GetRouteData(), new ActionDescriptor()));
            var values = new RouteValueDictionary(routeValues);
            if (area != null)
            {
                values["area"] = area;
            }
            return url.AdminAction(action, controller, values, absolute);
        }
    }
}
