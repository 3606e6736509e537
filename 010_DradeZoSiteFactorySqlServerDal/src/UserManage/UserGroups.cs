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

        public UserGroupsInfo GetUserGroupById(int groupId)
        {
            string sql = "SELECT GroupID, GroupName, GroupType FROM PE_UserGroups WHERE GroupID = @GroupID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@GroupID", DbType.Int32, groupId)))
            {
                if (rdr.Read())
                {
                    UserGroupsInfo info = new UserGroupsInfo();
                    info.GroupId = rdr.GetInt32("GroupID");
                    info.GroupName = rdr.GetString("GroupName");
                    info.GroupType = (GroupType)rdr.GetInt32("GroupType");
                    return info;
                }
            }
            return new UserGroupsInfo(true);
        }

        #endregion
    }
}
