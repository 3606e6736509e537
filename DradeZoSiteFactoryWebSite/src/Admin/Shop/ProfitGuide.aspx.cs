/*
 * Another AdminPage-based admin shop page with an empty Page_Load, so this code-behind adds no
 * server-side behaviour of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProfitGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
