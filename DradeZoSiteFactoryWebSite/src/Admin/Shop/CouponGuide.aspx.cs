/*
 * Code-behind for an admin page whose Page_Load does nothing, so the page shows only its markup
 * under the AdminPage base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CouponGuide :AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
