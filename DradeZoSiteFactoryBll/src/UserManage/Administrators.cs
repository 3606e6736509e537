using System;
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
        /// 本线程（本次请求）最近一次分页列表在分页前的管理员数，供 GetTotalOfAdmin 使用
        /// </summary>
        [ThreadStatic]
        private static int s_TotalOfAdmin;

        /// <summary>
        /// 根据管理员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        public static AdministratorInfo GetAdministratorByAdminName(string adminName)
        {
            return dal.GetAdministratorByAdminName(adminName);
        }

        /// <summary>
        /// 根据管理员ID获取管理员，没有时 IsNull 为 true
        /// </summary>
        public static AdministratorInfo GetAdministratorByAdminId(int adminId)
        {
            return dal.GetAdministratorByAdminId(adminId);
        }

        /// <summary>
        /// 根据对应的前台会员名获取管理员，没有时 IsNull 为 true
        /// </summary>
        public static AdministratorInfo GetAdministratorByUserName(string userName)
        {
            return dal.GetAdministratorByUserName(userName);
        }

        /// <summary>
        /// 是否已有此管理员名
        /// </summary>
        public static bool IsExist(string adminName)
        {
            return !dal.GetAdministratorByAdminName(adminName).IsNull;
        }

        /// <summary>
        /// 添加管理员，新管理员的ID写回 AdminId
        /// </summary>
        public static bool Add(AdministratorInfo administratorInfo)
        {
            return dal.Add(administratorInfo);
        }

        /// <summary>
        /// 删除管理员及其所属角色
        /// </summary>
        public static bool Delete(int adminId)
        {
            return dal.Delete(adminId);
        }

        /// <summary>
        /// ID最小的超级管理员（角色 0 的成员）的ID，没有时为 0
        /// </summary>
        public static int GetOneSuperAdminID()
        {
            IList<AdministratorInfo> superAdmins = dal.GetAdminListByRoleId(0, string.Empty);
            return superAdmins.Count > 0 ? superAdmins[0].AdminId : 0;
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
            return GetPage(dal.GetAdminListByRoleId(roleId, keyword), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 分页取得所有管理员
        /// </summary>
        public static IList<AdministratorInfo> AdminList(int startRowIndexId, int maxNumberRows)
        {
            return GetAdminList(startRowIndexId, maxNumberRows, string.Empty);
        }

        /// <summary>
        /// 分页取得管理员：listType 为 0 时为所有管理员，否则为属于角色 roleId 的管理员；
        /// 关键字在 type 为 0 时查管理员名，为 1 时查对应的前台会员名
        /// </summary>
        public static IList<AdministratorInfo> AdminList(int startRowIndexId, int maxNumberRows, int roleId, int listType, string keyword, int type)
        {
            IList<AdministratorInfo> list = listType == 0 ? dal.GetAdminList(string.Empty) : dal.GetAdminListByRoleId(roleId, string.Empty);
            List<AdministratorInfo> found = new List<AdministratorInfo>();
            foreach (AdministratorInfo info in list)
            {
                if (((type == 1 ? info.UserName : info.AdminName) ?? string.Empty).Contains(keyword ?? string.Empty))
                {
                    found.Add(info);
                }
            }
            return GetPage(found, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 所有管理员名
        /// </summary>
        public static IList<string> GetAdminNameList()
        {
            return GetAdminNameList(0, 0, string.Empty);
        }

        /// <summary>
        /// 分页取得管理员名含有关键字的管理员名
        /// </summary>
        public static IList<string> GetAdminNameList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            List<string> names = new List<string>();
            foreach (AdministratorInfo info in GetAdminList(startRowIndexId, maxNumberRows, keyword))
            {
                names.Add(info.AdminName);
            }
            return names;
        }

        /// <summary>
        /// ID在以逗号分隔的 adminIdList 中的管理员的管理员名
        /// </summary>
        public static IList<string> GetAdminNameList(string adminIdList)
        {
            List<string> names = new List<string>();
            foreach (string adminId in (adminIdList ?? string.Empty).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                AdministratorInfo info = dal.GetAdministratorByAdminId(DataConverter.CLng(adminId));
                if (!info.IsNull)
                {
                    names.Add(info.AdminName);
                }
            }
            return names;
        }

        /// <summary>
        /// 所属角色有此操作权限（操作码）的管理员，最多 maxNumberRows 个
        /// </summary>
        public static IList<AdministratorInfo> GetAdminListByOperateCode(int maxNumberRows, string operateCode)
        {
            return ListPage.GetPage(dal.GetAdminListByOperateCode(operateCode), 0, maxNumberRows);
        }

        /// <summary>
        /// 分页取得管理员名含有关键字（为空时为所有管理员）的管理员
        /// </summary>
        public static IList<AdministratorInfo> GetAdminList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            return GetPage(dal.GetAdminList(keyword), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 所有管理员，RoleList 为所属角色的名称
        /// </summary>
        public static List<AdministratorInfo> GetAdminLists()
        {
            return new List<AdministratorInfo>(dal.GetAdminList(string.Empty));
        }

        /// <summary>
        /// 管理员总数：本次请求最近一次分页列出的那些管理员（分页前）的数目
        /// </summary>
        public static int GetTotalOfAdmin()
        {
            return s_TotalOfAdmin;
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
            return GetPage(names, startRowIndexId, maxNumberRows);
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

        /// <summary>
        /// 列表的一页，记下列表的总数
        /// </summary>
        private static IList<T> GetPage<T>(IList<T> list, int startRowIndexId, int maxNumberRows)
        {
            s_TotalOfAdmin = list.Count;
            return ListPage.GetPage(list, startRowIndexId, maxNumberRows);
        }
    }
}
