/*
 * Admin page code-behind whose load handler is empty, so nothing runs server-side on load.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class StatusGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
