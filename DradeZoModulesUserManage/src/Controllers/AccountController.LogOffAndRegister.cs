/*
 * Handles sign-out, the current user's display name, the user-exists check and the registration
 * page for the front-end account controller. LogOff and AjaxLogOff clear the cached identity data
 * before signing out. AjaxCurrentUserName returns a nickname only after checking that the user
 * exists, has Normal status, is not locked on the current site and still matches the password hash
 * held by the site context. Register and GetModelSession both put a dictionary of field names into
 * ViewBag. Register also keeps that dictionary in the session, so the names stay the same on later
 * page loads.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.ViewModels;
using DradeZo.Foundation.Logging;
using Microsoft.AspNet.Identity;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.UserManage.Controllers
{
    /// <summary>
    /// 用户账户控制器类
    /// </summary>
    public partial class AccountController : FrontController
    {
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult GetModelSession()
        {

            // The dictionary from EncryptHandleModel is read by five fixed keys, so it must
            // contain every one of them for the JSON to be built.
            ViewBag.InfoDictionary = EncryptHandleModel(typeof(LoginViewModel));
            return Json(new
            {
                username = ViewBag.InfoDictionary["username"],
                password = ViewBag.InfoDictionary["password"],
                validatecode = ViewBag.InfoDictionary["validatecode"],
                phonemessagevalidatecode = ViewBag.InfoDictionary["phonemessagevalidatecode"],
                phonenumber = ViewBag.InfoDictionary["phonenumber"]
            });
        }

        #region 前台特效

        /// <summary>
        /// 退出登录
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult LogOff()
        {
            //退出前，先删除UserInfo缓存，避免残留数据
            RemoveIdentityAuthenticationCache();
            //退出登录
            new AccountService().SignOut();
            // After the cache is cleared and the user is signed out, the browser is sent to this
            // controller's Login action. AjaxLogOff does the same two steps but returns nothing
            // and skips the anti-forgery check.
            return RedirectToAction("Login", "Account");
        }

        /// <summary>
        /// 退出登录(ajax方式请求)
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public void AjaxLogOff()
        {
            //退出前，先删除UserInfo缓存，避免残留数据
            RemoveIdentityAuthenticationCache();
            //退出登录
            new AccountService().SignOut();
        }

        /// <summary>
        ///  获取当前登录用户名(ajax方式请求)
        /// </summary>
        [DisableValidateAntiForgeryToken, OwnReferer]
        public ActionResult AjaxCurrentUserName()
        {
            //获取本次请求用户Id
            int userId = new AccountService().GetCurrentUserId();
            // The name stays empty unless every check below passes. Every response from this
            // method carries result = false, so callers can only use name.
            string name = string.Empty;
            // A user id of zero or less means no one is signed in, and the code falls through to
            // the final response with an empty name.
            if (userId > 0)
            {
                User user = UserManager.FindById(userId);
                if (user != null)
                {
                    if (user.Status == UserStatus.Normal)
                    {
                        #region 会员锁定与否判断
                        // Locks apply per site: only a relation for this user and the current
                        // SiteId with Locked set to true blocks the name.
                        if (new UserSiteRelationService().Exists(r => r.UserId == user.Id && r.SiteId == SiteContext.Current.SiteId && r.Locked == true))
                        {
                            return Json(new
                            {
                                name = name,
                                result = false
                            }, JsonRequestBehavior.AllowGet);
                        }
                        #endregion

                        #region 当前登录用户密码校验
                        //开始验证本次请求过来用户是否有效、密码是否匹配
                        if (SiteContext.Current.User == null || (SiteContext.Current.User.PasswordHash != null && SiteContext.Current.User.PasswordHash != user.PasswordHash))
                        {
                            // This is reached when the site context has no user, or when its
                            // non-null password hash differs from the stored one. An example is a
                            // password changed after sign-in. A null hash in the context skips the
                            // comparison.
                            return Json(new { name = string.Empty, result = false }, JsonRequestBehavior.AllowGet);
                        }
                        #endregion
                        // A user whose status is not Normal never gets here and receives the final
                        // response with an empty name.
                        name = user.NickName;
                    }
                }
                else {
                    // The request's identity points to a user record that no longer exists, so the
                    // user is signed out before the empty name is returned.
                    new AccountService().SignOut();
                    return Json(new
                    {
                        name = name,
                        result = false
                    }, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(new
            {
                name = name,
                result = false
            }, JsonRequestBehavior.AllowGet);
        }

        #endregion



        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        [CheckLock(RequestType.Get), HttpGet]
        public ActionResult Exists(User model, string propertyName)
        {
            // The result is negated, so the JSON is true when no user matches the given property
            // value and false when one already exists.
            return Json(!new BaseLogic<User, UserManage.Data.UserRepository>().RemoteExists(model, propertyName), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// 用户注册
        /// </summary>
        [HttpGet]
        public ActionResult Register(string returnUrl)
        {
            // Each form field gets a freshly generated random name on every call.
            var InfoDictionary = new Dictionary<string, string>();
            InfoDictionary.Add("username", RsaHelper.GetRandomName());
            InfoDictionary.Add("password", RsaHelper.GetRandomName());
            InfoDictionary.Add("confirmpassword", RsaHelper.GetRandomName());

            ViewBag.InfoDictionary = InfoDictionary;

            // Only the first visit in a session stores the new dictionary. Later GETs reuse the
            // stored one, so field names stay fixed for the session and the freshly generated
            // names are dropped.
            if (HttpContext.Session["Register_InfoDictionary"] == null)
            {
                HttpContext.Session["Register_InfoDictionary"] = InfoDictionary;
            }
            else
            {
                ViewBag.InfoDictionary = HttpContext.Session["Register_InfoDictionary"] as Dictionary<string, string>;
            }
            ViewBag.ReturnUrl = returnUrl;

            ViewBag.EditState = EditState.Create;
            ViewBag.EnableRegister = true;
            ViewBag.BirthdayTypes = GetEnumSelectList(typeof(BirthdayType));
            ViewBag.EnablePhoneMessageValidate = BaseConfig<UserManageConfig>.Instance.EnablePhoneMessageValidate;
            if (!BaseConfig<UserManageConfig>.Instance.EnableRegister) ViewBag.EnableRegister = false;
            ViewBag.EnableEmailVerification = BaseConfig<UserManageConfig>.Instance.EnableEmailVerification;
            if (!BaseConfig<UserManageConfig>.Instance.EnableRegister) ViewBag.EnableRegister = false;
            string viewPath;
            var siteconfig = new SiteUserConfigLogic().GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // Example: if the site has no config row, siteconfig?.RegisterViewPath is null,
            // IsNullOrEmpty is true, and the global RegisterViewPath is used.
            viewPath = String.IsNullOrEmpty(siteconfig?.RegisterViewPath) ? BaseConfig<UserManageConfig>.Instance.RegisterViewPath : siteconfig?.RegisterViewPath;

            // The view is rendered with a new, empty RegisterViewModel.
            return TemplateView(@viewPath, new RegisterViewModel(), true, true);
        }
    }
}
