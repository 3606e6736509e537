/*
 * Business layer for shipping and return records and their item quantities. Add assigns a new ID
 * from the current maximum when none is given. The order lookups fall back from the latest record
 * to bare order data. Both list methods turn a tab number into a direction with ToDirection before
 * querying.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 发货与退货记录：DeliverDirection 1 为发货，2 为退货；每次记录所发（退）的商品数量，发货为正，退货为负
    /// </summary>
    public sealed class DeliverItem
    {
        private DeliverItem() { }

        /// <summary>
        /// Shared data-access object built once for the class.
        /// </summary>
        private static readonly IDeliverItem dal = DataAccess.CreateDeliverItem();

        /// <summary>
        /// 记录ID的最大值
        /// </summary>
        public static int GetMaxID()
        {
            return dal.GetMaxID();
        }

        /// <summary>
        /// 添加发货（退货）记录；没有给出ID时取最大值加一
        /// </summary>
        public static bool Add(DeliverItemInfo deliverItemInfo)
        {
            // An ID of zero or less means none was given; for example, a maximum of 41 makes the
            // new record 42.
            if (deliverItemInfo.DeliverId <= 0)
            {
                deliverItemInfo.DeliverId = GetMaxID() + 1;
            }
            return dal.Add(deliverItemInfo);
        }

        /// <summary>
        /// 添加发货（退货）记录中的商品数量
        /// </summary>
        public static bool AddDeliverItemDetails(DeliverItemDetailsInfo deliverItemDetailsInfo)
        {
            return dal.AddDeliverItemDetails(deliverItemDetailsInfo);
        }

        /// <summary>
        /// 按ID取得记录，没有时 IsNull 为 true
        /// </summary>
        public static DeliverItemInfo GetDeliverItemById(int deliverId)
        {
            return dal.GetDeliverItemById(deliverId);
        }

        /// <summary>
        /// 要发货（退货）的订单：订单的客户、收货人、金额与送货方式，以及最近一次发货或退货的记录（有时）；
        /// 没有此订单时 IsNull 为 true
        /// </summary>
        public static DeliverItemInfo GetDeliverItemByOrderId(int orderId)
        {
            return GetDeliverItemByOrderId(orderId, 0);
        }

        /// <summary>
        /// 要发货（退货）的订单，带最近一次方向为 direction（1 发货，2 退货，0 不分）的记录（有时）；没有此订单时 IsNull 为 true
        /// </summary>
        public static DeliverItemInfo GetDeliverItemByOrderId(int orderId, int direction)
        {
            DeliverItemInfo deliverItem = dal.GetDeliverItemByOrderId(orderId, direction);
            // With no matching record, the result of GetOrderOfDeliver is returned instead.
            return deliverItem.IsNull ? dal.GetOrderOfDeliver(orderId) : deliverItem;
        }

        /// <summary>
        /// 订单当前（最近一次）的发货或退货记录，没有时 IsNull 为 true
        /// </summary>
        public static DeliverItemInfo GetCurrentDeliverItemByOrderId(int orderId)
        {
            // Unlike GetDeliverItemByOrderId, this has no fallback to order data, so IsNull shows
            // that nothing was shipped or returned yet.
            return dal.GetDeliverItemByOrderId(orderId, 0);
        }

        /// <summary>
        /// 订单的各次发货退货的商品数量
        /// </summary>
        public static IList<DeliverItemDetailsInfo> GetDeliverItemDetails(int orderId)
        {
            return dal.GetDeliverItemDetails(orderId);
        }

        /// <summary>
        /// 订单中一种商品（属性）已发出的数量（发货减退货）
        /// </summary>
        public static int GetAlreadySendNum(int orderId, int productId, string property)
        {
            return dal.GetAlreadySendNum(orderId, productId, property);
        }

        /// <summary>
        /// 发货退货记录列表：type 为列表的书签（3 发货，4 退货，其余为全部）
        /// </summary>
        public static IList<DeliverItemInfo> GetList(int startRowIndexId, int maxNumberRows, int type, string field, string keyword)
        {
            int total;
            // The total count comes back too but is discarded here.
            return dal.GetList(startRowIndexId, maxNumberRows, ToDirection(type), field, keyword, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的记录数
        /// </summary>
        public static int GetTotalOfDeliverItem(int type, string field, string keyword)
        {
            int total;
            // Asks for a single row only to obtain the total through the out parameter.
            dal.GetList(0, 1, ToDirection(type), field, keyword, out total);
            return total;
        }

        private static int ToDirection(int type)
        {
            // Example: tab 3 becomes direction 1, tab 4 becomes 2, and any other tab becomes 0,
            // meaning both directions.
            return type == 3 ? 1 : (type == 4 ? 2 : 0);
        }
    }
}
