/*
 * Hosts a grid and an object data source for product order numbers; the load handler does no work
 * of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductOrderNumber : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
