/*
 * Renders IHtmlContent to a string by writing it to a StringWriter with the default HTML encoder.
 * Null content gives null.
 */
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// IHtmlContent 转为字符串
    /// </summary>
    public static class HtmlContentExtensions
    {
        public static string ToHtmlString(this IHtmlContent content)
        {
            if (content == null)
            {
                return null;
            }
            using var writer = new StringWriter();
            content.WriteTo(writer, HtmlEncoder.Default);
            return writer.ToString();
        }
    }
}
