/*
 * Password-change, password-set, Weixin binding and external-login actions for the account
 * controller. The two password flows work in pairs: each GET action creates random field names,
 * stores them in Session once per session and passes them to the view through ViewBag. Each POST
 * action refuses to go on unless that Session entry exists. It then rewrites the posted model
 * through a handler, checks the model's attributes and password strength, changes the password and
 * signs the user in again. The Weixin actions exchange a code and state through WeixinHelper, then
 * bind, verify or merge accounts by unionid. External login issues an OWIN challenge whose
 * callback either signs in a known user or asks a new one to confirm.
 */
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin.Security;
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
using DradeZo.Modules.UserManage.Data;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Transactions;
using System.Web;
using System.Web.Mvc;
using RequestType = DradeZo.Foundation.Logging.RequestType;

namespace DradeZo.Modules.UserManage.Controllers
{
    public partial class AccountController : FrontController
    {

        /// <summary>
        /// 修改密码，验证身份页面
        /// </summary>
        [HttpGet]
        public ActionResult PhoneChangePassword()
        {
            // No authorization attribute guards this action, so an anonymous request is sent to
            // Login here.
            var user = new AccountService().GetCurrentUser();
            if (user == null) return RedirectToAction("Login");

            // The null-conditional call and the `?? false` fallback mean that a missing
            // IsStrongPassword parameter shows no message; only "false", in any letter case, does.
            string qq = Request.Query("IsStrongPassword");
            if (qq?.ToLower().Equals("false") ?? false)
            {
                ViewData["message"] = "密码强度不够,请重新输入。";
            }
            // New random names are made on every call but are stored only when Session is empty.
            // For example, the first GET stores names A, B and C; a later GET makes D, E and F but
            // shows A, B and C, so the names stay fixed for the whole session.
            var InfoDictionary = new Dictionary<string, string>();
            InfoDictionary.Add("PhoneVerificationCode", RsaHelper.GetRandomName());
            InfoDictionary.Add("NewPassword", RsaHelper.GetRandomName());
            InfoDictionary.Add("ConfirmNewPassword", RsaHelper.GetRandomName());
            ViewBag.InfoDictionary = InfoDictionary;
            if (HttpContext.Session["UserCenterPhoneChangePassWord"] == null)
                HttpContext.Session["UserCenterPhoneChangePassWord"] = InfoDictionary;
            else
                ViewBag.InfoDictionary = HttpContext.Session["UserCenterPhoneChangePassWord"];

            // Only the phone number is prefilled, so the code and password fields always start
            // empty.
            PhoneChangePasswordViewModel userPhoneChangePassWord = new PhoneChangePasswordViewModel
            {
                PhoneNumber = user.PhoneNumber
            };
            return View("手机修改密码页", userPhoneChangePassWord);
        }

        /// <summary>
        /// 更新修改密码
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult PhoneChangePassword(PhoneChangePasswordViewModel phoneChangePasswordViewModel)
        {
            var user = new AccountService().GetCurrentUser();
            if (user == null) return RedirectToAction("Login");

            string message = string.Empty;
            // A missing entry means the session has expired or no GET came first; the form is
            // shown again and a fresh dictionary is stored.
            if (HttpContext.Session["UserCenterPhoneChangePassWord"] == null)
            {
                message = "界面打开太久，请重新刷新。";
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = message;
                Logger.AddLog(LogType.Warn, "修改密码失败", message, user.UserName);
                // This calls the GET overload on the same controller, so ViewData["message"] set
                // above is still there. The model is rebuilt, so posted values are not shown
                // again.
                return PhoneChangePassword();
            }

            try
            {
                // The handler returns the model that is used from here on, and any exception it
                // throws is reported as bad input.
                phoneChangePasswordViewModel = HandleUserPhoneChangePassword(phoneChangePasswordViewModel);
            }
            catch
            {
                message = "输入有误，请重新输入。";
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = message;
                Logger.AddLog(LogType.Warn, "修改密码失败", message, user.UserName);
                return PhoneChangePassword();
            }

            List<ValidationResult> msgList = new List<ValidationResult>();//存储验证信息的集合
            // Passing true to TryValidateObject checks every validation attribute, not just
            // Required.
            ValidationContext vctx = new ValidationContext(phoneChangePasswordViewModel, null, null);

            if (!Validator.TryValidateObject(phoneChangePasswordViewModel, vctx, msgList, true))
            {
                return PhoneChangePassword();
            }

            //手机短信验证码验证
            var validate = GlobalProvider.PhoneMessageValidateProvider.Validate(user.PhoneNumber, phoneChangePasswordViewModel.PhoneMessageValidateCode, "ChangePassword", BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime, true);

            if (!validate)
            {
                Logger.AddLog(LogType.Warn, "修改密码失败", "短信验证码不正确", user.UserName);
                return new ErrorResult("短信验证码不正确", "PhoneChangePassword");
            }

            // IsStrongPassword writes the reason for a rejection into message through ref, and
            // that reason is appended to the shown text.
            if (!new AccountService().IsStrongPassword(phoneChangePasswordViewModel.NewPassword, ref message))
            {
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = "密码强度不够,请重新输入。" + message;
                Logger.AddLog(LogType.Warn, "修改密码失败", "密码强度不够", user.UserName);
                return PhoneChangePassword();
            }

            //重置密码
            var token = UserManager.GeneratePasswordResetToken(user.Id);
            var result = UserManager.ResetPassword(user.Id, token, phoneChangePasswordViewModel.NewPassword);
            if (!result.Succeeded)
            {
                Logger.AddLog(LogType.Warn, "修改密码失败", string.Join(",", result.Errors), user.UserName);

                // The loop returns on its first pass, so only the first error reaches ModelState,
                // while the log line above holds them all.
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error);
                    ViewData["message"] = "密码输入错误。";
                    return PhoneChangePassword();
                }
            }

