using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 销售统计的数据访问：统计的订单是没有删除、没有作废（Status 3）的订单
    /// </summary>
    public class SaleStatistics : ISaleStatistics
    {
        private const string ValidOrder = "ISNULL(o.IsDeleted, 0) = 0 AND o.Status <> 3";

        #region ISaleStatistics 成员

        /// <summary>
        /// 销售明细（新订单在前）：where 为以 i.（PE_OrderItem）、o.（PE_Orders）、c.（PE_Client）为别名的条件
        /// </summary>
        public IList<SaleListInfo> GetSaleList(int startRowIndexId, int maxNumberRows, string where, Parameters parameters, out int total)
        {
            string sql = "SELECT i.ProductName, i.Unit, i.Amount, i.Price, i.TruePrice, i.SubTotal, i.PresentExp, o.OrderNum, o.UserName, o.InputTime, c.ClientName "
                + "FROM PE_OrderItem i INNER JOIN PE_Orders o ON i.OrderID = o.OrderID LEFT JOIN PE_Client c ON o.ClientID = c.ClientID WHERE " + ValidOrder
                + (string.IsNullOrEmpty(where) ? string.Empty : " AND " + where) + " ORDER BY o.OrderID DESC, i.ItemID";
            return PagedQuery.GetList(sql, parameters, startRowIndexId, maxNumberRows, rdr => new SaleListInfo
            {
                ProductName = rdr.GetString("ProductName"),
                Unit = rdr.GetString("Unit"),
                Amount = rdr.GetInt32("Amount"),
                Price = rdr.GetDecimal("Price"),
                TruePrice = rdr.GetDecimal("TruePrice"),
                SubTotal = rdr.GetDecimal("SubTotal"),
                PresentExp = rdr.GetInt32("PresentExp"),
                OrderNum = rdr.GetString("OrderNum"),
                UserName = rdr.GetString("UserName"),
                InputTime = rdr.GetNullableDateTime("InputTime") ?? DateTime.MinValue,
                ClientName = rdr.GetString("ClientName")
            }, out total);
        }

        /// <summary>
        /// 时间段 [beginDate, endDate) 内每个订单的下单时间与金额
        /// </summary>
        public IList<KeyValuePair<DateTime, decimal>> GetOrderMoney(DateTime beginDate, DateTime endDate)
        {
            int total;
            return PagedQuery.GetList("SELECT o.InputTime, o.MoneyTotal FROM PE_Orders o WHERE " + ValidOrder + " AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate",
                GetDateParameters(beginDate, endDate), 0, 0, rdr => new KeyValuePair<DateTime, decimal>(rdr.GetDateTime("InputTime"), rdr.GetDecimal("MoneyTotal")), out total);
        }

        /// <summary>
        /// 时间段内下过订单的不同会员数
        /// </summary>
        public int GetMemberCountOfOrder(DateTime beginDate, DateTime endDate)
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(DISTINCT o.UserName) FROM PE_Orders o WHERE " + ValidOrder
                + " AND ISNULL(o.UserName, '') <> '' AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate", GetDateParameters(beginDate, endDate)));
        }

        /// <summary>
        /// 会员总数
        /// </summary>
        public int GetMemberCount()
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Users"));
        }

        /// <summary>
        /// 所有商品（商品模型的内容）的点击数之和
        /// </summary>
        public int GetProductHits()
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT SUM(m.Hits) FROM PE_CommonModel m INNER JOIN PE_CommonProduct p ON m.ItemID = p.ProductID AND m.TableName = p.TableName"));
        }

        /// <summary>
        /// 各商品在时间段 [beginDate, endDate) 内的销售：ProductName、Hits、Amount、OrderNumber、Money（没有卖出的商品也列出）
        /// </summary>
        public DataTable GetProductStatistics(DateTime beginDate, DateTime endDate)
        {
            return DBHelper.ExecuteDataSetSql("SELECT p.ProductName, MAX(m.Hits) AS Hits, SUM(ISNULL(s.Amount, 0)) AS Amount, COUNT(s.OrderID) AS OrderNumber, SUM(ISNULL(s.SubTotal, 0)) AS Money "
                + "FROM PE_CommonProduct p INNER JOIN PE_CommonModel m ON m.ItemID = p.ProductID AND m.TableName = p.TableName LEFT JOIN (SELECT i.ProductID, i.TableName, i.Amount, i.SubTotal, o.OrderID "
                + "FROM PE_OrderItem i INNER JOIN PE_Orders o ON i.OrderID = o.OrderID WHERE " + ValidOrder + " AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate) s "
                + "ON s.ProductID = p.ProductID AND s.TableName = p.TableName GROUP BY p.ProductID, p.ProductName", GetDateParameters(beginDate, endDate)).Tables[0];
        }

        /// <summary>
        /// 各会员在时间段内的订单：UserName、OrderNumber、Money
        /// </summary>
        public DataTable GetMemberStatistics(DateTime beginDate, DateTime endDate)
        {
            return DBHelper.ExecuteDataSetSql("SELECT o.UserName, COUNT(*) AS OrderNumber, SUM(o.MoneyTotal) AS Money FROM PE_Orders o WHERE " + ValidOrder
                + " AND ISNULL(o.UserName, '') <> '' AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate GROUP BY o.UserName", GetDateParameters(beginDate, endDate)).Tables[0];
        }

        /// <summary>
        /// 各栏目（商品类别）在时间段内的销售：NodeName、Amount、Money
        /// </summary>
        public DataTable GetCategoryStatistics(DateTime beginDate, DateTime endDate)
        {
            return DBHelper.ExecuteDataSetSql("SELECT n.NodeName, SUM(i.Amount) AS Amount, SUM(i.SubTotal) AS Money FROM PE_OrderItem i INNER JOIN PE_Orders o ON i.OrderID = o.OrderID "
                + "INNER JOIN PE_CommonModel m ON m.ItemID = i.ProductID AND m.TableName = i.TableName INNER JOIN PE_Nodes n ON m.NodeID = n.NodeID WHERE " + ValidOrder
                + " AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate GROUP BY n.NodeID, n.NodeName", GetDateParameters(beginDate, endDate)).Tables[0];
        }

        /// <summary>
        /// 时间段内、商品名称含有 productName 的各商品的汇总：ProductName、Unit、Amount、Money、DeliverAmount、NoDeliverAmount（订单物流状态为未发货）
        /// </summary>
        public DataTable GetSaleCount(DateTime beginDate, DateTime endDate, string productName)
        {
            Parameters parameters = GetDateParameters(beginDate, endDate);
            parameters.AddInParameter("@ProductName", DbType.String, "%" + productName + "%");
            return DBHelper.ExecuteDataSetSql("SELECT i.ProductName, i.Unit, SUM(i.Amount) AS Amount, SUM(i.SubTotal) AS Money, "
                + "SUM(CASE WHEN o.DeliverStatus = 0 THEN 0 ELSE i.Amount END) AS DeliverAmount, SUM(CASE WHEN o.DeliverStatus = 0 THEN i.Amount ELSE 0 END) AS NoDeliverAmount "
                + "FROM PE_OrderItem i INNER JOIN PE_Orders o ON i.OrderID = o.OrderID WHERE " + ValidOrder
                + " AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate AND i.ProductName LIKE @ProductName GROUP BY i.ProductName, i.Unit", parameters).Tables[0];
        }

        /// <summary>
        /// 各跟单员在时间段内的订单金额：Functionary、Money
        /// </summary>
        public DataTable GetFunctionaryStatistics(DateTime beginDate, DateTime endDate)
        {
            return DBHelper.ExecuteDataSetSql("SELECT o.Functionary, SUM(o.MoneyTotal) AS Money FROM PE_Orders o WHERE " + ValidOrder
                + " AND ISNULL(o.Functionary, '') <> '' AND o.InputTime >= @BeginDate AND o.InputTime < @EndDate GROUP BY o.Functionary", GetDateParameters(beginDate, endDate)).Tables[0];
        }

        #endregion

        private static Parameters GetDateParameters(DateTime beginDate, DateTime endDate)
        {
            Parameters parameters = new Parameters("@BeginDate", DbType.DateTime, beginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, endDate);
            return parameters;
        }
    }
}
