/*
 * Declares an admin page holding a single extended anchor control, with a Page_Load that does no
 * work.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ContacterGuide : AdminPage
    {
        protected ExtendedAnchor EahUserAdd;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
