/*
 * Shows an order's confirmation page and lets the buyer apply or remove one coupon on that order
 * before paying. Every handler reads the order id from the query string. BindData reloads the
 * order and refreshes the labels, the hidden fields and the visibility of the payment buttons, so
 * the handlers that change the order call it afterwards. The coupon handlers keep the applied
 * coupon's id and number in hidden fields, and LbtnCancelCoupon_Click uses them to reverse
 * BtnCoupon_Click.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class ShoppingSuccess : DynamicPage
    {
        /// <summary>
        /// 页面加载处理
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            var orderid = RequestInt32("OrderID");
            // Binding only on the first request lets postbacks keep the values already held by the
            // controls. An id of zero or below leaves the page unbound.
            if ((orderid > 0) && !IsPostBack)
            {
                BindData();

                // The coupon area appears only for a user with a user name, and only when the shop
                // configuration enables coupons.
                if (!string.IsNullOrEmpty(PEContext.Current.User.UserName) && SiteConfig.ShopConfig.EnableCoupon)
                {
                    PlhCoupon.Visible = true;
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void BindData()
        {
            var order = Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
            // When the order is not found, no control is set.
            if (!order.IsNull)
            {
                LblOrderNum.Text = order.OrderNum;
                LblTotolMoney.Text = order.MoneyTotal.ToString("N2");
                // These hidden values survive postbacks, and BtnShowOrder_Click uses them to send
                // anonymous buyers to the order lookup page.
                HdnOrderNum.Value = order.OrderNum;
                HdnContacterName.Value = order.ContacterName;
                // A PaymentType of 2 shows the balance button and 1 shows the online button. Any
                // other value hides both.
                BtnPayByBalance.Visible = (order.PaymentType == 2);
                BtnPayByOnline.Visible = (order.PaymentType == 1);
            }

        }

        /// <summary>
        /// 继续购物按扭的响应事件
        /// </summary>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            var config = SiteConfig.ShopConfig;
            var url = config.AgainBuyUrl;
            // An empty AgainBuyUrl setting falls back to a fixed category page.
            if (string.IsNullOrEmpty(url))
            {
                url = "~/Category.aspx?id=4";
            }
            DynamicResponseRedirect(url);
        }

        /// <summary>
        /// 查看订单详细信息按扭的响应事件
        /// </summary>
        protected void BtnShowOrder_Click(object sender, EventArgs e)
        {
            var orderid = RequestInt32("OrderID");
            if (orderid > 0)
            {
                // Signed-in users go to their member order page by id. Others are sent to the
                // public order form, identified by the order number and contacter name stored in
                // BindData.
                if (PEContext.Current.User.Identity.IsAuthenticated)
                {
                    DynamicResponseRedirect("../User/Shop/ShowOrder.aspx?OrderId=" + orderid);
                }
                else
                {
                    DynamicResponseRedirect("OrderForm.aspx?OrderNum=" + HdnOrderNum.Value + "&Name=" + HdnContacterName.Value);
                }
            }
        }

        /// <summary>
        /// 余额支付订单的按扭的响应事件
        /// </summary>
        protected void BtnPayByBalance_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("../User/Shop/AddPayment.aspx?AddOrder=success&OrderId=" + RequestInt32("OrderID") + "");
        }



        /// <summary>
        /// 在线支付订单的按扭的响应事件
        /// </summary>
        protected void BtnPayByOnline_Click(object sender, EventArgs e)
        {
            // PayPlatformId is passed through from this page's own query string.
            DynamicResponseRedirect("../PayOnline/PayOnline.aspx?AddOrder=success&OrderID=" + RequestInt32("OrderID") + "&PayPlatformId=" + RequestInt32("PayPlatformId") + "");
        }

        /// <summary>
        /// 使用优惠卷的响应事件
        /// </summary>
        protected void BtnCoupon_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the page's validators, such as the required coupon number
            // field, so an empty number stops here.
            if (!Page.IsValid)
            {
                return;
            }
            var orderId = RequestInt32("OrderID");
            var itemInfo = Bll.Shop.CouponItem.GetCouponItem(TxtCouponNum.Text);



            var couponType = Bll.Shop.Coupon.GetCouponInfoById(itemInfo.CouponId);
            // A coupon type whose State is 0 is treated as not yet started.
            if (couponType.State == 0)
            {
                LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoStartup");
                return;
            }

            if (itemInfo.IsNull)
            {
                LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                return;
            }
            // A coupon item with a UserId above zero belongs to a member. It is accepted only if
            // the same number can also be found for the current user.
            if (itemInfo.UserId > 0)
            {
                var userItemInfo = Bll.Shop.CouponItem.GetCouponItemInfo(TxtCouponNum.Text, PEContext.Current.User.UserId);
                if (userItemInfo.IsNull)
                {
                    LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_NoTicket");
                    return;
                }

            }


            var couponInfo = Bll.Shop.Coupon.GetCouponInfoById(itemInfo.CouponId);
            var usePurview = "";
            var order = Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
            // An order can carry only one coupon at a time.
            if (order.CouponId > 0)
            {
                LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_OrderAlreadyUsed");
                return;
            }
            // CheckUsePurview returns a code. Codes 1, 2, 3, 4, 5 and 8 map to an error message
            // below. Any other code leaves usePurview empty, and the coupon is then applied.
            var useResult = Bll.Shop.Coupon.CheckUsePurview(couponInfo, itemInfo, order.MoneyTotal, orderId);
            switch (useResult)
            {
                case 1:
                    usePurview = GetGlobalDynamicPage("Shop_Preview_OverstepTicketNum");
                    break;
                case 2:
                    usePurview = GetGlobalDynamicPage("Shop_Preview_OverstepTicketTime");
                    break;
                case 3:
                    usePurview = GetGlobalDynamicPage("Shop_Preview_NoEnoughMoney")
                        .Replace("{$OrderTotalMoney}", couponInfo.OrderTotalMoney.ToString("0.00"));
                    break;
                case 4:
                case 5:
                    usePurview = GetGlobalDynamicPage("Shop_Preview_NoNameThing");
                    break;
                case 8:
                    usePurview = GetGlobalDynamicPage("Shop_Preview_EarlyTicketTime");
                    break;
            }
            if (!string.IsNullOrEmpty(usePurview))
            {
                LblUseCouponMsg.Text = usePurview;
                return;
            }
            var _itemInfo = Bll.Shop.CouponItem.GetCouponItem(TxtCouponNum.Text);
            // The use count is raised for the item's own owner id, which is 0 for an item not tied
            // to a member.
            Bll.Shop.CouponItem.AddUseTimes(TxtCouponNum.Text, _itemInfo.UserId);
            LblUseCouponMsg.Text = GetGlobalDynamicPage("Shop_Preview_UseCouponMsg")
                .Replace("{$CouponName}", couponInfo.CouponName)
                .Replace("{$Money}", couponInfo.Money.ToString("0.00"));
            LblUseCouponMsg.ForeColor = System.Drawing.Color.Blue;
            LbtnCancelCoupon.Visible = true;

            // These hidden fields let LbtnCancelCoupon_Click find and undo this coupon.
            HdnCouponID.Value = couponInfo.CouponId.ToString();
            // When CouponDeliverPay is off, the coupon may not reduce the total below the delivery
            // charge. For example, a total of 100 with delivery 10 and a coupon of 95 gives 5,
            // which is less than 10, so the total becomes 10. When it is on, the total only floors
            // at 0: 100 with a coupon of 120 becomes 0.
            if (!SiteConfig.ShopConfig.CouponDeliverPay)
            {
                if (order.MoneyTotal - couponInfo.Money < order.ChargeDeliver)
                    order.MoneyTotal = order.ChargeDeliver;
                else
                    order.MoneyTotal = order.MoneyTotal - couponInfo.Money;
            }
            else
            {
                if (order.MoneyTotal - couponInfo.Money < 0)
                    order.MoneyTotal = 0;
                else
                    order.MoneyTotal = order.MoneyTotal - couponInfo.Money;
            }
            HdnCouponNum.Value = TxtCouponNum.Text;
            order.CouponId = couponInfo.CouponId;
            Bll.Shop.Order.Update(order);
            // Rebinding shows the discounted total read back from the saved order.
            BindData();
        }

        /// <summary>
        /// 取消优惠卷的响应事件
        /// </summary>
        protected void LbtnCancelCoupon_Click(object sender, EventArgs e)
        {
            LbtnCancelCoupon.Visible = false;
            TxtCouponNum.Text = string.Empty;
            LblUseCouponMsg.Text = string.Empty;
            var couponItem = Bll.Shop.Coupon.GetCouponInfoById(Convert.ToInt32(HdnCouponID.Value));
            var order = Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
            var itemInfo = Bll.Shop.CouponItem.GetCouponItem(HdnCouponNum.Value);
            // The undo goes ahead only when the order and the item both exist and the order's
            // coupon matches both the item's coupon and the stored coupon id.
            if (order.IsNull || itemInfo.IsNull || order.CouponId <= 0 || order.CouponId != itemInfo.CouponId || order.CouponId != couponItem.CouponId)
            {
                return;
            }
            order.CouponId = 0;
            // The total is rebuilt from delivery plus goods rather than by adding the coupon value
            // back. For example, goods of 90 and delivery of 10 restore a total of 100.
            order.MoneyTotal = order.ChargeDeliver + order.MoneyGoods;
            Bll.Shop.Order.Update(order);
            // This mirrors the owner id passed to AddUseTimes, using the current user for member
            // items and 0 otherwise.
            if (itemInfo.UserId > 0)
            {
                Bll.Shop.CouponItem.DecreaseUseTimes(HdnCouponNum.Value, PEContext.Current.User.UserId);
            }
            else
            {
                Bll.Shop.CouponItem.DecreaseUseTimes(HdnCouponNum.Value, 0);
            }
            BindData();
            // The hidden fields are cleared after rebinding, so a second cancel finds no coupon to
            // match.
            HdnCouponID.Value = string.Empty;
            HdnCouponNum.Value = string.Empty;
        }

        /// <summary>
        /// 跳转到会员中心按扭的响应事件
        /// </summary>
        protected void BtnGotoUserCenter_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("~/User/Default.aspx");
        }
    }
}
