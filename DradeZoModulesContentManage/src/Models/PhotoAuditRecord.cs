/*
 * Entity model recording one audit action on a photo: the node and administrator it belongs to,
 * the content it concerns, an optional process step, and when it happened.
 */
using DradeZo.Foundation.Annotations;
using System;
using DradeZo.Modules.Common.Models;
using System.ComponentModel;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    [DisplayName("图片审核记录")]
    public class PhotoAuditRecord: IAuditRecord
    {

        /// <summary>
        /// Marked with both the framework's Id attribute and Key, which makes it the primary key.
        /// </summary>
        [IdAttribute]
        [Key]
        public int AuditRecordId { get; set; }

        [SuperordinateIdAttribute]
        public int NodeId { get; set; }

        /// <summary>
        /// ContentId is indexed but has no navigation property here, so the photo link is kept only
        /// as this value.
        /// </summary>
        [IndexColumn]
        public int ContentId { get; set; }

        [SuperordinateIdAttribute]
        public int AdministratorId { get; set; }
        /// <summary>
        /// 审核步骤
        /// </summary>
        [IndexColumn]
        public int? AuditProcessSteps { get; set; }

        public DateTime AuditTime { get; set; }

        public virtual Administrator Administrator { get; set; }

        public virtual Node Node { get; set; }
    }
}
