/*
 * Lets a user edit the contact, date, payment, delivery and type fields of one of their own
 * orders. Page_Load reads OrderID on every request, and the click handlers rely on that value. On
 * the first load it fetches the order, rejects it unless its user name matches the signed-in name,
 * and fills labels, text boxes, drop-downs and hidden fields. It also puts the order items, and
 * for orders with status 0 or below the user and a wholesale flag, into ViewState. Saving reloads
 * the order, repeats the ownership check, copies the edited fields back and calls Order.Update.
 */
using System;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderModify : DynamicPage
    {
        /// <summary>
        /// Set from the query string on every request; 0 is treated as no id supplied.
        /// </summary>
        private int m_OrderId = 0;
        /// <summary>
        /// Page fields do not survive a postback, so each handler that needs the order loads it
        /// again.
        /// </summary>
        private OrderInfo info;

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            m_OrderId = RequestInt32("OrderID");
            if (m_OrderId == 0)
            {
                WriteErrMsg("<li>请指定OrderID！</li>", "OrderList.aspx");
            }
            if (!Page.IsPostBack)
            {
                info = Order.GetOrderById(m_OrderId);
                // Ownership is compared ignoring case, so an order stored for "Shop01" passes for
                // a signed-in "shop01".
                if (info.IsNull || !string.Equals(info.UserName, User.Identity.Name, StringComparison.OrdinalIgnoreCase))
                {
                    WriteErrMsg("<li>指定OrderID找不到对应的订单！</li>", "OrderList.aspx");
                    return;
                }

                HdnOrderId.Value = Convert.ToString(info.OrderId);

                LblOrderNum.Text = info.OrderNum;
                LblUserName.Text = info.UserName;
                LblClientName.Text = info.ClientName;

                // Invoice flags show a check mark when set and a red cross when not.
                if (info.NeedInvoice)
                {
                    LblNeedInvoice.Text = "√";
                }
                else
                {
                    LblNeedInvoice.Text = "×";
                    LblNeedInvoice.ForeColor = Color.Red;
                }

                if (info.Invoiced)
                {
                    LblInvoiced.Text = "√";
                }
                else
                {
                    LblInvoiced.Text = "×";
                    LblInvoiced.ForeColor = Color.Red;
                }

                // The status is kept as its integer value, the same value the label below renders
                // as HTML.
                HdnState.Value =((int)info.Status).ToString();
                LblStatus.Text = BasePage.EnumToHtml<OrderStatus>(info.Status);

                // Each of the four pay states gets its own HTML; a value outside these cases
                // leaves the label's text unchanged.
                switch (Order.GetPayStatus(info))
                {
                    case PayStatus.Paid:
                        LblMoneyTotal.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.Paid);
                        break;
                    case PayStatus.HalfPaid:
                        LblMoneyTotal.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.HalfPaid);
                        break;
                    case PayStatus.NotPay:
                        LblMoneyTotal.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.NotPay);
                        break;
                    case PayStatus.Unknown:
                        LblMoneyTotal.Text = BasePage.EnumToHtml<PayStatus>(PayStatus.Unknown);
                        break;
                }

                LblDeliverStatus.Text = BasePage.EnumToHtml<DeliverStatus>(info.DeliverStatus);
                // Only the date part is shown, and the save handler parses this text back with
                // CDate.
                DpkBeginDate.Text = Convert.ToString(info.BeginDate.ToString("yyyy-MM-dd"));
                LblInputTime.Text = Convert.ToString(info.InputTime);
                TxtContacterName.Text = info.ContacterName;
                TxtAddress.Text = info.Address;
                TxtZipCode.Text = info.ZipCode;
                TxtMobile.Text = info.Mobile;
                TxtPhone.Text = info.Phone;
                TxtEmail.Text = info.Email;
                HdnMoneyTotal.Value = Convert.ToString(info.MoneyTotal);
                HdnDiscountPayment.Value = Convert.ToString(info.DiscountPayment);
                //优惠券状态
                HdnCouponID.Value = info.CouponId.ToString();

                DropPaymentType.DataSource = PaymentType.GetPaymentTypeListByEnabled();
                DropPaymentType.DataBind();
                // Selection runs after DataBind because the items exist only once bound; the same
                // order holds for each list.
                SetSelectedIndexByValue(DropPaymentType, Convert.ToString(info.PaymentType));
                DropDeliverType.DataSource = DeliverType.GetEnableDeliverTypeList();
                DropDeliverType.DataBind();
                SetSelectedIndexByValue(DropDeliverType, Convert.ToString(info.DeliverType));
                DropOrderType.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Orders", "OrderType");
                DropOrderType.DataBind();
                // The stored order type must be one of the bound values, since DropDownList
                // rejects a SelectedValue that is not among its items.
                DropOrderType.SelectedValue = info.OrderType.ToString();

                IList<OrderItemInfo> OrderItems = OrderItem.GetInfoListByOrderId(m_OrderId);
                ViewState["OrderItemInfo"] = OrderItems;

                // Only orders with status 0 or below get these ViewState entries; for others the
                // keys stay unset.
                if (info.Status <= 0)
                {
                    //判断提交订单的用户的代理商是否有商城代理功能，从而决定是否替用户添加商品
                    UserInfo UserInfo = Bll.UserManage.Users.GetUsersByUserName(info.UserName);
                    UserPurviewInfo PurviewInfo = UserInfo.UserPurview as UserPurviewInfo;
                    // A user without a UserPurviewInfo gets false rather than a purview check.
                    if (PurviewInfo != null)
                    {
                        ViewState["HaveWholesalePurview"] = Bll.AccessManage.UserPermissions.CheckPurview(CheckCode.Shop_GoodsAdminAbility, PurviewInfo);
                    }
                    else
                    {
                        ViewState["HaveWholesalePurview"] = false;
                    }
                    ViewState["UserInfo"] = UserInfo;
                }

            }

            string type = Request.Params.Get("__EVENTARGUMENT");
        }
        #endregion

        #region 返回按钮事件
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // The id is read from the query string again, e.g. OrderId=15 returns to
            // ShowOrder.aspx?OrderId=15.
            Response.Redirect("ShowOrder.aspx?OrderId=" + RequestInt32("OrderId").ToString());
        }
        #endregion
        #region 订单修改事件
        protected void BtnOrderModify_Click(object sender, EventArgs e)
        {
            // The order is fetched fresh so edits apply to the stored record, and ownership is
            // checked again on the postback.
            info = Order.GetOrderById(m_OrderId);
            if (info.IsNull || !string.Equals(info.UserName, User.Identity.Name, StringComparison.OrdinalIgnoreCase))
            {
                WriteErrMsg("<li>指定OrderID找不到对应的订单！</li>", "OrderList.aspx");
                return;
            }
            info.Address = TxtAddress.Text;
            info.ContacterName = TxtContacterName.Text;
            info.Phone = TxtPhone.Text;
            info.ZipCode = TxtZipCode.Text;
            info.Email = TxtEmail.Text;
            info.Mobile = TxtMobile.Text;
            // Selected values are converted with CLng before being stored on the order.
            info.OrderType = DataConverter.CLng(DropOrderType.SelectedValue);
            info.BeginDate = DataConverter.CDate(DpkBeginDate.Text);
            info.PaymentType = DataConverter.CLng(DropPaymentType.SelectedValue);
            info.DeliverType = DataConverter.CLng(DropDeliverType.SelectedValue);
            // A success message appears only when Update returns true; a false result shows
            // nothing.
            if (Order.Update(info))
            {
                WriteSuccessMsg("修改订单成功", "ShowOrder.aspx?OrderId=" + m_OrderId.ToString());
            }
        }
        #endregion

        protected void ChkNeedInvoice_CheckedChanged(object sender, EventArgs e)
        { }

    }
}
