using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 管理员角色（PE_Roles）的数据访问
    /// </summary>
    public class UserRole : IUserRole
    {
        #region IUserRole 成员

        /// <summary>
        /// 所有角色，按角色ID排序
        /// </summary>
        public IList<RoleInfo> GetRoleList()
        {
            List<RoleInfo> list = new List<RoleInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT RoleID, RoleName, Description FROM PE_Roles ORDER BY RoleID"))
            {
                while (rdr.Read())
                {
                    RoleInfo info = new RoleInfo();
                    info.RoleId = rdr.GetInt32("RoleID");
                    info.RoleName = rdr.GetString("RoleName");
                    info.Description = rdr.GetString("Description");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
