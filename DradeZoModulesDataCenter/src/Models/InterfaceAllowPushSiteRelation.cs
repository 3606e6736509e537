using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 站点可向数据交换接口推送的关系
    /// </summary>
    public class InterfaceAllowPushSiteRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 数据交换接口Id
        /// </summary>
        public int DataExchangeInterfaceId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }
    }
}
