namespace DradeZo.Modules.ContentManage.Hubs
{
    /// <summary>
    /// 内容维护中心相关 Hub
    /// </summary>
    public class ContentManageHub : Microsoft.AspNetCore.SignalR.Hub
    {
        /// <summary>
        /// 部门连接Hub以后调用
        /// </summary>
        public void DepartmentOnConnected(int departmentId)
        {
            //根据部门加入相关组
            Groups.AddToGroupAsync(Context.ConnectionId, $"ContentManageGroupByDepartment_{departmentId}");
        }
        /// <summary>
        /// 平台中心连接Hub以后调用
        /// </summary>
        public void ContentManageOnConnected()
        {
            //将除部门分组以外的加入另外的组
            Groups.AddToGroupAsync(Context.ConnectionId, $"ContentManageGroup");
        }
    }
}
