using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DradeZo.Foundation.Annotations;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理后台控制器基类：需要已登录且有权限的管理员（<see cref="AdminAuthorizeAttribute"/>），结果为提示信息或 JSON
    /// </summary>
    [AdminAuthorize]
    public abstract class AdminBaseController : Controller
    {
        /// <summary>
        /// 模块名（区域名）
        /// </summary>
        protected string AreaName => RouteData?.Values["area"] as string;

        /// <summary>
        /// 类型的显示名称：[DisplayName] 或类型名
        /// </summary>
        protected string GetModelDisplayName(Type type)
        {
            return type?.GetCustomAttribute<DisplayNameAttribute>(true)?.DisplayName ?? type?.Name;
        }

        protected MessageResult SuccessMessage(string message, string url = "", bool autoRedirect = true)
        {
            return new MessageResult(MessageType.Success, message, string.Empty, url, autoRedirect);
        }

        protected MessageResult WarningMessage(string message, string detailsMessage = "", string url = "", bool autoRedirect = false)
        {
            return new MessageResult(MessageType.Warning, message, detailsMessage, url, autoRedirect);
        }

        protected MessageResult ErrorMessage(string message, string detailsMessage = "", string redirectUrl = "", bool autoRedirect = false)
        {
            return new MessageResult(MessageType.Error, message, detailsMessage, redirectUrl, autoRedirect);
        }

        /// <summary>
        /// 成功或失败的提示，带详细说明，之后转到 url
        /// </summary>
        protected MessageResult Message(bool success, string message, string detailsMessage, string url)
        {
            return new MessageResult(success ? MessageType.Success : MessageType.Error, message, detailsMessage, url, success);
        }

        /// <summary>
        /// 由页面执行的脚本
        /// </summary>
        protected ContentResult JavaScript(string script)
        {
            return Content(script, "text/javascript; charset=utf-8");
        }

        protected ErrorResult Error(string message)
        {
            return new ErrorResult(message);
        }

        /// <summary>
        /// 提示后转到 url
        /// </summary>
        protected MessageResult Alert(string message, string url)
        {
            return new MessageResult(MessageType.Warning, message, string.Empty, url, true);
        }

        /// <summary>
        /// 模型验证失败：提示第一条错误
        /// </summary>
        protected MessageResult ValidationErrorResult()
        {
            var errors = ModelState.Values.SelectMany(v => v.Errors).Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage).Where(e => !string.IsNullOrEmpty(e)).ToList();
            return new MessageResult(MessageType.Error, errors.FirstOrDefault() ?? "提交的数据不正确。", string.Join("\n", errors), string.Empty, false);
        }

        protected JsonNetResult JsonNet(object data, JsonSerializerSettings settings = null)
        {
            return new JsonNetResult { Data = data, Settings = settings };
        }

        protected RedirectResult RedirectToAdminAction(string action, object routeValues = null)
        {
            return Redirect(Url.AdminAction(action, routeValues));
        }

        protected RedirectResult RedirectToAdminAction(string action, string controller, object routeValues)
        {
            return Redirect(Url.AdminAction(action, controller, routeValues));
        }

        protected RedirectResult RedirectToAdminAction<TController>(string action, object routeValues = null) where TController : Controller
        {
            var name = typeof(TController).Name;
            return Redirect(Url.AdminAction(action, name.EndsWith("Controller", StringComparison.Ordinal) ? name.Substring(0, name.Length - "Controller".Length) : name, routeValues));
        }

        /// <summary>
        /// 转到任意地址（含其他域名）
        /// </summary>
        protected RedirectResult RedirectNotCheckSameDomain(string url)
        {
            return Redirect(url);
        }

        /// <summary>
        /// 标记了 [DataChanged] 的操作执行后调用
        /// </summary>
        protected virtual void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
        }

        public override void OnActionExecuted(ActionExecutedContext context)
        {
            base.OnActionExecuted(context);
            if (context.Exception == null && context.ActionDescriptor is Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor action
                && action.MethodInfo.IsDefined(typeof(DataChangedAttribute), true))
            {
                OnDataChangedActionExecuted(context);
            }
        }
    }
}
