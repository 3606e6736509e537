using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 管理员个人设置数据访问接口
    /// </summary>
    public interface IAdminProfile
    {
        /// <summary>
        /// 管理员的个人设置；没有时 IsNull 为 true，AdminName 为所查的管理员名
        /// </summary>
        AdminProfileInfo GetAdminProfile(string adminName);

        /// <summary>
        /// 添加个人设置
        /// </summary>
        bool Add(AdminProfileInfo info);

        /// <summary>
        /// 更新个人设置
        /// </summary>
        bool Update(AdminProfileInfo info);
    }
}
