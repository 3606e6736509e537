/*
 * Hosts the AgentaList1 control; the constructor chooses the page language before the page runs,
 * and the first load sets a localized title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;



namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 代理加盟列表
    /// </summary>
    public class AgentList : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DradeZo.SiteFactory.WebSite.Controls.AgentList AgentaList1;

        /// <summary>
        /// 构造方法
        /// </summary>
        public AgentList()
        {
            // Language comes from the hl query value, then the signed-in user's culture, then the
            // site's default culture.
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
                // The title text is looked up by resource key in the chosen language.
                Page.Title = GetGlobalDynamicPage("Shop_AgentList_Localize1");
            }
        }
    }
}
