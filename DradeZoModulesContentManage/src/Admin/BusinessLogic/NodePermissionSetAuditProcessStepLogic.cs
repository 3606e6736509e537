/*
 * Wraps the NodePermissionSetAuditProcessStep repository in the shared cached base logic, giving
 * audit process steps of permission sets the inherited query and storage methods.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 权限栏目审核流程逻辑
    /// </summary>
    public class NodePermissionSetAuditProcessStepLogic : CachedBaseLogic<NodePermissionSetAuditProcessStep, NodePermissionSetAuditProcessStepRepository>
    {
        public NodePermissionSetAuditProcessStepLogic(NodePermissionSetAuditProcessStepRepository repository) : base(repository)
        {
        }
    }
}
