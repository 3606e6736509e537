/*
 * Builds the printable order sheet for one order by filling the shop's OrderFormat template and
 * putting the HTML into lblPrintOrder. On the first request ChangePrintOrderFormat reads OrderID
 * from the query and loads the order, its items and its custom field values. It replaces
 * order-level {$...} placeholders first. Then the product-row and order-option blocks are cut out
 * with GetStringStartToEnd, repeated per item or field, and spliced back. The m_ fields are sums
 * filled by the item loop and read only when the totals are written, so that loop must come first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PrintOrder : AdminPage
    {
        /// <summary>
        /// Per-item running totals, zero on each new page instance, filled in the item loop and
        /// read when the totals are written.
        /// </summary>
        protected decimal m_SubTotal;
        protected int m_TotalPresentExp;
        protected int m_TotalPresentPoint;
        protected decimal m_TotalPresentMoney;
        protected decimal m_TotalMoney;
        protected StringBuilder m_SumInfo = new StringBuilder();
        protected int m_SumNum;
        /// <summary>
        /// HTML for {$MoneyReceipt}, set once the received and total amounts are compared.
        /// </summary>
        protected string m_MoneyReceipt = "";
        protected ExtendedLabel lblPrintOrder;
        protected ExtendedButton BtnPrint;
        protected ExtendedButton BtnShowButton;

        /// <summary>
        /// Fills the label only on the initial request. Postbacks from the buttons do not rebuild
        /// the text here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                lblPrintOrder.Text = ChangePrintOrderFormat();
            }
        }

        /// <summary>
        /// Returns the finished HTML. Each Replace acts on every occurrence in the whole working
        /// string, so the order of steps decides which values win.
        /// </summary>
        private string ChangePrintOrderFormat()
        {
            string CheckYes = "√";
            string CheckNo = "×";
            int orderId = RequestInt32("OrderID");
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            // A null-object order (IsNull) goes to WriteErrMsg with the order list as the return
            // page.
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>OrderID不存在！</li>", "OrderList.aspx");
            }
            ShopConfig shopConfigInfo = SiteConfig.ShopConfig;
            string printFormat = shopConfigInfo.OrderFormat;
            if (string.IsNullOrEmpty(printFormat))
            {
                WriteErrMsg("<li>订单打印模板不存在！</li>", "OrderList.aspx");
            }
            // The template is HTML-decoded before matching. Text fields go through EncodeText,
            // while dates and numbers use culture-dependent ToString.
            string printOrder = DataSecurity.HtmlDecode(printFormat).Replace("{$OrderNum}", EncodeText(orderInfo.OrderNum));
            printOrder = printOrder.Replace("{$OrderID}", orderInfo.OrderId.ToString());
            printOrder = printOrder.Replace("{$ClientName}", EncodeText(orderInfo.ClientName));
            printOrder = printOrder.Replace("{$UserName}", EncodeText(orderInfo.UserName));
            printOrder = printOrder.Replace("{$AgentName}", EncodeText(orderInfo.AgentName));
            printOrder = printOrder.Replace("{$BeginDate}", orderInfo.BeginDate.ToString());
            printOrder = printOrder.Replace("{$InputTime}", orderInfo.InputTime.ToString());
            if (orderInfo.NeedInvoice)
            {
                printOrder = printOrder.Replace("{$NeedInvoice}", CheckYes);
            }
            else
            {
                printOrder = printOrder.Replace("{$NeedInvoice}", CheckNo);
            }
            if (orderInfo.Invoiced)
            {
                printOrder = printOrder.Replace("{$Invoiced}", CheckYes);
            }
            else
            {
                printOrder = printOrder.Replace("{$Invoiced}", CheckNo);
            }

            printOrder = printOrder.Replace("{$Status}", EnumToHtml(orderInfo.Status));
            // Only the four listed statuses write a value; any other status leaves {$PayStatus}
            // unchanged.
            switch (Order.GetPayStatus(orderInfo))
            {
                case PayStatus.未支付:
                    printOrder = printOrder.Replace("{$PayStatus}", EnumToHtml(PayStatus.未支付));
                    break;
                case PayStatus.已支付部分款项:
                    printOrder = printOrder.Replace("{$PayStatus}", EnumToHtml(PayStatus.已支付部分款项));
                    break;
                case PayStatus.已支付全部款项:
                    printOrder = printOrder.Replace("{$PayStatus}", EnumToHtml(PayStatus.已支付全部款项));
                    break;
                case PayStatus.已超额支付款项:
                    printOrder = printOrder.Replace("{$PayStatus}", EnumToHtml(PayStatus.已超额支付款项));
                    break;

            }
            printOrder = printOrder.Replace("{$MoneyTotal}", orderInfo.MoneyTotal.ToString());
            printOrder = printOrder.Replace("{$DeliverStatus}", EnumToHtml(orderInfo.DeliverStatus));
            printOrder = printOrder.Replace("{$ContacterName}", EncodeText(orderInfo.ContacterName));
            printOrder = printOrder.Replace("{$Phone}", EncodeText(orderInfo.Phone));
            printOrder = printOrder.Replace("{$Address}", EncodeText(orderInfo.Address));
            printOrder = printOrder.Replace("{$ZipCode}", EncodeText(orderInfo.ZipCode));
            printOrder = printOrder.Replace("{$Email}", EncodeText(orderInfo.Email));
            printOrder = printOrder.Replace("{$Mobile}", EncodeText(orderInfo.Mobile));
            printOrder = printOrder.Replace("{$PaymentType}", PaymentType.GetPaymentTypeById(orderInfo.PaymentType).TypeName);
            printOrder = printOrder.Replace("{$DeliverType}", DeliverType.GetDeliverTypeById(orderInfo.DeliverType).TypeName);
            if (orderInfo.NeedInvoice)
            {
                string InvoiceStr = String.Empty;
                // Line breaks turn into '|' before splitting on '|', so each line becomes one
                // table row. For example "Title\r\nTax no" gives two rows, and a literal '|' also
                // splits.
                string InvoiceStrInfo = orderInfo.InvoiceContent.Replace("\r\n", "|");
                InvoiceStr = "<table>";
                string[] StrArray = InvoiceStrInfo.Split('|');
                for (int i = 0; i < StrArray.Length; i++)
                {
                    InvoiceStr += "<tr>";
                    InvoiceStr = InvoiceStr + "<td>" + EncodeText(StrArray[i].ToString()) + "</td>";
                    InvoiceStr += "</tr>";
                }
                InvoiceStr += "</table>";
                printOrder = printOrder.Replace("{$InvoiceContent}", InvoiceStr);
            }
            else
            {
                printOrder = printOrder.Replace("{$InvoiceContent}", "");
            }
            //商品模块
            string printProduct = GetStringStartToEnd(printOrder, DataSecurity.HtmlDecode("&lt;foreachstart&gt;&lt;/foreachstart&gt;"), DataSecurity.HtmlDecode("&lt;foreachend&gt;&lt;/foreachend&gt;"));
            if (String.IsNullOrEmpty(printProduct))
            {
                WriteErrMsg("<li>请确认打印模板中的商品列表模块被&lt;foreachstart&gt;&lt;/foreachstart&gt;与&lt;foreachend&gt;&lt;/foreachend&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            string orderInfoStr = String.Empty;
            IList<OrderItemInfo> orderItemInfo = OrderItem.GetInfoListByOrderId(orderId);
            int i1 = 0;
            // The first item replaces orderInfoStr with a fresh block, and each later item appends
            // another copy. The Replace calls then only match the newest copy, whose placeholders
            // are still unfilled. With no items the block expands to nothing.
            foreach (OrderItemInfo item in orderItemInfo)
            {
                if (i1 != 0)
                {
                    orderInfoStr += printProduct;
                }
                else
                {
                    orderInfoStr = printProduct;
                }

                // Sums are weighted by quantity. For example Amount 3 at TruePrice 4.00 adds 12.00
                // to m_SubTotal.
                m_SubTotal += item.Amount * item.TruePrice;
                m_TotalPresentExp += item.Amount * item.PresentExp;
                m_TotalPresentMoney += item.Amount * item.PresentMoney;
                m_TotalPresentPoint += item.Amount * item.PresentPoint;
                // Holds just this item's line total; it is overwritten with subtotal plus delivery
                // after the loop.
                m_TotalMoney = item.Amount * item.TruePrice;

                // Total units across all items, written to {$SumNum}.
                m_SumNum += item.Amount;

                orderInfoStr = orderInfoStr.Replace("{$ProductName}", GetProductName(EncodeText(item.ProductName), EncodeText(item.Property), item.SaleType));
                orderInfoStr = orderInfoStr.Replace("{$Unit}", EncodeText(item.Unit));
                // Quantity is written without decimals, so 3 shows as 3.
                orderInfoStr = orderInfoStr.Replace("{$Amount}", item.Amount.ToString());
                orderInfoStr = orderInfoStr.Replace("{$Original}", item.PriceMarket.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$Price}", item.Price.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$TruePrice}", item.TruePrice.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$TotalMoney}", (item.Amount * item.TruePrice).ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$ServiceTerm}", item.ServiceTerm + BasePage.EnumToHtml(item.ServiceTermUnit));
                orderInfoStr = orderInfoStr.Replace("{$ItemRemark}", EncodeText(item.Remark));
                i1++;
            }
            #region 订单选项
            {
                // Extracts the order-option block with its own decoded start and end markers.
                string printOrderOption = GetStringStartToEnd(printOrder, DataSecurity.HtmlDecode("&lt;orderoptionforeachstart&gt;&lt;/orderoptionforeachstart&gt;"), DataSecurity.HtmlDecode("&lt;orderoptionforeachend&gt;&lt;/orderoptionforeachend&gt;"));
                if (string.IsNullOrEmpty(printOrderOption))
                {
                    WriteErrMsg("<li>请确认打印模板中的订单选项模块被&lt;orderoptionforeachstart&gt;&lt;/orderoptionforeachstart&gt;与&lt;orderoptionforeachend&gt;&lt;/orderoptionforeachend&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
                }
                ModelInfo orderOptionInfo = ModelManager.GetModelInfoByModelType(ModelType.OrderInfo);
                IList<FieldInfo> fieldInfoList = Field.GetFieldList(orderOptionInfo.ModelId, false);
                string orderOption = String.Empty;
                DataTable orderOptionTable = ContentManage.GetModelTypeContentDataById(ModelType.OrderInfo, orderId);
                int ii = 0;
                // Adds one option block per model field, labelled by FieldAlias. With no fields
                // the block expands to an empty string.
                foreach (FieldInfo item in fieldInfoList)
                {
                    if (ii != 0)
                    {
                        orderOption += printOrderOption;
                    }
                    else
                    {
                        orderOption = printOrderOption;
                    }
                    orderOption = orderOption.Replace("{$FieldName}", item.FieldAlias);
                    // Reads row 0 of the order's model content, or leaves the value empty when
                    // there is no row. A column per field name is required.
                    orderOption = orderOption.Replace("{$FieldValue}", orderOptionTable.Rows.Count > 0 ? EncodeText(orderOptionTable.Rows[0][item.FieldName].ToString()) : string.Empty);

                    ii++;
                }

                // Order total is the item subtotal plus the delivery charge. For example 12.00 +
                // 5.00 renders {$OrderTotalMoney} as "12.00 + 5.00＝17.00".
                m_TotalMoney = m_SubTotal;
                m_TotalMoney += orderInfo.ChargeDeliver;
                printOrder = printOrder.Replace("{$ChargeDeliver}", orderInfo.ChargeDeliver.ToString("N2"));
                printOrder = printOrder.Replace("{$OrderTotalMoney}", m_SubTotal.ToString("N2") + " + " + orderInfo.ChargeDeliver.ToString("N2") + "＝" + m_TotalMoney.ToString("N2"));
                // Order-level gifts are added to the per-item sums, and points are followed by the
                // configured point unit and name.
                printOrder = printOrder.Replace("{$TotalPresentMoney}", (orderInfo.PresentMoney + m_TotalPresentMoney).ToString("N2"));
                printOrder = printOrder.Replace("{$TotalPresentExp}", (orderInfo.PresentExp + m_TotalPresentExp).ToString());
                printOrder = printOrder.Replace("{$TotalPresentPoint}", (orderInfo.PresentPoint + m_TotalPresentPoint).ToString() + SiteConfig.UserConfig.PointUnit + SiteConfig.UserConfig.PointName);
                // An underpaid order also shows the outstanding amount. For example a total of
                // 50.00 with 20.00 received shows 20.00 and then 30.00 owed.
                if (orderInfo.MoneyReceipt < orderInfo.MoneyTotal)
                {
                    m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>";//可能不加C#中多余的小数位数不显示
                    decimal arrearage = orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
                    m_MoneyReceipt += "<br/><font color=blue> 尚欠款：￥" + arrearage.ToString("N2") + "</font>";
                }
                else
                {
                    m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>";
                }

                // Uses decimal's default ToString rather than N2, so trailing digits follow the
                // value's scale.
                printOrder = printOrder.Replace("{$SubTotal}", m_SubTotal.ToString());
                printOrder = printOrder.Replace("{$SumInfo}", m_SumInfo.ToString());
                printOrder = printOrder.Replace("{$SumNum}", m_SumNum.ToString());
                printOrder = printOrder.Replace("{$MoneyReceipt}", m_MoneyReceipt);
                // The expanded blocks replace the extracted template text only after the
                // order-level values are in. A match needs the block's text in printOrder to equal
                // the extracted text.
                printOrder = printOrder.Replace(printProduct, orderInfoStr);
                printOrder = printOrder.Replace(printOrderOption, orderOption);
                // Runs last, so per-row {$TotalMoney} values already written stay, and only the
                // remaining occurrences get the order total.
                printOrder = printOrder.Replace("{$TotalMoney}", m_TotalMoney.ToString("N2"));
            }
            #endregion
            return printOrder;
        }

        /// <summary>
        /// Returns null or empty input as is. Otherwise it applies DataSecurity.HtmlDecode and then
        /// HttpUtility.HtmlEncode.
        /// </summary>
        private static string EncodeText(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return HttpUtility.HtmlEncode(DataSecurity.HtmlDecode(value));
        }

        /// <summary>
        /// Returns the text after the first begin marker up to the next end marker, compared
        /// ordinally, or the rest of the string when end is empty. Empty input gives "". Any
        /// exception, such as a negative length when end is absent, is swallowed and "" is
        /// returned.
        /// </summary>
        private string GetStringStartToEnd(string str, string begin, string end)
        {
            string valueStr = string.Empty;
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            try
            {
                int beginIndex = str.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
                if (end.Length == 0)
                {
                    return str.Substring(beginIndex, str.Length - beginIndex);
                }
                int endIndex = str.IndexOf(end, beginIndex, StringComparison.Ordinal);

                valueStr = str.Substring(beginIndex, endIndex - beginIndex);
            }
            catch
            {
            }

            return valueStr;
        }

        /// <summary>
        /// Wraps a non-empty property in full-width parentheses and appends
        /// Product.ShowProductType's text for the sale type.
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            property = (string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）");

            return (productName + property + Product.ShowProductType(saleType));
        }

        /// <summary>
        /// Returns to order management for the same OrderID.
        /// </summary>
        protected void BtnShowButton_Click(object sender, EventArgs e)
        {
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }
    }
}
