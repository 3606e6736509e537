/*
 * Computes a sales overview when constructed. Order amounts in the half-open range are summed and
 * counted, and members who ordered are counted over the same range. Product hits and total members
 * come from calls that take no range. The ratio properties are derived from these stored values on
 * each read.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 时间段 [beginDate, endDate) 内的销售总览：销售额、订单数、商品点击数、会员数及其比率
    /// </summary>
    public class TotalSale
    {
        private static readonly ISaleStatistics dal = DataAccess.CreateSaleStatistics();

        /// <summary>
        /// 统计时间段 [beginDate, endDate) 内的订单
        /// </summary>
        public TotalSale(DateTime beginDate, DateTime endDate)
        {
            IList<KeyValuePair<DateTime, decimal>> orders = dal.GetOrderMoney(beginDate, endDate);
            foreach (KeyValuePair<DateTime, decimal> order in orders)
            {
                // Starts from zero, the default of the auto-property.
                TotalMoney += order.Value;
            }
            // Each returned pair counts as one order, so the order count is simply the number of
            // pairs.
            TotalOrder = orders.Count;
            TotalHits = dal.GetProductHits();
            TotalMember = dal.GetMemberCount();
            HaveOrderOfMember = dal.GetMemberCountOfOrder(beginDate, endDate);
        }

        /// <summary>
        /// 销售总额
        /// </summary>
        public decimal TotalMoney { get; private set; }

        /// <summary>
        /// 订单数
        /// </summary>
        public int TotalOrder { get; private set; }

        /// <summary>
        /// 商品的总点击数
        /// </summary>
        public int TotalHits { get; private set; }

        /// <summary>
        /// 会员总数
        /// </summary>
        public int TotalMember { get; private set; }

        /// <summary>
        /// 下过订单的会员数
        /// </summary>
        public int HaveOrderOfMember { get; private set; }

        /// <summary>
        /// 平均每个订单的金额
        /// </summary>
        public decimal AverageMoneyByTotalOrder
        {
            // Each ratio returns 0 when its divisor is 0; otherwise 300 over 4 orders gives 75.
            get { return TotalOrder == 0 ? 0 : TotalMoney / TotalOrder; }
        }

        /// <summary>
        /// 平均每次点击的销售额
        /// </summary>
        public decimal AverageMoneyByTotalHits
        {
            get { return TotalHits == 0 ? 0 : TotalMoney / TotalHits; }
        }

        /// <summary>
        /// 订单数与点击数之比
        /// </summary>
        public double AverageOrderByHits
        {
            // The cast to double keeps the fraction: 3 orders over 12 hits gives 0.25 rather than
            // integer 0.
            get { return TotalHits == 0 ? 0 : (double)TotalOrder / TotalHits; }
        }

        /// <summary>
        /// 下过订单的会员占会员总数之比
        /// </summary>
        public double AverageHaveOrderByMember
        {
            get { return TotalMember == 0 ? 0 : (double)HaveOrderOfMember / TotalMember; }
        }

        /// <summary>
        /// 订单数与会员总数之比
        /// </summary>
        public double AverageOrderOfMember
        {
            get { return TotalMember == 0 ? 0 : (double)TotalOrder / TotalMember; }
        }
    }
}
