/*
 * Serves the Google map template as a UTF-8 XML response. The page-init hook resets the response
 * and sets its XML headers, and the template-info hook builds the TemplateInfo from the request
 * path, the query string and a fixed template file.
 */
using System;
using System.Text;
using System.Web;
using DradeZo.TemplateEngine.Model;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite
{
    public class GoogleMap : TemplatePage
    {

        public override void OnInitTemplatePage(EventArgs e)
        {
            // Clearing first drops any output already buffered, so the response holds only the
            // XML.
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "utf-8";
            Response.AddHeader("contenttype", "text/xml");
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("utf-8");
            Response.ContentType = "text/xml";
        }

        public override void OnInitTemplateInfo(EventArgs e)
        {
            // QueryList and CurrentPage both come from the query string, and the page number uses
            // 1 as the fallback passed to CLng.
            TemplateInfo templateinfo = new TemplateInfo
            {
                QueryList = this.Request.QueryString,
                //获取动态页的PageName 必须跟静态页保持一致
                PageName = RebuildPageName(this.Request.Url.LocalPath, Request.QueryString),
                TemplateContent = DradeZo.SiteFactory.Bll.Templates.Template.GetTemplateContent("/其他模板/Google地图模板.html"),
                RootPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath,
                CurrentPage = (DataConverter.CLng(Request.QueryString["page"], 1)),
                IsDynamicPage = true,
            };
            TemplateInfo = templateinfo;
        }

    }
}
