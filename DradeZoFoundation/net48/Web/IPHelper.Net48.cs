/*
 * Returns the client's IP address for the current ASP.NET request, preferring the X-Forwarded-For
 * header.
 */
using System.Web;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 客户端的 IP 地址（.NET Framework 版）
    /// </summary>
    public static class IPHelper
    {
        /// <summary>
        /// 请求的客户端地址：X-Forwarded-For 的第一个地址，没有时为连接的地址；请求之外为 127.0.0.1
        /// </summary>
        public static string GetClientIP()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return "127.0.0.1";
            }
            string forwarded = context.Request.Headers["X-Forwarded-For"];
            if (!string.IsNullOrWhiteSpace(forwarded))
            {
                return forwarded.Split(',')[0].Trim();
            }
            return context.Request.UserHostAddress ?? "127.0.0.1";
        }
    }
}
