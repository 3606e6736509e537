/*
 * Admin page code-behind whose Page_Load is empty, so loading the page runs no logic here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
