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
            string sql = "SELECT u.UserID, u.GroupID, u.UserName, u.LastPassword, u.UserExp, u.IsInheritGroupRole, u.UserSetting, g.GroupSetting FROM PE_Users u LEFT JOIN PE_UserGroups g ON g.GroupID = u.GroupID WHERE u.UserName = @UserName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    return UserFromrdr(rdr);
                }
            }
            return new UserInfo(true);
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
            string setting = (info.IsInheritGroupRole || string.IsNullOrEmpty(info.UserSetting)) ? rdr.GetString("GroupSetting") : info.UserSetting;
            info.UserPurview = new Serialize<UserPurviewInfo>().DeserializeField(setting) ?? new UserPurviewInfo(true);
            return info;
        }
    }
}
