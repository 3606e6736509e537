using System;
using System.Data.SqlClient;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterCommissionGuide : AdminPage
    {
        /// <summary>
        /// No server-side work; the page relies on its markup alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

    }
}
