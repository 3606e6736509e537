/*
 * Stores links between local user ids and WeChat identities as UserLogin rows, and reads WeChat
 * mini-program login data. A client login code goes to GetSessionKeyAndOpenId for a session key.
 * That key, with the client's encrypted data and iv, lets GetUnionid or GetPhoneNumber decrypt one
 * field. The unionid is then stored through BingWeixinUser or BingUserByUnionid, and
 * UnBingWeixinUser removes a user's links.
 */
using Microsoft.AspNet.Identity.EntityFramework;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class UserLoginLogic : BaseLogic<UserLogin, GenericRepository<UserLogin, CommonDbContext>>
    {
        public void BingWeixinUser(string unionid, int userId, string loginProvider = "微信", string nickName = "")
        {
            // Links a unionid to this user. The existing row is looked up first. Then rows giving
            // the same ProviderKey to any other user are deleted, so afterwards the unionid maps
            // only to this user. A row is added only when none exists, so repeated calls leave a
            // single row.
            var logic = new UserLoginLogic();
            var userlogin = logic.GetEntity(r => r.UserId == userId && r.ProviderKey == unionid);
            BatchDelete(r => r.ProviderKey == unionid && r.UserId != userId);
            if (userlogin == null)//不存在该绑定
            {
                userlogin = new UserLogin
                {
                    LoginProvider = loginProvider,
                    UserId = userId,
                    ProviderKey = unionid,
                    NickName = nickName
                };
                Add(userlogin);
            }


        }

        public void UnBingWeixinUser(int userId)//解开微信绑定
        {
            // Removes only rows whose provider is the 微信 name that BingWeixinUser uses by default;
            // links stored under another provider name stay.
            BatchDelete(r => r.LoginProvider == "微信" && r.UserId == userId);
        }

        /// <summary>
        /// 公众号绑定用户
        /// </summary>
        /// <param name="unionid"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public string BingUserByUnionid(string unionid, int userId)
        {
            // Unlike BingWeixinUser, other users' rows with this unionid are kept, so one unionid
            // can be linked to several users; the returned value is just userId as text.
            var logic = new UserLoginLogic();
            var userlogin = logic.GetEntity(r => r.UserId == userId && r.ProviderKey == unionid);
            if (userlogin == null)//不存在该绑定
            {
                userlogin = new UserLogin
                {
                    LoginProvider = "微信",
                    UserId = userId,
                    ProviderKey = unionid
                };
                Add(userlogin);
            }

            return userId.ToString();
        }

        /// <summary>
        /// 微信小程序获取sessionkey和openId
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetSessionKeyAndOpenId(string code)
        {
            Dictionary<string, string> info = new Dictionary<string, string>();
            HttpClient http = new HttpClient();
            string appId = WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppId;
            string secret = WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppSecret;
            // Queries the WeChat jscode2session endpoint with the mini-program app id and secret
            // from WeixinQrCodeLoginConfig, blocking on .Result instead of awaiting.
            string url = "https://api.weixin.qq.com/sns/jscode2session" + "?appid=" + appId + "&secret=" + secret + "&js_code=" + code;
            var response = http.GetAsync(url).Result;
            var json = response.Content.ReadAsStringAsync().Result;
            // When the reply lacks session_key or openid, as an error reply does, Value<string>
            // yields null and that null is stored under the key.
            var sessionKey = JObject.Parse(json).Value<string>("session_key");
            info.Add("sessionKey", sessionKey);
            var openId = JObject.Parse(json).Value<string>("openid");//获取openid
            info.Add("openId", openId);
            return info;
        }

        /// <summary>
        /// 获取小程序用户unionId
        /// </summary>
        /// <param name="sessionKey"></param>
        /// <param name="encryptedData"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public string GetUnionid(string sessionKey, string encryptedData, string iv)
        {
            var aesHelper = new AesHelper();
            var message = aesHelper.DecryptForWeChatApplet(encryptedData, sessionKey, iv);//解密获取用户信息
            // The decrypted payload is JSON; only its unionId field is returned, or null when it
            // is absent, and GetPhoneNumber does the same for phoneNumber.
            message = JObject.Parse(message).Value<string>("unionId");//获取unionid
            return message;
        }
        /// <summary>
        /// 获取小程序用户的手机号
        /// </summary>
        /// <param name="sessionKey"></param>
        /// <param name="encryptedData"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public string GetPhoneNumber(string sessionKey, string encryptedData, string iv)
        {
            var aesHelper = new AesHelper();
            var message = aesHelper.DecryptForWeChatApplet(encryptedData, sessionKey, iv);//解密获取用户信息
            message = JObject.Parse(message).Value<string>("phoneNumber");//获取手机号
            return message;
        }
    }

}
