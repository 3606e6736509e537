/*
 * Shows one of the signed-in user's orders and lets the user confirm receipt or go to feedback for
 * it. Page_Load does its work only on the first request: it reads OrderID from the query string,
 * loads the order with the current user name, stores the order number and id in ViewState and
 * fills the detail controls. The click handlers read those values back through GetOrderId, so they
 * rely on that first load. An invalid id or an unknown order ends with an error message that links
 * back to CreditsProductOrderList.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll;

using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ShowCreditsProductOrder : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_ShowOrder_Page");
                int OrderID = RequestInt32("OrderID");
                if (OrderID <= 0)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_ShowOrder"), AppendUrl("CreditsProductOrderList.aspx"));
                    return;
                }
                // The result is tested with IsNull rather than against null, so the lookup returns
                // an object even when no order matches.
                OrderInfo Info = Order.GetMyOrderById(OrderID, PEContext.Current.User.UserName);
                if (Info.IsNull)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_ShowOrder_NofindOrder"), AppendUrl("CreditsProductOrderList.aspx"));
                    return;
                }
                // Postbacks skip this block, so the button handlers can only get the order number
                // and id from ViewState.
                ViewState["OrderNum"] = Info.OrderNum;
                ViewState["OrderId"] = OrderID;
                HdnOrderId.Value = OrderID.ToString();
                ShowOrderDetail1.ShowInfo(Info);

                ShowOrder1.ClientName = Info.ClientName;
                ShowOrder1.OrderId = OrderID.ToString();

                // The receipt button is made visible only for orders whose delivery status is
                // Ship.
                if (Info.DeliverStatus == DeliverStatus.Ship)
                {
                    BtnReceived.Visible = true;
                }
            }
        }
        /// <summary>
        /// Unboxes the id stored by Page_Load, and throws if that entry was never written.
        /// </summary>
        private int GetOrderId()
        {
            return (int)ViewState["OrderId"];
        }

        protected void BtnFeedball_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("OrderFeedBack.aspx?OrderID=" + GetOrderId().ToString());
        }

        protected void BtnReceived_Click(object sender, EventArgs e)
        {
            // Redirecting to this same page after recording receipt makes Page_Load run as a fresh
            // request, so the receipt button is shown or hidden again from the new delivery
            // status.
            Order.Recieve(GetOrderId());
            OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "客户签收", "");
            DynamicResponseRedirect("ShowCreditsProductOrder.aspx?OrderID=" + GetOrderId().ToString());
        }
    }
}
