// Stand-in for the Senparc WeChat SDK: registration at start (kept, no server is called), the OAuth calls of WeChat's
// QR-code sign-in and the mini-program's session check. WeChat's servers are outside: every code and session is
// answered as an unknown one (errcode 40029 / 87009), so nobody is signed in through WeChat.
using System.Collections.Generic;

namespace Senparc.Weixin
{
    /// <summary>WeChat's answer codes (the ones the callers read).</summary>
    public enum ReturnCode
    {
        请求成功 = 0,
        不合法的oauth_code = 40029,
        无效的签名 = 87009
    }

    /// <summary>An answer of WeChat's API.</summary>
    public class WxJsonResult
    {
        public ReturnCode errcode { get; set; }

        public string errmsg { get; set; }
    }
}

namespace Senparc.CO2NET
{
    using Senparc.CO2NET.RegisterServices;

    /// <summary>The SDK's global settings.</summary>
    public class SenparcSetting
    {
        public bool IsDebug { get; set; }
    }

    /// <summary>The SDK's global registration.</summary>
    public static class Register
    {
        public static IRegisterService UseSenparcGlobal(IRegisterService registerService, bool autoScanExtensionCacheStrategies = false)
        {
            return registerService;
        }
    }
}

namespace Senparc.CO2NET.RegisterServices
{
    /// <summary>What was registered at start.</summary>
    public interface IRegisterService
    {
        SenparcSetting Setting { get; }

        IDictionary<string, string> Accounts { get; }
    }

    public class RegisterService : IRegisterService
    {
        private RegisterService(SenparcSetting setting)
        {
            Setting = setting;
        }

        public SenparcSetting Setting { get; }

        public IDictionary<string, string> Accounts { get; } = new Dictionary<string, string>();

        public static RegisterService Start(SenparcSetting setting)
        {
            return new RegisterService(setting);
        }
    }
}

namespace Senparc.Weixin.MP
{
    using Senparc.CO2NET.RegisterServices;

    /// <summary>Registration of official-account and mini-program accounts: kept by AppId.</summary>
    public static class Register
    {
        public static IRegisterService RegisterMpAccount(this IRegisterService registerService, string appId, string appSecret, string name)
        {
            registerService.Accounts[appId] = name;
            return registerService;
        }

        public static IRegisterService RegisterMpJsApiTicket(this IRegisterService registerService, string appId, string appSecret, string name)
        {
            registerService.Accounts[appId] = name;
            return registerService;
        }
    }
}

namespace Senparc.Weixin.MP.AdvancedAPIs.OAuth
{
    /// <summary>The answer to exchanging an OAuth code.</summary>
    public class OAuthAccessTokenResult : WxJsonResult
    {
        public string access_token { get; set; }

        public string openid { get; set; }

        public string unionid { get; set; }
    }

    /// <summary>A WeChat user's profile.</summary>
    public class OAuthUserInfo
    {
        public string openid { get; set; }

        public string nickname { get; set; }

        public string headimgurl { get; set; }

        public string unionid { get; set; }
    }

    /// <summary>WeChat's OAuth: no code is known here.</summary>
    public static class OAuthApi
    {
        public static OAuthAccessTokenResult GetAccessToken(string appId, string secret, string code, string grantType = "authorization_code")
        {
            return new OAuthAccessTokenResult { errcode = ReturnCode.不合法的oauth_code, errmsg = "invalid code" };
        }

        public static OAuthUserInfo GetUserInfo(string accessToken, string openId)
        {
            throw new ErrorJsonResultException(new WxJsonResult { errcode = ReturnCode.不合法的oauth_code, errmsg = "invalid access_token" });
        }
    }
}

namespace Senparc.Weixin.WxOpen.AdvancedAPIs.WxApp
{
    /// <summary>The mini-program's API: no session is known here.</summary>
    public static class WxAppApi
    {
        public static WxJsonResult CheckSession(string appId, string sessionKey, string signature, string rawData, string sigMethod)
        {
            return new WxJsonResult { errcode = ReturnCode.无效的签名, errmsg = "invalid signature" };
        }
    }
}

namespace Senparc.Weixin
{
    /// <summary>An error answer of WeChat's API, thrown.</summary>
    public class ErrorJsonResultException : System.Exception
    {
        public ErrorJsonResultException(WxJsonResult result) : base(result.errmsg)
        {
            JsonResult = result;
        }

        public WxJsonResult JsonResult { get; }
    }
}
