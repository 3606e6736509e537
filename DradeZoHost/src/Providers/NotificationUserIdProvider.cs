/*
 * Makes SignalR identify a hub connection by the signed-in user's name, so notifications addressed
 * by administrator name reach that user's connections.
 */
using Microsoft.AspNetCore.SignalR;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 集线器连接的用户标识取登录名（管理员名），即时通知按管理员名发送（NotificationManager）
    /// </summary>
    public class NotificationUserIdProvider : IUserIdProvider
    {
        public string GetUserId(HubConnectionContext connection)
        {
            // Unauthenticated connections give null and so get no user-addressed messages.
            return connection.User?.Identity?.Name;
        }
    }
}
