/*
 * Shows an admin the shipping view of one shop order: its header fields, its custom order-model
 * fields, each ordered item's stock position, and its latest ship or return record. Page_Load
 * loads the order from the "OrderID" query value on every request. On the first request it binds
 * RptOrderItem before calling BindControl, because the item binding sets m_HavePracticality and
 * BindControl reads that flag to pick the delivery buttons. The ship/return table is rebuilt on
 * every request, postbacks included. The button handlers read the order id from HdnOrderId and
 * either redirect to related pages or update order, delivery, print and history state.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using Field = DradeZo.SiteFactory.Bll.CommonModel.Field;
using DradeZo.SiteFactory.Model;
using System.Drawing;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ConsignmentManage : Web.UI.AdminPage
    {
        /// <summary>
        /// Starts false on each request and becomes true once any bound order item has the
        /// Practicality product character; it never goes back to false, and BindControl reads it.
        /// </summary>
        private bool m_HavePracticality = false; //是否有实物产品
        /// <summary>
        /// Sum of Amount over every order item bound in RptOrderItem_ItemDataBound; it starts at 0
        /// on each request and only grows while that repeater binds on the first request.
        /// </summary>
        protected int m_SumNum = 0;

        #region Form 事件

        protected void Page_Load(object sender, EventArgs e)
        {
            // The order is loaded on postbacks as well, because the ship/return table below needs
            // its OrderId.
            OrderInfo info = Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
            // The print-state button text set here is saved in view state, and
            // BtnSetPrintstate_Click later tests that exact text to decide which way to toggle.
            if (!Page.IsPostBack)
            {
                //设置 “设为已打印/未打印" 按钮文本
                if (info.PrintState)
                {
                    BtnSetPrintstate.Text = "设为未打印";
                }
                else
                {
                    BtnSetPrintstate.Text = "设为已打印";
                }
                ViewState["OrderNum"] = info.OrderNum;
                if (info.IsNull == false)
                {
                    // Binding the items first runs RptOrderItem_ItemDataBound for each item, which
                    // fills m_HavePracticality and m_SumNum before BindControl uses the flag.
                    RptOrderItem.DataSource = OrderItem.GetInfoListByOrderId(info.OrderId);
                    RptOrderItem.DataBind();
                    // The hidden field keeps the order id for the button handlers, which read it
                    // after postback instead of the query string.
                    HdnOrderId.Value = info.OrderId.ToString();
                    BindControl(info);
                }
                else
                {
                    WriteErrMsg("<li>未找到对应的订单信息！</li>");
                }

                //绑定订单的自定义字段
                ModelInfo modelInfo = Bll.CommonModel.ModelManager.GetModelInfoByModelType(ModelType.OrderModule);
                // Image and video fields are left out of the table.
                IList<FieldInfo> fieldInfoList = Field.GetFieldList(modelInfo.ModelId, false);
                // Only fields that are neither Images nor Video reach RptProduct;
                // RptProduct_ItemDataBound applies the same test again.
                IList<FieldInfo> filterFieldInfos = new List<FieldInfo>();

                foreach (FieldInfo field in fieldInfoList)
                {
                    if (field.FieldType != FieldType.Images && field.FieldType != FieldType.Video)
                    {
                        filterFieldInfos.Add(field);
                    }
                }
                RptProduct.DataSource = filterFieldInfos;
                RptProduct.DataBind();
            }

            // Runs outside the IsPostBack check because rows added to a Table in code are not kept
            // in view state, so they must be rebuilt on every request.
            DeliverItemInfo deliverInfo = DeliverItem.GetCurrentDeliverItemByOrderId(info.OrderId);
            if (deliverInfo.IsNull == false)
            {
                string courierInfo;
                // Direction 1 is handled as a shipment with courier and tracking number; any other
                // value is shown as a return.
                if (deliverInfo.DeliverDirection == 1)
                {
                    courierInfo = Courier.GetCourier(deliverInfo.CourierId).ShortName;
                    // The header has seven cells, and the data row gets five from AddRow plus the
                    // Remark and Memo cells, so the columns line up.
                    TableDeliverItem.Rows.Add(AddRow("tdbgleft", "发退货状态", "快递公司", "快递单号", "发货日期", "经手人", "备注", "内部记录"));
                    var newRow = AddRow("tdbg", "发货", courierInfo, deliverInfo.ExpressNumber, deliverInfo.DeliverDate.ToString("yyyy-MM-dd"), deliverInfo.HandlerName);
                    // The table shows at most 30 characters of the text followed by "..." and puts
                    // the full text in the tooltip.
                    var cellRemark = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverInfo.Remark, 30, "..."));
                    cellRemark.ToolTip = deliverInfo.Remark;
                    newRow.Cells.Add(cellRemark);
                    var cellMemo = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverInfo.Memo, 30, "..."));
                    cellMemo.ToolTip = deliverInfo.Memo;
                    newRow.Cells.Add(cellMemo);
                    TableDeliverItem.Rows.Add(newRow);
                }
                else
                {
                    // Five headers here match three AddRow cells plus Remark and Memo; in this
                    // branch Remark appears under the return-reason heading.
                    TableDeliverItem.Rows.Add(AddRow("tdbgleft", "发退货状态", "退货日期", "经手人", "退货原因", "内部记录"));
                    var newRow = AddRow("tdbg", "退货", deliverInfo.DeliverDate.ToString("yyyy-MM-dd"), deliverInfo.HandlerName);
                    var cellRemark = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverInfo.Remark, 30, "..."));
                    cellRemark.ToolTip = deliverInfo.Remark;
                    newRow.Cells.Add(cellRemark);
                    var cellMemo = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverInfo.Memo, 30, "..."));
                    cellMemo.ToolTip = deliverInfo.Memo;
                    newRow.Cells.Add(cellMemo);
                    TableDeliverItem.Rows.Add(newRow);
                }

            }
        }

        /// <summary>
        /// Builds a row with the given CSS class and one centered cell per value, in argument
        /// order, through AddCell.
        /// </summary>
        private TableRow AddRow(string cssClass, params string[] cellValue)
        {
            TableRow tr = new TableRow();
            tr.CssClass = cssClass;
            foreach (string c in cellValue)
            {
                tr.Cells.Add(AddCell(HorizontalAlign.Center, c));
            }
            return tr;
        }

        private TableCell AddCell(HorizontalAlign ha, string cellValue)
        {
            TableCell tc = new TableCell();
            // The value is HTML-encoded, so markup in courier names, remarks or handler names
            // shows as plain text.
            tc.Text = HttpUtility.HtmlEncode(cellValue);
            tc.HorizontalAlign = ha;
            return tc;
        }

        /// <summary>
        /// Fills one custom-field cell by reading the column named after the field from the order's
        /// custom-content row.
        /// </summary>
        protected void RptProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo field = e.Item.DataItem as FieldInfo;
                Literal literalProductText = e.Item.FindControl("LitProductText") as Literal;
                if (field.FieldType != FieldType.Images && field.FieldType != FieldType.Video)
                {
                    // This query runs once for each bound field and always takes the first row;
                    // when it returns null or no rows, the literal stays empty.
                    DataTable dataTableField = Bll.Contents.ContentManage.GetModelTypeContentDataById(ModelType.OrderModule, RequestInt32("OrderId"));
                    if (dataTableField != null && dataTableField.Rows.Count > 0)
                    {
                        literalProductText.Text = dataTableField.Rows[0][field.FieldName].ToString();
                    }
                }
            }
        }

        #endregion

        #region Private Method

        //绑定控件
        private void BindControl(OrderInfo info)
        {
            // The order number is set without encoding, while the free-text fields below go
            // through HtmlEncode.
            LblOrderNum.Text = info.OrderNum;
            LblUserName.Text = HttpUtility.HtmlEncode(info.UserName);
            LblAgentName.Text = HttpUtility.HtmlEncode(info.AgentName);
            LblClientName.Text = HttpUtility.HtmlEncode(info.ClientName);
            // A true flag shows "√"; a false flag shows "×" and also gets a fore color.
            if (info.NeedInvoice)
            {
                LblNeedInvoice.Text = "√";
            }
            else
            {
                LblNeedInvoice.Text = "×";
                LblNeedInvoice.ForeColor = Color.FromArgb(0xFF0000);
            }
            if (info.Invoiced)
            {
                LblInvoiced.Text = "√";
            }
            else
            {
                LblInvoiced.Text = "×";
                LblInvoiced.ForeColor = Color.FromArgb(0xFF0000);
            }
            LblStatus.Text = EnumToHtml(info.Status);

            // Each listed PayStatus value shows its own enum text; any other value leaves
            // LblMoneyTotal as the markup set it.
            switch (Bll.Shop.Order.GetPayStatus(info))
            {
                case PayStatus.Full:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.Full);
                    break;
                case PayStatus.Part:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.Part);
                    break;
                case PayStatus.None:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.None);
                    break;
                case PayStatus.Over:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.Over);
                    break;
            }
            LblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);
            // Invoice content is filled only when an invoice is needed; otherwise the label keeps
            // its markup text.
            if (info.NeedInvoice)
            {
                LblInvoiceContent.Text = HttpUtility.HtmlEncode(info.InvoiceContent);
            }
            LblBeginDate.Text = info.BeginDate.ToString("yyyy-MM-dd");
            LblInputTime.Text = Convert.ToString(info.InputTime);
            LblContacterName.Text = HttpUtility.HtmlEncode(info.ContacterName);
            LblAddress.Text = HttpUtility.HtmlEncode(info.Address);
            LblZipCode.Text = HttpUtility.HtmlEncode(info.ZipCode);
            LblMobile.Text = HttpUtility.HtmlEncode(info.Mobile);
            LblPhone.Text = HttpUtility.HtmlEncode(info.Phone);
            LblEmail.Text = HttpUtility.HtmlEncode(info.Email);
            LblPaymentType.Text = HttpUtility.HtmlEncode(Bll.Shop.PaymentType.GetPaymentTypeById(info.PaymentType).TypeName);
            LblDeliverType.Text = HttpUtility.HtmlEncode(Bll.Shop.DeliverType.GetDeliverTypeById(info.DeliverType).TypeName);


            // Delivery buttons are made visible only for orders with at least one practicality
            // item. For example, an order in Delivering can be shipped again or returned, while
            // one in NoDeliver can only be set to distributing.
            if (m_HavePracticality)
            {
                switch (info.DeliverStatus)
                {
                    case DeliverStatus.NoDeliver:
                        BtnSetDistributing.Visible = true;
                        break;
                    case DeliverStatus.OrderDealing:
                        BtnSendGoods.Visible = true;
                        break;
                    case DeliverStatus.Delivering:
                        BtnReturnGoods.Visible = true;
                        BtnSendGoods.Visible = true;
                        break;
                    case DeliverStatus.Arrival:
                        BtnReturnGoods.Visible = true;
                        break;
                    case DeliverStatus.Returned:
                        BtnReturnGoods.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Adds the property in full-width parentheses only when it is non-empty, then the
        /// sale-type text. For example, "Shirt" with "Red" gives "Shirt（Red）" followed by that
        /// text, and an empty property gives "Shirt" followed by that text.
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            property = string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）";
            return productName + property + Bll.Shop.Product.ShowProductType(saleType);
        }

        //绑定商品信息
        protected void RptOrderItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                OrderItemInfo orderItem = (OrderItemInfo)e.Item.DataItem;
                Literal ltrServiceTerm = e.Item.FindControl("LtrServiceTerm") as Literal;
                Literal ltrStock = e.Item.FindControl("LtrStock") as Literal;
                Label lblStockState = e.Item.FindControl("LblStockState") as Label;
                Literal ltrAfterStock = e.Item.FindControl("LtrAfterStock") as Literal;
                Literal ltrAlreadySend = e.Item.FindControl("LtrAlreadySend") as Literal;

                // Sent quantity is looked up for this product and property combination and capped
                // at the ordered amount. For example, 7 sent against an amount of 5 counts as 5,
                // so the item never needs a negative quantity.
                int alreadySendNum = DeliverItem.GetAlreadySendNum(RequestInt32("OrderID"), orderItem.ProductId, orderItem.Property);
                if (alreadySendNum > orderItem.Amount)
                {
                    alreadySendNum = orderItem.Amount;
                }
                ltrAlreadySend.Text = alreadySendNum.ToString();
                ltrServiceTerm.Text = orderItem.ServiceTerm + EnumToHtml(orderItem.ServiceTermUnit);

                if (!string.IsNullOrEmpty(orderItem.Remark))
                {
                    ((Label)e.Item.FindControl("LblItemRemark")).Text = "查看";
                    ((Label)e.Item.FindControl("LblItemRemark")).ToolTip = orderItem.Remark;
                }
                int stocks, alarm;
                // A non-empty TableName means a product, and its stock comes from the
                // property-specific data row when a property is set; an empty TableName means a
                // present looked up by the same id.
                if (!string.IsNullOrEmpty(orderItem.TableName))
                {
                    #region 计算产品库存
                    if (!string.IsNullOrEmpty(orderItem.Property))
                    {
                        ProductDataInfo productDataInfo = ProductData.GetProductDataByPropertyValue(orderItem.ProductId, orderItem.Property);
                        stocks = productDataInfo.Stocks;
                        alarm = productDataInfo.AlarmNum;
                    }
                    else
                    {
                        ProductInfo productInfo = Bll.Shop.Product.GetProductById(orderItem.ProductId);
                        stocks = productInfo.Stocks;
                        alarm = productInfo.AlarmNum;
                    }
                    #endregion

                    ltrStock.Text = stocks.ToString();
                    // Only the unsent quantity Amount minus sent is checked against stock. For
                    // example, stock 10, amount 5 and 2 sent gives 3 still needed and 7 left after
                    // shipping. An alarm level of 7 or more then shows the warning, and stock
                    // below 3 shows the shortage text.
                    if (stocks < orderItem.Amount - alreadySendNum)
                    {
                        // These state strings contain HTML and go into a Label without encoding,
                        // so the markup renders as colored text.
                        lblStockState.Text = "<font color=\"red\">库存不足</font>";
                    }
                    else if (stocks - orderItem.Amount + alreadySendNum <= alarm)
                    {
                        lblStockState.Text = "<font color=\"#FF8800\">库存报警</font>";
                    }
                    else
                    {
                        lblStockState.Text = "库存正常";
                    }
                    ltrAfterStock.Text = (stocks - orderItem.Amount + alreadySendNum).ToString();
                }
                else
                {
                    #region 计算精品库存
                    PresentInfo presentInfo = Bll.Shop.Present.GetPresentById(orderItem.ProductId);
                    // When no present is found, the stock, state and after-stock cells stay empty
                    // for this item.
                    if (presentInfo != null)
                    {
                        ltrStock.Text = presentInfo.Stocks.ToString();
                        if (presentInfo.Stocks < orderItem.Amount - alreadySendNum)
                        {
                            lblStockState.Text = "<font color=\"red\">库存不足</font>";
                        }
                        else if (presentInfo.Stocks - orderItem.Amount + alreadySendNum <= presentInfo.AlarmNum)
                        {
                            lblStockState.Text = "<font color=\"yellow\">库存报警</font>";
                        }
                        else
                        {
                            lblStockState.Text = "库存正常";
                        }
                        ltrAfterStock.Text = (presentInfo.Stocks - orderItem.Amount + alreadySendNum).ToString();
                    }
                    #endregion
                }
                // One practicality item is enough to set the flag, and later items skip the
                // character check.
                if (m_HavePracticality == false && Bll.Shop.Product.CharacterIsExists(orderItem.ProductCharacter, ProductCharacter.Practicality))
                {
                    m_HavePracticality = true;
                }
                m_SumNum += orderItem.Amount;
            }
        }

        #endregion

        #region 事件处理

        protected void BtnSendGoods_Click(object sender, EventArgs e)
        {
            // ReturnUrl points back here, and the order id comes from the hidden field set on the
            // first load.
            ResponseRedirect("SendGoods.aspx?ReturnUrl=ConsignmentManage.aspx&OrderID=" + HdnOrderId.Value);
        }

        protected void BtnReturnGoods_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ReturnGoods.aspx?ReturnUrl=ConsignmentManage.aspx&OrderID=" + HdnOrderId.Value);
        }

        protected void BtnSetDistributing_Click(object sender, EventArgs e)
        {
            // The order id here comes from the query string, while the order number for the
            // history entry comes from view state. Nothing is shown when the update returns false.
            if (Bll.Shop.Order.UpdateDeliverStatus(RequestInt32("OrderID"), DeliverStatus.OrderDealing))
            {
                Bll.Shop.OrderHistory.AddOrderHistory(ViewState["OrderNum"].ToString(), "设为配送中", "");
                WriteSuccessMsg("已将订单设为配送中。", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }

        protected void BtnPrintConsignment_Click(object sender, EventArgs e)
        {
            ResponseRedirect("PrintConsignment.aspx?OrderID=" + HdnOrderId.Value);
        }

        protected void BtnReceived_Click(object sender, EventArgs e)
        {
            int orderId;
            // A value that converts to 0 is treated as a missing order id and stops the handler.
            orderId = DataConverter.CLng(HdnOrderId.Value);
            if (orderId == 0)
            {
                WriteErrMsg("请指定OrderID！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                return;
            }
            if (Bll.Shop.Order.Recieve(orderId))
            {
                // LblOrderNum still holds the order number on postback because a Label keeps its
                // Text in view state.
                OrderHistory.AddOrderHistory(LblOrderNum.Text, "客户签收订单", "客户已签收订单");
                // Redirecting to this page reloads it so the new status and buttons are bound
                // again.
                ResponseRedirect("ConsignmentManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("签收失败！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }

        protected void BtnShowDeliverItemDetails_Click(object sender, EventArgs e)
        {
            // Uses the query-string order id, unlike the other redirects, which read the hidden
            // field.
            ResponseRedirect("ShowDeliverItemDetails.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        protected void BtnSetPrintstate_Click(object sender, EventArgs e)
        {
            int orderId;
            orderId = DataConverter.CLng(HdnOrderId.Value);
            // The toggle direction depends on the button's current text. If that text ever stops
            // matching the strings set in Page_Load, every click falls into the else branch and
            // sets the state to unprinted.
            if (BtnSetPrintstate.Text == "设为已打印")
            {
                // Writes print state 1 or 0 with the current time, then flips the button text to
                // offer the opposite action.
                Bll.Shop.Order.UpdatePrintState(1, DateTime.Now, orderId);
                BtnSetPrintstate.Text = "设为未打印";
            }
            else
            {
                Bll.Shop.Order.UpdatePrintState(0, DateTime.Now, orderId);
                BtnSetPrintstate.Text = "设为已打印";
            }
        }
        #endregion
    }
}
