/*
 * Admin page with no server-side logic; Page_Load does nothing.
 */
using System;
using System.Web.UI;

using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderFeedbackGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
