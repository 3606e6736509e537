using System;
using System.IO;
using DradeZo.Foundation.Power;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台控制器：页面由站点模板（Views/Templates/{模板路径}）呈现；手机、平板访问时优先用同名的 .Phone、.Pad 模板
    /// </summary>
    public abstract class FrontController : Controller
    {
        /// <summary>
        /// 站点模板的根目录（虚拟路径）
        /// </summary>
        public const string TemplateRoot = "~/Views/Templates/";

        /// <summary>
        /// 用站点模板呈现
        /// </summary>
        protected ViewResult TemplateView(string templatePath, object model = null, bool phoneViewEnabled = false, bool padViewEnabled = false)
        {
            var path = TemplateRoot + (templatePath ?? string.Empty).TrimStart('~', '/');
            var device = DeviceOf(Request.Headers["User-Agent"].ToString());
            if (((device == "Phone" && phoneViewEnabled) || (device == "Pad" && padViewEnabled)) && path.EndsWith(".cshtml", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(0, path.Length - ".cshtml".Length) + "." + device + ".cshtml";
            }
            return View(path, model);
        }

        /// <summary>
        /// 当前请求的前台模板帮助（不呈现视图的上下文，HtmlHelper 绑定到控制器的 ViewData）
        /// </summary>
        protected PowerHelper GetPowerHelper()
        {
            var viewContext = new ViewContext(ControllerContext, new FakeView(null), ViewData, TempData, TextWriter.Null, new HtmlHelperOptions());
            var htmlHelper = HttpContext.RequestServices.GetRequiredService<IHtmlHelper>();
            (htmlHelper as IViewContextAware)?.Contextualize(viewContext);
            return new PowerHelper(viewContext, htmlHelper, Url);
        }

        /// <summary>
        /// 不在服务器端缓存此页面
        /// </summary>
        protected void SetNoServerCaching()
        {
            Response.Headers["Cache-Control"] = "no-cache, no-store";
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
