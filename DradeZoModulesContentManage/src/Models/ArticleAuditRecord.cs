using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章审核记录
    /// </summary>
    [DisplayName("文章审核记录")]
    public class ArticleAuditRecord:IAuditRecord
    {
        #region Primitive Properties

        /// <summary>
        /// 审核流程Id
        /// </summary>
        [Id]
        [Key]
        public int AuditRecordId { get; set; }

        /// <summary>
        /// 栏目Id
        /// </summary>
        [SuperordinateId]
        public int NodeId { get; set; }

        /// <summary>
        /// 文章Id
        /// </summary>
        [IndexColumn]
        public int ContentId { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        [SuperordinateId]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 文章当前审核级别
        /// </summary>
        [IndexColumn]
        public int? AuditProcessSteps { get; set; }

        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime AuditTime { get; set; }
        #endregion Primitive Properties

        #region 导航属性

        /// <summary>
        /// 管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 栏目
        /// </summary>
        public virtual Node Node { get; set; }
        #endregion 导航属性

    }
}
