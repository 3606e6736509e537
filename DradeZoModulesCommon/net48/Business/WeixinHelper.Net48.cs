/*
 * Completes a WeChat QR-code login. It checks the callback state against the one saved in the
 * session, exchanges the code for an OAuth token using the configured AppId and AppSecret, and
 * reads the user's profile. Results and failures are both returned in one dictionary, so callers
 * only inspect its "error" entry.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DradeZo.Foundation.Config;
using Senparc.Weixin;
using Senparc.Weixin.MP.AdvancedAPIs.OAuth;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 微信扫码登录
    /// </summary>
    public static class WeixinHelper
    {
        /// <summary>
        /// 会话中保存的授权状态的键：发起扫码时写入，回调的 state 须与之相同
        /// </summary>
        public const string StateSessionKey = "WeixinLoginState";

        /// <summary>
        /// 用回调的 code 换取微信用户：结果的 error 为空时成功，并有 unionid、nickname、headimgurl；失败时 error 为原因，
        /// 其他项为空
        /// </summary>
        public static Dictionary<string, object> CheckWeixinCode(string code, string state)
        {
            // All four keys exist from the start, so callers can index them without checking; each
            // failure path only overwrites "error".
            var result = new Dictionary<string, object> { { "error", string.Empty }, { "unionid", string.Empty }, { "nickname", string.Empty }, { "headimgurl", string.Empty } };
            if (string.IsNullOrEmpty(code))
            {
                result["error"] = "未取得微信授权。";
                return result;
            }
            // The state is compared only when the session actually holds a stored value; a missing
            // session or key skips the comparison.
            object expected = HttpContext.Current?.Session?[StateSessionKey];
            // The comparison is ordinal and case-sensitive.
            if (expected != null && !string.Equals(expected.ToString(), state, StringComparison.Ordinal))
            {
                result["error"] = "微信授权的状态不符，请重新扫码。";
                return result;
            }
            WeixinQrCodeLoginConfig config = WeixinQrCodeLoginConfig.Instance;
            OAuthAccessTokenResult token = OAuthApi.GetAccessToken(config.AppId, config.AppSecret, code);
            // A token failure returns immediately with WeChat's errmsg, and the profile call is
            // never made.
            if (token.errcode != ReturnCode.请求成功)
            {
                result["error"] = "微信授权失败：" + token.errmsg;
                return result;
            }
            try
            {
                OAuthUserInfo user = OAuthApi.GetUserInfo(token.access_token, token.openid);
                // When the profile carries no unionid, the one returned with the token is used
                // instead.
                result["unionid"] = user.unionid ?? token.unionid ?? string.Empty;
                result["nickname"] = user.nickname ?? string.Empty;
                result["headimgurl"] = user.headimgurl ?? string.Empty;
            }
            catch (ErrorJsonResultException e)
            {
                // Only ErrorJsonResultException is turned into an error message; any other
                // exception from GetUserInfo reaches the caller.
                result["error"] = "获取微信用户信息失败：" + e.Message;
            }
            return result;
        }
    }
}
