// Stand-in for the captcha service (an outside verification service that cannot be had here):
// no captcha can be issued or checked, so every verification fails.
using System.Threading.Tasks;
using DradeZo.Foundation.Security;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Stubs.Captcha
{
    /// <summary>
    /// 验证码服务的替身：没有可用的验证码服务，校验总是不通过
    /// </summary>
    public class UnavailableCaptchaClient : ICaptchaClient
    {
        public Task<CaptchaResult> VerifyAsync(IFormCollection form)
        {
            return Task.FromResult(new CaptchaResult { Succeed = false, Message = "验证码服务不可用" });
        }
    }
}
