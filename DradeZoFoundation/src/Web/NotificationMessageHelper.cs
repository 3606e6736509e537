/*
 * Looks up an administrator by Id in a new service scope and sends them a notification. The title
 * is the notification type's display name and the body links to the content. While Services is
 * null, the method returns without sending.
 */
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 给管理员发送后台通知（在后台任务中使用，服务从 <see cref="Services"/> 取得）
    /// </summary>
    public static class NotificationMessageHelper
    {
        /// <summary>
        /// 管理员通知的种类
        /// </summary>
        public enum AdminNotificationType
        {
            [Display(Name = "已发布的内容被修改")]
            ReviseContentRelease
        }

        /// <summary>
        /// 应用的服务，由宿主设置
        /// </summary>
        public static System.IServiceProvider Services { get; set; }

        /// <summary>
        /// 通知管理员：标题为通知种类，内容为指向内容详情与内容管理导航的链接
        /// </summary>
        public static void SendNotificationMessage(int administratorId, string url, object model, AdminNotificationType notificationType, int siteId, string dataMenuUrl)
        {
            // The scope is disposed when the method ends. With Services null, every lookup below
            // yields null.
            using var scope = Services?.CreateScope();
            var managerProvider = scope?.ServiceProvider.GetService<IManagerProvider>();
            var notificationManager = scope?.ServiceProvider.GetService<NotificationManager>();
            var administrator = managerProvider?.GetAdministratorByAdminId(administratorId);
            if (administrator == null || notificationManager == null)
            {
                return;
            }
            // The title is read by reflection from a public property named Title holding a string.
            // Any other model gives an empty title.
            var title = model?.GetType().GetProperty("Title")?.GetValue(model) as string ?? string.Empty;
            notificationManager.Notify(administrator.AdministratorName, notificationType.GetDisplayName(),
                NotificationManager.NotifyContentLink(title, url, dataMenuUrl).ToHtmlString());
        }
    }
}
