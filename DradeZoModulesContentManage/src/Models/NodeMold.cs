using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点模型
    /// </summary>
    public class NodeMold
    {
        /// <summary>
        /// 模型Id
        /// </summary>
        [Key]
        public int MoldId { get; set; }

        /// <summary>
        /// 模型名称
        /// </summary>
        public string MoldName { get; set; }

        /// <summary>
        /// 扩展字段
        /// </summary>
        public ICollection<NodeExtendField> ExtendFields { get; set; } = new List<NodeExtendField>();
    }
}
