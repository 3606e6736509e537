/*
 * Shop page that hosts the address list control. The constructor fixes the page language before
 * any event runs. Page_Load then sets the localized title and passes the ShowOptions query value
 * to the control, on the first request only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class AddressList : BasePage
    {
        public AddressList()
        {
            //设置当前语言
            LanguageType = RequestString("hl");
            // Language comes from the hl query value first, then the signed-in user's culture,
            // then the site default.
            if (string.IsNullOrEmpty(LanguageType))
            {
                if (!string.IsNullOrEmpty(PEContext.Current.User.UserCulture))
                    LanguageType = PEContext.Current.User.UserCulture;
                else
                    LanguageType = SiteConfig.SiteOption.SiteConfigDefaultCulture;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("Shop_AddressList_Localize1");
                AddressList1.ShowOptions = RequestInt32("ShowOptions");
            }
        }
    }
}
