/*
 * Admin page with an empty load handler; the agent list comes from its embedded user control.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AgentList : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
