/*
 * Applies a coupon number typed by the user to the order named by the OrderID query value. The
 * click handler stops at the first failed check and writes a message to LblUseCouponMsg. The
 * checks are: an empty number, an unknown coupon, a user-bound coupon that does not match the
 * current user, an order that already holds a coupon, and a rule reported by
 * Coupon.CheckUsePurview. On success it records the use, lowers the order total by the coupon
 * money, stores the coupon id on the order, saves it, and reloads the parent page after a script
 * alert.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class UserCoupon : BasePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void BtnCoupon_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (string.IsNullOrEmpty(TxtCouponNum.Text))
                {
                    LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_ValrCoupon_ErrorMessage");
                    return;
                }
                int orderId = RequestInt32("OrderID");
                CouponItemInfo ticketItem = CouponItem.GetCouponItem(TxtCouponNum.Text);
                if (ticketItem.IsNull)
                {
                    LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                    return;
                }
                if (ticketItem.UserId > 0)//指定用户才需要按下列方式查找优惠卷
                {
                    // A second lookup by number and current user id; an empty result means this
                    // user does not match the coupon's user.
                    CouponItemInfo userTicketItem = CouponItem.GetCouponItemInfo(TxtCouponNum.Text, PEContext.Current.User.UserId);
                    if (userTicketItem.IsNull)
                    {
                        LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                        return;
                    }
                }
                CouponInfo ticket = Coupon.GetCouponInfoById(ticketItem.CouponId);
                string msg = "";
                OrderInfo orderinfo = Order.GetOrderById(RequestInt32("OrderID"));
                // A nonzero CouponId means a coupon is already applied, so an order takes at most
                // one.
                if (orderinfo.CouponId > 0)
                {
                    LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_OrderAlreadyUsed");
                    return;
                }
                //使用优惠券
                switch (Coupon.CheckUsePurview(ticket, ticketItem, orderinfo.MoneyTotal, orderId))
                {
                    case 1:
                        msg = GetGlobalDynamicPage("Shop_Preview_OverstepTicketNum");
                        break;
                    case 2:
                        msg = GetGlobalDynamicPage("Shop_Preview_OverstepTicketTime");
                        break;
                    case 3:
                        msg = GetGlobalDynamicPage("Shop_Preview_NoEnoughMoney").Replace("{$OrderTotalMoney}", ticket.OrderTotalMoney.ToString("0.00"));
                        break;
                    case 4:
                    case 5:
                        msg = GetGlobalDynamicPage("Shop_Preview_NoNameThing");
                        break;
                    case 8:
                        msg = GetGlobalDynamicPage("Shop_Preview_EarlyTicketTime");
                        break;
                }
                // Result codes not listed above, for example 0, leave msg empty and let the coupon
                // be applied.
                if (!string.IsNullOrEmpty(msg))
                {
                    LblUseCouponMsg.Text = msg;
                    return;
                }
                // The use count is raised before the new total is computed and saved.
                CouponItem.AddUseTimes(TxtCouponNum.Text, PEContext.Current.User.UserId);
                //计算总金额
                if (!SiteConfig.ShopConfig.CouponDeliverPay)
                {
                    // Without CouponDeliverPay, the discount cannot cut into the delivery charge:
                    // total 50, coupon 45 and delivery 10 give 5 < 10, so the total becomes 10.
                    if ((orderinfo.MoneyTotal - ticket.Money) < orderinfo.ChargeDeliver)
                    {
                        orderinfo.MoneyTotal = orderinfo.ChargeDeliver;
                    }
                    else
                    {
                        orderinfo.MoneyTotal = orderinfo.MoneyTotal - ticket.Money;
                    }
                }
                else
                {
                    // Here the coupon may also cover delivery, and the total is only kept from
                    // going below zero: 30 minus 45 becomes 0.
                    if (orderinfo.MoneyTotal - ticket.Money < 0)
                    {
                        orderinfo.MoneyTotal = 0;
                    }
                    else
                    {
                        orderinfo.MoneyTotal = orderinfo.MoneyTotal - ticket.Money;
                    }

                }
                orderinfo.CouponId = ticket.CouponId;
                Order.Update(orderinfo);
                // The alert shows the coupon's full money to two decimals, not the amount actually
                // taken off after the limits above.
                Page.Response.Write("<script>alert('成功使用优惠卷，金额为：" + ticket.Money.ToString("N2") + "');parent.location.reload();</script>");
            }
        }
    }
}
