/*
 * Renders the site's home page from a template. The constructor loads node -2 and, before any
 * template work, reports an error when it is missing, redirects to a generated list page when the
 * node uses one, and takes the node's culture as the page language. OnInitTemplateInfo then builds
 * the template data from that node, the request's query string and the page number.
 */
namespace DradeZo.SiteFactory.WebSite
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.Templates;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.TemplateEngine.Model;
    using System;
    using System.Web;

    public class Default : TemplatePage
    {
        private NodeInfo nodeInfo;
        /// <summary>
        /// The fixed id -2 picks the node whose settings drive this page.
        /// </summary>
        private int nodeId = -2;

        public Default()
        {
            this.nodeInfo = DradeZo.SiteFactory.Bll.Contents.Nodes.GetCacheNodeById(this.nodeId);
            if (this.nodeInfo.IsNull)
            {
                base.WriteErrMsg(Resources.DynamicPageResources.Default_NoNode);
            }
            if (this.nodeInfo.IsCreateListPage)
            {
                // The "0" is passed to PagePath.ListSavePageName with the node to form the
                // redirect path.
                BasePage.ResponseRedirect(base.BasePath + PagePath.ListSavePageName(this.nodeInfo, "0"));
            }
            if (!string.IsNullOrEmpty(this.nodeInfo.CultureName))
            {
                base.LanguageType = this.nodeInfo.CultureName;
            }
        }

        public override void OnInitTemplateInfo(EventArgs e)
        {
            TemplateInfo info = new TemplateInfo();
            // Depends on the constructor having set nodeInfo and LanguageType, so the template is
            // loaded in the node's language.
            info.TemplateContent = Template.GetTemplateContent(this.nodeInfo.DefaultTemplateFile, base.LanguageType);
            info.QueryList = base.Request.QueryString;
            info.PageName = TemplatePage.RebuildPageName(base.Request.Url.LocalPath, base.Request.QueryString);
            info.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // Reads the "page" query value, defaulting to 1.
            info.CurrentPage = BasePage.RequestInt32("page", 1);
            info.IsDynamicPage = true;
            base.TemplateInfo = info;
        }
    }
}
