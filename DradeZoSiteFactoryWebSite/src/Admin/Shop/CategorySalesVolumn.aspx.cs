/*
 * Admin page with an empty load handler; its content comes from markup.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySalesVolumn : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
