/*
 * Sends real-time notifications to administrators over the SignalR hub, addressing clients by user
 * identifier. Also builds the HTML links placed in the notification text. The single-receiver
 * overload wraps its receiver in an array and passes it to the array overload.
 */
using System.Linq;
using System.Net;
using DradeZo.Foundation.Abstractions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.SignalR;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 向管理员发送即时通知（经 <see cref="NotificationHub"/>，按管理员名）
    /// </summary>
    public class NotificationManager : IInjectedService
    {
        private readonly IHubContext<NotificationHub> hubContext;

        public NotificationManager(IHubContext<NotificationHub> hubContext)
        {
            this.hubContext = hubContext;
        }

        public void Notify(string receiver, string title, string content, NotifyType notifyType = NotifyType.Standard, string icon = "", string stack = "", int delay = 0)
        {
            Notify(new[] { receiver }, title, content, notifyType, icon, stack, delay);
        }

        public void Notify(string[] receivers, string title, string content, NotifyType notifyType = NotifyType.Standard, string icon = "", string stack = "", int delay = 0)
        {
            // Null receivers count as none. Null or empty names are dropped and duplicates
            // removed, so each user is addressed once.
            var users = (receivers ?? new string[0]).Where(r => !string.IsNullOrEmpty(r)).Distinct().ToList();
            if (users.Count == 0)
            {
                // With no one left, the hub is not called.
                return;
            }
            // The anonymous object becomes the argument of the client method "notify". The enum is
            // sent as its name, for example "Bubble".
            hubContext.Clients.Users(users).SendAsync("notify", new { title, content, type = notifyType.ToString(), icon, stack, delay });
        }

        /// <summary>
        /// 通知中指向内容的链接：内容详情页与内容管理首页
        /// </summary>
        public static IHtmlContent NotifyContentLink(string title, string detailsUrl, string navigationUrl)
        {
            // The title and both URLs are HTML-encoded before being put into attributes and text.
            // The first link opens in a new window.
            return new HtmlString($"<a href=\"{WebUtility.HtmlEncode(detailsUrl)}\" target=\"_blank\">{WebUtility.HtmlEncode(title)}</a>（<a href=\"{WebUtility.HtmlEncode(navigationUrl)}\">内容管理</a>）");
        }

        /// <summary>
        /// 通知会员的、指向其投稿的链接
        /// </summary>
        public static IHtmlContent NotifyUserContentLink(string title, string url)
        {
            return new HtmlString($"<a href=\"{WebUtility.HtmlEncode(url)}\" target=\"_blank\">{WebUtility.HtmlEncode(title)}</a>");
        }
    }
}
