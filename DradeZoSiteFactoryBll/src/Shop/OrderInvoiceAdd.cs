using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 开发票的通知（模板为商城设置的 EmailOfInvoice）
    /// </summary>
    public class OrderInvoiceAdd : AbstractOperationOfOrder
    {
        /// <summary>
        /// 订单 order 的开发票通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public OrderInvoiceAdd(OrderInfo order, string orderDetail)
            : base(order, orderDetail)
        {
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "已开发票"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfInvoice; }
        }

    }
}
