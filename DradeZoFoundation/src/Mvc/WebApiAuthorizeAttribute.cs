using System;
using DradeZo.Foundation.Power;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 接口调用授权：请求须带有效的访问令牌（Authorization: Bearer {令牌}，由 /token/ 发出），否则以 401 拒绝
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class WebApiAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        /// <summary>
        /// 令牌所属的数据交换接口Id，HttpContext.Items 键
        /// </summary>
        public const string InterfaceIdItemKey = "DradeZo.WebApi.DataExchangeInterfaceId";

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            var header = context.HttpContext.Request.Headers["Authorization"].ToString();
            var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
            var interfaceId = ApiTokenStore.Validate(token);
            if (interfaceId == null)
            {
                context.Result = new JsonResult(new WebApiResult { Code = 401, Message = "当前请求未授权！", ResultContent = new object() }) { StatusCode = 401 };
                return;
            }
            context.HttpContext.Items[InterfaceIdItemKey] = interfaceId.Value;
        }
    }
}
