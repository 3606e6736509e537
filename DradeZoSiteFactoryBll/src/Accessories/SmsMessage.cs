/*
 * Sends a text message by posting a form to the send URL in site configuration. The form is signed
 * with an MD5 hash built from the user name, the numbers, the content and the shared key. Any
 * reply other than "0" is treated as a rejection and raised as an exception.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 手机短信：交给短信平台（SmsConfig 的 SendUrl、UserName、MD5Key）发送
    /// </summary>
    public static class SmsMessage
    {
        /// <summary>
        /// 发送短信；平台不接受时抛出异常。签名为 UserName + 手机号码 + 内容 + MD5Key 的 MD5
        /// </summary>
        /// <param name="mobiles">接收的手机号码，多个以逗号分隔</param>
        /// <param name="content">短信内容</param>
        /// <param name="messageType">短信类型</param>
        /// <param name="sendTime">发送时间</param>
        /// <param name="sender">发送者</param>
        public static void SendMessage(string mobiles, string content, string messageType, string sendTime, string sender)
        {
            SmsConfig config = SiteConfig.SmsConfig;
            // Only UserName, Mobiles, Content and the key go into the signature, joined in that
            // order with no separators. Type, SendTime and Sender are sent but are not part of it.
            var form = new NameValueCollection
            {
                { "UserName", config.UserName },
                { "Mobiles", mobiles },
                { "Content", content },
                { "Type", messageType },
                { "SendTime", sendTime },
                { "Sender", sender },
                { "Sign", StringHelper.MD5(config.UserName + mobiles + content + config.MD5Key) }
            };
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // The reply bytes are decoded as UTF-8 and trimmed, so a reply of "0\r\n" still
                // counts as accepted.
                string answer = Encoding.UTF8.GetString(client.UploadValues(config.SendUrl, form)).Trim();
                if (answer != "0")
                {
                    // Any other reply, an empty one included, is put into the exception message so
                    // the caller can see what the platform sent back.
                    throw new InvalidOperationException("短信平台没有接受短信：" + answer);
                }
            }
        }
    }
}
