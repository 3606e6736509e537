using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员组（PE_UserGroups）的数据访问
    /// </summary>
    public class UserGroups : IUserGroups
    {
        #region IUserGroups 成员

        /// <summary>
        /// 按会员组ID获取会员组
        /// </summary>
        public UserGroupsInfo GetUserGroupById(int groupId)
        {
            string sql = "SELECT * FROM PE_UserGroups WHERE GroupID = @GroupID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@GroupID", DbType.Int32, groupId)))
            {
                if (rdr.Read())
                {
                    return UserGroupFromrdr(rdr);
                }
            }
            return new UserGroupsInfo(true);
        }

        /// <summary>
        /// 获取会员组列表
        /// </summary>
        public IList<UserGroupsInfo> GetUserGroupList()
        {
            List<UserGroupsInfo> list = new List<UserGroupsInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_UserGroups ORDER BY GroupID"))
            {
                while (rdr.Read())
                {
                    list.Add(UserGroupFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        public bool Update(UserGroupsInfo userGroupsInfo)
        {
            Parameters parameters = new Parameters("@GroupID", DbType.Int32, userGroupsInfo.GroupId);
            parameters.AddInParameter("@GroupName", DbType.String, userGroupsInfo.GroupName);
            parameters.AddInParameter("@GroupType", DbType.Int32, (int)userGroupsInfo.GroupType);
            parameters.AddInParameter("@Description", DbType.String, userGroupsInfo.Description);
            parameters.AddInParameter("@GroupSetting", DbType.String, userGroupsInfo.GroupSetting);
            parameters.AddInParameter("@UserGroupUpgradeSetting", DbType.String, userGroupsInfo.UserGroupUpgradeSetting);
            return DBHelper.ExecuteSql("UPDATE PE_UserGroups SET GroupName = @GroupName, GroupType = @GroupType, Description = @Description, GroupSetting = @GroupSetting, UserGroupUpgradeSetting = @UserGroupUpgradeSetting WHERE GroupID = @GroupID", parameters);
        }

        #endregion

        private static UserGroupsInfo UserGroupFromrdr(NullableDataReader rdr)
        {
            UserGroupsInfo info = new UserGroupsInfo();
            info.GroupId = rdr.GetInt32("GroupID");
            info.GroupName = rdr.GetString("GroupName");
            info.GroupType = (GroupType)rdr.GetInt32("GroupType");
            info.Description = rdr.GetString("Description");
            info.GroupSetting = rdr.GetString("GroupSetting");
            info.UserGroupUpgradeSetting = rdr.GetString("UserGroupUpgradeSetting");
            return info;
        }
    }
}
