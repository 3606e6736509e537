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
    /// 订单过户记录（PE_TransferLog）的数据访问
    /// </summary>
    public class TransferLog : ITransferLog
    {
        private const string SelectSql = "SELECT t.*, o.OrderNum, o.UserName FROM PE_TransferLog t LEFT JOIN PE_Orders o ON t.OrderID = o.OrderID";

        #region ITransferLog 成员

        /// <summary>
        /// 添加过户记录
        /// </summary>
        public bool Add(TransferLogInfo transferLogInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@OrderID", DbType.Int32, transferLogInfo.OrderId);
            parameters.AddInParameter("@TransferTime", DbType.DateTime, transferLogInfo.TransferTime);
            parameters.AddInParameter("@OwnerUserName", DbType.String, transferLogInfo.OwnerUserName);
            parameters.AddInParameter("@PayerUserName", DbType.String, transferLogInfo.PayerUserName);
            parameters.AddInParameter("@TargetUserName", DbType.String, transferLogInfo.TargetUserName);
            parameters.AddInParameter("@Poundage", DbType.Currency, transferLogInfo.Poundage);
            parameters.AddInParameter("@Inputer", DbType.String, transferLogInfo.Inputer);
            parameters.AddInParameter("@Remark", DbType.String, transferLogInfo.Remark);
            return DBHelper.ExecuteSql("INSERT INTO PE_TransferLog (OrderID, TransferTime, OwnerUserName, PayerUserName, TargetUserName, Poundage, Inputer, Remark) "
                + "VALUES (@OrderID, @TransferTime, @OwnerUserName, @PayerUserName, @TargetUserName, @Poundage, @Inputer, @Remark)", parameters);
        }

        /// <summary>
        /// 按ID取得过户记录（带订单编号与订单的会员），没有时 IsNull 为 true
        /// </summary>
        public TransferLogInfo GetTransferLogById(int id)
        {
            int total;
            IList<TransferLogInfo> list = PagedQuery.GetList(SelectSql + " WHERE t.ID = @ID", new Parameters("@ID", DbType.Int32, id), 0, 1, TransferLogFromrdr, out total);
            return list.Count > 0 ? list[0] : new TransferLogInfo(true);
        }

        /// <summary>
        /// 过户记录列表（新的在前）；keyword 不为空时按订单编号、原会员或接收人查找
        /// </summary>
        public IList<TransferLogInfo> GetList(int startRowIndexId, int maxNumberRows, string keyword, out int total)
        {
            Parameters parameters = new Parameters("@Keyword", DbType.String, "%" + keyword + "%");
            string where = string.IsNullOrEmpty(keyword) ? string.Empty : " WHERE o.OrderNum LIKE @Keyword OR t.OwnerUserName LIKE @Keyword OR t.TargetUserName LIKE @Keyword";
            return PagedQuery.GetList(SelectSql + where + " ORDER BY t.ID DESC", parameters, startRowIndexId, maxNumberRows, TransferLogFromrdr, out total);
        }

        /// <summary>
        /// 从会员的资金余额中扣除手续费；余额不足时不扣，返回 false
        /// </summary>
        public bool MinusBalance(string userName, decimal money)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@Money", DbType.Currency, money);
            return DBHelper.ExecuteNonQuerySql("UPDATE PE_Users SET Balance = ISNULL(Balance, 0) - @Money WHERE UserName = @UserName AND ISNULL(Balance, 0) >= @Money", parameters) > 0;
        }

        #endregion

        /// <summary>
        /// 由读取器的当前行生成过户记录
        /// </summary>
        private static TransferLogInfo TransferLogFromrdr(NullableDataReader rdr)
        {
            TransferLogInfo info = new TransferLogInfo();
            info.Id = rdr.GetInt32("ID");
            info.OrderId = rdr.GetInt32("OrderID");
            info.OrderNum = rdr.GetString("OrderNum");
            info.UserName = rdr.GetString("UserName");
            info.TransferTime = rdr.GetNullableDateTime("TransferTime") ?? DateTime.MinValue;
            info.OwnerUserName = rdr.GetString("OwnerUserName");
            info.PayerUserName = rdr.GetString("PayerUserName");
            info.TargetUserName = rdr.GetString("TargetUserName");
            info.Poundage = rdr.GetDecimal("Poundage");
            info.Inputer = rdr.GetString("Inputer");
            info.Remark = rdr.GetString("Remark");
            return info;
        }
    }
}
