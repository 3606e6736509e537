using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 前台模板的帮助：列表的局部视图、Ajax 加载的局部内容、地址与分页
    /// </summary>
    public class PowerHelper
    {
        /// <summary>
        /// 发文部门标识在 HttpContext.Items 中的键
        /// </summary>
        public const string DispatchDepartmentIdentifierKey = "DispatchDepartmentIdentifier";

        public PowerHelper(ViewContext viewContext, IHtmlHelper htmlHelper, IUrlHelper urlHelper)
        {
            ViewContext = viewContext;
            HtmlHelper = htmlHelper;
            Url = new PowerUrlHelper(urlHelper);
        }

        public ViewContext ViewContext { get; }

        public IHtmlHelper HtmlHelper { get; }

        public PowerUrlHelper Url { get; }

        /// <summary>
        /// 当前请求的分页信息
        /// </summary>
        public PageModel PageModel => PagerHelper.GetPageModel();

        /// <summary>
        /// 当前请求所在的发文部门（部门目录访问时）
        /// </summary>
        public string DispatchDepartmentIdentifier => ViewContext?.HttpContext.Items[DispatchDepartmentIdentifierKey] as string;

        /// <summary>
        /// 以列表的每一项为模型呈现局部视图；list 为空时以 emptyModel 呈现一次（其 ViewData["IsEmpty"] 为 true）
        /// </summary>
        public IHtmlContent PartialForeach<T>(string separator, string partialViewName, Dictionary<string, object> parameters, IEnumerable<T> list, T emptyModel)
        {
            var builder = new HtmlContentBuilder();
            var any = false;
            foreach (var item in list ?? new List<T>())
            {
                if (any && !string.IsNullOrEmpty(separator))
                {
                    builder.AppendHtml(separator);
                }
                builder.AppendHtml(RenderPartial(partialViewName, item, parameters, false));
                any = true;
            }
            if (!any)
            {
                builder.AppendHtml(RenderPartial(partialViewName, emptyModel, parameters, true));
            }
            return builder;
        }

        private IHtmlContent RenderPartial(string partialViewName, object model, Dictionary<string, object> parameters, bool isEmpty)
        {
            var viewData = new ViewDataDictionary(HtmlHelper.ViewData) { Model = model };
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                viewData[parameter.Key] = parameter.Value;
            }
            viewData["IsEmpty"] = isEmpty;
            return HtmlHelper.PartialAsync(partialViewName, model, viewData).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 用 Ajax 从 url 加载局部视图的占位元素
        /// </summary>
        public IHtmlContent AjaxPartial(string partialViewName, object parameters, string url, AjaxOptions ajaxOptions, object htmlAttributes, int cacheMinutes = 0)
        {
            var tag = new TagBuilder("div");
            tag.MergeAttributes(new RouteValueDictionary(htmlAttributes ?? new object()));
            var options = ajaxOptions ?? new AjaxOptions();
            tag.Attributes["data-ajax"] = "true";
            tag.Attributes["data-ajax-url"] = url;
            tag.Attributes["data-ajax-method"] = options.HttpMethod;
            tag.Attributes["data-ajax-mode"] = options.InsertionMode;
            tag.Attributes["data-partial-name"] = partialViewName;
            if (!string.IsNullOrEmpty(options.UpdateTargetId))
            {
                tag.Attributes["data-ajax-update"] = options.UpdateTargetId;
            }
            if (!string.IsNullOrEmpty(options.LoadingElementId))
            {
                tag.Attributes["data-ajax-loading"] = options.LoadingElementId;
            }
            if (!string.IsNullOrEmpty(options.OnSuccess))
            {
                tag.Attributes["data-ajax-success"] = options.OnSuccess;
            }
            if (cacheMinutes > 0)
            {
                tag.Attributes["data-cache-minutes"] = cacheMinutes.ToString();
            }
            return tag;
        }
    }
}
