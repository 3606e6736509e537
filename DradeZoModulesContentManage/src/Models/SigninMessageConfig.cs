/*
 * Default settings for the notice telling a user that an article is waiting to be signed for, sent
 * by mail or by phone SMS, each with its own {Title} template.
 */
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
/// 签收通知消息配置
/// </summary>
public class SigninMessageConfig
{
    /// <summary>
    /// 初始化<see cref="SigninMessageConfig"/> 实例
    /// </summary>
    public SigninMessageConfig()
    {
        // Mail notices start switched on and phone SMS notices start switched off.
        EnabledMailNotice = true;
        // The mail default writes its paragraph tags as HTML entities, while the SMS default is
        // plain text.
        MailNoticeTemplate = "&lt;p&gt;您有一篇文章待签收，文章标题：{Title}&lt;/p&gt;";
        EnabledPhoneMessageNotice = false;
        PhoneMessageNoticeTemplate = "您有一篇文章待签收，文章标题：{Title}";
    }

    /// <summary>
    /// 是否启用邮件通知
    /// </summary>
    [Boolean("启用邮件通知")]
    public bool EnabledMailNotice { get; set; }

    /// <summary>
    /// 邮件内容模板
    /// </summary>
    [ToolTip("{Title}：内容标题")]
    [UEditor("邮件通知内容模板", ToolBar = ToolBar.Empty)]
    public string MailNoticeTemplate { get; set; }

    /// <summary>
    /// 是否启用手机短息通知
    /// </summary>
    [Boolean("启用手机短信通知")]
    public bool EnabledPhoneMessageNotice { get; set; }

    /// <summary>
    /// 手机短信通知内容模板
    /// </summary>
    [ToolTip("{Title}：内容标题")]
    [MultilineText("手机短信通知内容模板")]
    public string PhoneMessageNoticeTemplate { get; set; }
}
