using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 发票（PE_InvoiceItem）的数据访问
    /// </summary>
    public class Invoice : IInvoice
    {
        private const string SelectSql = "SELECT i.*, o.OrderNum, o.Email, o.MoneyTotal, o.MoneyReceipt, c.ClientName "
            + "FROM PE_InvoiceItem i LEFT JOIN PE_Orders o ON i.OrderID = o.OrderID LEFT JOIN PE_Client c ON i.ClientID = c.ClientID";

        private static readonly string[] SearchFields = { "InvoiceNum", "InvoiceTitle", "UserName", "Drawer" };

        #region IInvoice 成员

        /// <summary>
        /// 添加发票，并把订单设为已开发票
        /// </summary>
        public bool Add(InvoiceInfo invoiceInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ClientID", DbType.Int32, invoiceInfo.ClientId);
            parameters.AddInParameter("@UserName", DbType.String, invoiceInfo.UserName);
            parameters.AddInParameter("@OrderID", DbType.Int32, invoiceInfo.OrderId);
            parameters.AddInParameter("@InvoiceType", DbType.Int32, invoiceInfo.InvoiceType);
            parameters.AddInParameter("@InvoiceNum", DbType.String, invoiceInfo.InvoiceNum);
            parameters.AddInParameter("@InvoiceTitle", DbType.String, invoiceInfo.InvoiceTitle);
            parameters.AddInParameter("@InvoiceContent", DbType.String, invoiceInfo.InvoiceContent);
            parameters.AddInParameter("@InvoiceDate", DbType.DateTime, invoiceInfo.InvoiceDate);
            parameters.AddInParameter("@TotalMoney", DbType.Currency, invoiceInfo.TotalMoney);
            parameters.AddInParameter("@Drawer", DbType.String, invoiceInfo.Drawer);
            parameters.AddInParameter("@Inputer", DbType.String, invoiceInfo.Inputer);
            parameters.AddInParameter("@InputTime", DbType.DateTime, DateTime.Now);
            parameters.AddInParameter("@Memo", DbType.String, invoiceInfo.Memo);
            if (!DBHelper.ExecuteSql("INSERT INTO PE_InvoiceItem (ClientID, UserName, OrderID, InvoiceType, InvoiceNum, InvoiceTitle, InvoiceContent, InvoiceDate, TotalMoney, Drawer, Inputer, InputTime, Memo) "
                + "VALUES (@ClientID, @UserName, @OrderID, @InvoiceType, @InvoiceNum, @InvoiceTitle, @InvoiceContent, @InvoiceDate, @TotalMoney, @Drawer, @Inputer, @InputTime, @Memo)", parameters))
            {
                return false;
            }
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET Invoiced = 1 WHERE OrderID = @OrderID", new Parameters("@OrderID", DbType.Int32, invoiceInfo.OrderId));
        }

        /// <summary>
        /// 按ID取得发票（带订单的编号、客户与金额），没有时 IsNull 为 true
        /// </summary>
        public InvoiceInfo GetInvoiceInfoById(int invoiceId)
        {
            int total;
            IList<InvoiceInfo> list = PagedQuery.GetList(SelectSql + " WHERE i.InvoiceID = @InvoiceID", new Parameters("@InvoiceID", DbType.Int32, invoiceId), 0, 1, InvoiceFromrdr, out total);
            return list.Count > 0 ? list[0] : new InvoiceInfo(true);
        }

        /// <summary>
        /// 发票列表（新的在前）：invoiceType 小于 0 时为全部；field 与 keyword 为按字段查找
        /// </summary>
        public IList<InvoiceInfo> GetList(int startRowIndexId, int maxNumberRows, int invoiceType, string field, string keyword, out int total)
        {
            Parameters parameters = new Parameters("@InvoiceType", DbType.Int32, invoiceType);
            string where = " WHERE (@InvoiceType < 0 OR i.InvoiceType = @InvoiceType)";
            if (!string.IsNullOrEmpty(keyword) && Array.IndexOf(SearchFields, field) >= 0)
            {
                where += " AND i." + field + " LIKE @Keyword";
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            return PagedQuery.GetList(SelectSql + where + " ORDER BY i.InvoiceID DESC", parameters, startRowIndexId, maxNumberRows, InvoiceFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 由读取器的当前行生成发票
        /// </summary>
        private static InvoiceInfo InvoiceFromrdr(NullableDataReader rdr)
        {
            InvoiceInfo info = new InvoiceInfo();
            info.InvoiceId = rdr.GetInt32("InvoiceID");
            info.ClientId = rdr.GetInt32("ClientID");
            info.UserName = rdr.GetString("UserName");
            info.OrderId = rdr.GetInt32("OrderID");
            info.InvoiceType = rdr.GetInt32("InvoiceType");
            info.InvoiceNum = rdr.GetString("InvoiceNum");
            info.InvoiceTitle = rdr.GetString("InvoiceTitle");
            info.InvoiceContent = rdr.GetString("InvoiceContent");
            info.InvoiceDate = rdr.GetNullableDateTime("InvoiceDate") ?? DateTime.MinValue;
            info.TotalMoney = rdr.GetDecimal("TotalMoney");
            info.Drawer = rdr.GetString("Drawer");
            info.Inputer = rdr.GetString("Inputer");
            info.InputTime = rdr.GetNullableDateTime("InputTime") ?? DateTime.MinValue;
            info.Memo = rdr.GetString("Memo");
            info.OrderNum = rdr.GetString("OrderNum");
            info.Email = rdr.GetString("Email");
            info.MoneyTotal = rdr.GetDecimal("MoneyTotal");
            info.MoneyReceipt = rdr.GetDecimal("MoneyReceipt");
            info.ClientName = rdr.GetString("ClientName");
            return info;
        }
    }
}
