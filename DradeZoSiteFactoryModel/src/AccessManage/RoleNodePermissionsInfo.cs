using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.AccessManage
{
    /// <summary>
    /// 栏目权限（PE_RoleNodePermissions）：RoleId 按 IdType 为会员（0）、会员组（1）或管理员角色（2）的ID，NodeId -1 为所有栏目
    /// </summary>
    public class RoleNodePermissionsInfo
    {
        /// <summary>
        /// 会员、会员组或管理员角色的ID
        /// </summary>
        public int RoleId { get; set; }

        /// <summary>
        /// RoleId 的类型：0 会员，1 会员组，2 管理员角色
        /// </summary>
        public int IdType { get; set; }

        /// <summary>
        /// 栏目ID，-1 为所有栏目
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 操作
        /// </summary>
        public OperateCode OperateCode { get; set; }
    }
}
