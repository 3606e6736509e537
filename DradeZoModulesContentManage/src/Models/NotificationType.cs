using System;
using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 消息类型
    /// </summary>
    [Flags]
    public enum NotificationType
    {
        /// <summary>
        /// 不通知
        /// </summary>
        [Display(Name = "不通知")] None = 0,
        /// <summary>
        /// 短消息通知
        /// </summary>
        [Display(Name = "短消息通知")] ShortMessage = 1,

        /// <summary>
        /// 手机短信通知
        /// </summary>
        [Display(Name = "手机短信通知")] PhoneMessage = 2,

        /// <summary>
        /// 邮箱通知
        /// </summary>
        [Display(Name = "邮件通知")] EmailNotification = 4
    }
}
