/*
 * Sends system messages as instant notifications through NotificationManager. A single receiver is
 * wrapped in an array and goes through the array overload. messageType and siteId are accepted but
 * not passed on.
 */
using System.Linq;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 站内消息：本宿主没有消息模块（及其收件箱），以系统的名义把消息作为即时通知（NotificationHub）发给在线的接收者
    /// </summary>
    public class MessageManagerProvider : IMessageManagerProvider
    {
        private readonly NotificationManager notificationManager;

        public MessageManagerProvider(NotificationManager notificationManager)
        {
            this.notificationManager = notificationManager;
        }

        public void SystemSendMessage(string receiver, string title, string content, int messageType = 0, int siteId = 0)
        {
            SystemSendMessage(new[] { receiver }, title, content, messageType, siteId);
        }

        public void SystemSendMessage(string[] receivers, string title, string content, int messageType = 0, int siteId = 0)
        {
            // Null or empty names are dropped and duplicates removed; for example "a", "", "a",
            // "b" becomes "a", "b".
            var names = receivers?.Where(r => !string.IsNullOrEmpty(r)).Distinct().ToArray();
            // A null receiver array, or one with no usable names, sends nothing.
            if (names != null && names.Length > 0)
            {
                notificationManager.Notify(names, title, content);
            }
        }
    }
}
