using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 视频审核记录
    /// </summary>
    [DisplayName("视频审核记录")]
    public class VideoAuditRecord : IAuditRecord
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        [IdAttribute()]
        [Key]
        public int AuditRecordId { get; set; }

        /// <summary>
        /// 栏目ID
        /// </summary>
        [SuperordinateIdAttribute]
        public int NodeId { get; set; }

        /// <summary>
        /// 内容ID
        /// </summary>
        [IndexColumn]
        public int ContentId { get; set; }

        /// <summary>
        /// 管理员ID
        /// </summary>
        [SuperordinateIdAttribute]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 审核步进
        /// </summary>
        [IndexColumn]
        public Nullable<int> AuditProcessSteps { get; set; }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime AuditTime { get; set; }

        /// <summary>
        ///  管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        public virtual Node Node { get; set; }
    }
}
