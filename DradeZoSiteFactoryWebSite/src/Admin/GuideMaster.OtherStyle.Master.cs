/*
 * Code-behind for an admin master page whose load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin
{
    public partial class GuideMaster : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
