using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台控制器（.NET Framework 版）：页面由站点模板（Views/Templates/{模板路径}）呈现；手机、平板访问时优先用同名的
    /// .Phone、.Pad 模板
    /// </summary>
    public abstract class FrontController : Controller
    {
        /// <summary>
        /// 站点模板的根目录（虚拟路径）
        /// </summary>
        public const string TemplateRoot = "~/Views/Templates/";

        /// <summary>
        /// 用站点模板呈现；有手机或平板模板且访问的是该设备时用它
        /// </summary>
        protected ViewResult TemplateView(string templatePath, object model = null, bool phoneViewEnabled = false, bool padViewEnabled = false)
        {
            string path = TemplateRoot + (templatePath ?? string.Empty).TrimStart('~', '/');
            string device = DeviceOf(Request.UserAgent ?? string.Empty);
            if ((device == "Phone" && phoneViewEnabled || device == "Pad" && padViewEnabled) && path.EndsWith(".cshtml", StringComparison.OrdinalIgnoreCase))
            {
                string devicePath = path.Substring(0, path.Length - ".cshtml".Length) + "." + device + ".cshtml";
                if (ViewEngines.Engines.FindView(ControllerContext, devicePath, null).View != null)
                {
                    path = devicePath;
                }
            }
            return View(path, model);
        }

        /// <summary>
        /// 枚举的下拉项，文字为 [Display(Name)]
        /// </summary>
        protected IEnumerable<SelectListItem> GetEnumSelectList(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>().Select(v => (int)v).Distinct().Select(v => new SelectListItem
            {
                Value = v.ToString(),
                Text = enumType.GetField(Enum.GetName(enumType, v)).GetCustomAttribute<DisplayAttribute>()?.Name ?? Enum.GetName(enumType, v)
            }).ToList();
        }

        /// <summary>
        /// 只留本站的地址（以 / 开头的站内路径或主机相同的地址），其他的为空，以防转到别的站点
        /// </summary>
        protected string CheckUrlDomain(string returnUrl)
        {
            if (string.IsNullOrWhiteSpace(returnUrl))
            {
                return string.Empty;
            }
            if (returnUrl.StartsWith("/", StringComparison.Ordinal) && !returnUrl.StartsWith("//", StringComparison.Ordinal) && !returnUrl.StartsWith("/\\", StringComparison.Ordinal))
            {
                return returnUrl;
            }
            return Uri.TryCreate(returnUrl, UriKind.Absolute, out Uri uri) && string.Equals(uri.Authority, Request.Url?.Authority, StringComparison.OrdinalIgnoreCase)
                ? returnUrl
                : string.Empty;
        }

        protected ActionResult NotFound()
        {
            return HttpNotFound();
        }

        /// <summary>
        /// 异步操作 await 之后的部分也在本请求的 HttpContext 中执行：Mono 的 HttpContext.Current 存于调用上下文的“c”中，
        /// 放入逻辑调用上下文后它随执行上下文流到 await 之后的部分
        /// </summary>
        protected override IAsyncResult BeginExecute(RequestContext requestContext, AsyncCallback callback, object state)
        {
            System.Web.HttpContext http = System.Web.HttpContext.Current;
            CallContext.LogicalSetData("c", http);
            try
            {
                return base.BeginExecute(requestContext, callback, state);
            }
            finally
            {
                // Back to the request's own (illogical) slot, which LogicalSetData emptied.
                System.Web.HttpContext.Current = http;
            }
        }

        private static string DeviceOf(string userAgent)
        {
            if (userAgent.IndexOf("iPad", StringComparison.OrdinalIgnoreCase) >= 0 || userAgent.IndexOf("Tablet", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return "Pad";
            }
            return userAgent.IndexOf("Mobile", StringComparison.OrdinalIgnoreCase) >= 0 ? "Phone" : "Pc";
        }
    }
}
