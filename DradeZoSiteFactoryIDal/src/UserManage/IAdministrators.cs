using System.Collections.Generic;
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

        /// <summary>
        /// 根据管理员ID获取管理员，没有时 IsNull 为 true
        /// </summary>
        AdministratorInfo GetAdministratorByAdminId(int adminId);

        /// <summary>
        /// 根据对应的前台会员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        AdministratorInfo GetAdministratorByUserName(string userName);

        /// <summary>
        /// 添加管理员，新管理员的ID写回 AdminId
        /// </summary>
        bool Add(AdministratorInfo administratorInfo);

        /// <summary>
        /// 删除管理员及其所属角色
        /// </summary>
        bool Delete(int adminId);

        /// <summary>
        /// 管理员名含有关键字（为空时为所有管理员）的管理员，按管理员ID排序，带所属角色的名称
        /// </summary>
        IList<AdministratorInfo> GetAdminList(string keyword);

        /// <summary>
        /// 属于此角色、管理员名含有关键字的管理员，按管理员ID排序
        /// </summary>
        IList<AdministratorInfo> GetAdminListByRoleId(int roleId, string keyword);

        /// <summary>
        /// 所属角色有此操作权限（操作码）的管理员，按管理员ID排序
        /// </summary>
        IList<AdministratorInfo> GetAdminListByOperateCode(string operateCode);

        /// <summary>
        /// 此管理员是否有快捷录入内容
        /// </summary>
        bool ExistShortCutContent(string adminName);

        /// <summary>
        /// 管理员的快捷录入内容，没有时 IsNull 为 true
        /// </summary>
        AdminShortCutContentInfo GetAdminShortCutContentInfoByAdminName(string adminName);

        /// <summary>
        /// 添加管理员的快捷录入内容
        /// </summary>
        bool AddShortCutContent(AdminShortCutContentInfo info);

        /// <summary>
        /// 更新管理员的快捷录入内容
        /// </summary>
        bool UpdateShortCutContent(AdminShortCutContentInfo info);
    }
}
