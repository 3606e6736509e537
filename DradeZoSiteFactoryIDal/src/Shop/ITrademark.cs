using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 品牌数据访问接口
    /// </summary>
    public interface ITrademark
    {
        /// <summary>
        /// 添加品牌，成功后 TrademarkId 为新品牌的ID
        /// </summary>
        bool Add(TrademarkInfo trademarkInfo);

        /// <summary>
        /// 修改品牌
        /// </summary>
        bool Update(TrademarkInfo trademarkInfo);

        /// <summary>
        /// 删除品牌，ID以逗号分隔
        /// </summary>
        bool Delete(string trademarkIds);

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        bool SetPassed(int trademarkId, bool passed);

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        bool SetOnTop(int trademarkId, bool onTop);

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        bool SetElite(int trademarkId, bool elite);

        /// <summary>
        /// 是否已有此名称的品牌
        /// </summary>
        bool TrademarkNameExists(string trademarkName);

        /// <summary>
        /// 按ID取得品牌，没有时 IsNull 为 true
        /// </summary>
        TrademarkInfo GetTrademarkById(int trademarkId);

        /// <summary>
        /// 厂商的已审核品牌
        /// </summary>
        IList<TrademarkInfo> GetList(int producerId);

        /// <summary>
        /// 按厂商名称取得其已审核品牌
        /// </summary>
        IList<TrademarkInfo> GetList(string producerName);

        /// <summary>
        /// 品牌列表：field 为 TrademarkName 时按名称中含 keyword 查找，trademarkType 不为空时只取此类型，onlyPassed 时只取已审核的
        /// </summary>
        IList<TrademarkInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string trademarkType, bool onlyPassed);

        /// <summary>
        /// 符合 GetList 条件的品牌数
        /// </summary>
        int GetTotalOfTrademark(string field, string keyword, string trademarkType, bool onlyPassed);

        /// <summary>
        /// 点击数最多的 num 个已审核品牌的名称，以“|”分隔
        /// </summary>
        string GetStrArrayTrademark(int num);
    }
}
