/*
 * Hosts a CreateHtmlProgress user control inside an admin page; the code-behind does no work of
 * its own on load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class CreateHtmlProgress : AdminPage
    {
        protected HtmlHead Head1;
        protected DradeZo.SiteFactory.WebSite.Controls.CreateHtmlProgress CreateHtmlProgress1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
