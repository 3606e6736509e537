/*
 * Code-behind for the ProductHitsGuide admin page; the class adds nothing to AdminPage beyond an
 * empty Page_Load handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductHitsGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
   
        }
    }
}
