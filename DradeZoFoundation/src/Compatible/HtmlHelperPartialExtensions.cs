/*
 * Renders a partial view synchronously and returns its whole output as one finished HTML string.
 */
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 局部视图呈现为 HTML 字符串（其 ToString 即 HTML）
    /// </summary>
    public static class HtmlHelperPartialExtensions
    {
        public static IHtmlContent PartialString(this IHtmlHelper htmlHelper, string partialViewName, object model, ViewDataDictionary viewData)
        {
            // Blocks on the async render, so the calling thread waits until the partial has
            // finished.
            var content = htmlHelper.PartialAsync(partialViewName, model, viewData).GetAwaiter().GetResult();
            using var writer = new StringWriter();
            // Model values inside the partial are encoded by HtmlEncoder.Default here, and
            // HtmlString keeps the result from being encoded a second time.
            content.WriteTo(writer, HtmlEncoder.Default);
            return new HtmlString(writer.ToString());
        }
    }
}
