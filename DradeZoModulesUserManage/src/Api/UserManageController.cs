/*
 * Exposes Web API actions for looking up a member and for signing in members from a mini-program
 * client. Both POST actions exchange the client's Code for an openId and session key through
 * UserLoginLogic.GetSessionKeyAndOpenId. They then use that session key to decrypt EncryptedData
 * with IV. Each stores a fresh login-info string and its SHA-1 key on the user record and returns
 * that key in msg. BingUserByUserName locates or auto-registers a user by the decrypted unionid,
 * while PhoneNumberLogin runs under WeixinMiniProgramUserAuthorize and attaches or merges accounts
 * by the decrypted phone number.
 */
using System;
using System.Web.Http;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.ViewModels;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Api
{
    /// <summary>
    /// 会员api接口控制器类
    /// </summary>
    public class UserManageController : ApiController
    {
        public UserManageController()
        {
            Logic = new UserLogic();
        }
        /// <summary>
        /// The setter is protected, so a subclass can replace the UserLogic created in the
        /// constructor; in the code shown only GetUserById reads it.
        /// </summary>
        protected UserLogic Logic
        {
            get;
            set;
        }

        /// <summary>
        /// 根据ID获取会员
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns>会员</returns>
        [DisableValidateAntiForgeryToken]
        public IHttpActionResult GetUserById(int userId)
        {
            var user = Logic.GetEntity(userId);
            // A missing user gives a JSON null body rather than an error status, so callers must
            // test the body for null.
            if (user == null)
            {
                return Json<Object>(null);
            }
            // Only Id and UserName are projected, so no other user field reaches the response.
            Object result = new
            {
                UserId = user.Id,
                UserName = user.UserName
            };
            return Json(result);
        }

        /// <summary>
        /// 根据用户名绑定用户
        /// </summary>
        /// <param name="userViewModel">用户视图</param>
        /// <returns></returns>
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public IHttpActionResult BingUserByUserName(UserViewModel userViewModel)
        {
            var userLoginLogic = new UserLoginLogic();
            try
            {
                // The dictionary is read by the keys "sessionKey" and "openId"; if either is
                // absent the lookup throws, and the catch below turns that into the generic
                // failure reply.
                var dict = userLoginLogic.GetSessionKeyAndOpenId(userViewModel.Code);
                var unionid = userLoginLogic.GetUnionid(dict["sessionKey"], userViewModel.EncryptedData, userViewModel.IV);
                // loginInfo joins openId and session key with a colon, while loginInfoKey hashes
                // the same pair plus a 10-character random suffix, so repeated calls with one
                // session still yield different keys.
                var loginInfo = dict["openId"] + ":" + dict["sessionKey"];
                var loginInfoKey = dict["openId"] + dict["sessionKey"] + RandomHelper.GetNoSymbolRandomString(10);
                loginInfoKey = DataCrypto.Sha1(loginInfoKey);
                // When no unionid is decrypted the whole block is skipped and the method reaches
                // the final failure reply.
                if (unionid != null)
                {
                    //Unionid已经存在
                    var userLogin = userLoginLogic.GetEntity(r => r.ProviderKey == unionid);

                    // No login row for this unionid means a new account is auto-registered.
                    if (userLogin == null)
                    {
                        var authenticationService = new AccountService();

                        var password = authenticationService.GetStrongPassword();

                        // The register switch is checked before any account is created; when it is
                        // off the reply carries success false and the closed-registration message.
                        if (!BaseConfig<Configurations.UserManageConfig>.Instance.EnableRegister)
                        {
                            const string msg = "会员注册功能已关闭，不允许注册新的会员！";
                            return Json(new { success = false, isBing = false, msg = msg });
                        }

                        var registrationViewModel = new AutoRegistrationViewModel
                        {
                            UserName = password, //防止用户名重复
                            NickName = userViewModel.NickName,
                            Avatar = userViewModel.Avatar,
                            WeixinMiniProgramLoginInfo = loginInfo,
                            WeixinMiniProgramLoginInfoKey = loginInfoKey
                        };

                        var registrationMessage = string.Empty;
                        // A null result drops through to the final failure reply, and the text
                        // placed in registrationMessage is not returned to the client.
                        var registeredUser = authenticationService.AutoRegistration(registrationViewModel, ref registrationMessage);

                        if (registeredUser != null)
                        {
                            //添加默认会员组
                            registeredUser = authenticationService.AddDefaultUserGroup(registeredUser, SiteContext.Current.SiteId);

                            // Binding the unionid to the new user id makes the next call with this
                            // unionid take the else branch instead of registering again.
                            userLoginLogic.BingUserByUnionid(unionid, registeredUser.Id);

                            var obj = new { success = true, isBing = false, msg = loginInfoKey };
                            return Json(obj);
                        }
                    }
                    else
                    {

                        //修改用户微信登录信息

                        var userLogic = new UserLogic();
                        // The login row may point to a user that no longer exists, so the login
                        // info is only written when the user is found.
                        var user = userLogic.GetEntity(userLogin.UserId);
                        if (user != null)
                        {
                            user.WeixinMiniProgramLoginInfo = loginInfo;
                            user.WeixinMiniProgramLoginInfoKey = loginInfoKey;
                            userLogic.Update(user);
                        }

                        // A user who already has a phone number gets the success reply here;
                        // otherwise the reply after this block is returned for the phone-binding
                        // case.
                        if (user != null && !string.IsNullOrEmpty(user.PhoneNumber))
                        {
                            var obj = new { success = true, isBing = false, msg = loginInfoKey };
                            return Json(obj);
                        }

                        //需要绑定手机号
                        var bindPhoneReply = new { success = true, isBing = false, msg = loginInfoKey };
                        return Json(bindPhoneReply);
                    }
                }
            }
            catch
            {

                // Any exception, from decryption, the lookups or the updates, yields the same
                // failure JSON, so the cause never reaches the client.
                return Json(new { success = false, isBing = false, msg = "注册失败！" });
            }
            return Json(new { success = false, isBing = false, msg = "注册失败！" });
        }

        /// <summary>
        /// iPhone授权解密登录
        /// </summary>
        /// <param name="userViewModel">用户视图</param>
        /// <returns></returns>
        [HttpPost]
        [WeixinMiniProgramUserAuthorize]
        [DisableValidateAntiForgeryToken]
        public IHttpActionResult PhoneNumberLogin(UserViewModel userViewModel)
        {
            var userLoginLogic = new UserLoginLogic();
            var userLogic = new UserLogic();
            var accountService = new AccountService();
            try
            {
                //获取手机号码
                var dict = userLoginLogic.GetSessionKeyAndOpenId(userViewModel.Code);
                // The phone number is decrypted with the session key obtained from this same Code,
                // so Code, EncryptedData and IV must come from one client exchange.
                var phoneNumber = userLoginLogic.GetPhoneNumber(dict["sessionKey"], userViewModel.EncryptedData, userViewModel.IV);

                // The user id comes from WeixinMiniProgramContext, not from the request body.
                var userId = WeixinMiniProgramContext.Current.User.Id;

                #region 验证用户是否可登录

                var userLogin = userLoginLogic.GetEntity(r => r.UserId == userId);

                // Without a login row for the current user the request is refused with isAuthorize
                // false.
                if (userLogin == null)
                {
                    return Json(new { success = false, isAuthorize = false, msg = "登录失败！" });
                }

                var user = userLogic.GetEntity(userLogin.UserId);

                #endregion

                // New login values are generated on every call and overwrite the ones stored on
                // the user, replacing the key returned by an earlier call.
                var loginInfo = dict["openId"] + ":" + dict["sessionKey"];
                var loginInfoKey = dict["openId"] + dict["sessionKey"] + RandomHelper.GetNoSymbolRandomString(10);
                loginInfoKey = DataCrypto.Sha1(loginInfoKey);

                if (user != null)
                {
                    user.WeixinMiniProgramLoginInfo = loginInfo;
                    user.WeixinMiniProgramLoginInfoKey = loginInfoKey;
                    userLogic.Update(user);
                }

                // Looks for any account that already holds the decrypted phone number.
                var existingUser = userLogic.GetEntity(x => x.PhoneNumber == phoneNumber);

                // When that account differs from the current user, UserMerge gets the existing
                // account's id first and the current id second; for example, existing 7 and
                // current 12 call UserMerge(7, 12). Otherwise the phone number is written to the
                // current user.
                if (existingUser != null && user != null && existingUser.Id != user.Id)
                {
                    //merge
                   accountService.UserMerge(existingUser.Id, user.Id);
                }
                else
                {
                    user.PhoneNumber = phoneNumber;
                    userLogic.Update(user);
                }

                // The success reply carries the new loginInfoKey in msg.
                var obj = new { success = true, isAuthorize = true, msg = loginInfoKey };
                return Json(obj);


            }
            catch
            {
                return Json(new { success = false, isAuthorize = false, msg = "登录失败！" });
            }
        }
    }
}
