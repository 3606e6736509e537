/*
 * Serves the Default page from the node with id -2. The constructor sets the page language from
 * that node's culture. OnInitTemplateInfo then either redirects to the node's generated list page
 * or builds TemplateInfo from the node's default template file.
 */
namespace DradeZo.SiteFactory.WebSite
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.Templates;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.TemplateEngine;
    using System;
    using System.Web;

    public class Default : TemplatePage
    {
        private NodeInfo nodeInfo;

        public Default()
        {
            // The language is set here so that it is already in place when the template content is
            // fetched using LanguageType.
            this.nodeInfo = Nodes.GetCacheNodeById(-2);
            if (!string.IsNullOrEmpty(this.nodeInfo.CultureName))
            {
                base.LanguageType = this.nodeInfo.CultureName;
            }
        }

        public override void OnInitTemplateInfo(EventArgs e)
        {
            this.nodeInfo = Nodes.GetCacheNodeById(-2);
            // When a static list page is generated for this node, visitors are redirected to the
            // saved list page named with "0" under the application path.
            if (this.nodeInfo.IsCreateListPage)
            {
                BasePage.ResponseRedirect(VirtualPathUtility.AppendTrailingSlash(base.Request.ApplicationPath) + PagePath.ListSavePageName(this.nodeInfo, "0"));
            }
            TemplateInfo templateInfo = new TemplateInfo();
            templateInfo.QueryList = base.Request.QueryString;
            templateInfo.PageName = TemplatePage.RebuildPageName(base.Request.Url.LocalPath, base.Request.QueryString);
            if (this.nodeInfo.IsNull)
            {
                base.WriteErrMsg(BasePage.GetGlobalDynamicPage("Default_NoNode"));
            }
            templateInfo.TemplateContent = global::DradeZo.SiteFactory.Bll.Templates.Template.GetTemplateContent(this.nodeInfo.DefaultTemplateFile, base.LanguageType);
            templateInfo.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // The page number comes from the "page" query value, with 1 as the CLng fallback.
            templateInfo.CurrentPage = DataConverter.CLng(base.Request.QueryString["page"], 1);
            templateInfo.IsDynamicPage = true;
            base.TemplateInfo = templateInfo;
        }
    }
}
