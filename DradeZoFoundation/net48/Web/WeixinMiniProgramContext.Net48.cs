/*
 * Holds the member identified for the current request through a WeChat mini-program login key,
 * stored in HttpContext.Items so every reader in the request sees the same instance.
 */
using System.Web;
using DradeZo.Foundation.Principal;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 请求中经微信小程序登录信息键认出的会员（见 WeixinMiniProgramUserAuthorizeAttribute）
    /// </summary>
    public class WeixinMiniProgramContext
    {
        private const string ItemKey = "DradeZo.WeixinMiniProgramContext";

        public static WeixinMiniProgramContext Current
        {
            get
            {
                HttpContext http = HttpContext.Current;
                // Outside a request, each read returns a new instance, so a User assigned there is
                // not kept.
                if (!(http?.Items[ItemKey] is WeixinMiniProgramContext context))
                {
                    context = new WeixinMiniProgramContext();
                    if (http != null)
                    {
                        http.Items[ItemKey] = context;
                    }
                }
                return context;
            }
        }

        /// <summary>
        /// Remains null until set, meaning no member was recognised.
        /// </summary>
        public IUser User { get; set; }
    }
}
