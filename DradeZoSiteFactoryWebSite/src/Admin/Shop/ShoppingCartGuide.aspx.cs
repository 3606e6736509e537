/*
 * Code-behind whose Page_Load is empty. The page's RadlDatepartType list is never read or set in
 * this class.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShoppingCartGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
