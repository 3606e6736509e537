/*
 * Renders the producer list page from a configured template. It fills a TemplateInfo with the
 * request's query string, rebuilt page name, template text, physical root and page number. It runs
 * that through TemplateTransform.GetHtml and writes the resulting content straight to the
 * response. When no template path is set, it writes an error message pointing back to Default.aspx
 * instead.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Templates;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class ShowProducerList : DynamicPage
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);


        }

        protected override void Render(HtmlTextWriter writer)
        {
            string path = TemplatePath;
            if (string.IsNullOrEmpty(path))
            {
                WriteErrMsg(GetGlobalDynamicPage("Shop_ShowProducerList_NoSetTemplate"), "Default.aspx");
            }
            else
            {
                var t = new TemplateInfo();
                //步骤1：设置模板的相关参数
                t.QueryList = Request.QueryString;
                t.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
                t.TemplateContent = Template.GetTemplateContent(path);
                t.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
                // The page query value becomes CurrentPage, with 1 passed as the default.
                t.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
                t.PageType = PageType.Shop_PublicPage;

                //步骤2：执行模板转换
                TemplateTransform.GetHtml(t);

                //步骤3：输出模板
                writer.Write(t.TemplateContent);
            }
        }

    }
}
