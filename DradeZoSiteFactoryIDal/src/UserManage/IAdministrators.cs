using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 管理员数据访问接口
    /// </summary>
    public interface IAdministrators
    {
        /// <summary>
        /// 根据管理员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        AdministratorInfo GetAdministratorByAdminName(string adminName);

        /// <summary>
        /// 更新管理员
        /// </summary>
        bool Update(AdministratorInfo administratorInfo);
    }
}
