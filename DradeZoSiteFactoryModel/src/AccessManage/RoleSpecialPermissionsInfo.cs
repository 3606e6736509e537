using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.AccessManage
{
    /// <summary>
    /// 专题权限（PE_RoleSpecialPermissions）：GroupId 按 IdType 为会员（0）、会员组（1）或管理员角色（2）的ID，SpecialId -1 为所有专题
    /// </summary>
    public class RoleSpecialPermissionsInfo
    {
        /// <summary>
        /// 会员、会员组或管理员角色的ID
        /// </summary>
        public int GroupId { get; set; }

        /// <summary>
        /// GroupId 的类型：0 会员，1 会员组，2 管理员角色
        /// </summary>
        public int IdType { get; set; }

        /// <summary>
        /// 专题ID，-1 为所有专题
        /// </summary>
        public int SpecialId { get; set; }

        /// <summary>
        /// 操作
        /// </summary>
        public OperateCode OperateCode { get; set; }
    }
}
