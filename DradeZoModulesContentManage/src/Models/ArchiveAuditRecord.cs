using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 档案审核记录
    /// </summary>
    [DisplayName("档案审核记录")]
    public class ArchiveAuditRecord : IAuditRecord
    {
        /// <summary>
        /// 编号
        /// </summary>
        [Id]
        public int AuditRecordId { get; set; }

        /// <summary>
        /// 栏目编号
        /// </summary>
        [SuperordinateId]
        public int NodeId { get; set; }

        /// <summary>
        /// 档案编号
        /// </summary>
        [IndexColumn]
        public int ContentId { get; set; }

        /// <summary>
        /// 管理员编号
        /// </summary>
        [SuperordinateId]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 审核步数
        /// </summary>
        [IndexColumn]
        public int? AuditProcessSteps { get; set; }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime AuditTime { get; set; }

        /// <summary>
        /// 管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 栏目
        /// </summary>
        public virtual Node Node { get; set; }
    }
}
