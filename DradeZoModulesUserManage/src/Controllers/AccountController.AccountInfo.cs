/*
 * Serves the front-end account pages: masked account details, a plain message page, merging
 * another account into the logged-in one, an identity check, and the phone-number change page.
 * ModifyPhoneNumber sends users who have not passed the identity check to ShowAuthentication. That
 * action puts a random password field name in the session under "PasswordIdentity" and an RSA
 * private key under "RsaEncrypt_PrivateKey". AjaxShowAuthentication reads both back to decrypt and
 * verify the posted password. Both merge actions refuse to run unless the session still holds
 * "LoginViewModel". All of them report results through AjaxResult codes (0 success, 1 input or
 * session problems, -1 account-level refusals).
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.UserManage.ViewModels;
using System.Web.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Configurations;
using System.Collections.Generic;
using System.Web;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.UserManage.Services;
using System;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.PhoneMessageManage.Models;

namespace DradeZo.Modules.UserManage.Controllers
{
    /// <summary>
    /// 前台用户账号控制器
    /// </summary>
    public partial class AccountController : FrontController
    {
        #region 账号信息修改

        /// <summary>
        /// 跳转账号信息修改页
        /// </summary>
        [HttpGet]
        [UserLoginAuthentication]
        public ActionResult ModifyAccountInfo()
        {
            var user = SiteContext.Current.User.UserInfo;

            var model = new ModifyAccountViewModel();

            if (!string.IsNullOrEmpty(user.PhoneNumber))
            {
                // Keeps the first three and last three digits, e.g. "13812345678" becomes
                // "138*****678".
                model.PhoneNumber = user.PhoneNumber.Substring(0, 3) + "*****" + user.PhoneNumber.Substring(user.PhoneNumber.Length - 3);
            }
            if (!string.IsNullOrEmpty(user.Email))
            {
                var atIndex = user.Email.IndexOf("@", StringComparison.Ordinal);
                string email = user.Email.Substring(0, 3) + "****" + user.Email.Substring(atIndex);
                if (atIndex <= 3)
                {
                    email = user.Email.Substring(0, 1) + "****" + user.Email.Substring(atIndex);
                }
                model.Email = email;
            }
            // The view only learns whether a password exists; the hash itself is never put into
            // the model.
            model.Password = string.IsNullOrEmpty(user.PasswordHash) ? null : "True";

            ViewBag.Weixin = string.Empty;

            // The optional nextAction query value becomes a return URL resolved against this
            // controller.
            var nextAction = Request.Query("nextAction");
            if (!string.IsNullOrEmpty(nextAction))
            {
                ViewBag.Url = Url.Action(nextAction);
                // The comparison ignores case. ShowMessage needs its message carried as a route
                // value, so it gets its own URL.
                if (nextAction.ToLower() == "showmessage")
                {
                    //获取提示的消息
                    string message = Request.Query("message") ?? string.Empty;
                    ViewBag.Url = Url.Action("ShowMessage", "Account", new { message });
                }
            }
            // Looks for a login bound through the provider named "微信"; if one exists, its nickname
            // is shown on the page.
            var ul = new Admin.BusinessLogic.UserLoginLogic().
                GetEntity(n => n.UserId == user.Id && n.LoginProvider == "微信");

            if (ul != null)
            {
                ViewBag.Weixin = ul.NickName;
            }
            return View("账号信息修改页", model);
        }

        #endregion

        #region 提示信息

        /// <summary>
        /// 提示信息页
        /// </summary>
        [HttpGet]
        public ActionResult ShowMessage(string message)
        {
            // The cast to object makes View treat the string as the model rather than as a master
            // page name.
            return View("ShowMessage", (object)message);
        }

        #endregion

        #region 账号合并

        /// <summary>
        /// 账号合并
        /// </summary>
        [HttpPost, OwnReferer, UserLoginAuthentication, ValidateAntiForgeryToken, CheckLock(RequestType.AjaxContext)]
        public ActionResult AjaxMergeAccountInfo(LoginViewModel loginViewModel)
        {
            // A missing session entry means the merge dialog has been open too long, so the
            // request is refused before any decryption.
            if (HttpContext.Session["LoginViewModel"] == null) return AjaxResult(1, "账号合并失败", message: "账号合并界面打开太久，请重新关闭打开。");

            try
            {
                // DecryptionHandleModel replaces the posted model. Any failure counts as a failed
                // login against the posted user name, and AddLoginFailedTime returns the text
                // shown to the user.
                loginViewModel = DecryptionHandleModel(loginViewModel);
            }
            catch (Exception e)
            {
                var message = AddLoginFailedTime(loginViewModel.UserName, "账号或密码输入有误，请重新输入。");
                return AjaxResult(1, "账号合并失败", message: message);
            }

            if (string.IsNullOrEmpty(loginViewModel.UserName) || string.IsNullOrEmpty(loginViewModel.Password))
            {
                return AjaxResult(1, "账号合并失败", message: "账号或密码不能为空，请重新输入。");
            }

            //验证账号合法性
            AccountService accountservice = new AccountService();
            // A null result means the name or password is wrong. That is also counted through
            // AddLoginFailedTime.
            var user = accountservice.Find(loginViewModel.UserName, loginViewModel.Password);
            if (user == null)
            {
                var message = AddLoginFailedTime(loginViewModel.UserName, "用户登录名称或用户密码不正确，请重新输入。");

                return AjaxResult(-1, "账号合并失败", message: message);
            }
            //如果当前用户账号登录次数和解锁时间都有值，重置状态为正常
            UnLockUser(user);

            // The status is checked after UnLockUser, so an account that UnLockUser just reset to
            // normal can still be merged.
            if (user.Status != UserStatus.Ok)
            {
                Logger.AddLog(LogType.Info, message: "合并账号失败", relatedObject: "账号或密码不能为空，请重新输入。");
                return AjaxResult(-1, "账号合并失败", message: "该账号已被锁定无法合并，请稍后重试！");
            }

            //是否可以合并
            var currentUserId = accountservice.GetCurrentUserId();
            // An account cannot be merged into itself.
            if (currentUserId == user.Id)
            {
                return AjaxResult(-1, "账号合并失败", message: "不能输入当前已登录的账号！");
            }
            // The logged-in account id goes first and the account just verified goes second. A
            // false result is reported as a generic failure.
            var result = accountservice.UserMerge(currentUserId, user.Id);
            if (result)
            {
                return AjaxResult(0, "合并成功", "合并成功。");
            }

            return AjaxResult(-1, "账号合并失败", "合并失败");
        }

        #endregion

        #region 手机账号合并

        /// <summary>
        /// 手机账号合并
        /// </summary>
        [HttpPost, OwnReferer, UserLoginAuthentication, ValidateAntiForgeryToken, CheckLock(RequestType.AjaxContext)]
        public ActionResult AjaxMergePhoneAccountInfo(LoginViewModel loginViewModel)
        {
            // Same session guard as the password-based merge.
            if (HttpContext.Session["LoginViewModel"] == null) return AjaxResult(1, "账号合并失败", message: "账号合并界面打开太久，请重新关闭打开。");
            try
            {
                loginViewModel = DecryptionHandleModel(loginViewModel);
            }
            catch (Exception e)
            {
                // A decryption failure returns a raw JSON object with Code and Data fields instead
                // of going through AjaxResult.
                return Json(new
                {
                    Code = 1,
                    Data = "手机号码或验证码输入有误，请重新输入。"
                });
            }
            if (string.IsNullOrEmpty(loginViewModel.PhoneNumber) || string.IsNullOrEmpty(loginViewModel.PhoneMessageValidateCode))
            {
                return AjaxResult(1, "账号合并失败", message: "手机号码或验证码输入为空，请重新输入。");
            }
            //验证账号合法性
            AccountService accountservice = new AccountService();
            //用户是否存在
            var user = accountservice.GetEntity(u => u.PhoneNumber == loginViewModel.PhoneNumber);

            //验证短信验证码
            var validate = GlobalProvider.PhoneMessageValidateProvider.Validate(loginViewModel.PhoneNumber, loginViewModel.PhoneMessageValidateCode?.Trim(),
                "MergePhone", Foundation.Config.BaseConfig<UserManageConfig>.Instance.ValidateCodeExpiredTime,true);
            // The SMS code is checked before the user lookup result. A wrong code is reported the
            // same way whether or not the number is registered, and SignFailExecuted may rewrite
            // the message through ref even when user is null.
            if (!validate)
            {
                var message = "输入的短信验证码不正确，请重新输入。";
                SignFailExecuted(user, ref message, true);
                return AjaxResult(1, "账号合并失败", message: message);
            }
            if (user == null)
            {
                return AjaxResult(-1, "账号合并失败", "该手机号未注册，请重新输入。");
            }
            //是否可以合并
            var currentUserId = accountservice.GetCurrentUserId();
            // The number must belong to an account other than the logged-in one.
            if (currentUserId == user.Id)
            {
                return AjaxResult(-1, "账号合并失败", "该手机号为当前登录用户绑定手机号，不能合并！");
            }
            var result = accountservice.UserMerge(currentUserId, user.Id);
            if (result)
            {
                return AjaxResult(0, "账号合并成功", "合并成功。");
            }

            return AjaxResult(-1, "账号合并失败", "合并失败");
        }

        #endregion

        #region 账号身份验证

        /// <summary>
        /// 跳转短信安全验证页
        /// </summary>
        [HttpGet]
        public ActionResult ShowAuthentication(string nextAction)
        {
            var user = new AccountService().GetCurrentUser();
            if (user == null)//账号已经锁定，或账号没有登录
            {
                return RedirectToAction("ShowMessage", "Account", new { message = "账号被锁定或未登录。" });
            }
            // If the identity check has already passed, the page is skipped and the user goes
            // straight to nextAction.
            if (CheckIdentityAuthentication())
            {
                return this.Redirect(Url.Action(nextAction));
            }
            var model = new ModifyAccountViewModel()
            {
                Type = Request.Query("type"),
                NextAction = nextAction

            };
            // The password is posted under a random field name. The first generated name is stored
            // in the session and reused on later visits, so the field the page renders always
            // matches the name AjaxShowAuthentication looks up.
            var para = new Dictionary<string, string>() { { "Password", RsaHelper.GetRandomName() } };
            ViewBag.InfoDictionary = para;

            if (HttpContext.Session["PasswordIdentity"] == null)
            {
                HttpContext.Session["PasswordIdentity"] = para;
            }
            else
            {
                ViewBag.InfoDictionary = HttpContext.Session["PasswordIdentity"];
            }
            // 原密码以本页的公钥加密提交，AjaxShowAuthentication 以会话中的私钥解密
            using (var rsa = new System.Security.Cryptography.RSACryptoServiceProvider())
            {
                // A new key pair is created on every GET and overwrites the stored private key. A
                // copy of this page opened earlier then carries a public key that no longer
                // matches.
                HttpContext.Session["RsaEncrypt_PrivateKey"] = rsa.ToXmlString(true);
                ViewBag.PublicKey = rsa.ToXmlString(false);
            }

            if (!string.IsNullOrEmpty(user.PhoneNumber))
            {
                // Same masking as ModifyAccountInfo: "13812345678" becomes "138*****678".
                model.PhoneNumber = user.PhoneNumber.Substring(0, 3) + "*****" + user.PhoneNumber.Substring(user.PhoneNumber.Length - 3);
            }
            if (!string.IsNullOrEmpty(user.Email))
            {
                // Same email masking as ModifyAccountInfo, including the one-character form when
                // '@' is at index 3 or earlier.
                var atIndex = user.Email.IndexOf("@", StringComparison.Ordinal);
                string email = user.Email.Substring(0, 3) + "****" + user.Email.Substring(atIndex);
                if (atIndex <= 3)
                {
                    email = user.Email.Substring(0, 1) + "****" + user.Email.Substring(atIndex);
                }
                model.Email = email;
            }

            ViewBag.Weixin = string.Empty;
            var ul = new Admin.BusinessLogic.UserLoginLogic().
                GetEntity(n => n.UserId == user.Id && n.LoginProvider == "微信");

            if (ul != null)
            {
                // Unlike ModifyAccountInfo, this page receives the provider key rather than the
                // nickname.
                ViewBag.Weixin = ul.ProviderKey;
            }
            

            // Nulling these fields removes the SMS option when SMS sending is disabled, and the
            // email option when no sender address is configured.
            if (!BaseConfig<PhoneMessageConfig>.Instance.Enabled)
            {
                model.PhoneNumber = null;
            }
            if (string.IsNullOrEmpty(Foundation.Config.MailConfig.Instance.MailFrom))
            {
                model.Email = null;
            }
            if (!string.IsNullOrEmpty(user.PasswordHash))
            {
                // Marks that password verification can be offered on this page.
                model.Password = "true";
            }
            return View("身份验证页", model);
        }

        /// <summary>
        /// Ajax验证身份验证
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken, CheckLock(RequestType.AjaxRequest, false)]
        public ActionResult AjaxShowAuthentication(ModifyAccountViewModel model)
        {
            var user = new AccountService().GetCurrentUser();
            if (user == null)//账号已经锁定，或账号没有登录
            {
                return RedirectToAction("ShowMessage", "Account", new { message = "账号被锁定或未登录。" });
            }
            var codeMatch = false;
            string message = string.Empty;
            // A CodeType matching none of the cases leaves codeMatch false and falls through to
            // the generic failure below.
            switch (model.CodeType)
            {
                case "email":
                    codeMatch = CurrentUserCheckEmailValidateCode(model.EmailMessageValidateCode);
                    break;
                case "phone":
                    codeMatch = CurrentUserCheckPhoneValidateCode(model.PhoneMessageValidateCode);
                    break;
                case "password"://密码验证
                    // Without the session entry there is no way to know which field holds the
                    // password, so the request fails at once.
                    object passToken = HttpContext.Session["PasswordIdentity"];
                    if (passToken == null)
                    {
                        return AuthenticationFailed(new { codeMatch, info = model.CodeType, message = "界面打开太久，请重新刷新" });
                    }
                    var passwordDictionary = (Dictionary<string, string>)passToken;
                    // Reads the encrypted password from the request field whose name was generated
                    // by ShowAuthentication.
                    string encrptyPassword = Request.Get(passwordDictionary["Password"]);
                    string privateKey = HttpContext.Session["RsaEncrypt_PrivateKey"]?.ToString();
                    // The password is decrypted with the RSA private key that ShowAuthentication
                    // kept in the session.
                    model.Password = RsaHelper.DecryptRSA(encrptyPassword, privateKey);

                    // A wrong password returns immediately with its own message, so the generic
                    // code-failure handling below does not run for it.
                    codeMatch = CheckPassword(user.Id, model.Password);
                    if (!codeMatch)
                    {
                        message = "原密码不正确";
                        SignFailExecuted(user, ref message, true);
                        return AuthenticationFailed(new { codeMatch, info = model.CodeType, message });
                    }
                    // Within this method, only the password branch calls
                    // SetIdentityAuthentication.
                    SetIdentityAuthentication("");
                    break;
            }
            if (codeMatch)
            {
                // On success the client receives the URL of NextAction to navigate to.
                return Json(new { status = codeMatch, url = Url.Action(model.NextAction) });
            }
            //登录失败
            {
                // Failed code checks are recorded through SignFailExecuted, which may replace the
                // message.
                message = "验证码不正确";
                SignFailExecuted(user, ref message, true);
            }
            return AuthenticationFailed(new { codeMatch, info = model.CodeType, message });
        }

        #endregion

        #region 修改手机邮箱

        /// <summary>
        /// 跳转手机号码修改页
        /// </summary>
        [HttpGet]
        [UserLoginAuthentication]
        public ActionResult ModifyPhoneNumber()
        {
            // The identity check guards this page. Without it, the user goes to verification first
            // and comes back here afterwards.
            if (!CheckIdentityAuthentication())
            {
                // The return address is passed as an action name and resolved with
                // Url.Action in ShowAuthentication.
                return RedirectToAction("ShowAuthentication", new { nextAction = "ModifyPhoneNumber" });
            }
            ViewBag.EnabledPhoneValidateCode = BaseConfig<PhoneMessageConfig>.Instance.Enabled;
            // The key is derived from the PhoneNumber property expression. Storing the setting in
            // HttpContext.Items makes the field required for this request only.
            string key =
                DynamicMetadataHelper.GetMetadataKeyForProperty<ModifyPhoneEmailViewModel, string>(x => x.PhoneNumber);
            HttpContext.Items[key] = new DynamicPropertySetting
            {
                IsRequired = true
            };
            return View("手机号码修改页", new ModifyPhoneEmailViewModel());
        }

        #endregion
    }
}
