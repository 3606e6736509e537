/*
 * Sets up the product node tree on each page load: the root shows the site name, clicking it opens
 * the product manager, and child nodes come from an XML page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;


namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductNodeTree : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = Framework.Components.SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = AppendUrl("ProductManage.aspx");
            // Child nodes are fetched from this page with Action=Content rather than built here.
            XLoadNodeTree.XmlSrc = AppendUrl("ProductNodeXml.aspx?Action=Content");
        }
    }
}
