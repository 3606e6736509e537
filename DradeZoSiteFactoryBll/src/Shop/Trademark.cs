/*
 * Exposes static operations on trademark records by passing each call unchanged to one data-access
 * object, so every rule about storage, filtering and ordering is decided by that object. No method
 * here adds checks or state of its own, and any two calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 品牌
    /// </summary>
    public sealed class Trademark
    {
        /// <summary>
        /// The private constructor stops instances being made; all members are static.
        /// </summary>
        private Trademark() { }

        /// <summary>
        /// Created once, when the class is first used, and then shared by every call and every
        /// thread.
        /// </summary>
        private static readonly ITrademark dal = DataAccess.CreateTrademark();

        /// <summary>
        /// 添加品牌，成功后 TrademarkId 为新品牌的ID
        /// </summary>
        public static bool Add(TrademarkInfo trademarkInfo)
        {
            // The new ID is expected to be written back into trademarkInfo by the data-access
            // call, so read TrademarkId only after this returns true.
            return dal.Add(trademarkInfo);
        }

        /// <summary>
        /// 修改品牌
        /// </summary>
        public static bool Update(TrademarkInfo trademarkInfo)
        {
            return dal.Update(trademarkInfo);
        }

        /// <summary>
        /// 删除品牌，ID以逗号分隔
        /// </summary>
        public static bool Delete(string trademarkIds)
        {
            // The comma-separated string is passed on as it is, with no splitting or checking
            // here.
            return dal.Delete(trademarkIds);
        }

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        public static bool SetPassed(int trademarkId, bool passed)
        {
            return dal.SetPassed(trademarkId, passed);
        }

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        public static bool SetOnTop(int trademarkId, bool onTop)
        {
            return dal.SetOnTop(trademarkId, onTop);
        }

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        public static bool SetElite(int trademarkId, bool elite)
        {
            return dal.SetElite(trademarkId, elite);
        }

        /// <summary>
        /// 是否已有此名称的品牌
        /// </summary>
        public static bool TrademarkNameExists(string trademarkName)
        {
            return dal.TrademarkNameExists(trademarkName);
        }

        /// <summary>
        /// 按ID取得品牌，没有时 IsNull 为 true
        /// </summary>
        public static TrademarkInfo GetTrademarkById(int trademarkId)
        {
            // Callers should test IsNull instead of testing for null.
            return dal.GetTrademarkById(trademarkId);
        }

        /// <summary>
        /// 厂商的已审核品牌
        /// </summary>
        public static IList<TrademarkInfo> GetList(int producerId)
        {
            return dal.GetList(producerId);
        }

        /// <summary>
        /// 按厂商名称取得其已审核品牌
        /// </summary>
        public static IList<TrademarkInfo> GetList(string producerName)
        {
            return dal.GetList(producerName);
        }

        /// <summary>
        /// 品牌列表：field 为 TrademarkName 时按名称中含 keyword 查找，trademarkType 不为空时只取此类型，onlyPassed 时只取已审核的
        /// </summary>
        public static IList<TrademarkInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string trademarkType, bool onlyPassed)
        {
            // startRowIndexId and maxNumberRows choose the page; the other four filters should
            // match those given to GetTotalOfTrademark so that page counts agree.
            return dal.GetList(startRowIndexId, maxNumberRows, field, keyword, trademarkType, onlyPassed);
        }

        /// <summary>
        /// 符合 GetList 条件的品牌数
        /// </summary>
        public static int GetTotalOfTrademark(string field, string keyword, string trademarkType, bool onlyPassed)
        {
            // Pass the same field, keyword, trademarkType and onlyPassed as the matching GetList
            // call, or the total will not match the pages shown.
            return dal.GetTotalOfTrademark(field, keyword, trademarkType, onlyPassed);
        }

        /// <summary>
        /// 点击数最多的 num 个已审核品牌的名称，以“|”分隔
        /// </summary>
        public static string GetStrArrayTrademark(int num)
        {
            // num is passed through unchanged; the number of names returned and how they are
            // ordered are decided by the data-access call.
            return dal.GetStrArrayTrademark(num);
        }
    }
}
