using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点更新周期
    /// </summary>
    public class NodeUpdateCycle
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int NodeUpdateCycleId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string NodeUpdateCycleName { get; set; }

        /// <summary>
        /// 周期天数
        /// </summary>
        public int CycleDays { get; set; }
    }
}
