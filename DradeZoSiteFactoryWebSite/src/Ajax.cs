using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 前台的 Ajax 请求（~/Ajax.aspx，由 AjaxPageHandlerFactory 交给本类）：启用了 Ajax 的标签在页面中输出占位，
    /// 再以 POST 送来标签（labelbody）、当前页（currentpage）和分页地址（pagename），这里返回标签解析的 HTML。
    /// </summary>
    public class Ajax : IHttpHandler
    {
        /// <summary>
        /// 每个请求一个实例
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        /// <summary>
        /// 解析送来的标签并输出
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            HttpRequest request = context.Request;
            var templateInfo = new TemplateInfo
            {
                TemplateContent = request.Form["labelbody"],
                QueryList = request.QueryString,
                PageName = request.Form["pagename"],
                RootPath = request.PhysicalApplicationPath,
                CurrentPage = DataConverter.CLng(request.Form["currentpage"], 1),
                IsDynamicPage = true
            };
            context.Response.ContentType = "text/html";
            context.Response.Write(TemplateTransform.GetHtml(templateInfo, true));
        }
    }
}
