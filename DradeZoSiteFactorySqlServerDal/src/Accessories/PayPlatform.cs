using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 在线支付平台（PE_PayPlatform）的数据访问
    /// </summary>
    public class PayPlatform : IPayPlatform
    {
        #region IPayPlatform 成员

        /// <summary>
        /// 按ID取得支付平台，没有时 IsNull 为 true
        /// </summary>
        public PayPlatformInfo GetPayPlatformById(int payPlatformId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_PayPlatform WHERE PayPlatformID=@PayPlatformID", new Parameters("@PayPlatformID", DbType.Int32, payPlatformId)))
            {
                if (rdr.Read())
                {
                    PayPlatformInfo info = new PayPlatformInfo();
                    info.PayPlatformId = rdr.GetInt32("PayPlatformID");
                    info.PayPlatformName = rdr.GetString("PayPlatformName");
                    info.AccountsId = rdr.GetString("AccountsID");
                    info.MD5 = rdr.GetString("MD5");
                    info.Rate = (double)rdr.GetDecimal("Rate");
                    info.OrderId = rdr.GetInt32("OrderID");
                    info.IsDisabled = rdr.GetBoolean("IsDisabled");
                    info.IsDefault = rdr.GetBoolean("IsDefault");
                    return info;
                }
            }
            return new PayPlatformInfo(true);
        }

        #endregion
    }
}
