// Stand-in for the WeChat mini-program sign-in (a sign-in service that cannot be had here):
// the mini-program member of a request is the member the host's IUserProvider reports as signed in.
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 当前请求的微信小程序会员
    /// </summary>
    public class WeixinMiniProgramContext
    {
        private WeixinMiniProgramContext(IUser user)
        {
            User = user;
        }

        /// <summary>
        /// 当前请求的上下文；没有请求时会员为 null
        /// </summary>
        public static WeixinMiniProgramContext Current
        {
            get
            {
                var provider = HttpContextTemp.Current?.RequestServices.GetService<IUserProvider>();
                return new WeixinMiniProgramContext(provider?.GetCurrentUserInfo());
            }
        }

        /// <summary>
        /// 已登录的会员；未登录时为 null
        /// </summary>
        public IUser User { get; }
    }
}
