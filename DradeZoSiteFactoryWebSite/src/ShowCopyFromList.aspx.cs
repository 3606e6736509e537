/*
 * Sets up the source list page from the template configured for this page's file name. The full
 * query string, the rebuilt page name and the requested page number are passed to the template
 * engine. When no template is configured, an error is written with a link to Default.aspx.
 */
using System;
using System.IO;
using System.Web;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.TemplateEngine.Model;


namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 来源信息列表页
    /// </summary>
    public partial class ShowCopyFromList : TemplatePage
    {
        public override void OnInitTemplateInfo(EventArgs e)
        {
            string dynamicPageName = Path.GetFileNameWithoutExtension(Page.Request.FilePath);
            string templatePath = GetDynamicConfigTemplatePath(dynamicPageName);

            if (!string.IsNullOrEmpty(templatePath))
            {
                // PageType is RelatedPage, and CurrentPage comes from the "page" value with 1 as
                // the fallback, as on the author list page.
                TemplateInfo Info = new TemplateInfo()
                {
                    QueryList = Request.QueryString,
                    PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString),
                    TemplateContent = Template.GetTemplateContent(templatePath),
                    RootPath = HttpContext.Current.Request.PhysicalApplicationPath,
                    CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1),
                    PageType = PageType.RelatedPage
                };

                this.TemplateInfo = Info;
            }
            else
            {
                WriteErrMsg(Resources.DynamicPageResources.Common_ShowCopyFromList_NoSetTemplate, "Default.aspx");
            }
        }
    }
}
