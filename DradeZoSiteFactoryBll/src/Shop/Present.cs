using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 促销商品与积分商品
    /// </summary>
    public sealed class Present
    {
        private Present() { }

        private static readonly IPresent dal = DataAccess.CreatePresent();

        /// <summary>
        /// 添加商品，ID 取最大ID加一，成功后 PresentId 为新商品的ID
        /// </summary>
        public static bool AddPresent(PresentInfo presentInfo)
        {
            return dal.AddPresent(presentInfo);
        }

        /// <summary>
        /// 修改商品（库存与销售数不变）
        /// </summary>
        public static bool UpdatePressent(PresentInfo presentInfo)
        {
            return dal.UpdatePressent(presentInfo);
        }

        /// <summary>
        /// 删除商品，ID以逗号分隔
        /// </summary>
        public static bool DeletePresents(string presentIds)
        {
            return dal.DeletePresents(presentIds);
        }

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        public static bool CheckSamePresentNum(string presentNum)
        {
            return dal.CheckSamePresentNum(presentNum);
        }

        /// <summary>
        /// 按ID取得商品，没有时 IsNull 为 true
        /// </summary>
        public static PresentInfo GetPresentById(int presentId)
        {
            return dal.GetPresentById(presentId);
        }

        /// <summary>
        /// 按编号取得商品，没有时 IsNull 为 true
        /// </summary>
        public static PresentInfo GetPresentByPresentNum(string presentNum)
        {
            return dal.GetPresentByPresentNum(presentNum);
        }

        /// <summary>
        /// 按ID取得商品，ID以逗号分隔
        /// </summary>
        public static IList<PresentInfo> GetPresentList(string presentIds)
        {
            return dal.GetPresentList(presentIds);
        }

        /// <summary>
        /// 商品列表：searchType 1 为名称中含 keyword 的促销商品，其他为名称中含 keyword 的所有商品
        /// </summary>
        public static IList<PresentInfo> GetPresentList(int startRowIndexId, int maxNumberRows, int searchType, string keyword)
        {
            return dal.GetPresentList(startRowIndexId, maxNumberRows, searchType, keyword);
        }

        /// <summary>
        /// 上一次 GetPresentList 或 GetCreditProductList 分页查询的记录总数
        /// </summary>
        public static int GetPresentTotal()
        {
            return dal.GetPresentTotal();
        }

        /// <summary>
        /// 一类商品的列表，新的在前
        /// </summary>
        public static IList<PresentInfo> GetList(int startRowIndexId, int maxNumberRows, int presentType)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, presentType);
        }

        /// <summary>
        /// 一类商品的数量
        /// </summary>
        public static int GetTotalOfPresent(int presentType)
        {
            return dal.GetTotalOfPresent(presentType);
        }

        /// <summary>
        /// 有库存的积分商品
        /// </summary>
        public static IList<PresentInfo> GetCreditProductList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetCreditProductList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 库存增加 num（可为负）
        /// </summary>
        public static bool AddStocks(int presentId, int num)
        {
            return dal.AddStocks(presentId, num);
        }

        /// <summary>
        /// 已订购数量增加 num（可为负）
        /// </summary>
        public static bool AddOrderNum(int presentId, int num)
        {
            return dal.AddOrderNum(presentId, num);
        }

        /// <summary>
        /// 已售出次数增加 num（可为负）
        /// </summary>
        public static bool UpdateBuyTimes(int presentId, int num)
        {
            return dal.UpdateBuyTimes(presentId, num);
        }
    
        /// <summary>
        /// 所有促销商品
        /// </summary>
        public static IList<PresentInfo> GetPresentList()
        {
            return dal.GetList(0, 0, (int)PresentType.Present);
        }

        /// <summary>
        /// 商品类别的名称
        /// </summary>
        public static string GetPresentTypeName(PresentType presentType)
        {
            return presentType == PresentType.CreditProduct ? "积分商品" : "促销商品";
        }
}
}
