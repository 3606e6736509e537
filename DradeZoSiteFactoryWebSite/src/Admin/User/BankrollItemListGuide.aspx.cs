/*
 * Admin page whose load handler does nothing beyond what AdminPage provides.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class BankrollItemListGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
