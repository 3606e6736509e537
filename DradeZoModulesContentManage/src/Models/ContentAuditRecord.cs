/*
 * Records one audit action on a content item: which column (node) it sits in, which administrator
 * audited it, at which process step, and when. The key carries both the framework's Id marker and
 * the DataAnnotations Key attribute. Toolbelt's IndexColumn puts database indexes on ContentId and
 * AuditProcessSteps, so lookups by content or step can use an index. Content has no navigation
 * property here, while Node and Administrator do.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容审核记录。
    /// </summary>
    [DisplayName("内容审核记录")]
    public class ContentAuditRecord : IAuditRecord
    {
        /// <summary>
        /// 审核记录唯一标识。
        /// </summary>
        [Id, Key]
        public int AuditRecordId { get; set; }

        /// <summary>
        /// 栏目唯一标识。
        /// </summary>
        [SuperordinateId]
        public int NodeId { get; set; }

        /// <summary>
        /// 内容唯一标识。
        /// </summary>
        [IndexColumn]
        public int ContentId { get; set; }

        /// <summary>
        /// 审核管理员唯一标识。
        /// </summary>
        [SuperordinateId]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 审核流程步数。
        /// </summary>
        [IndexColumn]
        public int? AuditProcessSteps { get; set; }

        /// <summary>
        /// Moment the audit happened; AuditProcessSteps beside it is nullable, so a record may
        /// carry no step number.
        /// </summary>
        public DateTime AuditTime { get; set; }

        #region 导航属性

        /// <summary>
        /// 审核管理员。
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 栏目。
        /// </summary>
        public virtual Node Node { get; set; }

        #endregion
    }
}
