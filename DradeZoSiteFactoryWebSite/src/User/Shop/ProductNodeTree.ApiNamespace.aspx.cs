/*
 * Sets up the page's node tree control on every load: its root is labelled with the site name and
 * pointed at the product management page, and its XML source is the product node XML page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Api;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductNodeTree :DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = AppendUrl("ProductManage.aspx");
            // The query string passes Action=Content to the XML page, and this URL goes through
            // AppendUrl like the root action above.
            XLoadNodeTree.XmlSrc = AppendUrl("ProductNodeXml.aspx?Action=Content");
        }
    }
}
