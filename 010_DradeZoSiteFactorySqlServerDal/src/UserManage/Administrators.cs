using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 管理员（PE_Admin）的数据访问
    /// </summary>
    public class Administrators : IAdministrators
    {
        #region IAdministrators 成员

        public AdministratorInfo GetAdministratorByAdminName(string adminName)
        {
            string sql = "SELECT * FROM PE_Admin WHERE AdminName = @AdminName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@AdminName", DbType.String, adminName)))
            {
                if (rdr.Read())
                {
                    return AdministratorFromrdr(rdr);
                }
            }
            return new AdministratorInfo(true);
        }

        public bool Update(AdministratorInfo administratorInfo)
        {
            string sql = "UPDATE PE_Admin SET AdminName = @AdminName, AdminPassword = @AdminPassword, UserName = @UserName, EnableMultiLogin = @EnableMultiLogin, RndPassword = @RndPassword, LoginTimes = @LoginTimes, LastLoginIP = @LastLoginIP, LastLoginTime = @LastLoginTime, IsLock = @IsLock, Hash = @Hash WHERE AdminID = @AdminID";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@AdminName", DbType.String, administratorInfo.AdminName);
            parameters.AddInParameter("@AdminPassword", DbType.String, administratorInfo.AdminPassword);
            parameters.AddInParameter("@UserName", DbType.String, administratorInfo.UserName);
            parameters.AddInParameter("@EnableMultiLogin", DbType.Boolean, administratorInfo.EnableMultiLogOn);
            parameters.AddInParameter("@RndPassword", DbType.String, administratorInfo.RndPassword);
            parameters.AddInParameter("@LoginTimes", DbType.Int32, administratorInfo.LoginTimes);
            parameters.AddInParameter("@LastLoginIP", DbType.String, administratorInfo.LastLogOnIP);
            parameters.AddInParameter("@LastLoginTime", DbType.DateTime, administratorInfo.LastLogOnTime);
            parameters.AddInParameter("@IsLock", DbType.Boolean, administratorInfo.IsLock);
            parameters.AddInParameter("@Hash", DbType.String, administratorInfo.Hash);
            parameters.AddInParameter("@AdminID", DbType.Int32, administratorInfo.AdminId);
            return DBHelper.ExecuteSql(sql, parameters);
        }

        #endregion

        private static AdministratorInfo AdministratorFromrdr(NullableDataReader rdr)
        {
            AdministratorInfo info = new AdministratorInfo();
            info.AdminId = rdr.GetInt32("AdminID");
            info.AdminName = rdr.GetString("AdminName");
            info.AdminPassword = rdr.GetString("AdminPassword");
            info.UserName = rdr.GetString("UserName");
            info.EnableMultiLogOn = rdr.GetBoolean("EnableMultiLogin");
            info.RndPassword = rdr.GetString("RndPassword");
            info.LoginTimes = rdr.GetInt32("LoginTimes");
            info.LastLogOnIP = rdr.GetString("LastLoginIP");
            info.LastLogOnTime = rdr.GetNullableDateTime("LastLoginTime");
            info.IsLock = rdr.GetBoolean("IsLock");
            info.Hash = rdr.GetString("Hash");
            return info;
        }
    }
}
