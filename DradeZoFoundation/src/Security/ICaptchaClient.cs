using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 验证码校验服务
    /// </summary>
    public interface ICaptchaClient
    {
        /// <summary>
        /// 校验表单中提交的验证码
        /// </summary>
        Task<CaptchaResult> VerifyAsync(IFormCollection form);
    }
}
