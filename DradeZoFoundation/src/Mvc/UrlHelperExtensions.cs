using Microsoft.AspNetCore.Mvc;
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
    }
}
