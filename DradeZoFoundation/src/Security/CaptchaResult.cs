/*
 * Outcome of a captcha check: a success flag plus an accompanying message.
 */
namespace DradeZo.Foundation.Security
{
    /// <summary>
    /// 验证码的校验结果
    /// </summary>
    public class CaptchaResult
    {
        public bool Succeed { get; set; }

        public string Message { get; set; }
    }
}
