/*
 * Authorization filter for controllers that stops every action of an unlicensed module with a 403
 * response. It resolves the module name, asks ModuleLicense about it, and on failure returns a
 * JSON or a plain-text body depending on how the request was made.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 只有模块已授权（<see cref="ModuleLicense"/>）时才执行控制器的操作，否则以授权提示拒绝请求
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public class LicensedModuleAttribute : Attribute, IAuthorizationFilter, IOrderedFilter
    {
        /// <summary>
        /// 未授权时的提示
        /// </summary>
        public const string UnlicensedMessage = "模块“{0}”未授权，不能使用。";

        public LicensedModuleAttribute()
        {
        }

        public LicensedModuleAttribute(string moduleName)
        {
            ModuleName = moduleName;
        }

        /// <summary>
        /// 模块名称；未指定时取请求的区域（Area）名
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 最先执行
        /// </summary>
        public int Order => int.MinValue;

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            // With no explicit name and no area route value, moduleName is null and the license
            // check fails.
            var moduleName = ModuleName ?? context.RouteData.Values["area"] as string;
            if (ModuleLicense.IsLicensed(moduleName))
            {
                return;
            }
            var message = string.Format(UnlicensedMessage, moduleName);
            var request = context.HttpContext.Request;
            // AJAX requests and clients that accept JSON get a JSON body with status and message;
            // all others get plain text, and both use status 403.
            var wantsJson = request.Headers["X-Requested-With"] == "XMLHttpRequest"
                || request.Headers["Accept"].ToString().Contains("application/json", StringComparison.OrdinalIgnoreCase);
            context.Result = wantsJson
                ? new JsonResult(new { Status = StatusCodes.Status403Forbidden, Message = message }) { StatusCode = StatusCodes.Status403Forbidden }
                : new ContentResult { StatusCode = StatusCodes.Status403Forbidden, Content = message, ContentType = "text/plain; charset=utf-8" };
        }
    }
}
