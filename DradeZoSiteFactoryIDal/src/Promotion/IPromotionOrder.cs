using System;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 推广订单数据访问接口
    /// </summary>
    public interface IPromotionOrder
    {
        /// <summary>
        /// 增加一个推广订单（编号为最大编号加一）
        /// </summary>
        bool Add(PromotionOrderInfo promotionOrderInfo);

        /// <summary>
        /// 订单是否已是推广订单
        /// </summary>
        bool Exists(int orderId);

        /// <summary>
        /// 删除一个推广订单
        /// </summary>
        bool Delete(int orderId);

        /// <summary>
        /// 删除一个或多个推广订单
        /// </summary>
        bool Delete(string orderId);

        /// <summary>
        /// 删除推广会员的推广订单
        /// </summary>
        bool DeleteUser(string userName);

        /// <summary>
        /// 按订单ID取得推广订单，没有时为空记录
        /// </summary>
        PromotionOrderInfo GetInfoByOrderId(int orderId);

        /// <summary>
        /// 推广订单中推广商品的订单项，带推广会员与佣金设置
        /// </summary>
        DataTable GetPromotionList(int orderId);

        /// <summary>
        /// 分页取得推广订单（后台）
        /// </summary>
        DataTable GetPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType, string keyWord);

        /// <summary>
        /// 分页取得当前会员的推广订单
        /// </summary>
        DataTable GetUserPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType, DateTime startDate, DateTime endDate);

        /// <summary>
        /// 某类推广订单中推广商品的金额
        /// </summary>
        decimal GetTotalofMoney(int orderType);

        /// <summary>
        /// 当前会员某状态（99 为全部）推广订单中推广商品的金额
        /// </summary>
        decimal GetUserTotalofMoney(int orderType);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfPromotionOrder();
    }
}
