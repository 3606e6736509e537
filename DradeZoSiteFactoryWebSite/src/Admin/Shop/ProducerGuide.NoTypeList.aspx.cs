/*
 * Admin page with no server-side work; Page_Load is empty.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
