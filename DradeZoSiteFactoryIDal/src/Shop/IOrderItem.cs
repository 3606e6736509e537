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
    }
}
