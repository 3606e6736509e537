/*
 * Reads request parameters with fallbacks: Get looks in the query string, then the form, then the
 * route values, and the typed Get converts that text. Empty strings count as missing throughout,
 * so a blank query value falls through to the form and then to the route.
 */
using System;
using System.ComponentModel;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 请求参数的读取
    /// </summary>
    public static class HttpRequestBaseExtension
    {
        /// <summary>
        /// 查询字符串参数；没有时为 defaultValue
        /// </summary>
        public static string Query(this HttpRequest request, string key, string defaultValue = null)
        {
            // A null request gives a null value, which returns defaultValue.
            var value = request?.Query[key].ToString();
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// 表单字段（多个值以逗号连接）；没有时为 null
        /// </summary>
        public static string Get(this IFormCollection form, string key)
        {
            var value = form[key];
            // StringValues.ToString joins several values with commas, so a=1&a=2 gives "1,2".
            return value.Count == 0 ? null : value.ToString();
        }

        /// <summary>
        /// 参数：依次取查询字符串、表单、路由值；没有时为 defaultValue
        /// </summary>
        public static string Get(this HttpRequest request, string key, string defaultValue = null)
        {
            if (request == null)
            {
                return defaultValue;
            }
            var value = request.Query[key].ToString();
            // The form is read only for form content types, because reading Form on any other body
            // throws.
            if (string.IsNullOrEmpty(value) && request.HasFormContentType)
            {
                value = request.Form[key].ToString();
            }
            if (string.IsNullOrEmpty(value))
            {
                value = request.RouteValues[key]?.ToString();
            }
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// 参数转为 T；没有或不能转换时为 T 的默认值
        /// </summary>
        public static T Get<T>(this HttpRequest request, string key)
        {
            var value = Get(request, key);
            if (string.IsNullOrEmpty(value))
            {
                return default;
            }
            try
            {
                // Converts with the invariant culture, so "1.5" parses the same under any culture;
                // a failed conversion is swallowed, and "abc" read as int gives 0.
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// 请求的完整地址
        /// </summary>
        public static Uri GetUri(this HttpRequest request)
        {
            // Joins the scheme, host, path base, path and query string into one address.
            return new Uri(request.Scheme + "://" + request.Host + request.PathBase + request.Path + request.QueryString);
        }

        /// <summary>
        /// 是否是 Ajax 请求
        /// </summary>
        public static bool IsAjaxRequest(this HttpRequest request)
        {
            // Only the exact header value XMLHttpRequest counts; a null request gives null, which
            // does not equal the string, so the result is false.
            return request?.Headers["X-Requested-With"].ToString() == "XMLHttpRequest";
        }
    }
}
