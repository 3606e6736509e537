/*
 * Tracks whether the signed-in user has passed an extra identity check by looking for an entry in
 * PowerCache whose key joins the user name, a session identifier and the client IP. One key uses
 * the web session ID and another uses the fixed marker "weixinsessionId". The check drops the
 * marker entry before it tests the web key, and removal clears both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Services;
using System.ComponentModel.DataAnnotations;
using System.Security.Principal;
using DradeZo.Foundation.IPLimit;
using Microsoft.AspNet.Identity;
using DradeZo.Modules.UserManage;
using Newtonsoft.Json.Linq;
using Microsoft.AspNet.Identity.EntityFramework;

namespace DradeZo.Modules.UserManage.Controllers
{
    public partial class AccountController:FrontController
    {
        #region 权限验证

        /// <summary>
        /// 验证当前用户授权信息
        /// </summary>
        /// <returns></returns>
        private bool CheckIdentityAuthentication()
        {   
            User user = new AccountService().GetCurrentUser();
            // Without a current user there is no name to build a key from, so the check fails at
            // once.
            if (user == null)
            {
                return false;
            }
            //修正当前用户在用小程序情况下打开网站版问题，网站版强制清空小程序缓存即可
            string identityWxkey= GetIdentityAuthenticationCacheKey(user.UserName, "weixinsessionId");
            // The marker entry is removed before the website key is tested, so a leftover
            // mini-program entry for this user and IP does not survive a website visit.
            if (PowerCache.Contains(identityWxkey))
            {
                PowerCache.Remove(identityWxkey);
                SetIdentityAuthentication("");//这里使用空字符
            }
            //恢复正常网站操作权限鉴定
            string identitykey = GetIdentityAuthenticationCacheKey(user.UserName);
            // Because the key contains the client IP, a request from a different IP builds a
            // different key and returns false.
            return PowerCache.Contains(identitykey);
        }
        /// <summary>
        /// 清除用户
        /// </summary>
        private void RemoveIdentityAuthenticationCache()
        {
            User user = new AccountService().GetCurrentUser();
            // With no current user nothing is removed; each key is tested on its own, so either
            // may already be absent.
            if (user != null)
            {
                //清除网站版
                string identitykey = GetIdentityAuthenticationCacheKey(user.UserName);
                string identityWxkey = GetIdentityAuthenticationCacheKey(user.UserName, "weixinsessionId");
                if (PowerCache.Contains(identitykey))
                {
                    PowerCache.Remove(identitykey);
                }
                //清除小程序
                if (PowerCache.Contains(identityWxkey))
                {
                    PowerCache.Remove(identityWxkey);
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取权限验证缓存键
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="sessionId"></param>
        private string GetIdentityAuthenticationCacheKey(string userName, string sessionId="")
        {
            string clientIp = IPHelper.GetClientIP();
            // A null or empty sessionId falls back to the current session ID, which builds the
            // website key; passing the marker keeps the key independent of the session.
            if (string.IsNullOrEmpty(sessionId))
            {
                sessionId = HttpContext.Session.SessionID;
            }
            return userName + "-" + sessionId + "-" + clientIp;
        }
    }
}
