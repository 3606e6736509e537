/*
 * Records the change history of orders in two tables: one row per action on an order number in
 * PE_OrderHistory, and field-level old and new values per action in PE_OrderHistoryItem. Inserts
 * go through stored procedures fed by the two private parameter builders. Reads return a DataSet
 * or DataTable. AddOrderHistory passes OrderHistoryId as given, so the caller sets it, while
 * InsertModifyItem allocates its own ItemID.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Cache;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    public class OrderHistory : IOrderHistory
    {
        /// <summary>
        /// 插入订单修改记录对象
        /// </summary>
        public void AddOrderHistory(OrderHistoryInfo orderHistroyInfo)
        {
            // The bool from ExecuteProc is discarded, so this method gives its caller no result.
            DBHelper.ExecuteProc("PR_Shop_OrderHistory_Add", GetOrderHistoryParms(orderHistroyInfo));
        }        

        /// <summary>
        ///取得ID的最大值
        /// </summary>
        public int GetMaxID()
        {
            return DBHelper.GetMaxId("PE_OrderHistory", "OrderHistoryID");
        }

        /// <summary>
        /// 根据订单编号获取订单修改记录
        /// </summary>
        public DataSet SelectHistoryByOrderNum(string OrderNum)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@OrderNum", DbType.String, OrderNum);
            // Returns newest actions first, and only the listed columns; OrderNum itself is not in
            // the result.
            string sqlStr = "select [OrderHistoryID], [ActionName], [ActionTime], [UserIP], [UserName], [Remark] from pe_orderhistory where ordernum=@OrderNum ORDER BY ActionTime DESC";
            return DBHelper.ExecuteDataSet(CommandType.Text, sqlStr, ps);
        }

        /// <summary>
        /// 删除订单历史中没有订单号的历史
        /// </summary>
        public int DeleteNoOrderNum()
        {
            // Deletes history whose ordernum matches no order in pe_orders; under SQL NOT IN
            // rules, a NULL ordernum in pe_orders makes the condition match nothing.
            return DBHelper.ExecuteNonQuerySql("delete from pe_orderhistory where ordernum not in(select distinct ordernum from pe_orders)");
        }

        //获取参数
        private Parameters GetOrderHistoryParms(OrderHistoryInfo orderHistoryInfo)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@OrderHistoryID", DbType.Int32, orderHistoryInfo.OrderHistoryId);
            ps.AddInParameter("@Ordernum", DbType.String, orderHistoryInfo.OrderNum);
            ps.AddInParameter("@Actionname", DbType.String, orderHistoryInfo.ActionName);
            ps.AddInParameter("@ActionTime", DbType.DateTime, orderHistoryInfo.ActionTime);
            ps.AddInParameter("@UserIp", DbType.String, orderHistoryInfo.UserIP);
            ps.AddInParameter("@Username", DbType.String, orderHistoryInfo.UserName);
            ps.AddInParameter("@Remark", DbType.String, orderHistoryInfo.Remark);
            return ps;
        }
        #region 订单商品修改记录表用的相关方法

        /// <summary>
        /// 插入一条修改记录
        /// </summary>
        public bool InsertModifyItem(OrderHistoryItemInfo historyItem)
        {
            // ItemID becomes the current maximum plus one, so a maximum of 41 gives 42.
            historyItem.ItemID = DBHelper.GetMaxId("PE_OrderHistoryItem", "ItemID") + 1;
            return DBHelper.ExecuteProc("PR_Shop_OrderHistoryItem_Add", GetOrderHistoryItemParms(historyItem));
        }

        /// <summary>
        /// 根据历史记录获取OrderHistoryItem表里面的修改记录
        /// </summary>
        public DataTable getItemList(int historyID)
        {
            // historyID is an int, so the concatenated text can hold only a number; Tables[0] is
            // the query's single result set.
            return DBHelper.ExecuteDataSetSql("SELECT FieldName,OldValue,NewValue FROM PE_OrderHistoryItem WHERE OrderHistoryID=" + historyID.ToString()).Tables[0];
        }

        /// <summary>
        /// OrderHistoryItem表获取参数
        /// </summary>
        /// <returns>创建OrderHistoryItemParms参数</returns>
        private Parameters GetOrderHistoryItemParms(OrderHistoryItemInfo info)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("ItemID", DbType.Int32, info.ItemID);
            ps.AddInParameter("@OrderHistoryID", DbType.Int32, info.OrderHistoryId);
            ps.AddInParameter("@FieldName", DbType.String, info.FieldName);
            ps.AddInParameter("@OldValue", DbType.String, info.OldValue);
            ps.AddInParameter("@NewValue", DbType.String, info.NewValue);
            return ps;
        }
        #endregion

    }
}
