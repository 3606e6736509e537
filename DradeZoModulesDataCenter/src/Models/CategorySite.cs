using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 分类对站点的开放
    /// </summary>
    public class CategorySite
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
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 是否外部站点（SiteId 为外部站点Id）
        /// </summary>
        public bool IsExternalSite { get; set; }

        /// <summary>
        /// 提交的数据是否自动通过审核
        /// </summary>
        public bool AutoAudit { get; set; }

        /// <summary>
        /// 站点是否可向此类别报送
        /// </summary>
        public bool AllowSubmit { get; set; }

        /// <summary>
        /// 站点是否可采用此类别的数据
        /// </summary>
        public bool AllowedAdopt { get; set; }
    }
}
