using System.Collections.Generic;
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

        #region 问答积分

        private const string UserColumns = "u.*, g.GroupSetting FROM PE_Users u LEFT JOIN PE_UserGroups g ON g.GroupID = u.GroupID";

        public IList<UserInfo> GetUsersByUserId(string userIdList)
        {
            return GetUsers("SELECT " + UserColumns + " WHERE u.UserID IN (" + DBHelper.ToValidId(userIdList) + ")", new Parameters());
        }

        public IList<UserInfo> GetUsersByRegTime(string startTime, string endTime)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@StartTime", DbType.DateTime, DataConverter.CDate(startTime));
            parms.AddInParameter("@EndTime", DbType.DateTime, DataConverter.CDate(endTime));
            return GetUsers("SELECT " + UserColumns + " WHERE u.RegTime >= @StartTime AND u.RegTime <= @EndTime", parms);
        }

        public IList<UserInfo> GetUsersByGroupId(string groupIdList)
        {
            return GetUsers("SELECT " + UserColumns + " WHERE u.GroupID IN (" + DBHelper.ToValidId(groupIdList) + ")", new Parameters());
        }

        public IList<UserInfo> GetAllUsers(int startRowIndexId, int maxNumberRows, int groupId, string keyword, int listType)
        {
            Parameters parms = new Parameters();
            string sql = "SELECT " + UserColumns + " WHERE 1 = 1";
            if (groupId > 0)
            {
                sql += " AND u.GroupID = @GroupID";
                parms.AddInParameter("@GroupID", DbType.Int32, groupId);
            }
            if (listType == 50)
            {
                sql += " AND u.ClientID = @ClientID";
                parms.AddInParameter("@ClientID", DbType.Int32, DataConverter.CLng(keyword));
            }
            IList<UserInfo> list = GetUsers(sql + " ORDER BY u.UserID DESC", parms);
            if (maxNumberRows <= 0)
            {
                return list;
            }
            IList<UserInfo> page = new List<UserInfo>();
            for (int i = startRowIndexId; i < list.Count && page.Count < maxNumberRows; i++)
            {
                page.Add(list[i]);
            }
            return page;
        }

        public bool AddQAPoint(int point, string userName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@Point", DbType.Int32, point);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET QAPoint = ISNULL(QAPoint, 0) + @Point WHERE UserName = @UserName", parms);
        }

        private static IList<UserInfo> GetUsers(string sql, Parameters parms)
        {
            IList<UserInfo> list = new List<UserInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parms))
            {
                while (rdr.Read())
                {
                    list.Add(UserFromrdr(rdr));
                }
            }
            return list;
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
            info.Email = rdr.GetString("Email");
            info.LastPassword = rdr.GetString("LastPassword");
            info.UserExp = rdr.GetInt32("UserExp");
            info.QAPoint = rdr.GetInt32("QAPoint");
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
