using System.Collections.Generic;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 管理员角色的数据访问接口
    /// </summary>
    public interface IUserRole
    {
        /// <summary>
        /// 所有角色，按角色ID排序
        /// </summary>
        IList<RoleInfo> GetRoleList();
    }
}
