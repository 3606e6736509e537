/*
 * Sets up template rendering for the author list page. It looks up a template path configured
 * under the requested page's file name. If one is found, it fills a TemplateInfo describing a
 * paged list request and hands it to the base page; otherwise it shows an error message with a
 * link back to Default.aspx.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using System.Web;
using DradeZo.TemplateEngine;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Templates;
using System.IO;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// 作者采集列表
    /// </summary>

    public class ShowAuthorList : TemplatePage
    {
        public override void OnInitTemplateInfo(EventArgs e)
        {
            // The lookup key is the request file name without its last extension, so
            // "/ShowAuthorList.aspx" looks up "ShowAuthorList"; a null or empty result takes the
            // error branch.
            string strTempletePath = GetDynamicConfigTemplatePath(Path.GetFileNameWithoutExtension(Page.Request.FilePath));
            if (!string.IsNullOrEmpty(strTempletePath))
            {
                TemplateInfo dit = new TemplateInfo();
                dit.QueryList = Request.QueryString;
                dit.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
                dit.TemplateContent = Template.GetTemplateContent(strTempletePath);
                dit.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
                dit.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
                dit.PageType = PageType.ListPage;
                // On the error branch this property is left unset by this method.
                TemplateInfo = dit;
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("Common_ShowAuthorList_NoSetTemplate"), "Default.aspx");
            }
        }


    }
}
