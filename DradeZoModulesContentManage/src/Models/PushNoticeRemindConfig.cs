/*
 * Default settings for notices sent when content is submitted for review, with one on/off switch
 * and one template for each of four channels: mail, short message, phone SMS and push. The
 * constructor gives every template the same sentence, which carries a {Title} placeholder.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Models;

/// <summary>
///     内容提交通知消息配置
/// </summary>
public class PushNoticeRemindConfig : INoticeRemindConfig
{
    /// <summary>
    ///     初始化 <see cref="PushNoticeRemindConfig" /> 类的新实例
    /// </summary>
    public PushNoticeRemindConfig()
    {
        // Mail, short-message and phone SMS notices start switched off, and the attributes on
        // these three channels mark them Hidden.
        EnabledMailNotice = false;
        MailNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
        EnabledMessageNotice = false;
        MessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
        // The phone SMS template is edited in a multiline text field rather than the rich editor
        // used for mail and short messages, so its default is plain text.
        EnabledPhoneMessageNotice = false;
        PhoneMessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
        // Push is the only channel switched on by default and the only one whose attributes set
        // Hidden = false; its tooltip documents {Title}, the placeholder every default template
        // uses.
        EnabledPushMessageNotice = true;
        PushMessageNoticeTemplate = "您有一篇内容待审核，内容标题：{Title}。";
    }

    /// <summary>
    ///     获取或设置 是否启用邮件通知
    /// </summary>
    [Boolean("启用邮件通知", Hidden = true)]
    public bool EnabledMailNotice { get; set; }

    /// <summary>
    ///     邮件通知模板
    /// </summary>
    [ToolTip("{Count}：内容数量" + "<br/>" + "{Titles(3)}：例如内容标题前3条（以逗号分隔）")]
    [UEditor("邮件通知内容模板", ToolBar = ToolBar.Empty, Hidden = true)]
    public string MailNoticeTemplate { get; set; }

    /// <summary>
    ///     启用短消息通知
    /// </summary>
    [Boolean("启用短消息通知", Hidden = true)]
    public bool EnabledMessageNotice { get; set; }

    /// <summary>
    ///     短消息通知模板
    /// </summary>
    [ToolTip("{Count}：内容数量" + "<br/>" + "{Titles(3)}：例如内容标题前3条（以逗号分隔）")]
    [UEditor("短消息通知内容模板", ToolBar = ToolBar.Empty, Hidden = true)]
    public string MessageNoticeTemplate { get; set; }

    /// <summary>
    ///     启用手机短信通知
    /// </summary>
    [Boolean("启用手机短信通知", Hidden = true)]
    public bool EnabledPhoneMessageNotice { get; set; }

    /// <summary>
    ///     手机短信通知模板
    /// </summary>
    [ToolTip("{Count}：内容数量" + "<br/>" + "{Titles(3)}：例如内容标题前3条（以逗号分隔）")]
    [MultilineText("手机短信通知内容模板", Hidden = true)]
    public string PhoneMessageNoticeTemplate { get; set; }

    /// <summary>
    ///     获取或设置 报送数据被退回通知启用与否
    /// </summary>
    [Boolean("启用报送数据被退稿通知", Hidden = false)]
    public bool EnabledPushMessageNotice { get; set; }

    /// <summary>
    ///     获取或设置 报送数据被退稿通知模板
    /// </summary>
    [ToolTip("{Title}：例如内容标题")]
    [MultilineText("报送数据被退稿通知模板", Hidden = false)]
    public string PushMessageNoticeTemplate { get; set; }
}
