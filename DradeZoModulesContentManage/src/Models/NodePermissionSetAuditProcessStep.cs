using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点权限集合的自定义审核步骤
    /// </summary>
    public class NodePermissionSetAuditProcessStep
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int NodePermissionSetAuditProcessStepId { get; set; }

        /// <summary>
        /// 权限集合Id
        /// </summary>
        public int NodePermissionSetId { get; set; }

        /// <summary>
        /// 审核步骤Id
        /// </summary>
        public int AuditProcessStepId { get; set; }
    }
}
