using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员（PE_Users）的数据访问
    /// </summary>
    public class Users : IUsers
    {
        #region IUsers 成员

        public UserInfo GetUsersByUserName(string userName)
        {
            string sql = "SELECT u.*, g.GroupSetting FROM PE_Users u LEFT JOIN PE_UserGroups g ON g.GroupID = u.GroupID WHERE u.UserName = @UserName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    return UserFromrdr(rdr);
                }
            }
            return new UserInfo(true);
        }

        public UserInfo GetUserById(int userId)
        {
            string sql = "SELECT u.*, g.GroupSetting FROM PE_Users u LEFT JOIN PE_UserGroups g ON g.GroupID = u.GroupID WHERE u.UserID = @UserID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@UserID", DbType.Int32, userId)))
            {
                if (rdr.Read())
                {
                    return UserFromrdr(rdr);
                }
            }
            return new UserInfo(true);
        }

        public bool Update(UserInfo userInfo)
        {
            Parameters parameters = new Parameters("@UserID", DbType.Int32, userInfo.UserId);
            parameters.AddInParameter("@GroupID", DbType.Int32, userInfo.GroupId);
            parameters.AddInParameter("@UserName", DbType.String, userInfo.UserName);
            parameters.AddInParameter("@LastPassword", DbType.String, userInfo.LastPassword);
            parameters.AddInParameter("@UserExp", DbType.Int32, userInfo.UserExp);
            parameters.AddInParameter("@IsInheritGroupRole", DbType.Boolean, userInfo.IsInheritGroupRole);
            parameters.AddInParameter("@UserSetting", DbType.String, userInfo.UserSetting);
            parameters.AddInParameter("@GetPasswordSid", DbType.String, userInfo.GetPasswordSid);
            parameters.AddInParameter("@GetPasswordTime", DbType.DateTime, userInfo.GetPasswordTime);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET GroupID = @GroupID, UserName = @UserName, LastPassword = @LastPassword, UserExp = @UserExp, IsInheritGroupRole = @IsInheritGroupRole, UserSetting = @UserSetting, GetPasswordSid = @GetPasswordSid, GetPasswordTime = @GetPasswordTime WHERE UserID = @UserID", parameters);
        }

        public bool SaveUserPurview(string userSetting, int userId)
        {
            Parameters parameters = new Parameters("@UserID", DbType.Int32, userId);
            parameters.AddInParameter("@UserSetting", DbType.String, userSetting);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET UserSetting = @UserSetting WHERE UserID = @UserID", parameters);
        }

        #endregion

        /// <summary>
        /// 读出会员；权限取会员组的设置（继承会员组权限或没有自己的设置时）或会员自己的设置，都没有时为空设置
        /// </summary>
        private static UserInfo UserFromrdr(NullableDataReader rdr)
        {
            UserInfo info = new UserInfo();
            info.UserId = rdr.GetInt32("UserID");
            info.GroupId = rdr.GetInt32("GroupID");
            info.UserName = rdr.GetString("UserName");
            info.LastPassword = rdr.GetString("LastPassword");
            info.UserExp = rdr.GetInt32("UserExp");
            info.IsInheritGroupRole = rdr.GetBoolean("IsInheritGroupRole");
            info.UserSetting = rdr.GetString("UserSetting");
            info.GetPasswordSid = rdr.GetString("GetPasswordSid");
            info.GetPasswordTime = rdr.GetNullableDateTime("GetPasswordTime");
            string setting = (info.IsInheritGroupRole || string.IsNullOrEmpty(info.UserSetting)) ? rdr.GetString("GroupSetting") : info.UserSetting;
            info.UserPurview = new Serialize<UserPurviewInfo>().DeserializeField(setting) ?? new UserPurviewInfo(true);
            return info;
        }
    }
}
