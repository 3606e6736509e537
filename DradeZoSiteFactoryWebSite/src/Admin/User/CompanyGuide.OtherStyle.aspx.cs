/*
 * Company guide admin page. Page_Load is empty, so the page only renders its markup on top of the
 * AdminPage base.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class CompanyGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

    }
}
