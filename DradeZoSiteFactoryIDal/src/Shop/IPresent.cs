using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 促销商品与积分商品数据访问接口
    /// </summary>
    public interface IPresent
    {
        /// <summary>
        /// 添加商品，ID 取最大ID加一，成功后 PresentId 为新商品的ID
        /// </summary>
        bool AddPresent(PresentInfo presentInfo);

        /// <summary>
        /// 修改商品（库存与销售数不变）
        /// </summary>
        bool UpdatePressent(PresentInfo presentInfo);

        /// <summary>
        /// 删除商品，ID以逗号分隔
        /// </summary>
        bool DeletePresents(string presentIds);

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        bool CheckSamePresentNum(string presentNum);

        /// <summary>
        /// 按ID取得商品，没有时 IsNull 为 true
        /// </summary>
        PresentInfo GetPresentById(int presentId);

        /// <summary>
        /// 按编号取得商品，没有时 IsNull 为 true
        /// </summary>
        PresentInfo GetPresentByPresentNum(string presentNum);

        /// <summary>
        /// 按ID取得商品，ID以逗号分隔
        /// </summary>
        IList<PresentInfo> GetPresentList(string presentIds);

        /// <summary>
        /// 商品列表：searchType 1 为名称中含 keyword 的促销商品，其他为名称中含 keyword 的所有商品
        /// </summary>
        IList<PresentInfo> GetPresentList(int startRowIndexId, int maxNumberRows, int searchType, string keyword);

        /// <summary>
        /// 上一次 GetPresentList 或 GetCreditProductList 分页查询的记录总数
        /// </summary>
        int GetPresentTotal();

        /// <summary>
        /// 一类商品的列表，新的在前
        /// </summary>
        IList<PresentInfo> GetList(int startRowIndexId, int maxNumberRows, int presentType);

        /// <summary>
        /// 一类商品的数量
        /// </summary>
        int GetTotalOfPresent(int presentType);

        /// <summary>
        /// 有库存的积分商品
        /// </summary>
        IList<PresentInfo> GetCreditProductList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 库存增加 num（可为负）
        /// </summary>
        bool AddStocks(int presentId, int num);

        /// <summary>
        /// 已订购数量增加 num（可为负）
        /// </summary>
        bool AddOrderNum(int presentId, int num);

        /// <summary>
        /// 已售出次数增加 num（可为负）
        /// </summary>
        bool UpdateBuyTimes(int presentId, int num);
    }
}
