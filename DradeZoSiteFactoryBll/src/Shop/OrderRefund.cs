using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 退款的通知（模板为商城设置的 EmailOfRefund）
    /// </summary>
    public class OrderRefund : AbstractOperationOfOrder
    {
        /// <summary>
        /// 订单 order 的退款通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public OrderRefund(OrderInfo order, string orderDetail)
            : base(order, orderDetail)
        {
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "已退款"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfRefund; }
        }

    }
}
