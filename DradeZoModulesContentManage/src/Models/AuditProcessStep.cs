/*
 * One step of an audit process, linked to its parent through AuditProcessId.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Models
{
    public class AuditProcessStep
    {
        [Id]
        public int AuditProcessStepId { get; set; }

        [SuperordinateId]
        public int AuditProcessId { get; set; }

        /// <summary>
        /// Kept out of JSON, so serializing a step does not loop back through its process's step
        /// list.
        /// </summary>
        [JsonIgnore]
        public virtual AuditProcess AuditProcess { get; set; }

        public string AuditProcessStepName { get; set; }

        public int AuditProcessStepStatus { get; set; }

        [JsonIgnore]
        public virtual ICollection<NodePermissionSetAuditProcessStep> NodePermissionSetAuditProcessStep { get; set; }
    }
}
