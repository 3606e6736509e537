using System;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 微信小程序会员授权：没有已登录的会员时返回 401
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class WeixinMiniProgramUserAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (WeixinMiniProgramContext.Current.User == null)
            {
                context.Result = new UnauthorizedResult();
            }
        }
    }
}
