/*
 * Wraps an ASP.NET Identity user manager and the OWIN authentication manager of the current
 * request to provide account operations for a multi-site user module. It covers lookups, password
 * and email changes, login counters, lockout state, sign-in with a custom user cookie,
 * auto-registration from a phone number or a WeChat profile, and forgot-password code checks. It
 * also covers birthday queries by solar or lunar date, forbidden-name checks against configured
 * lists, merging two accounts, and site-scoped user lists with paging. Most operations read or
 * write users through the UserManager property, so they need a live HttpContext with an OWIN
 * context unless a manager has been assigned. Several methods create a fresh AccountService
 * instead of using the current one, and that instance resolves its own manager the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Security.Claims;
using System.Text.RegularExpressions;
using System.Web;
using Microsoft.AspNet.Identity;
using Microsoft.Owin.Security;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Data;
using DradeZo.Modules.UserManage.ViewModels;
using System.Globalization;
using System.IO;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IPLimit;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;

namespace DradeZo.Modules.UserManage.Services
{
    public class AccountService : DradeZo.Foundation.Web.BaseService<User, Foundation.Data.GenericRepository<User, UserManageDbContext>>
    {
        /// <summary>
        /// Optional explicitly assigned manager; when it is null, the property below falls back to
        /// the manager registered in the OWIN context.
        /// </summary>
        private Admin.BusinessLogic.UserManager userManager;

        internal Admin.BusinessLogic.UserManager UserManager
        {
            get
            {
                // An assigned manager wins; otherwise the manager is looked up from
                // HttpContext.Current on every access, so calls outside a request depend on a
                // value having been set here first.
                return this.userManager ?? HttpContext.Current.GetOwinContext().GetUserManager<Admin.BusinessLogic.UserManager>();
            }
            set
            {
                this.userManager = value;
            }
        }

        private IAuthenticationManager AuthenticationManager
        {
            get
            {
                // Resolved from the current request each time, so sign-in and sign-out act on the
                // cookies of the request being handled.
                return HttpContext.Current.GetOwinContext().Authentication;
            }
        }
        /// <summary>
        ///     获取当前用户 ID
        /// </summary>
        /// <returns></returns>
        public int GetCurrentUserId()
        {
            return Foundation.Web.UserManage.GetCurrentUserId();
        }
        /// <summary>
        ///     获取当前用户信息
        /// </summary>
        /// <returns></returns>
        public User GetCurrentUser()
        {
            int userId = GetCurrentUserId();
            // Uses the id from the foundation helper, so the result is whatever FindById returns
            // for that id, including when nobody is signed in.
            return UserManager.FindById(userId);
        }
        public IdentityResult Add(User user, string password)
        {
            // The creation time is stamped here before the manager runs its validators, so it is
            // set even when creation fails and the caller keeps using the object.
            user.CreateTime = DateTime.Now;
            return UserManager.Create(user, password);
        }
        public IdentityResult Create(User user)
        {
            user.CreateTime = DateTime.Now;
            return UserManager.Create(user);
        }
        public override User GetEntity(int id)
        {
            return UserManager.FindById(id);
        }
        public override User GetEntity(System.Linq.Expressions.Expression<Func<User, bool>> where)
        {
            // Queries the manager's Users set directly rather than the base repository, so filters
            // run against the identity store.
            return UserManager.Users.FirstOrDefault(where);
        }
        public override bool Exists(System.Linq.Expressions.Expression<Func<User, bool>> @where)
        {
            return UserManager.Users.Any(@where);
        }
        public User FindByName(string userName)
        {
            return UserManager.FindByName(userName);
        }
        public IdentityResult ChangePassword(int id, string oldPassword, string newPassword)
        {
            return UserManager.ChangePassword(id, oldPassword, newPassword);
        }
        public IdentityResult ChangePassword(int userId, string newPassword)
        {
            return UserManager.ResetPassword(userId, null, newPassword);
        }

        public IdentityResult SetPassword(int id, string newPassword)
        {
            return UserManager.AddPassword(id, newPassword);
        }

        public bool CheckPassword(User user, string password)
        {
            return UserManager.CheckPassword(user, password);
        }

        public IdentityResult Update(User user)
        {
            return UserManager.Update(user);
        }

        /// <summary>
        /// 返回一个值，指示当前用户是否已登陆
        /// </summary>
        /// <returns></returns>
        public bool IsSignIn()
        {
            // Reads the request principal, so this reflects the authentication cookie processed
            // for the current request, not a sign-in issued earlier in the same request.
            return System.Web.HttpContext.Current.User.Identity.IsAuthenticated;
        }

        public IdentityResult SetEmail(int userId, string email)
        {

            return UserManager.SetEmail(userId, email);
        }

        public bool SendEmail(string email, string subject, string body)
        {
            try
            {
                Foundation.Mail.Mailer.Send(email, subject, body);
            }
            catch (Exception ex)
            {
                // Any delivery error is logged and turned into false, so callers get a flag
                // instead of an exception.
                Logger.AddFileLog(ex);
                return false;
            }
            return true;
        }

        public string GenerateEmailConfirmationToken(int userId)
        {
            return UserManager.GenerateEmailConfirmationToken(userId);
        }

        public IdentityResult ConfirmEmail(EmailConfirmViewModel model)
        {
            // The view model's Id and Key are passed as the user id and confirmation token.
            return UserManager.ConfirmEmail(model.Id, model.Key);
        }

        public User Find(UserLoginInfo login)
        {
            // Looks up a user by an external login provider and key rather than by name.
            return UserManager.Find(login);
        }

        public User Find(string userName, string password)
        {
            return UserManager.Find(userName, password);
        }

        public User FindByEmail(string email)
        {
            return UserManager.FindByEmail(email);
        }

        public User FindById(int id)
        {
            return UserManager.FindById(id);
        }

        public IdentityResult AddLogin(int userId, UserLoginInfo login)
        {
            return UserManager.AddLogin(userId, login);
        }

        public void AddLoginTimes(User user, string ip)
        {
            // Records one successful login: increments the counter and stores the client IP and
            // local time.
            user.LoginTimes += 1;
            user.LastLoginIPAddress = ip;
            user.LastLoginTime = DateTime.Now;
            // An empty identity number is stored as null before saving; any other value, including
            // null, is kept as is.
            user.IdentityNumber = user.IdentityNumber == string.Empty ? null : user.IdentityNumber;
            this.Update(user);
        }

        public ClaimsIdentity CreateIdentity(User user, string authenticationType)
        {

            return UserManager.CreateIdentity(user, "ApplicationCookie");
        }

        public void LockUser(User user)
        {
            user.LockoutEnabled = true;// 当该值为true时才可以设置用户锁定时间
            // The end date is set to the current local time, while Status is what marks the
            // account as locked.
            user.LockoutEndDateUtc = DateTime.Now;
            user.Status = UserStatus.Locked;
            this.Update(user);
        }

        public void AddAccessFailedCount(User user)
        {
            // Counts one more failed attempt and records when it happened; this method applies no
            // lockout threshold.
            user.AccessFailedCount += 1;
            user.LastLoginErrorTime = DateTime.Now;
            this.Update(user);
        }

        public void UnlockUser(User user)
        {
            // Only disables lockout and restores the status; the failed-attempt count and end date
            // are left as they are, unlike ClearUserLock.
            user.LockoutEnabled = false;
            user.Status = UserStatus.Ok;
            this.Update(user);
        }
        /// <summary>
        /// 自动注册
        /// </summary>
        /// <param name="autoRegistrationViewModel"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public User AutoRegistration(AutoRegistrationViewModel autoRegistrationViewModel, ref string msg)
        {
            // Registration is refused when the module setting disables it; this branch does not
            // write a log entry, unlike the checks below.
            if (!BaseConfig<UserManageConfig>.Instance.EnableRegister)
            {
                msg = "会员注册功能已关闭，不允许注册新的会员！";
                return null;
            }

            if (string.IsNullOrEmpty(autoRegistrationViewModel.NickName))
            {
                msg = "昵称不能为NULL或者空字符串。";
                Logger.AddFileLog("自动注册：" + msg);
                return null;
            }

            if (string.IsNullOrEmpty(autoRegistrationViewModel.UserName))
            {
                msg = "用户名不能为NULL或者空字符串。";
                Logger.AddFileLog("自动注册：" + msg);
                return null;
            }
            // Phone uniqueness is checked only when a number is supplied; a null phone skips the
            // check, while an empty string is still compared.
            if (autoRegistrationViewModel.PhoneNumber != null)
            {
                if (Exists(u => u.PhoneNumber == autoRegistrationViewModel.PhoneNumber))
                {
                    msg = "该手机号已注册。";
                    Logger.AddFileLog("自动注册：" + msg);
                    return null;
                }
            }

            // Each optional field is copied only when non-empty, so an empty string from the
            // caller is stored as null.
            string avatarPath = null;
            if (!string.IsNullOrEmpty(autoRegistrationViewModel.Avatar))
            {
                avatarPath = autoRegistrationViewModel.Avatar;
            }

            string weixinMiniProgramLoginInfo = null;
            if (!string.IsNullOrEmpty(autoRegistrationViewModel.WeixinMiniProgramLoginInfo))
            {
                weixinMiniProgramLoginInfo = autoRegistrationViewModel.WeixinMiniProgramLoginInfo;
            }

            string weixinMiniProgramLoginInfoKey = null;
            if (!string.IsNullOrEmpty(autoRegistrationViewModel.WeixinMiniProgramLoginInfoKey))
            {
                weixinMiniProgramLoginInfoKey = autoRegistrationViewModel.WeixinMiniProgramLoginInfoKey;
            }
            // Both names are made unique before the user is built; a taken name gets random
            // characters appended, so the stored names may differ from the ones passed in, and the
            // model is updated to match.
            autoRegistrationViewModel.NickName = this.GetUnregisteredNickName(autoRegistrationViewModel.NickName);
            autoRegistrationViewModel.UserName = this.GetUnregisteredUserName(autoRegistrationViewModel.UserName);


            var user = new User
            {
                NickName = autoRegistrationViewModel.NickName,
                UserName = autoRegistrationViewModel.UserName,
                PhoneNumber = autoRegistrationViewModel.PhoneNumber,
                LastLoginIPAddress = IPHelper.GetClientIP(),
                LastLoginTime = DateTime.Now,
                Avatar = avatarPath,
                WeixinMiniProgramLoginInfo = weixinMiniProgramLoginInfo,
                WeixinMiniProgramLoginInfoKey = weixinMiniProgramLoginInfoKey
            };
            // The user is created without a password through a new service instance; on failure
            // the identity errors go to the log and the caller receives only a generic message.
            IdentityResult result = new AccountService().Create(user);
            if (!result.Succeeded)
            {
                //自动注册错误
                msg = "自动注册失败，请重试。";
                Logger.AddFileLog("自动注册错误：" + string.Join("\r\n", result.Errors));
                return null;
            }
            // The returned user is the object passed to Create, so it carries whatever the manager
            // filled in, such as its new Id.
            return user;
        }
        /// <summary>
        /// 自动注册（手机号）
        /// </summary>
        /// <param name="phoneNumber">手机号</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public User AutoRegistration(string phoneNumber, ref string msg)
        {
            // The number must be 11 digits starting with 1 and a second digit from 3 to 9 (see
            // IsMobilePhone), e.g. a number beginning 138 passes and one beginning 128 fails.
            if (!IsMobilePhone(phoneNumber))
            {
                msg = "自动注册：手机号不合法。";
                Logger.AddFileLog(msg);
                return null;
            }
            // A GUID in "N" format gives 32 hex digits without hyphens after the fixed prefix,
            // which makes a username collision very unlikely before GetUnregisteredUserName runs.
            string username = "手机用户" + Guid.NewGuid().ToString("N");
            var user = new AutoRegistrationViewModel
            {
                PhoneNumber = phoneNumber,
                NickName = "手机用户" + phoneNumber,
                UserName = username
            };
            // The shared overload then applies the registration switch, the duplicate-phone check
            // and the name de-duplication.
            return AutoRegistration(user, ref msg);
        }
        /// <summary>
        /// 自动注册（微信扫码）
        /// </summary>
        /// <param name="userDictionary">微信用户信息字典</param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public User AutoRegistration(Dictionary<string, object> userDictionary, ref string msg)
        {
            // Reads the "nickname" and "headimgurl" entries; indexing throws KeyNotFoundException
            // when either key is absent, and a null value interpolates to an empty string, which
            // the shared overload rejects as an empty nickname.
            var user = new AutoRegistrationViewModel
            {
                NickName = $"{userDictionary["nickname"]}",
                UserName = "微信用户" + Guid.NewGuid().ToString("N"),
                Avatar = DownloadUserAvatar($"{userDictionary["headimgurl"]}")
            };
            return AutoRegistration(user, ref msg);
        }


        public User AddDefaultUserGroup(User user, int siteId)
        {
            // Adds the site relation and default group, then clears UserGroups so the returned
            // user does not carry the placeholder group list built for that update.
            this.AddDefaultUserGroupId(user, siteId);
            user.UserGroups = null;
            return user;
        }
        /// <summary>
        /// 用户登录系统，返回一个值，指示是否登录成功
        /// </summary>
        public bool SignIn(User user, bool isPersistent, string password = null)
        {
            // A null user, e.g. from a failed Find, means no sign-in is attempted.
            if (user == null) return false;

            // Existing authentication cookies are cleared before the new identity is issued, so a
            // previous user's session is replaced rather than combined.
            AuthenticationManager.SignOut();
            ClaimsIdentity identity = new AccountService().CreateIdentity(user, "ApplicationCookie");
            AuthenticationManager.SignIn(new AuthenticationProperties { IsPersistent = isPersistent }, identity);
            // When a password is given its strength is recorded in the user cookie and the
            // validation message is discarded; without a password the cookie marks it as strong by
            // default.
            if (password != null)
            {
                string msg = string.Empty;
                bool isStrongPassword = IsStrongPassword(password, ref msg);
                SetUserCookie(user, isStrongPassword);
            }
            else
            {
                SetUserCookie(user);
            }
            return true;
        }
        /// <summary>
        /// 判断密码是否合格
        /// </summary>
        /// <param name="password"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool IsStrongPassword(string password, ref string msg)
        {
            // The password is trimmed before validation, so leading or trailing spaces neither
            // help nor hurt; the messages are joined with no separator and success means the error
            // list is empty.
            var errors = new StrongPasswordValidator().Validate(password.Trim());
            msg = string.Join(string.Empty, errors.ToArray());
            return !errors.Any();
        }
        /// <summary>
        /// 用户注销
        /// </summary>
        public void SignOut()
        {
            Logger.AddLog(LogType.退出登录, "退出登录");
            // Both the OWIN authentication cookie and the module's own user cookie are removed,
            // mirroring the two cookies written by SignIn.
            AuthenticationManager.SignOut();
            ManageCookies.RemoveCustomCookie(ManageCookies.UserCookieName);
        }

        #region Password（找回密码）

        /// <summary>
        /// 找回密码，验证验证码
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isExpired">验证码是否已过期</param>
        /// <returns></returns>
        public User VerificationCodeVerify(ForgotPasswordValidateViewModel model, bool isExpired = false)
        {
            // No user lookup happens unless the code check passes, so a wrong or expired code
            // always yields null.
            if (!VerificationCodeVerifyResult(model, isExpired))
            {
                return null;
            }
            User user = null;
            // The user is looked up by phone or by email according to the contact type; any other
            // type leaves the result null.
            if (model.ContactAddressType == ContactAddressType.PhoneNumber)
            {
                user = new AccountService().GetEntity(u => u.PhoneNumber == model.ContactAddress);
            }
            if (model.ContactAddressType == ContactAddressType.EmailAddress)
            {
                user = new AccountService().GetEntity(u => u.Email == model.ContactAddress);
            }
            return user;
        }
        /// <summary>
        /// 找回密码，验证验证码
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isExpired">验证码是否已过期</param>
        /// <returns></returns>
        public bool VerificationCodeVerifyResult(ForgotPasswordValidateViewModel model, bool isExpired = false)
        {
            // Phone contacts go to the SMS validator; every other contact type falls through to
            // the email validator. Both use the "ForgotPassword" purpose and the configured expiry
            // time, and pass isExpired through unchanged.
            if (model.ContactAddressType == ContactAddressType.PhoneNumber)
            {
                return Foundation.Provider.GlobalProvider.PhoneMessageValidateProvider.Validate(model.ContactAddress, model.ValidateCode, "ForgotPassword", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime, isExpired);
            }
            return Foundation.Provider.GlobalProvider.EmailMessageValidateProvider.Validate(model.ContactAddress, model.ValidateCode, "ForgotPassword", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime, isExpired);

        }
        /// <summary>
        /// 获取当前站点生日用户
        /// </summary>
        /// <param name="userTypeName">用户类型名称</param>
        /// <returns></returns>
        public List<User> GetCurrentSiteBirthdayUsers(string userTypeName = "")
        {
            var siteId = SiteContext.Current.SiteId;
            var calendar = new ChineseLunisolarCalendar();
            var dateNow = DateTime.Now;
            // ChineseLunisolarCalendar numbers months 1 to 13 in a leap year, with the leap month
            // taking its own number.
            var lunarMonth = calendar.GetMonth(dateNow);
            var lunarYear = calendar.GetYear(dateNow);
            var leapMonth = calendar.GetLeapMonth(lunarYear);
            // From the leap month onward the number is shifted down so it matches the month stored
            // on users; e.g. with GetLeapMonth returning 7 (a leap sixth month), months 7 and 8
            // become 6 and 7.
            if (leapMonth > 0 && lunarMonth >= leapMonth)
            {
                lunarMonth--;
            }
            var lunarDay = calendar.GetDayOfMonth(dateNow);



            // Kept as a deferred query, so the site filter is meant to be translated into the user
            // query through Contains rather than loaded first.
            var siteUserIds = new UserSiteRelationService().GetMany(pi => pi.SiteId == siteId).Select(v => v.UserId);

            // A user matches when BirthdayType is 0 and the solar birthday's month and day equal
            // today's, or when the type is Lunar and the lunar birthday matches the adjusted lunar
            // month and day; the year is ignored in both cases.
            var predicate = (System.Linq.Expressions.Expression<Func<User, bool>>)(n => siteUserIds.Contains(n.Id) && ((n.Birthday.HasValue && n.BirthdayType == 0 && n.Birthday.Value.Month == dateNow.Month && n.Birthday.Value.Day == dateNow.Day) || (n.LunarBirthday.HasValue && n.BirthdayType == BirthdayType.Lunar && n.LunarBirthday.Value.Month == lunarMonth && n.LunarBirthday.Value.Day == lunarDay)));
            // The user-type filter is added only for a non-empty name; the default empty string
            // returns birthday users of all types.
            if (!string.IsNullOrEmpty(userTypeName))
            {
                predicate = PredicateBuilder.And(predicate, x => x.UserType.UserTypeName == userTypeName);
            }
            return UserManager.Users.Where(predicate).ToList();
        }

        public List<User> GetBirthdayUsers(string userTypeName = "")
        {
            // Same lunar-month adjustment and birthday rule as GetCurrentSiteBirthdayUsers, but
            // without the restriction to the current site's users.
            var calendar = new ChineseLunisolarCalendar();
            var dateNow = DateTime.Now;
            var lunarMonth = calendar.GetMonth(dateNow);
            var lunarYear = calendar.GetYear(dateNow);
            var leapMonth = calendar.GetLeapMonth(lunarYear);
            if (leapMonth > 0 && lunarMonth >= leapMonth)
            {
                lunarMonth--;
            }

            var lunarDay = calendar.GetDayOfMonth(dateNow);


            var predicate = (System.Linq.Expressions.Expression<Func<User, bool>>)(n => ((n.Birthday.HasValue && n.BirthdayType == 0 && n.Birthday.Value.Month == dateNow.Month && n.Birthday.Value.Day == dateNow.Day) || (n.LunarBirthday.HasValue && n.BirthdayType == BirthdayType.Lunar && n.LunarBirthday.Value.Month == lunarMonth && n.LunarBirthday.Value.Day == lunarDay)));
            if (!string.IsNullOrEmpty(userTypeName))
            {
                predicate = PredicateBuilder.And(predicate, x => x.UserType.UserTypeName == userTypeName);
            }

            return UserManager.Users.Where(predicate).ToList();

        }

        #endregion
        /// <summary>
        /// 验证用户名是否被禁用
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool CheckForbidUserName(string userName)
        {
            // An empty list, a list containing a blank line, or one made only of line breaks or
            // only of spaces disables the check entirely, so the method returns false for every
            // name.
            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName)
                || BaseConfig<UserManageConfig>.Instance.ForbidUserName.Contains("\r\n\r\n")
                || string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace("\r\n", string.Empty))
                || string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace(" ", string.Empty)))
            {
                return false;
            }
            // Spaces are removed everywhere, even inside entries, before the list is split on
            // CRLF.
            string[] forbidUserNames = BaseConfig<UserManageConfig>.Instance.ForbidUserName.Replace(" ", string.Empty).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < forbidUserNames.Length; i++)
            {
                // A name is forbidden when it starts with an entry, ignoring case, and is at most
                // three characters longer; e.g. entry "admin" blocks "Admin123" (8 ≤ 5 + 3) but
                // not "admin1234" (9 > 8).
                if (userName.StartsWith(forbidUserNames[i], StringComparison.OrdinalIgnoreCase) && userName.Length <= forbidUserNames[i].Length + 3)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 验证用户昵称是否被禁用
        /// </summary>
        /// <param name="userNickName"></param>
        /// <returns></returns>
        public bool CheckForbidUserNickName(string userNickName)
        {
            // Same rules as CheckForbidUserName, applied to the nickname list: a blank line or a
            // list of only spaces or line breaks turns the check off.
            if (string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName)
                || BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Contains("\r\n\r\n")
                || string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace("\r\n", string.Empty))
                || string.IsNullOrEmpty(BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace(" ", string.Empty)))
            {
                return false;
            }
            string[] forbidUserNickNames = BaseConfig<UserManageConfig>.Instance.ForbidUserNickName.Replace(" ", string.Empty).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < forbidUserNickNames.Length; i++)
            {
                // Prefix match ignoring case, with at most three extra characters, as for user
                // names.
                if (userNickName.StartsWith(forbidUserNickNames[i], StringComparison.OrdinalIgnoreCase) && userNickName.Length <= forbidUserNickNames[i].Length + 3)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 合并用户
        /// </summary>
        /// <param name="mainUserId">主用户ID</param>
        /// <param name="oldUserId">副用户ID</param>
        /// <returns></returns>
        internal bool UserMerge(int mainUserId, int oldUserId)
        {
            try
            {
                // Every registered merge handler runs first with the main and old ids, before
                // either user is loaded or changed.
                foreach (var mergeUserEvent in UserRelationManager.MergeUserEvents)
                {
                    mergeUserEvent.Value(mainUserId, oldUserId);
                }

                var oldUser = GetEntity(oldUserId);
                var mainUser = GetEntity(mainUserId);

                // The main user's phone, email, avatar and user type are filled from the old user
                // only where the main one has none; existing values on the main user are never
                // overwritten.
                if (string.IsNullOrEmpty(mainUser.PhoneNumber) && !string.IsNullOrEmpty(oldUser.PhoneNumber))
                {
                    mainUser.PhoneNumber = oldUser.PhoneNumber;
                }
                if (string.IsNullOrEmpty(mainUser.Email) && !string.IsNullOrEmpty(oldUser.Email))
                {
                    mainUser.Email = oldUser.Email;
                }
                if (string.IsNullOrEmpty(mainUser.Avatar) && !string.IsNullOrEmpty(oldUser.Avatar))
                {
                    mainUser.Avatar = oldUser.Avatar;
                }
                if (mainUser.UserTypeId == 0 && oldUser.UserTypeId != 0)
                {
                    mainUser.UserTypeId = oldUser.UserTypeId;
                }
                UserManager.Update(mainUser);
                // The old user is deleted only after the main user has been updated.
                Foundation.Web.UserManage.DeleteUser(oldUserId);

                return true;
            }
            catch (Exception)
            {
                // Any exception, from a handler, a lookup, the update or the deletion, is reported
                // as false; steps already done before the exception are not undone here.
                return false;
            }
        }
        /// <summary>
        /// 清空用户锁定情况
        /// </summary>
        /// <param name="user"></param>
        internal void ClearUserLock(User user)
        {
            // A full reset: clears the failure counter and error time, disables lockout and
            // removes the lockout end date.
            user.AccessFailedCount = 0;
            user.LockoutEnabled = false;
            user.LockoutEndDateUtc = null;
            user.LastLoginErrorTime = null;
            this.Update(user);
        }
        /// <summary>
        /// 重置用户锁定情况
        /// </summary>
        /// <param name="user"></param>
        internal void ResetUserLockout(User user)
        {
            // Clears only the failure counter and error time, leaving LockoutEnabled and the end
            // date unchanged, unlike ClearUserLock.
            user.AccessFailedCount = 0;
            user.LastLoginErrorTime = null;
            this.Update(user);
        }

#region 获取当前站点的用户信息
        /// <summary>
        /// 获取当前站点的用户列表
        /// </summary>
        /// <returns></returns>
        internal List<User> GetCurrentSiteUserList()
        {
            var siteId = SiteContext.Current.SiteId;
            // The relations are loaded first and each User is then taken from its navigation
            // property.
            var usersite = new UserSiteRelationService().GetMany(pi => pi.SiteId == siteId).ToList();
            return usersite.Select(v => v.User).ToList();
        }
        /// <summary>
        /// 获取当前站点的用户分页列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="keyword"></param>
        /// <param name="searchType"></param>
        /// <param name="where"></param>
        /// <param name="orderBy"></param>
        /// <returns></returns>
        internal IPagedList<User> GetCurrentSiteUserPagedList(int count, string keyword, string searchType,
            System.Linq.Expressions.Expression<Func<User, bool>> @where, string orderBy = "Id")
        {
            if (@where == null)
            {
                // A missing filter starts from an always-true predicate so the site and keyword
                // conditions can be ANDed onto it.
                @where = PredicateBuilder.True<User>();
            }

            // Restricts the results to users related to the current site through the user–site
            // relation table.
            var siteUserIds = new UserSiteRelationService().GetMany(pi => pi.SiteId == SiteContext.Current.SiteId).Select(v => v.UserId);
            @where = PredicateBuilder.And(@where, x => siteUserIds.Contains(x.Id));



            if (!string.IsNullOrWhiteSpace(keyword))
            {
                // The keyword searches Position only when searchType is exactly "position"; any
                // other value, including null, searches NickName.
                if (searchType == "position")
                {
                    @where = PredicateBuilder.And(@where, x => x.Position.Contains(keyword));
                }
                else
                {
                    @where = PredicateBuilder.And(@where, x => x.NickName.Contains(keyword));
                }
            }

            var pageIndex = GetPageIndex();
            // orderBy is a property name string applied by System.Linq.Dynamic, defaulting to
            // "Id".
            var dbWhere = UserManager.Users.Where(where).OrderBy(orderBy);
            var list = dbWhere.ToPagedList(pageIndex, count);
            // The page info is published to the HttpContext so the pager rendering for this
            // request can read the total count, page size and index.
            var page = new PageModel
            {
                DataCount = list.TotalItemCount,
                PageSize = count,
                PageIndex = pageIndex
            };
            PagerHelper.AddPageModelToHttpContext(page);
            return list;
        }
        /// <summary>
        /// 添加默认会员组
        /// </summary>
        /// <param name="user"></param>
        /// <param name="siteId"></param>
        internal void AddDefaultUserGroupId(User user, int siteId)
        {
            // The site relation is created first, even when no default group is configured or the
            // configured group no longer exists.
            Foundation.Web.UserManage.AddUserSiteRelation(user.Id, siteId);
            var siteUserConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == siteId);
            // Zero means no default group is configured, so nothing beyond the site relation is
            // done.
            if ((siteUserConfig != null) && siteUserConfig.DefaultUserGroupId != 0)
            {
                var userGroupId = siteUserConfig.DefaultUserGroupId;
                var exist = new UserGroupLogic().Exists(r => r.UserGroupId == userGroupId);
                if (exist)
                {
                    var userRoups = new List<UserGroup>();
                    // The group is passed as a stub carrying only its id;
                    // UpdateUserRelationUserGroup works from the UserGroups list set on the user.
                    userRoups.Add(new UserGroup { UserGroupId = userGroupId });
                    user.UserGroups = userRoups;
                    new UserLogic().UpdateUserRelationUserGroup(user);

                    var service = new UserSiteRelationService();
                    UserSiteRelation usr = service.GetEntity(pi => pi.SiteId == siteId && pi.UserId == user.Id);
                    if (usr != null)
                    {
                        // The relation's group counter is raised by one only when the relation row
                        // is found.
                        ++usr.UserGroupCount;
                        service.Update(usr);
                    }
                }
            }
        }
#endregion
        internal DateTime ConvertToLunarCalendar(DateTime dateTime)
        {
            return new UserLogic().ConvertToLunarCalendar(dateTime);
        }

        internal string GetStrongPassword()
        {
            // Random 10-character candidates are generated until one passes the strong-password
            // validator; each failure triggers another recursive attempt.
            string strongPassword = RandomHelper.GetRandomString(10);
            var validator = new StrongPasswordValidator();
            var errors = validator.Validate(strongPassword);
            if (errors.Any())
            {
                strongPassword = GetStrongPassword();
            }
            return strongPassword;
        }

        internal bool GetIsExistNickName(string nickName)
        {
            var userId = GetCurrentUserId();
            System.Linq.Expressions.Expression<Func<User, bool>> where = r => r.NickName == nickName;
            // A signed-in user (id other than 0) is excluded so keeping one's own nickname is not
            // reported as taken.
            if (userId != 0)
            {
                where = PredicateBuilder.And(where, r => r.Id != userId);
            }

            var intUserCount = this.UserManager.Users.Count(where);
            // Administrators with the same nickname also count, so a name used only by an
            // administrator is reported as existing.
            intUserCount += Manager.AdministratorByNickName(nickName).Count();
            return intUserCount > 0;
        }

        internal int GetPhoneNumberCount(string phoneNumber)
        {
            var userId = GetCurrentUserId();
            System.Linq.Expressions.Expression<Func<User, bool>> where = r => r.PhoneNumber == phoneNumber;
            // The current user is excluded when signed in, so the count covers other users only;
            // administrators are not counted here.
            if (userId != 0)
            {
                where = PredicateBuilder.And(where, r => r.Id != userId);
            }

            return this.UserManager.Users.Count(where);
        }



        /// <summary>
        /// 获取当前页数
        /// </summary>
        /// <returns></returns>
        private int GetPageIndex()
        {
            // The query string "pageid" wins over the route value; e.g. "?pageid=3" gives 3, and
            // when neither is present the first page, 1, is used.
            var pageIndex = HttpContext.Current.Request.QueryString["pageid"];
            if (string.IsNullOrEmpty(pageIndex))
            {
                var routePageIndex = HttpContext.Current.GetRouteData().Values["pageid"];
                pageIndex = routePageIndex != null ? routePageIndex.ToString() : null;
            }
            // Convert.ToInt32 throws FormatException for a non-numeric value.
            return pageIndex != null ? Convert.ToInt32(pageIndex) : 1;
        }
        /// <summary>
        /// 手机号码验证
        /// </summary>
        /// <param name="phoneNumber"></param>
        /// <returns></returns>
        private bool IsMobilePhone(string phoneNumber)
        {
            // Accepts exactly 11 digits: a 1, then a digit from 3 to 9, then nine more digits.
            var regex = new Regex("^1[3456789]\\d{9}$");
            return regex.IsMatch(phoneNumber);
        }
        /// <summary>
        /// 设置用户 Cookie
        /// </summary>
        /// <param name="user"></param>
        /// <param name="isStrongPassword"></param>
        private void SetUserCookie(User user, bool isStrongPassword = true)
        {
            // The principal also carries the password hash and strength flag, is set as the site
            // context user for the current request, and is serialized into a forms-authentication
            // ticket stored in the user cookie.
            var userPrincipal = new UserPrincipal { Id = user.Id, IsStrongPassword = isStrongPassword, PasswordHash = user.PasswordHash };
            SiteContext.Current.User = userPrincipal;
            var userData = userPrincipal.SerializeToString();
            var uticket = TicketHelper.CreateFormsAuthenticationTicket(userPrincipal.Id.ToString(), userData);
            ManageCookies.CreateUserCookie(uticket);
        }

        private string GetUnregisteredNickName(string nickName, int times = 0)
        {
            // Only the first call tests the name unchanged; retries always add a suffix.
            if (times == 0)
            {
                if (!Exists(u => u.NickName == nickName))
                {
                    return nickName;
                }
            }
            times++;

            // Each retry appends random characters to the original name, not to the previous
            // attempt: 4 characters for attempts below 10000 and 8 after that.
            string newNickName = nickName;
            if (times < 10000)
            {
                newNickName += RandomHelper.GetNoSymbolRandomString(4);
            }
            else
            {
                newNickName += RandomHelper.GetNoSymbolRandomString(8);
            }

            if (!Exists(u => u.NickName == newNickName))
            {
                return newNickName;
            }

            // Recurses with the attempt count so the suffix length can grow once 10000 attempts
            // are reached.
            return GetUnregisteredNickName(nickName, times);
        }

        private string GetUnregisteredUserName(string userName, int times = 0)
        {
            // Mirrors GetUnregisteredNickName for user names: first the name as given, then the
            // original plus 4 random characters, or 8 from the 10000th attempt.
            if (times == 0)
            {
                if (!Exists(u => u.UserName == userName))
                {
                    return userName;
                }
            }
            times++;

            string newUserName = userName;
            if (times < 10000)
            {
                newUserName += RandomHelper.GetNoSymbolRandomString(4);
            }
            else
            {
                newUserName += RandomHelper.GetNoSymbolRandomString(8);
            }

            if (!Exists(u => u.UserName == newUserName))
            {
                return newUserName;
            }

            return GetUnregisteredUserName(userName, times);
        }

        /// <summary>
        /// 下载用户头像
        /// </summary>
        /// <param name="featuredImage"></param>
        /// <returns></returns>
        private string DownloadUserAvatar(string featuredImage)
        {
            if (!string.IsNullOrEmpty(featuredImage))
            {
                // The scheme is checked case-insensitively by lowering the whole string, so only
                // http and https addresses are downloaded.
                if (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0
                    || featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                {
                    var downloadResult = DownloadImage(featuredImage);
                    if (downloadResult.IsSuccess)
                    {
                        return downloadResult.Path;
                    }
                    // On failure the address is retried once without its query string, i.e.
                    // everything from the first '?' is dropped.
                    if (featuredImage.IndexOf('?') > -1)
                    {
                        downloadResult = DownloadImage(featuredImage.Split('?')[0]);
                        if (downloadResult.IsSuccess)
                        {
                            return downloadResult.Path;
                        }
                    }
                }
            }
            // Non-web values and failed downloads fall back to the original string, so the avatar
            // then keeps the remote address.
            return featuredImage;
        }

        private DownloadResult DownloadImage(string url)
        {
            var downloadResult = new DownloadResult { IsSuccess = false };
            try
            {
                // Any exception from the download provider is caught and turned into an
                // unsuccessful result, so the avatar lookup never throws from here.
                downloadResult = DownloadProviders.Current.DownloadImage(url, "CreateUserViewModelHead");
            }
            catch
            {
                return new DownloadResult { IsSuccess = false };
            }
            return downloadResult;
        }
    }
}
