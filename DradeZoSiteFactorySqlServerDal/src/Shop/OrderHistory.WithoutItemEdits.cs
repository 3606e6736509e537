/*
 * Writes and reads the action log of shop orders in pe_orderhistory. New entries go through the
 * PR_Shop_OrderHistory_Add procedure, with parameters built by GetOrderHistoryParms. A read
 * returns one order's entries as a DataSet. A cleanup removes entries whose order number no longer
 * appears in pe_orders.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 订单操作历史
    /// </summary>
    public class OrderHistory : IOrderHistory
    {
        /// <summary>
        /// 添加订单操作历史
        /// </summary>
        public void AddOrderHistory(OrderHistoryInfo orderHistroyInfo)
        {
            // The procedure's result is not returned, so callers cannot see whether the insert
            // happened.
            DBHelper.ExecuteProc("PR_Shop_OrderHistory_Add", GetOrderHistoryParms(orderHistroyInfo));
        }

        /// <summary>
        /// 查询订单历史记录
        /// </summary>
        public DataSet SelectHistoryByOrderNum(string OrderNum)
        {
            // A null order number is sent as an empty string, so the parameter is never null; the
            // DataSet holds only the five listed columns.
            return DBHelper.ExecuteDataSet(CommandType.Text,
                @"select [ActionName], [ActionTime], [UserIP], [UserName], [Remark] from pe_orderhistory where ordernum=@OrderNum", new Parameters("@OrderNum", DbType.String, OrderNum ?? string.Empty));
        }

        /// <summary>
        /// 删除订单已不存在的历史记录
        /// </summary>
        public int DeleteNoOrderNum()
        {
            // Returns whatever count DBHelper.ExecuteNonQuerySql reports for the delete.
            return DBHelper
                .ExecuteNonQuerySql(@"delete from pe_orderhistory where ordernum not in(select distinct ordernum from pe_orders)");
        }

        private Parameters GetOrderHistoryParms(OrderHistoryInfo orderHistoryInfo)
        {
            Parameters parm = new Parameters();
            // These names are the parameters the stored procedure receives.
            parm.AddInParameter("@Ordernum", DbType.String, orderHistoryInfo.OrderNum);
            parm.AddInParameter("@Actionname", DbType.String, orderHistoryInfo.ActionName);
            parm.AddInParameter("@ActionTime", DbType.DateTime, orderHistoryInfo.ActionTime);
            parm.AddInParameter("@UserIp", DbType.String, orderHistoryInfo.UserIP);
            parm.AddInParameter("@Username", DbType.String, orderHistoryInfo.UserName);
            parm.AddInParameter("@Remark", DbType.String, orderHistoryInfo.Remark);
            return parm;
        }

    }
}
