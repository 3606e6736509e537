/*
 * Admin page for member order statistics. Page_Load does nothing, so the grid gets its rows
 * through the ObjectDataSource field rather than from code here.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 会员订单统计
    /// </summary>
    public partial class MemberOrders : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvMemberOrders;
        protected System.Web.UI.WebControls.ObjectDataSource OdsMemberOrders;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
