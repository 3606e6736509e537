/*
 * Prepares the template-driven mood vote list page. A moodId query value is required first. A
 * TemplateInfo is then built from the query string, the template configured for this page's file
 * name and the requested page number, and handed to the base page.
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
    /// 心情投票列表页(/Content/MoodList.aspx)
    /// </summary>
    public partial class MoodList : TemplatePage
    {
        public override void OnInitTemplateInfo(EventArgs e)
        {
            string strMoodId = RequestString("moodId");

            // An empty or missing moodId writes the invalid-link error message.
            if (string.IsNullOrEmpty(strMoodId))
            {
                WriteErrMsg(Resources.DynamicPageResources.Content_Mood_RequireMoodId);//无效的链接地址
            }

            TemplateInfo Info = new TemplateInfo()
            {
                QueryList = Request.QueryString,
                PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString)
            };

            // For /Content/MoodList.aspx the name is "MoodList", the key used to look up the
            // configured template path.
            string dynamicPageName = Path.GetFileNameWithoutExtension(Page.Request.FilePath);
            string templatePath = GetDynamicConfigTemplatePath(dynamicPageName);

            Info.TemplateContent = Template.GetTemplateContent(templatePath);
            Info.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // The page number comes from the "page" value, with 1 passed to DataConverter.CLng as
            // the fallback.
            Info.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
            // This is the only page here that marks its template info as a dynamic page.
            Info.IsDynamicPage = true;
            Info.PageType = PageType.RelatedPage;
            this.TemplateInfo = Info;
        }
    }
}
