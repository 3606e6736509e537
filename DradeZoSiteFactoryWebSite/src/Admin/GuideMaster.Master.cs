/*
 * Master page for the admin guide pages; its load handler does nothing, so it only supplies
 * layout.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin
{
    public partial class GuideMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }

}
