/*
 * Admin page whose load handler does no work, leaving the page to its AdminPage base and its two
 * designer-declared keyword anchors.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class KeyWordGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {


        }
    }
}
