/*
 * Builds the printable consignment note for one order by filling the shop's ConsignmentFormat
 * template with order data and putting the HTML into LblConsignment. Page_Load loads the order for
 * the OrderID query value on the first request, and ChangePrintOrderFormat does all substitution.
 * Order-level {$...} placeholders are replaced first. Then the product-row and order-option blocks
 * are cut out with GetStringStartToEnd, repeated once per item or field, and spliced back. The m_
 * fields are sums filled by the item loop and read only when the totals are written, so that loop
 * must run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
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
    public class PrintConsignment : AdminPage
    {
        /// <summary>
        /// Running totals over the order items, summed in ChangePrintOrderFormat. They start at
        /// zero on each new page instance and are read after the item loop.
        /// </summary>
        protected decimal m_SubTotal;
        protected int m_TotalPresentExp;
        protected int m_TotalPresentPoint;
        protected decimal m_TotalPresentMoney;
        protected decimal m_TotalMoney;
        protected StringBuilder m_SumInfo = new StringBuilder();
        protected int m_SumNum;
        /// <summary>
        /// HTML shown for {$MoneyReceipt}, built once the totals are known.
        /// </summary>
        protected string m_MoneyReceipt = "";
        protected ExtendedLabel LblConsignment;
        protected ExtendedButton BtnPrint;
        protected ExtendedButton BtnShowOnsignment;

        /// <summary>
        /// Renders only when the request is not a postback. An order whose IsNull flag is set goes
        /// to WriteErrMsg with the consignment list as the return page, so ChangePrintOrderFormat
        /// is not called.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                OrderInfo order = Order.GetOrderById(RequestInt32("OrderID"));
                if (!order.IsNull)
                {
                    LblConsignment.Text = ChangePrintOrderFormat(order);
                }
                else
                {
                    WriteErrMsg("<li>未找到对应的订单信息！</li>", "ConsignmentManage.aspx");
                }
            }
        }

        /// <summary>
        /// Returns the finished HTML. Each step replaces every occurrence of one placeholder in the
        /// whole working string, and later steps see the output of earlier ones.
        /// </summary>
        private string ChangePrintOrderFormat(OrderInfo orderInfo)
        {
            // Marks used for the two yes/no invoice placeholders.
            string CheckYes = "√";
            string CheckNo = "×";
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>OrderID不存在！</li>", "ConsignmentManage.aspx");
            }
            ShopConfig shopConfigInfo = SiteConfig.ShopConfig;
            string printFormat = shopConfigInfo.ConsignmentFormat;
            if (string.IsNullOrEmpty(printFormat))
            {
                WriteErrMsg("<li>发货单打印模板不存在！</li>", "ConsignmentManage.aspx");
            }
            // The stored template is HTML-decoded before any placeholder is matched. Text fields
            // pass through EncodeText, while numbers and dates use ToString with the current
            // culture.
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
            // Each of the four listed statuses writes its own EnumToHtml text. A status outside
            // these cases leaves {$PayStatus} in the output.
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
                // Each CRLF becomes '|' and the text is then split on '|', so every line and every
                // literal '|' starts its own one-cell row. For example "Name\r\nTax no" gives two
                // rows.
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
            string printProduct = GetStringStartToEnd(printOrder, DataSecurity.HtmlDecode("foreachstart&gt;&lt;/foreachstart&gt;"), DataSecurity.HtmlDecode("&lt;foreachend&gt;&lt;/foreachend&gt;"));
            if (String.IsNullOrEmpty(printProduct))
            {
                WriteErrMsg("<li>请确认打印模板中的商品列表模块被foreachstart&gt;&lt;/foreachstart&gt;与&lt;foreachend&gt;&lt;/foreachend&gt;标签包括</li>", "ConsignmentManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            string orderInfoStr = String.Empty;
            IList<OrderItemInfo> orderItemInfo = OrderItem.GetInfoListByOrderId(RequestInt32("OrderID"));
            int i1 = 0;
            // The first item starts from a fresh copy of the block, and each later item appends
            // another copy. Earlier copies already have their placeholders filled, so these
            // Replace calls only match the newest copy. With no items, orderInfoStr stays empty
            // and the block is removed.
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

                // Line total is Amount × TruePrice. For example Amount 2 at 10.00 adds 20.00 to
                // m_SubTotal, and gifts are weighted by quantity the same way.
                m_SubTotal += item.Amount * item.TruePrice;
                m_TotalPresentExp += item.Amount * item.PresentExp;
                m_TotalPresentMoney += item.Amount * item.PresentMoney;
                m_TotalPresentPoint += item.Amount * item.PresentPoint;
                // Holds only this item's line total; it is reassigned from m_SubTotal after the
                // loop.
                m_TotalMoney = item.Amount * item.TruePrice;

                orderInfoStr = orderInfoStr.Replace("{$ProductName}", GetProductName(EncodeText(item.ProductName), EncodeText(item.Property), item.SaleType));
                orderInfoStr = orderInfoStr.Replace("{$Unit}", EncodeText(item.Unit));
                // Amount is an int formatted with N2, so a quantity of 3 shows as 3.00.
                orderInfoStr = orderInfoStr.Replace("{$Amount}", item.Amount.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$Original}", item.PriceMarket.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$Price}", item.Price.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$TruePrice}", item.TruePrice.ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$TotalMoney}", (item.Amount * item.TruePrice).ToString("N2"));
                orderInfoStr = orderInfoStr.Replace("{$ServiceTerm}", item.ServiceTerm + BasePage.EnumToHtml(item.ServiceTermUnit));
                orderInfoStr = orderInfoStr.Replace("{$ItemRemark}", EncodeText(item.Remark));
                
                // Total units across all items, written to {$SumNum}.
                m_SumNum += item.Amount;

                i1++;
            }

            #region 订单选项
            {
                // Same extraction for the order-option block, using its own decoded start and end
                // markers.
                string printOrderOption = GetStringStartToEnd(printOrder, DataSecurity.HtmlDecode("&lt;orderoptionforeachstart&gt;&lt;/orderoptionforeachstart&gt;"), DataSecurity.HtmlDecode("&lt;orderoptionforeachend&gt;&lt;/orderoptionforeachend&gt;"));
                if (string.IsNullOrEmpty(printOrderOption))
                {
                    WriteErrMsg("<li>请确认打印模板中的订单选项模块被&lt;OrderOptionforeachstart&gt;&lt;/OrderOptionforeachstart&gt;与&lt;OrderOptionforeachEnd&gt;&lt;/OrderOptionforeachEnd&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
                }
                ModelInfo orderOptionInfo = ModelManager.GetModelInfoByModelType(ModelType.OrderInfo);
                IList<FieldInfo> fieldInfoList = Field.GetFieldList(orderOptionInfo.ModelId, false);
                string orderOption = String.Empty;
                // Custom field values stored for this order under the OrderInfo model type.
                DataTable orderOptionTable = ContentManage.GetModelTypeContentDataById(ModelType.OrderInfo, orderInfo.OrderId);
                int ii = 0;
                // One copy of the option block per field of the order model, labelled with the
                // field's FieldAlias. With no fields, orderOption stays empty and the block is
                // removed.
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
                    // Values are read from row 0 of the order's model content, or left empty when
                    // there is no row. A column for every listed field name is required.
                    orderOption = orderOption.Replace("{$FieldValue}", orderOptionTable.Rows.Count > 0 ? EncodeText(orderOptionTable.Rows[0][item.FieldName].ToString()) : string.Empty);

                    ii++;
                }

                // Order total is item subtotal plus delivery charge. For example 25.50 + 8.00
                // renders {$OrderTotalMoney} as "25.50 + 8.00＝33.50".
                m_TotalMoney = m_SubTotal;
                m_TotalMoney += orderInfo.ChargeDeliver;
                printOrder = printOrder.Replace("{$ChargeDeliver}", orderInfo.ChargeDeliver.ToString("N2"));
                printOrder = printOrder.Replace("{$OrderTotalMoney}", m_SubTotal.ToString("N2") + " + " + orderInfo.ChargeDeliver.ToString("N2") + "＝" + m_TotalMoney.ToString("N2"));
                // Order-level gift money, experience and points are added to the per-item sums;
                // points also get the site's point unit and name.
                printOrder = printOrder.Replace("{$TotalPresentMoney}", (orderInfo.PresentMoney + m_TotalPresentMoney).ToString("N2"));
                printOrder = printOrder.Replace("{$TotalPresentExp}", (orderInfo.PresentExp + m_TotalPresentExp).ToString());
                printOrder = printOrder.Replace("{$TotalPresentPoint}", (orderInfo.PresentPoint + m_TotalPresentPoint).ToString() + SiteConfig.UserConfig.PointUnit + SiteConfig.UserConfig.PointName);
                // When less has been received than MoneyTotal, the amount still owed is appended.
                // For example a total of 100.00 with 60.00 received shows 60.00 and then 40.00
                // owed.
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

                // Decimal's default ToString is used here instead of N2, so the digits follow the
                // value's own scale.
                printOrder = printOrder.Replace("{$SubTotal}", m_SubTotal.ToString());
                printOrder = printOrder.Replace("{$SumInfo}", m_SumInfo.ToString());
                printOrder = printOrder.Replace("{$MoneyReceipt}", m_MoneyReceipt);
                printOrder = printOrder.Replace("{$SumNum}", m_SumNum.ToString());
                // The extracted blocks are swapped for their expanded text after the order-level
                // substitutions. The swap matches only while the block's text in printOrder still
                // equals what was extracted.
                printOrder = printOrder.Replace(printProduct, orderInfoStr);
                printOrder = printOrder.Replace(printOrderOption, orderOption);
                // Runs after the blocks are expanded, so each row keeps its own line total and
                // only occurrences outside the rows get the order total.
                printOrder = printOrder.Replace("{$TotalMoney}", m_TotalMoney.ToString("N2"));
                #endregion
                #region 发货单信息

                // Delivery placeholders are filled only when a current delivery record exists;
                // otherwise they stay as written in the template.
                DeliverItemInfo dt = DeliverItem.GetCurrentDeliverItemByOrderId(orderInfo.OrderId);
                if (!dt.IsNull)
                {
                    // A direction of 1 takes the first label; any other value takes the second.
                    printOrder = printOrder.Replace("{$DeliverDirection}", dt.DeliverDirection == 1 ? "发货" : "退货");
                    printOrder = printOrder.Replace("{$CourierId}", Courier.GetCourier(dt.CourierId).ShortName);
                    printOrder = printOrder.Replace("{$ExpressNumber}", EncodeText(dt.ExpressNumber));
                    printOrder = printOrder.Replace("{$DeliverDate}", dt.DeliverDate.ToString("yyyy-MM-dd"));
                    printOrder = printOrder.Replace("{$HandlerName}", EncodeText(dt.HandlerName));
                    printOrder = printOrder.Replace("{$Remark}", EncodeText(dt.Remark));
                }

                #endregion
                return printOrder;
            }
        }

        /// <summary>
        /// Null and empty values are returned unchanged. Other text goes through
        /// DataSecurity.HtmlDecode and then HttpUtility.HtmlEncode before it is placed in the HTML.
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
        /// Returns the text between the first begin marker and the next end marker after it, both
        /// matched ordinally. For example "a&lt;x&gt;body&lt;y&gt;" with "&lt;x&gt;" and
        /// "&lt;y&gt;" gives "body". With an empty end it returns everything after begin. If
        /// Substring throws, for instance when end is missing and the length turns negative, the
        /// exception is swallowed and "" is returned.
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
        /// Puts a non-empty property in full-width parentheses and appends the sale-type text. For
        /// example "Pen" with "Blue" gives "Pen（Blue）" followed by Product.ShowProductType's
        /// output.
        /// </summary>
        protected string GetProductName(string productName, string property, int saleType)
        {
            property = (string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）");

            return (productName + property + Product.ShowProductType(saleType));
        }

        /// <summary>
        /// Returns to consignment management for the same OrderID.
        /// </summary>
        protected void BtnShowOnsignment_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ConsignmentManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }
    }
}
