/*
 * Sets the page title from resources on the first request only; postbacks keep it, and the page's
 * code holds nothing beyond the declared form and SourceList1 control.
 */
using System;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using Resources;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public class SourceList : UserPage
    {
        protected HtmlForm form1;
        protected SourceListControl SourceList1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = DynamicPageResources.User_Accessories_SourceList_Page;
            }
        }
    }
}
