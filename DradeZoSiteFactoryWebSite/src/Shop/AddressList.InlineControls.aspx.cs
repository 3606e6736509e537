/*
 * Picks the page's display language from the request, the user's culture or the site default, then
 * on first load sets the page title and hands the ShowOptions query value to the embedded address
 * list control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.SiteFactory;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop{
public class AddressList : BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected DradeZo.SiteFactory.WebSite.Controls.AddressList AddressList1;

    public AddressList()
    { 
        // The hl query value wins; with no hl and an empty user culture, the site's default
        // culture is used.
        LanguageType = RequestString("hl");
        if(string.IsNullOrEmpty(LanguageType))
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
        // Skipped on postbacks, so the title and ShowOptions are set only on the first request.
        if (!IsPostBack)
        {
            Page.Title = BasePage.GetGlobalDynamicPage("Shop_AddressList_Localize1");            
            AddressList1.ShowOptions = RequestInt32("ShowOptions");
        }
    }
}

}
