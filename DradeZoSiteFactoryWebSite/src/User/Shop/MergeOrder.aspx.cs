/*
 * Sets up a user-centre page that embeds the MergeOrder control. On the first request it looks up
 * the title by key and hands the control its settings. Postbacks reassign nothing, so those values
 * last only as long as the control keeps them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.SiteGroup;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.SiteGroup;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// Hosts the order-merging control for the signed-in user's own orders.
    /// </summary>
    public class MergeOrder : UserPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        /// <summary>
        /// Page-level ScriptManager. ASP.NET AJAX allows only one per page, and any partial-page
        /// update on it needs one.
        /// </summary>
        protected ScriptManager SmgeRegion;
        /// <summary>
        /// Configured solely in Page_Load through IsAdminPage, OrderUserName and Returnurl, the
        /// three settings this page supplies.
        /// </summary>
        protected DradeZo.SiteFactory.WebSite.Controls.MergeOrder MergeOrder1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Set only on first load. OrderUserName always comes from the signed-in user and never
            // from the request. After merging, the control returns to ShowOrder.aspx through
            // AppendUrl.
            if (!Page.IsPostBack)
            {
                // The title is looked up by this key rather than written inline.
                Page.Title = GetGlobalDynamicPage("User_Shop_MergeOrder_Page");
                MergeOrder1.IsAdminPage = false;
                MergeOrder1.OrderUserName = PEContext.Current.User.UserName;
                MergeOrder1.Returnurl = AppendUrl("ShowOrder.aspx");

            }

        }
    }
}
