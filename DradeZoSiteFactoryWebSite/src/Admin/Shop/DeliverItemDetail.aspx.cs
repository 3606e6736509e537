/*
 * Shows one shipping or return record read-only. On the first request, Page_Load looks up the
 * record from the DeliverItemID query value, fills each label, and reports an error when no record
 * is found. GetExpressCompany turns the stored courier id into the courier's full name.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class DeliverItemDetail : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblDeliverDate;
        protected Label LblDeliverDirection;
        protected Label LblClientName;
        protected Label LblUserName;
        protected Label LblContacterName;
        protected Label LblOrderNum;
        protected Label LblExpressCompany;
        protected Label LblExpressNumber;
        protected Label LblHandlerName;
        protected Label LblReceived;
        protected Label LblRemark;
        protected Label LbeMemo;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int orderId = RequestInt32("DeliverItemID");

                DeliverItemInfo deliverItemInfo = DeliverItem.GetDeliverItemById(orderId);
                // Labels are filled only when the lookup does not report IsNull; otherwise an
                // error message is written instead.
                if (!deliverItemInfo.IsNull)
                {
                    LblDeliverDate.Text = deliverItemInfo.DeliverDate.ToString("yyyy-MM-dd");
                    // A DeliverDirection of 1 shows as 发货 (shipping); any other value shows as 退货
                    // (return).
                    LblDeliverDirection.Text = deliverItemInfo.DeliverDirection==1?"发货":"退货";
                    LblClientName.Text = deliverItemInfo.ClientName;
                    LblUserName.Text = deliverItemInfo.UserName;
                    LblContacterName.Text = deliverItemInfo.ContacterName;
                    LblOrderNum.Text = deliverItemInfo.OrderNum;
                    LblExpressCompany.Text = GetExpressCompany(deliverItemInfo.CourierId);
                    LblExpressNumber.Text = deliverItemInfo.ExpressNumber;
                    LblHandlerName.Text = deliverItemInfo.HandlerName;
                    // The Received flag maps to 已签收 (signed for) or 未签收 (not signed for).
                    LblReceived.Text = deliverItemInfo.Received ? "已签收" : "未签收";
                    LblRemark.Text = deliverItemInfo.Remark;
                    LbeMemo.Text = deliverItemInfo.Memo;
                } 
                else 
                {
                    WriteErrMsg("<li>找不到指定的发退货信息！</li>");
                    return;
                }
            }
        }

        /// <summary>
        /// Returns FullName, while the list page shows ShortName for the same courier.
        /// </summary>
        protected string GetExpressCompany(int courierId)
        {
            CourierInfo courierInfo = Courier.GetCourier(courierId);
            return courierInfo.FullName;
        }
    }

}
