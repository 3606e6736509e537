/*
 * Runs the member-facing account pages: AJAX registration, the member center home page, profile
 * editing, email confirmation and password change. The POST handlers check their input in a fixed
 * order and stop at the first failure, logging most failures through Logger or LogRegisterError.
 * Registration answers with JSON tuples, while the profile and password handlers re-render by
 * calling their own GET action so that the form is rebuilt with a ViewData message. Password
 * change relies on session state: the GET action stores a dictionary of random field names under
 * "UserCenterChangePassWord", and the POST refuses to continue without that entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using AutoMapper;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.ViewModels;
using ValidationContext = System.ComponentModel.DataAnnotations.ValidationContext;

namespace DradeZo.Modules.UserManage.Controllers
{
    public partial class AccountController : FrontController
    {
        #region 注册

        /// <summary>
        /// Returns a JSON Tuple whose first item is success and second is the message; every
        /// rejection goes back as (false, message) with GET allowed, never as a redirect.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [CheckLock(RequestType.PageAccess)]
        public ActionResult AjaxRegister(RegisterViewModel registerModel, string returnUrl)
        {
            // With registration switched off in config the action answers NotFound, as if the
            // endpoint did not exist.
            if (!BaseConfig<UserManageConfig>.Instance.EnableRegister)
            {
                return NotFound();
            }

            // A missing session entry is read as an expired page, and the request is rejected
            // before any of the posted values are decoded.
            if (HttpContext.Session["Register_InfoDictionary"] == null)
            {
                LogRegisterError("注册界面打开太久", registerModel.UserName);
                return Json(new Tuple<bool, string>(false, "注册界面打开太久，请重新关闭打开。"), JsonRequestBehavior.AllowGet);
            }

            try
            {
                // The handled model replaces the posted one and is what all later checks see; any
                // exception it throws becomes the single generic "account or password wrong"
                // reply.
                registerModel = HandleRegisterModel(registerModel);
            }
            catch
            {
                LogRegisterError("账号或密码输入有误", registerModel.UserName);
                return Json(new Tuple<bool, string>(false, "账号或密码输入有误，请重新输入。"), JsonRequestBehavior.AllowGet);
            }

            var results = new List<ValidationResult>();
            var validationContext = new ValidationContext(registerModel, null, null);
            // Passing true validates every data annotation on the model, not only Required ones,
            // and any failure gives the same "incomplete" message.
            if (!Validator.TryValidateObject(registerModel, validationContext, results, true))
            {
                LogRegisterError("注册信息填写不完整", registerModel.UserName);
                return Json(new Tuple<bool, string>(false, "注册信息填写不完整。"), JsonRequestBehavior.AllowGet);
            }

            // Email becomes mandatory only when email verification is enabled; otherwise an empty
            // email passes.
            if (BaseConfig<UserManageConfig>.Instance.EnableEmailVerification && String.IsNullOrEmpty(registerModel.Email))
            {
                LogRegisterError("注册信息填写不完整", registerModel.UserName);
                return Json(new Tuple<bool, string>(false, "注册信息填写不完整。"), JsonRequestBehavior.AllowGet);
            }
            var ip = IPHelper.GetClientIP();
            var sessionId = HttpContext.Session.SessionID;
            var strMessage = string.Empty;
            // CheckRegister receives the client IP and session id and writes its rejection reason
            // into strMessage by ref, and that text is sent back to the client unchanged.
            var blCheckRegister = CheckRegister(registerModel, ip, sessionId, ref strMessage, true);
            if (!blCheckRegister)
            {
                LogRegisterError(strMessage, registerModel.UserName);
                return Json(new Tuple<bool, string>(false, strMessage), JsonRequestBehavior.AllowGet);
            }
            // A mapper configuration is built on every request and copies same-named properties
            // from the view model onto a fresh User.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<RegisterViewModel, User>()).CreateMapper();
            var user = mapper.Map<RegisterViewModel, User>(registerModel,new User());
            // A lunar birthday is filled in only when a birthday exists and its type is Lunar; a
            // solar birthday leaves LunarBirthday unset.
            if (user.Birthday != null && user.BirthdayType == BirthdayType.Lunar)
            {
                user.LunarBirthday = new AccountService().ConvertToLunarCalendar(user.Birthday.Value);
            }
            user.LastLoginIPAddress = ip;
            user.LastLoginTime = DateTime.Now;
            // The plain password is passed to Add separately from the mapped user.
            Microsoft.AspNet.Identity.IdentityResult result = new AccountService().Add(user, registerModel.Password);

            if (result.Succeeded)
            {
                Logger.AddLog(LogType.UserOperate, "注册成功", null, registerModel.UserName);
                // With no returnUrl the default is the Manage page; either value then goes through
                // CheckUrlDomain before it is returned.
                returnUrl = string.IsNullOrEmpty(returnUrl) ? Url.Action("Manage", "Account") : returnUrl;
                // The new user is signed in before UserRelation runs, so that call sees a
                // logged-in user.
                new AccountService().SignIn(user, true);
               UserRelation(user);
                returnUrl = CheckUrlDomain(returnUrl);
                // Success produces a three-item tuple that also carries the redirect URL, handed
                // to UserRegisterSuccess rather than Json.
                return UserRegisterSuccess(new Tuple<bool, string, string>(true, "用户注册成功。", returnUrl));
            }

            // The Identity errors are not passed on; the client only gets a generic failure.
            LogRegisterError("用户注册失败。", registerModel.UserName);
            return Json(new Tuple<bool, string>(false, "用户注册失败。"), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region 会员中心首页

        /// <summary>
        /// 会员中心
        /// </summary>
        [UserLoginAuthentication]
        [HttpGet]
        public ActionResult Manage()
        {
            ViewBag.NodeIdentifier = "Manage";
            var config = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);



            var isPromptingWeixinBinding = false;
            // LoginWay is a flag set, so any value that includes WxLogin turns on the binding
            // hint.
            if ((BaseConfig<UserManageConfig>.Instance.LoginWay & Models.LoginWayType.WxLogin) > 0)
            {
                var userId = DradeZo.Foundation.Web.UserManage.GetCurrentUserId();
                // The prompt shows when the current user has no login record whose provider is
                // "微信".
                isPromptingWeixinBinding = new UserLoginLogic().GetEntity(n => n.UserId == userId && n.LoginProvider == "微信") == null;
            }

            ViewBag.IsPromptingWeixinBinding = isPromptingWeixinBinding;
            return View("会员中心首页");
        }
        #endregion

        #region 会员修改页

        /// <summary>
        /// 会员修改页
        /// </summary>
        [UserLoginAuthentication]
        [HttpGet]
        public ActionResult Modify()
        {
            // Even behind the login attribute, a missing user record sends the visitor to Login.
            var user = new AccountService().GetCurrentUser();
            if (user == null)
            {
                return RedirectToAction("Login");
            }

            // Only these display fields reach the edit form; other user data stays out of it.
            var model = new ModifyUserInfoViewModel
            {
               UserName = user.UserName,
                NickName = user.NickName,
                Avatar = user.Avatar,
                Birthday = user.Birthday,
                Position = user.Position,
                BirthdayType = user.BirthdayType
            };
            ViewBag.EnablePhoneMessageValidate = BaseConfig<UserManageConfig>.Instance.EnablePhoneMessageValidate;
            ViewBag.NodeIdentifier = "Modify";
            // Builds the dropdown options from the BirthdayType enum.
            ViewBag.BirthdayTypes = GetEnumSelectList(typeof(BirthdayType));

            var config = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);

            return View("会员修改页", model);
        }
        #endregion

        #region 执行会员修改页/会员中心/修改页

        /// <summary>
        ///  执行会员修改页
        /// </summary>
        [HttpPost]
        [UserLoginAuthentication]
        [ValidateAntiForgeryToken]
        public ActionResult Modify(ModifyUserInfoViewModel  model)
        {
            //判断是否为空
            //是，则提示不能为空
            if (string.IsNullOrEmpty(model.NickName))
            {
                // Every failure re-runs the GET action, so the form is refilled from the stored
                // user and not from the posted values; the message survives because ViewData
                // belongs to the same request.
                Logger.AddLog(LogType.UserOperate, "资料更新失败", "昵称不能为空", model.UserName);
                ViewData["message"] = "资料更新失败，昵称不能为空。";
                return Modify();
            }

            //禁用用户昵称判断
            //是，则提示昵称不合法
             var accountService = new AccountService();
            // Forbidden nicknames are rejected before the duplicate check runs.
            if (accountService.CheckForbidUserNickName(model.NickName))
            {
                ViewData["message"] = "资料更新失败，该昵称不合法。";
                return Modify();
            }

            //判断是否重复
            //是，则提示重复
            bool isExistNickname = accountService.GetIsExistNickName(model.NickName);
            if (isExistNickname)
            {
                ViewData["message"] = "资料更新失败，这个昵称已经有人在使用了。换一个还没有人使用的昵称吧！";
                return Modify();
            }

            //获取当前用户
            User user=accountService.GetCurrentUser();
            // A missing user renders the member center page with a model error instead of the edit
            // form.
            if (user == null)
            {
                ModelState.AddModelError(string.Empty, "用户不存在");
                return Manage();
            }

            //执行更新
            user.NickName = model.NickName;
            // The posted avatar, position and birthday fields overwrite the stored ones as sent;
            // the posted UserName is never applied and is only used for logging.
            user.Avatar = model.Avatar;
            user.Position = model.Position;
            user.Birthday = model.Birthday;
            user.BirthdayType = model.BirthdayType;
            // LunarBirthday is recalculated only for a lunar birthday; otherwise the earlier
            // stored value is kept.
            if (model.Birthday != null && model.BirthdayType == BirthdayType.Lunar)
            {
                user.LunarBirthday = new AccountService().ConvertToLunarCalendar(model.Birthday.Value);
            }
            //执行更新
            Microsoft.AspNet.Identity.IdentityResult result = new AccountService().Update(user);
            //判断更新是否成功
            //不成功则跳转到失败页
            if (!result.Succeeded)
            {
                // The loop returns on its first pass, so only the first Identity error is added to
                // ModelState.
                foreach (string error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error);
                    return Modify();
                }
            }

            // A successful save also ends by re-rendering the edit page, now showing the success
            // message.
            ViewData["message"] = "资料更新成功。";
            Logger.AddLog(LogType.UserOperate, "资料更新成功", null, model.UserName);
            return Modify();
        }
        #endregion
        #region 邮箱验证

        /// <param name="id">用户Id。</param>
        /// <param name="key">验证码。</param>
        [HttpGet]
        public ActionResult EmailConfirmation(int id, string key)
        {
            // Carries the id and key from the confirmation link into the form, where the user must
            // also enter a password.
            return View(new EmailConfirmViewModel
            {
                Id = id,
                Key = key
            });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EmailConfirmation(EmailConfirmViewModel model)
        {
            // The user is loaded only to name the account in the logs and may be null.
            User user = new AccountService().FindById(model.Id);

            // The password must match the account given by model.Id before the confirmation key is
            // tried.
            bool checkPassword = CheckPassword(model.Id, model.Password);
            if (!checkPassword)
            {
                Logger.AddLog(LogType.UserOperate, "邮箱验证", "账号密码错误", user == null ? null : user.UserName);
                return new ErrorResult("账号密码错误。");
            }

            // ConfirmEmail receives the whole model, including Id and Key.
            Microsoft.AspNet.Identity.IdentityResult result = new AccountService().ConfirmEmail(model);
            if (!result.Succeeded)
            {
                Logger.AddLog(LogType.UserOperate, "邮箱验证", "邮箱验证失败", user == null ? null : user.UserName);
                return new ErrorResult("邮箱验证失败。");
            }

            // Loads the user again with GetEntity and signs in with false, unlike the true used
            // after registration and password change.
            new AccountService().SignIn(new AccountService().GetEntity(model.Id), false);
            Logger.AddLog(LogType.UserOperate, "邮箱验证", "邮箱验证成功", user == null ? null : user.UserName);
            return new SuccessResult("邮箱验证成功。", "Manage");
        }

        #endregion

        #region 修改密码

        #region 修改密码页

        [HttpGet]
        public ActionResult ChangePassword()
        {
            var user = new AccountService().GetCurrentUser();
            if (user == null)
            {
                return RedirectToAction("Login");
            }

            // The comparison ignores case, and a missing parameter counts as false, so the warning
            // appears only for an explicit "false".
            if (Request.Query("IsStrongPassword")?.ToLower().Equals("false") ?? false)
            {
                ViewData["message"] = "密码强度不够,请重新输入。";
            }

            //存储字典
            var dic = new Dictionary<string, string>();
            // Three random names are generated on each request and stored against the real field
            // names Password, NewPassword and ConfirmNewPassword.
            string publicKeyPassword = DradeZo.Foundation.Utilities.RsaHelper.GetRandomName();
            string newPassword = DradeZo.Foundation.Utilities.RsaHelper.GetRandomName();
            string confirmNewPassword = DradeZo.Foundation.Utilities.RsaHelper.GetRandomName();
            dic.Add("Password", publicKeyPassword);
            dic.Add("NewPassword", newPassword);
            dic.Add("ConfirmNewPassword", confirmNewPassword);
            ViewBag.InfoDictionary = dic;

            // The first GET stores the dictionary in session; later GETs, including the re-renders
            // from the POST, reuse the stored one and drop the freshly generated names, so the
            // field names stay the same between page render and submit.
            if (HttpContext.Session["UserCenterChangePassWord"] == null)
            {
                HttpContext.Session["UserCenterChangePassWord"] = dic;
            }
            else
            {
                ViewBag.InfoDictionary = (Dictionary<string, string>)HttpContext.Session["UserCenterChangePassWord"];
            }

            ViewBag.NodeIdentifier = "ChangePassword";

            // An empty model is passed, so no posted passwords are written back into the page.
            return View("修改密码页", new ChangePasswordViewModel());
        }

        #endregion

        #region 执行修改密码页

        [HttpPost]
        [ValidateAntiForgeryToken]
        [CheckLock(RequestType.PostData)]
        public ActionResult ChangePassword(ChangePasswordViewModel changePasswordViewModel)
        {
            var msg = string.Empty;
            var user = new AccountService().GetCurrentUser();

            // The session check runs before the user check, so even an anonymous request logs the
            // "page open too long" message.
            if (HttpContext.Session["UserCenterChangePassWord"] == null)
            {
                msg = "界面打开太久，请重新刷新。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                Logger.AddLog(LogType.UserOperate, "修改密码失败", msg, user == null ? null : user.UserName);
                return ChangePassword();
            }

            try
            {
                // Any exception while decoding the fields becomes one generic "input error"
                // message.
                changePasswordViewModel = HandleUserCenterChangePassWord(changePasswordViewModel);
            }
            catch
            {
                msg = "输入有误，请重新输入。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                Logger.AddLog(LogType.UserOperate, "修改密码失败", msg, user == null ? null : user.UserName);
                return ChangePassword();
            }

            // The user is checked only after decoding; a missing user is sent to Login.
            if (user == null)
            {
                return RedirectToAction("Login");
            }

            var results = new List<ValidationResult>();
            var validationContext = new ValidationContext(changePasswordViewModel, null, null);
            if (!Validator.TryValidateObject(changePasswordViewModel, validationContext, results, true))
            {
                // Unlike the other failures, this renders the view directly with the posted model
                // instead of going through the GET action.
                return View("修改密码页", changePasswordViewModel);
            }

            // IsStrongPassword writes the reason into msg, and that reason is shown after the
            // fixed prefix.
            if (!new AccountService().IsStrongPassword(changePasswordViewModel.NewPassword, ref msg))
            {
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = "密码强度不够,请重新输入。" + msg;
                Logger.AddLog(LogType.UserOperate, "修改密码失败", msg, user == null ? null : user.UserName);
                return ChangePassword();
            }

            // If the new password already passes the password check, it equals the current
            // password and is rejected.
            if (CheckPassword(user.Id, changePasswordViewModel.NewPassword))
            {
                msg = "新密码不能与原密码一致。";
                ModelState.AddModelError(string.Empty, msg);
                ViewData["message"] = msg;
                Logger.AddLog(LogType.UserOperate, "修改密码失败", msg, user.UserName);
                return ChangePassword();
            }

            // The service checks the old password; a failure is logged with all errors joined by
            // commas and recorded as a lock attempt under RequestType.PostData, the type named in
            // this action's CheckLock attribute.
            Microsoft.AspNet.Identity.IdentityResult result = new AccountService().ChangePassword(user.Id, changePasswordViewModel.Password, changePasswordViewModel.NewPassword);
            if (!result.Succeeded)
            {
                Logger.AddLog(LogType.UserOperate, "修改密码失败", string.Join(",", result.Errors), user.UserName);
                UserRequestRecorder.AddLockActionHistory(RequestType.PostData);
                foreach (string error in result.Errors)
                {
                    ModelState.AddModelError(string.Empty, error);
                    // Only the first error is added, and the shown message always says the old
                    // password was wrong.
                    ViewData["message"] = "原密码输入错误。";
                    return ChangePassword();
                }
            }

            // After a successful change the user is signed in again before being sent to Manage.
            new AccountService().SignIn(user, true);
            Logger.AddLog(LogType.UserOperate, "修改密码成功", string.Empty, user.UserName);
            return RedirectToAction("Manage", "Account");
        }
        #endregion
        #endregion
    }
}
