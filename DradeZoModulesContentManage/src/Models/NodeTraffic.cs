using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 栏目流量（PV）
    /// </summary>
    public class NodeTraffic
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// 节点Id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 栏目
        /// </summary>
        public virtual Node Node { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime RecordDate { get; set; }

        /// <summary>
        /// 电脑端浏览量
        /// </summary>
        public int PcPvCount { get; set; }

        /// <summary>
        /// 平板浏览量
        /// </summary>
        public int PadPvCount { get; set; }

        /// <summary>
        /// 手机浏览量
        /// </summary>
        public int PhonePvCount { get; set; }

        /// <summary>
        /// 微信浏览量
        /// </summary>
        public int WeiXinPvCount { get; set; }
    }
}
