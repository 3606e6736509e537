/*
 * Reads and writes money movements for members and clients, where a positive Money is income and a
 * negative one is spending. Most methods hand straight through to one shared data-access instance;
 * the listing method first builds a SQL-style filter from search options in GetFilter, and the
 * totals methods build a one-condition filter themselves. Paging takes two calls: GetList runs the
 * query and GetTotalOfBankrollItem then reads the count the data layer kept from it. Two lookups
 * turn stored type codes into display names.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 资金明细：会员和客户的收入（金额为正）与支出（金额为负）
    /// </summary>
    public sealed class BankrollItem
    {
        private BankrollItem() { }

        private static readonly IBankrollItem dal = DataAccess.CreateBankrollItem();

        /// <summary>
        /// 添加资金明细
        /// </summary>
        public static bool Add(BankrollItemInfo bankrollItemInfo)
        {
            return dal.Add(bankrollItemInfo);
        }

        /// <summary>
        /// 修改资金明细
        /// </summary>
        public static bool Update(BankrollItemInfo bankrollItemInfo)
        {
            return dal.Update(bankrollItemInfo);
        }

        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        public static BankrollItemInfo GetBankrollItemById(int itemId)
        {
            return dal.GetBankrollItemById(itemId);
        }

        /// <summary>
        /// 某订单的资金明细
        /// </summary>
        public static IList<BankrollItemInfo> GetBrankrollItemListByOrderID(int orderId)
        {
            return dal.GetListByOrderId(orderId);
        }

        /// <summary>
        /// 分页取得资金明细：searchType 为 "1" 时只取收入，"2" 只取支出，"10" 时按 field 找 keyword
        /// （1 会员名，4 客户ID）；brankRollType 大于 0 时只取此款项类别（MoneyType）的
        /// </summary>
        public static IList<BankrollItemInfo> GetList(int startRowIndex, int maximumRows, string searchType, int field, string keyword, int brankRollType)
        {
            return dal.GetList(startRowIndex, maximumRows, GetFilter(searchType, field, keyword, brankRollType));
        }

        /// <summary>
        /// 上一次 GetList 的总数（分页时在 GetList 之后调用，条件参数与它相同）
        /// </summary>
        public static int GetTotalOfBankrollItem(string searchType, int field, string keyword, int brankRollType)
        {
            // The filter arguments are not used here; the count is the one kept from the latest
            // GetList, so this must follow that call.
            return dal.GetTotalOfBankrollItem();
        }

        /// <summary>
        /// 某客户的收入合计与支出合计：ArrayList(0=收入,1=支出)
        /// </summary>
        public static ArrayList GetTotalInComeAndPayOutAll(int clientId)
        {
            // clientId is an int, so the condition is plain text such as "ClientID = 42".
            return dal.GetTotalInComeAndPayOut("ClientID = " + clientId);
        }

        /// <summary>
        /// 某会员的收入合计与支出合计：ArrayList(0=收入,1=支出)
        /// </summary>
        public static ArrayList GetTotalInComeAndPayOutAll(string userName)
        {
            // Single quotes are doubled and null becomes empty, so a name a'b gives UserName =
            // 'a''b'.
            return dal.GetTotalInComeAndPayOut("UserName = '" + (userName ?? string.Empty).Replace("'", "''") + "'");
        }

        /// <summary>
        /// 当前会员的资金明细，新的在前（会员中心的账单列表用）
        /// </summary>
        public static DataTable GetListOfCurrentUser()
        {
            return dal.GetListByUserName(PEContext.Current.User.UserName);
        }

        /// <summary>
        /// 某订单是否有会员已付、待确认的汇款
        /// </summary>
        public static bool ExistsConfirmRemittance(int orderId)
        {
            return dal.ExistsConfirmRemittance(orderId);
        }

        /// <summary>
        /// 款项类别的名称
        /// </summary>
        public static string GetMoneyType(object type)
        {
            // DataConverter.CLng turns the stored value into a number; any code outside 0 to 4
            // shows as an empty string.
            switch (DataConverter.CLng(type))
            {
                case 0:
                    return "退款";
                case 1:
                    return "现金";
                case 2:
                    return "银行汇款";
                case 3:
                    return "在线支付";
                case 4:
                    return "虚拟货币";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 币种的名称
        /// </summary>
        public static string GetCurrencyType(object type)
        {
            // Codes other than 1, 2 and 3, including 0, show as an empty string.
            switch (DataConverter.CLng(type))
            {
                case 1:
                    return "人民币";
                case 2:
                    return "美元";
                case 3:
                    return "其他";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Joins the chosen conditions with AND; for searchType "10", field 1, keyword "ab" and
        /// type 2 the result is "UserName = 'ab' AND MoneyType = 2", and with no conditions it is
        /// an empty string.
        /// </summary>
        private static string GetFilter(string searchType, int field, string keyword, int brankRollType)
        {
            var filters = new List<string>();
            switch (searchType)
            {
                case "1":
                    filters.Add("Money > 0");
                    break;
                case "2":
                    filters.Add("Money < 0");
                    break;
                case "10":
                    // Field values other than 1 and 4 add nothing, leaving only the type
                    // condition, if any.
                    if (field == 1)
                    {
                        filters.Add("UserName = '" + (keyword ?? string.Empty).Replace("'", "''") + "'");
                    }
                    else if (field == 4)
                    {
                        // The keyword passes through DataConverter.CLng, so only a number goes
                        // into the client condition.
                        filters.Add("ClientID = " + DataConverter.CLng(keyword));
                    }
                    break;
            }
            // Zero or negative types leave the money type unfiltered.
            if (brankRollType > 0)
            {
                filters.Add("MoneyType = " + brankRollType);
            }
            return string.Join(" AND ", filters.ToArray());
        }
    }
}
