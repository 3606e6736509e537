/*
 * An action filter that runs the authorization check before the action. A request is let through
 * when the admin is a super admin or when SiteManager.SiteAuthorize() returns anything other than
 * 网站管理员. Otherwise the filter sets an error result, which stops the action from running.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using System;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    ///     批量更新内容页属性是否有权限操作过滤器
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class BatchReplacementAuthorizeAttribute : ActionFilterAttribute
    {
        #region IAuthorizationFilter 成员

        /// <summary>
        ///     执行操作前进行访问授权
        /// </summary>
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            OnAuthorization(filterContext);
            base.OnActionExecuting(filterContext);
        }

        /// <summary>
        ///     访问授权
        /// </summary>
        public void OnAuthorization(ActionExecutingContext filterContext)
        {
            if (SiteContext.Current.Admin.IsSuperAdmin ||
                SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员)
                return;

            // A result already set by an earlier filter is kept. Only when there is none does the
            // ErrorResult become the response.
            filterContext.Result = filterContext.Result ?? new ErrorResult("当前请求未授权");
        }

        #endregion
    }
}
