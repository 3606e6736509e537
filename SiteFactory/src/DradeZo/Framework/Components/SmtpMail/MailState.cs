namespace DradeZo.Framework.Components.SmtpMail
{
    /// <summary>
    /// 邮件发送结果
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum MailState
    {
        Success = 0,
        Send_OK = 0,
        Failed = 1
    }
}
