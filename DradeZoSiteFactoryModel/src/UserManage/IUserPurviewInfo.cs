namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员或会员组的权限设置；会员权限编辑控件只通过它读写前台权限检查码
    /// </summary>
    public interface IUserPurviewInfo
    {
        /// <summary>
        /// 拥有的前台权限检查码，以逗号分隔并以逗号结尾
        /// </summary>
        string AllCheckCode { get; set; }
    }
}
