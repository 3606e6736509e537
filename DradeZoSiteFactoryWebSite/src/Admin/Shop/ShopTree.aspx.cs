/*
 * Sets up the admin shop tree: the root shows the site name and opens ProductShow.aspx in the
 * product_main_right frame, while child nodes load from ShopTreeXml.aspx.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ShopTree : AdminPage
    {
        protected HtmlForm form1;
        protected XLoadTree XLoadNodeTree;

        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "ProductShow.aspx";
            XLoadNodeTree.RootTarget = "product_main_right";
            // ShowType is passed on so the XML page can leave out its promotional entry when the
            // value is 1.
            XLoadNodeTree.XmlSrc = "ShopTreeXml.aspx?ShowType=" + RequestInt32("ShowType");
        }
    }
}
