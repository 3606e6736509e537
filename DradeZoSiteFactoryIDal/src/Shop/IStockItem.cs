using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 出入库单的商品数据访问接口
    /// </summary>
    public interface IStockItem
    {
        /// <summary>
        /// 把商品记入出入库单
        /// </summary>
        bool Add(IList<StockItemInfo> stockItemInfoList, int stockId);

        /// <summary>
        /// 删除商品的全部出入库记录
        /// </summary>
        bool Delete(int productId);

        /// <summary>
        /// 删除促销商品的全部出入库记录，ID以逗号分隔
        /// </summary>
        bool DeletePresentById(string presentIds);

        /// <summary>
        /// 出入库单的商品
        /// </summary>
        IList<StockItemInfo> GetListByStockId(int stockId);

        /// <summary>
        /// 最大的明细ID
        /// </summary>
        int GetMaxId();
    }
}
