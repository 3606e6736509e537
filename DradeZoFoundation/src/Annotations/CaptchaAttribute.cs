/*
 * Marks a captcha input; only the display name is added to BaseAttribute.
 */
namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 图片验证码
    /// </summary>
    public class CaptchaAttribute : BaseAttribute
    {
        public CaptchaAttribute(string displayName) : base(displayName)
        {
        }
    }
}
