using System.Text;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 交付充值卡的通知（模板为商城设置的 EmailOfSendCard；标签 {$CardContent} 充值卡的卡号与密码）
    /// </summary>
    public class OrderSendCard : AbstractOperationOfOrder
    {
        private readonly string m_CardContent;

        /// <summary>
        /// 订单 order 的交付充值卡通知，orderDetail 为订单详情的 HTML
        /// </summary>
        public OrderSendCard(OrderInfo order, string orderDetail, string cardContent)
            : base(order, orderDetail)
        {
            m_CardContent = cardContent;
        }

        /// <summary>
        /// 通知的标题
        /// </summary>
        public override string Title
        {
            get { return "订单" + Order.OrderNum + "的充值卡已交付"; }
        }

        /// <summary>
        /// 商城设置中的模板
        /// </summary>
        protected override string Template
        {
            get { return ShopConfig.EmailOfSendCard; }
        }

        /// <summary>
        /// 替换充值卡的卡号与密码
        /// </summary>
        protected override void ReplaceLabels(StringBuilder content)
        {
            content.Replace("{$CardContent}", m_CardContent);
        }
    }
}
