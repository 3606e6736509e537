using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.SqlServerDal.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员（PE_Users）的数据访问
    /// </summary>
    public class Users : IUsers
    {
        #region IUsers 成员

        /// <summary>
        /// 按会员名获取会员
        /// </summary>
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

        /// <summary>
        /// 按会员ID获取会员
        /// </summary>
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

        /// <summary>
        /// 更新记录（会员自己的权限设置 UserSetting 只由 SaveUserPurview 保存）
        /// </summary>
        public bool Update(UserInfo userInfo)
        {
            Parameters parameters = new Parameters("@UserID", DbType.Int32, userInfo.UserId);
            parameters.AddInParameter("@GroupID", DbType.Int32, userInfo.GroupId);
            parameters.AddInParameter("@UserName", DbType.String, userInfo.UserName);
            parameters.AddInParameter("@LastPassword", DbType.String, userInfo.LastPassword);
            parameters.AddInParameter("@UserExp", DbType.Int32, userInfo.UserExp);
            parameters.AddInParameter("@IsInheritGroupRole", DbType.Boolean, userInfo.IsInheritGroupRole);
            parameters.AddInParameter("@GetPasswordSid", DbType.String, userInfo.GetPasswordSid);
            parameters.AddInParameter("@GetPasswordTime", DbType.DateTime, userInfo.GetPasswordTime);
            parameters.AddInParameter("@ConsumeMoney", DbType.Currency, userInfo.ConsumeMoney);
            parameters.AddInParameter("@PostItems", DbType.Int32, userInfo.PostItems);
            parameters.AddInParameter("@PassedItems", DbType.Int32, userInfo.PassedItems);
            parameters.AddInParameter("@Balance", DbType.Currency, userInfo.Balance);
            AddAccountParameters(parameters, userInfo);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET GroupID = @GroupID, ConsumeMoney = @ConsumeMoney, PostItems = @PostItems, PassedItems = @PassedItems, Balance = @Balance, UserName = @UserName, LastPassword = @LastPassword, UserExp = @UserExp, IsInheritGroupRole = @IsInheritGroupRole, GetPasswordSid = @GetPasswordSid, GetPasswordTime = @GetPasswordTime, "
                + "UserPassword = @UserPassword, PayPassword = @PayPassword, Email = @Email, Question = @Question, Answer = @Answer, Status = @Status, CheckNum = @CheckNum WHERE UserID = @UserID", parameters);
        }

        /// <summary>
        /// 保存会员自己的权限设置
        /// </summary>
        public bool SaveUserPurview(string userSetting, int userId)
        {
            Parameters parameters = new Parameters("@UserID", DbType.Int32, userId);
            parameters.AddInParameter("@UserSetting", DbType.String, userSetting);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET UserSetting = @UserSetting WHERE UserID = @UserID", parameters);
        }

        #endregion

        #region 问答积分

        private const string UserColumns = "u.*, g.GroupSetting FROM PE_Users u LEFT JOIN PE_UserGroups g ON g.GroupID = u.GroupID";

        /// <summary>
        /// 按会员ID列表获取会员
        /// </summary>
        public IList<UserInfo> GetUsersByUserId(string userIdList)
        {
            return GetUsers("SELECT " + UserColumns + " WHERE u.UserID IN (" + DBHelper.ToValidId(userIdList) + ")", new Parameters());
        }

        /// <summary>
        /// 获取注册时间在某段时间内的会员
        /// </summary>
        public IList<UserInfo> GetUsersByRegTime(string startTime, string endTime)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@StartTime", DbType.DateTime, DataConverter.CDate(startTime));
            parms.AddInParameter("@EndTime", DbType.DateTime, DataConverter.CDate(endTime));
            return GetUsers("SELECT " + UserColumns + " WHERE u.RegTime >= @StartTime AND u.RegTime <= @EndTime", parms);
        }

        /// <summary>
        /// 获取某些会员组的会员
        /// </summary>
        public IList<UserInfo> GetUsersByGroupId(string groupIdList)
        {
            return GetUsers("SELECT " + UserColumns + " WHERE u.GroupID IN (" + DBHelper.ToValidId(groupIdList) + ")", new Parameters());
        }

        /// <summary>
        /// 分页获取会员列表
        /// </summary>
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

        /// <summary>
        /// 增加会员的问答积分
        /// </summary>
        public bool AddQAPoint(int point, string userName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@Point", DbType.Int32, point);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET QAPoint = ISNULL(QAPoint, 0) + @Point WHERE UserName = @UserName", parms);
        }

        /// <summary>
        /// 获取前若干个会员名
        /// </summary>
        public IList<string> GetTopUserNames(int topNum, string userName)
        {
            List<string> names = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + topNum + " UserName FROM PE_Users WHERE UserName <> @UserName ORDER BY UserID DESC", new Parameters("@UserName", DbType.String, userName ?? string.Empty)))
            {
                while (rdr.Read())
                {
                    names.Add(rdr.GetString("UserName"));
                }
            }
            return names;
        }

        /// <summary>
        /// 增减会员的点券
        /// </summary>
        public bool AddPoint(int point, string userName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@Point", DbType.Int32, point);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET UserPoint = ISNULL(UserPoint, 0) + @Point WHERE UserName = @UserName", parms);
        }

        /// <summary>
        /// 增减会员的资金余额（money 为负时减少）
        /// </summary>
        public bool AddBalance(decimal money, string userName)
        {
            Parameters parms = new Parameters("@Money", DbType.Currency, money);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET Balance = ISNULL(Balance, 0) + @Money WHERE UserName = @UserName", parms);
        }

        /// <summary>
        /// 绑定了此支付宝用户ID的会员，没有时 IsNull 为 true
        /// </summary>
        public UserInfo GetByAlipayUserId(string alipayUserId)
        {
            IList<UserInfo> users = GetUsers("SELECT " + UserColumns + " WHERE u.AlipayUserID = @AlipayUserID", new Parameters("@AlipayUserID", DbType.String, alipayUserId));
            return users.Count > 0 ? users[0] : new UserInfo(true);
        }

        /// <summary>
        /// 把会员移到会员组 groupId
        /// </summary>
        public bool ChangeGroupByUserName(string userName, int groupId)
        {
            Parameters parms = new Parameters("@GroupID", DbType.Int32, groupId);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET GroupID = @GroupID WHERE UserName = @UserName", parms);
        }

        /// <summary>
        /// 改会员的有效期截止时间
        /// </summary>
        public bool UpdateEndTime(DateTime endTime, string userName)
        {
            Parameters parms = new Parameters("@EndTime", DbType.DateTime, endTime);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET EndTime = @EndTime WHERE UserName = @UserName", parms);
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


        #region 注册与登录

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(UserInfo userInfo)
        {
            if (userInfo.UserId <= 0)
            {
                userInfo.UserId = DBHelper.GetMaxId("PE_Users", "UserID") + 1;
            }
            Parameters parameters = new Parameters("@UserID", DbType.Int32, userInfo.UserId);
            parameters.AddInParameter("@GroupID", DbType.Int32, userInfo.GroupId);
            parameters.AddInParameter("@UserName", DbType.String, userInfo.UserName);
            parameters.AddInParameter("@LastPassword", DbType.String, userInfo.LastPassword);
            parameters.AddInParameter("@UserExp", DbType.Int32, userInfo.UserExp);
            parameters.AddInParameter("@IsInheritGroupRole", DbType.Boolean, userInfo.IsInheritGroupRole);
            parameters.AddInParameter("@RegTime", DbType.DateTime, userInfo.RegTime);
            parameters.AddInParameter("@JoinTime", DbType.DateTime, userInfo.JoinTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, userInfo.EndTime);
            parameters.AddInParameter("@UserPoint", DbType.Int32, userInfo.UserPoint);
            parameters.AddInParameter("@Balance", DbType.Decimal, userInfo.Balance);
            parameters.AddInParameter("@UserFace", DbType.String, userInfo.UserFace);
            parameters.AddInParameter("@FaceWidth", DbType.Int32, userInfo.FaceWidth);
            parameters.AddInParameter("@FaceHeight", DbType.Int32, userInfo.FaceHeight);
            parameters.AddInParameter("@Sign", DbType.String, userInfo.Sign);
            parameters.AddInParameter("@PrivacySetting", DbType.Int32, userInfo.PrivacySetting);
            AddAccountParameters(parameters, userInfo);
            parameters.AddInParameter("@AlipayUserID", DbType.String, userInfo.AlipayUserID);
            return DBHelper.ExecuteSql("INSERT INTO PE_Users (UserID, GroupID, UserName, LastPassword, UserExp, IsInheritGroupRole, RegTime, JoinTime, EndTime, UserPoint, Balance, UserFace, FaceWidth, FaceHeight, Sign, PrivacySetting, LoginTimes, "
                + "UserPassword, PayPassword, Email, Question, Answer, Status, CheckNum, AlipayUserID) VALUES (@UserID, @GroupID, @UserName, @LastPassword, @UserExp, @IsInheritGroupRole, @RegTime, @JoinTime, @EndTime, @UserPoint, @Balance, @UserFace, @FaceWidth, @FaceHeight, @Sign, @PrivacySetting, 0, "
                + "@UserPassword, @PayPassword, @Email, @Question, @Answer, @Status, @CheckNum, @AlipayUserID)", parameters);
        }

        /// <summary>
        /// 会员名是否存在
        /// </summary>
        public bool Exists(string userName)
        {
            return DBHelper.ExistsSql("SELECT UserID FROM PE_Users WHERE UserName = @UserName", new Parameters("@UserName", DbType.String, userName));
        }

        /// <summary>
        /// 是否有属于客户 clientId 的会员
        /// </summary>
        public bool ExistsUserByClientId(int clientId)
        {
            return DBHelper.ExistsSql("SELECT UserID FROM PE_Users WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId));
        }

        /// <summary>
        /// 属于客户 clientId 的会员的会员名，没有时为空字符串
        /// </summary>
        public string GetUserNameByClientId(int clientId)
        {
            return Convert.ToString(DBHelper.ExecuteScalarSql("SELECT TOP 1 UserName FROM PE_Users WHERE ClientID = @ClientID ORDER BY UserID", new Parameters("@ClientID", DbType.Int32, clientId)));
        }

        /// <summary>
        /// 按Email获取会员
        /// </summary>
        public UserInfo GetUsersByEmail(string email)
        {
            IList<UserInfo> users = GetUsers("SELECT " + UserColumns + " WHERE u.Email = @Email", new Parameters("@Email", DbType.String, email));
            return users.Count > 0 ? users[0] : new UserInfo(true);
        }

        /// <summary>
        /// 增减会员的积分
        /// </summary>
        public bool UpdateUserExp(string userName, int expNum)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@ExpNum", DbType.Int32, expNum);
            return DBHelper.ExecuteSql("UPDATE PE_Users SET UserExp = ISNULL(UserExp, 0) + @ExpNum WHERE UserName = @UserName", parameters);
        }

        /// <summary>
        /// 把联系人的自定义字段（FieldLevel 1）写入会员模型表 tableName（ID 为联系人ID）
        /// </summary>
        public bool AddUserOption(string tableName, ContacterInfo contacterInfo)
        {
            if (contacterInfo.Fields == null || string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            DataRow[] fields = Query.GetDataRows(contacterInfo.Fields, "FieldLevel = 1");
            Parameters parameters = Query.GetParameters(contacterInfo.Fields, "FieldLevel = 1");
            parameters.AddInParameter("@ID", DbType.Int32, contacterInfo.ContacterId);
            string fieldList = Query.GetFieldSting(fields);
            string parameterList = Query.GetParametersString(fields);
            return DBHelper.ExecuteSql(Query.GetInsertTableSql(tableName, fieldList.Length == 0 ? "[ID]" : "[ID], " + fieldList, parameterList.Length == 0 ? "@ID" : "@ID, " + parameterList), parameters);
        }

        /// <summary>
        /// 登录与找回密码所用的列：密码、支付密码、邮箱、提示问题及答案、状态、邮件验证码
        /// </summary>
        private static void AddAccountParameters(Parameters parameters, UserInfo userInfo)
        {
            parameters.AddInParameter("@UserPassword", DbType.String, userInfo.UserPassword);
            parameters.AddInParameter("@PayPassword", DbType.String, userInfo.PayPassword);
            parameters.AddInParameter("@Email", DbType.String, userInfo.Email);
            parameters.AddInParameter("@Question", DbType.String, userInfo.Question);
            parameters.AddInParameter("@Answer", DbType.String, userInfo.Answer);
            parameters.AddInParameter("@Status", DbType.Int32, (int)userInfo.Status);
            parameters.AddInParameter("@CheckNum", DbType.String, userInfo.CheckNum);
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
            info.QAPoint = rdr.GetInt32("QAPoint");
            info.IsInheritGroupRole = rdr.GetBoolean("IsInheritGroupRole");
            info.UserSetting = rdr.GetString("UserSetting");
            info.GetPasswordSid = rdr.GetString("GetPasswordSid");
            info.GetPasswordTime = rdr.GetNullableDateTime("GetPasswordTime");
            info.UserPassword = rdr.GetString("UserPassword");
            info.PayPassword = rdr.GetString("PayPassword");
            info.Email = rdr.GetString("Email");
            info.Question = rdr.GetString("Question");
            info.Answer = rdr.GetString("Answer");
            info.Status = (UserStatus)rdr.GetInt32("Status");
            info.CheckNum = rdr.GetString("CheckNum");
            info.RegTime = rdr.GetNullableDateTime("RegTime") ?? DateTime.MinValue;
            info.JoinTime = rdr.GetNullableDateTime("JoinTime") ?? DateTime.MinValue;
            info.EndTime = rdr.GetNullableDateTime("EndTime");
            info.AlipayUserID = rdr.GetString("AlipayUserID");
            info.UserPoint = rdr.GetInt32("UserPoint");
            info.Balance = rdr.GetDecimal("Balance");
            info.ClientId = rdr.GetInt32("ClientID");
            info.ConsumeMoney = rdr.GetDecimal("ConsumeMoney");
            info.PostItems = rdr.GetInt32("PostItems");
            info.PassedItems = rdr.GetInt32("PassedItems");
            info.UserFace = rdr.GetString("UserFace");
            info.FaceWidth = rdr.GetInt32("FaceWidth");
            info.FaceHeight = rdr.GetInt32("FaceHeight");
            info.Sign = rdr.GetString("Sign");
            info.PrivacySetting = rdr.GetInt32("PrivacySetting");
            string setting = (info.IsInheritGroupRole || string.IsNullOrEmpty(info.UserSetting)) ? rdr.GetString("GroupSetting") : info.UserSetting;
            info.UserPurview = new Serialize<UserPurviewInfo>().DeserializeField(setting) ?? new UserPurviewInfo(true);
            return info;
        }
    }
}
