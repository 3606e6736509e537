using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 订单的资料（客户、收货人、付款与送货方式、金额、状态）：页面上显示，也作为通知邮件中的订单详情（OrderDetailHtml）
    /// </summary>
    public class ShowOrderDetail : BaseUserControl
    {
        protected Literal LtrOrderDetail;

        /// <summary>
        /// 订单资料的 HTML
        /// </summary>
        public string OrderDetailHtml { get; private set; }

        /// <summary>
        /// 订单的客户ID
        /// </summary>
        public int CliendId { get; private set; }

        /// <summary>
        /// 订单中有软件（可下载的商品）
        /// </summary>
        public bool HaveSoft { get; private set; }

        /// <summary>
        /// 订单中有充值卡
        /// </summary>
        public bool HaveCard { get; private set; }

        /// <summary>
        /// 显示订单 orderInfo 的资料
        /// </summary>
        public void ShowInfo(OrderInfo orderInfo)
        {
            CliendId = orderInfo.ClientId;
            foreach (OrderItemInfo item in OrderItem.GetInfoListByOrderId(orderInfo.OrderId))
            {
                HaveSoft |= (item.ProductCharacter & ProductCharacter.Download) == ProductCharacter.Download;
                HaveCard |= (item.ProductCharacter & ProductCharacter.Card) == ProductCharacter.Card;
            }
            StringBuilder html = new StringBuilder("<table class=\"border\" cellspacing=\"1\" cellpadding=\"2\" width=\"100%\">");
            AppendRow(html, "订单编号", orderInfo.OrderNum, "下单时间", orderInfo.InputTime.ToString("yyyy-MM-dd HH:mm:ss"));
            AppendRow(html, "客户名称", orderInfo.ClientName, "会员名", orderInfo.UserName);
            AppendRow(html, "代理商", orderInfo.AgentName, "跟单员", orderInfo.Functionary);
            AppendRow(html, "收货人", orderInfo.ContacterName, "电子邮件", orderInfo.Email);
            AppendRow(html, "收货地址", orderInfo.Address, "邮政编码", orderInfo.ZipCode);
            AppendRow(html, "电话", orderInfo.Phone, "手机", orderInfo.Mobile);
            AppendRow(html, "付款方式", PaymentType.GetPaymentTypeById(orderInfo.PaymentType).TypeName, "送货方式", DeliverType.GetDeliverTypeById(orderInfo.DeliverType).TypeName);
            AppendRow(html, "订单金额", orderInfo.MoneyTotal.ToString("N2"), "已收款", orderInfo.MoneyReceipt.ToString("N2"));
            AppendRow(html, "订单状态", EnumToHtml(orderInfo.Status), "付款状态", EnumToHtml(Order.GetPayStatus(orderInfo)));
            AppendRow(html, "物流状态", EnumToHtml(orderInfo.DeliverStatus), "发票", orderInfo.NeedInvoice ? (orderInfo.Invoiced ? "已开发票" : "需要发票") : "不需要发票");
            AppendRow(html, "发票信息", orderInfo.InvoiceContent, "备注", orderInfo.Memo);
            html.Append("</table>");
            OrderDetailHtml = html.ToString();
            LtrOrderDetail.Text = OrderDetailHtml;
        }

        private static void AppendRow(StringBuilder html, string title1, string value1, string title2, string value2)
        {
            html.Append("<tr><td align=\"right\">" + title1 + "：</td><td>" + HttpUtility.HtmlEncode(value1) + "</td>");
            html.Append("<td align=\"right\">" + title2 + "：</td><td>" + HttpUtility.HtmlEncode(value2) + "</td></tr>");
        }
    }
}
