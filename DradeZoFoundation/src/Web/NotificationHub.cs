using Microsoft.AspNetCore.SignalR;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 后台即时通知的 SignalR 集线器：已登录的管理员连接后按管理员名接收通知（客户端方法 "notify"）
    /// </summary>
    public class NotificationHub : Hub
    {
    }
}
