/*
 * Sets up the order-merge screen on first load. It reads OrderID from the request, loads that
 * order and passes its user name and order number to the embedded merge control, which runs in
 * admin mode. A zero ID or an unknown order stops with an error message.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations.Extend;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 合并订单
    /// </summary>
    public partial class MergeOrder : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                // An ID of 0 is rejected before any lookup is made.
                if (orderId == 0)
                {
                    WriteErrMsg("<li>请指定从订单OrderID！</li>");
                    return;
                }
                else
                {
                    OrderInfo orderInfo = Order.GetOrderById(orderId);
                    // An unknown order is detected through the IsNull flag of the returned object.
                    if (orderInfo.IsNull)
                    {
                        WriteErrMsg("<li>从订单（" + orderId.ToString() + "）不存在！</li>");
                        return;
                    }
                    else
                    {
                        // The loaded order becomes the subordinate order, and the control receives
                        // only its user name and order number, not its ID.
                        MergeOrder1.IsAdminPage = true;
                        MergeOrder1.OrderUserName = orderInfo.UserName;
                        MergeOrder1.SubordinateOrderNum = orderInfo.OrderNum;

                    }
                }
            }
        }
    }
}
