/*
 * Admin page whose Page_Load does nothing, so it renders only its markup plus whatever the
 * AdminPage base adds.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceCenterGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
