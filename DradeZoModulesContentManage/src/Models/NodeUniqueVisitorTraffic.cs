using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 栏目独立访客流量（UV）
    /// </summary>
    public class NodeUniqueVisitorTraffic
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
        /// 电脑端访客数
        /// </summary>
        public int PcUvCount { get; set; }

        /// <summary>
        /// 平板访客数
        /// </summary>
        public int PadUvCount { get; set; }

        /// <summary>
        /// 手机访客数
        /// </summary>
        public int PhoneUvCount { get; set; }

        /// <summary>
        /// 微信访客数
        /// </summary>
        public int WeiXinUvCount { get; set; }
    }
}
