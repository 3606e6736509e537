using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 缺货登记数据访问接口
    /// </summary>
    public interface IOutOfStockLog
    {
        /// <summary>
        /// 缺货登记列表：type 1 已发邮件的，2 已发短信的，其他为全部
        /// </summary>
        IList<OutOfStockLogInfo> GetList(int startRowIndexId, int maxNumberRows, int type);

        /// <summary>
        /// 添加缺货登记
        /// </summary>
        bool AddOutOfStock(OutOfStockLogInfo outOfStock);

        /// <summary>
        /// 删除缺货登记，ID以逗号分隔
        /// </summary>
        bool DeleteOutOfStock(string lstId);

        /// <summary>
        /// 修改到货邮件的发送状态
        /// </summary>
        bool UpdateOutOfStockEmailStatus(int ID, int EmailStatus);

        /// <summary>
        /// 修改到货短信的发送状态
        /// </summary>
        bool UpdateOutOfStockMobileStatus(int ID, int MobileStatus);

        /// <summary>
        /// 商品的缺货登记
        /// </summary>
        IList<OutOfStockLogInfo> GetOutOfStockLogByProductId(int productId);

        /// <summary>
        /// 此邮件地址是否已登记过此商品
        /// </summary>
        bool OutOfStockIsExist(int productId, string email);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotalOfOutOfStockLog();
    }
}
