using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 数据交换接口允许推送的指定站点（节点）
    /// </summary>
    public class InterfaceAllowDesignatedSiteRelation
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
        /// 指定站点（节点）Id
        /// </summary>
        public int DesignatedSiteId { get; set; }

        /// <summary>
        /// 指定站点（节点）名称
        /// </summary>
        public string DesignatedSiteName { get; set; }

        /// <summary>
        /// true 为站点，false 为节点
        /// </summary>
        public bool IsSiteOrNode { get; set; }

        /// <summary>
        /// 指定站点（节点）标识值
        /// </summary>
        public string DesignatedSiteIdValue { get; set; }
    }
}
