/*
 * Sets up the admin shop tree so its root shows the site name and opens ProductShow.aspx, while
 * its nodes load from ShopTreeXml.aspx, which receives the page's ShowType query value as an
 * integer.
 */
using System;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShopTree : AdminPage
    {
        protected HtmlForm form1;
        protected XLoadTree XLoadNodeTree;

        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "ProductShow.aspx";
            XLoadNodeTree.XmlSrc = "ShopTreeXml.aspx?ShowType=" + RequestInt32("ShowType");
        }
    }
}
