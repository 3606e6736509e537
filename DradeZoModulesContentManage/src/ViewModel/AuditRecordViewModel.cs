using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// One approval step as shown to a user: the step name, the acting administrator's nickname and
    /// id, and a nullable step status.
    /// </summary>
    public class AuditRecordViewModel
    {
        /// <summary>
        /// 审批步骤名称
        /// </summary>
        public string AuditProcessStepsName { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public string AdministratorNickName { get; set; }

        /// <summary>
        /// 操作人Id
        /// </summary>
        public int AdministratorId { get; set; }

        /// <summary>
        /// 审核状态
        /// </summary>
        public int? AuditProcessSteps { get; set; }
    }
}
