using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.AccessManage
{
    /// <summary>
    /// 角色（会员组）对栏目的一项操作权限：栏目 -1 表示全部栏目
    /// </summary>
    public class RoleNodePermissionsInfo
    {
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 操作码
        /// </summary>
        public OperateCode OperateCode { get; set; }
    }
}