            // Signs in again with a persistent cookie after the reset, which in ASP.NET Identity
            // also changes the user's security stamp.
            new AccountService().SignIn(user, isPersistent: true);
            // Success is logged at Warn level, the same level used for failures.
            Logger.AddLog(LogType.Warn, "修改密码成功", string.Empty, user.UserName);

            //修改密码成功后，返回个人中心页面
            return RedirectToAction("Manage", "Account");
        }


        /// <summary>
        /// 设置密码
        /// </summary>
        [UserLoginAuthentication]
        [HttpGet]
        public ActionResult SetPassword()
        {
            // This works like the phone flow but has two fields and its own Session key, so the
            // two forms never share field names.
            var InfoDictionary = new Dictionary<string, string>();
            InfoDictionary.Add("NewPassword", RsaHelper.GetRandomName());
            InfoDictionary.Add("ConfirmNewPassword", RsaHelper.GetRandomName());
            ViewBag.InfoDictionary = InfoDictionary;
            if (HttpContext.Session["UserCenterSetPassWord"] == null)
                HttpContext.Session["UserCenterSetPassWord"] = InfoDictionary;
            else
                ViewBag.InfoDictionary = HttpContext.Session["UserCenterSetPassWord"];
            return View("设置密码页", new SetPasswordViewModel());
        }

        /// <summary>
        /// 更新设置密码
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [UserLoginAuthentication]
        public ActionResult SetPassword(SetPasswordViewModel setCenterChangePassWord)
        {
            // UserLoginAuthentication guards this action, so user is used below without a null
            // check.
            var user = new AccountService().GetCurrentUser();
            string message = string.Empty;
            if (HttpContext.Session["UserCenterSetPassWord"] == null)
            {
                message = "界面打开太久，请重新刷新。";
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = message;
                Logger.AddLog(LogType.Warn, "修改密码失败", string.Empty, user.UserName);
                return SetPassword();
            }

            try
            {
                setCenterChangePassWord = HandleUserSetChangePassWord(setCenterChangePassWord);
            }
            catch
            {
                message = "输入有误，请重新输入。";
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = message;
                Logger.AddLog(LogType.Warn, "修改密码失败", message, user.UserName);
                return SetPassword();
            }

            List<ValidationResult> msgList = new List<ValidationResult>();//存储验证信息的集合
            ValidationContext vctx = new ValidationContext(setCenterChangePassWord, null, null);

            if (!Validator.TryValidateObject(setCenterChangePassWord, vctx, msgList, true))
            {
                // Unlike the phone flow, a validation failure here shows the posted model again,
                // so entered values remain.
                return View("设置密码页", setCenterChangePassWord);
            }

            if (!new AccountService().IsStrongPassword(setCenterChangePassWord.NewPassword, ref message))
            {
                ModelState.AddModelError(string.Empty, message);
                ViewData["message"] = "密码强度不够,请重新输入。" + message;
                Logger.AddLog(LogType.Warn, "修改密码失败", message, user.UserName);
                return SetPassword();
            }

            //设置密码
            var result = new AccountService().SetPassword(user.Id, setCenterChangePassWord.NewPassword);
            if (!result.Succeeded)
            {
                Logger.AddLog(LogType.Warn, "修改密码失败", string.Join(",", result.Errors), user.UserName);

                // As in the phone flow, only the first error is added before returning.
                foreach (var error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error);
                    ViewData["message"] = "密码输入错误。";
                    return SetPassword();
                }
            }

            new AccountService().SignIn(user, isPersistent: true);
            Logger.AddLog(LogType.Warn, "修改密码成功", string.Empty, user.UserName);

            //修改密码成功后，返回个人中心页面
            return RedirectToAction("Manage", "Account");
        }

        #region 账号绑定

        /// <summary>
        /// 在公众号已登录的用户绑定微信账号
        /// </summary>
        /// <param name="targetsiteId"> 账号绑定完成后要跳转到的站点, 如果 &lt; 1 则为当前站点</param>        
        /// <returns></returns> 
        [HttpGet, UserLoginAuthentication]
        public ActionResult AjaxBindWeixin(int targetsiteId, string code, string state)
        {
            // Any value below 1, such as 0, means the current site, so the redirect stays on the
            // site that served the request.
            if (targetsiteId < 1)
                targetsiteId = SiteContext.Current.SiteId;

            AccountService accountService = new AccountService();

            int userId = accountService.GetCurrentUserId();

            //检查微信无误后，返回错误提示或unionid
            var result = string.Empty;
            // The returned object is read by the keys "error", "unionid" and "nickname"; an empty
            // "error" value means the exchange worked.
            var entity = WeixinHelper.CheckWeixinCode(code, state);
            if (!string.IsNullOrEmpty(entity["error"].ToString()))
            {
                result = entity["error"].ToString();
            }
            string unionId = entity["unionid"].ToString();

            //判断是否已经绑定过当前微信账号
            UserLogin userlogin = new UserLoginLogic().GetEntity(n => n.UserId == userId && n.LoginProvider == "微信");
            if (userlogin != null)
            {
                result = "已经绑定微信账号" + userlogin.NickName + "，请先解绑。";
            }

            // If the Weixin check failed and a binding also exists, the binding message has
            // overwritten the Weixin error; either message goes to ShowMessage.
            if (!string.IsNullOrEmpty(result))
            {
                return RedirectToAction("ShowMessage", "Account", new { message = result });
            }

            //执行绑定
            new UserLoginLogic().BingWeixinUser(unionId, userId, "微信", entity["nickname"].ToString());

            var nextUrl = SiteHelper.GetSiteUrl(targetsiteId);
            return Redirect(nextUrl + "/user/modifyaccountinfo");
        }

        /// <summary>
        /// 检查Session中的微信状态，设置已经微信登录授权的会话
        /// </summary>
        /// <param name="nextAction">登陆成功后要继续执行的操作</param>
        [HttpGet, UserLoginAuthentication]
        public ActionResult CheckWeixinState(int targetsiteId, string nextAction, string code, string state)
        {
            if (targetsiteId < 1)
                targetsiteId = SiteContext.Current.SiteId;

            int userId = new AccountService().GetCurrentUserId();

            //检查微信无误后，返回错误提示或unionid            
            var result = WeixinHelper.CheckWeixinCode(code, state);
            // Unlike AjaxBindWeixin, a Weixin error here returns an ErrorResult at once.
            if (!string.IsNullOrEmpty(result["error"].ToString()))
            {
                return new ErrorResult(result["error"].ToString());
            }
            string unionId = result["unionid"].ToString();

            //用户已经绑定微信账号
            bool existsWeixinUser = new UserLoginLogic().Exists(n => n.ProviderKey == unionId && n.UserId == userId);
            if (existsWeixinUser)
            {
                //绑定成功时，选建立微信认证Session
                SetIdentityAuthentication("weixinsessionId");
            }

            var nextUrl = SiteHelper.GetSiteUrl(targetsiteId);
            // nextAction is passed on as a query parameter so the target page can continue the
            // operation.
            return Redirect(nextUrl + "/user/modifyaccountinfo?nextAction=" + nextAction);
        }

        /// <summary>
        /// 合并帐号
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult GetMergeWeixinAccountCode()
        {
            return View("微信账号合并");
        }

        /// <summary>
        /// 将已绑定该微信的账号合并到当前账号
        /// </summary>
        /// <param name="code"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        [CheckLock(RequestType.Post)]
        [UserLoginAuthentication]
        [HttpGet]
        public ActionResult MergeWeixinAccount(string code, string state)
        {
            string message = string.Empty;
            int userId = new AccountService().GetCurrentUserId();
            //获取微信相关错误提示或UnionId
            var result = WeixinHelper.CheckWeixinCode(code, state);
            if (!string.IsNullOrEmpty(result["error"].ToString()))
            {
                message = result["error"].ToString();
            }
            string unionId = result["unionid"].ToString();

            //检查UnionId是否已绑定账号
            UserLogin userLogin = new UserLoginLogic().GetEntity(n => n.ProviderKey == unionId);
            if (userLogin == null)
            {
                message = "未找到绑定微信的账号！";
                Logger.AddLog(LogType.Warn, "合并微信账号", message);
                return RedirectToAction("modifyaccountinfo", "Account", new { msg = "ShowMessage", message = message });
            }

            if (userLogin.UserId == userId)
            {
                message = "绑定微信账号为当前账号，无需合并！";
            }
            // Merging happens only when no message was set, so both a Weixin error and a
            // same-account binding skip UserMerge.
            if (string.IsNullOrEmpty(message))
            {
                // The current user's id goes first and the bound account's id second.
                new AccountService().UserMerge(userId, userLogin.UserId);

                message = "合并账号成功！";
            }
            Logger.AddLog(LogType.Warn, "合并微信账号", message);

            // Every outcome returns to modifyaccountinfo, with msg=ShowMessage so the page shows
            // the message.
            return RedirectToAction("modifyaccountinfo", "Account", new { msg = "ShowMessage", message = message });
        }

        #endregion 账号绑定

        #region 第三方登

        /// <summary>
        /// 第三方登录到网站
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        public ActionResult ExternalLogin(string provider, string returnUrl)
        {
            // returnUrl goes through CheckUrlDomain before it is placed in the callback URL that
            // the provider will return to.
            returnUrl = CheckUrlDomain(returnUrl);

            return new ChallengeResult(provider, Url.Action("ExternalLoginCallback", "Account", new { returnUrl = returnUrl }));
        }

        //
        // GET: /Account/ExternalLoginCallback[登录成功后通过第三方返回到这里的方法]
        [AllowAnonymous]
        [HttpGet]
        public ActionResult ExternalLoginCallback(string returnUrl)
        {
            // GetExternalLoginInfo reads the external identity left by the OWIN middleware and
            // returns null when there is none.
            ExternalLoginInfo loginInfo = AuthenticationManager.GetExternalLoginInfo();
            if (loginInfo == null)
            {
                return Content("获取第三方登录信息失败。");
            }
            // Finds a local user by provider name and provider key.
            User user = new AccountService().Find(loginInfo.Login);
            //已有用户通过了该第三方[如QQ]验证
            if (user != null)
            {
                // A known user gets a non-persistent cookie and is always sent to Manage;
                // returnUrl is not used on this path.
                new AccountService().SignIn(user, isPersistent: false);
                return RedirectToAction("Manage", "Account");
            }
            //首次通过第三方登录时，弹出确认界面
            returnUrl = CheckUrlDomain(returnUrl);
            ViewBag.ReturnUrl = returnUrl;
            ViewBag.LoginProvider = loginInfo.Login.LoginProvider;
            return View("ExternalLoginConfirmation", new ExternalLoginConfirmationViewModel { UserName = loginInfo.DefaultUserName });
        }

        /// <summary>
        /// 转到第三方登录：OWIN 的 Challenge，登录后回到 redirectUri
        /// </summary>
        internal class ChallengeResult : HttpUnauthorizedResult
        {
            /// <summary>
            /// The base is HttpUnauthorizedResult, but ExecuteResult is overridden, so the OWIN
            /// challenge replaces the plain 401.
            /// </summary>
            public ChallengeResult(string provider, string redirectUri)
            {
                LoginProvider = provider;
                RedirectUri = redirectUri;
            }

            public string LoginProvider { get; set; }

            public string RedirectUri { get; set; }

            public override void ExecuteResult(ControllerContext context)
            {
                var properties = new AuthenticationProperties { RedirectUri = RedirectUri };
                // Challenge only records the provider and properties; the authentication
                // middleware whose type matches LoginProvider turns this into a redirect to the
                // provider. After login there, the user comes back to RedirectUri.
                context.HttpContext.GetOwinContext().Authentication.Challenge(properties, LoginProvider);
            }
        }
        #endregion
    }
}
