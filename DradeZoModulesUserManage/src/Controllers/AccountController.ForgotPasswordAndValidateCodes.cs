/*
 * Handles account flows around external-login binding, password recovery by phone or email code,
 * sending validation codes, joining the current site and checking whether values are free.
 * Password recovery takes two requests that share session state. The ForgotPassword POST verifies
 * a code, stores a ForgotPasswordValidateViewModel under "ForgotPasswordValidate" and issues an
 * Identity reset token. ResetPassword then re-verifies that stored model, checks the posted id
 * against it and uses the token. Each form view gets ViewBag.InfoDictionary from
 * EncryptHandleModel for its view-model type, and the matching POST runs DecryptionHandleModel on
 * that type.
 */
using System;
using System.Data.Entity.Core;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.Owin.Security;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.ViewModels;
using System.Web.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.UserManage.Controllers
{
    public partial class AccountController : FrontController
    {
        /// <summary>
        /// Creates a new local account from the posted user name and password and links the pending
        /// external login to it. It only signs the user in when both the create and the link
        /// succeed.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        public ActionResult ExternalLoginConfirmation(ExternalLoginConfirmationViewModel model, string returnUrl)
        {
            // A user who is already signed in is sent to Manage and nothing is created.
            if (User.Identity.IsAuthenticated)
            {
                return RedirectToAction("Manage");
            }
            if (ModelState.IsValid)
            {
                // 从外部登录提供程序获取有关用户的信息
                var info = AuthenticationManager.GetExternalLoginInfo();
                if (info == null)
                {
                    return View("ExternalLoginFailure");
                }
                // If Add succeeds but AddLogin fails, the new account is kept, and the loop below
                // reports only AddLogin's errors.
                var user = new User { UserName = model.UserName };
                    var accountService = new AccountService();
                    var result = accountService.Add(user, model.PassWord);
                    if (result.Succeeded)
                    {
                        result = accountService.AddLogin(user.Id, info.Login);
                        if (result.Succeeded)
                        {
                            accountService.SignIn(user,false);
                            accountService.AddLoginTimes(user, IPHelper.GetClientIP());
                            return RedirectToAction("Manage", "Account");
                        }
                    }
                    foreach (var error in result.Errors)
                    {
                        ModelState.AddModelError(string.Empty, error);
                    }
            }

            // Every path that does not redirect re-renders the form with the return URL passed
            // through CheckUrlDomain.
            returnUrl = CheckUrlDomain(returnUrl);
            ViewBag.ReturnUrl = returnUrl;
            return View(model);
        }

        /// <summary>
        /// 绑定已经存在的账号
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> BindExistAccount(ExternalLoginConfirmationViewModel model)
        {
            // Binding is refused outright while registration is disabled in UserManageConfig, even
            // though this action creates no new account.
            if (!BaseConfig<UserManageConfig>.Instance.EnableRegister)
            {
                return new ErrorResult("网站停止注册，无法绑定新账号。");
            }
            if (ModelState.IsValid)
            {
                var info = await AuthenticationManager.GetExternalLoginInfoAsync();
                if (info == null)
                {
                    return new ErrorResult("获取第三方登录信息失败。");
                }
                var accountService = new AccountService();
                var existUser = accountService.GetEntity(u => u.UserName == model.UserName);
                // The login is linked only when a user with that exact user name exists and the
                // password matches. A null user short-circuits before the password check.
                if (existUser != null && await accountService.UserManager.CheckPasswordAsync(existUser, model.PassWord))
                {
                    var result = accountService.AddLogin(existUser.Id, info.Login);
                    if (result.Succeeded)
                    {
                        accountService.SignIn(existUser,false);
                        accountService.AddLoginTimes(existUser, IPHelper.GetClientIP());
                        return RedirectToAction("Manage", "Account");
                    }
                }
            }
            // Every path that does not redirect ends here with the same message: invalid model
            // state, an unknown user, a wrong password or a failed AddLogin.
            return new ErrorResult("不存在用户" + model.UserName + "!");
        }

        // GET: /Account/ForgotPassword
        [AllowAnonymous]
        [HttpGet]
        public ActionResult ForgotPassword()
        {
            // A view path set for the current site in its user config takes precedence; otherwise
            // the module-wide ForgotPasswordViewPath is used.
            var userConfig = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            ViewBag.InfoDictionary = EncryptHandleModel(typeof(PhoneForgotPasswordViewModel));
            return TemplateView(!string.IsNullOrEmpty(userConfig?.ForgotPasswordViewPath) ? userConfig?.ForgotPasswordViewPath : BaseConfig<UserManageConfig>.Instance.ForgotPasswordViewPath, null, true, true);
        }

        /// <summary>
        /// Step one of password recovery. It verifies the code sent to the chosen contact address
        /// and then renders the reset form carrying the user id and a fresh reset token. The
        /// CheckLock attribute ties it to the ForgotPassword request type.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        [CheckLock(RequestType.ForgotPassword)]
        public async Task<ActionResult> ForgotPassword(PhoneForgotPasswordViewModel phoneForgotPasswordViewModel)
        {
            var msg = string.Empty;
            // The request needs a session entry under this key; without one the GET form is
            // rendered again with a "page open too long, please refresh" message.
            if (HttpContext.Session["PhoneForgotPasswordViewModel"] == null)
            {
                msg = "界面打开太久，请重新刷新。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                return ForgotPassword();
            }
            try
            {
                // Any exception thrown while decrypting is treated as bad input and sends the user
                // back to the form.
                phoneForgotPasswordViewModel = this.DecryptionHandleModel<PhoneForgotPasswordViewModel>(phoneForgotPasswordViewModel);
            }
            catch
            {
                msg = "输入有误，请重新输入。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                return ForgotPassword();
            }
            // ContactAddressType picks which pair of posted fields is checked. PhoneNumber uses
            // PhoneNumber and PhoneValidateCode; any other type uses EmailAddress and
            // EmailValidateCode.
            var forgotPasswordValidateViewModel = new ForgotPasswordValidateViewModel
            {
                ContactAddress = phoneForgotPasswordViewModel.ContactAddressType == ContactAddressType.PhoneNumber ? phoneForgotPasswordViewModel.PhoneNumber : phoneForgotPasswordViewModel.EmailAddress,
                ContactAddressType = phoneForgotPasswordViewModel.ContactAddressType,
                ValidateCode = phoneForgotPasswordViewModel.ContactAddressType == ContactAddressType.PhoneNumber ? phoneForgotPasswordViewModel.PhoneValidateCode : phoneForgotPasswordViewModel.EmailValidateCode
            };
            var user = new AccountService().VerificationCodeVerify(forgotPasswordValidateViewModel, false);
            if (user == null)
            {
                // Each failed code check is counted against the contact address that was tried,
                // using the email or phone counter to match its type.
                if (forgotPasswordValidateViewModel.ContactAddressType == ContactAddressType.EmailAddress)
                {
                    AddEmailLoginFailedTime(forgotPasswordValidateViewModel.ContactAddress, null);
                }
                else
                {
                    AddPhoneLoginFailedTime(forgotPasswordValidateViewModel.ContactAddress, null);
                }
                return new ErrorResult("验证不通过。", "ForgotPassword");
            }
            // The verified model, now carrying the user id, is what ResetPassword later re-checks.
            // A later successful call overwrites it.
            forgotPasswordValidateViewModel.UserId = user.Id;
            HttpContext.Session["ForgotPasswordValidate"] = forgotPasswordValidateViewModel;
            var key = await UserManager.GeneratePasswordResetTokenAsync(user.Id);
            var config = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // Same precedence as the GET action: a per-site ResetPasswordViewPath first, then the
            // module default.
            var resetPasswordViewPath = string.IsNullOrEmpty(config?.ResetPasswordViewPath) ? BaseConfig<UserManageConfig>.Instance.ResetPasswordViewPath : config.ResetPasswordViewPath;
            ViewBag.InfoDictionary = EncryptHandleModel(typeof(ResetPasswordViewModel));
            return TemplateView(resetPasswordViewPath, new ResetPasswordViewModel { Id = user.Id, Key = key }, true, true);
        }

        /// <summary>
        /// Step two of password recovery. It only succeeds when the session still holds the
        /// verified model from step one and the posted id matches that model's user.
        /// </summary>
        [HttpPost]
        [AllowAnonymous]
        [ValidateAntiForgeryToken]
        public async Task<ActionResult> ResetPassword(ResetPasswordViewModel resetPasswordViewModel)
        {
            var msg = string.Empty;
            // As in ForgotPassword, a missing session entry under this key returns the user to the
            // forgot-password form, not the reset form.
            if (HttpContext.Session["ResetPasswordViewModel"] == null)
            {
                msg = "界面打开太久，请重新刷新。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                return ForgotPassword();
            }
            var phoneForgotPasswordViewModel = HttpContext.Session["ForgotPasswordValidate"] as ForgotPasswordValidateViewModel;
            if (phoneForgotPasswordViewModel == null)
            {
                return new ErrorResult("非法操作。", "ForgotPassword");
            }
            // The stored contact address and code are verified again here, with true as the second
            // argument where step one passed false.
            var verifyResult = new AccountService().VerificationCodeVerifyResult(phoneForgotPasswordViewModel, true);
            if (!verifyResult)
            {
                return new ErrorResult("验证码过期或不正确，请重新获取验证码。", "ForgotPassword");
            }
            try
            {
                resetPasswordViewModel = this.DecryptionHandleModel<ResetPasswordViewModel>(resetPasswordViewModel);
            }
            catch
            {
                msg = "输入有误，请重新输入。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                return ForgotPassword();
            }
            var service = new AccountService();
            var user = service.FindById(phoneForgotPasswordViewModel.UserId);
            // The posted Id must equal the user id stored in session, so the target account comes
            // from step one, not from the form.
            if (user == null || resetPasswordViewModel.Id != phoneForgotPasswordViewModel.UserId)
            {
                Logger.AddLog(LogType.Operation, "密码重置失败", "非法操作", user?.UserName);
                return new ErrorResult("非法操作。", "ForgotPassword");
            }
            // IsStrongPassword fills msg with the reason, which is added to both the log entry and
            // the error shown.
            if (!new AccountService().IsStrongPassword(resetPasswordViewModel.Password, ref msg))
            {
                Logger.AddLog(LogType.Operation, "密码重置失败", "重置密码的密码强度不够，" + msg, user.UserName);
                return new ErrorResult("重置密码的密码强度不够，" + msg, "ForgotPassword");
            }
            // The user id comes from the session, and the key comes from the decrypted form.
            // Identity rejects a key that was not issued for that user.
            var result = await UserManager.ResetPasswordAsync(phoneForgotPasswordViewModel.UserId, resetPasswordViewModel.Key, resetPasswordViewModel.Password);
            if (result.Succeeded)
            {
                // After a reset, the lockout counters are cleared and the account is unlocked. The
                // session entry is then removed so the same verification cannot be reused.
                service.ResetUserLockout(user);
                service.UnlockUser(user);
                HttpContext.Session.Remove("ForgotPasswordValidate");
                Logger.AddLog(LogType.Operation, "密码重置成功", "密码重置成功", user.UserName);
                return new SuccessResult("密码重置成功，请重新登录。", "Login");
            }
            // Any failed ResetPasswordAsync result is reported as an expired link, whatever the
            // actual errors were.
            Logger.AddLog(LogType.Operation, "密码重置失败", "重置密码的链接已经失效。", user.UserName);
            return new ErrorResult("重置密码的链接已经失效。", "Login");
        }

        /// <summary>
        /// Sends a registration SMS code. It refuses if the user name is taken or the phone number
        /// already belongs to an account, and it records a CheckExist lock action for each refusal.
        /// The provider's string result is returned as-is.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string AjaxGetPhoneMessageValidateCode(string phoneNumber, string userName)
        {
            if (new AccountService().FindByName(userName) != null)
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.CheckExist);
                return JsonHelper.SerializeObject(new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0, Tips = "该用户名已存在，请重新输入。" }, false);
            }
            if (new AccountService().Exists(u => u.PhoneNumber == phoneNumber))
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.CheckExist);
                return JsonHelper.SerializeObject(new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0, Tips = "该手机号码已被注册，请重新输入。" }, false);
            }
            return GlobalProvider.PhoneMessageValidateProvider.GetValidateCode(phoneNumber, "UserManage", BaseConfig<UserManageConfig>.Instance.PhoneMessageValidateTemplate, BaseConfig<UserManageConfig>.Instance.ValidateCodeLength, "UserManage");
        }

        /// <summary>
        /// Sends a forgot-password email code. Unlike the registration variant below, it requires
        /// the address to already belong to an account.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string AjaxGetEmailMessageValidateCode(string emailAddress)
        {
            var messageResult = new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0 };
            if (string.IsNullOrEmpty(emailAddress))
            {
                messageResult.Tips = "请填写邮箱地址";
                return JsonHelper.SerializeObject(messageResult, false);
            }
            var accountService = new AccountService();
            var user = accountService.UserManager.FindByEmail(emailAddress);
            if (user == null)
            {
                messageResult.Tips = "该邮箱地址未绑定账号。";
                return JsonHelper.SerializeObject(messageResult, false);
            }
            // The provider's object result is serialized here, while the registration variant
            // returns its string result directly.
            return JsonHelper.SerializeObject(GlobalProvider.EmailMessageValidateProvider.GetValidateCodeObj(emailAddress, "ForgotPassword", BaseConfig<UserManageConfig>.Instance.EmailMessageValidateTemplate, BaseConfig<UserManageConfig>.Instance.ValidateCodeLength), false);
        }

        /// <summary>
        /// Sends a registration email code only when no account uses the address. A taken address
        /// is recorded as a Register lock action.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string AjaxGetRegisterEmailMessageValidateCode(string emailAddress)
        {
            var messageResult = new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0 };
            if (string.IsNullOrEmpty(emailAddress))
            {
                messageResult.Tips = "请填写邮箱地址";
                return JsonHelper.SerializeObject(messageResult, false);
            }
            var accountService = new AccountService();
            if (accountService.Exists(u => u.Email == emailAddress))
            {
                UserRequestRecorder.AddLockActionHistory(RequestType.Register);
                return JsonHelper.SerializeObject(new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0, Tips = "该邮箱已被注册，请重新输入。" }, false);
            }
            return GlobalProvider.EmailMessageValidateProvider.GetValidateCode(emailAddress, "UserManage", BaseConfig<UserManageConfig>.Instance.EmailMessageValidateTemplate, BaseConfig<UserManageConfig>.Instance.ValidateCodeLength);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxGetLoginPhoneMessageValidateCode(string phoneNumber)
        {
            // Login codes are sent without checking whether the number belongs to an account.
            return GetPhoneValidateCode(phoneNumber, "UserLogin");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxGetForgotPasswordMessageValidateCode(string phoneNumber)
        {
            // Forgot-password codes are only sent to numbers already bound to an account, so
            // unknown numbers get an error instead of an SMS.
            if (!new AccountService().Exists(u => u.PhoneNumber == phoneNumber))
            {
                return Json(new MessageResultViewModel { IsSuccess = false, SurplusSecond = 0, Tips = "该手机号码未绑定任何账号，请重新输入。" });
            }
            return GetPhoneValidateCode(phoneNumber, "ForgotPassword");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxGetMergePhoneMessageValidateCode(string phoneNumber)
        {
            return GetPhoneValidateCode(phoneNumber, "MergePhone");
        }

        /// <summary>
        /// The code goes to the phone number stored on the current user, so no number is taken from
        /// the client. Anonymous callers are redirected to Login.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxChangePasswordValidateRegister()
        {
            var user = new AccountService().GetCurrentUser();
            if (user == null)
            {
                return RedirectToAction("Login");
            }
            return Json(GlobalProvider.PhoneMessageValidateProvider.GetValidateCodeObj(user.PhoneNumber, "ChangePassword", BaseConfig<UserManageConfig>.Instance.PhoneMessageValidateTemplate, BaseConfig<UserManageConfig>.Instance.ValidateCodeLength, "UserManage"));
        }

        /// <summary>
        /// Adds the signed-in user to the current site's default user group and redirects to the
        /// checked return URL.
        /// </summary>
        [HttpGet]
        public ActionResult JoinCurrentSite(string returnUrl)
        {
            var accountService = new AccountService();
            var currentUserId = accountService.GetCurrentUserId();
            var siteId = SiteContext.Current.SiteId;
            // The user is loaded without change tracking. A missing current user id finds no row,
            // so the error result is returned.
            var user = new UserLogic().GetEntityAsNoTracking(r => r.Id == currentUserId);
            if (user == null)
            {
                return new ErrorResult("用户未登录或不存在。");
            }
            accountService.AddDefaultUserGroupId(user, siteId);
            returnUrl = CheckUrlDomain(returnUrl);
            return new SuccessResult("加入成功。", returnUrl);
        }

        /// <summary>
        /// Same join as JoinCurrentSite, but answers the Ajax caller with Code 0 JSON instead of a
        /// redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AjaxAddCurrentSite()
        {
            var accountService = new AccountService();
            var currentUserId = accountService.GetCurrentUserId();
            var siteId = SiteContext.Current.SiteId;
            var user = new UserLogic().GetEntityAsNoTracking(r => r.Id == currentUserId);
            if (user == null)
            {
                return new ErrorResult("用户未登录或不存在。");
            }
            accountService.AddDefaultUserGroupId(user, siteId);
            return Json(new { Code = 0, Message = "加入成功。" });
        }

        [CheckLock(RequestType.CheckExist)]
        [HttpGet]
        public JsonResult AjaxCheckNickName(string nickName)
        {
            var accountService = new AccountService();
            var isExist = accountService.GetIsExistNickName(nickName);
            // The result is inverted so that true means the nickname is free. For example, an
            // existing nickname returns false.
            return Json(!isExist, JsonRequestBehavior.AllowGet);
        }

        [CheckLock(RequestType.CheckExist)]
        [HttpGet]
        public JsonResult AjaxCheckPhoneNumber(string phoneNumber)
        {
            var accountService = new AccountService();
            var count = accountService.GetPhoneNumberCount(phoneNumber);
            // Returns true only when no account has the number, that is when the count is zero or
            // below.
            return Json(count <= 0, JsonRequestBehavior.AllowGet);
        }
    }
}
