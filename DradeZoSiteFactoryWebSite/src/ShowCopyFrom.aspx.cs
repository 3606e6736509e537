/*
 * Renders the list page for one source (copyfrom). The source name must pass
 * Source.ExistsPassedSource. The template configured for this page's file name then gets a query
 * list holding only the filtered copyfrom value, while paging and the page name still come from
 * the full request query string.
 */
using System;
using System.IO;
using System.Web;
using System.Collections.Specialized;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.TemplateEngine.Model;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 来源信息列表页
    /// </summary>
    public partial class ShowCopyFrom : TemplatePage
    {
        public override void OnInitTemplateInfo(EventArgs e)
        {
            string strSource = RequestString("copyfrom");
            // Checked using the raw value, while the template receives the value after
            // FilterBadChar.
            if (Source.ExistsPassedSource(strSource) == false)
            {
                WriteErrMsg(Resources.DynamicPageResources.Common_ShowCopyFrom_NotExist);
            }

            string dynamicPageName = Path.GetFileNameWithoutExtension(Page.Request.FilePath);
            string templatePath = GetDynamicConfigTemplatePath(dynamicPageName);

            NameValueCollection nvc = new NameValueCollection();
            // Template tags see only copyfrom, so no other query values reach them.
            nvc.Add("copyfrom", DataSecurity.FilterBadChar(strSource));

            if (!string.IsNullOrEmpty(templatePath))
            {
                TemplateInfo Info;
                Info = new TemplateInfo()
                {
                    QueryList = nvc,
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
                // The error link is built from the site's virtual path rather than from the
                // current URL.
                WriteErrMsg(Resources.DynamicPageResources.Common_ShowCopyFrom_NoSetTemplate, SiteConfig.SiteInfo.VirtualPath + "Default.aspx");
            }
        }
    }
}
