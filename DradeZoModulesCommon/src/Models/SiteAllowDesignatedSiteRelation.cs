using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 站点允许推送的指定站点（接口）
    /// </summary>
    public class SiteAllowDesignatedSiteRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 指定站点（接口）Id
        /// </summary>
        public int DesignatedSiteId { get; set; }

        /// <summary>
        /// true 为站点，false 为接口
        /// </summary>
        public bool IsSiteOrInterface { get; set; }

        /// <summary>
        /// 指定站点（接口）标识值
        /// </summary>
        public string DesignatedSiteIdValue { get; set; }
    }
}
