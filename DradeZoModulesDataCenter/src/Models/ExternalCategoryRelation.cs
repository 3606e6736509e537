using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 外部站点（接口）分类与本站栏目的关系
    /// </summary>
    public class ExternalCategoryRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 本站群的共享分类Id
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// 订阅的外部应用Id
        /// </summary>
        public int? SubscribeApplicationId { get; set; }

        /// <summary>
        /// 外部分类Id
        /// </summary>
        public int ExternalCategoryId { get; set; }

        /// <summary>
        /// 外部站点Id
        /// </summary>
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 站点接口Id
        /// </summary>
        public int? SiteInterfaceId { get; set; }

        /// <summary>
        /// 板块类型
        /// </summary>
        public int BoardType { get; set; }

        /// <summary>
        /// 是否直接发布
        /// </summary>
        public bool IsApprove { get; set; }

        /// <summary>
        /// 是否需审核
        /// </summary>
        public bool IsAudit { get; set; }

        /// <summary>
        /// 是否发微博
        /// </summary>
        public bool IsSendWeibo { get; set; }

        /// <summary>
        /// 传送优先级
        /// </summary>
        public int TransferPriority { get; set; }

        /// <summary>
        /// 选中的分类Id（逗号分隔）
        /// </summary>
        public string SelectedCategoryIdsToDbString { get; set; }
    }
}
