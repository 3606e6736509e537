using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 在线支付记录（PE_PaymentLog）的数据访问
    /// </summary>
    public class PaymentLog : IPaymentLog
    {
        #region IPaymentLog 成员

        /// <summary>
        /// 某订单的在线支付记录，按ID倒序
        /// </summary>
        public IList<PaymentLogInfo> GetListByOrderId(int orderId)
        {
            IList<PaymentLogInfo> list = new List<PaymentLogInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_PaymentLog WHERE OrderID = @OrderID ORDER BY PaymentID DESC", new Parameters("@OrderID", DbType.Int32, orderId)))
            {
                while (rdr.Read())
                {
                    PaymentLogInfo info = new PaymentLogInfo();
                    info.PaymentId = rdr.GetInt32("PaymentID");
                    info.UserName = rdr.GetString("UserName");
                    info.OrderId = rdr.GetInt32("OrderID");
                    info.PaymentNum = rdr.GetString("PaymentNum");
                    info.PlatformId = rdr.GetInt32("PlatformID");
                    info.MoneyPay = rdr.GetDecimal("MoneyPay");
                    info.MoneyTrue = rdr.GetDecimal("MoneyTrue");
                    info.PayTime = rdr.GetNullableDateTime("PayTime") ?? DateTime.MinValue;
                    info.SuccessTime = rdr.GetNullableDateTime("SuccessTime");
                    info.Status = rdr.GetInt32("Status");
                    info.PlatformInfo = rdr.GetString("PlatformInfo");
                    info.Remark = rdr.GetString("Remark");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
