/*
 * Wraps the NodePermission repository in the shared cached base logic, so column permission rows
 * are read through the inherited query methods.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目权限逻辑
    /// </summary>
    public class NodePermissionLogic : CachedBaseLogic<NodePermission, NodePermissionRepository>
    {
        public NodePermissionLogic(NodePermissionRepository repository) : base(repository)
        {
        }
    }
}
