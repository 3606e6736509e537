using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 管理员所属角色（PE_RoleMembers）的数据访问
    /// </summary>
    public class RoleMembers : IRoleMembers
    {
        #region IRoleMembers 成员

        /// <summary>
        /// 获取管理员所属角色的ID列表
        /// </summary>
        public string GetRoleIdListByAdminId(int adminId)
        {
            List<string> roleIds = new List<string>();
            string sql = "SELECT RoleID FROM PE_RoleMembers WHERE AdminID = @AdminID ORDER BY RoleID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@AdminID", DbType.Int32, adminId)))
            {
                while (rdr.Read())
                {
                    roleIds.Add(rdr.GetInt32("RoleID").ToString());
                }
            }
            return string.Join(",", roleIds.ToArray());
        }

        /// <summary>
        /// 把管理员加入多个角色
        /// </summary>
        public bool AddMemberToRoles(int adminId, string roleIds)
        {
            string sql = "DELETE FROM PE_RoleMembers WHERE AdminID = @AdminID AND RoleID = @RoleID; INSERT INTO PE_RoleMembers (RoleID, AdminID) VALUES (@RoleID, @AdminID)";
            foreach (string item in (roleIds ?? string.Empty).Split(','))
            {
                int roleId;
                if (!int.TryParse(item.Trim(), out roleId))
                {
                    continue;
                }
                Parameters parameters = new Parameters("@AdminID", DbType.Int32, adminId);
                parameters.AddInParameter("@RoleID", DbType.Int32, roleId);
                if (!DBHelper.ExecuteSql(sql, parameters))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }
}
