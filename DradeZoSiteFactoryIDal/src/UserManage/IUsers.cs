using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员数据访问接口
    /// </summary>
    public interface IUsers
    {
        /// <summary>
        /// 根据会员名获取会员，没有时 IsNull 为 true
        /// </summary>
        UserInfo GetUsersByUserName(string userName);

        /// <summary>
        /// 根据会员ID获取会员，没有时 IsNull 为 true
        /// </summary>
        UserInfo GetUserById(int userId);

        /// <summary>
        /// 更新会员
        /// </summary>
        bool Update(UserInfo userInfo);

        /// <summary>
        /// 保存会员自己的权限设置（UserPurviewInfo 的 XML 序列化）
        /// </summary>
        bool SaveUserPurview(string userSetting, int userId);
    }
}
