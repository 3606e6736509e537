using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 银行账户（PE_Bank）的数据访问
    /// </summary>
    public class Bank : IBank
    {
        #region IBank 成员

        /// <summary>
        /// 启用的银行账户，按排序
        /// </summary>
        public IList<BankInfo> GetListByEnabled()
        {
            IList<BankInfo> list = new List<BankInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Bank WHERE ISNULL(IsDisabled, 0) = 0 ORDER BY OrderID, BankID"))
            {
                while (rdr.Read())
                {
                    BankInfo info = new BankInfo();
                    info.BankId = rdr.GetInt32("BankID");
                    info.BankShortName = rdr.GetString("BankShortName");
                    info.BankName = rdr.GetString("BankName");
                    info.Accounts = rdr.GetString("Accounts");
                    info.CardNum = rdr.GetString("CardNum");
                    info.HolderName = rdr.GetString("HolderName");
                    info.BankIntro = rdr.GetString("BankIntro");
                    info.BankPic = rdr.GetString("BankPic");
                    info.OrderId = rdr.GetInt32("OrderID");
                    info.IsDefault = rdr.GetBoolean("IsDefault");
                    info.IsDisabled = rdr.GetBoolean("IsDisabled");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
