/*
 * Admin shop page built on AdminPage whose Page_Load handler is empty, so any behaviour comes from
 * the base class and the markup, not from this code.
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
using DradeZo.SiteFactory.DalFactory;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Profit : AdminPage
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
