/*
 * Shop admin page class whose load handler is empty, so it adds nothing beyond AdminPage.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderFeedbackGuide : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
