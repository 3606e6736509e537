/*
 * Code-behind for the admin master page, with an empty load handler.
 */
using System;
using System.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin
{
    public partial class AdminMasterPage : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
