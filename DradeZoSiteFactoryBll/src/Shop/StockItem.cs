/*
 * Thin business layer over the stock-item data-access object for the products on inbound and
 * outbound slips. Two helpers build new slip numbers from the current time.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 出入库单的商品
    /// </summary>
    public sealed class StockItem
    {
        private StockItem() { }

        private static readonly IStockItem dal = DataAccess.CreateStockItem();

        /// <summary>
        /// 把商品记入出入库单
        /// </summary>
        public static bool Add(IList<StockItemInfo> stockItemInfoList, int stockId)
        {
            return dal.Add(stockItemInfoList, stockId);
        }

        /// <summary>
        /// 删除商品的全部出入库记录
        /// </summary>
        public static bool Delete(int productId)
        {
            // Removes by product ID, not by slip.
            return dal.Delete(productId);
        }

        /// <summary>
        /// 删除促销商品的全部出入库记录，ID以逗号分隔
        /// </summary>
        public static bool DeletePresentById(string presentIds)
        {
            return dal.DeletePresentById(presentIds);
        }

        /// <summary>
        /// 出入库单的商品
        /// </summary>
        public static IList<StockItemInfo> GetListByStockId(int stockId)
        {
            return dal.GetListByStockId(stockId);
        }

        /// <summary>
        /// 最大的明细ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }
    
        /// <summary>
        /// 新入库单的编号：RK 加录入时间
        /// </summary>
        public static string GetInStockNum()
        {
            // The number is the prefix followed by 14 digits of local time down to the second, so
            // two calls in the same second return the same number.
            return "RK" + DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        /// <summary>
        /// 新出库单的编号：CK 加录入时间
        /// </summary>
        public static string GetShipmentNum()
        {
            return "CK" + DateTime.Now.ToString("yyyyMMddHHmmss");
        }
}
}
