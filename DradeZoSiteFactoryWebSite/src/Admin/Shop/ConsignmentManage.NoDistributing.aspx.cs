/*
 * An admin page that shows one order for shipping work: its header fields, its items with stock
 * state, product custom fields, and its latest delivery or return record. The order of binding
 * matters: RptOrderItem is bound first, and its item handler sets m_HavePracticality, m_ProductId
 * and m_SumNum. BindControl then uses m_HavePracticality to decide which action button to show,
 * and RptProduct's handler uses m_ProductId to load custom field values. Button handlers take the
 * order id from HdnOrderId and either redirect to the send, return or print pages or mark the
 * order as received.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 订单管理页面
    /// </summary>
    public class ConsignmentManage : AdminPage
    {
        /// <summary>
        /// 列表中的可发货商品明细合计
        /// </summary>
        protected int m_SumNum = 0;

        /// <summary>
        /// 包涵实物商品
        /// </summary>
        bool m_HavePracticality;

        /// <summary>
        /// 订单中第一个商品的编号
        /// </summary>
        int m_ProductId;

        protected ExtendedSiteMapPath SmpNavigator;
        protected Label LblOrderNum;
        protected Label LblClientName;
        protected Label LblUserName;
        protected Label LblAgentName;
        protected Label LblBeginDate;
        protected Label LblInputTime;
        protected Label LblNeedInvoice;
        protected Label LblInvoiced;
        protected ExtendedLabel LblStatus;
        protected ExtendedLabel LblMoneyTotal;
        protected ExtendedLabel LblDeliverStatus;
        protected Label LblContacterName;
        protected Label LblPhone;
        protected Label LblAddress;
        protected Label LblZipCode;
        protected Label LblEmail;
        protected Label LblMobile;
        protected Label LblPaymentType;
        protected Label LblDeliverType;
        protected Label LblInvoiceContent;
        protected Repeater RptProduct;
        protected Repeater RptOrderItem;
        protected Table TableDeliverItem;
        protected ExtendedButton BtnPrintConsignment;
        protected HiddenField HdnOrderId;
        protected ExtendedButton BtnSendGoods;
        protected ExtendedButton BtnReceived;
        protected ExtendedButton BtnReturnGoods;

        /// <summary>
        /// 加载时
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The order id comes from the OrderID query string value.
                Model.Shop.OrderInfo orderInfo = Order.GetOrderById(RequestInt32("OrderID"));
                if (!orderInfo.IsNull)
                {
                    //绑定订单明细
                    RptOrderItem.DataSource = OrderItem.GetInfoListByOrderId(orderInfo.OrderId);
                    // Must run before BindControl and before RptProduct is bound, because
                    // RptOrderItem_ItemDataBound sets the fields those steps read.
                    RptOrderItem.DataBind();
                    // Kept in the page so that button postbacks know which order they act on.
                    HdnOrderId.Value = orderInfo.OrderId.ToString();
                    //绑定订单信息
                    BindControl(orderInfo);
                }
                else
                {
                    WriteErrMsg("<li>未找到对应的订单信息！</li>");
                }

                //绑定自定义字段(不包含实物字段)
                ModelInfo model = Bll.CommonModel.ModelManager.GetModelInfoByModelType(ModelType.Product);
                IList<Model.CommonModel.FieldInfo> fieldInfoList = Bll.CommonModel.Field.GetFieldList(model.ModelId, false);
                IList<Model.CommonModel.FieldInfo> modelFieldInfo = new List<Model.CommonModel.FieldInfo>();
                foreach (var field in fieldInfoList)
                {
                    // Keeps every field except Practicality and Text types;
                    // RptProduct_ItemDataBound checks the same two types again.
                    if (field.FieldType != FieldType.Practicality && field.FieldType != FieldType.Text)
                    {
                        modelFieldInfo.Add(field);
                    }
                }
                RptProduct.DataSource = modelFieldInfo;
                // Triggers RptProduct_ItemDataBound once per kept field, each reading the product
                // chosen earlier through m_ProductId.
                RptProduct.DataBind();

                //显示当前的发退货信息
                DeliverItemInfo deliverItemInfo = DeliverItem.GetCurrentDeliverItemByOrderId(orderInfo.OrderId);
                if (!deliverItemInfo.IsNull)
                {
                    TableRow row;
                    string courierName;
                    string deliverDirection;
                    // Any direction other than Deliver is shown as a return.
                    if (deliverItemInfo.DeliverDirection == (int) DeliverItemDirection.Deliver)
                    {
                        courierName = Courier.GetCourier(deliverItemInfo.CourierId).ShortName;
                        deliverDirection = "发货";
                        // Header and data line up: 7 headers here, and the data row gets 5 values
                        // plus the remark and memo cells, making 7.
                        TableDeliverItem.Rows.Add(AddRow("tdbgleft",
                            new string[] {"发退货状态", "快递公司", "快递单号", "发货日期", "经手人", "备注", "内部记录"}));
                        row = AddRow("tdbg",
                            new string[]
                            {
                                deliverDirection, courierName, deliverItemInfo.ExpressNumber,
                                deliverItemInfo.DeliverDate.ToString("yyyy-MM-dd"), deliverItemInfo.HandlerName
                            });
                    }
                    else
                    {
                        // For a return the header has 5 columns and the data row 3 values plus
                        // remark and memo, again matching.
                        deliverDirection = "退货";
                        TableDeliverItem.Rows.Add(AddRow("tdbgleft",
                            new string[] { "发退货状态", "退货日期", "经手人", "退货原因", "内部记录" }));
                        row = AddRow("tdbg",
                            new string[]
                            {
                                deliverDirection,
                                deliverItemInfo.DeliverDate.ToString("yyyy-MM-dd"), deliverItemInfo.HandlerName
                            });
                    }
                    // The cell shows text shortened by StringHelper.SubString with a limit of 30
                    // and a "..." suffix, while the tooltip keeps the full remark.
                    TableCell remarkCell = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverItemInfo.Remark, 30, "..."));
                    remarkCell.ToolTip = deliverItemInfo.Remark;
                    row.Cells.Add(remarkCell);
                    TableCell memoCell = AddCell(HorizontalAlign.Left, StringHelper.SubString(deliverItemInfo.Memo, 30, "..."));
                    memoCell.ToolTip = deliverItemInfo.Memo;
                    row.Cells.Add(memoCell);
                    TableDeliverItem.Rows.Add(row);
                }
            }
        }

        /// <summary>
        /// Builds one row holding a centred cell for each value, in the given order; params lets
        /// callers pass an array or separate strings.
        /// </summary>
        private TableRow AddRow(string cssClass, params string[] cellValue)
        {
            TableRow tr = new TableRow();
            tr.CssClass = cssClass;
            foreach (var value in cellValue)
            {
                tr.Cells.Add(AddCell(HorizontalAlign.Center,value));
            }
            return tr;
        }

        private TableCell AddCell(HorizontalAlign ha, string cellValue)
        {
            TableCell cell = new TableCell();
            // Values are HTML-encoded, so text such as "<b>" shows literally and is not rendered
            // as markup.
            cell.Text = HttpUtility.HtmlEncode(cellValue);
            cell.HorizontalAlign = ha;
            return cell;
        }
        /// <summary>
        /// 绑定自定义字段
        /// </summary>
        protected void RptProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no data item and are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                Literal litProductText = e.Item.FindControl("LitProductText") as Literal;
                if (fieldInfo.FieldType != FieldType.Practicality && fieldInfo.FieldType != FieldType.Text)
                {
                    // Runs one query per field row, all for the same m_ProductId; only the first
                    // returned row is read, and the field name selects its column.
                    DataTable dt =ContentManage.GetModelTypeContentDataById(ModelType.Product, m_ProductId);
                    if (dt != null)
                    {
                        litProductText.Text = dt.Rows[0][fieldInfo.FieldName].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 绑定控件内容.
        /// </summary>
        private void BindControl(Model.Shop.OrderInfo info)
        {
            LblOrderNum.Text = HttpUtility.HtmlEncode(info.OrderNum);
            LblUserName.Text = HttpUtility.HtmlEncode(info.UserName);
            LblAgentName.Text = HttpUtility.HtmlEncode(info.AgentName);
            LblClientName.Text = HttpUtility.HtmlEncode(info.ClientName);
            // Shows a check mark or a cross for whether an invoice is needed.
            if (info.NeedInvoice)
            {
                LblNeedInvoice.Text = "√";
            }
            else
            {
                LblNeedInvoice.Text = "×";
                LblNeedInvoice.ForeColor = Color.FromArgb(0xff0000);
            }
            if (info.Invoiced)
            {
                LblInvoiced.Text = "√";
            }
            else
            {
                LblInvoiced.Text = "×";
                LblInvoiced.ForeColor = Color.FromArgb(0xff0000);
            }

            LblStatus.Text = EnumToHtml(info.Status);

            //付款状态
            switch (Order.GetPayStatus(info))
            {
                // Unlike the list page, this switch also shows the Returned state.
                case PayStatus.NoPay:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.NoPay);
                    break;
                case PayStatus.UnConfirm:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.UnConfirm);
                    break;
                case PayStatus.Confirmed:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.Confirmed);
                    break;
                case PayStatus.Returned:
                    LblMoneyTotal.Text = EnumToHtml(PayStatus.Returned);
                    break;
            }
            //发货状态
            LblDeliverStatus.Text = EnumToHtml(info.DeliverStatus);
            // Invoice content is shown only when an invoice is needed.
            if (info.NeedInvoice)
            {
                LblInvoiceContent.Text = HttpUtility.HtmlEncode(info.InvoiceContent);
            }
            LblBeginDate.Text = (info.BeginDate.ToString("yyyy-MM-dd"));
            LblInputTime.Text = Convert.ToString(info.InputTime);
            LblContacterName.Text = HttpUtility.HtmlEncode(info.ContacterName);
            LblAddress.Text = HttpUtility.HtmlEncode(info.Address);
            LblZipCode.Text = HttpUtility.HtmlEncode(info.ZipCode);
            LblMobile.Text = HttpUtility.HtmlEncode(info.Mobile);
            LblPhone.Text = HttpUtility.HtmlEncode(info.Phone);
            LblEmail.Text = HttpUtility.HtmlEncode(info.Email);
            LblPaymentType.Text = HttpUtility.HtmlEncode(PaymentType.GetPaymentTypeById(info.PaymentType).TypeName);
            LblDeliverType.Text = HttpUtility.HtmlEncode(DeliverType.GetDeliverTypeById(info.DeliverType).TypeName);
            //判定，此订单为已签收，允许退货
            if (m_HavePracticality)
            {
                // Action buttons are considered only when at least one item is physical; each
                // deliver status turns on at most one button, and this code never hides them.
                switch (info.DeliverStatus)
                {
                    case DeliverStatus.UnDeliver:
                        BtnSendGoods.Visible = true;
                        break;
                    case DeliverStatus.UnReceived:
                        BtnReceived.Visible = true;
                        break;
                    case DeliverStatus.Received:
                        BtnReturnGoods.Visible = true;
                        break;
                }
            }
        }

        /// <summary>
        /// 订单项目详细列表的名称字段
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            // For example "Pen" with property "Blue" becomes "Pen（Blue）" followed by the text from
            // Product.ShowProductType for the sale type.
            property = string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）";
            return productName + property + Product.ShowProductType(saleType);
        }
        /// <summary>
        /// 订单明细表的明细绑定处理
        /// </summary>
        protected void RptOrderItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                OrderItemInfo orderItem = (OrderItemInfo)e.Item.DataItem;

                Literal litServiceTerm = e.Item.FindControl("LtrServiceTerm") as Literal;
                Literal litStock = e.Item.FindControl("LtrStock") as Literal;
                Label lblStockState = e.Item.FindControl("LblStockState") as Label;

                // Service term is shown as the number followed by its unit's display text.
                litServiceTerm.Text = orderItem.ServiceTerm + EnumToHtml(orderItem.ServiceTermUnit);
                //若备注信息存在则显示
                if (!string.IsNullOrEmpty(orderItem.Remark))
                {
                    ((Label)e.Item.FindControl("LblItemRemark")).Text = "查看";
                    ((Label)e.Item.FindControl("LblItemRemark")).ToolTip = orderItem.Remark;
                }
                //显示库存
                if (!string.IsNullOrEmpty(orderItem.TableName))
                {
                    // Only the first item with a TableName sets the product id, which the custom
                    // fields section then uses.
                    if (m_ProductId == 0)
                    {
                        m_ProductId = orderItem.ProductId;
                    }
                    Model.Shop.ProductInfo productInfo = Product.GetProductById(orderItem.ProductId);
                    if (productInfo != null)
                    {
                        litStock.Text = productInfo.Stocks.ToString();
                        // Shortage when stock is below the ordered amount, for example stock 5 and
                        // amount 8; the stock literal is then forced to "0".
                        if (productInfo.Stocks < orderItem.Amount)
                        {
                            lblStockState.Text = "<font color=\"red\">库存不足</font>";
                            litStock.Text = "0";
                        }
                        else if (productInfo.Stocks - orderItem.Amount <= productInfo.AlarmNum)
                        {
                            // Alarm when the stock left after this order is at or under AlarmNum,
                            // for example stock 10, amount 8, alarm 2 gives 2, which is not above
                            // 2.
                            lblStockState.Text = "<font color=\"#FF8800\">库存报警</font>";
                        }
                        else
                        {
                            lblStockState.Text = "库存正常";
                        }
                    }
                }
                else//赠品
                {
                    // Items without a TableName are treated as presents and looked up by the same
                    // ProductId.
                    Model.Shop.PresentInfo presentInfo = Present.GetPresentById(orderItem.ProductId);
                    if (presentInfo != null)
                    {
                        litStock.Text = presentInfo.Stocks.ToString();
                        if (presentInfo.Stocks < orderItem.Amount)
                        {
                            lblStockState.Text = "<font color=\"red\">库存不足</font>";
                            litStock.Text = "0";
                        }
                        else if (presentInfo.Stocks - orderItem.Amount <= presentInfo.AlarmNum)
                        {
                            // Same three-way stock check as for products, but the alarm is
                            // coloured "yellow" instead of "#FF8800".
                            lblStockState.Text = "<font color=\"yellow\">库存报警</font>";
                        }
                        else
                        {
                            lblStockState.Text = "库存正常";
                        }
                    }
                }
                //存在实物商品
                if (!m_HavePracticality)
                {
                    // Once a physical item is found the flag stays true and later items skip this
                    // check.
                    if (Product.CharacterIsExists(orderItem.ProductCharacter, ProductCharacter.Practicality))
                    {
                        m_HavePracticality = true;
                    }
                }

                // Adds every bound item's amount, presents included, to the page total.
                m_SumNum += orderItem.Amount;
            }
        }
        /// <summary>
        /// 发货
        /// </summary>
        protected void BtnSendGoods_Click(object sender, EventArgs e)
        {
            // The send page receives this page as its ReturnUrl along with the order id.
            ResponseRedirect("SendGoods.aspx?ReturnUrl=ConsignmentManage.aspx&OrderID=" + HdnOrderId.Value);
        }
        /// <summary>
        /// 退货
        /// </summary>
        protected void BtnReturnGoods_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ReturnGoods.aspx?ReturnUrl=ConsignmentManage.aspx&OrderID=" + HdnOrderId.Value);
        }
        /// <summary>
        /// 打印发货单
        /// </summary>
        protected void BtnPrintConsignment_Click(object sender, EventArgs e)
        {
            ResponseRedirect("PrintConsignment.aspx?OrderID=" + HdnOrderId.Value);
        }
        /// <summary>
        /// 设置未签收的订单为已签收
        /// </summary>
        protected void BtnReceived_Click(object sender, EventArgs e)
        {
            // A missing or non-numeric hidden value converts to 0 and is rejected below.
            int orderId = DataConverter.CLng(HdnOrderId.Value);
            if (orderId == 0)
            {
                WriteErrMsg("请指定OrderID！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                return;
            }
            // On success this page is reloaded so the status labels and buttons reflect the
            // received state.
            if (Order.Recieve(orderId))
            {
                ResponseRedirect("ConsignmentManage.aspx?OrderID=" + HdnOrderId.Value);
            }
            else
            {
                // On failure, the error message links back to the order management page for the
                // same order.
                WriteErrMsg("签收失败！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
            }
        }
    }
}
