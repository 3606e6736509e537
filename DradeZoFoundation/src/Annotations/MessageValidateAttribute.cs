namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 发到手机或邮箱的验证码：按钮调用 Controller 的 GetCodeFunction 发送，地址取自 BasisElement 字段
    /// </summary>
    public abstract class MessageValidateAttribute : BaseAttribute
    {
        protected MessageValidateAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 发送验证码的控制器
        /// </summary>
        public string Controller { get; set; }
        /// <summary>
        /// 发送验证码的操作
        /// </summary>
        public string GetCodeFunction { get; set; }
        /// <summary>
        /// 按钮的文字
        /// </summary>
        public string ButtonText { get; set; }
        /// <summary>
        /// 地址所在的字段
        /// </summary>
        public string BasisElement { get; set; }
    }

    /// <summary>
    /// 手机短信验证码
    /// </summary>
    public class PhoneMessageValidateAttribute : MessageValidateAttribute
    {
        public PhoneMessageValidateAttribute(string displayName) : base(displayName)
        {
        }
    }

    /// <summary>
    /// 邮件验证码
    /// </summary>
    public class EmailMessageValidateAttribute : MessageValidateAttribute
    {
        public EmailMessageValidateAttribute(string displayName) : base(displayName)
        {
        }
    }
}
