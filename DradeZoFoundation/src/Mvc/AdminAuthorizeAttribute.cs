/*
 * Checks every admin request against purview claims of the form "module/controller/operation".
 * OnAuthorization first returns 401 for a user who is not signed in. It then lets a SuperAdmin, or
 * an action marked AllowAnyRole, through without further checks. Otherwise it builds the three
 * parts from the attribute's properties, falling back to the route's area, controller and action.
 * It passes them to HasPurview and sets a plain-text 403 result when no claim matches. HasPurview
 * is public and static, so other code can apply the same claim matching outside the filter.
 */
using System;
using System.Linq;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理员操作授权：须有已登录的管理员；超级管理员都可执行，其他管理员须有 "模块/控制器/操作" 的权限
    /// （"*" 表示任意）。未指定的部分取请求的区域、控制器和操作名；控制器名 "TController" 表示请求的控制器。
    /// 标记了 <see cref="AllowAnyRoleAttribute"/> 的操作只要求已登录。
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AdminAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        /// <summary>
        /// 超级管理员的角色声明值
        /// </summary>
        public const string SuperAdminRole = "SuperAdmin";

        /// <summary>
        /// 权限声明的类型，值为 "模块/控制器/操作"
        /// </summary>
        public const string PurviewClaimType = "Purview";

        /// <summary>
        /// 没有权限时的提示
        /// </summary>
        public const string NoPurviewMessage = "您没有执行此操作的权限。";

        public AdminAuthorizeAttribute()
        {
        }

        public AdminAuthorizeAttribute(string operationName)
        {
            OperationName = operationName;
        }

        public AdminAuthorizeAttribute(string controllerName, string operationName)
        {
            ControllerName = controllerName;
            OperationName = operationName;
        }

        public AdminAuthorizeAttribute(string moduleName, string controllerName, string operationName)
        {
            ModuleName = moduleName;
            ControllerName = controllerName;
            OperationName = operationName;
        }

        public AdminAuthorizeAttribute(string moduleName, string controllerName, string operationName, string description)
            : this(moduleName, controllerName, operationName)
        {
            Description = description;
        }

        public string ModuleName { get; set; }

        public string ControllerName { get; set; }

        public string OperationName { get; set; }

        /// <summary>
        /// 以此控制器名代替 "TController"
        /// </summary>
        public string TController { get; set; }

        /// <summary>
        /// 权限所属的类型
        /// </summary>
        public Type PurviewType { get; set; }

        public string Description { get; set; }

        public virtual void OnAuthorization(AuthorizationFilterContext context)
        {
            var user = context.HttpContext.User;
            // Setting context.Result short-circuits the pipeline, so the action never runs for an
            // anonymous user.
            if (user?.Identity == null || !user.Identity.IsAuthenticated)
            {
                context.Result = new UnauthorizedResult();
                return;
            }
            if (user.IsInRole(SuperAdminRole))
            {
                return;
            }
            // The AllowAnyRole check only looks at controller actions, and it searches inherited
            // declarations too; such actions need a signed-in user but no purview.
            if (context.ActionDescriptor is ControllerActionDescriptor action && action.MethodInfo.IsDefined(typeof(AllowAnyRoleAttribute), true))
            {
                return;
            }
            var values = context.RouteData.Values;
            // A null module means the request has no area; it can then only match a claim whose
            // module segment is "*".
            var module = ModuleName ?? values["area"] as string;
            // ControllerName wins over TController, which wins over the route value. For example,
            // [AdminAuthorize("TController", "Delete")] on ArticleController resolves to
            // controller "Article" below.
            var controller = ControllerName ?? TController ?? values["controller"] as string;
            if (controller == "TController")
            {
                controller = values["controller"] as string;
            }
            var operation = OperationName ?? values["action"] as string;
            if (!HasPurview(user, module, controller, operation))
            {
                context.Result = new ContentResult { StatusCode = StatusCodes.Status403Forbidden, Content = NoPurviewMessage, ContentType = "text/plain; charset=utf-8" };
            }
        }

        /// <summary>
        /// 管理员是否有 "模块/控制器/操作" 的权限；声明中的 "*" 匹配任意部分
        /// </summary>
        public static bool HasPurview(ClaimsPrincipal user, string module, string controller, string operation)
        {
            return user.FindAll(PurviewClaimType).Select(c => c.Value.Split('/')).Any(p => p.Length == 3
                && Matches(p[0], module) && Matches(p[1], controller) && Matches(p[2], operation));
        }

        private static bool Matches(string granted, string wanted)
        {
            // A "*" on either side matches, and all other comparisons ignore case. A null wanted
            // part matches only "*", because split segments are never null.
            return granted == "*" || wanted == "*" || string.Equals(granted, wanted, StringComparison.OrdinalIgnoreCase);
        }
    }
}
