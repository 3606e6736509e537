using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.AccessManage
{
    /// <summary>
    /// 模型字段的权限（PE_RoleFieldPermissions）：RoleId 按 IdType 为会员（0）或会员组（1）的ID
    /// </summary>
    public class RoleFieldPermissionsInfo
    {
        /// <summary>
        /// 会员或会员组的ID
        /// </summary>
        public int RoleId { get; set; }

        /// <summary>
        /// RoleId 的类型：0 会员，1 会员组
        /// </summary>
        public int IdType { get; set; }

        /// <summary>
        /// 模型ID
        /// </summary>
        public int ModelId { get; set; }

        /// <summary>
        /// 字段名
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// 操作
        /// </summary>
        public OperateCode OperateCode { get; set; }
    }
}
