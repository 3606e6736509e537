using System.Collections.Generic;
using System.Web.Security;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 管理员
    /// </summary>
    public sealed class Administrators
    {
        private Administrators() { }

        private static readonly IAdministrators dal = DataAccess.CreateAdministrators();

        /// <summary>
        /// 根据管理员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        public static AdministratorInfo GetAdministratorByAdminName(string adminName)
        {
            return dal.GetAdministratorByAdminName(adminName);
        }

        /// <summary>
        /// 更新管理员
        /// </summary>
        public static bool Update(AdministratorInfo administratorInfo)
        {
            return dal.Update(administratorInfo);
        }

        /// <summary>
        /// 密码校验值：保存的 MD5 密码加上站点的 SiteHashCode 后的 SHA1（与升级程序转换旧管理员表时的算法相同）
        /// </summary>
        public static string GetAuthenticatePassHash(string password)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password + SiteConfig.SiteOptionFromConfig.SiteHashCode, "SHA1");
        }

        /// <summary>
        /// 分页取得属于某角色、管理员名含有关键字的管理员
        /// </summary>
        public static IList<AdministratorInfo> AdminList(int startRowIndexId, int maxNumberRows, int roleId, string keyword)
        {
            return ListPage.GetPage(dal.GetAdminListByRoleId(roleId, keyword), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 分页取得管理员名含有关键字（为空时为所有管理员）的管理员
        /// </summary>
        public static IList<AdministratorInfo> GetAdminList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            return ListPage.GetPage(dal.GetAdminList(keyword), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 所有管理员，RoleList 为所属角色的名称
        /// </summary>
        public static List<AdministratorInfo> GetAdminLists()
        {
            return new List<AdministratorInfo>(dal.GetAdminList(string.Empty));
        }

        /// <summary>
        /// 管理员总数
        /// </summary>
        public static int GetTotalOfAdmin()
        {
            return dal.GetTotalOfAdmin();
        }

        /// <summary>
        /// 分页取得不是超级管理员（不属于角色 0）、管理员名含有关键字的管理员名
        /// </summary>
        public static IList<string> GetAdminNameListRemoveSuperAdmin(int startRowIndexId, int maxNumberRows, string keyword)
        {
            List<string> names = new List<string>();
            foreach (AdministratorInfo info in dal.GetAdminList(keyword))
            {
                if (!StringHelper.FoundCharInArr(RoleMembers.GetRoleIdListByAdminId(info.AdminId), "0"))
                {
                    names.Add(info.AdminName);
                }
            }
            return ListPage.GetPage(names, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 管理员是否有快捷录入内容
        /// </summary>
        public static bool ExistShortCutContent(string adminName)
        {
            return dal.ExistShortCutContent(adminName);
        }

        /// <summary>
        /// 管理员的快捷录入内容，没有时 IsNull 为 true
        /// </summary>
        public static AdminShortCutContentInfo GetAdminShortCutContentInfoByAdminName(string adminName)
        {
            return dal.GetAdminShortCutContentInfoByAdminName(adminName);
        }

        /// <summary>
        /// 添加管理员的快捷录入内容
        /// </summary>
        public static bool AddShortCutContent(AdminShortCutContentInfo info)
        {
            return dal.AddShortCutContent(info);
        }

        /// <summary>
        /// 更新管理员的快捷录入内容
        /// </summary>
        public static bool UpdateShortCutContent(AdminShortCutContentInfo info)
        {
            return dal.UpdateShortCutContent(info);
        }
    }
}
