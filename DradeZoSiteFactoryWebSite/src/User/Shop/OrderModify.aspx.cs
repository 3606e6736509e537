/*
 * Lets a user change the delivery contact, service start date, payment type and delivery type of
 * one of their own orders. On first load it reads the order for the current user and keeps it in
 * Session["oleInfo"] as the before-image. It fills labels, text boxes, hidden fields and the two
 * dropdowns, and puts the order items in ViewState, plus the owner's record and wholesale flag for
 * status 0 or below. On save, it reads the order again, copies the form values onto it and
 * recomputes delivery charge and total. After a successful update it writes a history entry, and
 * Bijiao records each changed field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using Users = DradeZo.SiteFactory.Bll.UserManage.Users;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class OrderModify : UserPage
    {
        /// <summary>
        /// Read from the query string on every request; the save handler relies on Page_Load having
        /// set it.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// Holds the order read on first display. BtnOrderModify_Click replaces it with a fresh
        /// read, since the field itself is not kept across postbacks.
        /// </summary>
        private OrderInfo info;
        protected HtmlHead Head1;
        protected UserNavigation UserCenterNavigation;
        protected UserAccordionNavigation UserAccordionNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected Label LblOrderNum;
        protected Label LblClientName;
        protected Label LblUserName;
        protected Label LblInputTime;
        protected Label LblNeedInvoice;
        protected Label LblInvoiced;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblStatus;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMoneyTotal;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblDeliverStatus;
        protected TextBox TxtContacterName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected TextBox TxtPhone;
        protected DradeZo.Framework.Controls.RegexValidator VtelPhone;
        protected CustomValidator ValxPhone;
        protected TextBox TxtAddress;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrAddress;
        protected TextBox TxtZipCode;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected TextBox TxtEmail;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrEmail;
        protected DradeZo.Framework.Controls.RegexValidator VmailEmail;
        protected TextBox TxtMobile;
        protected DradeZo.Framework.Controls.RegexValidator VmblMobile;
        protected DropDownList DropDeliverType;
        protected DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateBeginDate;
        protected DropDownList DropPaymentType;
        protected Button BtnOrderModify;
        protected Button BtnReturn;
        protected HiddenField HdnOrderId;
        protected HiddenField HdnState;
        protected HiddenField HdnMoneyTotal;
        protected HiddenField HdnMoneyGoods;
        protected HiddenField HdnDiscountPayment;
        protected HiddenField HdnCouponID;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_OrderId = RequestInt32("OrderID");
            if (m_OrderId == 0)
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderModify_NoID"), "OrderList.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Scoped to the current user name, so another user's order id yields an order
                // whose IsNull is true.
                info = Order.GetMyOrderById(m_OrderId, PEContext.Current.User.UserName);
                // Stored before the IsNull check and only on the first load, so each save postback
                // compares against the order as first displayed.
                Session["oleInfo"] = info;
                if (info.IsNull)
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderModify_NotFind"), "OrderList.aspx");
                }
                HdnOrderId.Value = Convert.ToString(info.OrderId);
                LblOrderNum.Text = info.OrderNum;
                LblUserName.Text = info.UserName;
                LblClientName.Text = info.ClientName;
                // A check mark means invoicing is wanted and a red cross means it is not; Invoiced
                // below follows the same pattern.
                if (info.NeedInvoice)
                {
                    LblNeedInvoice.Text = "√";
                }
                else
                {
                    LblNeedInvoice.Text = "×";
                    LblNeedInvoice.ForeColor = System.Drawing.Color.Red;
                }
                if (info.Invoiced)
                {
                    LblInvoiced.Text = "√";
                }
                else
                {
                    LblInvoiced.Text = "×";
                    LblInvoiced.ForeColor = System.Drawing.Color.Red;
                }
                // Stores the status as its integer value in a hidden field, alongside the display
                // text set next.
                HdnState.Value = ((int)info.Status).ToString();
                LblStatus.Text = EnumToHtml(info.Status);
                // Only these four pay states set the label; any other value leaves it unchanged.
                switch (Order.GetPayStatus(info))
                {
                    case PayStatus.Paid:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Paid);
                        break;
                    case PayStatus.Partial:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Partial);
                        break;
                    case PayStatus.NoPay:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.NoPay);
                        break;
                    case PayStatus.Exceeded:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Exceeded);
                        break;
                }


                LblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);
                // Formatted as yyyy-MM-dd, the same text BtnOrderModify_Click later parses back
                // with CDate.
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
                HdnCouponID.Value = info.CouponId.ToString();
                DropPaymentType.DataSource = PaymentType.GetPaymentTypeListByEnabled();
                DropPaymentType.DataBind();
                // Only enabled types are bound; a type missing from the bound list leaves the first
                // item selected.
                SetSelectedIndexByValue(DropPaymentType, Convert.ToString(info.PaymentType));
                DropDeliverType.DataSource = DeliverType.GetEnableDeliverTypeList();
                DropDeliverType.DataBind();
                // The delivery list is bound from enabled types only, like the payment list.
                SetSelectedIndexByValue(DropDeliverType, Convert.ToString(info.DeliverType));
                IList<OrderItemInfo> Itemsinfo = OrderItem.GetInfoListByOrderId(m_OrderId);
                ViewState["OrderItemInfo"] = Itemsinfo;
                // Only orders with status 0 or below load the owner's user record. The wholesale
                // flag is false when that user has no permission info.
                if ((int)info.Status <= 0)
                {
                    UserInfo userinfo = Users.GetUsersByUserName(info.UserName);
                    var purviewInfo = userinfo.UserPurview;
                    if (purviewInfo != null)
                    {
                        ViewState["HaveWholesalePurview"] = UserPermissions.CheckPurview(CheckCode.User_Shop_WholesaleOrderView, purviewInfo);
                    }
                    else
                    {
                        ViewState["HaveWholesalePurview"] = false;
                    }
                    ViewState["UserInfo"] = userinfo;
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            DynamicPage.DynamicResponseRedirect("ShowOrder.aspx?OrderId=" + RequestInt32("OrderId"));
        }

        protected void BtnOrderModify_Click(object sender, EventArgs e)
        {
            // Read again instead of taken from Session, so fields not on this form keep their
            // stored values and the current-user scoping applies on save too.
            info = Order.GetMyOrderById(m_OrderId, PEContext.Current.User.UserName);

            // Row 0 supplies a weight figure (column 0, converted to double) and a price figure
            // (column 1, converted to decimal) for the delivery charge. The table needs at least
            // one row, or the indexer throws.
            DataTable dt = Order.GetWeightPriceByOrderID(m_OrderId);

            info.Address = TxtAddress.Text;
            info.ContacterName = TxtContacterName.Text;
            info.Phone = TxtPhone.Text;
            info.ZipCode = TxtZipCode.Text;
            info.Email = TxtEmail.Text;
            info.Mobile = TxtMobile.Text;

            info.BeginDate = DataConverter.CDate(DpkBeginDate.Text);
            info.PaymentType = DataConverter.CLng(DropPaymentType.SelectedValue);
            info.DeliverType = DataConverter.CLng(DropDeliverType.SelectedValue);
            // The charge uses the newly chosen delivery type and the zip code just typed, so
            // changing either can change the charge. NeedInvoice comes from the stored order,
            // because this form does not edit it.
            decimal deliverCharge = DeliverCharge.GetDeliverCharge(DataConverter.CLng(DropDeliverType.SelectedValue), DataConverter.CDouble(dt.Rows[0][0]), info.ZipCode, DataConverter.CDecimal(dt.Rows[0][1]), info.NeedInvoice);
            info.ChargeDeliver = deliverCharge;
            // The total is goods plus delivery, less the order's coupon as it was taken off when
            // used: not below the delivery charge, or below 0 where the coupon may pay delivery.
            // Example: goods 200.00, a charge of 15.00 and a coupon of 30.00 give 185.00.
            info.MoneyTotal = info.MoneyGoods + info.ChargeDeliver;
            // The coupon is applied only when the id is positive and the coupon is found;
            // otherwise the total stays goods plus delivery.
            if (info.CouponId > 0)
            {
                CouponInfo coupon = Coupon.GetCouponInfoById(info.CouponId);
                if (!coupon.IsNull)
                {
                    info.MoneyTotal = Math.Max(info.MoneyTotal - coupon.Money, SiteConfig.ShopConfig.CouponDeliverPay ? 0 : info.ChargeDeliver);
                }
            }
            // When Update returns false, no history is written and no message is shown here. On
            // success, the history entry is added before Bijiao, which reads
            // OrderHistory.OrderHistoryID to tag its items, so the two calls must stay in this
            // order.
            if (Order.Update(info))
            {
                OrderHistory.AddOrderHistory(info.OrderNum, "修改订单", "");
                Bijiao(info);
                WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_OrderModify_Success"), AppendUrl("ShowOrder.aspx?OrderId=" + m_OrderId));
            }
        }

        protected void ChkNeedInvoice_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Compares the first-load snapshot in Session with the saved order and adds one history
        /// item per changed field, each tagged with the history id read on entry. Without a
        /// snapshot it returns and writes no items. Dates compare as yyyy-MM-dd text, so a change
        /// in time of day alone is not recorded. The list is passed to InsertModifyItem even when
        /// it is empty.
        /// </summary>
        private void Bijiao(OrderInfo newInfo)
        {
            int orderhistoryid = OrderHistory.OrderHistoryID;
            var oldInfo = Session["oleInfo"] as OrderInfo;
            if (oldInfo == null) return;
            IList<OrderHistoryItemInfo> infolist = new List<OrderHistoryItemInfo>();
            OrderHistoryItemInfo historyInfo;

            if (oldInfo.BeginDate.ToString("yyyy-MM-dd") != newInfo.BeginDate.ToString("yyyy-MM-dd"))
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "开始服务日期", OldValue = oldInfo.BeginDate.ToString("yyyy-MM-dd"), NewValue = newInfo.BeginDate.ToString("yyyy-MM-dd") };
                infolist.Add(historyInfo);
            }
            // InputTime is not edited on this form, so this item appears only if the stored value
            // differs from the first-load snapshot.
            if (oldInfo.InputTime != newInfo.InputTime)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "录入时间", OldValue = oldInfo.InputTime.ToString(), NewValue = newInfo.InputTime.ToString() };
                infolist.Add(historyInfo);
            }
            if (oldInfo.ContacterName != newInfo.ContacterName)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "收货人姓名", OldValue = oldInfo.ContacterName, NewValue = newInfo.ContacterName };
                infolist.Add(historyInfo);
            }

            if (oldInfo.Address != newInfo.Address)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "收货人地址", OldValue = oldInfo.Address, NewValue = newInfo.Address };
                infolist.Add(historyInfo);
            }

            if (oldInfo.ZipCode != newInfo.ZipCode)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "邮编", OldValue = oldInfo.ZipCode, NewValue = newInfo.ZipCode };
                infolist.Add(historyInfo);
            }
            if (oldInfo.Mobile != newInfo.Mobile)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "手机", OldValue = oldInfo.Mobile, NewValue = newInfo.Mobile };
                infolist.Add(historyInfo);
            }
            if (oldInfo.Phone != newInfo.Phone)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "联系电话", OldValue = oldInfo.Phone, NewValue = newInfo.Phone };
                infolist.Add(historyInfo);
            }
            if (oldInfo.Email != newInfo.Email)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "Email", OldValue = oldInfo.Email, NewValue = newInfo.Email };
                infolist.Add(historyInfo);
            }
            if (oldInfo.PaymentType != newInfo.PaymentType)
            {
                // The old name is looked up by id, while the new name is the selected dropdown
                // text; both values are display names, not ids.
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "付款方式", OldValue = PaymentType.GetPaymentTypeById(oldInfo.PaymentType).TypeName, NewValue = DropPaymentType.SelectedItem.Text };
                infolist.Add(historyInfo);
            }

            if (oldInfo.DeliverType != newInfo.DeliverType)
            {
                historyInfo = new OrderHistoryItemInfo { OrderHistoryId = orderhistoryid, FieldName = "送货方式", OldValue = DeliverType.GetDeliverTypeById(oldInfo.DeliverType).TypeName, NewValue = DropDeliverType.SelectedItem.Text };
                infolist.Add(historyInfo);
            }
            OrderHistory.InsertModifyItem(infolist);
        }

    }
}
