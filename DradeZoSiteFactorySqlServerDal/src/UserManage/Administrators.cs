using System.Collections.Generic;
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

        /// <summary>
        /// 按管理员名获取管理员
        /// </summary>
        public AdministratorInfo GetAdministratorByAdminName(string adminName)
        {
            return GetAdministrator("SELECT * FROM PE_Admin WHERE AdminName = @AdminName", new Parameters("@AdminName", DbType.String, adminName));
        }

        /// <summary>
        /// 按管理员ID获取管理员
        /// </summary>
        public AdministratorInfo GetAdministratorByAdminId(int adminId)
        {
            return GetAdministrator("SELECT * FROM PE_Admin WHERE AdminID = @AdminID", new Parameters("@AdminID", DbType.Int32, adminId));
        }

        /// <summary>
        /// 按前台会员名获取管理员
        /// </summary>
        public AdministratorInfo GetAdministratorByUserName(string userName)
        {
            return GetAdministrator("SELECT * FROM PE_Admin WHERE UserName = @UserName", new Parameters("@UserName", DbType.String, userName));
        }

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(AdministratorInfo administratorInfo)
        {
            administratorInfo.AdminId = DBHelper.GetMaxId("PE_Admin", "AdminID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_Admin (AdminName, AdminPassword, UserName, EnableMultiLogin, RndPassword, LoginTimes, LastLoginIP, LastLoginTime, IsLock, Hash, EnableModifyPassword, AdminID)"
                + " VALUES (@AdminName, @AdminPassword, @UserName, @EnableMultiLogin, @RndPassword, @LoginTimes, @LastLoginIP, @LastLoginTime, @IsLock, @Hash, @EnableModifyPassword, @AdminID)", GetParameters(administratorInfo));
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        public bool Delete(int adminId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_RoleMembers WHERE AdminID = @AdminID; DELETE FROM PE_Admin WHERE AdminID = @AdminID", new Parameters("@AdminID", DbType.Int32, adminId));
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public bool Update(AdministratorInfo administratorInfo)
        {
            string sql = "UPDATE PE_Admin SET AdminName = @AdminName, AdminPassword = @AdminPassword, UserName = @UserName, EnableMultiLogin = @EnableMultiLogin, RndPassword = @RndPassword, LoginTimes = @LoginTimes, LastLoginIP = @LastLoginIP, LastLoginTime = @LastLoginTime, IsLock = @IsLock, Hash = @Hash, EnableModifyPassword = @EnableModifyPassword WHERE AdminID = @AdminID";
            return DBHelper.ExecuteSql(sql, GetParameters(administratorInfo));
        }

        /// <summary>
        /// 按关键字获取管理员列表
        /// </summary>
        public IList<AdministratorInfo> GetAdminList(string keyword)
        {
            return GetAdminsWithRoles(string.Empty, new Parameters("@Keyword", DbType.String, "%" + keyword + "%"));
        }

        /// <summary>
        /// 获取某角色中的管理员列表
        /// </summary>
        public IList<AdministratorInfo> GetAdminListByRoleId(int roleId, string keyword)
        {
            Parameters parameters = new Parameters("@Keyword", DbType.String, "%" + keyword + "%");
            parameters.AddInParameter("@RoleID", DbType.Int32, roleId);
            return GetAdminsWithRoles(" AND a.AdminID IN (SELECT AdminID FROM PE_RoleMembers WHERE RoleID = @RoleID)", parameters);
        }

        /// <summary>
        /// 所属角色有此操作权限（操作码）的管理员，按管理员ID排序
        /// </summary>
        public IList<AdministratorInfo> GetAdminListByOperateCode(string operateCode)
        {
            Parameters parameters = new Parameters("@Keyword", DbType.String, "%");
            parameters.AddInParameter("@OperateCode", DbType.String, operateCode);
            return GetAdminsWithRoles(" AND a.AdminID IN (SELECT rm.AdminID FROM PE_RoleMembers rm INNER JOIN PE_RolePermissions p ON p.RoleID = rm.RoleID WHERE p.OperateCode = @OperateCode)", parameters);
        }

        /// <summary>
        /// 管理员的快捷内容是否存在
        /// </summary>
        public bool ExistShortCutContent(string adminName)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_AdminShortCutContent WHERE AdminName = @AdminName", new Parameters("@AdminName", DbType.String, adminName));
        }

        /// <summary>
        /// 获取管理员的快捷内容
        /// </summary>
        public AdminShortCutContentInfo GetAdminShortCutContentInfoByAdminName(string adminName)
        {
            string sql = "SELECT AdminName, Content FROM PE_AdminShortCutContent WHERE AdminName = @AdminName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@AdminName", DbType.String, adminName)))
            {
                if (rdr.Read())
                {
                    AdminShortCutContentInfo info = new AdminShortCutContentInfo();
                    info.AdminName = rdr.GetString("AdminName");
                    info.Content = rdr.GetString("Content");
                    return info;
                }
            }
            return new AdminShortCutContentInfo(true);
        }

        /// <summary>
        /// 增加管理员的快捷内容
        /// </summary>
        public bool AddShortCutContent(AdminShortCutContentInfo info)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_AdminShortCutContent (AdminName, Content) VALUES (@AdminName, @Content)", GetShortCutContentParameters(info));
        }

        /// <summary>
        /// 更新管理员的快捷内容
        /// </summary>
        public bool UpdateShortCutContent(AdminShortCutContentInfo info)
        {
            return DBHelper.ExecuteSql("UPDATE PE_AdminShortCutContent SET Content = @Content WHERE AdminName = @AdminName", GetShortCutContentParameters(info));
        }

        #endregion

        /// <summary>
        /// 管理员名含有 @Keyword 并满足附加条件的管理员，按管理员ID排序；RoleList 为所属角色的名称，以逗号分隔
        /// </summary>
        private static IList<AdministratorInfo> GetAdminsWithRoles(string condition, Parameters parameters)
        {
            string sql = "SELECT a.*, r.RoleName FROM PE_Admin a LEFT JOIN PE_RoleMembers m ON m.AdminID = a.AdminID LEFT JOIN PE_Roles r ON r.RoleID = m.RoleID"
                + " WHERE a.AdminName LIKE @Keyword" + condition + " ORDER BY a.AdminID, m.RoleID";
            List<AdministratorInfo> list = new List<AdministratorInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    int adminId = rdr.GetInt32("AdminID");
                    AdministratorInfo info = list.Count > 0 && list[list.Count - 1].AdminId == adminId ? list[list.Count - 1] : null;
                    if (info == null)
                    {
                        info = AdministratorFromrdr(rdr);
                        info.RoleList = string.Empty;
                        list.Add(info);
                    }
                    string roleName = rdr.GetString("RoleName");
                    if (!string.IsNullOrEmpty(roleName))
                    {
                        info.RoleList = info.RoleList.Length == 0 ? roleName : info.RoleList + "," + roleName;
                    }
                }
            }
            return list;
        }

        private static AdministratorInfo GetAdministrator(string sql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    return AdministratorFromrdr(rdr);
                }
            }
            return new AdministratorInfo(true);
        }

        private static Parameters GetParameters(AdministratorInfo administratorInfo)
        {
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
            parameters.AddInParameter("@EnableModifyPassword", DbType.Boolean, administratorInfo.EnableModifyPassword);
            parameters.AddInParameter("@AdminID", DbType.Int32, administratorInfo.AdminId);
            return parameters;
        }

        private static Parameters GetShortCutContentParameters(AdminShortCutContentInfo info)
        {
            Parameters parameters = new Parameters("@AdminName", DbType.String, info.AdminName);
            parameters.AddInParameter("@Content", DbType.String, info.Content);
            return parameters;
        }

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
            info.EnableModifyPassword = rdr.GetBoolean("EnableModifyPassword");
            info.LastLogOffTime = rdr.GetNullableDateTime("LastLogoutTime");
            return info;
        }
    }
}
