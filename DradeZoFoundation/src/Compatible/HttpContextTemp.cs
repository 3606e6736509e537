/*
 * Holds one static accessor that the host sets through Configure; Current stays null until then
 * and while no request is being handled.
 */
using Microsoft.AspNetCore.Http;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 当前请求（由宿主设置 IHttpContextAccessor）；请求之外为 null
    /// </summary>
    public static class HttpContextTemp
    {
        private static IHttpContextAccessor accessor;

        public static void Configure(IHttpContextAccessor httpContextAccessor)
        {
            accessor = httpContextAccessor;
        }

        public static HttpContext Current => accessor?.HttpContext;
    }
}
