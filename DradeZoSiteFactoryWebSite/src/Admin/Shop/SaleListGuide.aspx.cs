/*
 * Admin page whose code-behind has only an empty Page_Load, so on every request, first load or
 * postback, it runs no page-specific logic beyond what AdminPage supplies.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleListGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
