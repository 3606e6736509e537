/*
 * Applies a coupon number entered by the user to the order named by the OrderID query value. The
 * button handler checks that the code exists and that a coupon bound to a user belongs to the
 * current user. It then asks Coupon.CheckUsePurview for a result code and shows the matching
 * message. Only when no message results does it record a use, subtract the coupon's Money from the
 * order's MoneyTotal, save the order and emit a script that alerts the amount and reloads the
 * parent window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class UserCoupon : BasePage
    {
        protected HtmlForm form1;
        protected Localize Localize14;
        protected TextBox TxtCouponNum;
        protected Button BtnCoupon;
        protected Label LblUseCouponMsg;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void BtnCoupon_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) { return; }

            if (string.IsNullOrEmpty(TxtCouponNum.Text))
            {
                LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_ValrCoupon_ErrorMessage");
                return;
            }
            int index = RequestInt32("OrderID");

            CouponItemInfo model = CouponItem.GetCouponItem(TxtCouponNum.Text);

            if (model.IsNull)
            {
                LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                return;
            }

            // A positive UserId means the coupon is tied to a user, so it is looked up again with
            // the current user's id; a miss is reported as no such ticket.
            if (model.UserId > 0)
            {
                CouponItemInfo infomodel = CouponItem.GetCouponItemInfo(TxtCouponNum.Text, PEContext.Current.User.UserId);
                if (infomodel.IsNull)
                {
                    LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                    return;
                }
            }


            CouponInfo cinfomodel = Coupon.GetCouponInfoById(model.CouponId);
            //订单总价
            string msg = "";
            var ordermodel = Order.GetOrderById(RequestInt32("OrderID"));
            // Result codes 1, 2, 3, 4, 5 and 8 map to messages; any other code leaves msg empty
            // and lets the coupon be applied.
            switch (Coupon.CheckUsePurview(cinfomodel, model, ordermodel.MoneyTotal, index))
            {
                case 1:
                    msg = GetGlobalDynamicPage("Shop_Preview_OverstepTicketNum");
                    break;
                case 2:
                    msg = GetGlobalDynamicPage("Shop_Preview_OverstepTicketTime");
                    break;
                case 3:
                    // Substitutes the coupon's OrderTotalMoney, formatted with two decimals (50
                    // becomes 50.00), into the message.
                    msg = GetGlobalDynamicPage("Shop_Preview_NoEnoughMoney").Replace("{$OrderTotalMoney}", cinfomodel.OrderTotalMoney.ToString("0.00"));
                    break;
                case 4:
                case 5:
                    msg = GetGlobalDynamicPage("Shop_Preview_NoNameThing");
                    break;
                case 8:
                    msg = GetGlobalDynamicPage("Shop_Preview_EarlyTicketTime");
                    break;
            }


            if (!string.IsNullOrEmpty(msg))
            {
                LblUseCouponMsg.Text = msg;
                return;
            }

            if (model.UserId > 0)
            {
                CouponItem.AddUseTimes(TxtCouponNum.Text, PEContext.Current.User.UserId);
            }
            else
            {
                CouponItem.AddUseTimes(TxtCouponNum.Text, 0);
            }

            // For example, a 120.00 order with a 20.00 coupon is saved with MoneyTotal 100.00.
            ordermodel.MoneyTotal = ordermodel.MoneyTotal - cinfomodel.Money;

            Order.Update(ordermodel);

            Response.Write("<script>alert('成功使用优惠卷，金额为：" + cinfomodel.Money.ToString("N2") + "');parent.location.reload();</script>");
        }
    }
}
