/*
 * Code-behind for the complaint guide page, which exposes a link for adding a complaint.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI.WebControls;

    public class ComplainGuide : AdminPage
    {
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor ComplainAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
