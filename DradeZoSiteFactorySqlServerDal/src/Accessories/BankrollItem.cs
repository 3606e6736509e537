using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.SqlServerDal.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 资金明细（PE_BankrollItem）的数据访问
    /// </summary>
    public class BankrollItem : IBankrollItem
    {
        private const string Columns = "UserName, ClientID, DateAndTime, Money, MoneyType, CurrencyType, Bank, EBankID, OrderID, PaymentID, Remark, LogTime, Inputer, IP, Status, Memo";

        private int m_Total;

        #region IBankrollItem 成员

        /// <summary>
        /// 添加资金明细；ItemId 为 0 时取最大ID加一并写回
        /// </summary>
        public bool Add(BankrollItemInfo bankrollItemInfo)
        {
            if (bankrollItemInfo.ItemId <= 0)
            {
                bankrollItemInfo.ItemId = DBHelper.GetMaxId("PE_BankrollItem", "ItemID") + 1;
            }
            return DBHelper.ExecuteSql("INSERT INTO PE_BankrollItem (ItemID, " + Columns + ") VALUES (@ItemID, @" + Columns.Replace(", ", ", @") + ")", GetParameters(bankrollItemInfo));
        }

        /// <summary>
        /// 修改资金明细
        /// </summary>
        public bool Update(BankrollItemInfo bankrollItemInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_BankrollItem SET " + Query.GetUpdateFieldList(Columns, "ItemID")
                + " WHERE ItemID = @ItemID", GetParameters(bankrollItemInfo));
        }

        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        public BankrollItemInfo GetBankrollItemById(int itemId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BankrollItem WHERE ItemID = @ItemID", new Parameters("@ItemID", DbType.Int32, itemId)))
            {
                if (rdr.Read())
                {
                    return ItemFromrdr(rdr);
                }
            }
            return new BankrollItemInfo(true);
        }

        /// <summary>
        /// 某订单的资金明细
        /// </summary>
        public IList<BankrollItemInfo> GetListByOrderId(int orderId)
        {
            IList<BankrollItemInfo> list = new List<BankrollItemInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BankrollItem WHERE OrderID = @OrderID ORDER BY ItemID", new Parameters("@OrderID", DbType.Int32, orderId)))
            {
                while (rdr.Read())
                {
                    list.Add(ItemFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 分页取得满足条件 filter（拼入 SQL 的条件，可为空）的资金明细，按ID倒序，带客户名称
        /// </summary>
        public IList<BankrollItemInfo> GetList(int startRowIndex, int maximumRows, string filter)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(command, "@StartRows", DbType.Int32, startRowIndex);
            db.AddInParameter(command, "@PageSize", DbType.Int32, maximumRows);
            db.AddInParameter(command, "@SortColumn", DbType.String, "ItemID");
            db.AddInParameter(command, "@StrColumn", DbType.String, "*, (SELECT ClientName FROM PE_Client WHERE PE_Client.ClientID = PE_BankrollItem.ClientID) AS ClientName");
            db.AddInParameter(command, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(command, "@Filter", DbType.String, filter);
            db.AddInParameter(command, "@TableName", DbType.String, "PE_BankrollItem");
            db.AddOutParameter(command, "@Total", DbType.Int32, 0);
            IList<BankrollItemInfo> list = new List<BankrollItemInfo>();
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (rdr.Read())
                {
                    BankrollItemInfo info = ItemFromrdr(rdr);
                    info.ClientName = rdr.GetString("ClientName");
                    list.Add(info);
                }
            }
            m_Total = (int)db.GetParameterValue(command, "@Total");
            return list;
        }

        /// <summary>
        /// 上一次 GetList 的总数
        /// </summary>
        public int GetTotalOfBankrollItem()
        {
            return m_Total;
        }

        /// <summary>
        /// 满足条件 filter 的资金明细中已通过或已确认的收入合计与支出合计：ArrayList(0=收入,1=支出)
        /// </summary>
        public ArrayList GetTotalInComeAndPayOut(string filter)
        {
            string where = " WHERE Status IN (" + (int)BankrollItemStatus.Passed + ", " + (int)BankrollItemStatus.Confirmed + ")" + (string.IsNullOrEmpty(filter) ? "" : " AND (" + filter + ")");
            ArrayList total = new ArrayList();
            total.Add(DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(Money), 0) FROM PE_BankrollItem" + where + " AND Money > 0") ?? 0m);
            total.Add(DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(Money), 0) FROM PE_BankrollItem" + where + " AND Money < 0") ?? 0m);
            return total;
        }

        /// <summary>
        /// 某会员的资金明细，新的在前
        /// </summary>
        public DataTable GetListByUserName(string userName)
        {
            return DBHelper.ExecuteDataSetSql("SELECT * FROM PE_BankrollItem WHERE UserName = @UserName ORDER BY ItemID DESC",
                new Parameters("@UserName", DbType.String, userName)).Tables[0];
        }

        /// <summary>
        /// 某订单是否有待确认的汇款
        /// </summary>
        public bool ExistsConfirmRemittance(int orderId)
        {
            Parameters parms = new Parameters("@OrderID", DbType.Int32, orderId);
            parms.AddInParameter("@Status", DbType.Int32, (int)BankrollItemStatus.Paid);
            return DBHelper.ExistsSql("SELECT ItemID FROM PE_BankrollItem WHERE OrderID = @OrderID AND Status = @Status", parms);
        }

        #endregion

        private static Parameters GetParameters(BankrollItemInfo info)
        {
            Parameters parms = new Parameters("@ItemID", DbType.Int32, info.ItemId);
            parms.AddInParameter("@UserName", DbType.String, info.UserName);
            parms.AddInParameter("@ClientID", DbType.Int32, info.ClientId);
            parms.AddInParameter("@DateAndTime", DbType.DateTime, info.DateAndTime ?? DateTime.Now);
            parms.AddInParameter("@Money", DbType.Decimal, info.Money);
            parms.AddInParameter("@MoneyType", DbType.Int32, info.MoneyType);
            parms.AddInParameter("@CurrencyType", DbType.Int32, info.CurrencyType);
            parms.AddInParameter("@Bank", DbType.String, info.Bank);
            parms.AddInParameter("@EBankID", DbType.Int32, info.EBankId);
            parms.AddInParameter("@OrderID", DbType.Int32, info.OrderId);
            parms.AddInParameter("@PaymentID", DbType.Int32, info.PaymentId);
            parms.AddInParameter("@Remark", DbType.String, info.Remark);
            parms.AddInParameter("@LogTime", DbType.DateTime, info.LogTime == DateTime.MinValue ? DateTime.Now : info.LogTime);
            parms.AddInParameter("@Inputer", DbType.String, info.Inputer);
            parms.AddInParameter("@IP", DbType.String, info.IP);
            parms.AddInParameter("@Status", DbType.Int32, (int)info.Status);
            parms.AddInParameter("@Memo", DbType.String, info.Memo);
            return parms;
        }

        private static BankrollItemInfo ItemFromrdr(NullableDataReader rdr)
        {
            BankrollItemInfo info = new BankrollItemInfo();
            info.ItemId = rdr.GetInt32("ItemID");
            info.UserName = rdr.GetString("UserName");
            info.ClientId = rdr.GetInt32("ClientID");
            info.DateAndTime = rdr.GetNullableDateTime("DateAndTime");
            info.Money = rdr.GetDecimal("Money");
            info.MoneyType = rdr.GetInt32("MoneyType");
            info.CurrencyType = rdr.GetInt32("CurrencyType");
            info.Bank = rdr.GetString("Bank");
            info.EBankId = rdr.GetInt32("EBankID");
            info.OrderId = rdr.GetInt32("OrderID");
            info.PaymentId = rdr.GetInt32("PaymentID");
            info.Remark = rdr.GetString("Remark");
            info.LogTime = rdr.GetNullableDateTime("LogTime") ?? DateTime.MinValue;
            info.Inputer = rdr.GetString("Inputer");
            info.IP = rdr.GetString("IP");
            info.Status = (BankrollItemStatus)rdr.GetInt32("Status");
            info.Memo = rdr.GetString("Memo");
            return info;
        }
    }
}
