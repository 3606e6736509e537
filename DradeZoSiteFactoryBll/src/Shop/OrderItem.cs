using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单中的商品
    /// </summary>
    public sealed class OrderItem
    {
        private OrderItem() { }

        private static readonly IOrderItem dal = DataAccess.CreateOrderItem();

        /// <summary>
        /// 模型表 tableName 中的商品 productId 是否已在订单中
        /// </summary>
        public static bool ExistsProduct(string tableName, int productId)
        {
            return dal.ExistsProduct(tableName, productId);
        }

        /// <summary>
        /// 促销商品 presentId 是否已在订单中
        /// </summary>
        public static bool ExistsPresent(int presentId)
        {
            return dal.ExistsPresent(presentId);
        }
    }
}
