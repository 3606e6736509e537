/*
 * Contract for one audit action: which administrator audited which content in which node, and
 * when.
 */
using System;
using DradeZo.Modules.Common.Models;


namespace DradeZo.Modules.ContentManage.Models
{
    public interface IAuditRecord
    {
        int AuditRecordId { get; set; }
        int NodeId { get; set; }
        int ContentId { get; set; }
        int AdministratorId { get; set; }
        /// <summary>
        /// Nullable, so a record may carry no process step.
        /// </summary>
        int? AuditProcessSteps { get; set; }
        Administrator Administrator { get; set; }

        
        DateTime AuditTime { get; set; }
        
    }
}
