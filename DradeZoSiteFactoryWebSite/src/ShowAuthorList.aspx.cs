/*
 * Sets up the author list page from the template configured for this page's file name. The full
 * query string, the rebuilt page name and the requested page number are passed to the template
 * engine through TemplateInfo.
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
    /// 作者列表页(/Content/ShowAuthorList.aspx)
    /// </summary>
    public partial class ShowAuthorList : TemplatePage
    {
        public override void OnInitTemplateInfo(EventArgs e)
        {
            string dynamicPageName = Path.GetFileNameWithoutExtension(Page.Request.FilePath);
            string templatePath = GetDynamicConfigTemplatePath(dynamicPageName);
            // When no template is configured, an error is written with a link to Default.aspx,
            // relative to the current path.
            if (!string.IsNullOrEmpty(templatePath))
            {
                TemplateInfo Info = new TemplateInfo();
                Info.QueryList = Request.QueryString;
                Info.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
                Info.TemplateContent = Template.GetTemplateContent(templatePath);
                Info.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
                // Example: ?page=3 gives CurrentPage 3, and without a page value 1 is passed as
                // the fallback.
                Info.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
                Info.PageType = PageType.RelatedPage;
                this.TemplateInfo = Info;
            }
            else
            {
                WriteErrMsg(Resources.DynamicPageResources.Common_ShowAuthorList_NoSetTemplate, "Default.aspx");
            }
        }
    }
}
