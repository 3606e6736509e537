/*
 * Handles front-end sign-in for the UserManage area. It renders the login page and accepts four
 * kinds of login: username and password, phone and password, phone plus SMS code, and WeChat scan,
 * with AJAX variants returning JSON. Each POST path follows the same order: restrict returnUrl
 * with CheckUrlDomain, require the session key "LoginViewModel", decrypt the posted model, check
 * the required fields, demand a captcha once the client IP has passed the aborted-login threshold,
 * then run CheckUser. Failures are counted through AddLoginFailedTime or AddPhoneLoginFailedTime
 * and answered by LoginFailed or AjaxLoginFailed. The SMS-code and WeChat paths auto-register
 * unknown users after a registration lock check, then sign them in and call UserRelation.
 */
using AutoMapper;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.ViewModels;
using Senparc.Weixin.MP.AdvancedAPIs.OAuth;
using System;
using System.Data.Entity.Validation;
using System.Web;
using System.Web.Mvc;
using System.Web.WebPages;

namespace DradeZo.Modules.UserManage.Controllers
{
    /// <summary>
    /// 账户相关操作
    /// </summary>
    [Area("UserManage")]
    public partial class AccountController : FrontController
    {
        /// <summary>
        /// Resolved from the current request's OWIN context on every access instead of being stored
        /// on the controller, so it always belongs to the request being served.
        /// </summary>
        public UserManager UserManager
        {
            get { return HttpContext.GetOwinContext().GetUserManager<UserManager>(); }
        }

        /// <summary>
        /// Taken from the current request's OWIN context each time it is read, like UserManager.
        /// </summary>
        private IAuthenticationManager AuthenticationManager
        {
            get { return HttpContext.GetOwinContext().Authentication; }
        }

        #region 登录

        /// <summary>
        /// 登陆界面
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Login(string returnUrl)
        {
            //需要判断登录URL是不是属于当前域名下的，防止跨域攻击
            returnUrl = CheckUrlDomain(returnUrl);
            // The page gets this dictionary built from the LoginViewModel type, and each POST
            // action passes the submitted model through DecryptionHandleModel, so a login form is
            // expected to come from this page.
            ViewBag.InfoDictionary = EncryptHandleModel(typeof(LoginViewModel));
            ViewBag.ReturnUrl = returnUrl;
            // The captcha is shown only when the client IP has passed the aborted-login threshold.
            // The POST actions test the same condition, so the visible field and the server check
            // agree.
            ViewBag.IsValCodeVisible = UserRequestRecorder.IsExcessByAbortedLoginIP();
            // LoginWay is a flags value, and the bitwise AND tests a single bit. For example, a
            // LoginWay holding both PasswordLogin and PhonePasswordLogin makes both tests
            // non-zero. Phone login also needs SMS validation to be switched on.
            ViewBag.IsShowPhoneLogin =
                (UserManageConfig.Instance.LoginWay & LoginWayType.PhonePasswordLogin) > 0 &&
                UserManageConfig.Instance.EnablePhoneMessageValidate;
            ViewBag.IsShowPasswordLogin = ((UserManageConfig.Instance.LoginWay & LoginWayType.PasswordLogin) > 0);
            // Per-site settings are looked up by the current SiteId. The result may be null when
            // the site has no row.
            var siteUserConfig = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            string loginViewPath;
            // A non-empty site-specific view path wins. With no row or an empty path, the global
            // configured path is used.
            if (!string.IsNullOrEmpty(siteUserConfig?.LoginViewPath))
                loginViewPath = siteUserConfig?.LoginViewPath;
            else
                loginViewPath = UserManageConfig.Instance.LoginViewPath;
            // Renders a fresh, empty model with the chosen template path and two true flags passed
            // to TemplateView.
            return TemplateView(loginViewPath, new LoginViewModel(), true, true);
        }



