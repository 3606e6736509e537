using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 共享数据：站点提交到数据中心分类的内容
    /// </summary>
    public class SharedData
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public virtual Category Category { get; set; }

        /// <summary>
        /// 内容Id
        /// </summary>
        public int DataId { get; set; }

        /// <summary>
        /// 是否来自外部站点
        /// </summary>
        public bool IsExternalSite { get; set; }

        /// <summary>
        /// 审核状态
        /// </summary>
        public AuditStatus AuditStatus { get; set; }

        /// <summary>
        /// 同步时间
        /// </summary>
        public DateTime? SyncTime { get; set; }

        /// <summary>
        /// 提交人
        /// </summary>
        public string SubmittingPerson { get; set; }
    }
}
