/*
 * Code-behind for the ProfitGuide admin page; its load handler is empty, so all content comes from
 * the markup.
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
    public partial class ProfitGuide : Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
