// Stand-in for the captcha service (an outside verification service that cannot be had here):
// no captcha can be issued or checked, so every verification fails unless a test's own call sets Passes.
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
        /// <summary>
        /// 校验结果；仅测试自己设置
        /// </summary>
        public bool Passes { get; set; }

        public Task<CaptchaResult> VerifyAsync(IFormCollection form)
        {
            return Task.FromResult(Passes ? new CaptchaResult { Succeed = true } : new CaptchaResult { Succeed = false, Message = "验证码服务不可用" });
        }
    }
}
