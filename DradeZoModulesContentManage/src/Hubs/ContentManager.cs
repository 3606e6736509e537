/*
 * Sends a "Refresh" message with a caller-supplied string through the ContentManageHub context.
 * Department refreshes reach the group that DepartmentOnConnected joins; for example, id 7 maps to
 * "ContentManageGroupByDepartment_7". Platform refreshes reach the group that
 * ContentManageOnConnected joins. SendAsync is not awaited, so callers return before delivery.
 */
using Microsoft.AspNetCore.SignalR;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Hubs
{
    /// <summary>
    /// Holds only the hub context, so a single instance can serve any caller.
    /// </summary>
    public class ContentManager : IInjectedService
    {
        /// <summary>
        /// 内容中心HUB
        /// </summary>
        private readonly IHubContext<ContentManageHub> contentManageHub;
        /// <summary>
        /// 构造函数
        /// </summary>
        public ContentManager(IHubContext<ContentManageHub> contentManageHub)
        {
            this.contentManageHub = contentManageHub;
        }

        /// <summary>
        /// 更新部门的导航
        /// </summary>
        public void RefreshDepartmentNavigationCount(int departmentId, string data)
        {
            //数据刷新
            contentManageHub.Clients.Group($"ContentManageGroupByDepartment_{departmentId}").SendAsync("Refresh", data);
        }
        /// <summary>
        /// 更新平台的导航
        /// </summary>
        public void RefreshPlatformUpdateNodeRouteUrl(string data)
        {
            //数据刷新
            contentManageHub.Clients.Group($"ContentManageGroup").SendAsync("Refresh", data);
        }
    }
}
