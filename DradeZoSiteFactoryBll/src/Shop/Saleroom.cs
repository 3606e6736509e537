/*
 * Totals order money per month for a year, or per day for a month. Each constructor computes the
 * range and the date format. Group then fetches the order amounts in that range, sums them by
 * formatted date and builds the Sale table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 销售额：一年按月或一月按日统计的订单金额。Sale 表的列 date 为 "yyyyMM"（按月）或 "yyyyMMdd"（按日），sale 为该月（日）的销售额；
    /// 没有销售的月（日）没有行
    /// </summary>
    public class Saleroom
    {
        private static readonly ISaleStatistics dal = DataAccess.CreateSaleStatistics();

        /// <summary>
        /// 一年的销售额，按月
        /// </summary>
        public Saleroom(int year)
        {
            DateTime begin = new DateTime(year, 1, 1);
            Sale = Group(begin, begin.AddYears(1), "yyyyMM");
        }

        /// <summary>
        /// 一个月的销售额，按日
        /// </summary>
        public Saleroom(int year, int month)
        {
            DateTime begin = new DateTime(year, month, 1);
            Sale = Group(begin, begin.AddMonths(1), "yyyyMMdd");
        }

        /// <summary>
        /// 各月（日）的销售额：列 date、sale
        /// </summary>
        public DataTable Sale { get; private set; }

        private static DataTable Group(DateTime begin, DateTime end, string format)
        {
            var sums = new SortedDictionary<string, decimal>();
            foreach (KeyValuePair<DateTime, decimal> order in dal.GetOrderMoney(begin, end))
            {
                // Keys in the "yyyyMM" or "yyyyMMdd" formats sort as text in time order, so the
                // SortedDictionary yields rows chronologically.
                string key = order.Key.ToString(format);
                decimal sum;
                // TryGetValue leaves sum at zero for a new key; orders of 100 and 50 in one month
                // give a single row of 150.
                sums.TryGetValue(key, out sum);
                sums[key] = sum + order.Value;
            }
            DataTable table = new DataTable("Sale");
            table.Columns.Add("date", typeof(string));
            table.Columns.Add("sale", typeof(decimal));
            foreach (KeyValuePair<string, decimal> sum in sums)
            {
                table.Rows.Add(sum.Key, sum.Value);
            }
            return table;
        }
    }
}
