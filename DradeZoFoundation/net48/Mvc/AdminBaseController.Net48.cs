/*
 * Base for admin MVC controllers. Every action requires the admin authorization filter. The
 * helpers wrap results as message, error-page, 404 or Json.NET responses, so derived controllers
 * return uniform feedback.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 后台控制器基类（.NET Framework 版）：只有登录的管理员可以访问（<see cref="AdminAuthorizeAttribute"/>），
    /// 操作的结果以提示返回（<see cref="MessageResult"/>）
    /// </summary>
    [AdminAuthorize]
    public abstract class AdminBaseController : Controller
    {
        protected virtual ActionResult SuccessMessage(string message = "操作成功！", string url = "", bool autoRedirect = true)
        {
            // Success messages redirect automatically by default; the error and warning helpers
            // below never do.
            return new MessageResult(MessageType.Success, message, string.Empty, url, autoRedirect);
        }

        protected virtual ActionResult ErrorMessage(string message, string detailsMessage = "", string url = "")
        {
            return new MessageResult(MessageType.Error, message, detailsMessage, url, false);
        }

        protected virtual ActionResult WarningMessage(string message, string detailsMessage = "", string url = "")
        {
            return new MessageResult(MessageType.Warning, message, detailsMessage, url, false);
        }

        /// <summary>
        /// 错误提示页
        /// </summary>
        protected virtual ActionResult Error(string message)
        {
            return new ErrorResult(message);
        }

        protected virtual ActionResult NotFound()
        {
            return HttpNotFound();
        }

        /// <summary>
        /// 用 Json.NET 写出
        /// </summary>
        protected virtual ActionResult JsonNet(object data)
        {
            return new JsonNetResult(data);
        }

        /// <summary>
        /// 表单验证失败的提示，列出每个错误
        /// </summary>
        protected virtual ActionResult ValidationErrorResult()
        {
            // Each model-state error becomes "key：message", using the exception message when the
            // error text is empty. For example, Name with "Required" gives "Name：Required". The
            // entries are joined with "；" into the details.
            var errors = ModelState.Where(s => s.Value.Errors.Count > 0)
                .SelectMany(s => s.Value.Errors.Select(e => s.Key + "：" + (string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage)));
            return ErrorMessage("提交的数据不正确！", string.Join("；", errors));
        }

        /// <summary>
        /// 类型的显示名称（[DisplayName]），没有时为类型名
        /// </summary>
        protected virtual string GetModelDisplayName(Type type)
        {
            // An attribute whose DisplayName is null also falls back to the type name.
            return type.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? type.Name;
        }
    }
}
