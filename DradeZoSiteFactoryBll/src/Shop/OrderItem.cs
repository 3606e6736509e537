/*
 * Wraps the order-line data layer. It checks whether a product or present is already in an order,
 * adds, updates and deletes lines, and reads them back. The list Add attempts every item and
 * reports whether all of them succeeded. DeleteByItemId reads a line before deleting it so it can
 * give the quantity back to Present or Product stock. ExistsItem searches an order's lines in
 * memory for one product and property combination.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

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

        /// <summary>
        /// 添加订单中的商品
        /// </summary>
        public static bool Add(OrderItemInfo orderItemInfo)
        {
            return dal.Add(orderItemInfo);
        }

        /// <summary>
        /// 添加订单中的多项商品，都添加成功时为 true
        /// </summary>
        public static bool Add(IList<OrderItemInfo> orderItemInfoList)
        {
            // Starts true, so an empty list reports success.
            bool result = true;
            foreach (OrderItemInfo orderItemInfo in orderItemInfoList)
            {
                // dal.Add comes first, so every item is still attempted after a failure, and the
                // && keeps false once any add fails. For example, true, false, true gives false
                // with all three attempted.
                result = dal.Add(orderItemInfo) && result;
            }
            return result;
        }

        /// <summary>
        /// 修改订单中的商品
        /// </summary>
        public static bool Update(OrderItemInfo orderItemInfo)
        {
            return dal.Update(orderItemInfo);
        }

        /// <summary>
        /// 删除订单的所有商品
        /// </summary>
        public static bool Delete(int orderId)
        {
            return dal.Delete(orderId);
        }

        /// <summary>
        /// 删除订单中的一项商品；returnStocks 为 true 时把它的数量退回商品（或促销商品）的库存
        /// </summary>
        public static bool DeleteByItemId(int itemId, bool returnStocks)
        {
            // Read before the delete, because the product, amount and property are needed
            // afterwards to restore stock.
            OrderItemInfo orderItemInfo = dal.GetInfoByItemId(itemId);
            bool result = dal.DeleteByItemId(itemId);
            // Stock goes back only when the delete succeeded, the caller asked for it and the line
            // existed.
            if (result && returnStocks && !orderItemInfo.IsNull)
            {
                // A line with no TableName is a present line and returns its stock to Present. Any
                // other line returns stock to the product's sub-product for its Property.
                if (string.IsNullOrEmpty(orderItemInfo.TableName))
                {
                    Present.AddStocks(orderItemInfo.ProductId, orderItemInfo.Amount);
                }
                else
                {
                    Product.AddStocks(orderItemInfo.ProductId, orderItemInfo.Amount, orderItemInfo.Property);
                }
            }
            return result;
        }

        /// <summary>
        /// 订单中同一商品、同一属性的一项；没有时为一个新的（ItemId 为 0）
        /// </summary>
        public static OrderItemInfo ExistsItem(int orderId, int productId, string property)
        {
            foreach (OrderItemInfo orderItemInfo in dal.GetInfoListByOrderId(orderId))
            {
                // Property must match exactly as a string, so "红,S" and "S,红" are different lines.
                // A matching line is returned as stored.
                if (orderItemInfo.ProductId == productId && orderItemInfo.Property == property)
                {
                    return orderItemInfo;
                }
            }
            return new OrderItemInfo();
        }

        /// <summary>
        /// 按ID取得订单中的商品，没有时 IsNull 为 true
        /// </summary>
        public static OrderItemInfo GetInfoByItemId(int itemId)
        {
            return dal.GetInfoByItemId(itemId);
        }

        /// <summary>
        /// 订单的商品
        /// </summary>
        public static List<OrderItemInfo> GetInfoListByOrderId(int orderId)
        {
            // The data-layer result is copied into a new List, so changes to the returned list do
            // not reach it.
            return new List<OrderItemInfo>(dal.GetInfoListByOrderId(orderId));
        }
    }
}
