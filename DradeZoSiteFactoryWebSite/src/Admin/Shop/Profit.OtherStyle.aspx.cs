/*
 * Code-behind for the Profit admin page; its load handler does nothing, so the page comes entirely
 * from its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Profit : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
