using System;
using Microsoft.Extensions.Logging;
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

        protected AdminBaseController(ILogger logger = null)
        {
            Logger = logger;
        }

        protected ILogger Logger { get; }

        /// <summary>
        /// 模型的显示名称
        /// </summary>
        protected string ModelDisplayName => GetModelDisplayName();

        protected virtual string GetModelDisplayName()
        {
            return string.Empty;
        }

        protected string GetManagePageTitle(string displayName)
        {
            return displayName + "管理";
        }

        protected string GetCreatePageTitle(string displayName)
        {
            return "添加" + displayName;
        }

        protected string GetDetailsPageTitle(string displayName)
        {
            return "查看" + displayName;
        }

        protected string GetModifyPageTitle(string displayName)
        {
            return "修改" + displayName;
        }

        protected MessageResult CreateSuccessMessage(string displayName, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("添加" + displayName + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult ModifySuccessMessage(string displayName, string url = "", bool autoRedirect = true)
        {
            return SuccessMessage("修改" + displayName + "成功！", url, autoRedirect);
        }

        protected MessageResult SaveSuccessMessage(string displayName, string url = "", bool autoRedirect = true)
        {
            return SuccessMessage("保存" + displayName + "成功！", url, autoRedirect);
        }

        /// <param name="isNotShowReturnUrl">为 true 时不给出返回地址</param>
        protected MessageResult DeleteSuccessMessage(string displayName = null, string url = null, bool autoRedirect = true, bool isNotShowReturnUrl = false)
        {
            return SuccessMessage("删除" + (displayName ?? ModelDisplayName) + "成功！", isNotShowReturnUrl ? string.Empty : url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult BatchDeleteSuccessMessage(string displayName = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("批量删除" + (displayName ?? ModelDisplayName) + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult DeleteAllSuccessMessage(string displayName = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("删除全部" + (displayName ?? ModelDisplayName) + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult CopySuccessMessage(string displayName = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("复制" + (displayName ?? ModelDisplayName) + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult MoveSuccessMessage(string displayName = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("移动" + (displayName ?? ModelDisplayName) + "成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

        protected MessageResult SwapSiblingSuccessMessage(string displayName = null, string url = null, bool autoRedirect = true)
        {
            return SuccessMessage("调整" + (displayName ?? ModelDisplayName) + "顺序成功！", url ?? Url.AdminAction("Manage"), autoRedirect);
        }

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

        /// <param name="isNotShowReturnUrl">为 true 时不给出返回地址</param>
        protected MessageResult ErrorMessage(string message, string detailsMessage = "", string redirectUrl = "", bool autoRedirect = false, bool isNotShowReturnUrl = false)
        {
            return new MessageResult(MessageType.Error, message, detailsMessage, isNotShowReturnUrl ? string.Empty : redirectUrl, autoRedirect);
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

        protected ErrorResult Error(string message, string url = "")
        {
            return new ErrorResult(message, url);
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
            return MessageResult.ValidationError(ModelState);
        }

        protected JsonNetResult JsonNet(object data, JsonSerializerSettings settings = null)
        {
            return new JsonNetResult { Data = data, Settings = settings };
        }

        protected RedirectResult RedirectToAdminAction(string action, object routeValues = null)
        {
            return Redirect(Url.AdminAction(action, routeValues));
        }

        /// <summary>
        /// 转到指定区域（模块）、控制器的管理后台操作
        /// </summary>
        protected RedirectResult RedirectToAdminAction(string action, string controller, string area, object routeValues = null)
        {
            return Redirect(Url.AdminAction(action, controller, area, routeValues));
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
