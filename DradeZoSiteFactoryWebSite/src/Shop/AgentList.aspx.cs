/*
 * Hosts the agent list user control. The constructor fixes the page language before the page
 * lifecycle starts, and Page_Load only sets the localized title on the first request.
 */
using System;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
 

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 诚招代理列表
    /// </summary>
    public class AgentList : BasePage
    {
        #region Web 窗体设计器生成的代码
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected global::DradeZo.SiteFactory.WebSite.Controls.AgentList AgentaList1;
        #endregion

        /// <summary>
        /// The language comes from the hl query value if present, then the current user's culture,
        /// then the site's default culture. An empty value at each step falls through to the next.
        /// </summary>
        public AgentList(){
            LanguageType = RequestString("hl");
            if (string.IsNullOrEmpty(LanguageType))
            {
                if (!string.IsNullOrEmpty(PEContext.Current.User.UserCulture))
                {
                    LanguageType = PEContext.Current.User.UserCulture;
                }
                else
                {
                    LanguageType = SiteConfig.SiteOption.SiteConfigDefaultCulture;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("Shop_AgentList_Localize1");
            }
        }
    }
}
