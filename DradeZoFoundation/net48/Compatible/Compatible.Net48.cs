/*
 * Gives ASP.NET MVC 5 code the same attribute and request helper calls as the ASP.NET Core build,
 * mapping each one onto System.Web members.
 */
using System;
using System.Web;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 控制器所属的区域（模块）。ASP.NET MVC 5 由区域的路由决定区域，这里只作标记
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class AreaAttribute : Attribute
    {
        public AreaAttribute(string areaName)
        {
            AreaName = areaName;
        }

        public string AreaName { get; }
    }

    /// <summary>
    /// 请求的读取，与 ASP.NET Core 版的写法相同
    /// </summary>
    public static class RequestExtensions
    {
        /// <summary>
        /// 查询字符串的值
        /// </summary>
        public static string Query(this HttpRequestBase request, string key)
        {
            return request.QueryString[key];
        }

        /// <summary>
        /// 查询字符串、表单、Cookie 或服务器变量中的值
        /// </summary>
        public static string Get(this HttpRequestBase request, string key)
        {
            // The HttpRequestBase indexer searches the query string, form, cookies and server
            // variables in that order. A null key returns null before the indexer is reached.
            return key == null ? null : request[key];
        }

        /// <summary>
        /// 请求的路由数据
        /// </summary>
        public static System.Web.Routing.RouteData GetRouteData(this HttpContext context)
        {
            return context.Request.RequestContext.RouteData;
        }

        /// <summary>
        /// 请求的协议（http、https）
        /// </summary>
        public static string GetScheme(this HttpRequestBase request)
        {
            // A request without a Url falls back to "http".
            return request.Url?.Scheme ?? "http";
        }
    }
}
