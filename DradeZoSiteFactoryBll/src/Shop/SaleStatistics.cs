using System;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 销售排行：商品、会员与商品类别（栏目）的排行。year、month 为空或 0 时统计所有订单，只有年时统计一年，否则统计一月
    /// </summary>
    public sealed class SaleStatistics
    {
        private SaleStatistics() { }

        private static readonly ISaleStatistics dal = DataAccess.CreateSaleStatistics();

        /// <summary>
        /// 商品的订购数量排行（ProductName、Amount、OrderNumber、Money）
        /// </summary>
        public static DataView GetProductOrderNumber(string year, string month)
        {
            return Sort(GetProducts(year, month), "Amount DESC, Money DESC");
        }

        /// <summary>
        /// 商品的点击数排行（ProductName、Hits）
        /// </summary>
        public static DataView GetProductHits()
        {
            return Sort(GetProducts(null, null), "Hits DESC");
        }

        /// <summary>
        /// 商品的点击数与订单数的对比（ProductName、Hits、OrderNumber），订单数多的在前
        /// </summary>
        public static DataView GetCompareHitsOrderNumber()
        {
            return Sort(GetProducts(null, null), "OrderNumber DESC, Hits DESC");
        }

        /// <summary>
        /// 会员的消费金额排行（UserName、OrderNumber、Money）
        /// </summary>
        public static DataView GetMemberExpenditure(string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            return Sort(dal.GetMemberStatistics(begin, end), "Money DESC");
        }

        /// <summary>
        /// 会员的订单数排行（UserName、OrderNumber、Money）
        /// </summary>
        public static DataView GetMemberOrders(string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            return Sort(dal.GetMemberStatistics(begin, end), "OrderNumber DESC, Money DESC");
        }

        /// <summary>
        /// 商品类别的销售额排行（NodeName、Amount、Money）
        /// </summary>
        public static DataView GetCategorySaleroom(string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            return Sort(dal.GetCategoryStatistics(begin, end), "Money DESC");
        }

        /// <summary>
        /// 商品类别的销售量排行（NodeName、Amount、Money）
        /// </summary>
        public static DataView GetCategorySalesVolumn(string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            return Sort(dal.GetCategoryStatistics(begin, end), "Amount DESC");
        }

        private static DataTable GetProducts(string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            return dal.GetProductStatistics(begin, end);
        }

        /// <summary>
        /// 统计的时间段：没有年时为所有时间，只有年时为一年，否则为一月
        /// </summary>
        private static void GetRange(string year, string month, out DateTime begin, out DateTime end)
        {
            int y = DataConverter.CLng(year), m = DataConverter.CLng(month);
            if (y <= 0)
            {
                begin = new DateTime(1900, 1, 1);
                end = DateTime.MaxValue.Date;
                return;
            }
            begin = m >= 1 && m <= 12 ? new DateTime(y, m, 1) : new DateTime(y, 1, 1);
            end = m >= 1 && m <= 12 ? begin.AddMonths(1) : begin.AddYears(1);
        }

        private static DataView Sort(DataTable table, string sort)
        {
            DataView view = table.DefaultView;
            view.Sort = sort;
            return view;
        }
    }
}
