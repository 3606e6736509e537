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
    }
}
