/*
 * Renders the producer list page by running a configured template through the template engine and
 * writing the resulting HTML straight to the output, instead of rendering page controls. Render
 * fills a TemplateInfo from the request (query string, rebuilt page name, physical root and page
 * number), passes it to TemplateTransform.GetHtml, and writes the TemplateContent it gets back.
 * When no template path is set, it shows an error message that points back to Default.aspx.
 */
using System;
using System.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class ShowProducerList : DynamicPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string templatePath = TemplatePath;
            if (!string.IsNullOrEmpty(templatePath))
            {
                var templateInfo = new TemplateInfo();
                templateInfo.QueryList = Request.QueryString;
                templateInfo.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
                templateInfo.TemplateContent = Template.GetTemplateContent(templatePath);
                templateInfo.RootPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
                // The "page" query value is read as a long with 1 passed as the fallback, so a
                // request without it shows the first page.
                templateInfo.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1); // 当前为第1页
                templateInfo.PageType = PageType.List;
                // GetHtml works on the TemplateInfo it is given, and the next line reads the
                // output back from TemplateContent, so these two steps must stay in this order.
                TemplateTransform.GetHtml(templateInfo);
                writer.Write(templateInfo.TemplateContent);
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("Shop_ShowProducerList_NoSetTemplate"), "Default.aspx");
            }
        }
    }
}
