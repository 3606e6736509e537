/*
 * Admin page with an empty load handler; its content is the two anchor controls declared for it.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class InsideLinkGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
