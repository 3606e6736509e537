using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 外部站点（以网址引用）
    /// </summary>
    public class ExternalSite
    {
        /// <summary>
        /// 外部站点Id
        /// </summary>
        [Key]
        public int ExternalSiteId { get; set; }

        /// <summary>
        /// 外部站点名称
        /// </summary>
        public string ExternalSiteName { get; set; }

        /// <summary>
        /// 网址
        /// </summary>
        public string Url { get; set; }
    }
}
