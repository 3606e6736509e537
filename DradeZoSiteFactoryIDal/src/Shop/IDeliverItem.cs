using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 发货与退货记录（PE_DeliverItem）及其商品数量（PE_DeliverItemDetails）数据访问接口
    /// </summary>
    public interface IDeliverItem
    {
        /// <summary>
        /// 记录ID的最大值
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 添加发货（退货）记录（DeliverId 已由调用者给出）
        /// </summary>
        bool Add(DeliverItemInfo deliverItemInfo);

        /// <summary>
        /// 添加发货（退货）记录中的商品数量
        /// </summary>
        bool AddDeliverItemDetails(DeliverItemDetailsInfo deliverItemDetailsInfo);

        /// <summary>
        /// 按ID取得记录（带订单的客户、金额与送货方式），没有时 IsNull 为 true
        /// </summary>
        DeliverItemInfo GetDeliverItemById(int deliverId);

        /// <summary>
        /// 订单最新的一条记录；direction 为 0 时不分发货退货，没有时 IsNull 为 true
        /// </summary>
        DeliverItemInfo GetDeliverItemByOrderId(int orderId, int direction);

        /// <summary>
        /// 要发货（退货）的订单的客户、收货人、金额与送货方式，没有此订单时 IsNull 为 true
        /// </summary>
        DeliverItemInfo GetOrderOfDeliver(int orderId);

        /// <summary>
        /// 订单的各次发货退货的商品数量
        /// </summary>
        IList<DeliverItemDetailsInfo> GetDeliverItemDetails(int orderId);

        /// <summary>
        /// 订单中一种商品（属性）已发出的数量（发货减退货）
        /// </summary>
        int GetAlreadySendNum(int orderId, int productId, string property);

        /// <summary>
        /// 发货退货记录列表：direction 为 0 时全部，1 发货，2 退货；field 与 keyword 为按字段查找
        /// </summary>
        IList<DeliverItemInfo> GetList(int startRowIndexId, int maxNumberRows, int direction, string field, string keyword, out int total);
    }
}
