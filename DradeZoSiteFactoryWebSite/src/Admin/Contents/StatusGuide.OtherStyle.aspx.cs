/*
 * Code-behind for an admin page with two anchor links; it adds no server-side logic beyond
 * inheriting AdminPage.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class StatusGuide : AdminPage
    {
        /// <summary>
        /// Left empty, so loading the page does nothing here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
