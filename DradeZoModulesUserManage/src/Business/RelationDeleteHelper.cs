/*
 * Static helpers that rewrite or remove a user's related rows: site memberships, user groups and
 * the login bound under the "微信" provider. ModifyUserRelation moves an old account's sites, groups
 * and that login onto a main account. It reads both users untracked and writes back through the
 * logic classes.
 */
using System;
using System.Linq;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Business
{
    /// <summary>
    /// 关联删除助手
    /// </summary>
    public class RelationDeleteHelper
    {
        /// <summary>
        /// 删除站点关系表
        /// </summary>
        /// <param name="siteId"></param>
        public static void DeleteSiteRelation(int siteId)
        {
            var logic = new UserSiteRelationLogic();
            // Removes every user-site relation row for this site id, for all users.
            logic.BatchDelete(pi => pi.SiteId == siteId);

        }

        /// <summary>
        /// 修改绑定关系到指定的会员账户
        /// </summary>
        /// <param name="mainUserId">主账号要绑定到的用户ID</param>
        /// <param name="oldUserId">原有的被绑定的用户ID</param>
        public static void ModifyUserRelation(int mainUserId, int oldUserId)
        {
            var userLogic = new UserLogic();
            // Both users are read untracked, so changes made below are saved only through the
            // explicit Add and update calls.
            var oldUser = userLogic.GetEntityAsNoTracking(oldUserId);
            var mainUser = userLogic.GetEntityAsNoTracking(mainUserId);

            var logic = new UserSiteRelationLogic();
            var oldUserSites = logic.GetMany(r => r.UserId == oldUserId).Select(r => r.SiteId).ToList();
            var mainUserSites = logic.GetMany(r => r.UserId == mainUserId).Select(r => r.SiteId).ToList();

            // Only sites the old user has and the main user lacks get a new unlocked relation; for
            // example, old {1,2,3} and main {2} add sites 1 and 3.
            var needRegisterSites = oldUserSites.Where(r => !mainUserSites.Contains(r));
            foreach (var siteId in needRegisterSites)
            {
                var userSiteRelation = new UserSiteRelation { Locked = false, SiteId = siteId, UserId = mainUserId };
                logic.Add(userSiteRelation);
            }


            // The old user's groups are appended as new UserGroup objects carrying only
            // UserGroupId, and they are not compared with the main user's existing groups here.
            var userGroups = mainUser.UserGroups;
            if (oldUser != null)
            {
                foreach (var item in oldUser.UserGroups.ToList())
                {
                    userGroups.Add(new UserGroup { UserGroupId = item.UserGroupId });
                }
            }

            var copyUser = new User();
            // Mapping mainUser onto a fresh User gives a separate copy, whose UserGroups is
            // replaced with the merged list before the update.
            var mapper = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<User, User>()).CreateMapper();
            var newUser = mapper.Map<User, User>(mainUser, copyUser);
            newUser.UserGroups = userGroups;
            userLogic.UpdateUserRelationUserGroup(newUser);


            //修改用户微信绑定关系到指定的用户ID
            var userLoginLogic = new UserLoginLogic();
            // Only the old user's login with provider "微信" is moved, keeping its ProviderKey and
            // NickName but pointing it at the main user.
            var oldUserWeixinLogin = userLoginLogic.GetEntity(r => r.UserId == oldUserId && r.LoginProvider == "微信");
            if (oldUserWeixinLogin != null)
            {
                userLoginLogic.BingWeixinUser(oldUserWeixinLogin.ProviderKey, mainUserId, "微信", oldUserWeixinLogin.NickName);
            }
        }

        internal static void DeleteDepartmentRelation(int departmentId)
        {
        }
    }
}
