/*
 * Holds the settings for reminders about content that is nearly overdue or already overdue. There
 * are three channels: email, site message and phone text. Each channel has an on/off flag and a
 * body template with brace placeholders such as {管理员名字} and {已经过期的节点数量}.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.ContentManage.Models
{
    public class ContentUpdateRemindConfig
    {
        /// <summary>
        /// Every channel starts disabled, so no reminder is sent until one is switched on. Each
        /// template still gets a default body, so a channel that is enabled later does not start
        /// out empty.
        /// </summary>
        public ContentUpdateRemindConfig()
        {
            //---新增内容即将逾期时的提醒设置 start---
            EmailEnabled = false;
            // The email default is stored with its HTML tags entity-escaped (&lt;p&gt; rather than
            // <p>). It carries the same placeholders as the site-message default.
            EmailTemplate =
                    "&lt;p&gt;请{管理员名字}管理员注意：&amp;nbsp;&lt;/p&gt;&lt;p&gt;{即将逾期的内容需要更新}。&lt;/p&gt;&lt;p&gt;即将逾期的节点数量：{即将逾期的节点数量}。&lt;/p&gt;&lt;p&gt;最近即将逾期日期：{最近即将逾期日期}。&lt;/p&gt;&lt;p&gt;{已经过期的内容需要更新}。&lt;/p&gt;&lt;p&gt;已经过期的节点数量：{已经过期的节点数量}。&lt;/p&gt;&lt;p&gt;请尽快更新。\r\n&amp;nbsp;\r\n &amp;nbsp; &amp;nbsp;&lt;/p&gt;";
            MessageEnabled = false;
            MessageTemplate =
                    "&lt;p&gt;请{管理员名字}管理员注意：&amp;nbsp;&lt;/p&gt;&lt;p&gt;{即将逾期的内容需要更新}。&lt;/p&gt;&lt;p&gt;即将逾期的节点数量：{即将逾期的节点数量}。&lt;/p&gt;&lt;p&gt;最近即将逾期日期：{最近即将逾期日期}。&amp;nbsp;&lt;/p&gt;&lt;p&gt;{已经过期的内容需要更新}。&amp;nbsp;&lt;/p&gt;&lt;p&gt;已经过期的节点数量：{已经过期的节点数量}。&lt;/p&gt;&lt;p&gt;请尽快更新。\r\n &amp;nbsp; &amp;nbsp;\r\n &amp;nbsp; &amp;nbsp;&lt;/p&gt;";
            PhoneMessageEnabled = false;
            // The phone text default holds no HTML tags, only plain lines split by \r\n. This
            // suits the plain multiline editor on its property.
            PhoneMessageTemplate =
                "请{管理员名字}管理员注意：\r\n{即将逾期的内容需要更新}。\r\n即将逾期的节点数量：{即将逾期的节点数量}。\r\n最近即将逾期日期：{最近即将逾期日期}。\r\n{已经过期的内容需要更新}。\r\n已经过期的节点数量：{已经过期的节点数量}。\r\n请尽快更新。";
            //---新增内容即将逾期时的提醒设置 end ---
        }

        [Boolean("启用邮件通知")]
        public bool EmailEnabled { get; set; }


        /// <summary>
        /// Edited in a rich-text editor with its toolbar hidden. The tooltip lists the placeholders
        /// an editor can insert.
        /// </summary>
        [ToolTip("模板参数：<br/>{管理员名字}<br/>{即将逾期的内容需要更新}<br/>{即将逾期节点数量}<br/>{最近即将逾期日期}<br/>{已经过期的内容需要更新}<br/>{已经过期的节点数量}")]
        [UEditor("即将逾期邮件通知内容模板", ToolBar = ToolBar.None)]
        public string EmailTemplate { get; set; }

        [Boolean("启用短消息通知")]
        public bool MessageEnabled { get; set; }

        [ToolTip("模板参数：<br/>{管理员名字}<br/>{即将逾期的内容需要更新}<br/>{即将逾期节点数量}<br/>{最近即将逾期日期}<br/>{已经过期的内容需要更新}<br/>{已经过期的节点数量}")]
        [UEditor("即将逾期短消息通知内容模板", ToolBar = ToolBar.None)]
        public string MessageTemplate { get; set; }


        [Boolean("启用手机短信通知")]
        public bool PhoneMessageEnabled { get; set; }

        /// <summary>
        /// Uses a plain multiline box instead of the rich-text editor, because this body holds no
        /// HTML.
        /// </summary>
        [ToolTip("模板参数：<br/>{管理员名字}<br/>{即将逾期的内容需要更新}<br/>{即将逾期的节点数量}<br/>{最近即将逾期日期}<br/>{已经过期的内容需要更新}<br/>{已经过期的节点数量}<br/>{没有内容的节点数量}")]
        [MultilineText("即将逾期手机通知选项模板")]
        public string PhoneMessageTemplate { get; set; }

    }
}
