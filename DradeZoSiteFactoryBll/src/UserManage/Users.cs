using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员
    /// </summary>
    public sealed class Users
    {
        private Users() { }

        private static readonly IUsers dal = DataAccess.CreateUsers();

        /// <summary>
        /// 根据会员名获取会员，没有时 IsNull 为 true
        /// </summary>
        public static UserInfo GetUsersByUserName(string userName)
        {
            return dal.GetUsersByUserName(userName);
        }

        #region 问答积分

        /// <summary>
        /// 增加会员的问答积分
        /// </summary>
        public static bool AddQAPoint(int point, string userName)
        {
            return dal.AddQAPoint(point, userName);
        }

        /// <summary>
        /// 减少会员的问答积分
        /// </summary>
        public static bool MinusQAPoint(int point, string userName)
        {
            return dal.AddQAPoint(-point, userName);
        }

        #endregion
        /// <summary>
        /// 根据会员ID获取会员，没有时 IsNull 为 true
        /// </summary>
        public static UserInfo GetUserById(int userId)
        {
            return dal.GetUserById(userId);
        }

        /// <summary>
        /// 更新会员
        /// </summary>
        public static bool Update(UserInfo userInfo)
        {
            return dal.Update(userInfo);
        }

        /// <summary>
        /// 保存会员自己的权限设置（不继承会员组权限时使用）
        /// </summary>
        public static bool SaveUserPurview(UserPurviewInfo purviewInfo, int userId)
        {
            return dal.SaveUserPurview(new Serialize<UserPurviewInfo>().SerializeField(purviewInfo), userId);
        }
    }
}
