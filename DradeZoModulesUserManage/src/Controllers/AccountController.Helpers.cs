/*
 * Helper methods for the account controller: they decrypt RSA-encrypted form fields posted under
 * random names, check logins and count failures toward lockout, validate registrations, send
 * confirmation mail, write logs and build JSON or error results. Encrypted forms depend on two
 * session entries, the RSA private key and a map from property name to random field name, which
 * must be in session before the post (EncryptHandleModel builds such maps per type); the Handle…
 * methods and DecryptionHandleModel read both on post. A password login in CheckUser runs
 * UnLockUser, then CheckUserLockStatus, then the password check, then SignSuccessExecuted. Failed
 * logins go through SignFailExecuted, which counts attempts and locks the account past the
 * configured threshold. LoginFailed, AjaxLoginFailed, AuthenticationFailed and UserRegisterSuccess
 * also record a request type in UserRequestRecorder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.ViewModels;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.IPLimit;
using Newtonsoft.Json;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.UserManage.Controllers
{
    public partial class AccountController : FrontController
    {
        /// <summary>
        /// 处理修改密码传过来的加密密码字段
        /// 设置 <see cref="ChangePasswordUsingAuthenticationViewModel"/>中的<see cref="ChangePasswordUsingAuthenticationViewModel.NewPassword"/>为解密后的值
        /// 设置 <see cref="ChangePasswordUsingAuthenticationViewModel"/>中的<see cref="ChangePasswordUsingAuthenticationViewModel.ConfirmNewPassword"/>为解密后的值
        /// </summary>
        private ChangePasswordUsingAuthenticationViewModel HandleUserWeixinChangePassword(ChangePasswordUsingAuthenticationViewModel changePasswordUsingAuthenticationViewModel)
        {
            // The RSA private key comes from session; when it or the field-name map is missing,
            // the model is returned exactly as the model binder filled it.
            string prikey = string.Empty;
            if (HttpContext.Session["RsaEncrypt_PrivateKey"] != null)
            {
                prikey = HttpContext.Session["RsaEncrypt_PrivateKey"].ToString();
            }
            if (HttpContext.Session["UserCenterWeixinChangePassWord"] != null && !string.IsNullOrEmpty(prikey))
            {
                // The session map links each property name to the random name its field was posted
                // under; the Dictionary indexer throws KeyNotFoundException if "NewPassword" or
                // "ConfirmNewPassword" is not a key.
                var forms = (Dictionary<string, string>)HttpContext.Session["UserCenterWeixinChangePassWord"];

                #region 处理新密码
                string newPwd = Request.Get(forms["NewPassword"]);
                // An empty or missing posted value leaves the bound NewPassword untouched instead
                // of overwriting it.
                if (!string.IsNullOrEmpty(newPwd))
                {
                    changePasswordUsingAuthenticationViewModel.NewPassword = RsaHelper.DecryptRSA(newPwd, prikey);
                }
                #endregion

                #region 处理确认密码
                string confirmNewPwd = Request.Get(forms["ConfirmNewPassword"]);
                if (!string.IsNullOrEmpty(confirmNewPwd))
                {
                    changePasswordUsingAuthenticationViewModel.ConfirmNewPassword = RsaHelper.DecryptRSA(confirmNewPwd, prikey);
                }
                #endregion
            }
            return changePasswordUsingAuthenticationViewModel;
        }

        /// <summary>
        /// 处理设置密码
        /// </summary>
        private SetPasswordViewModel HandleUserSetChangePassWord(SetPasswordViewModel setPasswordViewModel)
        {
            // Same steps as the WeChat change-password helper, but the name map comes from the
            // "UserCenterSetPassWord" session entry; without it or the key nothing is decrypted.
            string prikey = string.Empty;
            if (HttpContext.Session["RsaEncrypt_PrivateKey"] != null)
            {
                prikey = HttpContext.Session["RsaEncrypt_PrivateKey"].ToString();
            }
            if (HttpContext.Session["UserCenterSetPassWord"] != null && !string.IsNullOrEmpty(prikey))
            {
                var forms = (Dictionary<string, string>)HttpContext.Session["UserCenterSetPassWord"];

                #region 处理新密码
                string newPwd = Request.Get(forms["NewPassword"]);
                if (!string.IsNullOrEmpty(newPwd))
                {
                    setPasswordViewModel.NewPassword = RsaHelper.DecryptRSA(newPwd, prikey);
                }
                #endregion

                #region 处理确认密码
                string confirmNewPwd = Request.Get(forms["ConfirmNewPassword"]);
                if (!string.IsNullOrEmpty(confirmNewPwd))
                {
                    setPasswordViewModel.ConfirmNewPassword = RsaHelper.DecryptRSA(confirmNewPwd, prikey);
                }
                #endregion
            }
            return setPasswordViewModel;
        }

        /// <summary>
        /// Generic form of the per-form helpers: it decrypts every property found in the map that
        /// EncryptHandleModel stored under the type's name, so EncryptHandleModel must have run for
        /// the same type earlier in this session. A string model is treated as one ciphertext and
        /// returned decrypted.
        /// </summary>
        private T DecryptionHandleModel<T>(T model)
            where T : class
        {
            var prikey = HttpContext.Session["RsaEncrypt_PrivateKey"]?.ToString();
            if (string.IsNullOrEmpty(prikey))
                return model;

            var modelType = typeof(T);
            if (modelType == typeof(string))
                return RsaHelper.DecryptRSA(model.ToString(), prikey) as T;

            //获取当前的ViewModel中每个属性的随机名称
            var infoDictionary = HttpContext.Session[modelType.Name] as Dictionary<string, string>;
            // No map in session means no form was prepared for this type, so the model is returned
            // unchanged.
            if (infoDictionary == null)
                return model;

            //排除掉在对应的ViewModel中声明了[NotDecodeAttribute]的字段
            var properties = modelType.GetProperties()
                .Where(p => infoDictionary.ContainsKey(p.Name.ToLower()) && !p.IsDefined(typeof(NotDecodeAttribute), false));
            foreach (var p in properties)
            {
                //通过本次加密的属性与名称对应关系信息获取当前属性的加密值
                var encrypetString = Request.Get(infoDictionary[p.Name.ToLower()]);
                var resultstring = RsaHelper.DecryptRSA(encrypetString, prikey);

                // An empty decryption result leaves the property as bound.
                if (!string.IsNullOrEmpty(resultstring))
                {
                    object value = null;
                    // Enum properties go through Enum.Parse, which accepts a member name or its
                    // numeric text; other types use Convert.ChangeType, so a decrypted "18"
                    // becomes the int 18 for an int property. Text that cannot be converted
                    // throws, and nothing here catches it.
                    if (p.PropertyType.IsEnum)
                    {
                        value = Enum.Parse(p.PropertyType, resultstring);
                    }
                    else
                    {
                        value = Convert.ChangeType(resultstring, p.PropertyType);
                    }
                    p.SetValue(model, value);
                }
            }
            return model;
        }

        /// <summary>
        /// Builds or reuses the map from lower-cased property name to random field name for a view
        /// model type; the form names its encrypted inputs with it and DecryptionHandleModel reads
        /// it back on post. Value types and string get an empty map that is not stored.
        /// </summary>
        private Dictionary<string, string> EncryptHandleModel(Type viewModelType)
        {
            Dictionary<string, string> infoDictionary;
            if (viewModelType.IsValueType || viewModelType == typeof(string))
                return new Dictionary<string, string>();
            //如果Session中已经存在随机名称信息 则将Session信息返回
            if (HttpContext.Session[viewModelType.Name] != null)
                return HttpContext.Session[viewModelType.Name] as Dictionary<string, string>;
            // Reached only on first use of this type in the session; a stored map is returned
            // above, so the random names stay the same between rendering a form and posting it.
            infoDictionary = new Dictionary<string, string>();
            //排除掉在对应的ViewModel中声明了[NotDecodeAttribute]的字段
            var properties = viewModelType.GetProperties().Where(p => !p.IsDefined(typeof(NotDecodeAttribute), false));
            //生成随机名字
            foreach (var p in properties)
            {
                // Keys are lower-cased so DecryptionHandleModel can find them with
                // p.Name.ToLower().
                infoDictionary.Add(p.Name.ToLower(), RsaHelper.GetRandomName());
            }
            //将生成的随机名字放入session用于解密时进行使用
            HttpContext.Session[viewModelType.Name] = infoDictionary;
            return infoDictionary;
        }

        /// <summary>
        /// 检查密码
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool CheckPassword(int userId, string password)
        {
            // False when no account has this id; otherwise the service decides whether the
            // password matches.
            var user = new AccountService().FindById(userId);
            return user != null && new AccountService().CheckPassword(user, password);
        }

        /// <summary>
        /// 发送邮箱验证
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool SendEmail(User user, string password)
        {
            // Returns false when saving the address fails, when sending fails, or when anything
            // throws (the exception goes to the file log); no mail is built or sent unless the
            // address was saved first.
            try
            {
                //先将邮箱地址存入数据库
                if (new AccountService().SetEmail(user.Id, user.Email).Succeeded)
                {
                    string body = GetBody(user, password);
                    string subject = GetSubject(user.UserName);
                    if (!new AccountService().SendEmail(user.Email, subject, body))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.AddFileLog(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取邮件内容
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private string GetBody(User user, string password)
        {
            //生成Email验证码
            string code = new AccountService().GenerateEmailConfirmationToken(user.Id);
            // Builds an absolute link from the request scheme, "://", the request host and port,
            // and the EmailConfirmation action path carrying code and userId as route values.
            string callbackUrl = Request.GetScheme() + Uri.SchemeDelimiter + Request.Url.Authority + Url.Action("EmailConfirmation", new { code, userId = user.Id });

            // The configured template gets {UserName} and {Password} replaced with the plain
            // values, and the link is appended after the whole template rather than placed at a
            // marker.
            return BaseConfig<UserManageConfig>.Instance.EmailContent.Replace("{UserName}", user.UserName).Replace("{Password}", password) + callbackUrl;
        }

        private string GetSubject(string userName)
        {
            // Reads the name of the current site's record; for user name "user1" and site "MySite"
            // the subject is "user1，请确认你的 MySite 账号".
            string siteName = new Common.Admin.BusinessLogic.SiteLogic().GetEntity(s => s.SiteId == SiteContext.Current.SiteId).SiteName;
            return userName + "，请确认你的 " + siteName + " 账号";
        }

        /// <summary>
        /// 检查帐号是否正常
        /// </summary>
        private bool CheckUser(LoginViewModel loginViewModel, ref string msg)
        {
            // Phone-password logins look the account up by phone number, all other login ways by
            // user name; the result may be null and is only tested after the lock checks.
            var accountService = new AccountService();

            //通过登录方式查询身份认证信息
            User user = loginViewModel.LoginWayType == LoginWayType.PhonePasswordLogin ? accountService.GetEntity(x => x.PhoneNumber == loginViewModel.PhoneNumber) : accountService.FindByName(loginViewModel.UserName);

            //处理解锁用户，如果当前账户已被解锁 则将当前登录错误次数清零
            UnLockUser(user);
            //登录账户状态检查 如果状态异常 返回消息
            if (!CheckUserLockStatus(user, ref msg))
            {
                // UnLockUser runs first so an expired lock is lifted before the status is judged;
                // a null user passes the status check and is caught by the null test below.
                return false;
            }

            //身份认证信息为空 或 账户密码验证失败
            if (user == null || accountService.Find(user.UserName, loginViewModel.Password) == null)
            {
                //返回登录错误消息
                if (string.IsNullOrWhiteSpace(loginViewModel.UserName))
                {
                    // A blank UserName is taken as a phone login, so the message names the phone
                    // number; the failure counter is not raised in this method.
                    msg = "手机号码或用户密码不正确，请重新输入。";
                }
                else
                {
                    msg = "用户登录名称或用户密码不正确，请重新输入。";
                }
                return false;
            }

            // The submitted name is replaced with the account's stored name, which fills it in for
            // phone logins where UserName was empty, so code reading the model afterwards sees the
            // account name.
            loginViewModel.UserName = user.UserName;
            return SignSuccessExecuted(user, loginViewModel.Password);
        }

        /// <summary>
        /// Overload for callers that have already verified the credentials: it does the unlock and
        /// lock-status steps but checks no password before signing in.
        /// </summary>
        private bool CheckUser(User user, string password, ref string msg)
        {
            //处理解锁用户，如果当前账户已被解锁 则将当前登录错误次数清零
            UnLockUser(user);
            //登录账户状态检查 如果状态异常 返回消息
            if (!CheckUserLockStatus(user, ref msg))
            {
                return false;
            }

            return SignSuccessExecuted(user, password);
        }

        /// <summary>
        /// Raises the failure count only for accounts in Normal status; missing, banned or already
        /// locked accounts are left alone and msg keeps the value passed in. A threshold of 0 or
        /// less turns locking off.
        /// </summary>
        private void SignFailExecuted(User user, ref string msg, bool signOutCurrentUser = true)
        {
            if (user != null && user.Status == UserStatus.Normal)
            {
                var accountService = new AccountService();
                accountService.AddAccessFailedCount(user);
                // Example: threshold 5 and user.AccessFailedCount read as 5 after
                // AddAccessFailedCount, so the account is locked; with UserLockoutDuration 30 the
                // message ends "请在30分钟之后重试。", with 0 the retry hint is left out.
                if (BaseConfig<UserManageConfig>.Instance.UserLockoutThreshold > 0 && user.AccessFailedCount >= BaseConfig<UserManageConfig>.Instance.UserLockoutThreshold)
                {
                    if (signOutCurrentUser)
                    {
                        AuthenticationManager.SignOut();
                    }
                    accountService.LockUser(user);
                    msg = "当前账号登录错误过多，已被锁定。" + (BaseConfig<UserManageConfig>.Instance.UserLockoutDuration > 0 ? string.Format("请在{0}分钟之后重试。",
                        BaseConfig<UserManageConfig>.Instance.UserLockoutDuration) : string.Empty);
                }
            }
        }

        private bool SignSuccessExecuted(User user, string passWord)
        {
            // Signs in first, then records the login with the client IP, then clears failure and
            // lock data; every path that does not throw returns true.
            var accountService = new AccountService();
            //登录成功
            accountService.SignIn(user, false, passWord);
            //增加登录次数
            accountService.AddLoginTimes(user, IPHelper.GetClientIP());
            //成功后 清除错误信息
            accountService.ClearUserLock(user);
            return true;
        }

        /// <summary>
        /// 验证注册信息
        /// </summary>
        /// <param name="registerModel"></param>
        /// <param name="ip"></param>
        /// <param name="sessionId"></param>
        /// <param name="msg"></param>
        /// <param name="isVerifyPwd"></param>
        /// <returns></returns>
        private bool CheckRegister(RegisterViewModel registerModel, string ip, string sessionId, ref string msg, bool isVerifyPwd = true)
        {
            // Checks run in a fixed order and the first failure sets msg and returns false. A
            // duplicate user name, nickname, phone or email also adds a UserRegisterFailed entry
            // to the request history; forbidden names, weak passwords and failed codes do not.
            var accountService = new AccountService();
            if (accountService.FindByName(registerModel.UserName) != null)
            {
                msg = "该用户名已存在，请重新输入。";
                UserRequestRecorder.AddLockActionHistory(RequestType.UserRegisterFailed);
                return false;
            }


            if (accountService.CheckForbidUserName(registerModel.UserName))
            {
                msg = "该会员用户名禁止注册。";
                return false;
            }
            if (accountService.CheckForbidUserNickName(registerModel.NickName))
            {
                msg = "该会员昵称禁止注册。";
                return false;
            }


            if (accountService.GetIsExistNickName(registerModel.NickName))
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.UserRegisterFailed);
                msg = "该会员昵称已被注册，请重新输入。";
                return false;
            }

            if (accountService.Exists(u => u.PhoneNumber == registerModel.PhoneNumber))
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.UserRegisterFailed);
                msg = "该手机号码已被注册，请重新输入。";
                return false;
            }

            if (accountService.Exists(u => u.Email == registerModel.Email))
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.UserRegisterFailed);
                msg = "该邮箱已被注册，请重新输入。";
                return false;
            }

            // IsStrongPassword runs before isVerifyPwd is tested and may write its reason into
            // msg, which is then appended after the prefix; with isVerifyPwd false a weak password
            // does not fail here.
            if (!accountService.IsStrongPassword(registerModel.Password, ref msg) && isVerifyPwd)
            {
                msg = "密码强度不够,请重新输入。" + msg;
                return false;
            }

            // Each code check runs only when its config switch is on; the code is trimmed, a null
            // code stays null, and validation uses the "UserManage" key and the configured expiry
            // time.
            if (BaseConfig<UserManageConfig>.Instance.EnablePhoneMessageValidate && !
                GlobalProvider.PhoneMessageValidateProvider.Validate(registerModel.PhoneNumber, registerModel.PhoneMessageValidateCode?.Trim(), "UserManage", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime))
            {
                msg = "短信验证码验证失败，请重新验证。";
                return false;
            }
            if (BaseConfig<UserManageConfig>.Instance.EnableEmailVerification && !
                GlobalProvider.EmailMessageValidateProvider.Validate(registerModel.Email, registerModel.EmailMessageValidateCode?.Trim(), "UserManage", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime))
            {
                msg = "邮箱验证码验证失败，请重新验证。";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 登录错误写入日志
        /// </summary>
        /// <param name="title"></param>
        /// <param name="msg"></param>
        /// <param name="loginViewModel"></param>
        private void LogLoginMessage(string title, string msg, LoginViewModel loginViewModel)
        {
            var log = Logger.CreateLog();
            log.LogType = LogType.User;
            log.Title = title;
            // msg is serialized as JSON, so Details holds a quoted JSON string rather than raw
            // text.
            log.Details = JsonConvert.SerializeObject(msg);
            // The submitted name and phone are stored first and kept when no account matches.
            log.UserName = loginViewModel.UserName;
            log.PhoneNumber = loginViewModel.PhoneNumber;
            //如果用户名存在 通过用户名查询一次
            if (!string.IsNullOrEmpty(loginViewModel.UserName))
            {
                //查询用户的完整信息 防止登录时邮箱或手机号与用户名顺序错误导致记录用户名为账户名
                var user = UserManager.Users.FirstOrDefault(x => x.UserName == loginViewModel.UserName);
                // A match by user name replaces name, phone and email with the account's stored
                // values; the phone lookup below is tried only when no user name was given.
                if (user != null)
                {
                    log.UserName = user.UserName;
                    log.PhoneNumber = user.PhoneNumber;
                    log.Email = user.Email;
                }
            }
            //当用户名为空时 尝试通过手机号码查询信息
            else if (!string.IsNullOrEmpty(loginViewModel.PhoneNumber))
            {
                // Email is filled in only when an account is found, by either lookup.
                var user = UserManager.Users.FirstOrDefault(x => x.PhoneNumber == loginViewModel.PhoneNumber);
                if (user != null)
                {
                    log.UserName = user.UserName;
                    log.PhoneNumber = user.PhoneNumber;
                    log.Email = user.Email;
                }
            }
            Logger.AddLog(log);
        }

        /// <summary>
        /// 注册错误日志
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="userName"></param>
        private void LogRegisterError(string msg, string userName = null)
        {
            Logger.AddLog(LogType.User, "注册失败", msg, userName);
        }

        /// <summary>
        /// Counts a failed login against the account with this user name and returns msg, replaced
        /// by the lockout message only when this failure locks the account; an empty name or
        /// unknown account returns msg unchanged.
        /// </summary>
        private string AddLoginFailedTime(string userName, string msg = null, bool signOutCurrentUser = true)
        {
            string rmsg = msg;
            if (!string.IsNullOrEmpty(userName))
            {
                var user = new AccountService().GetEntity(pi => pi.UserName == userName);
                SignFailExecuted(user, ref rmsg, signOutCurrentUser);
            }
            return rmsg;
        }

        /// <summary>
        /// Same as AddLoginFailedTime but finds the account by phone number and always signs the
        /// current user out on lockout.
        /// </summary>
        private string AddPhoneLoginFailedTime(string phoneNumber, string msg = null)
        {
            string rmsg = msg;
            //处理错误登录计数相关信息
            if (!string.IsNullOrEmpty(phoneNumber))
            {
                //处理错误登录计数相关信息
                var user = new AccountService().GetEntity(pi => pi.PhoneNumber == phoneNumber);
                SignFailExecuted(user, ref rmsg, true);
            }
            return rmsg;
        }

        /// <summary>
        /// Same as the phone variant but finds the account by email address.
        /// </summary>
        private string AddEmailLoginFailedTime(string emailAddress, string msg = null)
        {
            string rmsg = msg;
            //处理错误登录计数相关信息
            if (!string.IsNullOrEmpty(emailAddress))
            {
                //处理错误登录计数相关信息
                var user = new AccountService().GetEntity(pi => pi.Email == emailAddress);
                SignFailExecuted(user, ref rmsg, true);
            }
            return rmsg;
        }


        /// <summary>
        /// 检查用户登录状态
        /// </summary>
        /// <param name="user"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool CheckUserLockStatus(User user, ref string msg)
        {
            // A null user passes, so callers must still handle a missing account. Because && binds
            // tighter than ||, the first test is BanLogin, or Locked with lockout disabled, and
            // both get the contact-the-administrator message.
            if (user != null)
            {
                //禁止登录，或管理员锁定（登录失败过多的锁定才允许锁定时间，见 AccountService.LockUser）
                if (user.Status == UserStatus.BanLogin || !user.LockoutEnabled && user.Status == UserStatus.Locked)
                {
                    msg = "账号已被锁定，请联系网站管理员。";
                    return false;
                }

                //临时锁定
                if (user.LockoutEnabled && user.Status == UserStatus.Locked)
                {
                    // Locked with lockout enabled is the timed lock that UnLockUser lifts once its
                    // duration has passed.
                    msg = "账号已被临时锁定，请稍后登录或联系网站管理员。";
                    return false;
                }

                //站点锁定
                if (new UserSiteRelationService().GetAll().Any(r => r.UserId == user.Id && r.SiteId == SiteContext.Current.SiteId && r.Locked))
                {
                    // Login is also refused when this user's relation to the current site is
                    // marked Locked, even if the account itself is in good standing.
                    msg = "对不起，此帐号在本站点已经被管理员锁定，请联系管理员解锁。";
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two independent steps that can both run in one call. Example: with
        /// ResetUserLockoutDuration 10 and a last failure at time t, the failure data is reset from
        /// t plus 10 minutes; with UserLockoutDuration 30 and LockoutEndDateUtc at time e, the
        /// account is unlocked from e plus 30 minutes. The reset step only runs when
        /// UserLockoutDuration is above 0.
        /// </summary>
        private void UnLockUser(User user)
        {
            //登录账户
            var accountService = new AccountService();

            //启用了用户锁定功能 并且 最后登录失败时间不为空 并且已经过了用户锁定恢复时间  
            if (BaseConfig<UserManageConfig>.Instance.UserLockoutDuration > 0 && user != null && user.LastLoginErrorTime != null &&
                user.LastLoginErrorTime.Value.AddMinutes(BaseConfig<UserManageConfig>.Instance.ResetUserLockoutDuration) <= DateTime.Now)
            {
                accountService.ResetUserLockout(user);
            }

            //明确账户处于锁定状态  并且 账户允许锁定 并且 已经过了用户锁定恢复时间
            if (user != null && user.LockoutEndDateUtc != null && user.LockoutEnabled &&
                user.LockoutEndDateUtc.Value.AddMinutes(BaseConfig<UserManageConfig>.Instance.UserLockoutDuration) <= DateTime.Now)
            {
                accountService.UnlockUser(user);
            }
        }

        /// <summary>
        /// Logs only when a model is given but always records a UserLogin request; returnUrl passes
        /// through CheckUrlDomain before it goes into the ErrorResult.
        /// </summary>
        private ActionResult LoginFailed(string errormsg, string returnUrl = null, LoginViewModel loginViewModel = null)
        {
            if (loginViewModel != null)
            {
                LogLoginMessage("登录失败", errormsg, loginViewModel);
            }

            UserRequestRecorder.AddLockActionHistory(RequestType.UserLogin);
            returnUrl = CheckUrlDomain(returnUrl);
            return new ErrorResult(errormsg, returnUrl);
        }

        private ActionResult AjaxLoginFailed(int status, string message, LoginViewModel loginViewModel = null)
        {
            if (loginViewModel != null)
            {
                LogLoginMessage("登录失败", message, loginViewModel);
            }

            UserRequestRecorder.AddLockActionHistory(RequestType.UserLogin);
            // isExcess is taken from UserRequestRecorder after this failure has been recorded.
            return Json(new { status, isExcess = UserRequestRecorder.IsExcessByAbortedLoginIP(), message = message });
        }

        private ActionResult AjaxResult(int status, string title, string message)
        {
            Logger.AddLog(LogType.User, title, message);
            return Json(new { status, message = message }); ;
        }

        private ActionResult UserRegisterSuccess(object json)
        {
            UserRequestRecorder.AddLockActionHistory(RequestType.UserRegister);
            // Records a UserRegister request and allows GET, unlike the other JSON helpers here,
            // which keep the MVC default of refusing JSON on GET.
            return Json(json, JsonRequestBehavior.AllowGet);
        }

        private ActionResult AuthenticationFailed(object json)
        {
            UserRequestRecorder.AddLockActionHistory(RequestType.UserLogin);
            return Json(json);
        }

        private ActionResult GetPhoneValidateCode(string phoneNumber, string applyModular)
        {
            // Only null is rejected here; an empty or malformed number is passed on to the
            // provider, and its result object is returned as JSON.
            if (phoneNumber == null)
            {
                return Json(new MessageResultViewModel() { IsSuccess = false, SurplusSecond = 0, Tips = "手机号码不能为空，请重新输入。" });
            }
            return Json(GlobalProvider.PhoneMessageValidateProvider.GetValidateCodeObj(phoneNumber, applyModular, BaseConfig<UserManageConfig>.Instance.PhoneMessageValidateTemplate,
               BaseConfig<UserManageConfig>.Instance.ValidateCodeLength, "UserManage"));
        }

        private bool CurrentUserCheckEmailValidateCode(string code)
        {
            // False when nobody is signed in. The code is checked against the account's stored
            // email under the "WebSite" key, not the "UserManage" key used at registration;
            // success sets the identity flag.
            var currentUser = new AccountService().GetCurrentUser();
            if (currentUser == null)
                return false;
            //检查验证码是否正确
            var result = GlobalProvider.EmailMessageValidateProvider.Validate(currentUser.Email, code, "WebSite", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime);
            if (result)
            {
                //验证通过后将当前用户标记为验证通过
                SetIdentityAuthentication("");
            }
            return result;
        }

        /// <summary>
        /// 设置用户唯一ID后，可以在其他人员允许的范围进行操作（不改变当前账户登录状态）
        /// </summary>
        /// <param name="sessionId"></param>
        private void SetIdentityAuthentication(string sessionId = "")
        {
            var user = new AccountService().GetCurrentUser();
            if (user != null)
            {
                #region 缓存 记录已经完成账户绑定 Key :账户名称 value:GUID

                // The flag is cached as true for 20 minutes under a key built from the user name
                // and sessionId; with no signed-in user nothing is cached.
                string key = GetIdentityAuthenticationCacheKey(user.UserName, sessionId);
                PowerCache.Set(key, () =>
                {
                    return true;
                }, expiredMinutes: 20);

                #endregion 缓存 记录已经完成账户绑定 Key :账户名称 value:GUID
            }
        }

        /// <summary>
        /// 验证发到当前会员手机的验证码，通过后把当前会员标记为身份已验证
        /// </summary>
        private bool CurrentUserCheckPhoneValidateCode(string code)
        {
            var currentUser = new AccountService().GetCurrentUser();
            if (currentUser == null)
                return false;
            // Uses the phone number stored on the account, not one taken from the request.
            var result = GlobalProvider.PhoneMessageValidateProvider.Validate(currentUser.PhoneNumber, code, "WebSite", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime);
            if (result)
            {
                SetIdentityAuthentication("");
            }
            return result;
        }

        /// <summary>
        /// 会员加入站点（targetSiteId 小于 1 时为当前站点）：建立会员与站点的关系，并加入站点的默认会员组
        /// </summary>
        private void UserRelation(User user, int targetSiteId = 0)
        {
            // Example: targetSiteId 0 joins the current site, while 3 joins site 3.
            new AccountService().AddDefaultUserGroupId(user, targetSiteId < 1 ? SiteContext.Current.SiteId : targetSiteId);
        }

        /// <summary>
        /// 处理注册页以随机名称提交的加密字段（会员名、密码、确认密码）
        /// </summary>
        private RegisterViewModel HandleRegisterModel(RegisterViewModel registerViewModel)
        {
            // Same pattern as the other form helpers, but these map keys are lower case
            // ("username", "password", "confirmpassword"), and a missing key makes the indexer
            // throw.
            string prikey = HttpContext.Session["RsaEncrypt_PrivateKey"]?.ToString();
            if (HttpContext.Session["Register_InfoDictionary"] != null && !string.IsNullOrEmpty(prikey))
            {
                var forms = (Dictionary<string, string>)HttpContext.Session["Register_InfoDictionary"];
                string userName = Request.Get(forms["username"]);
                if (!string.IsNullOrEmpty(userName))
                {
                    registerViewModel.UserName = RsaHelper.DecryptRSA(userName, prikey);
                }
                string password = Request.Get(forms["password"]);
                if (!string.IsNullOrEmpty(password))
                {
                    registerViewModel.Password = RsaHelper.DecryptRSA(password, prikey);
                }
                string confirmPassword = Request.Get(forms["confirmpassword"]);
                if (!string.IsNullOrEmpty(confirmPassword))
                {
                    registerViewModel.ConfirmPassword = RsaHelper.DecryptRSA(confirmPassword, prikey);
                }
            }
            return registerViewModel;
        }

        /// <summary>
        /// 处理修改密码页以随机名称提交的加密字段（原密码、新密码、确认新密码）
        /// </summary>
        private ChangePasswordViewModel HandleUserCenterChangePassWord(ChangePasswordViewModel changePasswordViewModel)
        {
            // Decrypts the current password as well as the new pair from the
            // "UserCenterChangePassWord" map; each field is set only when its posted value is
            // non-empty.
            string prikey = HttpContext.Session["RsaEncrypt_PrivateKey"]?.ToString();
            if (HttpContext.Session["UserCenterChangePassWord"] != null && !string.IsNullOrEmpty(prikey))
            {
                var forms = (Dictionary<string, string>)HttpContext.Session["UserCenterChangePassWord"];
                string password = Request.Get(forms["Password"]);
                if (!string.IsNullOrEmpty(password))
                {
                    changePasswordViewModel.Password = RsaHelper.DecryptRSA(password, prikey);
                }
                string newPwd = Request.Get(forms["NewPassword"]);
                if (!string.IsNullOrEmpty(newPwd))
                {
                    changePasswordViewModel.NewPassword = RsaHelper.DecryptRSA(newPwd, prikey);
                }
                string confirmNewPwd = Request.Get(forms["ConfirmNewPassword"]);
                if (!string.IsNullOrEmpty(confirmNewPwd))
                {
                    changePasswordViewModel.ConfirmNewPassword = RsaHelper.DecryptRSA(confirmNewPwd, prikey);
                }
            }
            return changePasswordViewModel;
        }

        /// <summary>
        /// 处理手机修改密码页以随机名称提交的加密字段（短信验证码、新密码、确认新密码）
        /// </summary>
        private PhoneChangePasswordViewModel HandleUserPhoneChangePassword(PhoneChangePasswordViewModel phoneChangePasswordViewModel)
        {
            string prikey = HttpContext.Session["RsaEncrypt_PrivateKey"]?.ToString();
            if (HttpContext.Session["UserCenterPhoneChangePassWord"] != null && !string.IsNullOrEmpty(prikey))
            {
                var forms = (Dictionary<string, string>)HttpContext.Session["UserCenterPhoneChangePassWord"];
                // The map key "PhoneVerificationCode" fills the model's PhoneMessageValidateCode
                // property, so here the map key and the property name differ.
                string code = Request.Get(forms["PhoneVerificationCode"]);
                if (!string.IsNullOrEmpty(code))
                {
                    phoneChangePasswordViewModel.PhoneMessageValidateCode = RsaHelper.DecryptRSA(code, prikey);
                }
                string newPwd = Request.Get(forms["NewPassword"]);
                if (!string.IsNullOrEmpty(newPwd))
                {
                    phoneChangePasswordViewModel.NewPassword = RsaHelper.DecryptRSA(newPwd, prikey);
                }
                string confirmNewPwd = Request.Get(forms["ConfirmNewPassword"]);
                if (!string.IsNullOrEmpty(confirmNewPwd))
                {
                    phoneChangePasswordViewModel.ConfirmNewPassword = RsaHelper.DecryptRSA(confirmNewPwd, prikey);
                }
            }
            return phoneChangePasswordViewModel;
        }
    }
}
