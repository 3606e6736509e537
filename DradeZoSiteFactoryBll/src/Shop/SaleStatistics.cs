using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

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

        /// <summary>
        /// 商品销售汇总（ProductName、Unit、Amount、Money、DeliverAmount、NoDeliverAmount）：infoType 为 NoDeliver 时只列出有未发货数量的商品；
        /// searchType 为 day、week、month 时统计今天、本周（从星期一起）、本月的订单，为 inputtime 时统计下单日期是 keyword 的订单，
        /// 为 productname 时统计商品名称含有 keyword 的商品，其余为所有订单
        /// </summary>
        public static DataView GetSaleCount(string infoType, string searchType, string keyword)
        {
            DateTime today = DateTime.Today;
            DateTime begin = new DateTime(1900, 1, 1), end = DateTime.MaxValue.Date;
            string productName = string.Empty;
            switch ((searchType ?? string.Empty).ToLower())
            {
                case "day":
                    begin = today;
                    end = today.AddDays(1);
                    break;
                case "week":
                    begin = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                    end = begin.AddDays(7);
                    break;
                case "month":
                    begin = today.AddDays(1 - today.Day);
                    end = begin.AddMonths(1);
                    break;
                case "inputtime":
                    begin = DataConverter.CDate(keyword).Date;
                    end = begin.AddDays(1);
                    break;
                case "productname":
                    productName = keyword ?? string.Empty;
                    break;
            }
            DataView view = Sort(dal.GetSaleCount(begin, end, productName), "Amount DESC");
            if (infoType == "NoDeliver")
            {
                view.RowFilter = "NoDeliverAmount > 0";
            }
            return view;
        }

        /// <summary>
        /// 会员的购物清单（订单中的商品及其订单，新订单在前），year、month 同排行
        /// </summary>
        public static IList<SaleListInfo> GetMemberOrderliness(string userName, string year, string month)
        {
            DateTime begin, end;
            GetRange(year, month, out begin, out end);
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, begin);
            parameters.AddInParameter("@EndDate", DbType.DateTime, end);
            int total;
            return dal.GetSaleList(0, 0, "o.UserName = @UserName AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate", parameters, out total);
        }

        /// <summary>
        /// 销售员（订单的跟单员）在时间段 [starTime, endTime) 内的销售额排行，每项为管理员名与金额；
        /// idList 为销售员的管理员ID，以逗号分隔，没有销售额的销售员不列出
        /// </summary>
        public static IList<string[]> GetSalesRanking(string idList, string starTime, string endTime)
        {
            IList<string> names = Administrators.GetAdminNameList(idList);
            List<string[]> ranking = new List<string[]>();
            foreach (DataRowView row in Sort(dal.GetFunctionaryStatistics(DataConverter.CDate(starTime), DataConverter.CDate(endTime)), "Money DESC"))
            {
                if (names.Contains(row["Functionary"].ToString()))
                {
                    ranking.Add(new[] { row["Functionary"].ToString(), row["Money"].ToString() });
                }
            }
            return ranking;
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
            int yearNumber = DataConverter.CLng(year), monthNumber = DataConverter.CLng(month);
            if (yearNumber <= 0)
            {
                begin = new DateTime(1900, 1, 1);
                end = DateTime.MaxValue.Date;
                return;
            }
            begin = monthNumber >= 1 && monthNumber <= 12 ? new DateTime(yearNumber, monthNumber, 1) : new DateTime(yearNumber, 1, 1);
            end = monthNumber >= 1 && monthNumber <= 12 ? begin.AddMonths(1) : begin.AddYears(1);
        }

        private static DataView Sort(DataTable table, string sort)
        {
            DataView view = table.DefaultView;
            view.Sort = sort;
            return view;
        }
    }
}
