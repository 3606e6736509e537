using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 栏目订阅（提交到）共享分类的关系
    /// </summary>
    public class CategoryRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// 栏目Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 是否订阅（分类有新数据时推送到栏目）
        /// </summary>
        public bool Subscription { get; set; }

        /// <summary>
        /// 推送到栏目的内容是否自动通过审核
        /// </summary>
        public bool AutoAudit { get; set; }

        /// <summary>
        /// 栏目内容是否自动共享到类别
        /// </summary>
        public bool AutoShare { get; set; }
    }
}
