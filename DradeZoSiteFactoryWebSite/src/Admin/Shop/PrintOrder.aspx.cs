/*
 * Builds a printable HTML sheet for one shop or credit order by filling a template from the site's
 * shop settings. On the first request Page_Load puts the result of ChangePrintOrderFormat into
 * lblPrintOrder. That method picks the template by order kind and replaces the plain {$...}
 * placeholders. It then expands the product-row block once per order item and the custom-field
 * block once per order-model field, summing totals into the page's protected fields before writing
 * them out. GetStringStartToEnd cuts those repeating blocks out of the template, and the button
 * handler returns to the order's management page.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
using System.Text;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PrintOrder : AdminPage
    {
        /// <summary>
        /// Sum of Amount × TruePrice over all order items; for example, items of 2 × 10.00 and 1 ×
        /// 5.50 give 25.50.
        /// </summary>
        protected decimal m_SubTotal = 0;
        /// <summary>
        /// Gift totals here hold only per-item amounts times quantity; the order's own PresentExp,
        /// PresentMoney and PresentPoint are added when the template is filled.
        /// </summary>
        protected int m_TotalPresentExp = 0;
        protected int m_TotalPresentPoint = 0;
        protected decimal m_TotalPresentMoney = 0;
        /// <summary>
        /// Set to each item's line total inside the loop, then overwritten with subtotal plus
        /// delivery charge, so only that final value reaches {$TotalMoney} outside the item rows.
        /// </summary>
        protected decimal m_TotalMoney = 0;
        /// <summary>
        /// Total quantity across all items, written to {$SumNum}.
        /// </summary>
        protected int m_SumNum = 0;
        protected StringBuilder m_SumInfo = new StringBuilder();
        /// <summary>
        /// Filled only for Shop orders; for other kinds it stays empty and {$MoneyReceipt} is
        /// replaced with nothing.
        /// </summary>
        protected string m_MoneyReceipt = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The sheet is built only on the first request, not when the page posts back from its
            // buttons.
            if (Page.IsPostBack == false)
            {
                lblPrintOrder.Text = ChangePrintOrderFormat();
            }
        }

        /// <summary>
        /// Returns the finished HTML, with every placeholder the code knows about replaced and the
        /// two repeating blocks expanded.
        /// </summary>
        private string ChangePrintOrderFormat()
        {
            const string checkSymbol = "√";
            const string unCheckSymbol = "×";
            int orderId = RequestInt32("OrderID");
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            if (orderInfo.IsNull)
            {
                WriteErrMsg("<li>OrderID不存在！</li>", "OrderList.aspx");
            }

            ShopConfig shopConfig = SiteConfig.ShopConfig;
            string orderFormat = "";
            // Only Shop and Credit kinds have a template; any other kind leaves orderFormat empty
            // and reaches the template-missing error.
            if (orderInfo.OrderKind == OrderKind.Shop)
            {
                orderFormat = shopConfig.OrderFormat.ToString();
            }
            else if (orderInfo.OrderKind == OrderKind.Credit)
            {
                orderFormat = shopConfig.CreditOrderFormat.ToString();
            }
            if (string.IsNullOrEmpty(orderFormat))
            {
                WriteErrMsg("<li>订单打印模板不存在！</li>", "OrderList.aspx");
            }
            // String.Replace swaps every occurrence of a placeholder. Free-text fields go through
            // HtmlEncode, while numbers and dates use their default ToString.
            string postHtml = orderFormat.Replace("{$OrderNum}", orderInfo.OrderNum);
            postHtml = postHtml.Replace("{$OrderID}", orderInfo.OrderId.ToString());
            postHtml = postHtml.Replace("{$ClientName}", DataSecurity.HtmlEncode(orderInfo.ClientName));
            postHtml = postHtml.Replace("{$UserName}", DataSecurity.HtmlEncode(orderInfo.UserName));
            postHtml = postHtml.Replace("{$AgentName}", DataSecurity.HtmlEncode(orderInfo.AgentName));
            postHtml = postHtml.Replace("{$BeginDate}", orderInfo.BeginDate.ToString());
            postHtml = postHtml.Replace("{$InputTime}", orderInfo.InputTime.ToString());
            // Boolean flags are shown as a tick or a cross symbol rather than as text.
            if (orderInfo.NeedInvoice) 
            {
                postHtml = postHtml.Replace("{$NeedInvoice}", checkSymbol);
            }
            else
            {
                postHtml = postHtml.Replace("{$NeedInvoice}", unCheckSymbol);
            }
            if (orderInfo.Invoiced)
            {
                postHtml = postHtml.Replace("{$Invoiced}", checkSymbol);
            }
            else
            {
                postHtml = postHtml.Replace("{$Invoiced}", unCheckSymbol);
            }
         
            postHtml = postHtml.Replace("{$Status}", EnumToHtml(orderInfo.Status));
            PayStatus status = Order.GetPayStatus(orderInfo);
            // Each branch writes the matching enum's HTML text; a status outside these four cases
            // leaves {$PayStatus} in the output.
            switch (status)
            {
                case PayStatus.UnPayment://"未付款"
                    postHtml = postHtml.Replace("{$PayStatus}", EnumToHtml(PayStatus.UnPayment));
                    break;
                case PayStatus.PartPayment://"部分付款"
                    postHtml = postHtml.Replace("{$PayStatus}", EnumToHtml(PayStatus.PartPayment));
                    break;
                case PayStatus.AllPayment://"完全付款"
                    postHtml = postHtml.Replace("{$PayStatus}", EnumToHtml(PayStatus.AllPayment));
                    break;
                case PayStatus.UnSet:
                    postHtml = postHtml.Replace("{$PayStatus}", EnumToHtml(PayStatus.UnSet));
                    break;
            }
            postHtml = postHtml.Replace("{$MoneyTotal}", orderInfo.MoneyTotal.ToString());
            postHtml = postHtml.Replace("{$DeliverStatus}", EnumToHtml( orderInfo.DeliverStatus));
            postHtml = postHtml.Replace("{$ContacterName}", DataSecurity.HtmlEncode(orderInfo.ContacterName));
            postHtml = postHtml.Replace("{$Phone}", DataSecurity.HtmlEncode(orderInfo.Phone));
            postHtml = postHtml.Replace("{$Address}", DataSecurity.HtmlEncode(orderInfo.Address));
            postHtml = postHtml.Replace("{$ZipCode}", DataSecurity.HtmlEncode(orderInfo.ZipCode));
            postHtml = postHtml.Replace("{$Email}", DataSecurity.HtmlEncode(orderInfo.Email));
            postHtml = postHtml.Replace("{$Mobile}", DataSecurity.HtmlEncode(orderInfo.Mobile));
            postHtml = postHtml.Replace("{$PaymentType}", PaymentType.GetPaymentTypeById(orderInfo.PaymentType).TypeName);
            postHtml = postHtml.Replace("{$DeliverType}", DeliverType.GetDeliverTypeById(orderInfo.DeliverType).TypeName);

            #region 发票内容列表输出
            
            if (orderInfo.NeedInvoice)
            {
                string tempInvoiceEntity=string.Empty;
                string invoiceContent;
                string[] tempInvoiceContent;
                // CRLF line breaks become '|' and the text is split on '|', so each line becomes
                // its own encoded table row. For example, "A\r\nB" gives two rows, and a literal
                // '|' also starts a new row.
                invoiceContent= orderInfo.InvoiceContent.Replace("\r\n", "|");
                tempInvoiceEntity="<table>";
                tempInvoiceContent=invoiceContent.Split('|');
                for(int j=0;j<tempInvoiceContent.Length;j++)
                {
                    tempInvoiceEntity+="<tr>";
                    tempInvoiceEntity+="<td>" + DataSecurity.HtmlEncode(tempInvoiceContent[j].ToString()) + "</td>";
                    tempInvoiceEntity+="</tr>";
                }
                tempInvoiceEntity+="</table>";
                postHtml=postHtml.Replace("{$InvoiceContent}", tempInvoiceEntity);
            }
            else
            {
                postHtml = postHtml.Replace("{$InvoiceContent}","");
            }


            #endregion

            #region 订单商品

            // The block is cut out after the plain replacements above, so the same text can still
            // be found in postHtml when the expanded rows are swapped in later.
            string foreachHtml = GetStringStartToEnd(postHtml, "<!--foreachstart-->", "<!--foreachend-->");
            if (string.IsNullOrEmpty(foreachHtml))
            {
                WriteErrMsg("<li>请确认打印模板中的商品列表模块被&lt;!--foreachstart--&gt;与&lt;!--foreachend--&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            string foreachHtmlNew = string.Empty;
            int itemIndex = 0;
            IList<OrderItemInfo> orderItemInfoList = OrderItem.GetInfoListByOrderId(orderId);
            // Each item appends a fresh copy of the block and then replaces placeholders across
            // the whole string. Earlier copies are already filled, so only the new copy changes.
            // With no items foreachHtmlNew stays empty and the block is removed.
            foreach (OrderItemInfo orderItemInfo in orderItemInfoList)
            {
                if (itemIndex != 0)
                {
                    foreachHtmlNew += foreachHtml;
                }
                else
                {
                    foreachHtmlNew = foreachHtml;
                }
                // Worked example: Amount 2 and TruePrice 10.00 add 20.00 to the subtotal and 2 to
                // m_SumNum.
                m_SubTotal += orderItemInfo.Amount * orderItemInfo.TruePrice;
                m_TotalPresentExp += orderItemInfo.Amount * orderItemInfo.PresentExp; 
                m_TotalPresentMoney += orderItemInfo.Amount * orderItemInfo.PresentMoney;
                m_TotalPresentPoint += orderItemInfo.Amount * orderItemInfo.PresentPoint;
                m_TotalMoney = orderItemInfo.Amount * orderItemInfo.TruePrice;
                m_SumNum += orderItemInfo.Amount;   
                // An empty or null property is passed through unchanged, and a non-empty one is
                // HTML-encoded before GetProductName wraps it.
                foreachHtmlNew = foreachHtmlNew.Replace("{$ProductName}", GetProductName(orderItemInfo.ProductName, string.IsNullOrEmpty(orderItemInfo.Property) ? orderItemInfo.Property : DataSecurity.HtmlEncode(orderItemInfo.Property), orderItemInfo.SaleType));
                foreachHtmlNew = foreachHtmlNew.Replace("{$Unit}", orderItemInfo.Unit);
                foreachHtmlNew = foreachHtmlNew.Replace("{$Amount}", orderItemInfo.Amount.ToString());
                foreachHtmlNew = foreachHtmlNew.Replace("{$Original}", orderItemInfo.PriceMarket.ToString("N2"));
                foreachHtmlNew = foreachHtmlNew.Replace("{$Price}", orderItemInfo.Price.ToString("N2"));
                foreachHtmlNew = foreachHtmlNew.Replace("{$TruePrice}", orderItemInfo.TruePrice.ToString("N2"));
                // The row's {$TotalMoney} is filled here with the line total, before the
                // order-wide {$TotalMoney} replacement at the end.
                foreachHtmlNew = foreachHtmlNew.Replace("{$TotalMoney}", (orderItemInfo.Amount * orderItemInfo.TruePrice).ToString("N2"));
                foreachHtmlNew = foreachHtmlNew.Replace("{$ServiceTerm}", orderItemInfo.ServiceTerm + EnumToHtml(orderItemInfo.ServiceTermUnit));
                foreachHtmlNew = foreachHtmlNew.Replace("{$ItemRemark}", DataSecurity.HtmlEncode(orderItemInfo.Remark));
                foreachHtmlNew = foreachHtmlNew.Replace("{$PresentExp}", orderItemInfo.PresentExp.ToString());
         
                itemIndex++;
            }
            #endregion

            #region 自定义款项

            string orderOptionForeachHtml = GetStringStartToEnd(postHtml, "<!--orderoptionforeachstart-->", "<!--orderoptionforeachend-->");
            if (string.IsNullOrEmpty(orderOptionForeachHtml))
            {
                WriteErrMsg("<li>请确认打印模板中的订单选项模块被&lt;!--orderoptionforeachstart--&gt;与&lt;!--orderoptionforeachend--&gt;标签包括</li>", "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
            }
            ModelInfo orderModel = ModelManager.GetModelInfoByModelType(ModelType.OrderModule);
            var fieldList = Field.GetFieldList(orderModel.ModelId, false);
            var orderOptionFieldValue = string.Empty;
            DataTable orderOptionFieldValueDataTable = ContentManage.GetModelTypeContentDataById(ModelType.OrderModule, orderId); //获取自定义字段值
            int i = 0;
            // Same append-then-fill pattern as the product rows, producing one copy of the block
            // per field of the order model.
            foreach (var fieldInfo in fieldList)
            {
                if (i != 0)
                {
                    orderOptionFieldValue += orderOptionForeachHtml;
                }
                else
                {
                    orderOptionFieldValue = orderOptionForeachHtml;
                }
                orderOptionFieldValue = orderOptionFieldValue.Replace("{$FieldName}", fieldInfo.FieldAlias);
                // Values come only from the first row of the order's custom-field data, looked up
                // by FieldName; when no row exists every value is blank.
                orderOptionFieldValue = orderOptionFieldValue.Replace("{$FieldValue}", orderOptionFieldValueDataTable.Rows.Count > 0 ? DataSecurity.HtmlEncode(orderOptionFieldValueDataTable.Rows[0][fieldInfo.FieldName].ToString()) : string.Empty);
                i++;
            }
            #endregion

            // Example: subtotal 25.50 and ChargeDeliver 10.00 give 35.50, shown as "25.50 +
            // 10.00＝35.50".
            m_TotalMoney = m_SubTotal;
            m_TotalMoney += orderInfo.ChargeDeliver;  //加-加运费总额
            postHtml = postHtml.Replace("{$ChargeDeliver}",orderInfo.ChargeDeliver.ToString("N2")); //加-加运费
            postHtml = postHtml.Replace("{$OrderTotalMoney}", m_SubTotal.ToString("N2") + " + " + orderInfo.ChargeDeliver.ToString("N2") + "＝" + m_TotalMoney.ToString("N2"));

            // Order-level gift values plus the per-item sums from the loop.
            postHtml = postHtml.Replace("{$TotalPresentMoney}", (orderInfo.PresentMoney + m_TotalPresentMoney).ToString("N2"));
            postHtml = postHtml.Replace("{$TotalPresentExp}", (orderInfo.PresentExp + m_TotalPresentExp).ToString());
            postHtml = postHtml.Replace("{$TotalPresentPoint}", (orderInfo.PresentPoint + m_TotalPresentPoint) + SiteConfig.UserConfig.PointUnit + SiteConfig.UserConfig.PointName);

            if (orderInfo.OrderKind == OrderKind.Shop)
            {                
                // Example: MoneyTotal 100.00 and MoneyReceipt 60.00 show 60.00 in red and 40.00
                // outstanding in blue; a full or larger receipt shows only the received amount.
                if(orderInfo.MoneyReceipt<orderInfo.MoneyTotal)
                {
                    m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>";
                    decimal paid=orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
                    m_MoneyReceipt += "<br/><font color=blue> 尚欠款：￥" + paid.ToString("N2") + "</font>" ;
                }
                else
                {
                   m_MoneyReceipt = "<font color=red>" + orderInfo.MoneyReceipt.ToString("N2") + "</font>" ;
                }
            }
         
            postHtml = postHtml.Replace("{$SubTotal}", m_SubTotal.ToString("N2"));
            postHtml = postHtml.Replace("{$SumInfo}", m_SumInfo.ToString());
            postHtml = postHtml.Replace("{$SumNum}", m_SumNum.ToString());
            postHtml = postHtml.Replace("{$MoneyReceipt}", m_MoneyReceipt);
            // Swaps each original block, markers left in place, for its expanded rows.
            postHtml = postHtml.Replace(foreachHtml, foreachHtmlNew);  //订单商品列表页替换
            postHtml = postHtml.Replace(orderOptionForeachHtml, orderOptionFieldValue); //替换订单自定义款项

            // This must run after the block swap. Done earlier, it would alter {$TotalMoney}
            // inside the original block, so the swap would no longer match and item rows would
            // show the grand total.
            return postHtml.Replace("{$TotalMoney}", m_TotalMoney.ToString("N2"));
        }

        /// <summary>
        /// Returns the text between the first begin marker and the next end marker, markers
        /// excluded. An empty input returns "".
        /// </summary>
        private string GetStringStartToEnd(string str, string begin, string end)
        {
            string regexStr = string.Empty;
            if (string.IsNullOrEmpty(str))
                return "";
            try
            {
                // Example: in "a<!--s-->X<!--e-->b" the begin marker is at index 1 with length 8,
                // so the start is 9. The end marker is at 10, giving "X".
                int begingIndex = str.IndexOf(begin, StringComparison.Ordinal) + begin.Length;
                if (end.Length == 0)
                {
                    return str.Substring(begingIndex, str.Length - begingIndex);
                }
                // If the end marker is absent, endIndex is -1, so Substring throws and the catch
                // returns "". The callers treat that as a malformed template.
                int endIndex = str.IndexOf(end, begingIndex, StringComparison.Ordinal);
                regexStr = str.Substring(begingIndex, endIndex - begingIndex);
            }
            catch
            {
            }
            return regexStr;
        }

        protected string GetProductName(string productName, string property, int saleType)
        {
            // A non-empty property is wrapped in full-width parentheses after the name, and the
            // sale type's text is appended last.
            property = string.IsNullOrEmpty(property) ? string.Empty : "（" + property + "）";
            return productName + property + Product.ShowProductType(saleType);
        }
        protected void BtnShowButton_Click(object sender, EventArgs e)
        {
            // Returns to the management page of the same order.
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }
}
}
