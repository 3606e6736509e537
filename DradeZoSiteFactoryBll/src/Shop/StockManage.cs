/*
 * Passes inbound and outbound slip operations straight to one shared stock data-access object. It
 * adds slips with a caller-supplied ID, updates them, deletes them by a comma-separated ID list
 * and fetches them by ID. It also reads the highest ID and pages or counts slips by search type.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 出入库单
    /// </summary>
    public sealed class StockManage
    {
        private StockManage() { }

        /// <summary>
        /// Created once when the type is first used and shared by every method.
        /// </summary>
        private static readonly IStockManage dal = DataAccess.CreateStockManage();

        /// <summary>
        /// 添加出入库单（ID 由调用者给出）
        /// </summary>
        public static bool Add(StockInfo stockInfo)
        {
            return dal.Add(stockInfo);
        }

        /// <summary>
        /// 修改出入库单的录入者、时间和备注
        /// </summary>
        public static bool Update(StockInfo stockInfo)
        {
            return dal.Update(stockInfo);
        }

        /// <summary>
        /// 删除出入库单及其商品，ID以逗号分隔
        /// </summary>
        public static bool Delete(string stockIds)
        {
            return dal.Delete(stockIds);
        }

        /// <summary>
        /// 按ID取得出入库单，没有时 IsNull 为 true
        /// </summary>
        public static StockInfo GetStockInfoById(int stockId)
        {
            return dal.GetStockInfoById(stockId);
        }

        /// <summary>
        /// 最大的单据ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 出入库单列表：searchType 1 入库单，2 出库单，3 按单据编号查找 keyword
        /// </summary>
        public static IList<StockInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, keyword);
        }

        /// <summary>
        /// 符合 GetList 条件的单据数
        /// </summary>
        public static int GetTotalOfStock(int searchType, string keyword)
        {
            // Takes the same search type and keyword as GetList, so a pager's total matches its
            // pages.
            return dal.GetTotalOfStock(searchType, keyword);
        }
    }
}
