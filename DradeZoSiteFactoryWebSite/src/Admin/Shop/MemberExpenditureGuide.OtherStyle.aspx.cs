/*
 * Admin page whose load handler is empty, so this class adds no behaviour beyond what AdminPage
 * gives it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MemberExpenditureGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
