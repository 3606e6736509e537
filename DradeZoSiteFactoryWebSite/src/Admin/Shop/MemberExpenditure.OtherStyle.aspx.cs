/*
 * Admin page for member expenditure whose load handler is empty, so this class does no work of its
 * own at load time.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MemberExpenditure : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
