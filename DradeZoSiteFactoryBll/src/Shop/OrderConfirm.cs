using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单确认的通知（模板为商城设置的 EmailOfOrderConfirm）
    /// </summary>
    public class OrderConfirm : AbstractOperationOfOrder
    {
        /// <summary>
        /// 订单 order 的订单确认通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public OrderConfirm(OrderInfo order, string orderDetail)
            : base(order, orderDetail)
        {
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "已确认"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfOrderConfirm; }
        }

    }
}
