using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CompareHitsOrderNumber : AdminPage
    {
        /// <summary>
        /// Empty load handler; the grid is fed by its markup-declared data source.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
