/*
 * Serves a dynamic UTF-8 XML page built from the Google map template. OnInitTemplatePage resets
 * the response so it sends XML. OnInitTemplateInfo builds a TemplateInfo from the query string,
 * the physical application path and that template, then assigns it to the inherited TemplateInfo
 * property for TemplatePage to use.
 */
using System;
using System.Web;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;

namespace DradeZo.SiteFactory.WebSite
{
    /// <summary>
    /// Google地图动态XML文件
    /// </summary>
    public class GoogleMap : TemplatePage
    {
        #region 生成动态页面==============================
        /// <summary>
        /// 初始化动态页面的配置==============================
        /// </summary>
        /// <param name="e"></param>
        public override void OnInitTemplatePage(EventArgs e)
        {
            // Clearing first drops any output already buffered before the XML content type is set.
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "utf-8";
            Response.AddHeader("contenttype", "text/xml");
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("utf-8");
            Response.ContentType = "text/xml";
        }

        /// <summary>
        /// 初始化模板信息==============================
        /// </summary>
        /// <param name="e"></param>
        public override void OnInitTemplateInfo(EventArgs e)
        {
            TemplateInfo info = new TemplateInfo();
            info.QueryList = Request.QueryString;
            info.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
            info.TemplateContent = Template.GetTemplateContent("/其他模板/Google地图模板.html");
            info.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // The page query value picks the current page, with 1 passed to DataConverter.CLng as
            // the fallback.
            info.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
            info.IsDynamicPage = true;
            TemplateInfo = info;
        }
        #endregion
    }
}
