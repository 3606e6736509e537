using System.Linq;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 不依赖当前请求的管理后台地址：/Admin/{区域}/{控制器}/{操作}?路由值
    /// </summary>
    public static class UrlHelperExtension
    {
        public static string AdminAction(string action, string controller, string area, object routeValues = null)
        {
            var values = new RouteValueDictionary(routeValues);
            var query = string.Join("&", values.Where(v => v.Value != null).Select(v => System.Uri.EscapeDataString(v.Key) + "=" + System.Uri.EscapeDataString(v.Value.ToString())));
            return "/" + UrlHelperExtensions.AdminPrefix + "/" + area + "/" + controller + "/" + action + (query.Length > 0 ? "?" + query : string.Empty);
        }
    }
}