        /// <summary>
        /// 登陆
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken, CheckLock(RequestType.Login)]
        public ActionResult Login(LoginViewModel loginViewModel, string returnUrl)
        {
            //需要判断登录URL是不是属于当前域名下的，防止跨域攻击
            returnUrl = CheckUrlDomain(returnUrl);
            // URL of the GET login page with returnUrl preserved. Every failure below sends the
            // user back here.
            var currentAction = Url.Action("Login", new { returnUrl });
            //判断当前用户的请求是不是用该程序产生的。
            if (HttpContext.Session["LoginViewModel"] == null)
            {
                // Without the session key the form is rejected before decryption, and the attempt
                // is not counted as a failed login.
                return LoginFailed("登录界面打开太久，请重新关闭打开。", currentAction, loginViewModel);
            }

            #region 对提交过来的数据格式检查处理

            // Decryption replaces the posted model with its decrypted form. Any exception is
            // treated as a bad credential rather than a server error.
            try
            {
                loginViewModel = DecryptionHandleModel<LoginViewModel>(loginViewModel);
            }
            catch
            {
                // A submission that cannot be decrypted is still counted against the posted
                // UserName. Malformed posts therefore raise the failure tally just as wrong
                // passwords do.
                var message = AddLoginFailedTime(loginViewModel.UserName, "账号或密码输入有误，请重新输入。", true);
                return LoginFailed(message, currentAction, loginViewModel);
            }
            // The required fields depend on LoginWayType. A value that is neither password type
            // skips both checks and goes straight to CheckUser.
            if (loginViewModel.LoginWayType == LoginWayType.PasswordLogin)
            {
                if (string.IsNullOrEmpty(loginViewModel.UserName) ||
                    string.IsNullOrEmpty(loginViewModel.Password))
                {
                    return LoginFailed("帐号或密码不能为空，请重新输入。", currentAction, loginViewModel);
                }
            }
            if (loginViewModel.LoginWayType == LoginWayType.PhonePasswordLogin)
            {
                if (string.IsNullOrEmpty(loginViewModel.PhoneNumber) ||
                    string.IsNullOrEmpty(loginViewModel.Password))
                {
                    return LoginFailed("手机号码或密码不能为空，请重新输入。", currentAction, loginViewModel);
                }
            }
            //检查验证码
            if (UserRequestRecorder.IsExcessByAbortedLoginIP() && !CaptchaHelper.Validate(HttpContext, loginViewModel.ValidateCode?.Trim()))
            {
                // A captcha mismatch ends the request without adding to the failure count.
                return LoginFailed("输入的验证码和系统产生的不一致，请重新输入。", currentAction, loginViewModel);
            }

            #endregion
            // CheckUser fills this through ref when it rejects the user. On success it stays empty
            // and is passed to the success log.
            var failureMessage = string.Empty;
            if (!CheckUser(loginViewModel, ref failureMessage))
            {
                // The failure is counted against the username for password login and against the
                // phone number otherwise. The helper returns the message to show, which may differ
                // from the one CheckUser produced.
                if (loginViewModel.LoginWayType == LoginWayType.PasswordLogin)
                {
                    failureMessage = AddLoginFailedTime(loginViewModel.UserName, failureMessage, true);
                }
                else
                {
                    failureMessage = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, failureMessage);
                }
                return LoginFailed(failureMessage, currentAction, loginViewModel);
            }
            // Reads the user held in SiteContext after CheckUser. A missing user or a weak
            // password goes to ChangePassword before any success is logged and before returnUrl is
            // used.
            if (!(SiteContext.Current.User?.IsStrongPassword == true))
            {
                return this.Redirect(Url.Action("ChangePassword", "Account"));
            }
            LogLoginMessage("登录成功", failureMessage, loginViewModel);
            // returnUrl has already passed through CheckUrlDomain. When it is empty, the user
            // lands on Account/Manage.
            if (!returnUrl.IsEmpty())
                return this.Redirect(returnUrl);
            return RedirectToAction("Manage", "Account");
        }


        /// <summary>
        /// 手机验证码一键登录
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken, CheckLock(RequestType.Login)]
        public ActionResult PhoneLogin(LoginViewModel loginViewModel, string returnUrl)
        {
            //需要判断登录URL是不是属于当前域名下的，防止跨域攻击
            returnUrl = CheckUrlDomain(returnUrl);
            // Builds the same login URL as the password action, through a UrlHelper made from the
            // request context.
            var currentAction = new UrlHelper(this.HttpContext.Request.RequestContext).Action("Login", new { returnUrl });
            // Assigned on every branch that does not return early, so the single return at the end
            // always has a value.
            ActionResult result;
            //判断当前用户的请求是不是用该程序产生的。
            if (HttpContext.Session["LoginViewModel"] == null)
            {
                result = LoginFailed("登录界面打开太久，请重新关闭打开。", currentAction, loginViewModel);
            }
            else
            {
                #region 对提交过来的数据格式检查处理

                try
                {
                    loginViewModel = DecryptionHandleModel<LoginViewModel>(loginViewModel);
                }
                catch
                {
                    // For the SMS-code login a decryption failure is counted against the phone
                    // number, not the username.
                    var message = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, "账号或手机号码或验证码输入有误，请重新输入。");
                    return LoginFailed(message, currentAction, loginViewModel);
                }

                // Both the phone number and the SMS code are required. An empty value fails
                // without being counted.
                if (string.IsNullOrEmpty(loginViewModel.PhoneNumber) || string.IsNullOrEmpty(loginViewModel.PhoneMessageValidateCode))
                {
                    result = LoginFailed("手机号码或短信验证码不能为空，请重新输入。", currentAction, loginViewModel);
                }
                else if (!GlobalProvider.PhoneMessageValidateProvider.Validate(loginViewModel.PhoneNumber, loginViewModel.PhoneMessageValidateCode?.Trim(), "UserLogin", UserManageConfig.Instance.ValidateCodeExpiredTime))
                {
                    // Only a wrong or expired SMS code, checked under the "UserLogin" purpose with
                    // the configured expiry, is counted as a failed phone login.
                    var message = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, "输入的短信验证码不正确，请重新输入。");
                    result = LoginFailed(message, currentAction, loginViewModel);
                }
                else
                {
                    var service = new AccountService();
                    // An exact phone-number match decides between the existing-user branch and
                    // auto-registration.
                    var user = service.GetEntity(u => u.PhoneNumber == loginViewModel.PhoneNumber);
                    if (user == null)
                    {
                        // An unknown phone number means registration. The registration lock is
                        // checked first, and a lock message returns an ErrorResult instead of the
                        // login page.
                        var checkLockMessage = Logger.CheckLockState(RequestType.Reg);
                        if (!string.IsNullOrEmpty(checkLockMessage))
                        {
                            return new ErrorResult(checkLockMessage);
                        }
                        var registerMessage = string.Empty;
                        // Returns null and fills registerMessage when registration fails. That
                        // message is shown on the login page.
                        user = service.AutoRegistration(loginViewModel.PhoneNumber, ref registerMessage);
                        if (user == null)
                        {
                            return LoginFailed(registerMessage, currentAction, loginViewModel);
                        }
                        // Recorded in the lock history only after a successful registration, so
                        // failed registrations do not count toward the registration lock.
                        UserRequestRecorder.AddLockActionHistory(RequestType.Reg);
                        //设置游客身份验证信息。
                        service.SignIn(user, true);
                        // Runs after SignIn, so the new user is signed in before UserRelation is
                        // called.
                        UserRelation(user);
                    }
                    else
                    {
                        var failureMessage = string.Empty;
                        // An existing user is checked with whatever Password the model carries. A
                        // rejection is counted against the phone number.
                        if (!CheckUser(user, loginViewModel.Password, ref failureMessage))
                        {
                            failureMessage = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, failureMessage);
                            return LoginFailed(failureMessage, currentAction, loginViewModel);
                        }
                    }

                    // Success is logged the same way for new and existing users.
                    LogLoginMessage("登录成功", string.Empty, loginViewModel);
                    if (!returnUrl.IsEmpty())
                        result = this.Redirect(returnUrl);
                    else
                        result = RedirectToAction("Manage", "Account");
                }

                #endregion
            }
            return result;
        }


        /// <summary>
        /// 微信扫码登录
        /// </summary>
        /// <param name="code"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        [HttpGet, CheckLock(RequestType.Login)]
        public ActionResult WeixinLogin(int targetsiteId, string code, string state)
        {
            // Values below 1 fall back to the current site. For example, 0 makes the final
            // redirect go to this site's own URL.
            if (targetsiteId < 1) { targetsiteId = SiteContext.Current.SiteId; }
            // The result is read by key. A non-empty "error" entry means the code and state check
            // failed, and the request stops before any lookup.
            var result = WeixinHelper.CheckWeixinCode(code, state);
            if (!string.IsNullOrEmpty(result["error"].ToString()))
            {
                return LoginFailed(result["error"].ToString());
            }

            // The unionid is the key matched against ProviderKey in the login-binding table.
            var unionid = result["unionid"].ToString();

            var userlogin = new UserLoginLogic().GetEntity(n => n.ProviderKey == unionid);
            // Placeholder only; both branches below replace it.
            User userinfo = new User();
            //如果获取到user 登录绑定表为空表示用户未绑定微信登录过 注册新用户进行绑定登录
            if (userlogin != null)
            {
                // A binding exists, so the bound user is loaded by Id and checked without a
                // password.
                userinfo = new UserLogic().GetEntity(n => n.Id == userlogin.UserId);
                var failureMessage = string.Empty;
                if (!CheckUser(userinfo, null, ref failureMessage))
                {
                    Logger.AddLog(LogType.Default, "微信扫码登录失败", failureMessage, userinfo.UserName);
                    return LoginFailed(failureMessage);
                }
                Logger.AddLog(LogType.Default, "微信扫码登录成功", null, userinfo.UserName);
            }
            else
            {
                // With no binding, the registration lock is checked before a new account is
                // created from the WeChat data.
                var checkLockMessage = Logger.CheckLockState(RequestType.Reg);
                if (!string.IsNullOrEmpty(checkLockMessage))
                {
                    return new ErrorResult(checkLockMessage);
                }
                var registerMessage = string.Empty;
                var AccountService = new AccountService();
                // This overload takes the whole WeChat result instead of a phone number.
                userinfo = AccountService.AutoRegistration(result, ref registerMessage);
                if (userinfo == null)
                {
                    Logger.AddLog(LogType.Default, "微信扫码注册失败", registerMessage, unionid);
                    return LoginFailed(registerMessage);
                }
                UserRequestRecorder.AddLockActionHistory(RequestType.Reg);
                //设置游客身份验证信息。
                AccountService.SignIn(userinfo, true);
                // The relation is made for targetsiteId, not for the current site as in the phone
                // paths.
                UserRelation(userinfo, targetsiteId);
                var newlogin = new UserLoginLogic();
                // The binding is stored after sign-in with the unionid and nickname. A later scan
                // with the same unionid therefore takes the existing-user branch.
                newlogin.BingWeixinUser(result["unionid"].ToString(), userinfo.Id, "微信", result["nickname"].ToString());

                Logger.AddLog(LogType.Default, "微信扫码注册成功", null, userinfo.UserName);
            }

            // Ignores any returnUrl and always ends on the target site's account-info page, for
            // example the site URL followed by "/user/modifyaccountinfo".
            var siteUrl = SiteHelper.GetSiteUrl(targetsiteId);
            return this.Redirect(siteUrl + "/user/modifyaccountinfo");
        }

        #endregion

        #region AjaxLogin

        /// <summary>
        /// 登陆
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken, OwnReferer, CheckLock(RequestType.Login)]
        public ActionResult AjaxLogin(LoginViewModel loginViewModel)
        {
            // Read once at the start, so the IsValCodeVisible flag in every JSON reply reflects
            // the state before this attempt was counted.
            var isLoginValCode = UserRequestRecorder.IsExcessByAbortedLoginIP();
            //判断当前用户的请求是不是用该程序产生的。
            if (HttpContext.Session["LoginViewModel"] == null)
            {
                // Session and required-field problems pass 1 as the first argument to
                // AjaxLoginFailed. Captcha and credential failures pass -1.
                return AjaxLoginFailed(1, "登录界面打开太久，请重新关闭打开。", loginViewModel);
            }
            #region 对提交过来的数据格式检查处理

            try
            {
                loginViewModel = DecryptionHandleModel<LoginViewModel>(loginViewModel);
            }
            catch
            {
                var message = AddLoginFailedTime(loginViewModel.UserName, "账号或密码输入有误，请重新输入。", true);
                return AjaxLoginFailed(1, message, loginViewModel);
            }
            if (loginViewModel.LoginWayType == LoginWayType.PasswordLogin)
            {
                if (string.IsNullOrEmpty(loginViewModel.UserName) ||
                    string.IsNullOrEmpty(loginViewModel.Password))
                {
                    return AjaxLoginFailed(1, "账号或密码不能为空，请重新输入。", loginViewModel);
                }
            }
            if (loginViewModel.LoginWayType == LoginWayType.PhonePasswordLogin)
            {
                if (string.IsNullOrEmpty(loginViewModel.PhoneNumber) ||
                    string.IsNullOrEmpty(loginViewModel.Password))
                {
                    return AjaxLoginFailed(1, "手机号码或密码不能为空，请重新输入。", loginViewModel);
                }
            }
            //检查验证码
            if (isLoginValCode && !CaptchaHelper.Validate(HttpContext, loginViewModel.ValidateCode?.Trim()))
            {
                // As in the page login, a captcha mismatch is not counted as a failed attempt.
                return AjaxLoginFailed(-1, "输入的验证码和系统产生的不一致，请重新输入。", loginViewModel);
            }

            #endregion
            var failureMessage = string.Empty;
            if (!CheckUser(loginViewModel, ref failureMessage))
            {
                if (loginViewModel.LoginWayType == LoginWayType.PasswordLogin)
                {
                    failureMessage = AddLoginFailedTime(loginViewModel.UserName, failureMessage, true);
                }
                else
                {
                    failureMessage = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, failureMessage);
                }
                return AjaxLoginFailed(-1, failureMessage, loginViewModel);
            }
            // A weak password is answered with JSON where IsSuccess is false, instead of the
            // redirect used by the page login.
            if (!(SiteContext.Current.User?.IsStrongPassword == true))
            {
                // The nickname for the reply comes from a lookup by the posted UserName.
                var user = UserManager.FindByName(loginViewModel.UserName);
                return Json(new { NickName = user.NickName, OldPasswordStrength = 0, IsValCodeVisible = isLoginValCode, IsSuccess = false, Msg = "当前用户不是强密码，请先修改。" });
            }
            LogLoginMessage("登录成功", failureMessage, loginViewModel);
            {
                var user = UserManager.FindByName(loginViewModel.UserName);
                return Json(new { NickName = user.NickName, OldPasswordStrength = 0, IsValCodeVisible = isLoginValCode, IsSuccess = true, Msg = "登录成功" });
            }
        }


        /// <summary>
        /// 手机验证码一键登录
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken, OwnReferer, CheckLock(RequestType.Login)]
        public ActionResult AjaxPhoneLogin(LoginViewModel loginViewModel)
        {
            // Read before any counting, as in AjaxLogin.
            bool isLoginValCode = UserRequestRecorder.IsExcessByAbortedLoginIP();
            ActionResult result;
            //判断当前用户的请求是不是用该程序产生的。
            if (HttpContext.Session["LoginViewModel"] == null)
            {
                // Stored in result; the method has a single return at the end.
                result = AjaxLoginFailed(1, "登录界面打开太久，请重新关闭打开。", loginViewModel);
            }
            else
            {
                #region 对提交过来的数据格式检查处理

                try
                {
                    loginViewModel = DecryptionHandleModel<LoginViewModel>(loginViewModel);
                }
                catch
                {
                    // A decryption failure is counted against the phone number.
                    var message = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, "手机号码或验证码输入有误，请重新输入。");
                    return AjaxLoginFailed(1, message, loginViewModel);
                }

                // Empty input returns directly with code 1 and is not counted.
                if (string.IsNullOrEmpty(loginViewModel.PhoneNumber) || string.IsNullOrEmpty(loginViewModel.PhoneMessageValidateCode))
                {
                    return AjaxLoginFailed(1, "手机号码和验证码输入为空，请重新输入。", loginViewModel);
                }
                //检查验证码
                if (isLoginValCode && !CaptchaHelper.Validate(HttpContext, loginViewModel.ValidateCode?.Trim()))
                {
                    var message = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, "输入的验证码和系统产生的不一致，请重新输入。");
                    result = AjaxLoginFailed(-1, message, loginViewModel);
                }
                else if (!GlobalProvider.PhoneMessageValidateProvider.Validate(loginViewModel.PhoneNumber, loginViewModel.PhoneMessageValidateCode?.Trim(), "UserLogin", UserManageConfig.Instance.ValidateCodeExpiredTime))
                {
                    var message = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, "输入的短信验证码不正确，请重新输入。");
                    result = AjaxLoginFailed(-1, message, loginViewModel);
                }
                else
                {
                    var service = new AccountService();
                    var user = service.GetEntity(u => u.PhoneNumber == loginViewModel.PhoneNumber);
                    if (user == null)
                    {
                        var checkLockMessage = Logger.CheckLockState(RequestType.Reg);
                        if (!string.IsNullOrEmpty(checkLockMessage))
                        {
                            // The lock reply has its own JSON shape, with fields result, error and
                            // message, rather than the AjaxLoginFailed format.
                            return Json(new { result = "error", error = "checklock", message = checkLockMessage });
                        }

                        var registerMessage = string.Empty;
                        user = service.AutoRegistration(loginViewModel.PhoneNumber, ref registerMessage);
                        if (user == null)
                        {
                            return AjaxLoginFailed(-1, registerMessage, loginViewModel);
                        }
                        UserRequestRecorder.AddLockActionHistory(RequestType.Reg);
                        //设置游客身份验证信息。
                        service.SignIn(user, true);
                        UserRelation(user);
                    }
                    else
                    {
                        var failureMessage = string.Empty;
                        if (!CheckUser(user, loginViewModel.Password, ref failureMessage))
                        {
                            failureMessage = AddPhoneLoginFailedTime(loginViewModel.PhoneNumber, failureMessage);
                            return AjaxLoginFailed(-1, failureMessage, loginViewModel);
                        }
                    }

                    LogLoginMessage("登录成功", string.Empty, loginViewModel);
                    // The NickName comes from either the newly registered user or the found user.
                    result = Json(new { NickName = user.NickName, OldPasswordStrength = 0, IsValCodeVisible = isLoginValCode, IsSuccess = true, Msg = "登录成功" });
                }

                #endregion
            }
            // Every branch that does not return early has assigned result by this point.
            return result;
        }

        #endregion
    }
}
