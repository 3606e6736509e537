/*
 * Code-behind for the delivery-type guide admin page; it derives from AdminPage and adds no
 * behaviour of its own on load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class DeliverTypeGuide : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
