using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 销售统计数据访问接口：统计的订单是没有删除、没有作废的订单
    /// </summary>
    public interface ISaleStatistics
    {
        /// <summary>
        /// 销售明细：订单中的商品及其订单；where 为以 i.（PE_OrderItem）、o.（PE_Orders）、c.（PE_Client）为别名的条件
        /// </summary>
        IList<SaleListInfo> GetSaleList(int startRowIndexId, int maxNumberRows, string where, Parameters parameters, out int total);

        /// <summary>
        /// 时间段 [beginDate, endDate) 内每个订单的下单时间与金额
        /// </summary>
        IList<KeyValuePair<DateTime, decimal>> GetOrderMoney(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 时间段内下过订单的不同会员数
        /// </summary>
        int GetMemberCountOfOrder(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 会员总数
        /// </summary>
        int GetMemberCount();

        /// <summary>
        /// 所有商品的点击数之和
        /// </summary>
        int GetProductHits();

        /// <summary>
        /// 各商品在时间段 [beginDate, endDate) 内的销售：ProductName、Hits（点击数）、Amount（数量）、OrderNumber（订单数）、Money（金额）
        /// </summary>
        DataTable GetProductStatistics(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 各会员在时间段内的订单：UserName、OrderNumber（订单数）、Money（金额）
        /// </summary>
        DataTable GetMemberStatistics(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 各栏目（商品类别）在时间段内的销售：NodeName、Amount（数量）、Money（金额）
        /// </summary>
        DataTable GetCategoryStatistics(DateTime beginDate, DateTime endDate);

        /// <summary>
        /// 时间段内、商品名称含有 productName 的各商品的汇总：ProductName、Unit、Amount（数量）、Money（金额）、DeliverAmount（已发货数量）、NoDeliverAmount（未发货数量）
        /// </summary>
        DataTable GetSaleCount(DateTime beginDate, DateTime endDate, string productName);

        /// <summary>
        /// 各跟单员在时间段内的订单金额：Functionary、Money
        /// </summary>
        DataTable GetFunctionaryStatistics(DateTime beginDate, DateTime endDate);
    }
}
