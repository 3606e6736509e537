using System.Collections.Generic;
using DradeZo.SiteFactory.Model.AccessManage;

namespace DradeZo.SiteFactory.IDal.AccessManage
{
    /// <summary>
    /// 权限数据访问接口：管理员角色的操作权限，以及角色、会员组和会员的栏目权限。
    /// 栏目权限的 idType：0 会员，1 会员组，2 管理员角色；栏目ID -1 表示所有栏目
    /// </summary>
    public interface IUserPermissions
    {
        /// <summary>
        /// 以逗号分隔的角色中是否有角色拥有此操作权限
        /// </summary>
        bool AccessCheck(string roleIds, string operateCode);

        /// <summary>
        /// 以逗号分隔的角色（或会员组、会员）拥有此操作权限的栏目ID，以逗号分隔
        /// </summary>
        string GetRoleNodeId(string roleIds, string operateCode, int idType);

        /// <summary>
        /// 为角色（或会员组、会员）添加以逗号分隔的各栏目的操作权限
        /// </summary>
        bool AddNodePermissions(int roleId, string operateCode, string nodeIds, int idType);

        /// <summary>
        /// 删除角色（或会员组、会员）在各栏目的此操作权限
        /// </summary>
        bool DeleteNodePermissions(int roleId, string operateCode, int idType);

        /// <summary>
        /// 以逗号分隔的 ID（为 null 时不限）在此栏目（nodeId 为 -2 时不限）的栏目权限
        /// </summary>
        IList<RoleNodePermissionsInfo> GetNodePermissions(string roleIds, int nodeId, int idType);

        /// <summary>
        /// 会员或会员组的字段权限
        /// </summary>
        IList<RoleFieldPermissionsInfo> GetFieldPermissions(int roleId, int idType);

        /// <summary>
        /// 添加字段权限，modelIds 与 fieldNames 以逗号分隔且一一对应
        /// </summary>
        bool AddFieldPermissions(int roleId, string modelIds, string fieldNames, string operateCode, int idType);

        /// <summary>
        /// 删除会员或会员组的全部字段权限
        /// </summary>
        bool DeleteFieldPermissions(int roleId, int idType);

        /// <summary>
        /// 以逗号分隔的 ID（为 null 时不限）在此专题（specialId 为 -2 时不限）的专题权限
        /// </summary>
        IList<RoleSpecialPermissionsInfo> GetSpecialPermissions(string roleIds, int specialId, int idType);

        /// <summary>
        /// 为以逗号分隔的各专题添加此操作权限
        /// </summary>
        bool AddSpecialPermissions(int roleId, string operateCode, string specialIds, int idType);

        /// <summary>
        /// 删除全部专题权限
        /// </summary>
        bool DeleteSpecialPermissions(int roleId, int idType);
    }
}
