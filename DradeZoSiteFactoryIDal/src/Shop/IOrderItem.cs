using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 订单中的商品（PE_OrderItem）数据访问接口
    /// </summary>
    public interface IOrderItem
    {
        /// <summary>
        /// 模型表 tableName 中的商品 productId 是否已在订单中
        /// </summary>
        bool ExistsProduct(string tableName, int productId);

        /// <summary>
        /// 促销商品（没有模型表）presentId 是否已在订单中
        /// </summary>
        bool ExistsPresent(int presentId);

        /// <summary>
        /// 添加订单中的商品（ItemId 为最大值加一）
        /// </summary>
        bool Add(OrderItemInfo orderItemInfo);

        /// <summary>
        /// 修改订单中的商品
        /// </summary>
        bool Update(OrderItemInfo orderItemInfo);

        /// <summary>
        /// 删除订单的所有商品
        /// </summary>
        bool Delete(int orderId);

        /// <summary>
        /// 删除订单中的一项商品
        /// </summary>
        bool DeleteByItemId(int itemId);

        /// <summary>
        /// 按ID取得订单中的商品，没有时 IsNull 为 true
        /// </summary>
        OrderItemInfo GetInfoByItemId(int itemId);

        /// <summary>
        /// 订单的商品
        /// </summary>
        IList<OrderItemInfo> GetInfoListByOrderId(int orderId);
    }
}
