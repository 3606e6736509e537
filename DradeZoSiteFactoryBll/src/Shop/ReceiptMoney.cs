/*
 * Builds the payment-received notice for an order. It hands the order and its detail HTML to the
 * base class and supplies the title, the template from the shop settings and the values for the
 * money and bank labels.
 */
using System.Text;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 收款的通知（模板为商城设置的 EmailOfReceiptMoney；标签 {$Money} 收款金额、{$Bank} 银行）
    /// </summary>
    public class ReceiptMoney : AbstractOperationOfOrder
    {
        private readonly string m_Bank;
        private readonly string m_Money;

        /// <summary>
        /// 订单 order 的收款通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public ReceiptMoney(OrderInfo order, string orderDetail, string bank, string money)
            : base(order, orderDetail)
        {
            m_Bank = bank;
            m_Money = money;
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "已收款"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfReceiptMoney; }
        }

        /// <summary>
        /// 替换收款金额与银行
        /// </summary>
        protected override void ReplaceLabels(StringBuilder content)
        {
            // StringBuilder.Replace changes every occurrence, and a null value removes the label
            // instead of inserting text.
            content.Replace("{$Money}", m_Money);
            content.Replace("{$Bank}", m_Bank);
        }
    }
}
