/*
 * Admin page that declares a site-map path, a grid view and an object data source as fields;
 * Page_Load is empty, so this class sets no data, binding or logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AD;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ProductHits : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedGridView EgvProductHits;
        protected ObjectDataSource OdsProductHits;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
