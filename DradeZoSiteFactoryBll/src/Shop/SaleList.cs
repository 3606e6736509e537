/*
 * Lists sold order items for the admin sales pages. GetSaleList and GetTotalOfSaleList build the
 * same WHERE text and parameters through GetWhere; one fetches a page and the other only the total
 * count. GetSaleList also keeps the page it returned in a per-thread field, which
 * GetSumSubTotalAndExp later sums. The sums therefore describe the last page fetched on the same
 * thread and must be requested after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 销售明细：订单中售出的每种商品
    /// </summary>
    public sealed class SaleList
    {
        private SaleList() { }

        private static readonly ISaleStatistics dal = DataAccess.CreateSaleStatistics();

        /// <summary>
        /// ThreadStatic gives each thread its own copy, so requests on different threads do not see
        /// each other's page; it stays null until GetSaleList runs on that thread.
        /// </summary>
        [ThreadStatic]
        private static IList<SaleListInfo> s_LastList;

        /// <summary>
        /// 销售明细。searchType 11 为高级查询，keyword 为"开始订单ID|结束订单ID|下单时间开始|下单时间结束|订单编号|客户名称|用户名|商品名称"，
        /// 空的一项不作为条件；其余为全部明细（keyword 不为空时按商品名称查找）。saleStatus 为销售状态，0 为全部
        /// </summary>
        public static IList<SaleListInfo> GetSaleList(int startRowIndexId, int maxNumberRows, int searchType, int saleStatus, string keyword)
        {
            Parameters parameters;
            string where = GetWhere(searchType, keyword, out parameters);
            int total;
            s_LastList = dal.GetSaleList(startRowIndexId, maxNumberRows, where, parameters, out total);
            return s_LastList;
        }

        /// <summary>
        /// 符合 GetSaleList 条件的明细数
        /// </summary>
        public static int GetTotalOfSaleList(int searchType, int saleStatus, string keyword)
        {
            Parameters parameters;
            string where = GetWhere(searchType, keyword, out parameters);
            int total;
            // A one-row page is requested only for its out total; the row itself is discarded.
            dal.GetSaleList(0, 1, where, parameters, out total);
            return total;
        }

        /// <summary>
        /// 本次（本请求最近一次 GetSaleList）列出的明细的金额合计与积分合计
        /// </summary>
        public static ArrayList GetSumSubTotalAndExp()
        {
            decimal subTotal = 0;
            int exp = 0;
            if (s_LastList != null)
            {
                foreach (SaleListInfo info in s_LastList)
                {
                    subTotal += info.SubTotal;
                    exp += info.PresentExp;
                }
            }
            // Element 0 is the decimal amount sum and element 1 the integer points sum; both are
            // zero when no page has been fetched on this thread.
            return new ArrayList { subTotal, exp };
        }

        private static string GetWhere(int searchType, string keyword, out Parameters parameters)
        {
            parameters = new Parameters();
            var where = new StringBuilder();
            // Any search type other than 11 filters at most by product name, and an empty keyword
            // yields an empty WHERE text.
            if (searchType != 11)
            {
                if (!string.IsNullOrEmpty(keyword))
                {
                    where.Append("i.ProductName LIKE @ProductName");
                    parameters.AddInParameter("@ProductName", DbType.String, "%" + keyword + "%");
                }
                return where.ToString();
            }
            string[] items = (keyword ?? string.Empty).Split('|');
            // Padding to eight entries lets indexes 0 to 7 be read for short keywords: "5|9" gives
            // IDs 5 and 9 and six null fields, which add no conditions.
            Array.Resize(ref items, 8);
            if (DataValidator.IsNumber(items[0]))
            {
                StringHelper.AppendString(where, "o.OrderID >= @BeginID", " AND ");
                parameters.AddInParameter("@BeginID", DbType.Int32, DataConverter.CLng(items[0]));
            }
            if (DataValidator.IsNumber(items[1]))
            {
                StringHelper.AppendString(where, "o.OrderID <= @EndID", " AND ");
                parameters.AddInParameter("@EndID", DbType.Int32, DataConverter.CLng(items[1]));
            }
            if (IsDate(items[2]))
            {
                StringHelper.AppendString(where, "o.InputTime >= @BeginDate", " AND ");
                parameters.AddInParameter("@BeginDate", DbType.DateTime, DataConverter.CDate(items[2]));
            }
            if (IsDate(items[3]))
            {
                StringHelper.AppendString(where, "o.InputTime < @EndDate", " AND ");
                // The upper bound is the day after the end date and is exclusive, so orders placed
                // at any time on the end date are included.
                parameters.AddInParameter("@EndDate", DbType.DateTime, DataConverter.CDate(items[3]).AddDays(1));
            }
            AppendLike(where, parameters, "o.OrderNum", "@OrderNum", items[4]);
            AppendLike(where, parameters, "c.ClientName", "@ClientName", items[5]);
            AppendLike(where, parameters, "o.UserName", "@UserName", items[6]);
            AppendLike(where, parameters, "i.ProductName", "@ProductName", items[7]);
            return where.ToString();
        }

        private static bool IsDate(string value)
        {
            DateTime date;
            return DateTime.TryParse(value, out date);
        }

        private static void AppendLike(StringBuilder where, Parameters parameters, string column, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // The value is wrapped in % so it matches anywhere in the column, and it is sent
                // as a parameter rather than spliced into the text.
                StringHelper.AppendString(where, column + " LIKE " + name, " AND ");
                parameters.AddInParameter(name, DbType.String, "%" + value + "%");
            }
        }
    }
}
