/*
 * Admin page whose code-behind only declares an empty Page_Load.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleCountManageHelp : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
