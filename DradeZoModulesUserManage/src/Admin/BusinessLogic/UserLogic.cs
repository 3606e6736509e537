/*
 * Admin-side user management: it creates, reads and updates users through the ASP.NET Identity
 * UserManager, while group membership goes through the inherited repository and Modify. The group
 * methods load a user untracked, rewrite its UserGroups list and save it via
 * UpdateUserRelationUserGroup(User). They then adjust UserGroupCount on the matching user-site
 * relation row so the counter follows the user's groups for that site. Update first hands every
 * registered modify-user event a JSON copy of the stored user and of the incoming user. Helpers
 * cover password checks, lunar birthday conversion and checks of names against configured
 * forbidden lists.
 */
namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    using Foundation.Config;
    using Foundation.Data;
    using Foundation.Mvc;
    using Foundation.Utilities;
    using Foundation.Web;
    using Modules.Common.Data;
    using Modules.Common.Models;
    using AutoMapperMapper = AutoMapper.Mapper;

    using Microsoft.AspNet.Identity;
    using Microsoft.AspNet.Identity.EntityFramework;
    using Microsoft.AspNet.Identity.Owin;
    using Microsoft.Owin;

    using Newtonsoft.Json;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;

    using System.Globalization;

    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    using Configurations;

    using Admin.ViewModels;
    using UserManage.Data;
    using UserManage.ViewModels;

    public class UserLogic : BaseLogic<User, GenericRepository<User, CommonDbContext>>
    {
        private UserManager _userManager;

        /// <summary>
        /// While the field is null, each read resolves the manager from the current request's OWIN
        /// context, so callers need an active HttpContext.
        /// </summary>
        internal UserManager UserManager
        {
            get { return _userManager ?? HttpContext.Current.GetOwinContext().GetUserManager<UserManager>(); }
            private set { _userManager = value; }
        }

        /// <summary>
        /// Built from every user returned by GetAll, with NickName and Id as the two selectors.
        /// </summary>
        public override IEnumerable<SelectListItem> GetSelectListItems()
        {
            return GetAll().BuildList(s => s.NickName, s => s.Id);
        }

        public IEnumerable<SelectListItem> GetSelectListItemsByIds(ICollection<int> ids)
        {
            // Same as the overload above, but it uses UserName and keeps only users whose Id is in
            // ids.
            return GetAll().BuildList(u => u.UserName, v => v.Id, m => ids.Contains(m.Id));
        }

        /// <summary>
        /// The lunar birthday is filled only when a birthday is set and its type is lunar. The
        /// result is only whether Identity's Create succeeded; its error list is dropped.
        /// </summary>
        public bool Add(User user, string password)
        {
            if (user.Birthday != null && user.BirthdayType == BirthdayType.LunarCalendar)
            {
                user.LunarBirthday = ConvertToLunarCalendar(user.Birthday.Value);
            }
            // A null UserName throws here, before anything is saved.
            user.UserName = user.UserName.Trim();
            user.CreateTime = DateTime.Now;
            return UserManager.Create(user, password).Succeeded;
        }

        public override User GetEntity(int id)
        {
            // An id of 0 means no user, so it returns null without a lookup.
            if (id == 0)
            {
                return null;
            }

            return UserManager.FindById(id);
        }

        public override User GetEntity(System.Linq.Expressions.Expression<Func<User, bool>> where)
        {
            return UserManager.Users.Where(where).FirstOrDefault();
        }

        /// <summary>
        /// When no modify events are registered, only the save below runs. Otherwise each handler
        /// gets the JSON of the stored and the incoming user, in that order. The AutoMapper
        /// configuration is rebuilt for each handler.
        /// </summary>
        public override void Update(User user)
        {
            foreach (var action in UserRelationManager.ModifyUserEvents)
            {
                var mapper =
                    new AutoMapper.MapperConfiguration(
                        cfg =>
                        cfg.CreateMap<User, DradeZo.Foundation.Principal.IUser>()
                        ).CreateMapper();

                // The stored copy is read untracked, so it holds the values from before the save
                // below.
                var storedUser =
                    mapper.Map<DradeZo.Foundation.Principal.IUser>(GetEntityAsNoTracking(user.Id));
                var incomingUser = mapper.Map<DradeZo.Foundation.Principal.IUser>(user);
                action.Value(JsonConvert.SerializeObject(storedUser), JsonConvert.SerializeObject(incomingUser));
            }

            UserManager.Update(user);
        }

        /// <summary>
        /// 更新用户角色
        /// </summary>
        /// <param name="entity"></param>
        public void UpdateUserRelationUserGroup(User entity)
        {
            // Loads the tracked user and copies scalar values from the passed entity. The
            // UserGroups collection is then matched against the entity's groups by UserGroupId,
            // and Modify persists the result. Callers pass an edited untracked copy.
            var user = Repository.Get(entity.Id);
            Repository.ApplyCurrentValues(user, entity);
            Repository.ApplyComplexValues(user.UserGroups, entity.UserGroups, d => d.UserGroupId);
            Modify(user);
        }

        /// <summary>
        /// 更新用户角色
        /// </summary>
        /// <param name="userIds"></param>
        /// <param name="userGroupIds"></param>
        /// <param name="siteId"></param>
        /// <param name="isDeleteRelation"></param>
        public void UpdateUserRelationUserGroup(ICollection<int> userIds, ICollection<int> userGroupIds, int siteId, bool isDeleteRelation = false)
        {
            var userSiteRelationLogic = new UserSiteRelationLogic();

            // With isDeleteRelation, the user's groups for siteId are replaced by userGroupIds and
            // the site counter is set to their count. Otherwise only ids the user does not yet
            // hold for the site are added, and the counter grows by that number.
            foreach (var id in userIds)
            {
                var user = GetEntityAsNoTracking(id);
                /**
                 * 1、当前管理员，当前组操作
                 * 2、当前管理员，其他拥有组操作
                 * 3、当前管理员，当前组操作 信息为空,写入
                 */
                var nowSiteGoupIds = user.UserGroups.Where(g => g.SiteId == siteId).Select(pi => pi.UserGroupId).ToList();
                var ShareAdminGroup = new List<UserGroup>();
                foreach (var groupId in userGroupIds)
                {
                    ShareAdminGroup.Add(new UserGroup
                    {
                        UserGroupId = groupId
                    });
                }

                if (isDeleteRelation) //如果删除userGroup对象中的对象
                {
                    // Groups of other sites are kept and this site's groups are dropped, then the
                    // new ones are appended. Example: groups 1 (site 5) and 2 (site 7), siteId 5,
                    // ids {3,4} give {2,3,4}, and the counter is set to 2.
                    var list = user.UserGroups.Where(pi => pi.SiteId != siteId).ToList();

                    // GetEntity returns null when the user has no relation row for this site, and
                    // the counter is then left alone.
                    var userSiteRelationEntity =
                        userSiteRelationLogic.GetEntity(pi => pi.SiteId == siteId && pi.UserId == id);
                    if (userSiteRelationEntity != null)
                    {
                        userSiteRelationEntity.UserGroupCount = ShareAdminGroup.Count;
                        userSiteRelationLogic.Update(userSiteRelationEntity);
                    }

                    list.AddRange(ShareAdminGroup);
                    user.UserGroups = list;
                    new UserLogic().UpdateUserRelationUserGroup(user);
                }
                else
                {
                    var siteGroupIds =
                        user.UserGroups.Where(pi => pi.SiteId == siteId).Select(v => v.UserGroupId).ToList();

                    // The query is lazy and runs again at Any, foreach and Count. It filters
                    // against the already built siteGroupIds list, so the adds below do not change
                    // its result. Example: the user holds {1,2} for the site and ids are {2,3}, so
                    // only 3 is added and the counter goes up by 1.
                    var allAddSiteGroupRelation =
                        ShareAdminGroup.Where(pi => !siteGroupIds.Contains(pi.UserGroupId));
                    if (allAddSiteGroupRelation.Any())
                    {
                        foreach (var relation in allAddSiteGroupRelation)
                        {
                            user.UserGroups.Add(relation);
                        }

                        // The groups are saved before the counter is touched. When nothing new is
                        // added, neither is written.
                        new UserLogic().UpdateUserRelationUserGroup(user);

                        var userSiteRelationEntity =
                            userSiteRelationLogic.GetEntity(pi => pi.SiteId == siteId && pi.UserId == id);
                        if (userSiteRelationEntity != null)
                        {
                            userSiteRelationEntity.UserGroupCount += allAddSiteGroupRelation.Count();
                            userSiteRelationLogic.Update(userSiteRelationEntity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 将管理员从所有用户组上移除
        /// </summary>
        public void RemoveFromAllUserGroups(params int[] usersId)
        {
            // The site comes from SiteContext.Current rather than a parameter. Users with no
            // groups at all are skipped, so their relation counter is left as it is.
            var userSiteRelationLogic = new UserSiteRelationLogic();
            foreach (var id in usersId)
            {
                var user = GetEntityAsNoTracking(id);
                //移除当前站点相关的用户组信息
                if (user.UserGroups.Any())
                {
                    user.UserGroups =
                        user.UserGroups.Where(pi => pi.SiteId != SiteContext.Current.SiteId).ToList();

                    // Saves the filtered list, then resets this site's counter to 0.
                    UpdateUserRelationUserGroup(user);

                    var us =
                        userSiteRelationLogic.GetEntityAsNoTracking(
                            pi => pi.SiteId == SiteContext.Current.SiteId && pi.UserId == id);
                    if (us != null)
                    {
                        us.UserGroupCount = 0;
                        userSiteRelationLogic.Update(us);
                    }
                }
            }
        }

        /// <summary>
        /// 将管理员从当前对应的组中移除
        /// </summary>
        public void RemoveFromCurrentGroups(int groupId, int siteId, params int[] userIds)
        {
            var userSiteRelationLogic = new UserSiteRelationLogic();
            foreach (var id in userIds)
            {
                var user = GetEntityAsNoTracking(id);

                // Removes only the first group with this id, whatever its SiteId, while the
                // counter change uses the siteId argument. A user without the group is left
                // untouched.
                var flag = user.UserGroups.FirstOrDefault(o => o.UserGroupId == groupId);
                if (flag != null)
                {
                    user.UserGroups.Remove(flag);
                    UpdateUserRelationUserGroup(user);
                    var us =
                        userSiteRelationLogic.GetEntity(
                            pi => pi.SiteId == siteId && pi.UserId == id);
                    if (us != null)
                    {
                        // The counter is floored at 0: 3 becomes 2, and 0 stays 0.
                        us.UserGroupCount = us.UserGroupCount > 0 ? us.UserGroupCount - 1 : 0;
                        userSiteRelationLogic.Update(us);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the new password with a freshly generated reset token, so the old password is not
        /// checked. This needs a UserTokenProvider; without one, Identity cannot generate the
        /// token.
        /// </summary>
        public IdentityResult ModifyPassword(ModifyUserPasswordViewModel user)
        {
            var code = UserManager.GeneratePasswordResetToken(user.UserId);
            return UserManager.ResetPassword(user.UserId, code, user.Password);
        }

        public bool CheckPassword(ModifyUserPasswordViewModel user)
        {
            var storedUser = UserManager.FindById(user.UserId);
            // An unknown user id gives false instead of throwing.
            return storedUser != null && UserManager.CheckPassword(storedUser, user.Password);
        }

        /// <summary>
        ///     转换用户为视图对象
        /// </summary>
        public IEnumerable<UserManageViewModel> ConvertToViewModelList(IEnumerable<User> users)
        {
            // The Select is deferred and runs each time the result is enumerated. Null users are
            // skipped, and a null BusinessId becomes an empty string.
            var models =
                users.Where(user => user != null)
                    .Select(
                        user =>
                            new UserManageViewModel
                            {
                                Id = user.Id,
                                CreateTime = user.CreateTime,
                                Status = user.Status,
                                UserName = user.UserName,
                                BusinessId = string.IsNullOrEmpty(user.BusinessId) ? string.Empty : user.BusinessId,
                                NickName = user.NickName,
                                UserTypeId = user.UserTypeId,
                                UserType = user.UserType,
                                LoginTimes = user.LoginTimes,
                                LastLoginIPAddress = user.LastLoginIPAddress,
                                Position = user.Position,
                                OfficeIntranet = user.OfficeIntranet,
                                OfficeOutline = user.OfficeOutline,
                                LastLoginTime = user.LastLoginTime,
                                UserGroups = user.UserGroups,
                                UserSiteRelations = user.UserSiteRelations
                            });

            return models;
        }

        /// <summary>
        /// Validates the trimmed password. msg receives every validator message joined with no
        /// separator, and the result is true only when there are none. A null password throws.
        /// </summary>
        public bool IsStrongPassword(string password, ref string msg)
        {
            var validator = new StrongPasswordValidator();
            var items = validator.Validate(password.Trim());
            msg = string.Join(string.Empty, items.ToArray());
            return !items.Any();
        }

        public int GetCurrentUserId()
        {
            // Returns the id of the first non-null identity. A missing id claim gives 0 through
            // Convert.ToInt32(null), and a non-numeric claim throws FormatException. It also
            // returns 0 when there are no identities.
            var claimsIdentities = HttpContext.Current.GetOwinContext().Authentication.User.Identities;
            foreach (var claimsIdentity in claimsIdentities)
            {
                if (claimsIdentity != null)
                {
                    return Convert.ToInt32(claimsIdentity.GetUserId());
                }
            }

            return 0;
        }

        /// <summary>
        ///     转换阳历为农历
        /// </summary>
        /// <returns></returns>
        public DateTime ConvertToLunarCalendar(DateTime dateTime)
        {
            var cc = new ChineseLunisolarCalendar();
            // These are the bounds supported by ChineseLunisolarCalendar, so dates outside them
            // are clamped to the nearest bound instead of throwing.
            var min = new DateTime(1901, 2, 19);
            var max = new DateTime(2101, 1, 28);
            if (min > dateTime)
            {
                dateTime = min;
            }
            else if (dateTime > max)
            {
                dateTime = max;
            }

            var month = cc.GetMonth(dateTime);
            var year = cc.GetYear(dateTime);
            // GetLeapMonth returns the sequential number of the leap month, or 0. From that month
            // on, months are numbered one higher. Example: a return of 5 means a leap 4th month;
            // months 5..13 become 4..12, so the leap month shares its number with the month before
            // it.
            var RunMonth = cc.GetLeapMonth(year);
            if (RunMonth > 0 && RunMonth <= month)
            {
                month--;
            }

            // A lunar day past the end of the solar month is set to that month's last day.
            return new DateTime(year, month, Math.Min(cc.GetDayOfMonth(dateTime), DateTime.DaysInMonth(year, month)));
        }

        /// <summary>
        /// True when another user has this nick name, or when Manager.AdministratorByNickName
        /// returns any match. A nonzero id excludes that user so it does not clash with its own
        /// name.
        /// </summary>
        public bool CheckNickName(string nickName, int id = 0)
        {
            System.Linq.Expressions.Expression<Func<User, bool>> predicate = r => r.NickName == nickName;
            if (id != 0)
            {
                predicate = PredicateBuilder.And(predicate, r => r.Id != id);
            }
            var num = Count(predicate);
            num += Manager.AdministratorByNickName(nickName).Count();
            return num > 0;
        }

        public bool CheckForbidUserName(string userName)
        {
            // Entries are separated by CRLF. Checking is turned off, returning false, when the
            // setting is empty, has a blank line, or holds only line breaks or only spaces.
            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName) ||
                BaseConfig<UserManageConfig>.Instance.ForbidUserName.Contains("\r\n\r\n") ||
                string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace("\r\n", string.Empty)))
            {
                return false;
            }

            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace(" ", string.Empty)))
            {
                return false;
            }

            // Spaces are removed inside every entry, but the user name itself is left as is.
            var forbidUserName =
                BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace(" ", string.Empty)
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < forbidUserName.Length; i++)
            {
                // A name is forbidden when it starts with an entry, ignoring case, and is at most
                // 3 characters longer. Example: with entry "admin", "Admin12" (7 ≤ 8) is
                // forbidden, "admin1234" (9 > 8) passes, and "xadmin" passes.
                if (userName.StartsWith(forbidUserName[i], StringComparison.OrdinalIgnoreCase))
                {
                    if (userName.Length > (forbidUserName[i].Length + 3))
                    {
                        continue;
                    }

                    return true;
                }
            }
            return false;
        }

        public bool CheckForbidUserNickName(string userNickName)
        {
            // Same rules as CheckForbidUserName, applied to the ForbidUserNickName setting.
            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName) ||
                BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Contains("\r\n\r\n") ||
                string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace("\r\n", string.Empty)))
            {
                return false;
            }

            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace(" ", string.Empty)))
            {
                return false;
            }

            var forbidUserNickNames =
                BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace(" ", string.Empty)
                    .Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < forbidUserNickNames.Length; i++)
            {
                if (userNickName.StartsWith(forbidUserNickNames[i], StringComparison.OrdinalIgnoreCase))
                {
                    if (userNickName.Length > (forbidUserNickNames[i].Length + 3))
                    {
                        continue;
                    }

                    return true;
                }
            }
            return false;
        }
    }
}
