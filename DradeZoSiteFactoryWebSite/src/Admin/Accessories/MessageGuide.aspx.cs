/*
 * Admin page with no logic of its own: its load handler is empty, so it only renders its markup as
 * an AdminPage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public class MessageGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
