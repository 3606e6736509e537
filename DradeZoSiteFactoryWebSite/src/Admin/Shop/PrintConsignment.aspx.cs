/*
 * Renders a printable consignment note for the order named by the OrderID query value and places
 * the HTML in LblConsignment. On the first load, Page_Load fetches the order and calls
 * ChangePrintOrderFormat. That method picks a template by order kind and fills its {$...}
 * placeholders. It also repeats two marked blocks, one per order item and one per ordering-model
 * field, and uses GetStringStartToEnd to cut those blocks out. Running totals gather in the m_
 * fields while the item block is repeated, and they are written into the template afterwards. The
 * two buttons either record the order's print state or go to the consignment management page.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory;
    using DradeZo.SiteFactory.Bll.CommonModel;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.CommonModel;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web.UI.WebControls;

    public class PrintConsignment : AdminPage
    {
        /// <summary>
        /// Running totals for one rendering, filled while ChangePrintOrderFormat walks the order
        /// items and read back when it writes the summary placeholders.
        /// </summary>
        protected decimal m_SubTotal = decimal.Zero;
        protected StringBuilder m_SumInfo = new StringBuilder();
        protected int m_SumNum;
        protected int m_TotalPresentExp;
        protected int m_TotalPresentPoint;
        protected decimal m_TotalPresentMoney = decimal.Zero;
        protected decimal m_TotalMoney = decimal.Zero;
        protected string m_MoneyReceipt = "";
        protected ExtendedLabel LblConsignment;
        protected ExtendedButton BtnPrint;
        protected ExtendedButton BtnShowOnsignment;

        /// <summary>
        /// Records print state value 1 and the current time for the order named in the query
        /// string; the page is not re-rendered here.
        /// </summary>
        protected void BtnPrint_Click(object sender, EventArgs e)
        {
            Order.UpdatePrintState(1, DateTime.Now, RequestInt32("OrderID"));
        }

        protected void BtnShowOnsignment_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ConsignmentManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        /// <summary>
        /// Builds the whole consignment HTML, so every placeholder it does not replace stays as
        /// literal text in the output.
        /// </summary>
        private string ChangePrintOrderFormat(OrderInfo orderInfo)
        {
            string yesMark = "√";
            string noMark = "×";
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>OrderID不存在！</li>", "ConsignmentManage.aspx");
            }
            ShopConfig shopConfig = SiteConfig.ShopConfig;
            string template = "";
            // Only Common and Integral orders get a template; any other kind leaves template empty
            // and reaches the error below.
            if (orderInfo.OrderKind == OrderKind.Common)
            {
                template = shopConfig.ConsignmentFormat.ToString();
            }
            else if (orderInfo.OrderKind == OrderKind.Integral)
            {
                template = shopConfig.CreditConsignmentFormat.ToString();
            }
            if (string.IsNullOrEmpty(template))
            {
                WriteErrMsg("<li>发货单打印模板不存在！</li>", "ConsignmentManage.aspx");
            }
            string srcStr = template.Replace("{$OrderNum}", orderInfo.OrderNum);
            srcStr = srcStr.Replace("{$OrderID}", orderInfo.OrderId.ToString());
            // Free-text order fields are HTML-encoded because the result is assigned as raw label
            // markup; numeric and date fields are inserted as-is.
            srcStr = srcStr.Replace("{$ClientName}", DataSecurity.HtmlEncode(orderInfo.ClientName));
            srcStr = srcStr.Replace("{$UserName}", DataSecurity.HtmlEncode(orderInfo.UserName));
            srcStr = srcStr.Replace("{$AgentName}", DataSecurity.HtmlEncode(orderInfo.AgentName));
            srcStr = srcStr.Replace("{$BeginDate}", orderInfo.BeginDate.ToString());
            srcStr = srcStr.Replace("{$InputTime}", orderInfo.InputTime.ToString());
            if (orderInfo.NeedInvoice)
            {
                srcStr = srcStr.Replace("{$NeedInvoice}", yesMark);
            }
            else
            {
                srcStr = srcStr.Replace("{$NeedInvoice}", noMark);
            }
            if (orderInfo.Invoiced)
            {
                srcStr = srcStr.Replace("{$Invoiced}", yesMark);
            }
            else
            {
                srcStr = srcStr.Replace("{$Invoiced}", noMark);
            }
            srcStr = srcStr.Replace("{$Status}", EnumToHtml(orderInfo.Status));
            PayStatus payStatus = Order.GetPayStatus(orderInfo);
            // Only these four pay states are handled; any other value leaves {$PayStatus} in the
            // template unchanged.
            switch (payStatus)
            {
                case PayStatus.NoPay:
                    srcStr = srcStr.Replace("{$PayStatus}", EnumToHtml(PayStatus.NoPay));
                    break;

                case PayStatus.Prepare:
                    srcStr = srcStr.Replace("{$PayStatus}", EnumToHtml(PayStatus.Prepare));
                    break;

                case PayStatus.HadPay:
                    srcStr = srcStr.Replace("{$PayStatus}", EnumToHtml(PayStatus.HadPay));
                    break;

                case PayStatus.PartPay:
                    srcStr = srcStr.Replace("{$PayStatus}", EnumToHtml(PayStatus.PartPay));
                    break;
            }
            srcStr = srcStr.Replace("{$MoneyTotal}", orderInfo.MoneyTotal.ToString());
            srcStr = srcStr.Replace("{$DeliverStatus}", EnumToHtml(orderInfo.DeliverStatus));
            srcStr = srcStr.Replace("{$ContacterName}", DataSecurity.HtmlEncode(orderInfo.ContacterName));
            srcStr = srcStr.Replace("{$Phone}", DataSecurity.HtmlEncode(orderInfo.Phone));
            srcStr = srcStr.Replace("{$Address}", DataSecurity.HtmlEncode(orderInfo.Address));
            srcStr = srcStr.Replace("{$ZipCode}", DataSecurity.HtmlEncode(orderInfo.ZipCode));
            srcStr = srcStr.Replace("{$Email}", DataSecurity.HtmlEncode(orderInfo.Email));
            srcStr = srcStr.Replace("{$Mobile}", DataSecurity.HtmlEncode(orderInfo.Mobile));
            srcStr = srcStr.Replace("{$PaymentType}", PaymentType.GetPaymentTypeById(orderInfo.PaymentType).TypeName);
            srcStr = srcStr.Replace("{$DeliverType}", DeliverType.GetDeliverTypeById(orderInfo.DeliverType).TypeName);
            if (orderInfo.NeedInvoice)
            {
                string invoiceHtml = string.Empty;
                // Line breaks become '|' before splitting, so a '|' typed in the invoice text also
                // starts a new row. Each piece is encoded and put in its own table row, so
                // "A\r\nB" gives two rows.
                string invoiceLines = orderInfo.InvoiceContent.Replace("\r\n", "|");
                invoiceHtml = "<table>";
                string[] strArray = invoiceLines.Split(new char[] { '|' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    invoiceHtml = invoiceHtml + "<tr>";
                    invoiceHtml = invoiceHtml + "<td>" + DataSecurity.HtmlEncode(strArray[i].ToString()) + "</td>";
                    invoiceHtml = invoiceHtml + "</tr>";
                }
                invoiceHtml = invoiceHtml + "</table>";
                srcStr = srcStr.Replace("{$InvoiceContent}", invoiceHtml);
            }
            else
            {
                srcStr = srcStr.Replace("{$InvoiceContent}", "");
            }
            // The text between the item markers serves as the per-item row template; the markers
            // themselves stay in srcStr.
            string stringStartToEnd = GetStringStartToEnd(srcStr, "<!--foreachstart-->", "<!--foreachend-->");
            if (string.IsNullOrEmpty(stringStartToEnd))
            {
                WriteErrMsg("<li>请确认打印模板中的商品列表模块被&lt;!--foreachstart--&gt;与&lt;!--foreachend--&gt;标签包括</li>", "ConsignmentManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            string itemsHtml = string.Empty;
            IList<OrderItemInfo> infoListByOrderId = OrderItem.GetInfoListByOrderId(RequestInt32("OrderID"));
            int index = 0;
            // Each pass appends a fresh copy of the row template and then runs Replace on the
            // whole accumulated string. Copies from earlier passes no longer hold placeholders, so
            // only the new copy is filled.
            foreach (OrderItemInfo orderItem in infoListByOrderId)
            {
                if (index != 0)
                {
                    itemsHtml = itemsHtml + stringStartToEnd;
                }
                else
                {
                    itemsHtml = stringStartToEnd;
                }
                // Line value is Amount times TruePrice, for example 2 × 12.50 adds 25.00 to the
                // subtotal; gift experience, money and points are likewise multiplied by quantity.
                this.m_SubTotal += orderItem.Amount * orderItem.TruePrice;
                this.m_TotalPresentExp += orderItem.Amount * orderItem.PresentExp;
                this.m_TotalPresentMoney += orderItem.Amount * orderItem.PresentMoney;
                this.m_TotalPresentPoint += orderItem.Amount * orderItem.PresentPoint;
                this.m_TotalMoney = orderItem.Amount * orderItem.TruePrice;
                itemsHtml = itemsHtml.Replace("{$ProductName}", this.GetProductName(orderItem.ProductName, orderItem.Property, orderItem.SaleType));
                itemsHtml = itemsHtml.Replace("{$Unit}", orderItem.Unit);
                // Amount is an integer, so the "N2" format shows it with two decimals, for example
                // 2 becomes "2.00".
                itemsHtml = itemsHtml.Replace("{$Amount}", orderItem.Amount.ToString("N2"));
                itemsHtml = itemsHtml.Replace("{$Original}", orderItem.PriceMarket.ToString("N2"));
                itemsHtml = itemsHtml.Replace("{$Price}", orderItem.Price.ToString("N2"));
                itemsHtml = itemsHtml.Replace("{$TruePrice}", orderItem.TruePrice.ToString("N2"));
                // This fills {$TotalMoney} inside the item row with the line total; occurrences
                // elsewhere in the template are filled later with the grand total, and that later
                // step only works because the rows are spliced in first.
                itemsHtml = itemsHtml.Replace("{$TotalMoney}", (orderItem.Amount * orderItem.TruePrice).ToString("N2"));
                itemsHtml = itemsHtml.Replace("{$ServiceTerm}", orderItem.ServiceTerm.ToString() + EnumToHtml(orderItem.ServiceTermUnit));
                itemsHtml = itemsHtml.Replace("{$ItemRemark}", DataSecurity.HtmlEncode(orderItem.Remark));
                itemsHtml = itemsHtml.Replace("{$PresentExp}", orderItem.PresentExp.ToString());
                this.m_SumNum += orderItem.Amount;
                index++;
            }
            // The same block-repeat approach is used for order options: one copy of this segment
            // for each field of the Ordering model.
            string orderOptionTemplate = GetStringStartToEnd(srcStr, "<!--orderoptionforeachstart-->", "<!--orderoptionforeachend-->");
            if (string.IsNullOrEmpty(orderOptionTemplate))
            {
                WriteErrMsg("<li>请确认打印模板中的订单选项模块被&lt;!--OrderOptionforeachstart--&gt;与&lt;!--OrderOptionforeachEnd--&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            ModelInfo modelInfoByModelType = ModelManager.GetModelInfoByModelType(ModelType.Ordering);
            IList<FieldInfo> fieldList = Field.GetFieldList(modelInfoByModelType.ModelId, false);
            string orderOptionsHtml = string.Empty;
            DataTable table = ContentManage.GetModelTypeContentDataById(ModelType.Ordering, orderInfo.OrderId);
            int fieldIndex = 0;
            // The alias is the printed label, and the value comes from the column named by
            // FieldName in the first row of this order's ordering-model data; with no rows every
            // value is empty.
            foreach (FieldInfo field in fieldList)
            {
                if (fieldIndex != 0)
                {
                    orderOptionsHtml = orderOptionsHtml + orderOptionTemplate;
                }
                else
                {
                    orderOptionsHtml = orderOptionTemplate;
                }
                orderOptionsHtml = orderOptionsHtml.Replace("{$FieldName}", field.FieldAlias);
                orderOptionsHtml = orderOptionsHtml.Replace("{$FieldValue}", table.Rows.Count > 0 ? DataSecurity.HtmlEncode(table.Rows[0][field.FieldName].ToString()) : string.Empty);
                fieldIndex++;
            }
            // The grand total is the item subtotal plus the delivery charge, for example 250.00 +
            // 10.00 shows as "250.00 + 10.00＝260.00".
            this.m_TotalMoney = this.m_SubTotal;
            this.m_TotalMoney += orderInfo.ChargeDeliver;
            srcStr = srcStr.Replace("{$ChargeDeliver}", orderInfo.ChargeDeliver.ToString("N2"));
            srcStr = srcStr.Replace("{$OrderTotalMoney}", this.m_SubTotal.ToString("N2") + " + " + orderInfo.ChargeDeliver.ToString("N2") + "＝" + this.m_TotalMoney.ToString("N2"));
            srcStr = srcStr.Replace("{$TotalPresentMoney}", (orderInfo.PresentMoney + this.m_TotalPresentMoney).ToString("N2"));
            // Order-level gift experience counts only for non-Integral orders; item-level
            // experience is always added.
            srcStr = srcStr.Replace("{$TotalPresentExp}", (((orderInfo.OrderKind == OrderKind.Integral) ? 0 : orderInfo.PresentExp) + this.m_TotalPresentExp).ToString());
            srcStr = srcStr.Replace("{$TotalPresentPoint}", (orderInfo.PresentPoint + this.m_TotalPresentPoint).ToString() + SiteConfig.UserConfig.PointUnit + SiteConfig.UserConfig.PointName);
            // The amount received is formatted only for Common orders; for other kinds
            // m_MoneyReceipt stays empty, so {$MoneyReceipt} is cleared.
            if (orderInfo.OrderKind == OrderKind.Common)
            {
                // When the order is underpaid the difference is shown as well, for example a total
                // of 100 with 60 received adds an owed amount of 40.00.
                if (orderInfo.MoneyReceipt < orderInfo.MoneyTotal)
                {
                    this.m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>";
                    decimal amountOwed = orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
                    this.m_MoneyReceipt = this.m_MoneyReceipt + "<br/><font color=blue> 尚欠款：￥" + amountOwed.ToString("N2") + "</font>";
                }
                else
                {
                    this.m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>";
                }
            }
            // {$SubTotal} uses default decimal formatting, unlike the "N2" figures around it.
            srcStr = srcStr.Replace("{$SubTotal}", this.m_SubTotal.ToString());
            srcStr = srcStr.Replace("{$SumInfo}", this.m_SumInfo.ToString());
            srcStr = srcStr.Replace("{$MoneyReceipt}", this.m_MoneyReceipt);
            srcStr = srcStr.Replace("{$SumNum}", this.m_SumNum.ToString());
            // Replaces the original block text between the markers with the rows built above; with
            // no items itemsHtml is empty and the block disappears.
            srcStr = srcStr.Replace(stringStartToEnd, itemsHtml);
            srcStr = srcStr.Replace(orderOptionTemplate, orderOptionsHtml);
            srcStr = srcStr.Replace("{$TotalMoney}", this.m_TotalMoney.ToString("N2"));
            DeliverItemInfo currentDeliverItemByOrderId = DeliverItem.GetCurrentDeliverItemByOrderId(orderInfo.OrderId);
            // Delivery details come from the order's current delivery record; without one every
            // delivery placeholder is cleared.
            if (!currentDeliverItemByOrderId.IsNull)
            {
                // A direction of 1 prints as shipment, and any other value prints as return.
                srcStr = srcStr.Replace("{$DeliverDirection}", (currentDeliverItemByOrderId.DeliverDirection == 1) ? "发货" : "退货");
                srcStr = srcStr.Replace("{$CourierId}", Courier.GetCourier(currentDeliverItemByOrderId.CourierId).ShortName);
                srcStr = srcStr.Replace("{$ExpressNumber}", currentDeliverItemByOrderId.ExpressNumber);
                srcStr = srcStr.Replace("{$DeliverDate}", currentDeliverItemByOrderId.DeliverDate.ToString("yyyy-MM-dd"));
                srcStr = srcStr.Replace("{$HandlerName}", currentDeliverItemByOrderId.HandlerName);
                srcStr = srcStr.Replace("{$Remark}", DataSecurity.HtmlEncode(currentDeliverItemByOrderId.Remark));
            }
            else
            {
                srcStr = srcStr.Replace("{$DeliverDirection}", "");
                srcStr = srcStr.Replace("{$CourierId}", "");
                srcStr = srcStr.Replace("{$ExpressNumber}", "");
                srcStr = srcStr.Replace("{$DeliverDate}", "");
                srcStr = srcStr.Replace("{$HandlerName}", "");
                srcStr = srcStr.Replace("{$Remark}", "");
            }
            return srcStr;
        }

        /// <summary>
        /// Appends the property in full-width parentheses when it is present, then the sale-type
        /// label from Product.ShowProductType, for example "Shirt（Red）" followed by that label.
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            property = string.IsNullOrEmpty(property) ? string.Empty : ("（" + property + "）");
            return (productName + property + Product.ShowProductType(saleType));
        }

        /// <summary>
        /// Returns the text between the first begin marker and the next end marker after it. For
        /// "a&lt;!--s--&gt;X&lt;!--e--&gt;" with those markers, startIndex is 1 + 8 = 9, endIndex
        /// is 10, and the result is "X".
        /// </summary>
        private string GetStringStartToEnd(string str, string begin, string end)
        {
            string result = string.Empty;
            // Empty or null input returns an empty string, which callers treat as a missing block.
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            try
            {
                int startIndex = str.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
                // An empty end marker returns everything after the begin marker.
                if (end.Length == 0)
                {
                    return str.Substring(startIndex, str.Length - startIndex);
                }
                // If the end marker is not found, endIndex is -1 and Substring throws; the empty
                // catch turns that into an empty result.
                int endIndex = str.IndexOf(end, startIndex, StringComparison.Ordinal);
                result = str.Substring(startIndex, endIndex - startIndex);
            }
            catch
            {
            }
            return result;
        }

        /// <summary>
        /// Rendering happens only on the first request; postbacks from the buttons leave the label
        /// to view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.Page.IsPostBack)
            {
                OrderInfo orderById = Order.GetOrderById(RequestInt32("OrderID"));
                if (!orderById.IsNull)
                {
                    this.LblConsignment.Text = this.ChangePrintOrderFormat(orderById);
                }
                else
                {
                    WriteErrMsg("<li>未找到对应的订单信息！</li>", "ConsignmentManage.aspx");
                }
            }
        }
    }
}
