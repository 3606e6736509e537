using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 出入库单数据访问接口
    /// </summary>
    public interface IStockManage
    {
        /// <summary>
        /// 添加出入库单（ID 由调用者给出）
        /// </summary>
        bool Add(StockInfo stockInfo);

        /// <summary>
        /// 修改出入库单的录入者、时间和备注
        /// </summary>
        bool Update(StockInfo stockInfo);

        /// <summary>
        /// 删除出入库单及其商品，ID以逗号分隔
        /// </summary>
        bool Delete(string stockIds);

        /// <summary>
        /// 按ID取得出入库单，没有时 IsNull 为 true
        /// </summary>
        StockInfo GetStockInfoById(int stockId);

        /// <summary>
        /// 最大的单据ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 出入库单列表：searchType 1 入库单，2 出库单，3 按单据编号查找 keyword
        /// </summary>
        IList<StockInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword);

        /// <summary>
        /// 符合 GetList 条件的单据数
        /// </summary>
        int GetTotalOfStock(int searchType, string keyword);
    }
}
