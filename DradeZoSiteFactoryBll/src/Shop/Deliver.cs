/*
 * Supplies the shipping-notice pieces that the order-notification base class combines: a title
 * built from the order number, the shop's shipping template, and replacement of the courier name
 * and tracking number labels in the content.
 */
using System.Text;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 发货的通知（模板为商城设置的 EmailOfDeliver；标签 {$ExpressCompany} 快递公司、{$ExpressNumber} 快递单号）
    /// </summary>
    public class Deliver : AbstractOperationOfOrder
    {
        /// <summary>
        /// Kept as given and inserted into the template text by ReplaceLabels.
        /// </summary>
        private readonly string m_ExpressCompany;
        private readonly string m_ExpressNumber;

        /// <summary>
        /// 订单 order 的发货通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public Deliver(OrderInfo order, string orderDetail, string expressCompany, string expressNumber)
            : base(order, orderDetail)
        {
            m_ExpressCompany = expressCompany;
            m_ExpressNumber = expressNumber;
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "已发货"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfDeliver; }
        }

        /// <summary>
        /// 替换快递公司与快递单号
        /// </summary>
        protected override void ReplaceLabels(StringBuilder content)
        {
            // StringBuilder.Replace swaps every occurrence of each label.
            content.Replace("{$ExpressCompany}", m_ExpressCompany);
            content.Replace("{$ExpressNumber}", m_ExpressNumber);
        }
    }
}
